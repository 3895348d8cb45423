// Section test, diggings and magic box (JOBS.md 43-45, 50-52) from their buttons.
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

public class SectionDiggingsBoxTests : ScreenTest
{
    static void Item(int id)
    {
        BaseData.dict_ItemData[id] = new ItemDataConfig { itemID = id, itemType = 2001, itemIcon = "stone", itemQuality = 3 };
    }

    [Fact]
    public void SectionTestOpensOnTheServersNodeAndAChestGivesItsItems()
    {
        string chars = string.Concat(Enumerable.Range(1, 5).Select(i => ",'" + i + "':{'name':'C" + i + "','job':'1','sex':'0'}"));
        Answer("openSectionTest", "{'result':'OK','sectiontest':{'sectiontestmark':'130113','boxsectiontest':'10000'" + chars + "}}");
        Answer("opensectiontestbox", "{'result':'OK','item':['201001','2'],'boxmark':'11000','bag':[201001,2]}");
        BaseData.dict_Sceneinfo_SectionTestConfig[130113] = new Sceneinfo_SectionTestConf { map_id = 1301 };
        BaseData.dict_SectionTest_MapInfoConfig[1301] = new SectionTest_MapInfoConf { points = { 130111, 130112, 130113, 130114, 130115 } };
        Globe.allSceneMagicObject["T220006"] = Magic("T220006");
        Item(201001);
        MainPlayer.mainPlayer.charLevle = 30;
        SectionTestView section = Panel<SectionTestView>(v =>
        {
            v.sectionTestNodeButton = Some<UIButton>(5);
            v.sectionTestMark = Objects(5);
            v.sectionTestBoxClose = Some<UISprite>(5);
            v.sectionTestBoxClose.ForEach(box => box.gameObject.AddComponent<BoxCollider>());
            v.sectionTestBoxOpen = Some<UISprite>(5);
            v.boxItemQuality = Some<UISprite>(1);
            v.boxItemIcon = Some<UISprite>(1);
            v.boxItemCount = Some<UILabel>(1);
            v.boxItemType = Objects(1);
            v.boxResultPanel.SetActive(false);
            v.gameObject.AddComponent<UIPanel>();
        });
        Globe.SectionTestPanel = section.gameObject;

        main.SendMessage("BlastQuestRelatedOpen", main.gameObject);
        RunUntil(() => section.gameObject.activeSelf);

        Assert.Equal("C5", MainPlayer.mainPlayer.sectionTestCharDate[5].charName);
        Assert.Equal(new[] { false, false, true, false }, section.sectionTestNodeButton.Take(4).Select(b => b.isEnabled));
        Assert.Equal("130113", section.sectionTestNodeButton[2].name);
        Assert.True(section.sectionTestBoxOpen[0].gameObject.activeSelf);
        Assert.Equal(new[] { true, false }, section.sectionTestBoxClose.Skip(1).Take(2).Select(b => b.GetComponent<BoxCollider>().enabled));
        Host.Frame();
        Click(section.sectionTestBoxClose[1]);
        RunUntil(() => section.boxResultPanel.activeSelf);

        Assert.Equal("1", Sent("opensectiontestbox")["box_pos"]);
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[201001]);
        Assert.Equal(new[] { "3", "stone" }, new[] { section.boxItemQuality[0], section.boxItemIcon[0] }.Select(s => s.spriteName));
        Assert.Equal("2", section.boxItemCount[0].text);
        Assert.True(section.sectionTestBoxOpen[1].gameObject.activeSelf);
        Assert.False(section.sectionTestBoxClose[1].gameObject.activeSelf);
    }

    static DiggingsView Diggings()
    {
        BaseData.dict_diggingsScerchGoldConfig[5] = new DiggingsScerchGoldConf { scerch_cost = 100 };
        MainPlayer.mainPlayer.attackOtherDiggingsCount = 5;
        DiggingsView view = Panel<DiggingsView>(v =>
        {
            v.haveDefenderSprite = Some<UISprite>(3);
            v.noDefenderSprite = Some<UISprite>(3);
        });
        Globe.DiggingsPanel = view.gameObject;
        return view;
    }

    [Fact]
    public void DiggingsOpenShowsTheMineAtWork()
    {
        Answer("opendiggings", "{'result':'OK','diggings':{'diggings_id':'12002','my_resource':'500','lost_resource':'40','attack_num':'5','time':'125',"
            + "'search_char':{'defend_char1':'0','defend_char2':'0','defend_char3':'0','get_resource':'0','foe':'0','foeunion':'0','spar':'0','union_donate':'0'},"
            + "'diggings_num':'2','defend_char1':'7','defend_char2':'0','defend_char3':'0'}}");
        MainPlayer.mainPlayer.charLevle = 25;
        DiggingsView view = Diggings();

        main.SendMessage("DiggingsOpen", main.gameObject);
        RunUntil(() => view.gameObject.activeSelf);

        Assert.True(view.myMineInfoPanel.activeSelf);
        Assert.False(view.mineOrPlunderPanel.activeSelf);
        Assert.Equal(new[] { "+500", "+540", "-40", "(2:05)", "5/22", "中型金矿", "100" },
            new[] { view.myAllGoldLabel, view.baiseGoldLabel, view.myLoseLabel, view.surplusTimeLabel, view.plunderCountLabel, view.diggingsSizeLabel, view.myMinePnaelScerchCostLabel }.Select(l => l.text));
        Assert.Equal(7, MainPlayer.mainPlayer.myDefenderId[0]);
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    [Fact]
    public void MyMineWithoutAMineOffersTheSearchOnlyWithGoldEnough()
    {
        MainPlayer.mainPlayer.charGoldCoinCount = 99;
        DiggingsView view = Diggings();
        view.gameObject.SetActive(true);
        Host.Frame();

        Click(view.myDiggingsButton);

        Assert.True(view.mineOrPlunderPanel.activeSelf);
        Assert.False(view.myMinePanel.activeSelf);
        Assert.False(view.state.activeSelf);
        Assert.Equal("100", view.mineOrPlunderPanelScerchCostLabel.text);
        Assert.False(view.mineOrPlunderPanelScerchButton.isEnabled);
    }

    [Fact]
    public void BuyingAllPlunderAttemptsTakesTheRestOfTheDaysTwentyThenNoMore()
    {
        Answer("addDiggngsNum", "{'result':'OK','buy_num':'20','attack_num':'8','char':{'cha_coupon':'40'}}");
        MainPlayer.mainPlayer.addPlunderCount = 17;
        DiggingsView view = Diggings();
        view.gameObject.SetActive(true);
        Host.Frame();

        Click(view.addPlunderCountButton);
        Click(view.addAllButton);
        Assert.Equal(new[] { "[000000]连续购买掠夺次数[e60012]3[-]次[-]", "60" }, new[] { view.addPanelTwoTitleLabel, view.addPanelTwoNeedLabel }.Select(l => l.text));
        Click(view.addAllOkButton);
        RunUntil(() => !view.addPanelOne.activeSelf);

        Assert.Equal(new[] { "3", "1001" }, new[] { "num", "mark" }.Select(f => Sent("addDiggngsNum")[f]));
        Assert.Equal("8/40", view.plunderCountLabel.text);
        Assert.Equal(40, MainPlayer.mainPlayer.charCouponCount);
        Click(view.addPlunderCountButton);
        Assert.Equal("本日可购买次数已用完。", view.addPanelOneContentLabel.text);
        Assert.False(view.addOneButton.isEnabled);
        Assert.False(view.addAllButton.isEnabled);
    }

    [Theory]
    [InlineData("RewardTriggerButtonClick", 19, "openReward")]
    [InlineData("DiggingsOpen", 24, "opendiggings")]
    [InlineData("BlastQuestRelatedOpen", 29, "openSectionTest")]
    public void FeaturesBelowTheirLevelStayShut(string button, int level, string api)
    {
        MainPlayer.mainPlayer.charLevle = level;

        main.SendMessage(button, main.gameObject);
        Host.Frame();

        NotRequested(api);
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    static BoxView Box()
    {
        BoxView box = Panel<BoxView>(v =>
        {
            Counter(v.freeCountLabel);
            new GameObject("Label").AddComponent<UILabel>().transform.parent = v.oneAgainButton.transform;
            v.qualityList = Some<UISprite>(2);
            v.iconList = Some<UISprite>(2);
            v.countList = Some<UILabel>(2);
            v.typeList = Objects(2);
            v.resultPanel.SetActive(false);
            // Parts the draw hides and shows by their parents, which the prefab gives them.
            foreach (Component part in new Component[] { v.boxClose.transform, v.againCouponLabel, v.quality })
                part.transform.parent = new GameObject("holder") { transform = { parent = v.transform } }.transform;
        });
        Globe.BoxPanel = box.gameObject;
        return box;
    }

    [Fact]
    public void BoxOpensWithTheFreeDraws()
    {
        Answer("openBox", "{'result':'OK','freecount':'3','freetime':'0'}");

        main.SendMessage("BoxTriggerButtonClick", main.gameObject);
        BoxView box = Box();
        RunUntil(() => box.gameObject.activeSelf);

        Assert.Equal("免费次数：3/5", box.freeCountLabel.text);
        Assert.Equal("免费", box.oncePrice.text);
        Assert.Equal(3, MainPlayer.mainPlayer.boxFreeCount);
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    [Theory]
    [InlineData(0, 0, "免费次数：0/5", "200")]
    [InlineData(2, 65, "免费冷却时间：1:05", "200")]
    public void ADrawIsFreeWhileFreeDrawsAreLeftAndNotCoolingDown(int free, int cooldown, string label, string price)
    {
        MainPlayer.mainPlayer.boxFreeCount = free;
        MainPlayer.mainPlayer.boxFreeTimeLimit = cooldown;
        BoxView box = Box();
        box.gameObject.SetActive(true);

        box.SendMessage("BoxOpenInit");
        Host.Frame();

        Assert.Equal(label, box.freeCountLabel.text);
        Assert.Equal(price, box.oncePrice.text);
    }

    [Fact]
    public void DrawingOnceShowsTheItemAndStartsTheFreeCooldown()
    {
        Answer("onceTimeBox", "{'result':'OK','item':[{'item_type':'1000','item_count':'2','item_id':'201001'}],'char':{'cha_coupon':'100'},"
            + "'freetime':'600','freecount':'2','bag':[201001,2]}");
        Item(201001);
        MainPlayer.mainPlayer.charCouponCount = 100;
        BoxView box = Box();
        box.gameObject.SetActive(true);
        Host.Frame();

        Click(box.openOnceButton);
        RunUntil(() => box.resultPanel.activeSelf);

        Assert.Equal("42", Sent("onceTimeBox")["char_id"]);
        Assert.Equal(new[] { "3", "stone" }, new[] { box.quality, box.icon }.Select(s => s.spriteName));
        Assert.Equal(new[] { "2", "200", "200" }, new[] { box.count, box.againCouponLabel, box.oncePrice }.Select(l => l.text));
        Assert.True(box.type.activeSelf);
        Assert.False(box.boxClose.transform.parent.gameObject.activeSelf);
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[201001]);
        Assert.Equal(2, MainPlayer.mainPlayer.boxFreeCount);
        Assert.Equal(1, MainPlayer.mainPlayer.openBoxTaskCount);
        Assert.Equal("[ffffff]100[-]", main.couponCountLabel.text);
    }

    [Fact]
    public void DrawingTenTimesShowsEveryPrizeAndCardsTheNewPet()
    {
        Answer("tenTimeBox", "{'result':'OK','item':[{'item_type':'2000','item_count':'1','item_id':'1001'},{'item_type':'1000','item_count':'1','item_id':'201001'}],"
            + "'char':{'cha_coupon':'200'}}");
        Item(201001);
        BaseData.dict_PetConfig[1001] = new PetCard { name = "Wolf", quality = 2, petIcon = "wolf" };
        Globe.allSceneMagicObject["T220010"] = Magic("T220010", "t01/t001", "t02/t002", "t03");
        GetNewPetView card = Panel<GetNewPetView>(v => v.gameObject.AddComponent<UIPanel>());
        Globe.GetNewPetPanel = card.gameObject;
        MainPlayer.mainPlayer.charCouponCount = 2000;
        BoxView box = Box();
        box.gameObject.SetActive(true);
        Host.Frame();

        Click(box.openTenTimesButton);
        RunUntil(() => box.okButton.gameObject.activeSelf && card.gameObject.activeSelf);

        Assert.Equal(new[] { "2", "wolf", "3", "stone" }, new[] { box.qualityList[0], box.iconList[0], box.qualityList[1], box.iconList[1] }.Select(s => s.spriteName));
        Assert.Equal("1800", box.againCouponLabel.text);
        Assert.Equal("[00f900]Wolf[-]", card.petCardView.petCardName.text);
        Assert.Equal(200, MainPlayer.mainPlayer.charCouponCount);
        Assert.Equal(10, MainPlayer.mainPlayer.openBoxTaskCount);
        RunUntil(() => card.tween_pos.transform.localPosition.x == 567f);
    }

    [Fact]
    public void TenDrawsWithFewerThan1800DiamondsOnlyTip()
    {
        MainPlayer.mainPlayer.charCouponCount = 1799;
        BoxView box = Box();

        box.SendMessage("OpenBoxTenTimes", box.gameObject);

        Assert.Equal("钻石不足", tips.Single());
        NotRequested("tenTimeBox");
    }
}
