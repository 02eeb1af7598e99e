/*
 * Fills the result panel. Start passes the current map index to the ranking list, and SetItem
 * places reward items into a one-slot or two-slot layout.
 */
using UnityEngine;

public class Result : MonoBehaviour
{
    public GetItems item1_1;
    public GetItems item2_1;
    public GetItems item2_2;

    void Start()
    {
        RankingList rankList = GetComponentInChildren<RankingList>();
        if (rankList != null)
        {
            MapID mapID = rankList.GetComponent<MapID>();
            if (mapID != null)
            {
                mapID.SetMapValue(GamePlay.Instance().CurrentMapIndex);
            }
        }
    }

    public void SetItem(uint index, uint itemID, uint itemCnt, uint itemGrade = 0)
    {
        // Index 1 also writes the first item into item2_1, so after index 2 fills item2_2 the
        // two-slot layout shows both picks; other indexes change nothing.
        switch (index)
        {
            case 1:
                item2_1.SetItem(itemID, itemGrade, itemCnt);
                item1_1.SetItem(itemID, itemGrade, itemCnt);

                item1_1.gameObject.SetActive(true);
                item2_1.gameObject.SetActive(false);
                item2_2.gameObject.SetActive(false);
                break;
            case 2:
                item2_2.SetItem(itemID, itemGrade, itemCnt);

                item1_1.gameObject.SetActive(false);
                item2_1.gameObject.SetActive(true);
                item2_2.gameObject.SetActive(true);
                break;
        }
    }
}
