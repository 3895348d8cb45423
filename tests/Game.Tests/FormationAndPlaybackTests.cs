// Formation, fight and results (the stage, arena and bounty fights open it in AdventureArenaRewardTests and BattleTests), with the steps the screen tests share.
using System;
using System.Collections.Generic;
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

/// <summary>The started main screen, the tips it is sent, and the way into the formation and a fight.</summary>
public abstract class ScreenTest : GameTest
{
    /// <summary>
    /// The main screen every test starts on, built by the constructor after GameTest's constructor
    /// has reset the host and the statics.
    /// </summary>
    protected readonly MainView main;
    /// <summary>
    /// Each entry is the string list that one OpereteTips message carried; tips reads only its
    /// first string.
    /// </summary>
    readonly List<List<string>> taken;
    /// <summary>
    /// A star-soul block with every slot at 0, spliced into the lineup and battleResult replies;
    /// tests replace 'star1':'0' to fill the first slot.
    /// </summary>
    protected const string NoSouls = "'star_soul_cz_char':{'need_exp':'0','star1':'0','star2':'0','star3':'0','star4':'0'}";

    protected ScreenTest()
    {
        main = CreateMainScreen();
        // The tip catcher is added only after CreateMainScreen has run, so tips sent during the
        // screen's start are not counted.
        taken = TipsOf(main);
    }

    /// <summary>The texts of the tips that reached the main screen.</summary>
    protected List<string> tips { get { return taken.Select(tip => tip[0]).ToList(); } }

    /// <summary>Reply with ' for " and OK for the OK code.</summary>
    protected static void Answer(string api, string json)
    {
        // The swap turns every OK into the code, so the replies passed in should not use OK for
        // anything else.
        Reply(api, json.Replace('\'', '"').Replace("OK", "f899139df5e1059396431415e770c6dd"));
    }

    /// <summary>The formation that a fight's button opens, the server's lineup putting pet 7 in the second place.</summary>
    protected static EmBattleView OpenFormation(Action open, string souls = NoSouls)
    {
        // The char array holds one pet id per place, 0 for empty: pet 7 sits at index 1, the
        // second place.
        Answer("lineup", "{'result':'OK','char':['0','7','0','0','0','0']," + souls + "}");
        // The trigger runs only after the lineup reply is served, so the request it causes finds
        // that reply.
        open();
        RunUntil(() => Globe.EmBattlePanel != null && Globe.EmBattlePanel.activeSelf);
        // One more frame after the panel shows, before its view is returned.
        Host.Frame();
        return Globe.EmBattlePanel.GetComponent<EmBattleView>();
    }

    /// <summary>A fighter as the fight's reply gives it: always hits, never crits, so the stronger attack decides.</summary>
    protected static string Fighter(int id, int attack, int speed)
    {
        // pet_hit 1 with dodge and crit at 0 means no blow misses or crits; every fighter starts
        // at 800 of 1000 HP.
        return "{'pet_id':" + id + ",'pet_type':1,'pet_quality':1,'pet_grade':1,'pet_lv':1,'pet_hpmax':1000,'pet_hp':800,'pet_physicalattack':" + attack
            + ",'pet_physicaldef':0,'pet_magicattack':0,'pet_magicdef':0,'pet_hit':1,'pet_dodge':0,'pet_crit':0,'pet_toughness':0,'pet_attackspeed':" + speed
            + ",'pet_tactical':0,'star_soul':0}";
    }

    /// <summary>Saves the open formation and fights: the server's fighters and result, the skill the fighters use; runs until the fight shows.</summary>
    protected static PlayBattleMagicView Fight(string api, string fighters, string result = "'char':{'char_lv':1,'charexp':0,'char_add':0,'cha_spar':0,'cha_coupon':0}")
    {
        // The fight reply is served under the feature's API with currphysical 50 and the fighter
        // arrays the caller passes.
        Answer(api, "{'result':'OK','currphysical':'50'," + fighters + "}");
        // battleResult is served before the fight starts, so the results step finds it; the
        // caller's char block sets what the results show.
        Answer("battleResult", "{'result':'OK'," + NoSouls + "," + result + ",'drop':[]}");
        // Entries for pet config 1, skill 27010101 and magic 1, so lookups on these keys during
        // the fight find values.
        BaseData.dict_PetConfig[1] = new PetCard();
        _BaseConfig.GameData.DictSkillTemplate[27010101] = new _BaseConfig.MwSkillTemplate { SkillId = 27010101, MagicID = 1 };
        _BaseConfig.GameData.Dict_MagicID[1] = new _BaseConfig.MagicData();
        // Saving the formation is what leads to the fight request; the wait then lasts until the
        // fight panel is active.
        Click(Globe.EmBattlePanel.GetComponent<EmBattleView>().SaveEmBattle);
        RunUntil(() => Globe.FightPanel != null && Globe.FightPanel.activeSelf);
        Host.Frame();
        return Globe.FightPanel.GetComponent<PlayBattleMagicView>();
    }

    protected static void Click(Component button)
    {
        // Reaches the button's OnClick handler through a message, with no input simulated.
        button.gameObject.SendMessage("OnClick");
    }

    protected static void NotRequested(string api)
    {
        // Sent fails through Assert.True when no such request exists, so expecting that
        // XunitException shows the API was never requested.
        Assert.ThrowsAny<Xunit.Sdk.XunitException>(() => Sent(api));
    }
}

public class FormationAndPlaybackTests : ScreenTest
{
    static void Pet(int id, int tactical, int quality = 1, int hp = 100)
    {
        // The icon name pet{id} lets asserts tell which pet a slot shows, and HP lets a test make
        // a dead pet.
        MainPlayer.mainPlayer.allPetCard[id] = new PetCard { id = id, tactical = tactical, quality = quality, HP = hp, petIcon = "pet" + id };
    }

    // The formation opened as a fight's button opens it when it was never loaded: the controller message on the game core.
    static EmBattleView Formation(battleType type, string souls = NoSouls)
    {
        // The type is set before the controller message because the formation opens for the
        // current type; for the section test, for example, lineup then posts sectiontest=42.
        MainPlayer.mainPlayer.currentBattleType = type;
        return OpenFormation(() => Globe.gameCore.SendMessage("EmBattlePanelOpenController"), souls);
    }

    [Fact]
    public void SectionTestFightOpensTheFormationWithTheServersLineup()
    {
        Pet(7, 120);
        // Pet 8 has 0 HP, so the list shows it with the dead mark.
        Pet(8, 30, hp: 0);

        EmBattleView view = Formation(battleType.SectionTest, NoSouls.Replace("'star1':'0'", "'star1':'1'"));

        Assert.Equal("42", Sent("lineup")["sectiontest"]);
        // The lineup's index 1 is stored as place 2: pet 7 maps to 2 in the section test's own
        // map.
        Assert.Equal(new Dictionary<int, int> { { 7, 2 } }, MainPlayer.mainPlayer.sectiontestPetInEmBattle);
        Assert.Equal("7", view.inBattleContent[1].name);
        Assert.Equal("pet7", view.inBattleContent[1].transform.GetChild(0).GetComponent<InitPetItemView>().iconSprite.spriteName);
        Assert.True(view.content1.Find("8").GetComponent<InitPetItemView>().haveDieMark.activeSelf);
        // Only pet 7, the placed pet, counts toward the tactical total: 120, with pet 8's 30 left
        // out.
        Assert.Equal("[ffffff]综合战力：\n120[-]", view.tacticalLabel.text);
        Assert.Equal(new[] { "xinghun_locked", "xinghun_open" }, view.isSoulInBattleIcon.Take(2).Select(s => s.spriteName));
        Assert.Equal("xinghun_open", view.haveSoulIcon[0].spriteName);
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    [Fact]
    public void PlacingAPetAndAStarSoulChangesTheFormation()
    {
        Pet(7, 120, quality: 6);
        Pet(8, 30);
        BaseData.dict_StarSoulStudyConfig[300101] = new StarSoulStudyConf { soul_icon = "soul" };
        EmBattleView view = Formation(battleType.Adventure, NoSouls.Replace("'star1':'0'", "'star1':'300101'"));

        // Pet 8 goes from the list to the first place, then soul 300101 is picked and put on the
        // second place, which holds pet 7 of quality 6.
        Click(view.content1.Find("8"));
        Click(view.inBattleContent[0].transform);
        Click(view.haveSoulIcon[0]);
        Click(view.isSoulInBattleIcon[1]);

        Assert.Equal(new Dictionary<int, int> { { 7, 2 } }, MainPlayer.mainPlayer.petInEmBattle);
        Assert.True(MainPlayer.mainPlayer.emBattleNeedSave);
        // Pet 7's 120 plus pet 8's 30 gives 150.
        Assert.Equal("[ffffff]综合战力：\n150[-]", view.tacticalLabel.text);
        // Soul 300101 is keyed by place 2, pet 7's place.
        Assert.Equal(new Dictionary<int, int> { { 2, 300101 } }, MainPlayer.mainPlayer.inBattleSoul);
        Assert.Equal("300101", view.isSoulInBattleIcon[1].spriteName);
        Assert.True(view.haveSoulIconMark[0].activeSelf);

        Answer("saveCzPet", "{'result':'OK'}");
        Answer("getVenturnPetAll", "{'result':'ec8956637a99787bd197eacd77acce5e'}");
        BaseData.dict_SceneInfo_AdventureConfig[0] = new SceneInfoConfig();
        Click(view.SaveEmBattle);
        // The save updates petInEmBattle at once, with pet 8 in place 1, before any reply has
        // arrived.
        Assert.Equal(new Dictionary<int, int> { { 7, 2 }, { 8, 1 } }, MainPlayer.mainPlayer.petInEmBattle);
        // The getVenturnPetAll reply carries a result other than the OK code, and handling it
        // produces the single tip checked last.
        RunUntil(() => tips.Count == 1);
        // The six places are posted in order as czpet1 to czpet6, with 0 for an empty place.
        Assert.Equal("[{'czpet1':'8'},{'czpet2':'7'},{'czpet3':'0'},{'czpet4':'0'},{'czpet5':'0'},{'czpet6':'0'}]".Replace('\'', '"'), Sent("saveCzPet")["pet"]);
        // The fight request carries the souls by place, with place 2 holding 300101.
        Assert.StartsWith("[{\"czpet1\":\"0\"},{\"czpet2\":\"300101\"}", Sent("getVenturnPetAll")["czpet"]);
        Assert.False(MainPlayer.mainPlayer.emBattleNeedSave);
        Assert.Equal("体力不足", tips[0]);
    }

    [Theory]
    [InlineData(battleType.Arena, 6, "当前战斗模式不能使用星魂")]
    [InlineData(battleType.Adventure, 5, "当前宠物未觉醒，不能使用星魂")]
    public void AStarSoulIsRefusedInArenaAndOnAPetNotAwakened(battleType type, int quality, string tip)
    {
        Pet(7, 120, quality);
        BaseData.dict_StarSoulStudyConfig[300101] = new StarSoulStudyConf();
        EmBattleView view = Formation(type, NoSouls.Replace("'star1':'0'", "'star1':'300101'"));

        Click(view.haveSoulIcon[0]);
        // Set between picking the soul and placing it; in both cases the soul must still stay
        // unplaced.
        MainPlayer.mainPlayer.soulCheckTemp = "3001010";
        Click(view.isSoulInBattleIcon[1]);

        // Arena refuses any soul, and an adventure refuses a quality 5 pet, where the test above
        // placed a soul on quality 6.
        Assert.Equal(tip, tips.Last());
        Assert.Empty(MainPlayer.mainPlayer.inBattleSoul);
        Assert.Equal("xinghun_open", view.isSoulInBattleIcon[1].spriteName);
    }

    /// <summary>A bounty fight on target 501 that pet 7 wins, played until the fight shows.</summary>
    PlayBattleMagicView BountyFight()
    {
        Pet(7, 120);
        // The 20 exp reappears as pet 7's EXP +20 in the results.
        MainPlayer.mainPlayer.allPetCard[7].addExp = 20;
        MainPlayer.mainPlayer.charLevle = 12;
        MainPlayer.mainPlayer.rewardBattleHeId = 501;
        // Target 501 is the bounty fought, and its config entry gives 100 gold.
        BaseData.dict_SceneInfo_RewardConfig[501] = new SceneInfoConfig { golden = 100 };
        Formation(battleType.Reward);
        // Pet 7 at 600 attack against pet 8 at 100 wins, and the char block returns level 12 with
        // char_add 50.
        return Fight("getRewardPet", "'pet':[" + Fighter(7, 600, 10) + "],'he1':[" + Fighter(8, 100, 5) + "]",
            "'char':{'char_lv':12,'charexp':0,'char_add':50,'cha_spar':0,'cha_coupon':0}");
    }

    [Fact]
    public void AFightPlaysToTheResultsWithTheRewards()
    {
        BountyFight();
        // Playback takes many frames, so the wait allows 5000 instead of the default 2000.
        RunUntil(() => Globe.AccountPanel != null && Globe.AccountPanel.activeSelf, 5000);
        AccountView results = Globe.AccountPanel.GetComponent<AccountView>();
        RunUntil(() => results.returnButton.gameObject.activeSelf);

        Assert.False(Globe.FightPanel.activeSelf);
        // The level and +50 come from the battleResult char block, and EXP +20 comes from pet 7's
        // addExp.
        Assert.Equal(new[] { "[ffffff]LV.12[-]", "[ffffff]+50[-]", "[ffffff]+440[-]", "EXP +20" },
            new[] { results.levelLabel, results.expLabel, results.goldLabel, results.petItemAddExp[0] }.Select(l => l.text));
        Assert.Equal("pet7", results.petItemList[0].iconSprite.spriteName);
        // A bounty fight's results keep the replace button disabled and hide the coupon icon.
        Assert.False(results.replaceButton.isEnabled);
        Assert.False(results.couponIcon.activeSelf);
    }

    [Theory]
    [InlineData(battleType.Arena, "returnButton", "openArena")]
    [InlineData(battleType.Reward, "returnButton", "openReward")]
    [InlineData(battleType.SectionTest, "returnButton", "openSectionTest")]
    [InlineData(battleType.Adventure, "replaceButton", "openVenture")]
    public void ClosingTheResultsOfAWinOrFightingAgainReopensTheFeature(battleType type, string button, string api)
    {
        BountyFight();
        RunUntil(() => Globe.AccountPanel != null && Globe.AccountPanel.GetComponent<AccountView>().returnButton.gameObject.activeSelf, 5000);
        AccountView results = Globe.AccountPanel.GetComponent<AccountView>();
        // The results close as they would after a won fight of that feature.
        MainPlayer.mainPlayer.currentBattleType = type;
        MainPlayer.mainPlayer.currentSceneNodeId = MainPlayer.mainPlayer.currentSelectSceneId = 110112;

        // Only the adventure case presses replaceButton; the other cases press return.
        Click(button == "returnButton" ? results.returnButton : results.replaceButton);
        Host.Frame();

        // Each feature's open API posts the signed-in player's char_id 42.
        Assert.Equal("42", Sent(api)["char_id"]);
        Assert.False(results.gameObject.activeSelf);
    }

    [Fact]
    public void ClosingTheResultsOfAWonPlunderReopensTheDiggingsWithoutAsking()
    {
        // The diggings open with no mine at work and five plunders left.
        Answer("opendiggings", "{'result':'OK','diggings':{'diggings_id':'0','my_resource':'0','lost_resource':'0','attack_num':'5','time':'0',"
            + "'search_char':{'defend_char1':'0','defend_char2':'0','defend_char3':'0','get_resource':'0','foe':'0','foeunion':'0','spar':'0','union_donate':'0'},"
            + "'diggings_num':'0','defend_char1':'0','defend_char2':'0','defend_char3':'0'}}");
        MainPlayer.mainPlayer.charLevle = 25;
        // Search-cost entries under 5 and 4, the plunder counts before and after the fight.
        BaseData.dict_diggingsScerchGoldConfig[5] = BaseData.dict_diggingsScerchGoldConfig[4] = new DiggingsScerchGoldConf { scerch_cost = 100 };
        main.SendMessage("DiggingsOpen", main.gameObject);
        RunUntil(() => Globe.DiggingsPanel != null && Globe.DiggingsPanel.activeSelf);
        DiggingsView diggings = Globe.DiggingsPanel.GetComponent<DiggingsView>();
        BountyFight();
        RunUntil(() => Globe.AccountPanel != null && Globe.AccountPanel.GetComponent<AccountView>().returnButton.gameObject.activeSelf, 5000);
        // The diggings panel is hidden first, so the assert below shows that closing the results
        // brought it back.
        Globe.DiggingsPanel.SetActive(false);
        MainPlayer.mainPlayer.currentBattleType = battleType.BlunderAttack;
        // The count 4 is what the label shows as 4/20.
        MainPlayer.mainPlayer.attackOtherDiggingsCount = 4;
        // The form of the last opendiggings request is kept, and Assert.Same later shows that no
        // new one was sent.
        Dictionary<string, string> opened = Sent("opendiggings");

        Click(Globe.AccountPanel.GetComponent<AccountView>().returnButton);
        Host.Frame();

        Assert.True(diggings.gameObject.activeSelf);
        Assert.True(diggings.mineOrPlunderPanel.activeSelf);
        Assert.Equal("4/20", diggings.plunderCountLabel.text);
        Assert.False(Globe.AccountPanel.activeSelf);
        Assert.Same(opened, Sent("opendiggings"));
    }

    [Theory]
    [InlineData(0, 29, 1, 1, "2倍战斗加速，30级开放，或充值成为VIP享受此特权")]
    [InlineData(0, 30, 1, 2, null)]
    [InlineData(0, 39, 2, 2, "3倍战斗加速，40级开放，或充值成为VIP5享受此特权")]
    [InlineData(5, 1, 2, 3, null)]
    [InlineData(1, 1, 3, 1, null)]
    public void SpeedUpNeedsLevelOrVip(int vip, int level, int speed, int after, string tip)
    {
        PlayBattleMagicView fight = BountyFight();
        MainPlayer.mainPlayer.vip_level = vip;
        MainPlayer.mainPlayer.charLevle = level;
        PlayerPrefs.SetInt("speed", speed);
        // Time scale is reset so that the assert reads only what the click set.
        Time.timeScale = 1;

        Click(fight.addSpeedButton);

        // Traced: level 29 at speed 1 stays at 1 with the level-30 tip; level 30 goes from 1 to 2;
        // vip 5 goes from 2 to 3; speed 3 goes back to 1.
        Assert.Equal(after, PlayerPrefs.GetInt("speed", 1));
        Assert.Equal(tip, tips.SingleOrDefault());
        // A refused speed-up leaves timeScale at 1; otherwise timeScale equals the new speed.
        Assert.Equal(tip == null ? after : 1, Time.timeScale);
    }

    [Theory]
    [InlineData(29, "战斗跳过功能，30级开放，或充值成为VIP5享受此特权")]
    [InlineData(30, null)]
    public void SkippingAStageFightNeedsLevel30OrVipAndShowsTheResults(int level, string tip)
    {
        Pet(7, 120);
        MainPlayer.mainPlayer.currentSelectSceneId = 110111;
        // Scene 110111 is the stage chosen above, and monster 8's wolf icon belongs to the enemy
        // fighter 8.
        BaseData.dict_SceneInfo_AdventureConfig[110111] = new SceneInfoConfig { golden = 70, scene_model1 = 172001 };
        BaseData.dict_MonsterInfoConfig[8] = new PetCard { petIcon = "wolf" };
        Formation(battleType.Adventure);
        PlayBattleMagicView fight = Fight("getVenturnPetAll", "'pet':[" + Fighter(7, 600, 10) + "],'he1':[" + Fighter(8, 100, 5) + "],'he2':[],'he3':[]",
            "'char':{'char_lv':1,'charexp':0,'char_add':0,'cha_spar':0,'cha_coupon':0,'physical':'40'}");
        MainPlayer.mainPlayer.charLevle = level;
        // The skip button shows at any level; the level check happens on the click.
        Assert.True(fight.passFightButton.gameObject.activeSelf);

        Click(fight.passFightButton);
        Host.Frame();

        Assert.Equal(tip, tips.SingleOrDefault());
        // An allowed skip destroys the fight panel and shows the results; a refused one keeps the
        // fight and only sends the tip.
        Assert.Equal(tip == null, Globe.FightPanel == null);
        Assert.Equal(tip == null, Globe.AccountPanel != null && Globe.AccountPanel.activeSelf);
    }
}
