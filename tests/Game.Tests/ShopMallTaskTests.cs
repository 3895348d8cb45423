// Shops, mall and VIP, tasks from the main screen and their views.
using System;
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the shop, mystery shop, mall, VIP privilege and task screens from a freshly created main
/// screen. Each test queues a server reply with Reply and clicks buttons through their
/// UIEventListener handlers. It then checks the requests recorded by Sent, the MainPlayer state and
/// the view widgets. The constructor gives every test a level-20 player, seven shop goods tied to
/// items 201001 to 201007, and two task configs, so the open helpers can rely on those ids. Each
/// open helper queues its reply before clicking, waits until the panel exists and the loading panel
/// is hidden, and then runs one more frame before returning the view.
/// </summary>
public class ShopMallTaskTests : GameTest
{
    /// <summary>
    /// Json writes this into every reply in place of the word OK, so the replies built here all
    /// carry the same result value.
    /// </summary>
    const string Ok = "f899139df5e1059396431415e770c6dd";
    /// <summary>
    /// A new main screen is built for each test, and every panel in this class is opened from its
    /// buttons.
    /// </summary>
    readonly MainView main;

    public ShopMallTaskTests()
    {
        main = CreateMainScreen();
        // Level 20 is below the 35 used in ReachingLevel35MakesTheMysteryMerchantAppear, whose
        // first assert needs the merchant button hidden at the start.
        MainPlayer.mainPlayer.charLevle = 20;
        for (int good = 1; good <= 7; good++)
        {
            // Good n sells two of item 201000+n for 100*n of price type 1001, so good 3 costs 300,
            // and the shop shows that price under the GoldCoin sprite.
            BaseData.dict_ShopConfig[good] = new ShopConf { good_id = good, item_id = 201000 + good, number = 2, price = 100 * good, price_type = 1001 };
            // Gives each good's item a name, icon and quality for the shop rows to display.
            Item(201000 + good);
        }
        // Task 2001 has taskType 2000 and is listed in the task panel, while 2002 has taskType
        // 3000 and is listed in the activity panel. The venturecount of 3 in Marks meets 2001's
        // condition count of 3, so its row starts out submittable.
        BaseData.dict_TaskConfig[2001] = new TaskConfig { taskType = 2000, taskName = "Venture", condition_type = 2000, condition_count = 3 };
        BaseData.dict_TaskConfig[2002] = new TaskConfig { taskType = 3000, taskName = "Daily", condition_type = 2004 };
    }

    /// <summary>
    /// Lets replies be written with single quotes: every ' becomes a double quote and every OK
    /// becomes Ok. Any OK anywhere in the text is replaced, not only the one in the result field.
    /// </summary>
    static string Json(string text) { return text.Replace('\'', '"').Replace("OK", Ok); }

    static void Item(int id)
    {
        // The name is Item plus the id modulo 1000, so 201003 gives Item3. Quality 2 appears in
        // the shop rows as the [00f900] colour tag.
        BaseData.dict_ItemData[id] = new ItemDataConfig { itemID = id, itemType = 2001, itemIcon = "icon" + id, itemQuality = 2, itemName = "Item" + id % 1000 };
    }

    static void Click(Component c) { Click(c.gameObject); }

    /// <summary>
    /// Invokes the registered onClick delegate directly and synchronously, so a panel or tip opened
    /// by the handler can be asserted on the next line.
    /// </summary>
    static void Click(GameObject go) { UIEventListener.Get(go).onClick(go); }

    /// <summary>
    /// Reads the Label child of the shared tips panel, where confirmations and failures are
    /// written.
    /// </summary>
    static string Tip() { return Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text; }

    // ---- shops ----

    // Goods first..first+5 in positions 1-6; a digit of isBuy other than 9 marks a sold position.
    static string ShopReply(int first, string isBuy)
    {
        // Builds fields item1 to item6 with values first to first+5. With first 1 this gives goods
        // 1 to 6, and with 2 it gives goods 2 to 7, which is why the mystery shop and a refresh
        // both show Item2 in the first row.
        string items = string.Concat(Enumerable.Range(1, 6).Select(i => ",'item" + i + "':'" + (first + i - 1) + "'"));
        // pos_isbuy has one digit per position, and the default 999919 marks only position 5 as
        // sold. upd_time becomes the shop's last refresh time, and cha_coupon 80 is the diamond
        // count expected after a paid refresh.
        return Json("{'result':'OK','shop':{'pos_isbuy':'" + isBuy + "','upd_time':'2014-10-01 13:00:00'" + items + "},'char':{'cha_coupon':'80'}}");
    }

    // The shop opened by its main screen button, once the server has answered and the panel has started.
    ShopView OpenShop(bool spar = false, string isBuy = "999919")
    {
        // Queued before the click, since the click is what sends openAllShop; the mystery shop's
        // goods start at 2.
        Reply("openAllShop", ShopReply(spar ? 2 : 1, isBuy));
        Click(spar ? main.sparShopTriggerButton : main.shopTriggerButton);
        // The loading panel being hidden again shows that the reply has been handled.
        RunUntil(() => (spar ? Globe.SparShopPanel : Globe.ShopPanel) != null && !Globe.LoadingPanel.activeSelf);
        Host.Frame();
        return (spar ? Globe.SparShopPanel : Globe.ShopPanel).GetComponent<ShopView>();
    }

    [Fact]
    public void ShopOpensWithTheServersGoods()
    {
        ShopView shop = OpenShop();
        // Mark 1002 is sent for the normal shop and 1003 for the mystery shop, and 42 is the
        // character id that requests carry in these tests.
        Assert.Equal(new[] { "42", "1002" }, new[] { "char_id", "mark" }.Select(f => Sent("openAllShop")[f]));
        Assert.Equal(new DateTime(2014, 10, 1, 13, 0, 0), MainPlayer.mainPlayer.lastRefreshTime);
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal("商 店", shop.shopNameLabel.text);
        Assert.Equal("3,3;", shop.shopItemObject[2].name);
        Assert.Equal("[00f900]Item3[-]", shop.shopItemName[2].text);
        Assert.Equal("300", shop.shopItemPrice[2].text);
        Assert.Equal("GoldCoin", shop.shopItemPriceType[2].spriteName);
        // Position 5 holds the 1 in 999919, so its sold marker shows while position 1 stays open.
        Assert.True(shop.shopItemInvaild[4].activeSelf);
        Assert.False(shop.shopItemInvaild[0].activeSelf);
    }

    [Fact]
    public void MysteryShopOpensWithItsGoodsAndTheSparCount()
    {
        // This spar count is what the mystery shop's ContributeLabel is expected to show.
        MainPlayer.mainPlayer.charSparCount = 70;
        ShopView shop = OpenShop(spar: true, isBuy: "999999");
        Assert.Equal("1003", Sent("openAllShop")["mark"]);
        Assert.Equal(new DateTime(2014, 10, 1, 13, 0, 0), MainPlayer.mainPlayer.sparShopLastRefreshTime);
        Assert.Equal("神秘商店", shop.shopNameLabel.text);
        Assert.Equal("[00f900]Item2[-]", shop.shopItemName[0].text);
        Assert.Equal("70", shop.ContributeLabel.text);
    }

    [Fact]
    public void BuyingPaysTheGoldFillsTheBagAndMarksThePositionSold()
    {
        ShopView shop = OpenShop();
        MainPlayer.mainPlayer.charGoldCoinCount = 1000;
        // The cha_gold of 900 is 1000 minus good 1's price of 100. isbuy 199919 marks position 1
        // sold, and bag [201001,2] is the item id and count expected in allEquipID.
        Reply("buyGoods", Json("{'result':'OK','isbuy':'199919','char':{'cha_gold':'900'},'bag':[201001,2]}"));
        // Clicking a row opens the buy panel with that good's price, and the buy button then sends
        // buyGoods and closes the panel once the reply is handled.
        Click(shop.shopItemObject[0]);
        Assert.True(shop.buyPanel.activeSelf);
        Assert.Equal("100", shop.buyPanelItemPrice.text);
        Click(shop.buyPanelButButton);
        RunUntil(() => !shop.buyPanel.activeSelf);
        // The first row is good 1 at position 1, so item_id and position_id are both 1.
        Assert.Equal(new[] { "1", "1", "1002" }, new[] { "item_id", "position_id", "mark" }.Select(f => Sent("buyGoods")[f]));
        Assert.Equal(900, MainPlayer.mainPlayer.charGoldCoinCount);
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[201001]);
        Assert.Equal("199919", MainPlayer.mainPlayer.isBuy);
        Assert.True(shop.shopItemInvaild[0].activeSelf);
    }

    [Fact]
    public void PaidRefreshAsksFirstThenTakesTheDiamondsAndShowsNewGoods()
    {
        ShopView shop = OpenShop();
        MainPlayer.mainPlayer.charCouponCount = 100;
        // The refresh reply starts at good 2 and marks nothing sold, so the first row becomes
        // Item2 and position 5 is open again.
        Reply("updateShopTime", ShopReply(2, "999999"));
        Click(shop.refreshButton);
        // A paid refresh first asks in the tips panel whether to spend 20 diamonds, and Confirm
        // accepts it.
        Assert.Equal("是否花费20钻石进行刷新操作！", Tip());
        Confirm();
        // The diamonds fall from 100 to the reply's 80, matching the 20 asked, and the main
        // screen's coupon label follows.
        RunUntil(() => MainPlayer.mainPlayer.charCouponCount == 80);
        Assert.Equal("1002", Sent("updateShopTime")["mark"]);
        Assert.Equal("[ffffff]80[-]", main.couponCountLabel.text);
        Assert.Equal("[00f900]Item2[-]", shop.shopItemName[0].text);
        Assert.False(shop.shopItemInvaild[4].activeSelf);
    }

    [Fact]
    public void ReachingLevel35MakesTheMysteryMerchantAppear()
    {
        Assert.False(main.sparShopTriggerButton.gameObject.activeSelf);
        MainPlayer.mainPlayer.charLevle = 35;
        MainPlayer.mainPlayer.tipsLevel = 200;
        // The level-up message is sent by hand; at level 35 the main screen sends
        // updateMysteryShop and shows the merchant button.
        main.SendMessage("CharLevleUp");
        Host.Frame();
        Assert.Equal("42", Sent("updateMysteryShop")["char_id"]);
        Assert.True(main.sparShopTriggerButton.gameObject.activeSelf);
        Assert.Equal("1", MainPlayer.mainPlayer.sparIsAppear);
    }

    // Shops refresh at 0, 6, 12 and 18 o'clock: the last refresh now, at the start of the slot
    // before this one, or a day before this slot. A closed shop reopens without the server until then.
    [Theory]
    [InlineData(false, 0, false)]
    [InlineData(false, 6, true)]
    [InlineData(false, 24, true)]
    [InlineData(true, 0, false)]
    [InlineData(true, 6, true)]
    [InlineData(true, 24, true)]
    public void AShopAsksTheServerAgainOnlyOnceARefreshSlotHasPassed(bool spar, int hoursBeforeSlot, bool refresh)
    {
        ShopView shop = OpenShop(spar);
        Click(shop.returnButton);
        Assert.False(shop.gameObject.activeSelf);
        DateTime now = DateTime.Now;
        // For example, at 14:30 the current slot starts at 12:00 (14 / 6 * 6 = 12). Six hours
        // before gives 06:00, the start of the previous slot, and 24 gives 12:00 the day before,
        // so both lie before the current slot. An offset of 0 keeps now, which lies inside the
        // current slot.
        DateTime last = hoursBeforeSlot == 0 ? now : now.Date.AddHours(now.Hour / 6 * 6 - hoursBeforeSlot);
        // Only the clicked shop's own refresh time is moved; the two shops keep separate times.
        if (spar) MainPlayer.mainPlayer.sparShopLastRefreshTime = last;
        else MainPlayer.mainPlayer.lastRefreshTime = last;
        Click(spar ? main.sparShopTriggerButton : main.shopTriggerButton);
        // When a request is sent the loading panel shows; when none is sent, the closed view is
        // set active again.
        Assert.Equal(refresh, Globe.LoadingPanel.activeSelf);
        Assert.Equal(!refresh, shop.gameObject.activeSelf);
    }

    // ---- mall and VIP ----

    MallView OpenMall()
    {
        // VIP 2 needs 100 in total and the player has paid 30, so the mall asks for 70 more and
        // the slider reads 30 / 100 = 0.3.
        BaseData.dict_vipPrivilegeConfig[1] = new VipPrivilegeConf { vip_lv = 1, need_rmb = 10, item_bag = 1 };
        BaseData.dict_vipPrivilegeConfig[2] = new VipPrivilegeConf { vip_lv = 2, need_rmb = 100, item_bag = 1, powerCount = 4 };
        BaseData.dict_vipItemBagConfig[1] = new VipItemBagConf { accessory1 = 1000, itemAndCount = { { 231001, 2 } } };
        // Mall rows are named by their id in two digits, so mall_id 5 is the row 05, and
        // isrecommend 1 shows its recommended mark.
        BaseData.dict_MallConfig[5] = new MallConf { mall_id = 5, mall_name = "60 diamonds", need_rmb = 6, isrecommend = 1 };
        MainPlayer.mainPlayer.vip_level = 1;
        MainPlayer.mainPlayer.cost_rmb = 30;
        Click(main.mallTriggerButton);
        RunUntil(() => Globe.MallPanel != null && !Globe.LoadingPanel.activeSelf);
        Host.Frame();
        return Globe.MallPanel.GetComponent<MallView>();
    }

    [Fact]
    public void MallShowsTheWayToTheNextVipLevelAndTheGoods()
    {
        MallView mall = OpenMall();
        Assert.True(mall.gameObject.activeSelf);
        Assert.Equal("VIP 1", mall.currentVipLvLabel.text);
        Assert.Equal("VIP 2", mall.nextVipLvLabel.text);
        Assert.Equal("再充值  [8dffff]70元[-]  即可成为", mall.needRMBLabel.text);
        InitMallItemView item = mall.mallItemPanel.Find("05").GetComponent<InitMallItemView>();
        Assert.Equal("60 diamonds", item.name.text);
        Assert.Equal("6元", item.needRMB.text);
        Assert.True(item.recommendeBuy.activeSelf);
        // Polled with RunUntil because the slider is not at 0.3 straight after opening.
        RunUntil(() => Math.Abs(mall.slider.value - 0.3f) < 1e-4);
    }

    [Fact]
    public void PayingGoesToTheSdkWhichAnswersUnpaidAndTheMallSaysSo()
    {
        MallView mall = OpenMall();
        BaseData.dict_ServerListDate[1] = new ServerListData { serverRealNum = 3 };
        PlayerPrefs.SetString("servernum", "1");
        MainPlayer.mainPlayer.charCouponCount = 10;
        // The SDK's unpaid answer ends in the 支付失败 tip and leaves the 10 diamonds unchanged.
        Click(mall.mallItemPanel.Find("05").gameObject);
        Assert.True(Globe.tipsPanel.activeSelf);
        Assert.Equal("支付失败！", Tip());
        Assert.Equal(10, MainPlayer.mainPlayer.charCouponCount);
    }

    [Fact]
    public void PrivilegesShowThePlayersLevelAndPageToTheNext()
    {
        MallView mall = OpenMall();
        Click(mall.privilegeButton);
        // Waits for the VIP level label to be filled, not only for the panel to exist, before the
        // page is read.
        RunUntil(() => Globe.VipDesPanel != null && Globe.VipDesPanel.GetComponent<VipDesView>().VipLvLabel.text != "");
        Host.Frame();
        VipDesView des = Globe.VipDesPanel.GetComponent<VipDesView>();
        Assert.True(des.gameObject.activeSelf);
        Assert.Equal("再充值  [8dffff]70元[-]  即可成为", des.needRMBLabel.text);
        Assert.Equal("[ffd800]VIP 1[-][fff5b5] 等级特权[-]", des.VipLvLabel.text);
        Assert.StartsWith("[67350b]累计充值[18414f]10元[-]即可享受该级特权。\n每天可获得扫荡劵[18414f]2[-]张", des.privilegeLabel.text);
        // There is no page below VIP 1, so previous is hidden. Next moves to VIP 2, whose text
        // includes VIP1's privileges and its powerCount of 4.
        Assert.False(des.previousButton.gameObject.activeSelf);
        Click(des.nextButton);
        Assert.Equal("[ffd800]VIP 2[-][fff5b5] 等级特权[-]", des.VipLvLabel.text);
        Assert.Contains("包含[18414f]VIP1[-]等级所有特权", des.privilegeLabel.text);
        Assert.Contains("每天可购买体力[18414f]4[-]次", des.privilegeLabel.text);
        Assert.True(des.previousButton.gameObject.activeSelf);
    }

    // ---- tasks ----

    const string Marks = "'mark':{'venturecount':'3','arenacount':'0','rewardcount':'0','openboxcount':'0','sectiontest_count':'0','arenamax':'50',"
        + "'diggingscount':'0','attack_num':'0','petlv':'0','petquality':'0','petgrade':'0','petcount':'0'}";

    // The task or daily activity list opened by its main screen button.
    TaskView OpenTasks(bool activities = false)
    {
        // allTaskNode keeps only the task ids 2001 and 2002 from this list.
        Reply("opentask", Json("{'result':'OK','tasknode':[0,2001,1,2002]," + Marks + "}"));
        Click(activities ? main.acitveTriggerButton : main.taskTriggerButton);
        RunUntil(() => (activities ? Globe.AcitvePanel : Globe.TaskPanel) != null && !Globe.LoadingPanel.activeSelf);
        Host.Frame();
        return (activities ? Globe.AcitvePanel : Globe.TaskPanel).GetComponent<TaskView>();
    }

    /// <summary>
    /// Rows are named 0 or 1 followed by the task id, where 0 means the condition is met and 1 that
    /// it is not. The method returns null when no such row exists, which lets RunUntil wait for
    /// rows to appear or disappear.
    /// </summary>
    static UIButton Submit(TaskView view, string row)
    {
        Transform item = view.grid.transform.Find(row);
        return item == null ? null : item.GetComponent<InitTaskItemView>().taskSubmitButton;
    }

    [Theory]
    [InlineData(false, 2001)]
    [InlineData(true, 2002)]
    public void TasksOrActivitiesOpenWithTheServersTaskList(bool activities, int listed)
    {
        TaskView view = OpenTasks(activities);
        Assert.Equal("42", Sent("opentask")["char_id"]);
        Assert.Equal(new[] { 2001, 2002 }, MainPlayer.mainPlayer.allTaskNode);
        Assert.Equal(3, MainPlayer.mainPlayer.ventureTaskCount);
        Assert.True(view.gameObject.activeSelf);
        Assert.Equal(new[] { listed }, view.allTaskItemId);
        // Both conditions are met, 2001's by venturecount 3 and 2002's by a count of 0, so each
        // row starts with 0 and has its submit button enabled.
        Assert.True(Submit(view, "0" + listed).isEnabled);
    }

    [Fact]
    public void SubmittingATaskTakesTheRewardAndRefreshesTheList()
    {
        // A reward item on task 2001 gives its row an item icon whose click opens the item tips.
        BaseData.dict_TaskConfig[2001].equipReward[201003] = 1;
        TaskView view = OpenTasks();
        // A reward item shows its tips.
        InitTaskItemView row = view.grid.transform.Find("02001").GetComponent<InitTaskItemView>();
        Click(row.equipList[0]);
        Assert.Equal("Item3", Globe.ItemTipsPanel.GetComponent<InitItemTipsView>().itemName.text);

        BaseData.dict_TaskConfig[2003] = new TaskConfig { taskType = 2000, taskName = "Arena", condition_type = 2001, condition_count = 5 };
        // The reply's tasknode holds only 2003, whose arena condition of 5 is not met, so the list
        // changes to row 12003 showing 0/5. The char and physical fields update the gold, coupon
        // and power labels.
        Reply("gettask", Json("{'result':'OK','tasknode':[0,2003],'char':{'cha_gold':'500','cha_spar':'0','cha_coupon':'30','cha_lv':'20','cha_exp':'10'},"
            + "'physical':{'physical':'50'}}"));
        Click(Submit(view, "02001"));
        RunUntil(() => Submit(view, "12003") != null && Submit(view, "02001") == null);
        Assert.Equal("2001", Sent("gettask")["task_completeid"]);
        Assert.Equal(500, MainPlayer.mainPlayer.charGoldCoinCount);
        Assert.Equal("[ffffff]30[-]", main.couponCountLabel.text);
        // The physical value of 50 from the reply is shown over a maximum of 600.
        Assert.Equal("[ffffff]50/600[-]", main.powerCountLabel.text);
        Assert.Equal("0/5", view.grid.transform.Find("12003").GetComponent<InitTaskItemView>().conditionCount.text);
    }

    [Fact]
    public void FirstPayRewardIsClaimedOnceThePlayerHasPaid()
    {
        // 3121 is the task id the first-pay claim submits. Its two of item 201001 fill the first
        // slot, and the fourth slot shows 231003 with the 500 gold.
        BaseData.dict_TaskConfig[3121] = new TaskConfig { taskType = 2000, taskGold = 500, equipReward = { { 201001, 2 } } };
        Item(231003);
        // With 6 already paid, the pay button's label reads 领 取.
        MainPlayer.mainPlayer.cost_rmb = 6;
        Reply("gettask", Json("{'result':'OK','tasknode':[0],'char':{'cha_gold':'600','cha_spar':'0','cha_coupon':'0','cha_lv':'20','cha_exp':'0'},"
            + "'physical':{'physical':'0'},'bag':[201001,2]}"));

        // The first-pay panel is the pay button's parent. It stays hidden until its trigger is
        // clicked and is hidden again once the claim's reply is handled.
        GameObject panel = main.payButton.transform.parent.gameObject;
        Assert.False(panel.activeSelf);
        Click(main.firstPayTriggerButton);
        Assert.True(panel.activeSelf);
        Assert.Equal("领 取", main.payButton.transform.Find("Label").GetComponent<UILabel>().text);
        Assert.Equal(new[] { "201001", "2", "231003", "500" },
            new[] { main.payItemList[0].name, main.payItemList[0].count.text, main.payItemList[3].name, main.payItemList[3].count.text });
        Click(main.payButton);
        RunUntil(() => !panel.activeSelf);
        Assert.Equal("3121", Sent("gettask")["task_completeid"]);
        // After the claim, the trigger button is hidden and the rewards come from the reply: bag
        // 201001×2 and cha_gold 600.
        Assert.False(main.firstPayTriggerButton.gameObject.activeSelf);
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[201001]);
        Assert.Equal(600, MainPlayer.mainPlayer.charGoldCoinCount);
        Assert.True(main.gameObject.activeSelf);
    }

    // Levels, the best arena rank (a rank at or above the count) and fights won.
    [Theory]
    [InlineData(1000, 20, true)]
    [InlineData(1006, 40, false)]
    [InlineData(1007, 10, true)]
    public void ATaskCanBeSubmittedOnlyWhenItsConditionIsMet(int condition, int count, bool met)
    {
        // Level 20 meets condition 1000's count of 20 exactly, and the 10 wins set below meet
        // 1007's count of 10 the same way. Condition 1006 with 40 is not met in this setup.
        BaseData.dict_TaskConfig[2001] = new TaskConfig { taskType = 2000, condition_type = condition, condition_count = count };
        MainPlayer.mainPlayer.battleWinCount = 10;
        TaskView view = OpenTasks();
        // Only a met task gets a row starting with 0 and an enabled submit button.
        Assert.Equal(met, Submit(view, (met ? "0" : "1") + "2001").isEnabled);
    }
}
