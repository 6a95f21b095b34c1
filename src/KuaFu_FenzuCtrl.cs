/*
 * Grouping panel filled with sample data. One frame after Start it builds nine groups with ids 1
 * to 9. Each group has four player faces, a cost of 5000 Yuanbao and selfId 5. Each group is then
 * shown as a row through KuaFu_FenzuItemCtrl.Show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class KuaFu_FenzuCtrl : MonoBehaviour
{
    public UIGrid itemAnchor;
    void Start()
    {
        StartCoroutine(showItems());
    }
  
    void Update()
    {

    }

    IEnumerator showItems()
    {
        // Waits one frame before any rows are created.
        yield return 0;
        List<KuaFuFenZuItemData> testList = new List<KuaFuFenZuItemData>();
        for (int i = 1; i < 10; i++)
        {
            KuaFuFenZuItemData data = new KuaFuFenZuItemData();
            data.id = i;
            data.name = "test" + i;
            data.cost = new AwardData(AwardType.Yuanbao, 5000, 0);
            // Since selfId is 5, the row with id 5 hides its button and shows the tip instead.
            data.selfId = 5;
            List<KuaFuFaceData> facedatas = new List<KuaFuFaceData>();
            for (int j = 0; j < 4; j++)
            {
                KuaFuFaceData face = new KuaFuFaceData(j, j + 1, "face" + j, j + 5, 50,500,j+1,j+1,"server"+j,null);
                facedatas.Add(face);
            }
            data.players = facedatas;
            testList.Add(data);
        }
        Transform anchor = itemAnchor.transform;
        int count = testList.Count;
        for (int p = 0; p < count; p++)
        {
            KuaFu_FenzuItemCtrl.Show(anchor, testList[p]);
            // The flag is set on every pass; the grid lays out all rows on its next reposition.
            itemAnchor.repositionNow = true;
        }
    }
    private void OnClickRule()
    {
        Debug.LogError(" RULE");
    }

}
