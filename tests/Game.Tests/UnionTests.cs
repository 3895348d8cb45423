// The union screen: from MainView's union button through the panels that the game opens from their prefabs.
using System.Collections.Generic;
using _BaseData;
using UnityEngine;
using Xunit;

public class UnionTests : GameTest
{
    /// <summary>
    /// OK is left open after its result code, so every use appends either "}" or more fields and
    /// then "}". J later turns the single quotes into the double quotes that JSON needs.
    /// </summary>
    const string OK = "{'result':'f899139df5e1059396431415e770c6dd'";
    /// <summary>
    /// Refused is a complete object. It is used unchanged only as the cdrEncourage reply, which
    /// must end in a tip rather than a change.
    /// </summary>
    const string Refused = "{'result':'38b3eff8baf56627478ec76a704e9b52'}";
    /// <summary>
    /// Bears is the union the tests read back: id 3 is sent in dissolveUnion and defendBuild,
    /// union_lv 2 shows as "Lv.2", and union_current 2 over max_member 20 shows as "2/20". Tests
    /// vary its expedition and point fields through string Replace on Mine.
    /// </summary>
    const string Bears = "{'union_id':'3','union_name':'Bears','union_cdr':'Hero','union_notice':'Hi','union_icon':'i1','union_current':'2',"
        + "'max_member':'20','union_lv':'2','union_build':'10','expedition':'0','point':'0','union':'0'}";
    /// <summary>
    /// Hero is id 42 with union_limit 1 and donation 12; Ann is id 8 with union_limit 4 and
    /// donation 3. Hero's limit 1 becomes MainPlayer's unionJob 1, which shows the manager buttons.
    /// Ann's 4 and 3 build her "职位 : 成员\n贡献 : 3" label.
    /// </summary>
    static readonly string Hero = Member(42, "Hero", 1, 12), Ann = Member(8, "Ann", 4, 3);
    // The president Hero's union Bears with member Ann, no activity running.
    static readonly string Mine = "{'result':'ec8956637a99787bd197eacd77acce5e','union':{'union':" + Bears + ",'member':[" + Hero + "," + Ann + "]}"
        + ",'union_activity':null,'pointbattle':null,'unionbattle':'0','union_diggings':null,'activity_id':'0'}";
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own main screen and its
    /// own tips list from the constructor.
    /// </summary>
    readonly MainView main;
    /// <summary>
    /// Each entry is one tip that the game showed. The tests read tips[0][0] as the text of the
    /// first one, and count entries to wait for a refusal.
    /// </summary>
    readonly List<List<string>> tips;

    public UnionTests()
    {
        main = CreateMainScreen();
        tips = TipsOf(main);
        MainPlayer.mainPlayer.charLevle = 20;
        // This reply is written with double quotes directly, so it does not go through J.
        Reply("getUnionPointOwner", "{\"result\":\"0\"}");
    }

    /// <summary>
    /// Every apostrophe becomes a double quote. A name containing an apostrophe would therefore
    /// break the JSON, so the names used here have none.
    /// </summary>
    static string J(string json) { return json.Replace('\'', '"'); }

    /// <summary>
    /// The post goes into union_limit and the donation into current_uniondonate, each as a quoted
    /// string. For example, Member(9, "Cid", 5, 0) gives an applicant with union_limit '5' and no
    /// donation.
    /// </summary>
    static string Member(int id, string name, int post, int donate)
    {
        return "{'cha_id':'" + id + "','cha_name':'" + name + "','cha_job':'1','cha_sex':'0','cha_lv':'20','union_limit':'" + post
            + "','login_time':'2015-01-01 10:00:00','battle':'900','cha_battlecount':'900','current_uniondonate':'" + donate + "','is_vip':'1'}";
    }

    static void Click(Component c) { Click(c.gameObject); }

    /// <summary>
    /// This calls the listener's onClick delegate directly instead of simulating input. If the
    /// object has no click handler the delegate is null and the call throws, so the test fails
    /// there.
    /// </summary>
    static void Click(GameObject go) { UIEventListener.Get(go).onClick(go); }

    // The union button pressed, the openUnion reply given: the game opens MyUnionPanel, shows it and wires its buttons.
    MyUnionView Open(string openUnion = null)
    {
        // null means the default Mine. Callers that need a variant pass Mine with a Replace
        // applied and stay in single quotes, because J is applied here.
        Reply("openUnion", J(openUnion ?? Mine));
        Click(main.unionTriggerButton);
        // The wait ends only once the reply has been applied, which is when the name label reads
        // "Bears". Callers whose reply names a different union would never satisfy it.
        RunUntil(() => Globe.MyUnionPanel != null && Globe.MyUnionPanel.GetComponent<MyUnionView>().unionNameLabel.text == "Bears");
        Host.Frame();
        return Globe.MyUnionPanel.GetComponent<MyUnionView>();
    }

    /// <summary>
    /// Grid items are named by an id, such as "42" or "8". A missing name makes Find return null,
    /// and the GetComponent call then throws rather than returning null.
    /// </summary>
    static T Item<T>(UIGrid grid, string name) where T : Component
    {
        return grid.transform.Find(name).GetComponent<T>();
    }

    [Fact]
    public void UnionButtonOpensMyUnionWithItsMembers()
    {
        MyUnionView view = Open();

        Assert.True(Globe.MyUnionPanel.activeSelf);
        // The char_id sent with openUnion is 42, the same id Mine gives Hero, the president.
        Assert.Equal("42", Sent("openUnion")["char_id"]);
        Assert.Equal("Lv.2", view.unionLvLabel.text);
        Assert.Equal("2/20", view.unionMemberLabel.text);
        Assert.Equal(1, MainPlayer.mainPlayer.unionJob);
        Assert.True(view.managerButtons.activeSelf);
        // The activity item stays hidden because Mine's activity_id is '0'. The activity tests
        // replace it with '20' or '30'.
        Assert.False(view.activityItem.gameObject.activeSelf);
        Assert.Equal("Hero", Item<InitMyUnionItemView>(view.memberGrid, "42").name.text);
        Assert.Equal("职位 : 成员\n贡献 : 3", Item<InitMyUnionItemView>(view.memberGrid, "8").unionJob.text);

        Player.Click(view.transform.Find("closeButton").gameObject);
        Assert.False(Globe.MyUnionPanel.activeSelf);
    }

    [Fact]
    public void ApprovedApplicantJoinsTheMembers()
    {
        Reply("showApplyMember", J(OK + ",'union_post':[" + Member(9, "Cid", 5, 0) + "]}"));
        Reply("refuseAndApplyUnion", J(OK + "}"));
        MyUnionView view = Open();

        // showApplyMember was answered before Open, so the check panel lists Cid under the item
        // name "9".
        Click(view.checkButton);
        RunUntil(() => view.checkPanel.activeSelf);
        Click(Item<InitMyUnionItemView>(view.checkGrid, "9").allowButton);
        // The wait needs both conditions: Cid has to appear among the members and also leave the
        // check grid, which then has no children.
        RunUntil(() => view.memberGrid.transform.Find("9") != null && view.checkGrid.transform.childCount == 0);

        Assert.Equal("100", Sent("refuseAndApplyUnion")["stats"]);
        Assert.Equal("9", Sent("refuseAndApplyUnion")["checkchar_id"]);
        // The member list is keyed by cha_id, so Cid is found under 9.
        Assert.Equal("Cid", MainPlayer.mainPlayer.myUnionMemberList[9].charName);
    }

    [Fact]
    public void PresidentPromotesAndRemovesAMember()
    {
        Reply("promoteUnionChar", J(OK + "}"));
        Reply("delUnionMember", J(OK + "}"));
        MyUnionView view = Open();

        // Clicking Ann's row (item "8") opens the manager panel. Its child named "2" is the option
        // whose name is sent as mark "2".
        Click(view.memberGrid.transform.Find("8").gameObject);
        Assert.True(view.managerPanel.activeSelf);
        Click(view.managerPanel.transform.Find("2").gameObject);
        RunUntil(() => !view.managerPanel.activeSelf);
        Assert.Equal("2", Sent("promoteUnionChar")["mark"]);
        Assert.Equal("8", Sent("promoteUnionChar")["char_ed"]);
        // The game waits for the OK reply before it relabels Ann's post.
        RunUntil(() => Item<InitMyUnionItemView>(view.memberGrid, "8").unionJob.text.StartsWith("职位 : 元老"));

        // The manager panel closed after the promotion, so Ann's row is clicked again before the
        // delete button can act on her.
        Click(view.memberGrid.transform.Find("8").gameObject);
        Click(view.deleteMemberButton);
        RunUntil(() => view.memberGrid.transform.Find("8") == null && !view.managerPanel.activeSelf);
        Assert.Equal("8", Sent("delUnionMember")["delchar_id"]);
        // A deleted member is removed from the member dictionary as well as from the grid.
        Assert.False(MainPlayer.mainPlayer.myUnionMemberList.ContainsKey(8));
    }

    [Fact]
    public void TheChiefRenamesTheUnionAndChangesItsNoticeFromItsButtons()
    {
        Reply("updateUnionNameNoticeIcon", J(OK + "}"));
        MyUnionView view = Open();

        Player.Click(view.managerButtons.transform.Find("changeNameButton").gameObject);
        Assert.True(view.changeNamePanel.activeSelf);
        view.nameInput.value = "Tigers";
        Click(view.nameOkButton);
        // The name label changes only after the updateUnionNameNoticeIcon reply, so the wait comes
        // before the checks on the sent union_name and the hidden panel.
        RunUntil(() => view.unionNameLabel.text == "Tigers");
        Assert.Equal("Tigers", Sent("updateUnionNameNoticeIcon")["union_name"]);
        Assert.False(view.changeNamePanel.activeSelf);

        // The same request carries the notice. Sent reads the latest one, which holds
        // union_notice.
        Player.Click(view.managerButtons.transform.Find("changeNoticeButton").gameObject);
        Assert.True(view.changeNoticePanel.activeSelf);
        view.noticeInput.value = "Meet at noon";
        Click(view.noticeOkButton);
        RunUntil(() => view.unionNoticeLabel.text == "Meet at noon");
        Assert.Equal("Meet at noon", Sent("updateUnionNameNoticeIcon")["union_notice"]);
    }

    [Fact]
    public void MemberQuitsTheUnion()
    {
        Reply("outUnion", J(OK + "}"));
        // Only Hero's entry has union_limit '1', so this Replace turns the player into an ordinary
        // member with limit 4 before quitting.
        MyUnionView view = Open(Mine.Replace("'union_limit':'1'", "'union_limit':'4'"));

        Click(view.quitButton);
        // The quit sends Hero's own id 42 as delchar_id, closes the panel and resets unionId to 0.
        RunUntil(() => !Globe.MyUnionPanel.activeSelf);
        Assert.Equal("42", Sent("outUnion")["delchar_id"]);
        Assert.Equal(0, MainPlayer.mainPlayer.unionId);
    }

    [Fact]
    public void PresidentDissolvesTheUnionAfterConfirming()
    {
        Reply("dissolveUnion", J(OK + "}"));
        MyUnionView view = Open();

        Click(view.dissolveButton);
        // The dissolve button sends nothing at first. It fills the tips panel's Label with a
        // confirmation question, and dissolveUnion follows only after Confirm.
        Assert.Equal("是否确定解散公会！", Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text);
        Confirm();
        Assert.False(Globe.tipsPanel.activeSelf);
        RunUntil(() => !Globe.MyUnionPanel.activeSelf);
        Assert.Equal("3", Sent("dissolveUnion")["union_id"]);
        Assert.Equal(0, MainPlayer.mainPlayer.unionId);
        // After a successful dissolve, the first tip carries this text.
        Assert.Equal("解散公会成功", tips[0][0]);
    }

    [Fact]
    public void UnionShopSellsForDonation()
    {
        // The shop item 201001 must exist in the item table before the panel opens, because its
        // icon "stone" is read back from shopItemIcon[0].
        BaseData.dict_ItemData[201001] = new ItemDataConfig { itemID = 201001, itemType = 2001, itemIcon = "stone", itemQuality = 2, itemName = "Stone" };
        // Good 1 costs 10 and the player holds 30 donation. The buyGoods reply's union_donate of
        // 20 equals 30 minus 10, so the label check at the end passes either way.
        MainPlayer.mainPlayer.unionShopItemInfo[1] = new ShopConf { good_id = 1, item_id = 201001, number = 1, price = 10, price_type = 1003 };
        MainPlayer.mainPlayer.unionShopIsBuy = "999999";
        MainPlayer.mainPlayer.charUnionDonate = 30;
        Reply("openAllShop", J(OK + ",'union_shop':{'upd_time':'2015-01-01 10:00:00'}}"));
        Reply("buyGoods", J(OK + ",'isbuy':'199999','char':{'union_donate':'20'}}"));
        MyUnionView view = Open();

        Click(view.shopButton);
        // The union shop panel is created by the shop button. The wait ends when its title shows
        // the union shop name.
        RunUntil(() => Globe.UnionShopPanel != null && Globe.UnionShopPanel.GetComponent<ShopView>().shopNameLabel.text == "公会商店");
        ShopView shop = Globe.UnionShopPanel.GetComponent<ShopView>();
        Assert.Equal("1001", Sent("openAllShop")["mark"]);
        Assert.Equal("stone", shop.shopItemIcon[0].spriteName);
        // One frame passes before the item click, as in the other tests that click right after a
        // panel opens.
        Host.Frame();
        Click(shop.shopItemObject[0]);
        Click(shop.buyPanelButButton);
        RunUntil(() => !shop.buyPanel.activeSelf);
        Assert.Equal("1", Sent("buyGoods")["item_id"]);
        // The buy panel closes after the reply, the label shows 20, and item 0's invalid marker
        // becomes visible.
        Assert.Equal("20", shop.ContributeLabel.text);
        Assert.True(shop.shopItemInvaild[0].activeSelf);
    }

    [Fact]
    public void GoldPoolShowsAndPaysMyShare()
    {
        // 341007 is the same building id the Building helper later names "Gold pool". current_gold
        // 1000 fills the union label and gold 300 fills the player's share.
        Reply("openUnionBuild", J(OK + ",'resource':{'last_buildgold':'1','last_uniongold':'2','lose_gold':'0','gold':'300','last_pointgold':'4','current_gold':'1000'}}"));
        Reply("getMyGoldCoupon", J(OK + ",'char':{'cha_gold':'5300'}}"));
        MyUnionView view = Open();

        Click(view.getGoldButton);
        RunUntil(() => view.salaryPanel.activeSelf);
        Assert.Equal("341007", Sent("openUnionBuild")["type_id"]);
        Assert.Equal("1000", view.salaryUnionGoldLabel.text);
        Assert.Equal("300", view.salaryMyGoldLabel.text);

        Click(view.salaryGetButton);
        // Taking the share empties the player's label and lowers the union's by the same amount:
        // 1000 minus 300 leaves 700. The button is then disabled.
        RunUntil(() => view.salaryMyGoldLabel.text == "0");
        Assert.Equal("700", view.salaryUnionGoldLabel.text);
        Assert.False(view.salaryGetButton.isEnabled);
        // The gold count comes from the reply's cha_gold 5300.
        Assert.Equal(5300, MainPlayer.mainPlayer.charGoldCoinCount);
    }

    // The building whose donation this is never gets set by the donate button: type_id is not checked here.
    [Fact]
    public void DonationRaisesTheUnionAndARefusedEncouragementIsReported()
    {
        // getUnionData answers with the same union and members as Mine, so the donation ranking
        // starts from Hero's 12 and Ann's 3.
        Reply("getUnionData", J(OK + ",'union':{'union':" + Bears + ",'member':[" + Hero + "," + Ann + "]}}"));
        // The donation reply raises the union to level 3 with 25 places and 40 build points. It
        // sets the player's donation to 15 and gold to 100, and lists Hero again with donation 15.
        Reply("donateMaterial", J(OK + ",'union':{'union_lv':'3','max_member':'25','union_build':'40'},'char':{'union_donate':'15','cha_gold':'100'},'member':["
            + Member(42, "Hero", 1, 15) + "," + Ann + "]}"));
        Reply("cdrEncourage", J(Refused));
        MyUnionView view = Open();

        Click(view.donateButton);
        RunUntil(() => view.donatePanel.activeSelf);
        // Rank item "1" is Hero's, since 12 is more than Ann's 3.
        Assert.Equal("12", Item<InitDonateRankView>(view.donateGrid, "1").rankDonate.text);

        Click(view.donateGoldButton);
        RunUntil(() => view.donateLvLabel.text == "Lv.3");
        // A gold donation sends position "1". The research test's coupon donation sends position
        // "2".
        Assert.Equal("1", Sent("donateMaterial")["position"]);
        Assert.False(view.donateGoldButton.isEnabled);
        Assert.Equal(100, MainPlayer.mainPlayer.charGoldCoinCount);
        // The ranking is refreshed from the reply's member list, so rank 1 moves from 12 to 15.
        RunUntil(() => Item<InitDonateRankView>(view.donateGrid, "1").rankDonate.text == "15");

        Click(view.buildEncourageToggle);
        // The Refused reply to cdrEncourage produces exactly one tip.
        RunUntil(() => tips.Count == 1);
        Assert.Equal("不是会长，更改失败", tips[0][0]);
    }

    // The training button opens the star soul study panel: soul 1 open, the others locked.
    [Fact]
    public void TrainingButtonOpensTheStarSoulStudy()
    {
        // need_exp 120 shows as the first half of "120/800". The star1 to star4 flags pick the
        // icons: 1 gives the open sprite and 0 the locked one.
        Reply("openCzStarSoul", J(OK + ",'star_soul_cz_char':{'need_exp':120,'star1':1,'star2':0,'star3':0,'star4':0}}"));
        MyUnionView view = Open();

        Click(view.starSoulStudyButton);
        RunUntil(() => Globe.StarSoulStudyPanel != null && Globe.StarSoulStudyPanel.GetComponent<StarSoulStudyView>().expLabel.text == "120/800");
        StarSoulStudyView study = Globe.StarSoulStudyPanel.GetComponent<StarSoulStudyView>();
        Assert.Equal("42", Sent("openCzStarSoul")["char_id"]);
        // ConvertAll turns the icon list into sprite names so the four states can be compared in
        // one assertion.
        Assert.Equal(new[] { "xinghun_open", "xinghun_locked", "xinghun_locked", "xinghun_locked" }, study.starSoulIcon.ConvertAll(s => s.spriteName));
    }

    // ---- without a union: the join screen ----

    // A player without a union presses the union button: the join panel lists Bears (Lv 2, item "98") and Owls (Lv 1, item "99").
    JoinUnionView OpenJoin()
    {
        // Replace changes every quoted '3' and '2' in Bears. For Owls, union_id goes from 3 to 5,
        // and union_lv and union_current from 2 to 1, while '20' stays. apply_stats '0' means no
        // pending application.
        Reply("openUnion", J(OK + ",'char':{'apply_stats':'0'},'union':[" + Bears + "," + Bears.Replace("'3'", "'5'").Replace("'2'", "'1'").Replace("Bears", "Owls") + "]}"));
        Click(main.unionTriggerButton);
        // The join panel is ready once both union items are under unionItemPanel.
        RunUntil(() => Globe.JoinUnionPanel != null && Globe.JoinUnionPanel.GetComponent<JoinUnionView>().unionItemPanel.childCount == 2);
        Host.Frame();
        return Globe.JoinUnionPanel.GetComponent<JoinUnionView>();
    }

    static UIButton JoinButton(JoinUnionView join, string item)
    {
        return join.unionItemPanel.Find(item).GetComponent<InitUnionItemView>().joinUnionButton;
    }

    /// <summary>
    /// Reads the text of the child named "Label". It throws if the component has no such child.
    /// </summary>
    static string Text(Component c) { return c.transform.Find("Label").GetComponent<UILabel>().text; }

    [Fact]
    public void UnionIsCreatedWithTheChosenIconAndOpens()
    {
        // The icon grid gets one child per configured icon name, so "i2" can be found and clicked.
        BaseData.dict_UnionIconConf.AddRange(new[] { "i1", "i2" });
        MainPlayer.mainPlayer.charGoldCoinCount = 150000;
        JoinUnionView join = OpenJoin();
        Reply("createUnion", J(OK + "}"));
        // This reply is registered after OpenJoin has consumed the join-list reply, so the
        // openUnion that follows creation gets Mine instead.
        Reply("openUnion", J(Mine));

        Click(join.creatUnionButton);
        Assert.True(join.creatUnionPanel.activeSelf && join.creatUnionOkButton.isEnabled);
        Click(join.changeUnionIconButton);
        Click(join.unionIconGrid.transform.Find("i2").gameObject);
        Assert.Equal("i2", join.creatUnionIcon.spriteName);
        join.creatUnionName.value = "Foxes";
        Click(join.creatUnionOkButton);
        // The wait checks for "Bears", not "Foxes", because the union screen shows Mine after
        // creation.
        RunUntil(() => Globe.MyUnionPanel != null && Globe.MyUnionPanel.GetComponent<MyUnionView>().unionNameLabel.text == "Bears");
        Assert.Equal("Foxes", Sent("createUnion")["union_name"]);
        Assert.Equal("i2", Sent("createUnion")["union_icon"]);
        // Neither createUnion nor Mine carries gold, yet the count drops from 150000 to 50000. The
        // game itself takes the 100000.
        Assert.Equal(50000, MainPlayer.mainPlayer.charGoldCoinCount);
        Assert.Equal(3, MainPlayer.mainPlayer.unionId);
        // Unity compares a destroyed object equal to null, so this waits for the join panel to be
        // destroyed, not just hidden.
        RunUntil(() => Globe.JoinUnionPanel == null);
    }

    /// <summary>
    /// The four cases are a two-character name, a name containing a bad word, a pending application
    /// to union 5, and a valid name with only 20000 gold. Each ends in one tip and no deduction.
    /// </summary>
    [Theory]
    [InlineData("Ab", 0, "格式错误，昵称需由3-6个汉字、英文字母或者数字组成")]
    [InlineData("Damn1", 0, "昵称非法，请重新输入")]
    [InlineData("Foxes", 5, "您正在申请加入公会，请先撤销")]
    [InlineData("Foxes", 0, "金币不足")]
    public void CreateIsRefusedForTheNameAPendingApplicationOrTooLittleGold(string name, int appliedTo, string tip)
    {
        // The bad word is added to the table before the name "Damn1", which contains it, is
        // checked.
        BaseData.dict_badword.Add("Damn");
        MainPlayer.mainPlayer.charGoldCoinCount = 20000;
        JoinUnionView join = OpenJoin();
        // The pending state is set only after OpenJoin, whose reply carries apply_stats '0'.
        MainPlayer.mainPlayer.applyUnionStat = appliedTo;
        Reply("createUnion", J("{'result':'ec8956637a99787bd197eacd77acce5e'}"));

        Click(join.creatUnionButton);
        join.creatUnionName.value = name;
        Click(join.creatUnionOkButton);
        RunUntil(() => tips.Count == 1);
        Assert.Equal(tip, tips[0][0]);
        // Gold stays at 20000 in all four cases, so none of the refusals takes any gold.
        Assert.Equal(20000, MainPlayer.mainPlayer.charGoldCoinCount);
    }

    [Fact]
    public void UnionIsFoundByItsId()
    {
        JoinUnionView join = OpenJoin();
        Reply("searchUnion", J(OK + ",'union':" + Bears + "}"));

        Click(join.findUnionButton);
        Assert.True(join.findUnionPanel.activeSelf);
        join.findUnionIdInput.value = "3";
        Click(join.findPanelFindButton);
        RunUntil(() => join.findUnionItem.activeSelf);
        // The typed id "3" is sent as the search params.
        Assert.Equal("3", Sent("searchUnion")["params"]);
        InitUnionItemView found = join.findUnionItem.GetComponent<InitUnionItemView>();
        // The found union's name is wrapped in colour tags, its level and size read "(Lv2  2/20)",
        // and its join button is named by its id.
        Assert.Equal("[ffba36]Bears[-]", found.unionNameLabel.text);
        Assert.Equal("(Lv2  2/20)", found.unionLvLabel.text);
        Assert.Equal("3", found.joinUnionButton.name);
    }

    [Fact]
    public void ApplicationIsSentAndWithdrawn()
    {
        JoinUnionView join = OpenJoin();
        Reply("applyUnion", J(OK + "}"));
        Reply("revocationUnionApply", J(OK + "}"));
        UIButton owls = JoinButton(join, "99"), bears = JoinButton(join, "98");

        Click(owls);
        // Applying to Owls makes applyUnionStat Owls' id 5. The wait uses that rather than a fixed
        // delay.
        RunUntil(() => MainPlayer.mainPlayer.applyUnionStat == 5);
        Assert.Equal("5", Sent("applyUnion")["union_id"]);
        Assert.Equal("撤销申请", Text(owls));
        // While an application is pending, the other union's join button is disabled, and the Owls
        // button's label switches to withdrawing.
        Assert.False(bears.isEnabled);

        // Clicking the same button again withdraws the application. Bears' button is enabled again
        // and applyUnionStat goes back to 0.
        Click(owls);
        RunUntil(() => bears.isEnabled);
        Assert.Equal("5", Sent("revocationUnionApply")["union_id"]);
        Assert.Equal(0, MainPlayer.mainPlayer.applyUnionStat);
        Assert.Equal("申请加入", Text(owls));
    }

    // ---- buildings, activities, replay ----

    // The building button of the union screen: the game opens UnionBuildPanel.
    static UnionBuildView OpenBuildings(MyUnionView view)
    {
        Click(view.buildButton);
        // UnionBuildPanel is read right after the click with no wait, so opening it must happen
        // within the click.
        UnionBuildView build = Globe.UnionBuildPanel.GetComponent<UnionBuildView>();
        Host.Frame();
        return build;
    }

    // A building of the union's level 2, with the openUnionBuild reply that shows it.
    static void Building(int id, string name, int tactical, int gold)
    {
        // Every building gets the same placeholder icon and an empty description.
        BaseData.dict_UnionBuildConfig[id] = new UnionBuildingConf { buildName = name, buildIcon = "icon", buildDescribe = "" };
        // Level configs are keyed by building id times ten plus the level. For 341007 that is
        // 3410072, which matches the current_lv '2' in the reply and Bears' union_lv 2.
        BaseData.dict_UnionBuildLvConfig[id * 10 + 2] = new UnionBuildingLvConf { tactical = tactical, outPutGold = gold };
        // defendcharbattle 120 is the part of the defence label shown in brackets. The resource
        // block is the same one the gold pool test uses, so entering this building shows the share
        // of 300.
        Reply("openUnionBuild", J(OK + ",'union_build':{'current_lv':'2','current_exp':'0','last_gold':'0','last_coupon':'0','is_add':'0','defendcharbattle':'120'},"
            + "'donatemark':'0','is_defend':'0','resource':{'last_buildgold':'1','last_uniongold':'2','lose_gold':'0','gold':'300','last_pointgold':'4','current_gold':'1000'}}"));
    }

    [Fact]
    public void BuildingShowsItsDefenceIsDefendedAndEntered()
    {
        Building(341007, "Gold pool", 500, 60);
        Reply("defendBuild", J(OK + ",'defendcharbattle':'1020'}"));
        MyUnionView view = Open();
        UnionBuildView build = OpenBuildings(view);

        Click(build.GoldPoolButton);
        RunUntil(() => build.buildPanel.activeSelf);
        Assert.Equal("341007", Sent("openUnionBuild")["type_id"]);
        Assert.Equal("Gold pool", build.buildNameLabel.text);
        Assert.Equal("60", build.getGoldLabel.text);
        // The label joins the level config's tactical 500 with the reply's defendcharbattle 120.
        Assert.Equal("守卫战力 : +500(+120)", build.tacticalLabel.text);
        Assert.Equal("每日工资", Text(build.enterButton));

        Click(build.defendButton);
        RunUntil(() => !build.defendButton.isEnabled);
        Assert.Equal("3", Sent("defendBuild")["union_id"]);
        // After defending, the bracket shows the defendBuild reply's 1020, and isCurrentDefender
        // becomes 1.
        Assert.Equal("守卫战力 : +500(+1020)", build.tacticalLabel.text);
        Assert.Equal(1, MainPlayer.mainPlayer.isCurrentDefender);

        // The gold pool's enter button opens the salary panel on the union screen, not a new
        // panel.
        Click(build.enterButton);
        RunUntil(() => view.salaryPanel.activeSelf);
        Assert.Equal("300", view.salaryMyGoldLabel.text);
    }

    // Entered from its building: the research centre lists the skills, and a skill is raised by a donation.
    [Fact]
    public void ResearchCenterUpgradesASkillByDonation()
    {
        Building(341005, "Research", 0, 0);
        // A skill's level config uses the same key scheme: 110001 times ten plus level 2 gives
        // 1100012.
        BaseData.dict_UnionSkillConfig[110001] = new UnionBuildingConf { buildType_id = 110001, buildName = "Blade", buildIcon = "blade", buildDescribe = "" };
        BaseData.dict_UnionBuildLvConfig[1100012] = new UnionBuildingLvConf { buildType_id = 110001, buildLv = 2, buildNeedExp = 100, physicalAttack = 5 };
        // The request name is kept exactly as the game sends it, spelling included.
        Reply("oepnSkillArms", J(OK + ",'armsskill':[{'skill_id':'110001','skill_lv':'2'}]}"));
        // is_add '1' in the upgrade reply turns the encourage toggle on, and current_exp 30 fills
        // the skill's experience label.
        Reply("upSkillArms", J(OK + ",'skillarms':{'current_lv':'2','current_exp':'30','is_add':'1'},'donatemark':'0'}"));
        Reply("updateSkill", J(OK + ",'char':{'union_donate':'8'},'union_skill':['3'],'pet':[]}"));
        MyUnionView view = Open();
        UnionBuildView build = OpenBuildings(view);

        Click(build.DevelopmentCenterButton);
        RunUntil(() => build.buildPanel.activeSelf);
        Click(build.enterButton);
        RunUntil(() => view.researchPanel.activeSelf);
        InitUnionSkillPetView skill = Item<InitUnionSkillPetView>(view.researchGrid, "110001");
        // needExp shows buildNeedExp 100 from the level-2 config, the level that oepnSkillArms
        // reports.
        Assert.Equal("100", skill.needExp.text);
        Click(skill.levelUpButton);
        RunUntil(() => view.skillUpPanel.activeSelf);
        Assert.Equal("110001", Sent("upSkillArms")["upgrade"]);
        Assert.Equal("30", view.skillExpLabel.text);
        Assert.True(view.skillEncourageToggle.value);

        Click(view.skillDonateCouponButton);
        RunUntil(() => view.skillLvLabel.text == "Lv.3");
        // The coupon donation sends position "2". The player's donation is then taken from the
        // reply's union_donate 8.
        Assert.Equal("2", Sent("updateSkill")["position"]);
        Assert.Equal(8, MainPlayer.mainPlayer.charUnionDonate);
    }

    // Base 101 held by boss 301, whose win drops 100 gold and 5 donation.
    static void Fort()
    {
        // ownUnionName "0" makes the panels show the unoccupied text. monsterId 301 links the base
        // to the monster and to its drop.
        BaseData.dict_UnionBaseWarConfig[101] = new UnionBaseWarConf { uid = 101, baseWarName = "Fort", baseWarDescribe = "", monsterId = 301, ownUnionName = "0" };
        BaseData.dict_MonsterInfoConfig[301] = new PetCard { name = "Ogre", quality = 1, property = 1, petModel = "ogre", grade = 1, levle = 10 };
        // win_drop 1 points at drop config 1, whose 100 gold the boss and base war views show.
        BaseData.dict_UnionStrongPointMonsterConfig[301] = new UnionActivityMonsterConf { monsterId = 301, win_drop = 1 };
        BaseData.dict_UnionDropConfig[1] = new UnionDropConf { gold = 100, donate = 5, dropList = new List<int> { 9 } };
        // The drop list's entry 9 must exist in the drop table, so an empty config is registered
        // for it.
        BaseData.dict_DropConfig[9] = new DropConfig();
    }

    // The boss is chosen in the expedition building (its cards are PetCard prefabs), the base in the base war panel.
    [Fact]
    public void PresidentChoosesTheExpeditionBossAndTheBaseToAttack()
    {
        Fort();
        Building(341004, "Expedition", 0, 0);
        BaseData.dict_MonsterInfoConfig[302] = new PetCard { name = "Troll", quality = 2, property = 2, petModel = "troll", grade = 1, levle = 20 };
        // Ogre's expedition entry is the same object as its strong-point entry.
        BaseData.dict_UnionExpeditionMonsterConfig[301] = BaseData.dict_UnionStrongPointMonsterConfig[301];
        // Troll needs union level 5, above Bears' level 2, so its card shows the noUseSprite
        // marker, but clicking it still shows its details.
        BaseData.dict_UnionExpeditionMonsterConfig[302] = new UnionActivityMonsterConf { monsterId = 302, win_drop = 1, needUnionLv = 5 };
        Reply("updateExpeditionPointUnion", J(OK + "}"));
        // expedition '301' makes the boss view open on Ogre.
        MyUnionView view = Open(Mine.Replace("'expedition':'0'", "'expedition':'301'"));
        UnionBuildView build = OpenBuildings(view);

        Click(build.expeditionButton);
        RunUntil(() => build.buildPanel.activeSelf);
        Click(build.enterButton);
        // The boss panel is read right after the enter click with no wait, so it opens within that
        // click.
        ExpeditionSelectBossView boss = Globe.ExpeditionSelectBossPanel.GetComponent<ExpeditionSelectBossView>();
        Assert.Equal("Ogre", boss.monsterNameLabel.text);
        Transform troll = boss.petCardItemPanel.Find("302");
        Assert.True(troll.Find("noUseSprite").gameObject.activeSelf);
        Host.Frame();
        Click(troll.gameObject);
        Assert.Equal("Troll", boss.monsterNameLabel.text);
        Assert.Equal("100", boss.getGoldLabel.text);
        Click(boss.challengeButton);
        // The choice is applied only after the updateExpeditionPointUnion reply. It closes the
        // boss panel and shows one tip.
        RunUntil(() => MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId == 302);
        Assert.Equal("302", Sent("updateExpeditionPointUnion")["expedition"]);
        Assert.False(Globe.ExpeditionSelectBossPanel.activeSelf);
        Assert.Equal("设置成功", tips[0][0]);

        Click(view.baseWarSelectButton);
        BaseWarSelectBaseView bases = Globe.BaseWarSelectPanel.GetComponent<BaseWarSelectBaseView>();
        Host.Frame();
        Assert.Equal("Fort", bases.baseWarNameLabel[0].text);
        Click(bases.baseWarButton[0]);
        Assert.True(bases.selectBaseWarPanel.activeSelf);
        Assert.Equal("未被占领", bases.selectBaseWarUnionNameLabel.text);
        Click(bases.selectBaseWarSelectButton);
        RunUntil(() => !bases.selectBaseWarPanel.activeSelf);
        // Choosing the base sends the same request again, now with point 101, and stores 101 as
        // the union's base war base.
        Assert.Equal("101", Sent("updateExpeditionPointUnion")["point"]);
        Assert.Equal(101, MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId);
    }

    // The check runs in the first 50 minutes of an hour that has an activity; the last 10 start nothing.
    [Fact]
    public void MinuteTickStartsTheActivityOfTheHour()
    {
        // The config at the current hour only makes this an activity hour. The started activity's
        // id, 21, comes from the validateActivityTime reply's uid.
        BaseData.dict_UnionActivityTimeConfig[System.DateTime.Now.Hour] = new UnionActivityStartTimeConf { activityType = 1000 };
        BaseData.dict_UnionActivityTimeConfig[21] = new UnionActivityStartTimeConf { activityId = 21, activityType = 3000 };
        MainPlayer.mainPlayer.sparCanAppear = "1";
        MainPlayer.mainPlayer.functionLastRefreshTime = System.DateTime.Now;
        bool started = false;
        // The handler flips started when the game raises its static activity-start event.
        PublicStaticFunction._unionActivityStart += () => started = true;
        Reply("validateActivityTime", J(OK + ",'uid':'21'}"));
        Open();

        // The expected outcome is read from the clock: before minute 50 the tick must start
        // activity 21, and from minute 50 on it must start nothing.
        bool open = System.DateTime.Now.Minute < 50;
        main.SendMessage("OneMinuteTick");
        // Host.RunUntil returns whether started became true within its limit, so both outcomes can
        // be compared with the expected value.
        Assert.Equal(open, Host.RunUntil(() => started, 200));
        Assert.Equal(open, MainPlayer.mainPlayer.isUnionActivityStart);
        if (open) Assert.Equal(21, MainPlayer.mainPlayer.unionActivityCurrentId);
    }

    // Activity 30, a union battle against Owls, runs: its item on the union screen opens the building screen's battle view.
    [Fact]
    public void UnionBattleOpensAndIsJoinedAndLeft()
    {
        BaseData.dict_UnionActivityTimeConfig[30] = new UnionActivityStartTimeConf { activityId = 30, activityType = 3000, activityName = "Union battle", activityDescribe = "Fight" };
        BaseData.dict_UnionDropConfig[1001] = new UnionDropConf { gold = 100, donate = 5, dropList = new List<int> { 9 } };
        BaseData.dict_DropConfig[9] = new DropConfig();
        // The opponent's name comes from MainPlayer, not from the reply, and appears after the
        // activity name in the item label.
        MainPlayer.mainPlayer.againstUnionName = "Owls";
        // char '8' is one member id, which makes the join count "1" before the player joins.
        Reply("getUnionExpeditionApplyChar", J(OK + ",'char':'8'}"));
        Reply("applyEepeditionPoint", J(OK + "}"));
        Reply("getExpedition", J(OK + "}"));
        Reply("cancelAddUnionExpeditionPoint", J(OK + "}"));
        MyUnionView view = Open(Mine.Replace("'activity_id':'0'", "'activity_id':'30'"));

        Assert.Equal("[74fd05]Union battle : Owls[-]", view.activityItem.logName.text);
        Click(view.activityItem.logButton);
        RunUntil(() => Globe.UnionBuildPanel != null && Globe.UnionBuildPanel.GetComponent<UnionBuildView>().unionNameLabel.text == "Owls");
        UnionBuildView build = Globe.UnionBuildPanel.GetComponent<UnionBuildView>();
        Assert.True(build.unionBattleRewardObj.activeSelf);
        Assert.Equal("1", build.joinCountLabel.text);
        Assert.Equal("Fight", build.activityDescribeLabel.text);
        Assert.Equal("100", build.rewardGoldLabel.text);
        Host.Frame();

        Click(build.joinButton);
        // Joining raises the count to 2 and renames the button "haveJoin". Leaving lowers it again
        // and restores "noJoin".
        RunUntil(() => build.joinCountLabel.text == "2");
        Assert.Equal("haveJoin", build.joinButton.name);
        Assert.Equal("42", Sent("applyEepeditionPoint")["char_id"]);
        Click(build.joinButton);
        RunUntil(() => build.joinCountLabel.text == "1");
        Assert.Equal("noJoin", build.joinButton.name);
        Assert.Equal("3", Sent("cancelAddUnionExpeditionPoint")["union_id"]);
    }

    // Activity 20, the base war on Fort, runs: its item opens BaseWarBattlePanel.
    [Fact]
    public void BaseWarOpensItsPanel()
    {
        Fort();
        BaseData.dict_UnionActivityTimeConfig[20] = new UnionActivityStartTimeConf { activityId = 20, activityType = 2000, activityName = "Base war" };
        // One applicant id and one union give each of the base war's two grids exactly one child.
        Reply("getUnionPointApplyChar", J(OK + ",'char':'8','union_point':[{'union_id':'5','union_name':'Owls','union_lv':'1','union_icon':'i2'}]}"));
        // Both replacements are needed: point '101' ties the union to Fort and activity_id '20'
        // runs the base war.
        MyUnionView view = Open(Mine.Replace("'point':'0'", "'point':'101'").Replace("'activity_id':'0'", "'activity_id':'20'"));

        Click(view.activityItem.logButton);
        RunUntil(() => Globe.BaseWarBattlePanel != null && Globe.BaseWarBattlePanel.GetComponent<BaseWarBattleView>().baseNameLabel.text == "Fort");
        BaseWarBattleView baseWar = Globe.BaseWarBattlePanel.GetComponent<BaseWarBattleView>();
        Assert.Equal("3", Sent("getUnionPointApplyChar")["union_id"]);
        Assert.Equal("Ogre", baseWar.monsterNameLabel.text);
        Assert.Equal("100", baseWar.getGoldLabel.text);
        Assert.Equal("未被占领", baseWar.unionNameLabel.text);
        Assert.Equal("noJoin", baseWar.joinButton.name);
        Assert.Equal(1, baseWar.charItemPanelGrid.transform.childCount);
        Assert.Equal(1, baseWar.unionItemPanelGrid.transform.childCount);
    }

    // Two unions attacked Fort and both lost: the result offers the defeat drop, and the replay moves
    // the cards of the unions still in up when the first attacker is out, then shows the account.
    [Fact]
    public void FinishedBaseWarOffersTheDefeatDropAndReplaysPastAFallenUnion()
    {
        Fort();
        BaseData.dict_UnionActivityTimeConfig[20] = new UnionActivityStartTimeConf { activityId = 20, activityType = 2000 };
        // The replay looks the monster up by id, so 301 is set on the config object Fort
        // registered.
        BaseData.dict_MonsterInfoConfig[301].id = 301;
        // defeat_drop 2 selects drop config 2, so the result offers 30 gold and 1 in the coupon
        // label, not the win drop's 100.
        BaseData.dict_UnionStrongPointMonsterConfig[301].defeat_drop = 2;
        BaseData.dict_UnionDropConfig[2] = new UnionDropConf { gold = 30, donate = 1, dropList = new List<int> { 9 } };
        // The members listed when the base war's panel was open during the activity.
        MainPlayer.mainPlayer.joinActivityUnionCharId.Add(42);
        // Both attacks have is_win '0'. The copy changes uid to 2 and the quoted '5', which occurs
        // only as union_id, to 6.
        string attack = "{'uid':'1','act_id':'20','is_win':'0','msg':'0','lose_blood':'10','battle':'100','point_id':'101','last_blood':'0','union_id':'5',"
            + "'allchar':[{'cha_id':'42','cha_name':'Hero','cha_job':'1','cha_sex':'0'}]}";
        string union = "{'union_id':'5','union_lv':'1','union_name':'Owls','union_icon':'i2'}";
        // The three point unions 5, 6 and 7 become grid items named "0", "1" and "2".
        MyUnionView view = Open(Mine.Replace("'pointbattle':null", "'pointbattle':{'battle':[" + attack + "," + attack.Replace("'uid':'1'", "'uid':'2'").Replace("'5'", "'6'")
            + "],'point_union':[" + union + "," + union.Replace("'5'", "'6'") + "," + union.Replace("'5'", "'7'") + "]}"));

        Click(view.activityItem.logButton);
        BaseWarBattleView baseWar = Globe.BaseWarBattlePanel.GetComponent<BaseWarBattleView>();
        Assert.Equal("30", baseWar.getGoldLabel.text);
        Assert.Equal("1", baseWar.getCouponLabel.text);
        Transform unions = baseWar.unionItemPanelGrid.transform;
        // Positions are taken before the replay. When item "0" is removed, the next two take over
        // the first two places.
        Vector3 first = unions.Find("0").localPosition, second = unions.Find("1").localPosition;
        Host.Frame();

        Click(baseWar.battlePlayBackButton);
        RunUntil(() => unions.Find("0") == null);
        Assert.Equal(first, unions.Find("1").localPosition);
        Assert.Equal(second, unions.Find("2").localPosition);
        RunUntil(() => Globe.UnionAccountPanel != null && Globe.UnionAccountPanel.activeSelf);
        // The account panel shows the defeat drop's 30 gold.
        Assert.Equal("30", Globe.UnionAccountPanel.GetComponent<UnionAccountView>().goldLabel.text);
    }

    [Fact]
    public void PresidentSetsAHostileUnion()
    {
        Reply("showAllUnion", J(OK + ",'union':[{'union_id':'5','union_name':'Owls'}]}"));
        Reply("setHostilityUnion", J(OK + "}"));
        MyUnionView view = Open();

        Click(view.againstButton);
        RunUntil(() => view.againstPanel.activeSelf);
        // The hostile-union list names each entry by union_id, so Owls is found under "5".
        Transform owls = view.againstGrid.transform.Find("5");
        Assert.Equal("Owls", owls.Find("Label").GetComponent<UILabel>().text);
        Click(owls.gameObject);
        // Picking Owls sends its id, writes its name into the label, closes the panel and shows
        // one tip.
        RunUntil(() => view.againstUnionLabel.text == "Owls");
        Assert.Equal("5", Sent("setHostilityUnion")["hostilityunion_id"]);
        Assert.False(view.againstPanel.activeSelf);
        Assert.Equal("设置成功", tips[0][0]);
    }

    [Fact]
    public void BattleRecordListsDefencesAndAttacks()
    {
        // unionbattle 1200 fills the tactical label. Each record becomes a grid item named by its
        // uid: 1 for the defence and 2 for the attack.
        Reply("getUnionBattleRecord", J(OK + ",'union':{'unionbattle':'1200','attackwin':'1','attacklost':'0','wingold':'50','defendwin':'0','defendlost':'1','lostgold':'30',"
            + "'defendrecord':[{'uid':'1','result':'0','defendunionname':'Bears','lostgold':'30'}],'attackrecord':[{'uid':'2','result':'1','defendunionname':'Owls','getgold':'50'}]}}"));
        MyUnionView view = Open();

        Click(view.recordButton);
        RunUntil(() => view.recordPanel.activeSelf);
        Assert.Equal("1200", view.recordTacticalLabel.text);
        InitUnionRecordItemView defence = Item<InitUnionRecordItemView>(view.recordGrid, "1");
        Assert.Equal("防守", defence.recoredType.text);
        Assert.Equal("30", defence.getGoldCount.text);
        InitUnionRecordItemView attack = Item<InitUnionRecordItemView>(view.recordGrid, "2");
        Assert.Equal("Owls", attack.unionName.text);
        // result '1' on the attack record shows as the coloured win text.
        Assert.Equal("[009400]胜利[-]", attack.result.text);
    }

    [Fact]
    public void HeartbeatShowsPendingApplications()
    {
        Reply("checkPost", J(OK + ",'union_apply':'1','email':'0','coupon':'0','diggings':'0','notice':null}"));
        MyUnionView view = Open();
        // The red point is hidden until a heartbeat reports a pending application.
        Assert.False(view.checkRedPoint.activeSelf);

        // The heartbeat is sent to gameCore, and its checkPost reply's union_apply '1' both shows
        // the red point and sets isHaveUnionCheck.
        Globe.gameCore.SendMessage("HeartbeatController");
        RunUntil(() => view.checkRedPoint.activeSelf);
        Assert.Equal(1, MainPlayer.mainPlayer.isHaveUnionCheck);
    }

    // The openUnion reply holds a finished union battle against Owls, lost at stage 2; its replay runs on the building screen.
    [Fact]
    public void UnionBattleReplaysToTheFirstLostStageAndItsRewardIsClaimedByMail()
    {
        BaseData.dict_UnionActivityTimeConfig[30] = new UnionActivityStartTimeConf { activityDescribe = "Fight" };
        // Drop 1002 carries 40 gold, 2 donation and 3 coupons. The account panel and the building
        // screen show these values after the replay.
        BaseData.dict_UnionDropConfig[1002] = new UnionDropConf { gold = 40, donate = 2, coupon = 3, dropList = new List<int> { 9 } };
        BaseData.dict_DropConfig[9] = new DropConfig();
        Reply("openEmail", J(OK + ",'email':[]}"));
        // The battle's char '42' lists one member, which shows as join count "1", and union 'Owls'
        // becomes the opponent's name.
        MyUnionView view = Open(Mine.Replace("'unionbattle':'0'", "'unionbattle':{'union':'Owls','act_id':'30','newsbattle':'10','char':'42'}"));
        UnionBuildView build = OpenBuildings(view);

        Click(build.battlePlayBackButton);
        // During the replay the close button is disabled at once, and the building buttons are
        // disabled soon after.
        Assert.False(build.closeButton.isEnabled);
        RunUntil(() => !build.allButtonList[0].isEnabled);
        RunUntil(() => Globe.UnionAccountPanel != null && Globe.UnionAccountPanel.activeSelf);
        UnionAccountView result = Globe.UnionAccountPanel.GetComponent<UnionAccountView>();
        Assert.Equal("40", result.goldLabel.text);
        Assert.Equal("2", result.donateLabel.text);
        Assert.Equal("Owls", build.unionNameLabel.text);
        Assert.Equal("3", build.rewardCouponLabel.text);
        Assert.Equal("1", build.joinCountLabel.text);
        // Once the account panel appears, the first building button and the close button are
        // enabled again.
        Assert.True(build.allButtonList[0].isEnabled && build.closeButton.isEnabled);

        Click(build.getRewardButton);
        // The reward button opens the mail for char 42. The wait ends when the loading panel is
        // hidden again.
        RunUntil(() => !Globe.LoadingPanel.activeSelf);
        Assert.Equal("42", Sent("openEmail")["char_id"]);
    }
}
