// Adventure, arena and bounty (JOBS.md 33, 35-36, 38-43; their fights in FormationAndPlaybackTests) from their buttons.
using System.Collections.Generic;
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

public class AdventureArenaRewardTests : ScreenTest
{
    const string Souls = "'star_soul_cz_char':{'need_exp':'0','star1':'0','star2':'0','star3':'0','star4':'0'}";

    AdventureDesView Stage(int power)
    {
        BaseData.dict_SceneInfo_AdventureConfig[110111] = new SceneInfoConfig
        {
            scnen_name = "Gate", scene_introduce = "Wolves", scene_power = 6, golden = 70, monster_groups = { 0, 0, 5 }, drop1 = 9
        };
        BaseData.dict_MonsterGroupConfig[5] = new MonsterGroupConfig { monsterids = { 301 } };
        BaseData.dict_MonsterInfoConfig[301] = new PetCard { petIcon = "wolf" };
        BaseData.dict_DropConfig[9] = new DropConfig();
        MainPlayer.mainPlayer.currentBattleType = battleType.Adventure;
        MainPlayer.mainPlayer.charPowerCount = power;
        MainPlayer.mainPlayer.charLevle = 10;
        AdventureDesView stage = Panel<AdventureDesView>(v =>
        {
            InitPetItemView monster = Some<InitPetItemView>(1)[0];
            monster.haveDieMark = null;
            v.petItem.Add(monster.gameObject);
            v.scrollPanel.gameObject.AddComponent<UIPanel>();
            v.SweepingList = Some<InitSweepingItemView>(10).Select(s => s.gameObject).ToList();
            v.SweepingbattleAccountPanel.SetActive(false);
        });
        Globe.AdventureDesPanel = stage.gameObject;
        return stage;
    }

    [Fact]
    public void AdventureOpensOnTheServersNodeAndAStageShowsItsDetails()
    {
        Answer("openVenture", "{'result':'OK','venture':{'venture_node':'110112','map_id':'1101'}}");
        BaseData.dict_MapInfoConfig[1101] = new MapInfoConfig { map_name = "Forest", map_bg = "bg", points = { 110111, 110112, 110113, 110114, 110115 } };
        Globe.allSceneMagicObject["T220006"] = Magic("T220006");
        MainPlayer.mainPlayer.allEquipID[231001] = 3;
        AdventureDesView stage = Stage(50);

        main.SendMessage("AdventureTriggerButtonClick", main.gameObject);
        AdventureView map = Panel<AdventureView>(v =>
        {
            v.allNodeButtonList = Some<UIButton>(5);
            v.allCheckmark = Some<UISprite>(5);
            v.gameObject.AddComponent<UIPanel>();
        });
        Globe.AdventurePanel = map.gameObject;
        RunUntil(() => map.mapName.text == "Forest");

        Assert.Equal(110112, MainPlayer.mainPlayer.currentSceneNodeId);
        Assert.Equal(new[] { true, true, false }, map.allNodeButtonList.Take(3).Select(b => b.isEnabled));
        Assert.True(map.allCheckmark[1].gameObject.activeSelf);
        Assert.False(Globe.LoadingPanel.activeSelf);
        Host.Frame();
        Click(map.allNodeButtonList[0]);
        Assert.True(stage.gameObject.activeSelf);
        Assert.Equal(110111, MainPlayer.mainPlayer.currentSelectSceneId);
        Assert.Equal(new[] { "[c3f2ff]Gate[-]", "6", "3" }, new[] { stage.sceneName, stage.powerUseCount, stage.sweepingCouponCountLabel }.Select(l => l.text));
        Assert.Equal("wolf", stage.petItem[0].GetComponent<InitPetItemView>().iconSprite.spriteName);
    }

    [Fact]
    public void SweepingTenTimesListsTenFightsAndTakesTheTickets()
    {
        string drops = string.Join(",", Enumerable.Repeat("[]", 10));
        Answer("mopVenture", "{'result':'OK','char':{'cha_gold':'900','physical':'25','cha_spar':'3','char_lv':'10','charexp':'40','char_add':'120'},"
            + "'drop':[" + drops + "],'bonus':[]," + Souls + ",'bag':[231001,2]}");
        MainPlayer.mainPlayer.allEquipID[231001] = 12;
        MainPlayer.mainPlayer.currentSelectSceneId = 110111;
        AdventureDesView stage = Stage(60);
        stage.gameObject.SetActive(true);
        Host.Frame();

        Click(stage.sweepingBattleTenCountButton);
        RunUntil(() => stage.SweepingbattleAccountPanel.activeSelf);

        Assert.Equal(new[] { "10", "110111" }, new[] { "time", "scene_id" }.Select(f => Sent("mopVenture")[f]));
        InitSweepingItemView last = stage.SweepingList[9].GetComponent<InitSweepingItemView>();
        Assert.Equal(new[] { "第10战", "12", "70" }, new[] { last.battleCountLabel, last.getExpLabel, last.getGoldLabel }.Select(l => l.text));
        Assert.Equal("2", stage.sweepingCouponCountLabel.text);
        Assert.Equal("[ffffff]24/600[-]", main.powerCountLabel.text);
        Assert.Equal(10, MainPlayer.mainPlayer.ventureTaskCount);
    }

    [Fact]
    public void SweepingOnceListsOneFightAndItsBonusItem()
    {
        Answer("mopVenture", "{'result':'OK','char':{'cha_gold':'900','physical':'54','cha_spar':'3','char_lv':'10','charexp':'40','char_add':'12'},"
            + "'drop':[[]],'bonus':['201001']," + Souls + ",'bag':[231001,2]}");
        BaseData.dict_ItemData[201001] = new ItemDataConfig { itemIcon = "stone", itemType = 2001 };
        MainPlayer.mainPlayer.allEquipID[231001] = 3;
        MainPlayer.mainPlayer.currentSelectSceneId = 110111;
        AdventureDesView stage = Stage(60);
        stage.sweepCompleteItem = Some<InitEquipItemView>(1).Select(i => i.gameObject).ToList();
        stage.gameObject.SetActive(true);
        Host.Frame();

        Click(stage.sweepingBattleButton);
        RunUntil(() => stage.SweepingbattleAccountPanel.activeSelf);

        Assert.Equal("1", Sent("mopVenture")["time"]);
        InitSweepingItemView first = stage.SweepingList[0].GetComponent<InitSweepingItemView>();
        Assert.Equal(new[] { "第1战", "12", "70" }, new[] { first.battleCountLabel, first.getExpLabel, first.getGoldLabel }.Select(l => l.text));
        Assert.False(stage.SweepingList[1].activeSelf);
        Assert.Equal("stone", stage.sweepCompleteItem[0].GetComponent<InitEquipItemView>().icon.spriteName);
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[231001]);
    }

    [Theory]
    [InlineData("sweepingBattleButton", 110111, 1, 60, "节点未开启，不能扫荡")]
    [InlineData("sweepingBattleButton", 0, 0, 60, "扫荡劵不足")]
    [InlineData("sweepingBattleButton", 0, 1, 5, "体力不足")]
    [InlineData("sweepingBattleTenCountButton", 0, 9, 60, "扫荡劵不足")]
    [InlineData("sweepingBattleTenCountButton", 0, 10, 59, "体力不足")]
    public void SweepNeedsAPassedNodeTicketsAndPower(string button, int node, int tickets, int power, string tip)
    {
        MainPlayer.mainPlayer.currentSceneNodeId = node;
        MainPlayer.mainPlayer.currentSelectSceneId = 110111;
        if (tickets > 0) MainPlayer.mainPlayer.allEquipID[231001] = tickets;
        AdventureDesView stage = Stage(power);

        stage.SendMessage(button == "sweepingBattleButton" ? "OpenSweepingBattlePanel" : "OpenSweepingBattleTenCountPanel", stage.gameObject);

        Assert.Equal(tip, tips.Single());
        NotRequested("mopVenture");
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    const string Foe = "{'cha_name':'Foe','cha_id':'77','cha_job':'1','cha_lv':'30','cha_rank':'4','battle':'900','cha_sex':'0','cha_wincount':'3'}";

    static ArenaView Arena()
    {
        BaseData.dict_vipPrivilegeConfig[1] = new VipPrivilegeConf { add_arenaCount = 2 };
        MainPlayer.mainPlayer.vip_level = 1;
        ArenaView arena = Panel<ArenaView>(v =>
        {
            v.headImageList = Some<InitHeadImageView>(1);
            v.matchRankList = Some<UILabel>(1);
            v.matchTacticalList = Some<UILabel>(1);
            v.matchWinList = Some<UILabel>(1);
            v.matchEnemyButton = Some<UIButton>(1);
            v.allRankItem = Objects(1);
            v.allRankName = Some<UILabel>(1);
            Counter(v.timeColdLabel);
        });
        Globe.ArenaPanel = arena.gameObject;
        return arena;
    }

    [Fact]
    public void ArenaOpensWithRankCountsAndOpponentsAndWaitsOutTheCooldown()
    {
        // The code takes the count from "num" only when the second member has a fifth field.
        Answer("openArena", "{'result':'OK','char':{'cha_rank':'5','cha_coupon':'100','cha_id':'42','cha_name':'Me','cha_lv':'30'},'num':'7','time':'30',"
            + "'rank':[{'cha_name':'Top'}],'he':[" + Foe + "]}");
        ArenaView arena = Arena();

        main.SendMessage("ArenaTriggerButtonClick", main.gameObject);
        RunUntil(() => arena.gameObject.activeSelf);

        Assert.Equal(new[] { "5", "挑战次数：7/22", "Top", "Foe", "900" },
            new[] { arena.myRank, arena.challengeCountLabel, arena.allRankName[0], arena.headImageList[0].charName, arena.matchTacticalList[0] }.Select(l => l.text));
        Assert.Equal("77", arena.matchEnemyButton[0].name);
        Assert.False(arena.matchEnemyButton[0].isEnabled);
        Assert.True(arena.accelerate.isEnabled);
        Assert.Equal(100, MainPlayer.mainPlayer.charCouponCount);
        Host.Frame();
        Assert.Equal("挑战冷却：0:30", arena.timeColdLabel.text);
    }

    [Fact]
    public void ArenaRefreshShowsNewOpponents()
    {
        Answer("updateCharArena", "{'result':'OK','char':{'cha_rank':'4'},'rank':[{'cha_name':'Top'}],'he':[" + Foe.Replace("Foe", "Ace").Replace("77", "88") + "]}");
        ArenaView arena = Arena();
        arena.gameObject.SetActive(true);
        Host.Frame();

        Click(arena.refreshButton);
        RunUntil(() => arena.matchEnemyButton[0].name == "88");

        Assert.Equal("42", Sent("updateCharArena")["char_id"]);
        Assert.Equal(new[] { "4", "Ace" }, new[] { arena.myRank, arena.headImageList[0].charName }.Select(l => l.text));
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    [Fact]
    public void ArenaCooldownResetCostsDiamondsAfterTheConfirmAndFreesTheOpponents()
    {
        Answer("updateTimeArena", "{'result':'OK','char':{'cha_coupon':'95'}}");
        MainPlayer.mainPlayer.charCouponCount = 100;
        MainPlayer.mainPlayer.arenaColdTime = 200;
        ArenaView arena = Arena();
        arena.gameObject.SetActive(true);
        Host.Frame();
        arena.matchEnemyButton[0].isEnabled = false;

        Click(arena.accelerate);
        Assert.Equal("是否花费5钻石进行刷新操作！", Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text);
        main.SendMessage("TipsOKButtonClick", main.gameObject);
        RunUntil(() => arena.matchEnemyButton[0].isEnabled);

        Assert.Equal(0, MainPlayer.mainPlayer.arenaColdTime);
        Assert.Equal("[ffffff]95[-]", main.couponCountLabel.text);
        Assert.False(arena.accelerate.isEnabled);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CooldownResetWithFewerThanFiveDiamondsOnlyTips(bool arena)
    {
        MainPlayer.mainPlayer.charCouponCount = 4;
        MonoBehaviour view = arena ? Arena() : Reward();

        view.SendMessage("AccelerateClick", view.gameObject);

        Assert.Equal("钻石不足", tips.Single());
        Assert.Equal(HttpConnectType.Normal, MainPlayer.mainPlayer.httpConnectType);
        Assert.False(Globe.tipsPanel.activeSelf);
    }

    [Theory]
    [InlineData("SelectArenaEnemy")]
    [InlineData("ResquestEmBattleData")]
    public void ChallengingWithNoAttemptsLeftOnlyTips(string handler)
    {
        MainPlayer.mainPlayer.arenaCurrentCount = 0;
        MonoBehaviour view = handler == "SelectArenaEnemy" ? Arena() : Reward();

        view.SendMessage(handler, new GameObject("1501"));

        Assert.Equal("挑战次数不足", tips.Single());
        NotRequested("lineup");
    }

    static RewardView Reward()
    {
        BaseData.dict_vipPrivilegeConfig[1] = new VipPrivilegeConf { add_rewardCount = 3 };
        MainPlayer.mainPlayer.vip_level = 1;
        MainPlayer.mainPlayer.charLevle = 30;
        for (int i = 1; i <= 4; i++)
            BaseData.dict_SceneInfo_RewardConfig[500 + i] = new SceneInfoConfig { scene_id = i, scnen_name = "T" + i, scene_introduce = "Bandit", monster_lv = 2, golden = 10 };
        RewardView reward = Panel<RewardView>(v =>
        {
            v.allButton = Some<UIButton>(4);
            v.itemHeadImage = Some<UISprite>(4);
            v.itemName = Some<UILabel>(4);
            v.itemLevel = Some<UILabel>(4);
            v.itemTactical = Some<UILabel>(4);
            v.canGetGold = Some<UILabel>(4);
            v.isDieSprite = Objects(4);
            Counter(v.timeCount);
        });
        Globe.RewardPanel = reward.gameObject;
        return reward;
    }

    static string Targets(string first, int time)
    {
        return "{'result':'OK','reward':{'reward1':'" + first + "','reward2':'502','reward3':'503','reward4':'504','icon1':'a','icon2':'b','icon3':'c','icon4':'d',"
            + "'isreward':'0100','time':'" + time + "','currentnum':'5','buy_num':'2'}}";
    }

    [Fact]
    public void BountyBoardShowsTheTargetsTheirRewardsAndTheCount()
    {
        Answer("openReward", Targets("501", 0));
        MainPlayer.mainPlayer.charLevle = 30;

        main.SendMessage("RewardTriggerButtonClick", main.gameObject);
        RewardView reward = Reward();
        RunUntil(() => reward.gameObject.activeSelf);

        Assert.Equal("1501", reward.allButton[0].name);
        Assert.Equal(new[] { "[00f900]T1[-]", "32", "80", "5/25", "刷新冷却:  - -" },
            new[] { reward.itemName[0], reward.itemLevel[0], reward.canGetGold[0], reward.rewardCanUseCount, reward.timeCount }.Select(l => l.text));
        Assert.True(reward.isDieSprite[1].activeSelf);
        Assert.False(reward.allButton[1].isEnabled);
        Assert.True(reward.refreshButton.isEnabled);
    }

    [Fact]
    public void BountyRefreshShowsNewTargetsAndStartsTheCooldown()
    {
        Answer("updateRewardPet", Targets("504", 60));
        RewardView reward = Reward();
        reward.gameObject.SetActive(true);
        Host.Frame();

        Click(reward.refreshButton);
        RunUntil(() => reward.allButton[0].name == "1504");

        Assert.Equal("42", Sent("updateRewardPet")["char_id"]);
        Assert.Equal("[fb6c03]T4[-]", reward.itemName[0].text);
        Assert.False(reward.refreshButton.isEnabled);
        Assert.True(reward.accelerate.isEnabled);
        Assert.Equal(60, MainPlayer.mainPlayer.rewardColdTime);
    }

    [Fact]
    public void BountyCooldownResetCostsDiamondsAfterTheConfirm()
    {
        Answer("updateTimeReward", "{'result':'OK','char':{'cha_coupon':'45'}}");
        MainPlayer.mainPlayer.charCouponCount = 50;
        MainPlayer.mainPlayer.rewardColdTime = 60;
        RewardView reward = Reward();
        reward.gameObject.SetActive(true);
        Host.Frame();
        reward.refreshButton.isEnabled = false;

        Click(reward.accelerate);
        Assert.True(Globe.tipsPanel.activeSelf);
        main.SendMessage("TipsOKButtonClick", main.gameObject);
        RunUntil(() => reward.refreshButton.isEnabled);

        Assert.Equal(0, MainPlayer.mainPlayer.rewardColdTime);
        Assert.Equal("[ffffff]45[-]", main.couponCountLabel.text);
        Assert.False(reward.accelerate.isEnabled);
    }

    [Fact]
    public void BuyingABountyAttemptRaisesTheCount()
    {
        Answer("addDiggngsNum", "{'result':'OK','buy_num':'3','attack_num':'6','char':{'cha_coupon':'80'}}");
        MainPlayer.mainPlayer.addRewardCount = 2;
        RewardView reward = Reward();
        reward.gameObject.SetActive(true);
        AddCountView add = Panel<AddCountView>(v => { });
        Globe.AddPanel = add.gameObject;
        Host.Frame();

        Click(reward.addCountButton);
        Assert.Equal("消费[00ffff]20[-]钻石购买悬赏次数[00ffff]1[-]次，是否继续？(今日已购买[00ffff]2/20[-]次)", add.addPanelOneContentLabel.text);
        Host.Frame();
        Click(add.addOneButton);
        RunUntil(() => !add.addPanelOne.activeSelf);

        Assert.Equal(new[] { "1", "1002" }, new[] { "num", "mark" }.Select(f => Sent("addDiggngsNum")[f]));
        Assert.Equal("6/26", reward.rewardCanUseCount.text);
        Assert.Equal(80, MainPlayer.mainPlayer.charCouponCount);
    }
}
