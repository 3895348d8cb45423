// The union screen (JOBS.md S, jobs 73-85): MyUnionView and the union panels against the GameServer stand-in.
using System.Collections.Generic;
using _BaseData;
using UnityEngine;
using Xunit;

public class UnionTests : GameTest
{
    const string OK = "{'result':'f899139df5e1059396431415e770c6dd'";
    const string Refused = "{'result':'38b3eff8baf56627478ec76a704e9b52'}";
    const string Member = "{'cha_id':'42','cha_name':'Hero','cha_job':'1','cha_sex':'0','cha_lv':'20','union_limit':'1','login_time':'2015-01-01 10:00:00',"
        + "'battle':'900','cha_battlecount':'900','current_uniondonate':'12','is_vip':'1'}";
    const string Bears = "{'union_id':'3','union_name':'Bears','union_cdr':'Hero','union_notice':'Hi','union_icon':'i1','union_current':'1',"
        + "'max_member':'20','union_lv':'2','union_build':'10','expedition':'0','point':'101','union':'0'}";
    const string Union = "{'union':" + Bears + ",'member':[" + Member + "]}";
    const string Mine = "{'result':'ec8956637a99787bd197eacd77acce5e','union':" + Union
        + ",'union_activity':null,'pointbattle':null,'unionbattle':'0','union_diggings':null,'activity_id':'0'}";
    readonly MainView main;
    readonly List<List<string>> tips;
    readonly MyUnionView view;

    public UnionTests()
    {
        main = CreateMainScreen();
        tips = TipsOf(main);
        MainPlayer.mainPlayer.unionId = 3;
        MainPlayer.mainPlayer.unionJob = 1;
        AddMember(42, "Hero", 1);
        AddMember(8, "Ann", 4);

        // The union panel as its prefab gives it: sub-panels hidden, a promote button named with its post, labelled items.
        GameObject panel = new GameObject("MyUnionPanel");
        panel.SetActive(false);
        view = panel.AddComponent<MyUnionView>();
        foreach (GameObject sub in new[] { view.managerPanel, view.checkPanel, view.donatePanel, view.researchPanel, view.skillUpPanel, view.salaryPanel, view.againstPanel, view.recordPanel })
            sub.SetActive(false);
        view.changeLimitButtons.Add(new GameObject("2").AddComponent<UIButton>());
        Label(view.activityItem.logButton.gameObject);
        Label(view.againstItem);
        Globe.MyUnionPanel = panel;
    }

    static string J(string json) { return json.Replace('\'', '"'); }

    static void Label(GameObject parent)
    {
        new GameObject("Label").AddComponent<UILabel>().transform.parent = parent.transform;
    }

    static void AddMember(int id, string name, int post)
    {
        MainPlayer.mainPlayer.myUnionMemberList[id] = new CharBaseData { charId = id, charName = name, charJob = 1, charLevel = 20, union_limit = post, vip_level = 1, login_time = "2015-01-01 10:00:00" };
    }

    static void Click(Component c) { Click(c.gameObject); }

    static void Click(GameObject go) { UIEventListener.Get(go).onClick(go); }

    // The screen as MainView leaves it open: MyUnionOpen shown, the buttons wired.
    void Open()
    {
        Globe.MyUnionPanel.SetActive(true);
        Globe.MyUnionPanel.SendMessage("MyUnionOpen");
        Host.Frame();
    }

    static T Item<T>(UIGrid grid, string name) where T : Component
    {
        return grid.transform.Find(name).GetComponent<T>();
    }

    [Fact]
    public void UnionButtonOpensMyUnionWithItsMembers()
    {
        MainPlayer.mainPlayer.myUnionMemberList.Clear();
        MainPlayer.mainPlayer.charLevle = 20;
        Reply("getUnionPointOwner", "{\"result\":\"0\"}");
        Reply("openUnion", J(Mine));

        main.UnionOpen(null);
        RunUntil(() => view.unionNameLabel.text == "Bears");

        Assert.True(Globe.MyUnionPanel.activeSelf);
        Assert.Equal("42", Sent("openUnion")["char_id"]);
        Assert.Equal("Lv.2", view.unionLvLabel.text);
        Assert.Equal("1/20", view.unionMemberLabel.text);
        Assert.Equal(1, MainPlayer.mainPlayer.unionJob);
        Assert.True(view.managerButtons.activeSelf);
        Assert.Equal("Hero", Item<InitMyUnionItemView>(view.memberGrid, "42").name.text);
    }

    [Fact]
    public void ApprovedApplicantJoinsTheMembers()
    {
        Reply("showApplyMember", J(OK + ",'union_post':[" + Member.Replace("'42'", "'9'").Replace("Hero", "Cid") + "]}"));
        Reply("refuseAndApplyUnion", J(OK + "}"));
        Open();

        Click(view.checkButton);
        RunUntil(() => view.checkPanel.activeSelf);
        Click(Item<InitMyUnionItemView>(view.checkGrid, "9").allowButton);
        RunUntil(() => view.memberGrid.transform.Find("9") != null && view.checkGrid.transform.childCount == 0);

        Assert.Equal("100", Sent("refuseAndApplyUnion")["stats"]);
        Assert.Equal("9", Sent("refuseAndApplyUnion")["checkchar_id"]);
        Assert.Equal("Cid", MainPlayer.mainPlayer.myUnionMemberList[9].charName);
    }

    [Fact]
    public void PresidentPromotesAndRemovesMembers()
    {
        AddMember(9, "Cid", 4);
        Reply("promoteUnionChar", J(OK + "}"));
        Reply("delUnionMember", J(OK + "}"));
        Open();

        Click(view.memberGrid.transform.Find("8").gameObject);
        Assert.True(view.managerPanel.activeSelf);
        Click(view.changeLimitButtons[0]);
        RunUntil(() => !view.managerPanel.activeSelf);
        Assert.Equal("2", Sent("promoteUnionChar")["mark"]);
        Assert.Equal("8", Sent("promoteUnionChar")["char_ed"]);
        RunUntil(() => Item<InitMyUnionItemView>(view.memberGrid, "8").unionJob.text.StartsWith("职位 : 元老"));

        Click(view.memberGrid.transform.Find("9").gameObject);
        Click(view.deleteMemberButton);
        RunUntil(() => view.memberGrid.transform.Find("9") == null && !view.managerPanel.activeSelf);
        Assert.Equal("9", Sent("delUnionMember")["delchar_id"]);
        Assert.False(MainPlayer.mainPlayer.myUnionMemberList.ContainsKey(9));
    }

    [Fact]
    public void NameAndNoticeChange()
    {
        Reply("updateUnionNameNoticeIcon", J(OK + "}"));
        Open();

        view.nameInput.value = "Tigers";
        Click(view.nameOkButton);
        RunUntil(() => view.unionNameLabel.text == "Tigers");
        Assert.Equal("Tigers", Sent("updateUnionNameNoticeIcon")["union_name"]);

        view.noticeInput.value = "Meet at noon";
        Click(view.noticeOkButton);
        RunUntil(() => view.unionNoticeLabel.text == "Meet at noon");
        Assert.Equal("Meet at noon", Sent("updateUnionNameNoticeIcon")["union_notice"]);
    }

    [Fact]
    public void MemberQuitsTheUnion()
    {
        MainPlayer.mainPlayer.unionJob = 4;
        Reply("outUnion", J(OK + "}"));
        Open();

        Click(view.quitButton);
        RunUntil(() => !Globe.MyUnionPanel.activeSelf);
        Assert.Equal("42", Sent("outUnion")["delchar_id"]);
        Assert.Equal(0, MainPlayer.mainPlayer.unionId);
    }

    [Fact]
    public void PresidentDissolvesTheUnionAfterConfirming()
    {
        Reply("dissolveUnion", J(OK + "}"));
        Open();

        Click(view.dissolveButton);
        Assert.Equal("是否确定解散公会！", Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text);
        main.SendMessage("TipsOKButtonClick", (object)null);
        RunUntil(() => !Globe.MyUnionPanel.activeSelf);
        Assert.Equal("3", Sent("dissolveUnion")["union_id"]);
        Assert.Equal(0, MainPlayer.mainPlayer.unionId);
        Assert.Equal("解散公会成功", tips[0][0]);
    }

    [Fact]
    public void UnionShopSellsForDonation()
    {
        BaseData.dict_ItemData[201001] = new ItemDataConfig { itemID = 201001, itemType = 2001, itemIcon = "stone", itemQuality = 2, itemName = "Stone" };
        MainPlayer.mainPlayer.unionShopItemInfo[1] = new ShopConf { good_id = 1, item_id = 201001, number = 1, price = 10, price_type = 1003 };
        MainPlayer.mainPlayer.unionShopIsBuy = "999999";
        MainPlayer.mainPlayer.charUnionDonate = 30;
        Reply("openAllShop", J(OK + ",'union_shop':{'upd_time':'2015-01-01 10:00:00'}}"));
        Reply("buyGoods", J(OK + ",'isbuy':'199999','char':{'union_donate':'20'}}"));
        GameObject shopPanel = new GameObject("UnionShopPanel");
        shopPanel.SetActive(false);
        shopPanel.AddComponent<UIPanel>();
        ShopView shop = shopPanel.AddComponent<ShopView>();
        shop.buyPanel.AddComponent<UIPanel>();
        for (int i = 0; i < 6; i++)
        {
            shop.shopItemPrice.Add(new GameObject().AddComponent<UILabel>());
            shop.shopItemCount.Add(new GameObject().AddComponent<UILabel>());
            shop.shopItemName.Add(new GameObject().AddComponent<UILabel>());
            shop.shopItemQuailty.Add(new GameObject().AddComponent<UISprite>());
            shop.shopItemIcon.Add(new GameObject().AddComponent<UISprite>());
            shop.shopItemPriceType.Add(new GameObject().AddComponent<UISprite>());
            shop.shopItemInvaild.Add(new GameObject());
            shop.shopItemType.Add(new GameObject());
            shop.shopItemObject.Add(new GameObject());
        }
        Globe.UnionShopPanel = shopPanel;
        Open();

        Click(view.shopButton);
        RunUntil(() => shop.shopNameLabel.text == "公会商店");
        Assert.Equal("1001", Sent("openAllShop")["mark"]);
        Assert.Equal("stone", shop.shopItemIcon[0].spriteName);
        Host.Frame();
        Click(shop.shopItemObject[0]);
        Click(shop.buyPanelButButton);
        RunUntil(() => !shop.buyPanel.activeSelf);
        Assert.Equal("1", Sent("buyGoods")["item_id"]);
        Assert.Equal("20", shop.ContributeLabel.text);
        Assert.True(shop.shopItemInvaild[0].activeSelf);
    }

    [Fact]
    public void GoldPoolShowsAndPaysMyShare()
    {
        Reply("openUnionBuild", J(OK + ",'resource':{'last_buildgold':'1','last_uniongold':'2','lose_gold':'0','gold':'300','last_pointgold':'4','current_gold':'1000'}}"));
        Reply("getMyGoldCoupon", J(OK + ",'char':{'cha_gold':'5300'}}"));
        Open();

        Click(view.getGoldButton);
        RunUntil(() => view.salaryPanel.activeSelf);
        Assert.Equal("341007", Sent("openUnionBuild")["type_id"]);
        Assert.Equal("1000", view.salaryUnionGoldLabel.text);
        Assert.Equal("300", view.salaryMyGoldLabel.text);

        Click(view.salaryGetButton);
        RunUntil(() => view.salaryMyGoldLabel.text == "0");
        Assert.Equal("700", view.salaryUnionGoldLabel.text);
        Assert.False(view.salaryGetButton.isEnabled);
        Assert.Equal(5300, MainPlayer.mainPlayer.charGoldCoinCount);
    }

    [Fact]
    public void DonationRaisesTheUnionAndARefusedEncouragementIsReported()
    {
        MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id = 341001;
        Reply("getUnionData", J(OK + ",'union':" + Union + "}"));
        Reply("donateMaterial", J(OK + ",'union':{'union_lv':'3','max_member':'25','union_build':'40'},'char':{'union_donate':'15','cha_gold':'100'},'member':["
            + Member.Replace("'12'", "'15'") + "]}"));
        Reply("cdrEncourage", J(Refused));
        Open();

        Click(view.donateButton);
        RunUntil(() => view.donatePanel.activeSelf);
        Assert.Equal("12", Item<InitDonateRankView>(view.donateGrid, "1").rankDonate.text);

        Click(view.donateGoldButton);
        RunUntil(() => view.donateLvLabel.text == "Lv.3");
        Assert.Equal("1", Sent("donateMaterial")["position"]);
        Assert.Equal("341001", Sent("donateMaterial")["type_id"]);
        Assert.False(view.donateGoldButton.isEnabled);
        Assert.Equal(100, MainPlayer.mainPlayer.charGoldCoinCount);
        RunUntil(() => Item<InitDonateRankView>(view.donateGrid, "1").rankDonate.text == "15");

        Click(view.buildEncourageToggle);
        RunUntil(() => tips.Count == 1);
        Assert.Equal("不是会长，更改失败", tips[0][0]);
    }

    [Fact]
    public void ResearchCenterUpgradesASkillByDonation()
    {
        BaseData.dict_UnionSkillConfig[110001] = new UnionBuildingConf { buildType_id = 110001, buildName = "Blade", buildIcon = "blade", buildDescribe = "" };
        BaseData.dict_UnionBuildLvConfig[1100012] = new UnionBuildingLvConf { buildType_id = 110001, buildLv = 2, buildNeedExp = 100, physicalAttack = 5 };
        foreach (string magic in new[] { "T220031", "T220032", "T220033", "T220034", "T220035" }) Globe.allSceneMagicObject[magic] = new GameObject(magic);
        Globe.UnionBuildPanel = new GameObject("UnionBuildPanel").AddComponent<UnionBuildView>().gameObject;
        Reply("oepnSkillArms", J(OK + ",'armsskill':[{'skill_id':'110001','skill_lv':'2'}]}"));
        Reply("upSkillArms", J(OK + ",'skillarms':{'current_lv':'2','current_exp':'30','is_add':'1'},'donatemark':'0'}"));
        Reply("updateSkill", J(OK + ",'char':{'union_donate':'8'},'union_skill':['3'],'pet':[]}"));
        Open();

        Click(view.researchButton);
        RunUntil(() => view.researchPanel.activeSelf);
        InitUnionSkillPetView skill = Item<InitUnionSkillPetView>(view.researchGrid, "110001");
        Assert.Equal("100", skill.needExp.text);
        Click(skill.levelUpButton);
        RunUntil(() => view.skillUpPanel.activeSelf);
        Assert.Equal("110001", Sent("upSkillArms")["upgrade"]);
        Assert.Equal("30", view.skillExpLabel.text);
        Assert.True(view.skillEncourageToggle.value);

        Click(view.skillDonateCouponButton);
        RunUntil(() => view.skillLvLabel.text == "Lv.3");
        Assert.Equal("2", Sent("updateSkill")["position"]);
        Assert.Equal(8, MainPlayer.mainPlayer.charUnionDonate);
    }

    [Fact]
    public void BaseWarAndExpeditionOpenTheirPanels()
    {
        Fort();
        BaseData.dict_UnionActivityTimeConfig[20] = new UnionActivityStartTimeConf { activityId = 20, activityType = 2000, activityName = "Base war" };
        BaseData.dict_UnionActivityTimeConfig[21] = new UnionActivityStartTimeConf { activityId = 21, activityType = 1000, activityName = "Expedition" };
        MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId = 101;
        MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId = 301;
        MainPlayer.mainPlayer.isUnionActivityStart = true;
        MainPlayer.mainPlayer.unionActivityCurrentId = 20;
        Reply("getUnionPointApplyChar", J(OK + ",'char':'0','union_point':[]}"));
        Reply("getUnionExpeditionApplyChar", J(OK + ",'char':'8'}"));
        Globe.BaseWarBattlePanel = BattlePanel("BaseWarBattlePanel");
        Globe.ExpeditionPanel = BattlePanel("ExpeditionPanel");
        Open();

        Assert.True(view.activityItem.gameObject.activeSelf);
        Click(view.activityItem.logButton);
        RunUntil(() => Globe.BaseWarBattlePanel.activeSelf);
        BaseWarBattleView baseWar = Globe.BaseWarBattlePanel.GetComponent<BaseWarBattleView>();
        Assert.Equal("Fort", baseWar.baseNameLabel.text);
        Assert.Equal("noJoin", baseWar.joinButton.name);
        Assert.Equal("3", Sent("getUnionPointApplyChar")["union_id"]);

        MainPlayer.mainPlayer.unionActivityCurrentId = 21;
        Click(view.activityItem.logButton);
        RunUntil(() => Globe.ExpeditionPanel.activeSelf);
        Assert.Equal(new List<int> { 8 }, MainPlayer.mainPlayer.joinActivityUnionCharId);
        RunUntil(() => Globe.ExpeditionPanel.GetComponent<BaseWarBattleView>().joinButton.name == "noJoin");
    }

    // Base 101 held by boss 301, whose win drops 100 gold and 5 donation.
    static void Fort()
    {
        BaseData.dict_UnionBaseWarConfig[101] = new UnionBaseWarConf { uid = 101, baseWarName = "Fort", baseWarDescribe = "", monsterId = 301 };
        BaseData.dict_MonsterInfoConfig[301] = new PetCard { name = "Ogre", quality = 1, property = 1, petModel = "ogre", grade = 1, levle = 10 };
        BaseData.dict_UnionStrongPointMonsterConfig[301] = new UnionActivityMonsterConf { monsterId = 301, win_drop = 1 };
        BaseData.dict_UnionDropConfig[1] = new UnionDropConf { gold = 100, donate = 5, dropList = new List<int> { 9 } };
        BaseData.dict_DropConfig[9] = new DropConfig();
    }

    // The building screen, hidden, with its building effects and labelled buttons.
    static UnionBuildView BuildPanel()
    {
        foreach (string magic in new[] { "T220031", "T220032", "T220033", "T220034", "T220035" }) Globe.allSceneMagicObject[magic] = new GameObject(magic);
        GameObject buildPanel = new GameObject("UnionBuildPanel");
        buildPanel.SetActive(false);
        UnionBuildView build = buildPanel.AddComponent<UnionBuildView>();
        Label(build.joinButton.gameObject);
        Label(build.enterButton.gameObject);
        Globe.UnionBuildPanel = buildPanel;
        return build;
    }

    static GameObject BattlePanel(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        BaseWarBattleView view = panel.AddComponent<BaseWarBattleView>();
        Label(view.joinButton.gameObject);
        view.charItemInstance.AddComponent<InitHeadImageView>();
        return panel;
    }

    [Fact]
    public void UnionBattleOpensAndIsJoinedAndLeft()
    {
        BaseData.dict_UnionActivityTimeConfig[30] = new UnionActivityStartTimeConf { activityId = 30, activityType = 3000, activityName = "Union battle", activityDescribe = "Fight" };
        BaseData.dict_UnionDropConfig[1001] = new UnionDropConf { gold = 100, donate = 5, dropList = new List<int> { 9 } };
        BaseData.dict_DropConfig[9] = new DropConfig();
        MainPlayer.mainPlayer.isUnionActivityStart = true;
        MainPlayer.mainPlayer.unionActivityCurrentId = 30;
        MainPlayer.mainPlayer.againstUnionName = "Owls";
        UnionBuildView build = BuildPanel();
        Reply("getUnionExpeditionApplyChar", J(OK + ",'char':'8'}"));
        Reply("applyEepeditionPoint", J(OK + "}"));
        Reply("getExpedition", J(OK + "}"));
        Reply("cancelAddUnionExpeditionPoint", J(OK + "}"));
        Open();

        Click(view.activityItem.logButton);
        RunUntil(() => build.unionNameLabel.text == "Owls");
        Assert.Equal("1", build.joinCountLabel.text);
        Assert.Equal("Fight", build.activityDescribeLabel.text);
        Host.Frame();

        Click(build.joinButton);
        RunUntil(() => build.joinCountLabel.text == "2");
        Assert.Equal("haveJoin", build.joinButton.name);
        Assert.Equal("42", Sent("applyEepeditionPoint")["char_id"]);
        Click(build.joinButton);
        RunUntil(() => build.joinCountLabel.text == "1");
        Assert.Equal("noJoin", build.joinButton.name);
        Assert.Equal("3", Sent("cancelAddUnionExpeditionPoint")["union_id"]);
    }

    [Fact]
    public void PresidentSetsAHostileUnion()
    {
        Reply("showAllUnion", J(OK + ",'union':[{'union_id':'5','union_name':'Owls'}]}"));
        Reply("setHostilityUnion", J(OK + "}"));
        Open();

        Click(view.againstButton);
        RunUntil(() => view.againstPanel.activeSelf);
        Transform owls = view.againstGrid.transform.Find("5");
        Assert.Equal("Owls", owls.Find("Label").GetComponent<UILabel>().text);
        Click(owls.gameObject);
        RunUntil(() => view.againstUnionLabel.text == "Owls");
        Assert.Equal("5", Sent("setHostilityUnion")["hostilityunion_id"]);
        Assert.False(view.againstPanel.activeSelf);
        Assert.Equal("设置成功", tips[0][0]);
    }

    [Fact]
    public void BattleRecordListsDefencesAndAttacks()
    {
        Reply("getUnionBattleRecord", J(OK + ",'union':{'unionbattle':'1200','attackwin':'1','attacklost':'0','wingold':'50','defendwin':'0','defendlost':'1','lostgold':'30',"
            + "'defendrecord':[{'uid':'1','result':'0','defendunionname':'Bears','lostgold':'30'}],'attackrecord':[{'uid':'2','result':'1','defendunionname':'Owls','getgold':'50'}]}}"));
        Open();

        Click(view.recordButton);
        RunUntil(() => view.recordPanel.activeSelf);
        Assert.Equal("1200", view.recordTacticalLabel.text);
        InitUnionRecordItemView defence = Item<InitUnionRecordItemView>(view.recordGrid, "1");
        Assert.Equal("防守", defence.recoredType.text);
        Assert.Equal("30", defence.getGoldCount.text);
        InitUnionRecordItemView attack = Item<InitUnionRecordItemView>(view.recordGrid, "2");
        Assert.Equal("Owls", attack.unionName.text);
        Assert.Equal("[009400]胜利[-]", attack.result.text);
    }

    [Fact]
    public void HeartbeatShowsPendingApplications()
    {
        Reply("checkPost", J(OK + ",'union_apply':'1','email':'0','coupon':'0','diggings':'0','notice':null}"));
        Open();
        view.checkRedPoint.SetActive(false);

        Globe.gameCore.SendMessage("HeartbeatController");
        RunUntil(() => view.checkRedPoint.activeSelf);
        Assert.Equal(1, MainPlayer.mainPlayer.isHaveUnionCheck);
    }

    // ---- without a union: the join screen ----

    // A player without a union opens the union screen: the join panel as its prefab gives it lists Bears (Lv 2) and Owls (Lv 1).
    JoinUnionView OpenJoin()
    {
        MainPlayer.mainPlayer.unionId = 0;
        MainPlayer.mainPlayer.charLevle = 20;
        Reply("getUnionPointOwner", "{\"result\":\"0\"}");
        Reply("openUnion", J(OK + ",'char':{'apply_stats':'0'},'union':[" + Bears + "," + Bears.Replace("'3'", "'5'").Replace("'2'", "'1'").Replace("Bears", "Owls") + "]}"));
        GameObject panel = new GameObject("JoinUnionPanel");
        panel.SetActive(false);
        JoinUnionView join = panel.AddComponent<JoinUnionView>();
        foreach (GameObject item in new[] { join.instanceObj, join.findUnionItem })
            Label(item.AddComponent<InitUnionItemView>().joinUnionButton.gameObject);
        join.unionIconItemObj.AddComponent<InitUnionIconItemView>();
        join.findUnionItem.SetActive(false);
        Globe.JoinUnionPanel = panel;

        main.UnionOpen(null);
        RunUntil(() => join.unionItemPanel.childCount == 2);
        Host.Frame();
        return join;
    }

    static UIButton JoinButton(JoinUnionView join, string item)
    {
        return join.unionItemPanel.Find(item).GetComponent<InitUnionItemView>().joinUnionButton;
    }

    static string Text(Component c) { return c.transform.Find("Label").GetComponent<UILabel>().text; }

    [Fact]
    public void UnionIsCreatedWithTheChosenIconAndOpens()
    {
        BaseData.dict_UnionIconConf.AddRange(new[] { "i1", "i2" });
        MainPlayer.mainPlayer.charGoldCoinCount = 150000;
        JoinUnionView join = OpenJoin();
        Reply("createUnion", J(OK + "}"));
        Reply("openUnion", J(Mine));

        Click(join.creatUnionButton);
        Assert.True(join.creatUnionOkButton.isEnabled);
        Click(join.changeUnionIconButton);
        Click(join.unionIconGrid.transform.Find("i2").gameObject);
        Assert.Equal("i2", join.creatUnionIcon.spriteName);
        join.creatUnionName.value = "Foxes";
        Click(join.creatUnionOkButton);
        RunUntil(() => view.unionNameLabel.text == "Bears");
        Assert.Equal("Foxes", Sent("createUnion")["union_name"]);
        Assert.Equal("i2", Sent("createUnion")["union_icon"]);
        Assert.Equal(50000, MainPlayer.mainPlayer.charGoldCoinCount);
        Assert.Null(Globe.JoinUnionPanel);
        Assert.Equal(3, MainPlayer.mainPlayer.unionId);
    }

    [Theory]
    [InlineData("Ab", 0, "格式错误，昵称需由3-6个汉字、英文字母或者数字组成")]
    [InlineData("Damn1", 0, "昵称非法，请重新输入")]
    [InlineData("Foxes", 5, "您正在申请加入公会，请先撤销")]
    [InlineData("Foxes", 0, "金币不足")]
    public void CreateIsRefusedForTheNameAPendingApplicationOrTooLittleGold(string name, int appliedTo, string tip)
    {
        BaseData.dict_badword.Add("Damn");
        MainPlayer.mainPlayer.charGoldCoinCount = 20000;
        JoinUnionView join = OpenJoin();
        MainPlayer.mainPlayer.applyUnionStat = appliedTo;
        Reply("createUnion", J("{'result':'ec8956637a99787bd197eacd77acce5e'}"));

        Click(join.creatUnionButton);
        join.creatUnionName.value = name;
        Click(join.creatUnionOkButton);
        RunUntil(() => tips.Count == 1);
        Assert.Equal(tip, tips[0][0]);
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
        Assert.Equal("3", Sent("searchUnion")["params"]);
        InitUnionItemView found = join.findUnionItem.GetComponent<InitUnionItemView>();
        Assert.Equal("[ffba36]Bears[-]", found.unionNameLabel.text);
        Assert.Equal("(Lv2  1/20)", found.unionLvLabel.text);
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
        RunUntil(() => MainPlayer.mainPlayer.applyUnionStat == 5);
        Assert.Equal("5", Sent("applyUnion")["union_id"]);
        Assert.Equal("撤销申请", Text(owls));
        Assert.False(bears.isEnabled);

        Click(owls);
        RunUntil(() => bears.isEnabled);
        Assert.Equal("5", Sent("revocationUnionApply")["union_id"]);
        Assert.Equal(0, MainPlayer.mainPlayer.applyUnionStat);
        Assert.Equal("申请加入", Text(owls));
    }

    // ---- buildings, activities, replay ----

    [Fact]
    public void BuildingShowsItsDefenceIsDefendedAndEntered()
    {
        BaseData.dict_UnionBuildConfig[341007] = new UnionBuildingConf { buildName = "Gold pool", buildIcon = "pool", buildDescribe = "" };
        BaseData.dict_UnionBuildLvConfig[3410072] = new UnionBuildingLvConf { tactical = 500, outPutGold = 60 };
        MainPlayer.mainPlayer.myUnionData.union_Lv = 2;
        Reply("openUnionBuild", J(OK + ",'union_build':{'current_lv':'2','current_exp':'0','last_gold':'0','last_coupon':'0','is_add':'0','defendcharbattle':'120'},"
            + "'donatemark':'0','is_defend':'0','resource':{'last_buildgold':'1','last_uniongold':'2','lose_gold':'0','gold':'300','last_pointgold':'4','current_gold':'1000'}}"));
        Reply("defendBuild", J(OK + ",'defendcharbattle':'1020'}"));
        Open();
        UnionBuildView build = BuildPanel();
        build.buildPanel.SetActive(false);
        build.GoldPoolButton.name = "341007";
        build.gameObject.SetActive(true);
        Host.Frame();

        Click(build.GoldPoolButton);
        RunUntil(() => build.buildPanel.activeSelf);
        Assert.Equal("341007", Sent("openUnionBuild")["type_id"]);
        Assert.Equal("Gold pool", build.buildNameLabel.text);
        Assert.Equal("60", build.getGoldLabel.text);
        Assert.Equal("守卫战力 : +500(+120)", build.tacticalLabel.text);
        Assert.Equal("每日工资", Text(build.enterButton));

        Click(build.defendButton);
        RunUntil(() => !build.defendButton.isEnabled);
        Assert.Equal("3", Sent("defendBuild")["union_id"]);
        Assert.Equal("守卫战力 : +500(+1020)", build.tacticalLabel.text);
        Assert.Equal(1, MainPlayer.mainPlayer.isCurrentDefender);

        Click(build.enterButton);
        RunUntil(() => view.salaryPanel.activeSelf);
        Assert.Equal("300", view.salaryMyGoldLabel.text);
    }

    // The boss panel's cards come from a prefab not written here: a card is picked by its handler, as its click calls it.
    [Fact]
    public void PresidentChoosesTheExpeditionBossAndTheBaseToAttack()
    {
        Fort();
        BaseData.dict_UnionExpeditionMonsterConfig[301] = BaseData.dict_UnionStrongPointMonsterConfig[301];
        Reply("updateExpeditionPointUnion", J(OK + "}"));
        ExpeditionSelectBossView boss = new GameObject("ExpeditionSelectBossPanel").AddComponent<ExpeditionSelectBossView>();
        GameObject basePanel = new GameObject("BaseWarSelectPanel");
        basePanel.SetActive(false);
        BaseWarSelectBaseView bases = basePanel.AddComponent<BaseWarSelectBaseView>();
        bases.baseWarButton = new List<UIButton> { new GameObject("101").AddComponent<UIButton>() };
        bases.baseWarNameLabel = new List<UILabel> { new GameObject("Label").AddComponent<UILabel>() };
        bases.baseWarNameLabel[0].transform.parent = new GameObject("101").transform;
        bases.selectBaseWarPanel.SetActive(false);
        basePanel.SetActive(true);
        Globe.BaseWarSelectPanel = basePanel;
        Open();

        boss.SendMessage("SelectMonster", new GameObject("301"));
        Assert.Equal("Ogre", boss.monsterNameLabel.text);
        Assert.Equal("100", boss.getGoldLabel.text);
        Click(boss.challengeButton);
        RunUntil(() => MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId == 301);
        Assert.Equal("301", Sent("updateExpeditionPointUnion")["expedition"]);
        Assert.Equal("设置成功", tips[0][0]);

        Click(bases.baseWarButton[0]);
        Assert.True(bases.selectBaseWarPanel.activeSelf);
        Assert.Equal("Fort", bases.selectBaseWarNameLabel.text);
        Assert.Equal("未被占领", bases.selectBaseWarUnionNameLabel.text);
        Click(bases.selectBaseWarSelectButton);
        RunUntil(() => !bases.selectBaseWarPanel.activeSelf);
        Assert.Equal("101", Sent("updateExpeditionPointUnion")["point"]);
        Assert.Equal(101, MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId);
    }

    // The check runs in the first 50 minutes of an hour that has an activity; the last 10 start nothing.
    [Fact]
    public void MinuteTickStartsTheActivityOfTheHour()
    {
        BaseData.dict_UnionActivityTimeConfig[System.DateTime.Now.Hour] = new UnionActivityStartTimeConf { activityType = 1000 };
        MainPlayer.mainPlayer.sparCanAppear = "1";
        MainPlayer.mainPlayer.functionLastRefreshTime = System.DateTime.Now;
        bool started = false;
        PublicStaticFunction._unionActivityStart += () => started = true;
        Reply("validateActivityTime", J(OK + ",'uid':'21'}"));
        Open();

        bool open = System.DateTime.Now.Minute < 50;
        main.SendMessage("OneMinuteTick");
        Assert.Equal(open, Host.RunUntil(() => started, 200));
        Assert.Equal(open, MainPlayer.mainPlayer.isUnionActivityStart);
        if (open) Assert.Equal(21, MainPlayer.mainPlayer.unionActivityCurrentId);
    }

    [Fact]
    public void UnionBattleReplaysToTheFirstLostStageAndItsRewardIsClaimedByMail()
    {
        BaseData.dict_UnionActivityTimeConfig[30] = new UnionActivityStartTimeConf { activityDescribe = "Fight" };
        BaseData.dict_UnionDropConfig[1002] = new UnionDropConf { gold = 40, donate = 2, coupon = 3, dropList = new List<int> { 9 } };
        BaseData.dict_DropConfig[9] = new DropConfig();
        MainPlayer.mainPlayer.unionBattleResultList.AddRange(new[] { "1", "0" });
        MainPlayer.mainPlayer.unionBattleResultId = 30;
        MainPlayer.mainPlayer.unionBattleResultUnionName = "Owls";
        foreach (string magic in new[] { "T230093", "T230094", "T230095", "T230096", "T230108" }) Globe.allMagicObject[magic] = new GameObject(magic);
        UnionBuildView build = BuildPanel();
        Transform path = new GameObject("Path").transform;
        build.wayPoints = new Transform[9];
        for (int i = 0; i < 9; i++) (build.wayPoints[i] = new GameObject("P" + i).transform).parent = path;
        for (int i = 0; i < 8; i++) build.allButtonList.Add(new GameObject("B" + i).AddComponent<UIButton>());
        GameObject account = new GameObject("UnionAccountPanel");
        account.SetActive(false);
        UnionAccountView result = account.AddComponent<UnionAccountView>();
        Globe.UnionAccountPanel = account;
        Globe.EmailPanel = new GameObject("EmailPanel");
        Globe.EmailPanel.SetActive(false);
        Reply("openEmail", J(OK + ",'email':[]}"));
        build.gameObject.SetActive(true);
        Host.Frame();

        Click(build.battlePlayBackButton);
        Assert.False(build.closeButton.isEnabled);
        RunUntil(() => !build.allButtonList[0].isEnabled);
        RunUntil(() => account.activeSelf);
        Assert.Equal("40", result.goldLabel.text);
        Assert.Equal("2", result.donateLabel.text);
        Assert.Equal("Owls", build.unionNameLabel.text);
        Assert.Equal("3", build.rewardCouponLabel.text);
        Assert.True(build.allButtonList[0].isEnabled && build.closeButton.isEnabled);

        Click(build.getRewardButton);
        RunUntil(() => Globe.EmailPanel.activeSelf);
        Assert.Equal("42", Sent("openEmail")["char_id"]);
    }
}
