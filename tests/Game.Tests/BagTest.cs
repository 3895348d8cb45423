// Bag and smelting, and the bag's rules: SyncBag and the sale count limits.
using System.Collections.Generic;
using _BaseData;
using UnityEngine;
using Xunit;

public class BagTest : GameTest
{
    /// <summary>
    /// This reply prefix leaves its object open, and the callers append more fields and the closing
    /// brace.
    /// </summary>
    const string OK = "{\"result\":\"f899139df5e1059396431415e770c6dd\"";
    readonly MainView main;
    /// <summary>
    /// Each tip is a text followed by a flag, and in these tests the flag is 1 for a success and 0
    /// for the empty-horn refusal.
    /// </summary>
    readonly List<List<string>> tips;

    public BagTest()
    {
        main = CreateMainScreen();
        tips = TipsOf(main);
    }

    /// <summary>
    /// Price and is_refining set the sale and smelting values, and the icon is named icon followed
    /// by the id.
    /// </summary>
    static void Item(int id, int type, int price = 0, int refining = 0)
    {
        BaseData.dict_ItemData[id] = new ItemDataConfig { itemID = id, itemType = type, itemIcon = "icon" + id, itemQuality = 2, itemPrice = price, ietmSale = 1, is_refining = refining };
    }

    static void Click(Component button)
    {
        Click(button.gameObject);
    }

    static void Click(GameObject go)
    {
        UIEventListener.Get(go).onClick(go);
    }

    // The bag opened from the main screen's bag button, the server sending these items (id, count), one of them clicked.
    BagView OpenBagAt(int selected, params int[] items)
    {
        // items is a flat list of id, count pairs, as in the bag arrays of the replies.
        Reply("openbag", OK + ",\"bag\":[" + string.Join(",", items) + "]}");
        Click(main.bagTriggerButton);
        RunUntil(() => Globe.BagPanel != null && Globe.BagPanel.activeSelf);
        Host.Frame();
        BagView bag = Globe.BagPanel.GetComponent<BagView>();
        Click(bag.allItemDict[selected]);
        return bag;
    }

    [Fact]
    public void OpenBagFillsThePlayersBagAndTheBagView()
    {
        Item(201001, 2001);
        // With bagState at 1, opening the bag also sends updatestats with bag_stats 0.
        MainPlayer.mainPlayer.functionState.bagState = 1;

        BagView bag = OpenBagAt(201001, 201001, 3);

        Assert.Equal("0", Sent("updatestats")["bag_stats"]);
        Assert.Equal("42", Sent("openbag")["char_id"]);
        Assert.Equal("mark", Sent("openbag")["sku_number"]);
        Assert.Equal(3, MainPlayer.mainPlayer.allEquipID[201001]);
        Assert.False(Globe.LoadingPanel.activeSelf);
        Transform item = bag.content3.Find("201001");
        Assert.Equal("3", item.Find("ItemCountLabel").GetComponent<UILabel>().text);
        Assert.Equal("icon201001", item.Find("IconSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("[fbff96]拥有数量：[-][5cff46] 3 [-][fbff96]件[-]", bag.leftEquipCount.text);
    }

    [Fact]
    public void SellingTwoOfThreeGetsTheGoldAndLeavesOne()
    {
        Reply("saleitem", OK + ",\"char\":{\"cha_gold\":\"140\"},\"bag\":[201001,1]}");
        Item(201001, 2001, 100);
        BagView bag = OpenBagAt(201001, 201001, 3);

        Click(bag.saleButton);
        Click(bag.salePanelAddButton);
        // The sale total is a fifth of itemPrice per item: 100 / 5 × 2 = 40 here, and 10 / 5 × 2 =
        // 4 in the limits test.
        Assert.Equal("40", bag.salePanelAllPriceLabel.text);
        Click(bag.salePanelSaleButton);
        RunUntil(() => !bag.salePanel.activeSelf);

        // mark 0 is a sale, and smelting sends the same request with mark 1.
        Assert.Equal(new[] { "201001", "2", "0" }, new[] { Sent("saleitem")["goods_id"], Sent("saleitem")["goods_num"], Sent("saleitem")["mark"] });
        Assert.Equal(140, MainPlayer.mainPlayer.charGoldCoinCount);
        Assert.Equal(1, MainPlayer.mainPlayer.allEquipID[201001]);
        // With one item left the count label is blank, where 3 was shown.
        Assert.Equal("", bag.allItemDict[201001].transform.Find("ItemCountLabel").GetComponent<UILabel>().text);
        Assert.Contains(" 1 ", bag.leftEquipCount.text);
    }

    [Fact]
    public void UsingTwoPowerPotionsAddsThePowerAndEmptiesTheSlot()
    {
        // The empty bag array removes the potions, and the expected power of 50 sits one below the
        // reply's physical of 51.
        Reply("useConsumables", OK + ",\"bag\":[],\"char\":{\"physical\":\"51\"}}");
        Item(310101, 3101);
        BaseData.dict_ConsumablesConf[310101] = new ConsumablesConf { itemId = 310101, attribute1 = 20 };
        BagView bag = OpenBagAt(310101, 310101, 2);

        Click(bag.useButton);
        Click(bag.usePanelAddButton);
        Click(bag.usePaneluseButton);
        RunUntil(() => !bag.usePanel.activeSelf);

        Assert.Equal(new[] { "310101", "2", "0" }, new[] { Sent("useConsumables")["item_id"], Sent("useConsumables")["num"], Sent("useConsumables")["pet_id"] });
        Assert.Equal(50, MainPlayer.mainPlayer.charPowerCount);
        Assert.Empty(MainPlayer.mainPlayer.allEquipID);
        // The tip's 40 is attribute1 20 times the 2 used.
        Assert.Equal(new[] { "使用成功，体力增加40点", "1" }, tips[0].ToArray());
        Assert.False(bag.leftPanel.activeSelf);
        Assert.True(bag.gameObject.activeSelf);
    }

    [Fact]
    public void ExpPillIsGivenToThePetPicked()
    {
        BaseData.dict_PetConfig[1001] = new PetCard { name = "Wolf", petIcon = "wolf" };
        // The pets are listed under names that fit 100 minus the level followed by the pet id: pet
        // 6 at level 95 is 56, pet 5 at level 3 is 975, and it becomes 965 once it reaches level
        // 4.
        Reply("openpetbag", OK + ",\"pet\":[" + Pet(5, 1001, "pet_lv=3") + "," + Pet(6, 1001, "pet_lv=95") + "]}");
        Item(310301, 3103);
        BagView bag = OpenBagAt(310301, 310301, 2);

        Click(bag.useButton);
        RunUntil(() => bag.usePanel.activeSelf);
        // Picking pet 6 sets itemUsePetId, and the later pick of pet 5 replaces it, so pet_id 5 is
        // sent.
        Click(bag.usePanelAllPet.Find("56"));
        Assert.Equal(6, MainPlayer.mainPlayer.itemUsePetId);
        // Served before use, this reply's pet 5 at level 4 with is_lv 1 gives the level-up tip.
        Reply("useConsumables", OK + ",\"pet\":[" + Pet(5, 1001, "pet_lv=4", "pet_addexp=50", "is_lv=1") + "],\"bag\":[310301,1]}");
        Click(bag.usePanelAllPet.Find("975"));
        Click(bag.usePaneluseButton);
        RunUntil(() => tips.Count == 1);

        Assert.Equal("5", Sent("useConsumables")["pet_id"]);
        Assert.Equal(new[] { "使用成功，Wolf获得50经验，升至4级", "1" }, tips[0].ToArray());
        Assert.Equal("965", bag.usePanelAllPet.GetChild(0).name);
        Assert.Equal("4", bag.usePanelPetCardView.level.text);
    }

    [Fact]
    public void HornSendsTheMessageToWorldChatAndRefusesAnEmptyOne()
    {
        Reply("useConsumables", OK + ",\"bag\":[237001,1]}");
        Item(237001, 3104);
        MainPlayer.mainPlayer.charName = "Hero";
        BagView bag = OpenBagAt(237001, 237001, 2);

        Click(bag.useButton);
        // An empty input is refused with flag 0 and no request.
        Click(bag.hornPanelConfromButton);
        Assert.Equal(new[] { "公告不能为空，请重新输入", "0" }, tips[0].ToArray());
        bag.hornPaneltextFieldInput.value = "hello";
        Click(bag.hornPanelConfromButton);
        RunUntil(() => !bag.hornPanel.activeSelf);

        // The sent content puts a coloured horn tag with the player's name ahead of the text.
        Assert.Equal("[74ecdd][喇叭 Hero] [-]hello", Sent("useConsumables")["content"]);
        Assert.Equal("237001", Sent("useConsumables")["item_id"]);
        Assert.Equal(new[] { "公告发送成功", "1" }, tips[1].ToArray());
        Assert.Equal(1, MainPlayer.mainPlayer.allEquipID[237001]);
    }

    [Fact]
    public void SmeltingTwoGetsTheSpar()
    {
        Reply("saleitem", OK + ",\"char\":{\"cha_spar\":\"16\"},\"bag\":[101001,1]}");
        Item(101001, 1101, 0, 8);
        MainPlayer.mainPlayer.allEquipID[101001] = 3;
        // The smelting screen reads the player's bag as set here, and no openbag reply is served.
        MainPlayer.mainPlayer.charLevle = 35;

        Click(main.smeltingTriggerButton);
        Host.Frame();
        SmeltingView smelting = Globe.SmeltingPanel.GetComponent<SmeltingView>();
        Click(smelting.equipItemDict[101001]);
        Click(smelting.leftPanelAddButton);
        // is_refining is 8 per item, so 2 items give 16 spar, and after the reply the 1 left gives
        // 8.
        Assert.Equal("16", smelting.leftPanelAllPriceLabel.text);
        Click(smelting.leftPanelSmeltingButton);
        RunUntil(() => smelting.sparHaveCountLabel.text == "16");

        Assert.Equal(new[] { "2", "1" }, new[] { Sent("saleitem")["goods_num"], Sent("saleitem")["mark"] });
        Assert.Equal(1, MainPlayer.mainPlayer.allEquipID[101001]);
        Assert.Equal("1", smelting.leftPanelSmeltingCountLabel.text);
        Assert.Equal("8", smelting.leftPanelAllPriceLabel.text);
    }

    [Fact]
    public void SyncBagUpdatesAddsAndDropsWhatIsSentAtZeroOrNotAtAll()
    {
        MainPlayer.mainPlayer.allEquipID[1] = 5;
        MainPlayer.mainPlayer.allEquipID[2] = 1;
        MainPlayer.mainPlayer.allEquipID[3] = 4;

        // The pairs set item 1 to 2, item 2 to 0 and item 5 to 1. Item 1 is updated, item 2 is
        // dropped for its zero, item 5 is added, and item 3, which is not sent, is dropped.
        PublicStaticFunction.SyncBag(LitJson.JsonMapper.ToObject("[1,2,2,0,5,1]"));

        Assert.Equal(new Dictionary<int, int> { [1] = 2, [5] = 1 }, MainPlayer.mainPlayer.allEquipID);
    }

    [Fact]
    public void SaleCountStaysBetweenOneAndTheCountHeld()
    {
        Item(201001, 2001, 10);
        BagView bag = OpenBagAt(201001, 201001, 3);
        Click(bag.saleButton);

        // Reducing at 1 stays at 1, and four adds from 1 stop at the 3 held.
        Click(bag.salePanelReduceButton);
        Assert.Equal(1, MainPlayer.mainPlayer.itemSaleCount);
        for (int i = 0; i < 4; i++) Click(bag.salePanelAddButton);
        Assert.Equal(3, MainPlayer.mainPlayer.itemSaleCount);
        bag.countSlider.value = 0;
        bag.OnSliderChange();
        Assert.Equal(1, MainPlayer.mainPlayer.itemSaleCount);
        // The slider spans 1 to 3: 0 gives 1, 0.5 gives 2, and 2 items at 2 gold each make 4.
        bag.countSlider.value = 0.5f;
        bag.OnSliderChange();
        Assert.Equal("2", bag.salePanelSaleCountLabel.text);
        Assert.Equal("4", bag.salePanelAllPriceLabel.text);
        // Max picks all 3 held, so the total is 3 × 2 = 6.
        Click(bag.salePanelMaxButton);
        Assert.Equal("6", bag.salePanelAllPriceLabel.text);
    }
}
