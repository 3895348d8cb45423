// Section test, diggings and magic box from their buttons, through the panels the game opens.
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests open the section test, the diggings and the magic box by sending the main screen the
/// messages its buttons send. They check the labels, the enabled state, the posted fields and the
/// player data after each reply, along with the level gates and the diamond checks that block a
/// request.
/// </summary>
public class SectionDiggingsBoxTests : ScreenTest
{
    /// <summary>
    /// Registers an item of quality 3 with the icon "stone"; the views use the quality number as a
    /// sprite name, "3".
    /// </summary>
    static void Item(int id)
    {
        BaseData.dict_ItemData[id] = new ItemDataConfig { itemID = id, itemType = 2001, itemIcon = "stone", itemQuality = 3 };
    }

    /// <summary>
    /// The getter is re-read on each check because the panel is created only after the reply. Once
    /// the panel exists and is active, one more frame runs before its component is read.
    /// </summary>
    static T Opened<T>(System.Func<GameObject> panel) where T : Component
    {
        RunUntil(() => panel() != null && panel().activeSelf);
        Host.Frame();
        return panel().GetComponent<T>();
    }

    [Fact]
    public void SectionTestOpensOnTheServersNodeAndAChestGivesItsItems()
    {
        // Builds five characters, C1 to C5, keyed 1 to 5.
        string chars = string.Concat(Enumerable.Range(1, 5).Select(i => ",'" + i + "':{'name':'C" + i + "','job':'1','sex':'0'}"));
        // The player stands on node 130113 with box mark 10000.
        Answer("openSectionTest", "{'result':'OK','sectiontest':{'sectiontestmark':'130113','boxsectiontest':'10000'" + chars + "}}");
        Answer("opensectiontestbox", "{'result':'OK','item':['201001','2'],'boxmark':'11000','bag':[201001,2]}");
        BaseData.dict_Sceneinfo_SectionTestConfig[130113] = new Sceneinfo_SectionTestConf { map_id = 1301 };
        // Node 130113 is the third of map 1301's five points.
        BaseData.dict_SectionTest_MapInfoConfig[1301] = new SectionTest_MapInfoConf { points = { 130111, 130112, 130113, 130114, 130115 } };
        Item(201001);
        MainPlayer.mainPlayer.charLevle = 30;

        // Sends the same message, by method name, that the section-test button sends.
        main.SendMessage("BlastQuestRelatedOpen", main.gameObject);
        SectionTestView section = Opened<SectionTestView>(() => Globe.SectionTestPanel);

        Assert.Equal("C5", MainPlayer.mainPlayer.sectionTestCharDate[5].charName);
        // Only the node at index 2, named 130113, is enabled.
        Assert.Equal(new[] { false, false, true, false }, section.sectionTestNodeButton.Take(4).Select(b => b.isEnabled));
        Assert.Equal("130113", section.sectionTestNodeButton[2].name);
        Assert.True(section.sectionTestBoxOpen[0].gameObject.activeSelf);
        // With mark 10000, box 0 is open, box 1 is closed and clickable, and box 2 is closed with
        // its collider off.
        Assert.Equal(new[] { true, false }, section.sectionTestBoxClose.Skip(1).Take(2).Select(b => b.GetComponent<BoxCollider>().enabled));
        Click(section.sectionTestBoxClose[1]);
        RunUntil(() => section.boxResultPanel.activeSelf);

        // The clicked box's position 1 is posted as box_pos.
        Assert.Equal("1", Sent("opensectiontestbox")["box_pos"]);
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[201001]);
        // The prize shows the quality sprite "3" and the icon "stone", and the unused second slot
        // stays hidden.
        Assert.Equal(new[] { "3", "stone" }, new[] { section.boxItemQuality[0], section.boxItemIcon[0] }.Select(s => s.spriteName));
        Assert.Equal("2", section.boxItemCount[0].text);
        Assert.False(section.boxItemQuality[1].gameObject.activeSelf);
        Assert.True(section.sectionTestBoxOpen[1].gameObject.activeSelf);
        // The reply's mark 11000 turns box 1 open.
        Assert.False(section.sectionTestBoxClose[1].gameObject.activeSelf);
    }

    // The diggings opened from the main screen: mine 12002 at work with 500 gold won, or none (id 0) with nothing to collect.
    DiggingsView OpenDiggings(int mine, int bought = 2)
    {
        // Mine 0 gives my_resource 0, and any other mine gives 500; time 125 and defender 7 are
        // shared by all callers.
        Answer("opendiggings", "{'result':'OK','diggings':{'diggings_id':'" + mine + "','my_resource':'" + (mine == 0 ? 0 : 500) + "','lost_resource':'40',"
            + "'attack_num':'5','time':'125','search_char':{'defend_char1':'0','defend_char2':'0','defend_char3':'0','get_resource':'0','foe':'0',"
            + "'foeunion':'0','spar':'0','union_donate':'0'},'diggings_num':'" + bought + "','defend_char1':'7','defend_char2':'0','defend_char3':'0'}}");
        // Search row 5 sets a cost of 100, and level 25 is enough to open the diggings.
        BaseData.dict_diggingsScerchGoldConfig[5] = new DiggingsScerchGoldConf { scerch_cost = 100 };
        MainPlayer.mainPlayer.charLevle = 25;
        main.SendMessage("DiggingsOpen", main.gameObject);
        return Opened<DiggingsView>(() => Globe.DiggingsPanel);
    }

    [Fact]
    public void DiggingsOpenShowsTheMineAtWork()
    {
        DiggingsView view = OpenDiggings(12002);

        Assert.True(view.myMineInfoPanel.activeSelf);
        Assert.False(view.mineOrPlunderPanel.activeSelf);
        // "+500" is my_resource and "+540" is 500 plus the 40 lost. The 125 seconds show as 2:05.
        // "5/22" is attack_num against 20 plus the 2 bought. The size reads "medium gold mine",
        // and the search costs 100.
        Assert.Equal(new[] { "+500", "+540", "-40", "(2:05)", "5/22", "中型金矿", "100" },
            new[] { view.myAllGoldLabel, view.baiseGoldLabel, view.myLoseLabel, view.surplusTimeLabel, view.plunderCountLabel, view.diggingsSizeLabel, view.myMinePnaelScerchCostLabel }.Select(l => l.text));
        Assert.Equal(7, MainPlayer.mainPlayer.myDefenderId[0]);
        // Every defender sprite shows.
        Assert.True(view.haveDefenderSprite.All(s => s.gameObject.activeSelf));
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    [Fact]
    public void MyMineWithoutAMineOffersTheSearchOnlyWithGoldEnough()
    {
        // 99 gold is one short of the 100 a search costs.
        MainPlayer.mainPlayer.charGoldCoinCount = 99;
        DiggingsView view = OpenDiggings(0);

        Click(view.myDiggingsButton);

        Assert.True(view.mineOrPlunderPanel.activeSelf);
        Assert.False(view.myMinePanel.activeSelf);
        Assert.False(view.state.activeSelf);
        Assert.Equal("100", view.mineOrPlunderPanelScerchCostLabel.text);
        // Being short of gold disables the search button.
        Assert.False(view.mineOrPlunderPanelScerchButton.isEnabled);
    }

    [Fact]
    public void BuyingAllPlunderAttemptsTakesTheRestOfTheDaysTwentyThenNoMore()
    {
        // With 17 attempts bought, 3 of the day's twenty remain.
        DiggingsView view = OpenDiggings(12002, bought: 17);
        Answer("addDiggngsNum", "{'result':'OK','buy_num':'20','attack_num':'8','char':{'cha_coupon':'40'}}");

        Click(view.addPlunderCountButton);
        Click(view.addAllButton);
        // The title reads "buy plunder attempts 3 times in a row", at a total of 60.
        Assert.Equal(new[] { "[000000]连续购买掠夺次数[e60012]3[-]次[-]", "60" }, new[] { view.addPanelTwoTitleLabel, view.addPanelTwoNeedLabel }.Select(l => l.text));
        Click(view.addAllOkButton);
        RunUntil(() => !view.addPanelOne.activeSelf);

        // The remaining 3 are posted as num, with mark 1001.
        Assert.Equal(new[] { "3", "1001" }, new[] { "num", "mark" }.Select(f => Sent("addDiggngsNum")[f]));
        // After the reply's buy_num 20, the limit reads 20 + 20 = 40, over attack_num 8.
        Assert.Equal("8/40", view.plunderCountLabel.text);
        Assert.Equal(40, MainPlayer.mainPlayer.charCouponCount);
        Click(view.addPlunderCountButton);
        // A second open reads "today's purchasable attempts are used up", and both buy buttons are
        // disabled.
        Assert.Equal("本日可购买次数已用完。", view.addPanelOneContentLabel.text);
        Assert.False(view.addOneButton.isEnabled);
        Assert.False(view.addAllButton.isEnabled);
    }

    /// <summary>
    /// Each level is one below the level the matching feature is opened at elsewhere in these
    /// tests, 25 for the diggings and 30 for the section test.
    /// </summary>
    [Theory]
    [InlineData("RewardTriggerButtonClick", 19, "openReward")]
    [InlineData("DiggingsOpen", 24, "opendiggings")]
    [InlineData("BlastQuestRelatedOpen", 29, "openSectionTest")]
    public void FeaturesBelowTheirLevelStayShut(string button, int level, string api)
    {
        MainPlayer.mainPlayer.charLevle = level;

        main.SendMessage(button, main.gameObject);
        Host.Frame();

        // A shut feature neither sends its request nor shows the loading cover.
        NotRequested(api);
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    BoxView OpenBox(int free = 3, int cooldown = 0)
    {
        // freecount is the number of free draws left and freetime is the cooldown in seconds.
        Answer("openBox", "{'result':'OK','freecount':'" + free + "','freetime':'" + cooldown + "'}");
        main.SendMessage("BoxTriggerButtonClick", main.gameObject);
        return Opened<BoxView>(() => Globe.BoxPanel);
    }

    [Fact]
    public void BoxOpensWithTheFreeDraws()
    {
        BoxView box = OpenBox();

        // The label reads "free draws: 3/5", and the single-draw price reads "free".
        Assert.Equal("免费次数：3/5", box.freeCountLabel.text);
        Assert.Equal("免费", box.oncePrice.text);
        Assert.Equal(3, MainPlayer.mainPlayer.boxFreeCount);
        Assert.False(box.resultPanel.activeSelf);
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    [Theory]
    [InlineData(0, 0, "免费次数：0/5", "200")]
    [InlineData(2, 65, "免费冷却时间：1:05", "200")]
    public void ADrawIsFreeWhileFreeDrawsAreLeftAndNotCoolingDown(int free, int cooldown, string label, string price)
    {
        BoxView box = OpenBox(free, cooldown);

        Assert.Equal(label, box.freeCountLabel.text);
        Assert.Equal(price, box.oncePrice.text);
    }

    [Fact]
    public void DrawingOnceShowsTheItemAndStartsTheFreeCooldown()
    {
        Item(201001);
        BoxView box = OpenBox();
        MainPlayer.mainPlayer.charCouponCount = 100;
        // The reply leaves two free draws and starts a 600-second cooldown, so the next single
        // draw is priced.
        Answer("onceTimeBox", "{'result':'OK','item':[{'item_type':'1000','item_count':'2','item_id':'201001'}],'char':{'cha_coupon':'100'},"
            + "'freetime':'600','freecount':'2','bag':[201001,2]}");

        Click(box.openOnceButton);
        RunUntil(() => box.resultPanel.activeSelf);

        Assert.Equal("42", Sent("onceTimeBox")["char_id"]);
        Assert.Equal(new[] { "3", "stone" }, new[] { box.quality, box.icon }.Select(s => s.spriteName));
        // The prize count is 2, and both the draw-again price and the single price read 200 while
        // the cooldown runs.
        Assert.Equal(new[] { "2", "200", "200" }, new[] { box.count, box.againCouponLabel, box.oncePrice }.Select(l => l.text));
        Assert.True(box.type.activeSelf);
        Assert.True(box.quality.transform.parent.gameObject.activeSelf);
        Assert.False(box.boxClose.transform.parent.gameObject.activeSelf);
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[201001]);
        Assert.Equal(2, MainPlayer.mainPlayer.boxFreeCount);
        // One draw adds one to the box task count.
        Assert.Equal(1, MainPlayer.mainPlayer.openBoxTaskCount);
        Assert.Equal("[ffffff]100[-]", main.couponCountLabel.text);
    }

    [Fact]
    public void DrawingTenTimesShowsEveryPrizeAndCardsTheNewPet()
    {
        Item(201001);
        // A pet of quality 2 shows the sprite "2".
        BaseData.dict_PetConfig[1001] = new PetCard { name = "Wolf", quality = 2, petIcon = "wolf" };
        BoxView box = OpenBox();
        MainPlayer.mainPlayer.charCouponCount = 2000;
        // The ten draws yield a pet (item_type 2000) and a stone.
        Answer("tenTimeBox", "{'result':'OK','item':[{'item_type':'2000','item_count':'1','item_id':'1001'},{'item_type':'1000','item_count':'1','item_id':'201001'}],"
            + "'char':{'cha_coupon':'200'}}");

        Click(box.openTenTimesButton);
        RunUntil(() => box.okButton.gameObject.activeSelf && Globe.GetNewPetPanel != null && Globe.GetNewPetPanel.activeSelf);
        GetNewPetView card = Globe.GetNewPetPanel.GetComponent<GetNewPetView>();

        Assert.Equal(new[] { "2", "wolf", "3", "stone" }, new[] { box.qualityList[0], box.iconList[0], box.qualityList[1], box.iconList[1] }.Select(s => s.spriteName));
        // Only the two prize slots show, and the single-draw slot hides.
        Assert.Equal(new[] { true, true, false }, box.qualityList.Take(3).Select(q => q.transform.parent.gameObject.activeSelf));
        Assert.False(box.quality.transform.parent.gameObject.activeSelf);
        // Another ten draws costs 1800.
        Assert.Equal("1800", box.againCouponLabel.text);
        Assert.True(box.againCouponLabel.transform.parent.gameObject.activeSelf);
        Assert.Equal("[00f900]Wolf[-]", card.petCardView.petCardName.text);
        // Coupons are the reply's 200, not 2000 minus 1800, and a ten draw adds 10 to the task
        // count.
        Assert.Equal(200, MainPlayer.mainPlayer.charCouponCount);
        Assert.Equal(10, MainPlayer.mainPlayer.openBoxTaskCount);
        // The pet card's tween must reach x 567 for the test to end.
        RunUntil(() => card.tween_pos.transform.localPosition.x == 567f);
    }

    [Fact]
    public void TenDrawsWithFewerThan1800DiamondsOnlyTip()
    {
        BoxView box = OpenBox();
        // 1799 is one below the 1800 a ten draw costs.
        MainPlayer.mainPlayer.charCouponCount = 1799;

        Click(box.openTenTimesButton);

        // The only effect is the tip "not enough diamonds", and no request is sent.
        Assert.Equal("钻石不足", tips.Single());
        NotRequested("tenTimeBox");
    }
}
