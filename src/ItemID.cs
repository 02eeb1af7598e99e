/*
 * Shows details of one item id on whichever labels and sprites are assigned. These are the name,
 * weapon damage and a delay-derived value, armor HP and speed, a description chosen by item type,
 * an image and an owned marker. An id set in the inspector or by SetItemID is stored in
 * fixeditemID and applied again on each enable. Clicking pushes the id to linked ItemID receivers
 * and, for characters, selects that character.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientCommon;

public class ItemID : MonoBehaviour
{
    public UILabel itemName;
    public UILabel itemDesc;
    public UILabel itemDamage;
    public UILabel itemDelay;
    public UILabel itemHP;
    public UILabel itemSpeed;
    public UISprite itemImage;
    public UISprite haveItem;

    /// <summary>
    /// Other ItemID views that receive this id on click.
    /// </summary>
    public List<ItemID> receiverList;
    public ItemData.IMAGE_TYPE imageType;

    private uint itemID;

    /// <summary>
    /// Id applied again on enable; -1 or 0 means nothing is shown until SetItemID runs.
    /// </summary>
    public int fixeditemID = -1;

    void OnEnable()
    {
        // Only positive ids are applied again; ids above int.MaxValue become negative in the cast
        // in SetItemID and are skipped.
        if (this.enabled == true && fixeditemID > 0)
        {
            SetItemID((uint)fixeditemID);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame so the owned marker follows inventory changes.
        if (haveItem != null)
            haveItem.gameObject.SetActive(SingletonCShap<GameInven>.Instance.IsExistsItem(SingletonCShap<ItemData>.Instance.GetInvenType(itemID), itemID));
    }

    public void SetItemID(uint id)
    {
        itemID = id;
        fixeditemID = (int)itemID;
        if (itemName != null)
            itemName.text = SingletonCShap<ItemData>.Instance.GetItemName(itemID);

        if (itemDamage != null)
        {
            UILabel itemDamageLabel = itemDamage.GetComponent<UILabel>();
            itemDamageLabel.text = WeaponData.Instance().GetUIDamage(itemID).ToString();
        }

        if (itemDelay != null)
        {
            UILabel itemDelayLabel = itemDelay.GetComponent<UILabel>();
               float fDelay = WeaponData.Instance().GetDelay(itemID);
               // Shown as (1.10 - delay) * 100: a delay of 0.5 gives about 60, a delay of 1.10
               // gives about 0, and larger delays go negative.
               float fPerControllableTime = (1.10f - fDelay) * 100;

            itemDelayLabel.text = fPerControllableTime.ToString();
        }

        if (itemHP != null)
        {
            UILabel itemHPLabel = itemHP.GetComponent<UILabel>();
            // HP and speed are always read from the armor table, whatever the item's type.
            int iHP = (int)InvenItemData.Instance().GetItemHP(ItemData.INVEN_TYPE.ARMOR, itemID);
            itemHPLabel.text = iHP.ToString();
        }

        if (itemSpeed != null)
        {
            UILabel itemSpeedLabel = itemSpeed.GetComponent<UILabel>();
            float fSpeed = InvenItemData.Instance().GetItemSpeed(ItemData.INVEN_TYPE.ARMOR, itemID);
            itemSpeedLabel.text = fSpeed.ToString();
        }

        if (itemDesc != null)
        {
            string szDesc = string.Empty;

            // Characters and mercenaries read their text from CharacterData. The ARMOR item type
            // splits by sub type 1 to 4 into weapon, armor, vehicle and jewel text. Anything else
            // shows an empty description.
            switch (SingletonCShap<ItemData>.Instance.GetItemType(itemID))
            {
                case ItemData.ITEM_TYPE.CHARACTER:
                case ItemData.ITEM_TYPE.MERCENARY:
                    {
                        CharacterData.sCharacter character = CharacterData.Instance().Data[itemID];
                        szDesc = character.Desc;
                    }
                    break;
                case ItemData.ITEM_TYPE.ARMOR:
                    switch (SingletonCShap<ItemData>.Instance.GetSubType(itemID))
                    {
                        case 1:
                            szDesc = WeaponData.Instance().GetDescription(itemID);
                            break;
                        case 2:
                            szDesc = InvenItemData.Instance().GetItemDesc(ItemData.INVEN_TYPE.ARMOR, itemID);
                            break;
                        case 3:
                            szDesc = InvenItemData.Instance().GetItemDesc(ItemData.INVEN_TYPE.VEHICLE, itemID);
                            break;
                        case 4:
                            szDesc = InvenItemData.Instance().GetItemDesc(ItemData.INVEN_TYPE.JEWEL, itemID);
                            break;
                    }
                    break;
            }
            itemDesc.text = szDesc;
        }

        if (itemImage != null)
        {
            itemImage.spriteName = SingletonCShap<ItemData>.Instance.GetItemSpriteName(imageType, itemID);
            if (!string.IsNullOrEmpty(itemImage.spriteName))
                itemImage.MakePixelPerfect();
        }

        if (haveItem != null)
            haveItem.gameObject.SetActive(SingletonCShap<GameInven>.Instance.IsExistsItem(SingletonCShap<ItemData>.Instance.GetInvenType(itemID), itemID));
    }

    public void OnClickShowDetail()
    {
        // Receivers get this id before the character handling below.
        if (receiverList != null)
        {
            foreach (ItemID receiver in receiverList)
            {
                receiver.SetItemID(itemID);
            }
        }
        if (SingletonCShap<ItemData>.Instance.GetItemType(itemID) == ItemData.ITEM_TYPE.CHARACTER)
        {
            // Switches the current character only when it is owned and not already current.
            if ((SingletonCShap<GameCharacter>.Instance.IsHavingChar(CharacterData.Instance().GetCharType(itemID)) == true) && (itemID != SingletonCShap<GameCharacter>.Instance.CurrentCharID))
            {
                SingletonCShap<GameCharacter>.Instance.SelectChar(itemID);
            }

            // Updates the main character type and notifies the character manager only when the
            // type changes, even for characters that are not owned.
            if (GamePlay.Instance().SelectMainCharType != CharacterData.Instance().GetCharType(itemID))
            {
                GamePlay.Instance().SelectMainCharType = CharacterData.Instance().GetCharType(itemID);
                SceneManager.GetCharacterManagerScript().OnCharacterTabSelect(GamePlay.Instance().SelectMainCharType);
            }
        }
    }
}
