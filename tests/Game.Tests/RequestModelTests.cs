// The game core's request models of HttpRequestModel.PlunderSignFestivalAndPurchases.cs from their views' entries.
using System;
using System.Collections.Generic;
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the main screen by clicking its widgets. It then checks the fields posted to a
/// server call and what the game did with the reply given for it. Every test starts from one main
/// screen and a VIP row 0 that allows five gold buys a day.
/// </summary>
public class RequestModelTests : GameTest
{
    /// <summary>
    /// The result token that the success replies carry. Json swaps each placeholder OK for it,
    /// while the failure replies write their own token out in full.
    /// </summary>
    const string Ok = "f899139df5e1059396431415e770c6dd";
    readonly MainView main;

    public RequestModelTests()
    {
        main = CreateMainScreen();
        // VIP row 0 sets goldCount to 5, which is the daily limit shown as the "/5" in the
        // buy-gold prompt.
        BaseData.dict_vipPrivilegeConfig[0] = new VipPrivilegeConf { insurance = 100, goldCount = 5 };
    }

    /// <summary>
    /// Lets the test JSON be written with single quotes: every ' becomes " and every occurrence of
    /// the letters OK becomes the token, wherever it stands in the text.
    /// </summary>
    static string Json(string text) { return text.Replace('\'', '"').Replace("OK", Ok); }

    static void Click(Component c) { Click(c.gameObject); }

    /// <summary>
    /// Calls the listener's click handler directly, as a tap on the widget would; the object must
    /// already have a handler set, or the call throws.
    /// </summary>
    static void Click(GameObject go) { UIEventListener.Get(go).onClick(go); }

    // ---- buying gold ----

    void OpenBuyGold()
    {
        // Entry 0 gives the gold a buy yields and entry 1 gives the price of the first buy, so
        // with nothing bought yet the prompt offers 5000 gold for 20 diamonds.
        BaseData.dict_AddGoldPowerConfig[0] = new AddGoldPowerConf { getGold = 5000 };
        BaseData.dict_AddGoldPowerConfig[1] = new AddGoldPowerConf { addGoldNeedCoupon = 20 };
        Click(main.addGoldButton);
        Assert.True(main.addPanel.activeSelf);
        // The prompt reads "spend 20 diamonds to buy 5000 gold, continue? (bought today 0/5)".
        Assert.Equal("消费[00ffff]20[-]钻石购买[00ffff]5000[-]点金币，是否继续？(今日已购买[00ffff]0/5[-]次)", main.addPanelOneContentLabel.text);
    }

    [Fact]
    public void BuyGoldSendsTheCountAndShowsTheGoldBought()
    {
        // The reply is set up before the click that sends the request.
        Reply("addGoldOrPower", Json("{'result':'OK','buy_num':'1','get_num':'5000','char':{'cha_gold':'6000','cha_coupon':'80','physical':'11'}}"));
        OpenBuyGold();
        Click(main.addOneButton);
        // The buy panel closing is the sign that the reply has been handled.
        RunUntil(() => !main.addPanel.activeSelf);
        // The posted fields are char_id 42 for the test player, num 1 for a single buy and mark 0,
        // while sku_number holds the literal text mark.
        Assert.Equal(new[] { "42", "1", "0", "mark" }, new[] { "char_id", "num", "mark", "sku_number" }.Select(f => Sent("addGoldOrPower")[f]));
        Assert.Equal(1, MainPlayer.mainPlayer.addGoldCount);
        Assert.Equal(5000, MainPlayer.mainPlayer.getGoldCount);
        // Whatever the reply's physical value, the power count is checked at 10.
        Assert.Equal(10, MainPlayer.mainPlayer.charPowerCount);
        // The gold label takes cha_gold 6000 from the reply, wrapped in white colour tags.
        Assert.Equal("[ffffff]6000[-]", main.goldCoinCountLabel.text);
    }

    [Fact]
    public void BuyGoldWithTooFewDiamondsChangesNothing()
    {
        Reply("addGoldOrPower", Json("{'result':'38b3eff8baf56627478ec76a704e9b52'}"));
        OpenBuyGold();
        Click(main.addOneButton);
        // The test waits on the loading cover rather than the buy panel, because a refused buy
        // leaves the panel open.
        RunUntil(() => !Globe.LoadingPanel.activeSelf);
        Assert.True(main.addPanel.activeSelf);
        // Neither counter moves on a refusal.
        Assert.Equal(0, MainPlayer.mainPlayer.addGoldCount);
        Assert.Equal(0, MainPlayer.mainPlayer.getGoldCount);
    }

    // Two paid buys made today: buying the rest prices the tiers from the third on.
    [Fact]
    public void BuyingTheRestOfTheDaysGoldPricesTheTiersNotYetPaid()
    {
        // The price of entry i is 10*i diamonds. With two buys made and a limit of five, three
        // buys remain, priced by entries 3, 4 and 5: 30 + 40 + 50 = 120.
        for (int i = 0; i <= 5; i++) BaseData.dict_AddGoldPowerConfig[i] = new AddGoldPowerConf { getGold = 100, addGoldNeedCoupon = 10 * i };
        MainPlayer.mainPlayer.addGoldCount = 2;
        Click(main.addGoldButton);
        Click(main.addAllButton);
        // The total is checked straight after the click with no reply set up, so it is shown
        // before any request.
        Assert.Equal("120", main.addPanelTwoNeedLabel.text);
    }

    // ---- diggings ----

    const string NoneFound = "'search_char':{'defend_char1':'0','defend_char2':'0','defend_char3':'0','get_resource':'0','foe':'0','foeunion':'0','spar':'0','union_donate':'0'}";
    /// <summary>
    /// The search turns up defender 77 guarding 300 gold, with the second and third defender slots
    /// empty.
    /// </summary>
    const string Found = "'search_char':{'defend_char1':'77','defend_char2':'0','defend_char3':'0','get_resource':'300','foe':'0','foeunion':'0','spar':'0','union_donate':'0'}";

    // The diggings opened by the main screen's button, the player with no mine of his own unless given,
    // five plunders made and the search as the server last left it.
    DiggingsView Diggings(string search = NoneFound, string mine = "'diggings_id':'0','my_resource':'0','lost_resource':'0','time':'0'")
    {
        // Row 5 prices a search at 100 gold; the player is set to level 25 with 1000 gold, enough
        // to search.
        BaseData.dict_diggingsScerchGoldConfig[5] = new DiggingsScerchGoldConf { scerch_cost = 100 };
        MainPlayer.mainPlayer.charLevle = 25;
        MainPlayer.mainPlayer.charGoldCoinCount = 1000;
        // The reply carries five plunder attempts and, unless the caller passes one, no mine (id
        // 0).
        Reply("opendiggings", Json("{'result':'OK','diggings':{" + mine + ",'attack_num':'5'," + search
            + ",'diggings_num':'0','defend_char1':'0','defend_char2':'0','defend_char3':'0'}}"));
        Click(main.diggingsTriggerButton);
        // The panel must exist and the loading cover must be gone before the view is read, one
        // frame later.
        RunUntil(() => Globe.DiggingsPanel != null && !Globe.LoadingPanel.activeSelf);
        Host.Frame();
        return Globe.DiggingsPanel.GetComponent<DiggingsView>();
    }

    [Fact]
    public void SearchSendsTheFilterAndShowsTheMineFound()
    {
        DiggingsView view = Diggings();
        Reply("searchDiggings", Json("{'result':'OK'," + Found + ",'char':{'cha_gold':'900'}}"));
        Click(view.againstScerch);
        Click(view.mineOrPlunderPanelScerchButton);
        RunUntil(() => view.plunderGoldPanel.activeSelf);
        // The "against" filter chosen before the search is posted as the search field.
        Assert.Equal("against", Sent("searchDiggings")["search"]);
        // Defender 77 from Found becomes the plunder target.
        Assert.Equal(77, MainPlayer.mainPlayer.plunderData.char_id);
        // Gold drops from 1000 to the reply's 900.
        Assert.Equal(900, MainPlayer.mainPlayer.charGoldCoinCount);
        Assert.Equal("300", view.plunderGoldCountLabel.text);
        // The second defender slot stays hidden because defend_char2 is 0.
        Assert.False(view.haveDefenderSprite[1].gameObject.activeSelf);
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    [Fact]
    public void ViewTargetShowsTheDefendersCharacterAndPets()
    {
        // Pet type 1001 in the defender reply maps to this row, whose icon "wolf" is shown.
        BaseData.dict_PetConfig[1001] = new PetCard { name = "Wolf", petIcon = "wolf" };
        DiggingsView view = Diggings(Found);
        Reply("getPlunderChar", Json("{'result':'OK','char':{'cha_name':'Foe','cha_job':'1','cha_sex':'0','cha_lv':'30','is_vip':'2',"
            + "'cha_battlecount':'1234','justice_value':'5','union_name':'U'},'pet':[{'pet_type':'1001','pet_quality':'3','pet_grade':'1','pet_lv':'20'}]}"));
        Click(view.attackButton);
        RunUntil(() => view.plunderFightPanel.activeSelf);
        // The target found earlier, 77, is sent as defend_char.
        Assert.Equal("77", Sent("getPlunderChar")["defend_char"]);
        // The label reads "combat power : 1234".
        Assert.Equal("战斗力 : 1234", view.plunderTacticalLabel.text);
        // The defender's VIP level 2 comes before the name.
        Assert.Equal("2 Foe", view.plunderHeadImage.charName.text);
        Assert.Equal("wolf", view.plunderPetItemList[0].iconSprite.spriteName);
        Assert.Equal("U", MainPlayer.mainPlayer.plunderCharBase.unionname);
    }

    [Fact]
    public void CollectOreShowsTheInfoThenTakesTheGold()
    {
        BaseData.dict_DiggingsConfig[12002] = new DiggingsConf { diggings_id = 12002 };
        BaseData.dict_diggingsScerchGoldConfig[20] = new DiggingsScerchGoldConf { scerch_cost = 100 };
        // The mine is 12002, with 500 gold won, 40 lost and one unit of time left.
        DiggingsView view = Diggings(mine: "'diggings_id':'12002','my_resource':'500','lost_resource':'40','time':'1'");
        Reply("getGoldInfo", Json("{'result':'OK','diggings':{'my_resource':'500','lost_resource':'40','box_num':'2'}}"));
        Reply("getGold", Json("{'result':'OK','char':{'cha_gold':'1500','cha_coupon':'10'}}"));
        // The mine's last minute runs out.
        RunUntil(() => view.getGoldButton.gameObject.activeSelf);
        Click(view.getGoldButton);
        RunUntil(() => view.getPanel.activeSelf);
        // The "+540" is the 500 won plus the 40 lost, "+500" and "-40" are those two parts, the 40
        // shows again as "+40", and "x2" is box_num.
        Assert.Equal(new[] { "+540", "+500", "-40", "+40", "x2" }, new[] { view.getLabel1, view.getLabel2, view.getLabel3, view.getLabel4, view.getLabel5 }.Select(l => l.text));
        Click(view.getButton);
        // The collect button hiding marks the getGold reply as handled.
        RunUntil(() => !view.getGoldButton.gameObject.activeSelf);
        Assert.Equal("0", Sent("getGold")["mark"]);
        // After the collect, gold is the reply's 1500, nothing is left to collect and the search
        // panel is back.
        Assert.Equal(1500, MainPlayer.mainPlayer.charGoldCoinCount);
        Assert.Equal(0, MainPlayer.mainPlayer.diggingsCanGetGold);
        Assert.True(view.mineOrPlunderPanel.activeSelf);
    }

    [Fact]
    public void DefenceLogListsTheRecordsAndItsButtonCounterAttacks()
    {
        DiggingsView view = Diggings();
        // Today's tallies come with one record, in which player 77 attacked this player and gained
        // 50.
        Reply("openDefendRecord", Json("{'result':'OK','today':{'plunder_win':'1','plunder_fail':'2','plunder_gold':'300','defend_win':'3','defend_fail':'4','defend_gold':'50'},"
            + "'record':[{'record_id':'9','attack_char':'77','attack_cha_name':'Foe','defend_char':'42','defend_cha_name':'Me','attack_result':'1',"
            + "'attack_getresource':'50','attack_getspar':'0','attack_getdonate':'0'}]}"));
        Reply("attackBack", Json("{'result':'OK'," + Found + ",'char':{'cha_gold':'900'}}"));
        Click(view.defenderRecordLogButton);
        RunUntil(() => view.recordLogPanel.activeSelf);
        // The label shows "loss" in red with defend_fail 4.
        Assert.Equal("[ff0000]败[-]4", view.todayDefenderFailCountLabel.text);
        // Rows are named 90000000 minus the record id, so record 9 is row 89999991.
        InitBlunderDefendItemView row = view.content.Find((90000000 - 9).ToString()).GetComponent<InitBlunderDefendItemView>();
        // The row reads "defend Foe" followed by a red "failed".
        Assert.Equal("[691001]防守  Foe   [-][ff0000]失败[-]", row.attackName.text);
        Assert.Equal("50", row.getGold.text);
        Click(row.attackBack);
        RunUntil(() => view.plunderGoldPanel.activeSelf);
        // The attacker's id 77 is posted as defend_char, and the reply's Found shows its 300 gold.
        Assert.Equal("77", Sent("attackBack")["defend_char"]);
        Assert.Equal("300", view.plunderGoldCountLabel.text);
    }

    // ---- sign-in, festival, activity guide ----

    [Fact]
    public void SignInOpensWithTheCountAndClaimsTheNextDay()
    {
        BaseData.dict_ItemData[201001] = new ItemDataConfig { itemID = 201001, itemType = 2001, itemIcon = "stone", itemQuality = 2, itemName = "Stone" };
        for (int day = 1; day <= 4; day++)
        {
            // Days 1 to 4 each give two of item 201001.
            BaseData.dict_SignConfig[day] = new SignInfo { mon_id = day, item_id = 201001, item_num = 2 };
        }
        Reply("openSign", Json("{'result':'OK','sign_count':'3'}"));
        Reply("getSignItem", Json("{'result':'OK','sign_count':'4','bag':[201001,2]}"));
        Click(main.signTriggerButton);
        // The wait lasts until the count label reads "signed in 3 times this month".
        RunUntil(() => Globe.SignPanel != null && Globe.SignPanel.GetComponent<SignPetView>().While_Open_Need_Show_count.text == "本月已累计签到3次");
        Host.Frame();
        SignPetView sign = Globe.SignPanel.GetComponent<SignPetView>();
        GameObject day4 = sign.allSignItemPanel.transform.Find("4").gameObject;
        // Day 4 is unmarked because only three days are counted.
        Assert.False(day4.GetComponent<InitSignItemView>().Sprite_Mark.activeSelf);
        Click(day4);
        // Clicking day 4 only opens the claim panel; the request goes out on its OK button.
        Assert.True(sign.SignItemGetPanel.activeSelf);
        Click(sign.Sign_Add_Ok_Button);
        RunUntil(() => !sign.SignItemGetPanel.activeSelf);
        // Day 4 is posted as mon_id, and the reply's count 4 and bag entry of two items update the
        // label, the mark and the inventory.
        Assert.Equal("4", Sent("getSignItem")["mon_id"]);
        Assert.Equal("本月已累计签到4次", sign.While_Open_Need_Show_count.text);
        Assert.True(day4.GetComponent<InitSignItemView>().Sprite_Mark.activeSelf);
        Assert.True(MainPlayer.mainPlayer.HaveSigned);
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[201001]);
    }

    [Fact]
    public void FestivalOpensWithTheServersConfigAndAClaimRemovesTheActivity()
    {
        // The server's config holds one activity, id 501 of type 5, which replaces any local
        // config.
        Reply("getFestivalActivityConf", Json("{'result':'OK','activity':[{'activity_id':'501','activity_name':'New Year','activity_title':'Level 1','activity_type':'5',"
            + "'introduce':'Reach level 1','condition_type':'1000','condition_count':'1','start_time':'2015-01-01','end_time':'2015-01-07','time_type':'1001',"
            + "'buytime':'1','vip_lv':'0','type':'1000','item':[]}]}"));
        // The open reply lists 501 as still claimable and reports 6 spent today.
        Reply("openFestivalActivity", Json("{'result':'OK','activity':['501'],'day_rmb':'6'}"));
        Reply("getFestivalActivity", Json("{'result':'OK'}"));
        Click(main.FestivalActivityButton);
        RunUntil(() => Globe.FestivalActivityPanel != null && Globe.FestivalActivityPanel.GetComponent<FestivalActivityView>().allButtonPlane.childCount == 1);
        Host.Frame();
        FestivalActivityView festival = Globe.FestivalActivityPanel.GetComponent<FestivalActivityView>();
        // The title reads "activity".
        Assert.Equal("活 动", festival.titelLabel.text);
        // The tab is named by activity_type 5 and labelled with activity_name.
        Assert.Equal("New Year", festival.allButtonPlane.Find("5").Find("Label").GetComponent<UILabel>().text);
        // The dates keep their digits, with dashes turned into dots and joined by "~".
        Assert.Equal("2015.01.01~2015.01.07", festival.activityTimeLabel.text);
        Assert.Equal(6, MainPlayer.mainPlayer.everyDayCostRmb);
        // Item rows are named by the id padded to four digits: 501 becomes "0501".
        Transform item = festival.activityItemPanel.Find("0501");
        Click(item.GetComponent<InitFestivalActivityItemView>().getButton);
        // Claiming the only activity empties both the tab row and the player's list.
        RunUntil(() => festival.allButtonPlane.childCount == 0);
        Assert.Equal("501", Sent("getFestivalActivity")["activity_id"]);
        Assert.Empty(MainPlayer.mainPlayer.festivalActivitys);
    }

    [Fact]
    public void ActivityGuideListsItsEntriesWithTheRemainingCountsAndJumpsToTheMall()
    {
        BaseData.dict_ActivityGuideConfig[1002] = new ActivityGuideConf { activity_id = 1002, activity_title = "Bounty", activity_type = new List<string> { "1" }, openLv = 1 };
        // Bounty opens at level 1 and Mall at level 10, and the player is level 20.
        BaseData.dict_ActivityGuideConfig[3003] = new ActivityGuideConf { activity_id = 3003, activity_title = "Mall", activity_type = new List<string> { "1" }, openLv = 10 };
        BaseData.dict_vipPrivilegeConfig[1] = new VipPrivilegeConf { need_rmb = 10 };
        MainPlayer.mainPlayer.charLevle = 20;
        // reward_num feeds Bounty's label, and arena_num becomes the arena count.
        Reply("getActivityGuideNum", Json("{'result':'OK','reward_num':'7','arena_num':'12'}"));
        Click(main.ActivityGuideButton);
        RunUntil(() => Globe.ActivityGuidePanel != null);
        Host.Frame();
        Assert.Equal("42", Sent("getActivityGuideNum")["char_id"]);
        Assert.Equal(12, MainPlayer.mainPlayer.arenaCurrentCount);
        ActivityGuideView guide = Globe.ActivityGuidePanel.GetComponent<ActivityGuideView>();
        // The first tab is selected on open.
        Assert.True(guide.allActivityGuideButton[0].GetComponent<UIToggle>().value);
        InitActivityGuideItemView bounty = guide.contentPanel.Find("1002").GetComponent<InitActivityGuideItemView>();
        // Bounty's title is tagged yellow and followed by reward_num 7 against 20.
        Assert.Equal("[fdff2d]Bounty[-](7/20)", bounty.activityNameLabel.text);
        Assert.False(bounty.activityOpenLvLabel.gameObject.activeSelf);
        InitActivityGuideItemView mall = guide.contentPanel.Find("3003").GetComponent<InitActivityGuideItemView>();
        // Mall's label reads "opening level : 10".
        Assert.Equal("开放等级 : 10", mall.activityOpenLvLabel.text);

        Click(mall.activityGoButton);
        RunUntil(() => Globe.MallPanel != null && Globe.MallPanel.activeSelf);
        // Jumping to the mall hides the guide.
        Assert.False(guide.gameObject.activeSelf);
    }

    [Fact]
    public void TheMinuteTickAfterTheDailyResetTimeRefreshesTheCounters()
    {
        string chars = "";
        for (int i = 1; i < 6; i++)
        {
            // Builds five section-test characters, C1 to C5, keyed 1 to 5.
            chars += ",'" + i + "':{'name':'C" + i + "','job':'1','lv':'1','sex':'0'}";
        }
        Reply("refreshFunction", Json("{'result':'OK','sectiontest':{'sectiontestmark':'1','boxsectiontest':'0'" + chars + "},'tasknode':['0','0','3001'],"
            + "'mark':{'venturecount':'0','arenacount':'0','rewardcount':'0','openboxcount':'0'},'updatetime':'2015-01-01 08:00:00'}"));
        // The last refresh is set long before the reply's update time, so the next minute tick is
        // past the daily reset and calls refreshFunction.
        MainPlayer.mainPlayer.functionLastRefreshTime = new DateTime(2014, 10, 1);
        MainPlayer.mainPlayer.addGoldCount = 3;
        MainPlayer.mainPlayer.boxFreeCount = 0;
        // Once the refresh has run, its time takes the reply's 2015 date.
        RunUntil(() => MainPlayer.mainPlayer.functionLastRefreshTime.Year == 2015);
        Assert.Equal("42", Sent("refreshFunction")["char_id"]);
        // The day's gold buys are zeroed, free box draws and arena fights are refilled to 5 and
        // 20, and the task nodes keep only the nonzero 3001.
        Assert.Equal(0, MainPlayer.mainPlayer.addGoldCount);
        Assert.Equal(5, MainPlayer.mainPlayer.boxFreeCount);
        Assert.Equal(20, MainPlayer.mainPlayer.arenaCurrentCount);
        Assert.Equal(new[] { 3001 }, MainPlayer.mainPlayer.allTaskNode);
        Assert.Equal("C5", MainPlayer.mainPlayer.sectionTestCharDate[5].charName);
    }
}
