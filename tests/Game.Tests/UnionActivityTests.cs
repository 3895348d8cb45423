// The union screen's activity item, expedition panel, activity result and replay, research and donation,
// from the main screen's union button through the game's prefabs.
using System.Collections.Generic;
using System.Reflection;
using _BaseData;
using UnityEngine;
using Xunit;

/// <summary>
/// Opens the union screen from the main screen with a queued openUnion reply and follows the
/// activity item, expedition panel, union battle result and replay, skill research and gold
/// donation. The constructor sets up a level-20 player with Owls as the opposing union and activity
/// configs 21 and 30, which the replies refer to by id. Replies are built from Union and Mine by
/// string replacement, so each test changes only the field it needs. Each flow clicks through
/// UIEventListener handlers and then waits with RunUntil for a label or panel that the reply
/// changes.
/// </summary>
public class UnionActivityTests : GameTest
{
    /// <summary>
    /// The opening of a reply with its result field; tests append their own fields and the closing
    /// brace.
    /// </summary>
    const string OK = "{'result':'f899139df5e1059396431415e770c6dd'";
    /// <summary>
    /// The player's own member entry, id 42. Union adds copies renamed to ids 8 and 9, Ann and Cid,
    /// for three members.
    /// </summary>
    const string Member = "{'cha_id':'42','cha_name':'Hero','cha_job':'1','cha_sex':'0','cha_lv':'20','union_limit':'1','login_time':'2015-01-01 10:00:00',"
        + "'battle':'900','cha_battlecount':'900','current_uniondonate':'12','is_vip':'1'}";
    static readonly string Union = "{'union':{'union_id':'3','union_name':'Bears','union_cdr':'Hero','union_notice':'Hi','union_icon':'i1','union_current':'3',"
        + "'max_member':'20','union_lv':'2','union_build':'10','expedition':'301','point':'0','union':'0'},'member':[" + Member + ","
        + Member.Replace("'42'", "'8'").Replace("Hero", "Ann") + "," + Member.Replace("'42'", "'9'").Replace("Hero", "Cid") + "]}";
    // My union's openUnion reply: no activity running and no result unless given.
    static readonly string Mine = "{'result':'ec8956637a99787bd197eacd77acce5e','union':" + Union
        + ",'union_activity':null,'pointbattle':null,'unionbattle':'0','union_diggings':null,'activity_id':'0'}";
    readonly MainView main;

    public UnionActivityTests()
    {
        main = CreateMainScreen();
        MainPlayer.mainPlayer.charLevle = 20;
        MainPlayer.mainPlayer.againstUnionName = "Owls";
        // Activity 21 leads to the expedition and 30 to the union battle, whose name and the
        // opposing union Owls appear on the activity item.
        BaseData.dict_UnionActivityTimeConfig[21] = new UnionActivityStartTimeConf { activityId = 21, activityType = 1000, activityName = "Expedition" };
        BaseData.dict_UnionActivityTimeConfig[30] = new UnionActivityStartTimeConf { activityId = 30, activityType = 3000, activityName = "Union battle", activityDescribe = "Fight" };
    }

    /// <summary>
    /// Only turns single quotes into double quotes; the result field comes from OK or Mine.
    /// </summary>
    static string J(string json) { return json.Replace('\'', '"'); }

    static void Click(Component c) { UIEventListener.Get(c.gameObject).onClick(c.gameObject); }

    // The main screen's union button, answered with this openUnion reply: the union screen opened and started.
    MyUnionView OpenUnion(string reply)
    {
        // Queued as well, so opening the union screen also finds a reply for getUnionPointOwner.
        Reply("getUnionPointOwner", "{\"result\":\"0\"}");
        Reply("openUnion", J(reply));
        Click(main.unionTriggerButton);
        // The union name Bears from the reply shows that openUnion has been handled.
        RunUntil(() => Globe.MyUnionPanel != null && Globe.MyUnionPanel.GetComponent<MyUnionView>().unionNameLabel.text == "Bears");
        Host.Frame();
        return Globe.MyUnionPanel.GetComponent<MyUnionView>();
    }

    [Fact]
    public void ActivityItemShowsWhenAnActivityStartsAndHidesWhenItCloses()
    {
        MyUnionView view = OpenUnion(Mine);
        Assert.False(view.activityItem.gameObject.activeSelf);

        Reply("validateActivityTime", J(OK + ",'uid':'30'}"));
        // uid 30 in the validation reply selects the union battle config for the activity item.
        Globe.gameCore.SendMessage("UnionActivityStartController");
        RunUntil(() => view.activityItem.gameObject.activeSelf);
        Assert.Equal("[74fd05]Union battle : Owls[-]", view.activityItem.logName.text);

        // From minute 50 of the activity's hour MainView.OneMinuteTick ends the activity and raises its close event.
        MainPlayer.mainPlayer.isUnionActivityStart = false;
        ((MainView.CloseUnionActivity)typeof(MainView).GetField("_closeUnionActivity", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))();
        Assert.False(view.activityItem.gameObject.activeSelf);
    }

    [Fact]
    public void ExpeditionPanelListsTheBossAndItsMembersAndIsJoinedAndLeft()
    {
        // Boss 301 is the monster named by the union's expedition field.
        BaseData.dict_MonsterInfoConfig[301] = new PetCard { name = "Ogre", quality = 1, property = 1, petModel = "ogre", grade = 1, levle = 10 };
        // char 8,9 lists the members who have already applied, shown as rows named by their ids.
        Reply("getUnionExpeditionApplyChar", J(OK + ",'char':'8,9'}"));
        Reply("applyEepeditionPoint", J(OK + "}"));
        Reply("getExpedition", J(OK + "}"));
        Reply("cancelAddUnionExpeditionPoint", J(OK + "}"));
        MyUnionView view = OpenUnion(Mine.Replace("'activity_id':'0'", "'activity_id':'21'"));

        Click(view.activityItem.logButton);
        RunUntil(() => Globe.ExpeditionPanel != null && Globe.ExpeditionPanel.GetComponent<ExpeditionView>().charItemPanelGrid.transform.childCount == 2);
        ExpeditionView expedition = Globe.ExpeditionPanel.GetComponent<ExpeditionView>();
        Assert.Equal("Ogre", expedition.monsterNameLabel.text);
        Transform members = expedition.charItemPanelGrid.transform;
        Assert.Equal("Ann", members.Find("8").GetComponent<InitHeadImageView>().charName.text);
        Assert.Equal("Cid", members.Find("9").GetComponent<InitHeadImageView>().charName.text);
        // The join button's object name records the state: noJoin before joining and haveJoin
        // after.
        Assert.Equal("noJoin", expedition.joinButton.name);
        Host.Frame();

        Click(expedition.joinButton);
        RunUntil(() => expedition.joinButton.name == "haveJoin");
        Assert.Equal("42", Sent("applyEepeditionPoint")["char_id"]);
        Assert.NotNull(members.Find("42"));
        Click(expedition.joinButton);
        // Cancelling removes the player's own row 42, leaving the two other members.
        RunUntil(() => expedition.joinButton.name == "noJoin" && members.Find("42") == null);
        Assert.Equal("3", Sent("cancelAddUnionExpeditionPoint")["union_id"]);
        Assert.Equal(2, members.childCount);
    }

    [Fact]
    public void FinishedUnionBattleShowsItsResultWhichOpensAndReplays()
    {
        // Drop 1002 supplies the 40 gold and 2 donation shown on both the build and account
        // panels; drop 9 is registered with an empty config.
        BaseData.dict_UnionDropConfig[1002] = new UnionDropConf { gold = 40, donate = 2, coupon = 3, dropList = new List<int> { 9 } };
        BaseData.dict_DropConfig[9] = new DropConfig();
        // A finished battle against Wolves with members 42 and 8, so the item shows the result and
        // the build panel counts 2 joined.
        MyUnionView view = OpenUnion(Mine.Replace("'unionbattle':'0'", "'unionbattle':{'union':'Wolves','act_id':'30','newsbattle':'10','char':'42,8'}"));

        Assert.True(view.activityItem.gameObject.activeSelf);
        Assert.Equal("[fffa7c]公会战 : [-][00ffff]Wolves[-]", view.activityItem.logName.text);
        Assert.Equal("[67350b]活动已结束，很遗憾，失败了！[-]", view.activityItem.logDescribe.text);
        Click(view.activityItem.logButton);
        UnionBuildView build = Globe.UnionBuildPanel.GetComponent<UnionBuildView>();
        Assert.True(build.battlePlayBackButton.gameObject.activeSelf && build.getRewardButton.gameObject.activeSelf);
        Assert.False(build.joinButton.gameObject.activeSelf);
        Assert.Equal("Wolves", build.unionNameLabel.text);
        Assert.Equal("2", build.joinCountLabel.text);
        Assert.Equal("40", build.rewardGoldLabel.text);
        Host.Frame();

        Click(build.battlePlayBackButton);
        RunUntil(() => Globe.UnionAccountPanel != null && Globe.UnionAccountPanel.activeSelf);
        UnionAccountView account = Globe.UnionAccountPanel.GetComponent<UnionAccountView>();
        Assert.Equal("40", account.goldLabel.text);
        Assert.Equal("2", account.donateLabel.text);
        Assert.True(build.battlePlayBackButton.isEnabled);
    }

    [Fact]
    public void ResearchFromTheUnionScreenOpensTheUpgradeWithNoBuildingPanel()
    {
        BaseData.dict_UnionSkillConfig[110001] = new UnionBuildingConf { buildType_id = 110001, buildName = "Blade", buildIcon = "blade", buildDescribe = "" };
        // This level config, keyed 1100012, belongs to skill 110001 at level 2.
        BaseData.dict_UnionBuildLvConfig[1100012] = new UnionBuildingLvConf { buildType_id = 110001, buildLv = 2, buildNeedExp = 100, physicalAttack = 5 };
        Reply("oepnSkillArms", J(OK + ",'armsskill':[{'skill_id':'110001','skill_lv':'2'}]}"));
        // current_exp 30 is what skillExpLabel is expected to show after the upgrade.
        Reply("upSkillArms", J(OK + ",'skillarms':{'current_lv':'2','current_exp':'30','is_add':'1'},'donatemark':'0'}"));
        MyUnionView view = OpenUnion(Mine);

        Click(view.researchButton);
        RunUntil(() => view.researchPanel.activeSelf);
        Click(view.researchGrid.transform.Find("110001").GetComponent<InitUnionSkillPetView>().levelUpButton);
        RunUntil(() => view.skillUpPanel.activeSelf);
        Assert.Equal("110001", Sent("upSkillArms")["upgrade"]);
        Assert.Equal("30", view.skillExpLabel.text);
        Assert.False(Globe.LoadingPanel.activeSelf);
        // The upgrade opens inside the union screen: no loading panel remains and no building
        // panel is created.
        Assert.Null(Globe.UnionBuildPanel);
    }

    [Fact]
    public void DonationSendsTheUnionHall()
    {
        Reply("getUnionData", J(OK + ",'union':" + Union + "}"));
        // The reply raises the union to level 3, which both the donate panel's level label and the
        // player's current building data reflect; 341001 is the type_id the gold button sends.
        Reply("donateMaterial", J(OK + ",'union':{'union_lv':'3','max_member':'25','union_build':'40'},'char':{'union_donate':'15','cha_gold':'100'},'member':[" + Member + "]}"));
        MyUnionView view = OpenUnion(Mine);

        Click(view.donateButton);
        RunUntil(() => view.donatePanel.activeSelf);
        Click(view.donateGoldButton);
        RunUntil(() => view.donateLvLabel.text == "Lv.3");
        Assert.Equal("341001", Sent("donateMaterial")["type_id"]);
        Assert.Equal(3, MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildLv);
    }
}
