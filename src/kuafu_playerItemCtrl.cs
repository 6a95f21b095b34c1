/*
 * Builds one row of a KuaFu player list: show instantiates the row prefab under a parent, names it
 * by index and fills it from KF_PlayerItemData, which may be null.
 */
using UnityEngine;
using System.Collections.Generic;

public class KF_PlayerItemData
{
		public int rankId;
		public string name;
		public int level;
		public int vipLevel;
		public string personName;
		public List<CardModel> cms;
}

public class kuafu_playerItemCtrl : MonoBehaviour
{
		public UILabel lv;
		public UILabel name;
		public UILabel rank;
		public GameObject vipAnchor;
		public GameObject people;
		public GameObject content;
	
		void Start()
		{
		}
	
		void Update()
		{
		}

		public static void show(Transform parent, KF_PlayerItemData data, int index, int count)
		{
				GameObject go = Instantiate(Resources.Load("ScenePrefabs/KuaFu/kuaFu_PlayerItem")) as GameObject;
				// The "0000" format makes index 7 into "kuafu_player0007", so sibling names sort
				// in index order.
				go.name = "kuafu_player" + index.ToString("0000");
				Transform tran = go.transform;
				tran.parent = parent;
				tran.localPosition = Vector3.zero;
				tran.localScale = Vector3.one;
		
				kuafu_playerItemCtrl inst = go.GetComponent<kuafu_playerItemCtrl>();
				inst.init(data, index, count);
		}

		void init(KF_PlayerItemData data, int index, int count)
		{
				// Null data hides the content and shows a placeholder. An index below count gets
				// rank text with '#' replaced by index+1, so index 2 shows 3; any other index gets
				// a different string.
				if (data == null){
						content.SetActive(false);
						if (index < count){
								rank.text = Strings._(Strings.KF_caisaiRank).Replace("#", (index + 1).ToString());
						}
						else{
								rank.text = Strings._(Strings.JingPai);
						}
				}
				else{
						content.SetActive(true);
						rank.text = string.Empty;
						lv.text = data.level.ToString();
						name.text = data.name;
						TextureLoader.BeginLoad(people, "Persons/" + data.personName);
						VipLvCtrl.ShowVip(vipAnchor.transform, 0, false, data.vipLevel);
				}
		}

		void OnClickItem()
		{
				Debug.LogError("OnCLick!!!!!");
		}
}
