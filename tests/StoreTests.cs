using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The store's cap and funds checks, the compose rules and GameInven's bookkeeping, through the
// game's own classes on the lobby scene run in this process (offline).
[Collection("Game state")]
public class StoreTests
{
    const float Frame = 1f / 30f;
    static ulong account = 7700000;

    // A new account on the server stand-in (1000 gold, 10 crystals) and the lobby scene, with the
    // tables the sign-in loads.
    static Lobby_Home OpenLobby()
    {
        PlayerPrefs.FilePath = Path.Combine(Directory.CreateTempSubdirectory().FullName, "PlayerPrefs.txt");
        SingletonCShap<MessageData>.Instance.Load();
        SingletonCShap<ShopData>.Instance.Load();
        SingletonCShap<GameInven>.Instance.Clear();
        GameUsers.Instance().PlayerGameID = ++account;
        Engine.SceneLoader = Scenes.Load;
        Engine.LoadScene("LobbyScene");
        Engine.RunFrame(Frame);
        return GameObject.Find("UI Root (2D)").GetComponent<Lobby_Home>();
    }

    static string Message(uint id)
    {
        return SingletonCShap<MessageData>.Instance.GetMessage(id);
    }

    // The text of the notice popup on top, answered with OK or Cancel.
    static string Answer(bool ok)
    {
        NoticeWindow top = Object.FindObjectsOfType(typeof(NoticeWindow)).Cast<NoticeWindow>().Where(w => w.gameObject.activeInHierarchy)
            .OrderBy(w => w.transform.localPosition.z).First();
        string text = top.GetComponentInChildren<NoticeMessage>().GetComponent<UILabel>().text;
        top.GetComponentsInChildren<NoticeButton>().First(b => b.buttonType == (ok ? NoticeButton.ButtonType.OK : NoticeButton.ButtonType.Cancel)).SendMessage("OnClick");
        Engine.RunFrame(Frame);
        return text;
    }

    static ShopID Slot(Lobby_Home home, uint shopID)
    {
        GameObject slot = new GameObject("Slot" + shopID);
        slot.transform.parent = home.transform;
        slot.AddComponent<ShopID>().SetShopID(shopID);
        Engine.RunFrame(Frame);
        return slot.GetComponent<ShopID>();
    }

    static NetworkManager.Item Add(ulong idx, uint itemID, ItemData.INVEN_TYPE tab, uint grade = 1, uint level = 1, GameInven.EquipPosition pos = 0, uint count = 1)
    {
        ItemData table = SingletonCShap<ItemData>.Instance;
        NetworkManager.Item item = new NetworkManager.Item { ItemIdx = idx, ItemID = itemID, InvenType = tab, Type = table.GetItemType(itemID),
            SubType = table.GetSubType(itemID), Grade = grade, ItemLevel = level, EquipPos = pos, RemainCnt = count,
            Stack = (tab == ItemData.INVEN_TYPE.CONSUMABLE) ? ItemData.STACKABLE.STACKABLE : ItemData.STACKABLE.NONE };
        SingletonCShap<GameInven>.Instance.AddItem(ref item);
        return item;
    }

    [Fact]
    public void BuyingChecksTheCapThenTheFundsThenAsks()
    {
        Lobby_Home home = OpenLobby();
        GameUsers.GameInfo wallet = GameUsers.Instance().PlayerGameInfo;
        ShopID gun = Slot(home, 21002u), jewel = Slot(home, 25001u);

        // Short of gold or crystals: the gold or crystal store is offered instead.
        wallet.GameMoney = 1999;
        gun.SendMessage("OnClickBuyItem");
        Assert.Equal(Message(20004), Answer(true));
        Assert.True(home.GetPopup(Lobby_Home.POPUP.STORE_GOLD).activeSelf);
        wallet.Crystal = 39;
        jewel.SendMessage("OnClickBuyItem");
        Assert.Equal(Message(20005), Answer(true));
        Assert.True(home.GetPopup(Lobby_Home.POPUP.STORE_CASH).activeSelf);

        // Enough: asked by name; Cancel buys nothing.
        wallet.GameMoney = 2000;
        gun.SendMessage("OnClickBuyItem");
        Assert.Equal("산탄총을(를) 구입하시겠습니까?", Answer(false));
        Assert.Equal(Message(20003), Answer(true));
        Assert.Equal(0, SingletonCShap<GameInven>.Instance.GetInvenItemCount(ItemData.INVEN_TYPE.WEAPON));

        // 200 entries fill the inventory, before any price is looked at.
        for (ulong i = 0; i < 200; i++)
            Add(900000 + i, 40005u, ItemData.INVEN_TYPE.CONSUMABLE);
        gun.SendMessage("OnClickBuyItem");
        Assert.Equal(Message(8021), Answer(true));

        // The level-up and compose check: one gold short, exactly enough, a row not for sale.
        GUIEntity compose = home.GetPopup(Lobby_Home.POPUP.MERCENARY_COMPOSE).GetComponent<GUIEntity>();
        wallet.GameMoney = 999;
        Assert.False(compose.CheckGameMoney(60023u));
        Assert.Equal(Message(20004), Answer(false));
        wallet.GameMoney = 1000;
        Assert.True(compose.CheckGameMoney(60023u));
        Assert.False(compose.CheckGameMoney(11000u));
    }

    [Fact]
    public void AnEntryGivenAnotherItemPricesItByItsOwnSaleMethod()
    {
        Lobby_Home home = OpenLobby();
        // One entry given the red jewel (gold), the blue one (crystals), then the red again.
        ShopID entry = Slot(home, 25000u);
        entry.SetShopID(25001u);
        Assert.Equal(ShopData.SALEMETHOD.Crystal, entry.priceType);
        entry.SetShopID(25000u);
        Assert.Equal(ShopData.SALEMETHOD.Gold, entry.priceType);
    }

    [Fact]
    public void TheMoveSpeedEntryShowsTheLevelAndThePriceOfItsNextStep()
    {
        // The featured move speed entry (ShopItem1 focuses index 2): its caption (7) and price (8).
        Lobby_Home home = OpenLobby();
        GUI_Label[] labels = new[] { 7, 8 }.Select(type =>
        {
            GameObject go = new GameObject("Label" + type);
            go.transform.parent = home.transform;
            go.AddComponent<UILabel>();
            go.AddComponent<GUI_Label>().LabelType = type;
            return go.GetComponent<GUI_Label>();
        }).ToArray();
        GameNetwork.Instance().Player.MoveSpeedLevel = 1;
        GamePlay.Instance().ShopListFocusIndex = 2;
        Engine.RunFrame(Frame);
        Assert.Equal(new[] { "Lv.2", "100" }, labels.Select(l => l.GetComponent<UILabel>().text));
        GamePlay.Instance().ShopListFocusIndex = -1;
    }

    [Fact]
    public void ItemSlotsWithoutACountLabelOrAGradeImageShowTheirItem()
    {
        // A slot with a count label only, given a jewel both ways; one with a grade image only, given a mercenary.
        OpenLobby();
        GetItems countOnly = new GameObject("CountOnly").AddComponent<GetItems>();
        countOnly.labelCount = new GameObject("labelCount").AddComponent<UILabel>();
        GetItems gradeOnly = new GameObject("GradeOnly").AddComponent<GetItems>();
        gradeOnly.imageGrade = new GameObject("imageGrade").AddComponent<GroupEnableImage>();
        countOnly.SetItem(25000u, 1u, 3u);
        Assert.Equal("3", countOnly.labelCount.text);
        countOnly.SetItem(25000u, 4u);
        Assert.Equal("4", countOnly.labelCount.text);
        gradeOnly.SetItem(12005u, 2u, 1u);
    }

    [Fact]
    public void TheSecondSubCharacterSlotOpensItsOwnMercenary()
    {
        Lobby_Home home = OpenLobby();
        Add(1, 12005u, ItemData.INVEN_TYPE.MERCENARY, pos: GameInven.EquipPosition.Mercenary1);
        Add(2, 12006u, ItemData.INVEN_TYPE.MERCENARY, pos: GameInven.EquipPosition.Mercenary2);
        GamePlay.Instance().SubChar[1].CharType = CharacterData.Instance().GetCharType(12006u);
        GameObject slot = new GameObject("SubChar2");
        slot.transform.parent = home.transform;
        slot.AddComponent<GUI_Btn_DelSubCharacter>().SubCharIndex = 1;
        Engine.RunFrame(Frame);
        NetworkManager network = SingletonEx<NetworkManager>.Instance;
        network.enabledNetwork = true;
        try
        {
            slot.SendMessage("OnClick");
        }
        finally
        {
            network.enabledNetwork = false;
            GamePlay.Instance().SubChar[1] = new GamePlay.sSubChar();
        }
        // The popup shows the Mercenary2 one, second on the mercenary tab.
        Assert.Equal(1, GamePlay.Instance().SelectMercenarySlotIndex);
    }

    [Fact]
    public void ComposePicksTwoUnequippedMaxLevelMercenariesOfOneGrade()
    {
        OpenLobby();
        // By tab position: two picks, another grade, too low, equipped, past the last compose grade,
        // and one at level 1 whose exp makes level 10.
        Add(1, 12005u, ItemData.INVEN_TYPE.MERCENARY, 1, 10);
        Add(2, 12006u, ItemData.INVEN_TYPE.MERCENARY, 1, 10);
        Add(3, 12007u, ItemData.INVEN_TYPE.MERCENARY, 2, 10);
        Add(4, 12008u, ItemData.INVEN_TYPE.MERCENARY, 1, 9);
        Add(5, 12009u, ItemData.INVEN_TYPE.MERCENARY, 1, 10, GameInven.EquipPosition.Mercenary1);
        Add(6, 12010u, ItemData.INVEN_TYPE.MERCENARY, 6, 10);
        Add(7, 12011u, ItemData.INVEN_TYPE.MERCENARY, 1, 1).Exp = SingletonCShap<ExpData>.Instance.GetExp(10);
        GamePlay play = GamePlay.Instance();
        play.InitComposeMerc();

        Assert.Equal(GamePlay.COMPOSE_CHECK.LEVEL_LOW, play.CheckComposeMerc(3));
        Assert.Equal(GamePlay.COMPOSE_CHECK.EQUPED, play.CheckComposeMerc(4));
        Assert.Equal(GamePlay.COMPOSE_CHECK.MAX_GRADE, play.CheckComposeMerc(5));
        Assert.Equal(GamePlay.COMPOSE_CHECK.ENABLE, play.CheckComposeMerc(1));
        Assert.Equal(GamePlay.COMPOSE_CHECK.SELECTED, play.CheckComposeMerc(1));
        Assert.Equal(GamePlay.COMPOSE_CHECK.DIFFERENT_GRADE, play.CheckComposeMerc(2));
        Assert.Equal(GamePlay.COMPOSE_CHECK.ENABLE, play.CheckComposeMerc(6));
        Assert.Equal(new[] { 1, 6 }, play.ComposeMerc.Select(m => m.SlotIdx));
        Assert.Equal(new[] { "의무병", "중력술사" }, play.ComposeMerc.Select(m => m.Name));
        Assert.Equal(10u, play.ComposeMerc[1].Level);
    }

    [Fact]
    public void InventoryKeepsItsSlotsTabsAndCounts()
    {
        OpenLobby();
        GameInven inven = SingletonCShap<GameInven>.Instance;

        // An item arriving equipped takes a free slot only.
        Add(1, 21000u, ItemData.INVEN_TYPE.WEAPON, pos: GameInven.EquipPosition.MainWeapon);
        Add(2, 21001u, ItemData.INVEN_TYPE.WEAPON, pos: GameInven.EquipPosition.MainWeapon);
        Assert.Equal(0, inven.GetEquipItemPos(GameInven.EquipPosition.MainWeapon));
        Assert.False(inven.IsEquipItem(ItemData.INVEN_TYPE.WEAPON, 1));

        // A move: the holder leaves the slot it records, the other takes it; a release drops the slot.
        inven.EquipItem(1, 21000u, GameInven.EquipPosition.None);
        inven.EquipItem(2, 21001u, GameInven.EquipPosition.MainWeapon);
        Assert.Equal(1, inven.GetEquipItemPos(GameInven.EquipPosition.MainWeapon));
        Assert.False(inven.IsEquipItem(ItemData.INVEN_TYPE.WEAPON, 0));
        inven.UnEquip(GameInven.EquipPosition.MainWeapon);
        Assert.False(inven.IsExistsEquipItem(GameInven.EquipPosition.MainWeapon));

        // A stack arriving again replaces its count; a sale leaves the rest, or takes it off its tab.
        Add(3, 40005u, ItemData.INVEN_TYPE.CONSUMABLE, count: 3);
        Add(3, 40005u, ItemData.INVEN_TYPE.CONSUMABLE, count: 5);
        Assert.Equal(5u, inven.GetHPPotionCount());
        inven.SellItem(3, 40005u, 2u);
        Assert.Equal(2u, inven.GetHPPotionCount());
        inven.SellItem(3, 40005u, 0u);
        Assert.Equal(0, inven.GetInvenItemCount(ItemData.INVEN_TYPE.CONSUMABLE));
        Assert.False(inven.IsExistsItem(3));

        // A request goes out only for an item that fits the slot: a jewel is no main weapon.
        Add(4, 25000u, ItemData.INVEN_TYPE.JEWEL);
        int sent = 0;
        NetCallback count = args => { sent++; return null; };
        inven.EquipItem(count, count, ItemData.INVEN_TYPE.JEWEL, 0, GameInven.EquipPosition.MainWeapon);
        Assert.Equal(0, sent);
        inven.EquipItem(count, count, ItemData.INVEN_TYPE.JEWEL, 0, GameInven.EquipPosition.Jewelry);
        Assert.Equal(1, sent);

        // A slot whose item was taken away takes the next one equipped there.
        Add(5, 21000u, ItemData.INVEN_TYPE.WEAPON, pos: GameInven.EquipPosition.SubWeapon);
        inven.RemoveItem(5, 21000u, 0u);
        inven.EquipItem(2, 21001u, GameInven.EquipPosition.SubWeapon);
        Assert.Equal(21001u, inven.GetEquipItemID(GameInven.EquipPosition.SubWeapon));

        // A level-up the server refuses (a mercenary it does not know) goes to the caller's error handler.
        Add(6, 12005u, ItemData.INVEN_TYPE.MERCENARY);
        inven.LevelUpItem(args => null, count, ItemData.INVEN_TYPE.MERCENARY, 0, 60028u);
        Assert.Equal(2, sent);
    }

    [Fact]
    public void APaidCrystalPurchaseIsCreditedOnceAndTheNextIsUnpaidAgain()
    {
        OpenLobby();
        NetworkManager network = SingletonEx<NetworkManager>.Instance;
        MediatorManager mediator = SingletonEx2<MediatorManager>.Instance;
        GameUsers.GameInfo wallet = GameUsers.Instance().PlayerGameInfo;
        string order = null;
        NetCallback ordered = args => { order = (string)args[0]; return null; };

        // The shop's order, paid at the store: the crystals arrive once the receipt is checked.
        network.CreateOrderID(ordered, null, 50001u, 0u);
        uint crystal = wallet.Crystal;
        AndroidActivity.PayNextPurchase = true;
        mediator.PurchaseCrystal(50001u, order);
        Engine.RunFrame(Frame);
        Assert.Equal(crystal + 10, wallet.Crystal);
        Assert.False(AndroidActivity.PayNextPurchase);

        // The same receipt sent again is refused as already taken, and nothing more arrives.
        mediator.SendReceipt("50001|1|" + order + "|test-signature|{\"orderId\":\"" + order + "\"}");
        Engine.RunFrame(Frame);
        Assert.Equal(crystal + 10, wallet.Crystal);

        // The next purchase is not paid.
        network.CreateOrderID(ordered, null, 50001u, 0u);
        mediator.PurchaseCrystal(50001u, order);
        Engine.RunFrame(Frame);
        Assert.Equal(crystal + 10, wallet.Crystal);
    }
}
