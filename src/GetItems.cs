/*
 * Shows one reward item. SetItem stores the ID and count and, depending on the item's type from
 * ItemData, shows either a count label or grade images. SetItems does the same and then fills the
 * grade labels and images from the first entry of a server item list.
 */
using UnityEngine;

public class GetItems : ItemID
{
    public UILabel labelCount;
    public UILabel labelGrade;
    public UILabel labelGradeWithName;
    public GroupEnableImage imageGrade;
    
    uint itemCount = 0;

    internal void SetItem(uint id, uint itemGrade, uint itemCnt)
    {
        SetItemID(id);
        itemCount = itemCnt;

        // Mercenaries show grade images and hide the count; the count label is hidden only when
        // imageGrade exists.
        switch (SingletonCShap<ItemData>.Instance.GetItemType(id))
        {
            case ItemData.ITEM_TYPE.MERCENARY:
                if (imageGrade != null)
                {
                    imageGrade.SetEnableImage(itemGrade);
                    if (labelCount != null) labelCount.gameObject.SetActive(false);
                }
                break;
            default:
                if (labelCount != null)
                {
                    labelCount.text = itemCount.ToString();
                    // Passing 0 hides every grade image in either GroupEnableImage mode.
                    if (imageGrade != null) imageGrade.SetEnableImage(0);
                    labelCount.gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Unlike the three-argument overload, the mercenary branch leaves grade images untouched, so
    /// SetItems can set them from the server list afterwards.
    /// </summary>
    internal void SetItem(uint id, uint itemCnt)
    {
        SetItemID(id);
        itemCount = itemCnt;

        switch (SingletonCShap<ItemData>.Instance.GetItemType(id))
        {
            case ItemData.ITEM_TYPE.MERCENARY:
                if (labelCount != null)
                {
                    labelCount.gameObject.SetActive(false);
                }
                break;
            default:
                if (labelCount != null)
                {
                    labelCount.text = itemCount.ToString();
                    if (imageGrade != null) imageGrade.SetEnableImage(0);
                    labelCount.gameObject.SetActive(true);
                }
                break;
        }
    }

    internal void SetItems(uint id, uint itemCnt, uint itemInfo, ref System.Collections.Generic.List<NetworkManager.Item> list)
    {
        SetItem(id, itemCnt);

        // An empty or null list leaves only what SetItem set; only list[0] is read.
        if (list != null && list.Count > 0)
        {
            if (labelGrade != null)
            {
                labelGrade.text = list[0].Grade.ToString();
            }

            if (labelGradeWithName != null)
            {
                // Only mercenary entries get a grade-and-name text, built from the grade and
                // ItemData's name for list[0].ItemID; other types log an error and keep the old
                // text.
                switch (list[0].InvenType)
                {
                    case ItemData.INVEN_TYPE.MERCENARY:
                        labelGradeWithName.text = string.Format("[{0}성] {1}", list[0].Grade, SingletonCShap<ItemData>.Instance.GetItemName(list[0].ItemID));
                        break;
                    default:
                        Debug.LogError("undefined format label grade with name");
                        break;
                }
            }

            if (imageGrade != null)
            {
                switch (list[0].InvenType)
                {
                    case ItemData.INVEN_TYPE.MERCENARY:
                        imageGrade.SetEnableImage(list[0].Grade);
                        break;
                    default:
                        imageGrade.SetEnableImage(0);
                        break;
                }
            }
        }
    }
}
