/*
 * Lays cards out in a grid under an anchor object and animates their appearance. ShowGridCard
 * clears the anchor, creates full cards row by row through LoadCard.ShowCard, records them in the
 * anchor's LoadCardGrid.cardList, centers the block on the anchor and scales it. delayShowCards
 * can then be called on the returned component to stack the cards at the center and tween them
 * back out, firing a callback at the end. ShowSimpleCardGrid builds a grid of at most five
 * image-only cards through LoadSimpleCard, without centering. Each clickable card is handed the
 * list of card scripts built so far.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//注意一下，CardGrid一旦显示了卡，就不能再更改卡的数量了
public class LoadCardGrid : MonoBehaviour
{
    /// <summary>
    /// Filled in layout order by ShowGridCard; _delayShowCards reorders it in place, so after that
    /// call the order no longer matches the layout.
    /// </summary>
    public List<GameObject> cardList = new List<GameObject>();
    
	void Start () {
        
	}
	
	void Update () {
        
	}

    public static void ShowGridCard(CardGroupModel group, List<CardModel> cms, GameObject anchor, float scale, int depth,
        int xCount, int interX, int interY, bool isNeedShowBtn, bool canBeClickOrNot, string cardLayer="Default")
    {
        // Forwards with isPlayEffect set to false and discards the returned component.
        ShowGridCard(group, cms, anchor,scale, depth,xCount,interX,interY,isNeedShowBtn,canBeClickOrNot,false,cardLayer);
    }
    public static LoadCardGrid ShowGridCard(CardGroupModel group, List<CardModel> cms, GameObject anchor, float scale, int depth,
		int xCount, int interX, int interY, bool isNeedShowBtn, bool canBeClickOrNot,bool isPlayEffect,string cardLayer="Default") {
		LoadCardGrid moduleLoadCardGrid = null;
        Common.SafeCall(() =>
        {
            // When cms is empty, nothing is cleared or built and the method returns null.
            if (cms.Count == 0)
            {
                return;
            }
            Vector2 border = LoadCard.border;

            moduleLoadCardGrid = anchor.GetComponent<LoadCardGrid>();
            if (moduleLoadCardGrid == null)
            {
                moduleLoadCardGrid = anchor.AddComponent<LoadCardGrid>();
            }
            moduleLoadCardGrid.cardList.Clear();
            Common.ClearAllOldContents(anchor.transform);

            List<LoadCardBase> loadCBList = new List<LoadCardBase>();
            // The row count is rounded up: 7 cards with xCount 3 give 3 rows, the last holding a
            // single card.
            for (int i = 0; i < Mathf.CeilToInt(cms.Count / (float)xCount); i++)
            {
                for (int j = 0; j < xCount; j++)
                {
                    // Slots start half a card border in from the top-left corner and step interX
                    // to the right and interY down; row 1, column 2 with interX 100 and interY 150
                    // sits at (border.x/2 + 200, -(border.y/2 + 150)).
                    Vector3 pos = new Vector3(border.x / 2f + interX * j, 0, 0) - new Vector3(0, border.y / 2f + interY * i, 0);
                    if ((xCount * i + j) < cms.Count)
                    {
                        CardModel cm = cms[xCount * i + j];
                        GameObject cardGo = LoadCard.ShowCard(group, cm, anchor, pos, 1f, depth, isNeedShowBtn, canBeClickOrNot, false,null,true,cardLayer);
                        moduleLoadCardGrid.cardList.Add(cardGo);

                        ClickCardBehaviour ccb = cardGo.GetComponent<ClickCardBehaviour>();
                        if (ccb)
                        {
                            LoadCardBase lcb = cardGo.GetComponent<LoadCardBase>();
                            loadCBList.Add(lcb);
                            // Every clickable card is passed the same list object, which by then
                            // holds its own script and those of the cards created before it.
                            ccb.willShowInfoWithScripts(loadCBList);
                        }
                        else
                        {
                            Debug.Log("cant get component ClickCardBehaViour");
                        }
                    }
                }
            }

            int x;
            // The width counts only the columns actually filled: 2 cards with xCount 5 give 2
            // columns.
            if (cms.Count < xCount)
            {
                x = cms.Count;
            }
            else
            {
                x = xCount;
            }

            int y = Mathf.CeilToInt(cms.Count / (float)xCount);

            // Example: border.x 100, interX 120 and 3 columns give width 340, with cards at x 50,
            // 170 and 290; shifting each by -170 moves them to -120, 0 and 120, centering the
            // block on the anchor, and the same applies vertically.
            float width = border.x + (x - 1) * interX;
            float high = border.y + (y - 1) * interY;

            //设置原点
            for (int i = 0; i < moduleLoadCardGrid.cardList.Count; i++)
            {
                moduleLoadCardGrid.cardList[i].transform.localPosition += new Vector3(-width / 2f ,high/2f, 0);
            }
			if (isPlayEffect)
			{
				GameObject effect						= GameObject.Instantiate(Resources.Load("Art/EffectUI/ef_ui_044/card_bonu_effect")) as GameObject;
			    Transform effectTrans 					= effect.transform;
                effectTrans.parent 						= anchor.transform;
                effectTrans.localScale 					= Vector3.one;
                effectTrans.localPosition 				= Vector3.one;
			}
            Vector3 tempScale = anchor.transform.localScale;
            // Scale is applied to the anchor after layout, so interX, interY and border stay in
            // unscaled units; the z scale is kept.
            anchor.transform.localScale = new Vector3(scale, scale, tempScale.z);
        });
		return moduleLoadCardGrid;
    }
	
	public delegate void OnAnimFinished();
	/// <summary>
	/// Expects cardList to be filled already by ShowGridCard; calling again replaces the stored
	/// callback.
	/// </summary>
	public void delayShowCards(OnAnimFinished cb)
	{
		_onAnimFinished = cb;
		StartCoroutine(_delayShowCards());
	}
	
	OnAnimFinished _onAnimFinished;
	IEnumerator _delayShowCards()
	{        
        Dictionary<GameObject, Vector3> dicCardPos = new Dictionary<GameObject, Vector3>();

        //反序队列后半部分 注意 由于是用顺序的index进行访问的 所以 必须要cardList.Count / 2的部分必须正序
        List<GameObject> lateHalf = new List<GameObject>();
        // For 5 cards A to E, beginIndex is 2, so A and B stay and E, D, C are appended, giving A,
        // B, E, D, C.
        int beginIndex = cardList.Count / 2;
        lateHalf.AddRange(cardList.GetRange(beginIndex, cardList.Count - beginIndex));
        lateHalf.Reverse();
        cardList.RemoveRange(beginIndex, cardList.Count - beginIndex);
        cardList.AddRange(lateHalf);


        // Each card's laid-out position is stored, then the card is moved to the anchor origin and
        // made fully transparent at once, so every card starts stacked and invisible.
        for (int i = 0; i < cardList.Count; i++)
        {
            GameObject go = cardList[i];
            Vector3 originPos = go.transform.localPosition;
            go.transform.localPosition = Vector3.zero;
            TweenAlpha.Begin(go, 0f, 0);
            dicCardPos.Add(go, originPos);
        }

        // A fixed 0.7 second pause comes before the cards move out.
        yield return new WaitForSeconds(0.7f);

        // Waiting on the nested coroutine delays the callback until the last card has started,
        // plus its trailing wait, so the last tweens may still be running when the callback fires.
        yield return StartCoroutine(playCardsAnim(cardList, dicCardPos));
          
		if (_onAnimFinished != null)
		{
            Common.SafeCall(() =>
            {
                _onAnimFinished();
            });
		}
        dicCardPos.Clear();
	}

    IEnumerator playCardsAnim(List<GameObject> cardList, Dictionary<GameObject, Vector3> dicCardPos)
    {
        // A lone card already sits at the origin after ShowGridCard's centering, since
        // (border.x/2, -border.y/2) plus (-border.x/2, border.y/2) is zero, so it only shrinks
        // from triple size and fades in rather than moving.
        if (cardList.Count == 1)
        {
            GameObject go = cardList[0];
            go.transform.localScale = Vector3.one * 3;
            TweenAlpha.Begin(go, 0f, 0.25f);
            TweenAlpha.Begin(go, 0.4f, 1f);
            TweenScale tween = TweenScale.Begin(go, 0.2f, Vector3.one);
            tween.method = UITweener.Method.EaseOut;

            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            for (int i = 0; i < cardList.Count; i++)
            {
                GameObject go = cardList[i];
                // Cards missing from the dictionary are skipped with no delay.
                if (dicCardPos.ContainsKey(go))
                {
                    Vector3 originPos = dicCardPos[go];
                    TweenAlpha.Begin(go, 0.25f, 1);
                    TweenPosition tween = TweenPosition.Begin(go, 0.5f, originPos);
                    tween.method = UITweener.Method.EaseOut;
                    // Starts are staggered by 0.1 seconds, so with 5 cards the last one begins 0.4
                    // seconds after the first.
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
    }
    /// <summary>
    /// 显示简单的cardgrid，上面只有图像
    /// </summary>
    public static List<GameObject> ShowSimpleCardGrid(CardGroupModel group, List<CardModel> cms, GameObject anchor, float scale, int depth,
        int xCount, int interX, int interY,bool isNeedLoadBigTexture = true,string layer = "Default", bool isShowJueXingEffect = true)
    {
		List<GameObject> gos = new List<GameObject>();
		List<CardModel> showCMs		= new List<CardModel>();
		// Only the first five entries of cms are considered and nulls among them are dropped, so
		// fewer than five cards may appear.
		for (int i=0;i<Mathf.Min(cms.Count,5);i++)
		{
			if (cms[i] != null)
			{
			   showCMs.Add(cms[i]);
		    }
		}
        LoadCardGrid moduleLoadCardGrid = anchor.GetComponent<LoadCardGrid>();
        if (moduleLoadCardGrid == null)
        {
            moduleLoadCardGrid = anchor.AddComponent<LoadCardGrid>();
        }
        // Unlike ShowGridCard, cardList is left untouched, and slot positions start at the anchor
        // origin with no border offset or centering.
        Common.ClearAllOldContents(anchor.transform);

        List<LoadCardBase> loadCBList = new List<LoadCardBase>();
        for (int i = 0; i < Mathf.CeilToInt(showCMs.Count / (float)xCount); i++)
        {
            for (int j = 0; j < xCount; j++)
            {
                Vector3 pos = new Vector3(interX * j, 0, 0) - new Vector3(0, interY * i, 0);
                if ((xCount * i + j) < showCMs.Count)
                {
                    LoadSimpleCard lsc = LoadSimpleCard.ShowSimpleCard(group, showCMs[xCount * i + j], anchor, pos, 1f, depth, false, true, isNeedLoadBigTexture,layer,false, isShowJueXingEffect);
					// A card that could not be shown is skipped.
					if (lsc != null)
					{
					    gos.Add(lsc.gameObject);
				    }
					else
					{
					    continue;
					}
                    GameObject cardGo = lsc.gameObject;
                    ClickCardBehaviour ccb = cardGo.GetComponent<ClickCardBehaviour>();
                    if (ccb)
                    {
                        LoadCardBase lcb = cardGo.GetComponent<LoadCardBase>();
                        loadCBList.Add(lcb);
                        ccb.willShowInfoWithScripts(loadCBList);
                    }
                    else
                    {
                        Debug.LogError("cant get component ClickCardBehaViour");
                    }
                }
            }
        }
        // The uniform scale also overwrites z, unlike ShowGridCard, which keeps the anchor's z
        // scale.
        anchor.transform.localScale = Vector3.one * scale;
		return gos;
    }
}
