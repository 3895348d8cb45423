// Adventure, arena and bounty (their fights in BattleTests and FormationAndPlaybackTests) from their buttons.
using System.Collections.Generic;
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

/// <summary>
/// Each reply is set with Answer before the click that asks for it, and RunUntil then waits until
/// the screen or value that reply changes is in place.
/// </summary>
public class AdventureArenaRewardTests : ScreenTest
{
    /// <summary>The map opened from the main screen's button on the server's node, forest 1101 with stages 110111-110115.</summary>
    AdventureView OpenMap(int node = 110112)
    {
        // venture_node is the node the player stands on, and OpenStage clicks the first node,
        // 110111, which lies before the default node 110112.
        Answer("openVenture", "{'result':'OK','venture':{'venture_node':'" + node + "','map_id':'1101'}}");
        BaseData.dict_MapInfoConfig[1101] = new MapInfoConfig { map_name = "Forest", map_bg = "bg", points = { 110111, 110112, 110113, 110114, 110115 } };
        // Stage 110111 costs 6 power a fight and gives 70 gold. Only its third monster group, 5,
        // is nonzero, so its one monster, 301, fills the first monster slot and the second slot
        // stays hidden.
        BaseData.dict_SceneInfo_AdventureConfig[110111] = new SceneInfoConfig
        {
            scnen_name = "Gate", scene_introduce = "Wolves", scene_power = 6, golden = 70, monster_groups = { 0, 0, 5 }, drop1 = 9
        };
        BaseData.dict_MonsterGroupConfig[5] = new MonsterGroupConfig { monsterids = { 301 } };
        BaseData.dict_MonsterInfoConfig[301] = new PetCard { petIcon = "wolf" };
        BaseData.dict_DropConfig[9] = new DropConfig();
        MainPlayer.mainPlayer.charLevle = 10;

        main.SendMessage("AdventureTriggerButtonClick", main.gameObject);
        RunUntil(() => Globe.AdventurePanel != null && Globe.AdventurePanel.activeSelf);
        Host.Frame();
        return Globe.AdventurePanel.GetComponent<AdventureView>();
    }

    /// <summary>Stage 110111 opened from the map's first node.</summary>
    AdventureDesView OpenStage(int power, int node = 110112)
    {
        AdventureView map = OpenMap(node);
        MainPlayer.mainPlayer.charPowerCount = power;
        Click(map.allNodeButtonList[0]);
        RunUntil(() => Globe.AdventureDesPanel != null);
        Host.Frame();
        return Globe.AdventureDesPanel.GetComponent<AdventureDesView>();
    }

    [Fact]
    public void AdventureOpensOnTheServersNodeAndAStageShowsItsDetailsAndFightsFromTheFormation()
    {
        // Item 231001 serves as the sweep ticket, and its count of 3 is what the stage's ticket
        // label is expected to show.
        MainPlayer.mainPlayer.allEquipID[231001] = 3;
        AdventureView map = OpenMap();

        Assert.Equal("Forest", map.mapName.text);
        Assert.Equal(110112, MainPlayer.mainPlayer.currentSceneNodeId);
        // With the player on the second node, the first two buttons are enabled (passed and
        // current), the third is not, and the checkmark sits on the second.
        Assert.Equal(new[] { true, true, false }, map.allNodeButtonList.Take(3).Select(b => b.isEnabled));
        Assert.True(map.allCheckmark[1].gameObject.activeSelf);
        Assert.False(Globe.LoadingPanel.activeSelf);

        MainPlayer.mainPlayer.charPowerCount = 50;
        Click(map.allNodeButtonList[0]);
        RunUntil(() => Globe.AdventureDesPanel != null);
        AdventureDesView stage = Globe.AdventureDesPanel.GetComponent<AdventureDesView>();
        Assert.Equal(110111, MainPlayer.mainPlayer.currentSelectSceneId);
        // The name comes wrapped in an NGUI colour tag, 6 is scene_power and 3 is the ticket count
        // set above.
        Assert.Equal(new[] { "[c3f2ff]Gate[-]", "6", "3" }, new[] { stage.sceneName, stage.powerUseCount, stage.sweepingCouponCountLabel }.Select(l => l.text));
        Assert.Equal("wolf", stage.petItem[0].GetComponent<InitPetItemView>().iconSprite.spriteName);
        Assert.False(stage.petItem[1].activeSelf);

        Host.Frame();
        MainPlayer.mainPlayer.allPetCard[7] = new PetCard { id = 7 };
        // Pet 7 is the only pet held, so the formation is expected to end as {7: 2} with the
        // battle type Adventure.
        OpenFormation(() => Click(stage.goButton));
        Assert.Equal(battleType.Adventure, MainPlayer.mainPlayer.currentBattleType);
        Assert.False(Sent("lineup").ContainsKey("sectiontest"));
        Assert.Equal(new Dictionary<int, int> { { 7, 2 } }, MainPlayer.mainPlayer.petInEmBattle);
    }

    [Fact]
    public void SweepingTenTimesListsTenFightsAndTakesTheTickets()
    {
        // There is one empty drop list per fight, so the result list gets ten rows and row 9 is
        // the tenth.
        string drops = string.Join(",", Enumerable.Repeat("[]", 10));
        // Each row expects 12 experience: char_add is 120 here over 10 fights, and 12 for the
        // single fight below. The bag pair [231001,2] leaves 2 of the 12 tickets.
        Answer("mopVenture", "{'result':'OK','char':{'cha_gold':'900','physical':'25','cha_spar':'3','char_lv':'10','charexp':'40','char_add':'120'},"
            + "'drop':[" + drops + "],'bonus':[]," + NoSouls + ",'bag':[231001,2]}");
        MainPlayer.mainPlayer.allEquipID[231001] = 12;
        // 60 power is exactly ten fights at 6 each, and the theory below refuses 59.
        AdventureDesView stage = OpenStage(60);

        Click(stage.sweepingBattleTenCountButton);
        RunUntil(() => stage.SweepingbattleAccountPanel.activeSelf);

        Assert.Equal(new[] { "10", "110111" }, new[] { "time", "scene_id" }.Select(f => Sent("mopVenture")[f]));
        InitSweepingItemView last = stage.SweepingList[9].GetComponent<InitSweepingItemView>();
        Assert.Equal(new[] { "第10战", "12", "70" }, new[] { last.battleCountLabel, last.getExpLabel, last.getGoldLabel }.Select(l => l.text));
        Assert.Equal("2", stage.sweepingCouponCountLabel.text);
        // The power is shown over 600 in a white colour tag, with 24 expected against the reply's
        // physical of 25.
        Assert.Equal("[ffffff]24/600[-]", main.powerCountLabel.text);
        Assert.Equal(10, MainPlayer.mainPlayer.ventureTaskCount);
    }

    [Fact]
    public void SweepingOnceListsOneFightAndItsBonusItem()
    {
        Answer("mopVenture", "{'result':'OK','char':{'cha_gold':'900','physical':'54','cha_spar':'3','char_lv':'10','charexp':'40','char_add':'12'},"
            + "'drop':[[]],'bonus':['201001']," + NoSouls + ",'bag':[231001,2]}");
        // The bonus id needs item data for its icon, which the one visible bonus slot is expected
        // to show.
        BaseData.dict_ItemData[201001] = new ItemDataConfig { itemIcon = "stone", itemType = 2001 };
        MainPlayer.mainPlayer.allEquipID[231001] = 3;
        AdventureDesView stage = OpenStage(60);

        Click(stage.sweepingBattleButton);
        RunUntil(() => stage.SweepingbattleAccountPanel.activeSelf);

        Assert.Equal("1", Sent("mopVenture")["time"]);
        InitSweepingItemView first = stage.SweepingList[0].GetComponent<InitSweepingItemView>();
        Assert.Equal(new[] { "第1战", "12", "70" }, new[] { first.battleCountLabel, first.getExpLabel, first.getGoldLabel }.Select(l => l.text));
        Assert.False(stage.SweepingList[1].activeSelf);
        Assert.Equal("stone", stage.sweepCompleteItem[0].GetComponent<InitEquipItemView>().icon.spriteName);
        Assert.False(stage.sweepCompleteItem[1].activeSelf);
        // The reply's bag pair replaces the 3 tickets held with 2.
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[231001]);
    }

    /// <summary>
    /// Every row is refused before any request. With 110111 as the server's node, the stage itself
    /// is the current, unpassed node. With node 0 the node check passes, as the other rows' tips
    /// show. One sweep needs 1 ticket and 6 power (5 fails), and ten need 10 tickets (9 fail) and
    /// 60 power (59 fails).
    /// </summary>
    [Theory]
    [InlineData("sweepingBattleButton", 110111, 1, 60, "节点未开启，不能扫荡")]
    [InlineData("sweepingBattleButton", 0, 0, 60, "扫荡劵不足")]
    [InlineData("sweepingBattleButton", 0, 1, 5, "体力不足")]
    [InlineData("sweepingBattleTenCountButton", 0, 9, 60, "扫荡劵不足")]
    [InlineData("sweepingBattleTenCountButton", 0, 10, 59, "体力不足")]
    public void SweepNeedsAPassedNodeTicketsAndPower(string button, int node, int tickets, int power, string tip)
    {
        // A zero count leaves the ticket item out of the bag rather than storing 0.
        if (tickets > 0) MainPlayer.mainPlayer.allEquipID[231001] = tickets;
        AdventureDesView stage = OpenStage(power, node);

        Click(button == "sweepingBattleButton" ? stage.sweepingBattleButton : stage.sweepingBattleTenCountButton);

        Assert.Equal(tip, tips.Single());
        NotRequested("mopVenture");
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    /// <summary>
    /// cha_id 77 becomes the challenge button's name, and battle 900 is the power shown for this
    /// opponent.
    /// </summary>
    const string Foe = "{'cha_name':'Foe','cha_id':'77','cha_job':'1','cha_lv':'30','cha_rank':'4','battle':'900','cha_sex':'0','cha_wincount':'3'}";

    /// <summary>The arena opened from the main screen's button: rank 5, the given attempts and cooldown, one opponent.</summary>
    ArenaView OpenArena(int attempts = 7, int cooldown = 30, int diamonds = 100)
    {
        // The code takes the count from "num" only when the second member has a fifth field.
        Answer("openArena", "{'result':'OK','char':{'cha_rank':'5','cha_coupon':'" + diamonds + "','cha_id':'42','cha_name':'Me','cha_lv':'30'},'num':'" + attempts
            + "','time':'" + cooldown + "','rank':[{'cha_name':'Top'}],'he':[" + Foe + "]}");
        // VIP level 1 adds 2 arena attempts, so the label reads 7/22, which fits a base of 20 plus
        // this extra.
        BaseData.dict_vipPrivilegeConfig[1] = new VipPrivilegeConf { add_arenaCount = 2 };
        MainPlayer.mainPlayer.vip_level = 1;

        main.SendMessage("ArenaTriggerButtonClick", main.gameObject);
        RunUntil(() => Globe.ArenaPanel != null && !Globe.LoadingPanel.activeSelf);
        Host.Frame();
        return Globe.ArenaPanel.GetComponent<ArenaView>();
    }

    [Fact]
    public void ArenaOpensWithRankCountsAndOpponentsAndWaitsOutTheCooldown()
    {
        ArenaView arena = OpenArena();

        Assert.Equal(new[] { "5", "挑战次数：7/22", "Top", "Foe", "900" },
            new[] { arena.myRank, arena.challengeCountLabel, arena.allRankName[0], arena.headImageList[0].charName, arena.matchTacticalList[0] }.Select(l => l.text));
        Assert.True(arena.allRankItem[0].activeSelf);
        Assert.False(arena.allRankItem[1].activeSelf);
        Assert.Equal("77", arena.matchEnemyButton[0].name);
        // The cooldown of 30 keeps the opponent's button disabled and the speed-up enabled, and
        // the timer shows it as 0:30.
        Assert.False(arena.matchEnemyButton[0].isEnabled);
        Assert.True(arena.accelerate.isEnabled);
        Assert.Equal(100, MainPlayer.mainPlayer.charCouponCount);
        Assert.Equal("挑战冷却：0:30", arena.timeColdLabel.GetComponent<TimeCount>().timeLable.text);

        // The rule lines are joined with line breaks in the rule panel.
        BaseData.dict_ArenaRuleConfig.AddRange(new[] { "Win to rise", "Lose to wait" });
        Click(arena.ruleButton);
        Assert.Equal("Win to rise\nLose to wait", Globe.RulePanel.GetComponent<InitRulePanel>().describe.text);
    }

    [Fact]
    public void ArenaRefreshShowsNewOpponents()
    {
        ArenaView arena = OpenArena();
        // The new opponent differs from Foe only in name and id, so the button name turning to 88
        // shows the reply has been applied.
        Answer("updateCharArena", "{'result':'OK','char':{'cha_rank':'4'},'rank':[{'cha_name':'Top'}],'he':[" + Foe.Replace("Foe", "Ace").Replace("77", "88") + "]}");

        Click(arena.refreshButton);
        RunUntil(() => arena.matchEnemyButton[0].name == "88");

        Assert.Equal("42", Sent("updateCharArena")["char_id"]);
        Assert.Equal(new[] { "4", "Ace" }, new[] { arena.myRank, arena.headImageList[0].charName }.Select(l => l.text));
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    [Fact]
    public void ArenaCooldownResetCostsDiamondsAfterTheConfirmAndFreesTheOpponents()
    {
        // A cooldown of 200 keeps the speed-up available. The reset costs 5 diamonds, taking 100
        // down to the 95 in the reply.
        ArenaView arena = OpenArena(cooldown: 200);
        Answer("updateTimeArena", "{'result':'OK','char':{'cha_coupon':'95'}}");

        Click(arena.accelerate);
        // The first click only shows the prompt, and the reset goes on through Confirm.
        Assert.Equal("是否花费5钻石进行刷新操作！", Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text);
        Confirm();
        // Once the cooldown is 0, the opponent's button is enabled and the speed-up is disabled
        // again.
        RunUntil(() => arena.matchEnemyButton[0].isEnabled);

        Assert.Equal(0, MainPlayer.mainPlayer.arenaColdTime);
        Assert.Equal("[ffffff]95[-]", main.couponCountLabel.text);
        Assert.False(arena.accelerate.isEnabled);
    }

    /// <summary>
    /// With 4 diamonds, one below the price of 5, both screens only tip: no confirm panel opens and
    /// httpConnectType stays Normal.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CooldownResetWithFewerThanFiveDiamondsOnlyTips(bool arena)
    {
        UIButton accelerate = arena ? OpenArena(diamonds: 4).accelerate : OpenReward(Targets("501", 60)).accelerate;
        // This is set after opening so that the bounty board, whose reply carries no diamonds,
        // also holds 4.
        MainPlayer.mainPlayer.charCouponCount = 4;

        Click(accelerate);

        Assert.Equal("钻石不足", tips.Single());
        Assert.Equal(HttpConnectType.Normal, MainPlayer.mainPlayer.httpConnectType);
        Assert.False(Globe.tipsPanel.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ChallengingWithNoAttemptsLeftOnlyTips(bool arena)
    {
        // A cooldown of 0 leaves the arena button enabled, so the refusal comes from the zero
        // count. The bounty side gets a currentnum of 0.
        UIButton target = arena ? OpenArena(attempts: 0, cooldown: 0).matchEnemyButton[0] : OpenReward(Targets("501", 0, 0)).allButton[0];

        Click(target);

        Assert.Equal("挑战次数不足", tips.Single());
        NotRequested("lineup");
    }

    /// <summary>The bounty board opened from the main screen's button at level 30.</summary>
    RewardView OpenReward(string targets)
    {
        Answer("openReward", targets);
        BaseData.dict_vipPrivilegeConfig[1] = new VipPrivilegeConf { add_rewardCount = 3 };
        MainPlayer.mainPlayer.vip_level = 1;
        MainPlayer.mainPlayer.charLevle = 30;
        // Targets 501-504 get scene_id 1-4 and monster_lv 2, and at player level 30 the board
        // expects level 32, that is 30 + 2.
        for (int i = 1; i <= 4; i++)
            BaseData.dict_SceneInfo_RewardConfig[500 + i] = new SceneInfoConfig { scene_id = i, scnen_name = "T" + i, scene_introduce = "Bandit", monster_lv = 2, golden = 10 };

        main.SendMessage("RewardTriggerButtonClick", main.gameObject);
        RunUntil(() => Globe.RewardPanel != null && !Globe.LoadingPanel.activeSelf);
        Host.Frame();
        return Globe.RewardPanel.GetComponent<RewardView>();
    }

    /// <summary>
    /// The first argument is the first target's id, time is the cooldown and attempts is
    /// currentnum. isreward 0100 marks the second target as beaten, and buy_num 2 is the number of
    /// attempts bought today.
    /// </summary>
    static string Targets(string first, int time, int attempts = 5)
    {
        return "{'result':'OK','reward':{'reward1':'" + first + "','reward2':'502','reward3':'503','reward4':'504','icon1':'a','icon2':'b','icon3':'c','icon4':'d',"
            + "'isreward':'0100','time':'" + time + "','currentnum':'" + attempts + "','buy_num':'2'}}";
    }

    [Fact]
    public void BountyBoardShowsTheTargetsTheirRewardsAndTheCountAndATargetIsFoughtFromTheFormation()
    {
        RewardView reward = OpenReward(Targets("501", 0));

        // The first button's name is 1 followed by the target id: 1501 here, and 1504 after the
        // refresh.
        Assert.Equal("1501", reward.allButton[0].name);
        // 5/25 fits 20 plus the VIP extra of 3 plus the 2 bought, and with no cooldown the timer
        // shows dashes. T1 and T4 get different colour tags, and their configs differ only in
        // scene_id and name.
        Assert.Equal(new[] { "[00f900]T1[-]", "32", "80", "5/25", "刷新冷却:  - -" },
            new[] { reward.itemName[0], reward.itemLevel[0], reward.canGetGold[0], reward.rewardCanUseCount, reward.timeCount }.Select(l => l.text));
        // The 1 in isreward's second place marks target two as beaten, so its mark shows and its
        // button is disabled.
        Assert.True(reward.isDieSprite[1].activeSelf);
        Assert.False(reward.allButton[1].isEnabled);
        Assert.True(reward.refreshButton.isEnabled);

        MainPlayer.mainPlayer.allPetCard[7] = new PetCard { id = 7 };
        OpenFormation(() => Click(reward.allButton[0]));
        Assert.Equal(battleType.Reward, MainPlayer.mainPlayer.currentBattleType);
        Assert.Equal(501, MainPlayer.mainPlayer.rewardBattleHeId);
        Assert.Equal(new Dictionary<int, int> { { 7, 2 } }, MainPlayer.mainPlayer.petInEmBattle);
    }

    [Fact]
    public void BountyRefreshShowsNewTargetsAndStartsTheCooldown()
    {
        RewardView reward = OpenReward(Targets("501", 0));
        // This refresh reply sets a 60-second cooldown, which disables refresh and enables the
        // speed-up.
        Answer("updateRewardPet", Targets("504", 60));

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
        RewardView reward = OpenReward(Targets("501", 60));
        Answer("updateTimeReward", "{'result':'OK','char':{'cha_coupon':'45'}}");
        // The player starts with 50 diamonds and holds 45 after the 5-diamond reset.
        MainPlayer.mainPlayer.charCouponCount = 50;

        Click(reward.accelerate);
        Assert.True(Globe.tipsPanel.activeSelf);
        Confirm();
        RunUntil(() => reward.refreshButton.isEnabled);

        Assert.Equal(0, MainPlayer.mainPlayer.rewardColdTime);
        Assert.Equal("[ffffff]45[-]", main.couponCountLabel.text);
        Assert.False(reward.accelerate.isEnabled);
    }

    [Fact]
    public void BuyingABountyAttemptRaisesTheCount()
    {
        RewardView reward = OpenReward(Targets("501", 0));
        // buy_num 3 and attack_num 6 make the count 6/26, again 20 + 3 VIP + 3 bought.
        Answer("addDiggngsNum", "{'result':'OK','buy_num':'3','attack_num':'6','char':{'cha_coupon':'80'}}");

        Click(reward.addCountButton);
        AddCountView add = Globe.AddPanel.GetComponent<AddCountView>();
        // The prompt shows the price of 20 and the 2 of 20 bought today from buy_num.
        Assert.Equal("消费[00ffff]20[-]钻石购买悬赏次数[00ffff]1[-]次，是否继续？(今日已购买[00ffff]2/20[-]次)", add.addPanelOneContentLabel.text);
        Host.Frame();
        Click(add.addOneButton);
        RunUntil(() => !add.addPanelOne.activeSelf);

        Assert.Equal(new[] { "1", "1002" }, new[] { "num", "mark" }.Select(f => Sent("addDiggngsNum")[f]));
        Assert.Equal("6/26", reward.rewardCanUseCount.text);
        Assert.Equal(80, MainPlayer.mainPlayer.charCouponCount);
    }
}
