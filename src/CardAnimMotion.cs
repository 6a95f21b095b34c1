/*
 * Plain data holders for card animations: one describes inserting a card into a card group, one
 * removing a card, and one the drag and auto-return state. The classes have no methods, so all
 * their behaviour comes from the code that fills and reads their public fields.
 */
using UnityEngine;

public class AddCardAnimCtrlInfo
{
	public bool isUpdate = false;                //是否更新卡牌组其他卡牌的位置
	public GameObject insertCard;                //需要插入的卡牌
	public GameObject tagCard;                   //插入的卡牌的在列表中已经存在的邻居卡牌
	public bool shouldMoveSlideBar = false;      //是否需要移动卡牌条
}

public class RemoveCardAnimCtrlInfo
{
	public bool isUpdate = false;                //是否更新卡牌组其他卡牌的位置
	public GameObject tagCard;                   //移除卡牌的邻居卡牌
	public bool destroy = false;                 //false：从卡牌组中移除；true：销毁摧毁卡牌		
}

/// <summary>
/// Both card lists start as empty lists rather than null, so callers can add to them straight away.
/// </summary>
public class MoveAnimStateInfo
{
	//如果该卡牌是可能被添加到卡牌组中，需要更换过父节点，如果最后没有移入卡牌组，则应该把父节点换回原来的父节点
	public System.Collections.Generic.List<GameObject> cardsToAutoResetParent 
	= new System.Collections.Generic.List<GameObject>();   

	public bool isDragAnimationBegin = false;    //判断是否开播拖动动画
	public Vector3 targetLocalPos;               //我们需要拖动卡牌来到的基于卡牌组SlideCards的位置        
	public Vector3 moveVector;                   //自动归位的方向
	public float timeMoved;                      //判断当前已经移动的时间
	//卡牌将要自动移动位置
	public System.Collections.Generic.List<GameObject> cardsToAutoMove 
	= new System.Collections.Generic.List<GameObject>();   

}
