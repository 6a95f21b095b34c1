/*
 * Base component for a card view: ReLoad stores the group it is given, null included, and when
 * playEffect is set starts a coroutine that, after delayPlay seconds, spawns an effect prefab on
 * the 3dEffect layer under the Panel object at this card's world position.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ClickCardBehaviour))]
public class LoadCardBase : MonoBehaviour
{
    public bool isNull;
    public CardModel cm;
    public CardGroupModel group;
    public virtual void ReLoad(CardGroupModel group = null,bool playEffect = false,float delayPlay = 0)
    {
        this.group = group;
		if (playEffect){
            StartCoroutine(playEffectDelay(delayPlay));
		}
    }

    IEnumerator playEffectDelay(float delayPlay)
    {
        yield return new WaitForSeconds(delayPlay);
        GameObject effect = GameObject.Instantiate(Resources.Load("Art/languageEffects/shengji")) as GameObject;
        Common.ChangeLayerTo(effect.transform, "3dEffect");
        Transform effectTrans = effect.transform;
        effectTrans.parent = ObjectManage.GetBaseObject("Panel").transform;
        effectTrans.localScale = new Vector3(20, 20, 1);
        effectTrans.position = this.transform.position;
    }
}
