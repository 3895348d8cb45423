// Formation and results (JOBS.md 27-32; the fights of 34, 37, 40 and 47 open it), with the setup the feature screens' tests share.
using System;
using System.Collections.Generic;
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

/// <summary>The game core, a main screen answering its messages (its Start left out), the tips it is sent.</summary>
public abstract class ScreenTest : GameTest
{
    protected readonly MainView main;
    protected readonly List<string> tips = new List<string>();

    protected ScreenTest()
    {
        main = CreateMainScreen();
        // OpereteTips shows its text on a prefab that is not written: the tips are taken where they reach the panel.
        main.gameObject.AddComponent<Tips>().list = tips;
        BaseData.dict_vipPrivilegeConfig[0] = new VipPrivilegeConf();
    }

    class Tips : MonoBehaviour
    {
        public List<string> list;
        void OpereteTips(List<string> tip) { list.Add(tip[0]); }
    }

    /// <summary>Reply with ' for " and OK for the OK code.</summary>
    protected static void Answer(string api, string json)
    {
        Reply(api, json.Replace('\'', '"').Replace("OK", "f899139df5e1059396431415e770c6dd"));
    }

    /// <summary>A panel as its prefab gives it: inactive until the game opens it, wired first.</summary>
    protected static T Panel<T>(Action<T> wire) where T : MonoBehaviour
    {
        GameObject panel = new GameObject(typeof(T).Name);
        panel.SetActive(false);
        T view = panel.AddComponent<T>();
        wire(view);
        return view;
    }

    /// <summary>n components named 0..n-1, each under its own parent as in a grid.</summary>
    protected static List<T> Some<T>(int n) where T : Component
    {
        return Enumerable.Range(0, n).Select(i =>
        {
            T c = new GameObject(i.ToString()).AddComponent<T>();
            c.transform.parent = new GameObject("cell").transform;
            return c;
        }).ToList();
    }

    protected static List<GameObject> Objects(int n)
    {
        return Some<Transform>(n).Select(t => t.gameObject).ToList();
    }

    /// <summary>A scene effect as its bundle gives it: children with renderers.</summary>
    protected static GameObject Magic(string name, params string[] children)
    {
        GameObject magic = new GameObject(name);
        foreach (string path in children.DefaultIfEmpty("t01"))
        {
            Transform parent = magic.transform;
            foreach (string part in path.Split('/'))
            {
                Transform child = parent.Find(part) ?? new GameObject(part).transform;
                child.parent = parent;
                parent = child;
            }
            parent.gameObject.AddComponent<Renderer>();
        }
        return magic;
    }

    protected static void Click(Component button)
    {
        button.gameObject.SendMessage("OnClick");
    }

    protected static void Counter(UILabel label)
    {
        label.gameObject.AddComponent<TimeCount>().timeLable = label;
    }

    protected static void NotRequested(string api)
    {
        Assert.ThrowsAny<Xunit.Sdk.XunitException>(() => Sent(api));
    }
}

public class FormationAndPlaybackTests : ScreenTest
{
    static void Pet(int id, int tactical, int quality = 1, int hp = 100)
    {
        MainPlayer.mainPlayer.allPetCard[id] = new PetCard { id = id, tactical = tactical, quality = quality, HP = hp, petIcon = "pet" + id };
    }

    static EmBattleView Formation()
    {
        EmBattleView view = Panel<EmBattleView>(v =>
        {
            v.itemInstance.AddComponent<BoxCollider>();
            v.itemInstance.AddComponent<InitPetItemView>();
            v.content1.gameObject.AddComponent<UIGrid>();
            v.inBattleContent = Objects(6);
            v.isSoulInBattleIcon = Some<UISprite>(6);
            v.haveSoulIcon = Some<UISprite>(4);
            v.haveSoulIconMark = Objects(4);
        });
        Globe.EmBattlePanel = view.gameObject;
        return view;
    }

    [Fact]
    public void SectionTestFightOpensTheFormationWithTheServersLineup()
    {
        Answer("lineup", "{'result':'OK','char':['0','7','0','0','0','0'],'star_soul_cz_char':{'need_exp':'5','star1':'1','star2':'0','star3':'0','star4':'0'}}");
        Pet(7, 120);
        Pet(8, 30, hp: 0);
        EmBattleView view = Formation();
        SectionTestView section = Panel<SectionTestView>(v => v.monsterItem = Objects(5));

        section.SendMessage("GoBattleButtonCilck", section.goBattleButton.gameObject);
        RunUntil(() => view.gameObject.activeSelf);

        Assert.Equal("42", Sent("lineup")["sectiontest"]);
        Assert.Equal(new Dictionary<int, int> { { 7, 2 } }, MainPlayer.mainPlayer.sectiontestPetInEmBattle);
        Assert.Equal("7", view.inBattleContent[1].name);
        Assert.Equal("pet7", view.inBattleContent[1].transform.GetChild(0).GetComponent<InitPetItemView>().iconSprite.spriteName);
        Assert.True(view.content1.Find("8").GetComponent<InitPetItemView>().haveDieMark.activeSelf);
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
        MainPlayer.mainPlayer.petInEmBattle = new Dictionary<int, int> { { 7, 1 } };
        MainPlayer.mainPlayer.currentHaveStudySoul = new List<int> { 300101, 0, 0, 0 };
        BaseData.dict_StarSoulStudyConfig[300101] = new StarSoulStudyConf { soul_icon = "soul" };
        MainPlayer.mainPlayer.currentBattleType = battleType.Adventure;
        EmBattleView view = Formation();
        view.gameObject.SetActive(true);
        view.SendMessage("EmBattleOpenSucceed");
        Host.Frame();

        Click(view.content1.Find("8"));
        Click(view.inBattleContent[1].transform);
        Click(view.haveSoulIcon[0]);
        Click(view.isSoulInBattleIcon[0]);

        Assert.Equal(new Dictionary<int, int> { { 7, 1 }, { 8, 2 } }, MainPlayer.mainPlayer.petInEmBattle);
        Assert.True(MainPlayer.mainPlayer.emBattleNeedSave);
        Assert.Equal("[ffffff]综合战力：\n150[-]", view.tacticalLabel.text);
        Assert.Equal(new Dictionary<int, int> { { 1, 300101 } }, MainPlayer.mainPlayer.inBattleSoul);
        Assert.Equal("300101", view.isSoulInBattleIcon[0].spriteName);
        Assert.True(view.haveSoulIconMark[0].activeSelf);

        Answer("saveCzPet", "{'result':'OK'}");
        Answer("getVenturnPetAll", "{'result':'ec8956637a99787bd197eacd77acce5e'}");
        BaseData.dict_SceneInfo_AdventureConfig[0] = new SceneInfoConfig();
        Click(view.SaveEmBattle);
        RunUntil(() => tips.Count == 1);
        Assert.Equal("[{'czpet1':'7'},{'czpet2':'8'},{'czpet3':'0'},{'czpet4':'0'},{'czpet5':'0'},{'czpet6':'0'}]".Replace('\'', '"'), Sent("saveCzPet")["pet"]);
        Assert.StartsWith("[{\"czpet1\":\"300101\"}", Sent("getVenturnPetAll")["czpet"]);
        Assert.False(MainPlayer.mainPlayer.emBattleNeedSave);
        Assert.Equal("体力不足", tips[0]);
    }

    [Theory]
    [InlineData("OPenEmBattlePanel", battleType.Adventure)]
    [InlineData("SelectArenaEnemy", battleType.Arena)]
    [InlineData("ResquestEmBattleData", battleType.Reward)]
    [InlineData("AttackButtonClick", battleType.BlunderAttack)]
    public void AStageArenaBountyOrPlunderFightOpensTheFormationWithTheServersLineup(string handler, battleType type)
    {
        Answer("lineup", "{'result':'OK','char':['0','7','0','0','0','0'],'star_soul_cz_char':{'need_exp':'0','star1':'0','star2':'0','star3':'0','star4':'0'}}");
        Pet(7, 120);
        BaseData.dict_SceneInfo_AdventureConfig[0] = new SceneInfoConfig();
        MainPlayer.mainPlayer.currentBattleType = battleType.Adventure;
        MainPlayer.mainPlayer.arenaCurrentCount = MainPlayer.mainPlayer.rewardCurrentCount = MainPlayer.mainPlayer.plunderData.canGetGold = 1;
        EmBattleView view = Formation();
        MonoBehaviour entry = handler == "OPenEmBattlePanel" ? Panel<AdventureDesView>(v => { }) : handler == "SelectArenaEnemy" ? Panel<ArenaView>(v => { })
            : handler == "ResquestEmBattleData" ? Panel<RewardView>(v => { }) : Panel<DiggingsView>(v => { });

        entry.SendMessage(handler, new GameObject("1501"));
        RunUntil(() => view.gameObject.activeSelf);

        Assert.Equal(type, MainPlayer.mainPlayer.currentBattleType);
        Assert.False(Sent("lineup").ContainsKey("sectiontest"));
        Assert.Equal(new Dictionary<int, int> { { 7, 2 } }, MainPlayer.mainPlayer.petInEmBattle);
        Assert.Equal("7", view.inBattleContent[1].name);
    }

    [Theory]
    [InlineData(battleType.Arena, 6, "当前战斗模式不能使用星魂")]
    [InlineData(battleType.Adventure, 5, "当前宠物未觉醒，不能使用星魂")]
    public void AStarSoulIsRefusedInArenaAndOnAPetNotAwakened(battleType type, int quality, string tip)
    {
        Pet(7, 120, quality);
        MainPlayer.mainPlayer.petInEmBattle = new Dictionary<int, int> { { 7, 1 } };
        MainPlayer.mainPlayer.currentHaveStudySoul = new List<int> { 300101, 0, 0, 0 };
        BaseData.dict_StarSoulStudyConfig[300101] = new StarSoulStudyConf();
        EmBattleView view = Formation();
        view.gameObject.SetActive(true);
        view.SendMessage("EmBattleOpenSucceed");
        MainPlayer.mainPlayer.currentBattleType = type;

        view.SendMessage("HaveSoulIconClick", view.haveSoulIcon[0].gameObject);
        MainPlayer.mainPlayer.soulCheckTemp = "3001010";
        view.SendMessage("IsSoulInBattleIconClick", view.isSoulInBattleIcon[0].gameObject);

        Assert.Equal(tip, tips.Last());
        Assert.Empty(MainPlayer.mainPlayer.inBattleSoul);
        Assert.Equal("xinghun_open", view.isSoulInBattleIcon[0].spriteName);
    }

    AccountView Results()
    {
        Globe.BackGroundAudio = new GameObject("BackGroundAudio").AddComponent<AudioSource>();
        Globe.BackGroundAudio.gameObject.AddComponent<AudioManager>();
        Globe.AllBattleAudio["succeed"] = new AudioClip();
        Pet(7, 120);
        MainPlayer.mainPlayer.allPetCard[7].addExp = 20;
        MainPlayer.mainPlayer.petInEmBattle = new Dictionary<int, int> { { 7, 1 } };
        AccountView view = Panel<AccountView>(v =>
        {
            v.petItemList = Some<InitPetItemView>(1);
            v.petItemAddExp = Some<UILabel>(1);
            v.returnButton.gameObject.SetActive(false);
        });
        Globe.AccountPanel = view.gameObject;
        return view;
    }

    [Fact]
    public void SkippingTheFightShowsTheResultsWithTheRewards()
    {
        MainPlayer.mainPlayer.vip_level = 1;
        MainPlayer.mainPlayer.charLevle = 12;
        MainPlayer.mainPlayer.currentBattleType = battleType.Reward;
        MainPlayer.mainPlayer.accountInfo = new AccountInfo { charAddExp = 50, goldAdd = 300 };
        AccountView results = Results();
        PlayBattleMagicView fight = new GameObject("FightPanel").AddComponent<PlayBattleMagicView>();
        Globe.FightPanel = fight.gameObject;
        Host.Frame();

        Click(fight.passFightButton);
        RunUntil(() => results.returnButton.gameObject.activeSelf);

        Assert.Null(Globe.FightPanel);
        Assert.Equal(new[] { "[ffffff]LV.12[-]", "[ffffff]+50[-]", "[ffffff]+300[-]", "EXP +20" },
            new[] { results.levelLabel, results.expLabel, results.goldLabel, results.petItemAddExp[0] }.Select(l => l.text));
        Assert.Equal("pet7", results.petItemList[0].iconSprite.spriteName);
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
        MainPlayer.mainPlayer.currentBattleType = type;
        MainPlayer.mainPlayer.currentSceneNodeId = MainPlayer.mainPlayer.currentSelectSceneId = 110112;
        Globe.AdventureDesPanel = new GameObject("AdventureDesPanel");
        AccountView results = Results();
        results.gameObject.SetActive(true);
        Host.Frame();

        Click(button == "returnButton" ? results.returnButton : results.replaceButton);
        Host.Frame();

        Assert.Equal("42", Sent(api)["char_id"]);
        Assert.False(results.gameObject.activeSelf);
    }

    [Fact]
    public void ClosingTheResultsOfAWonPlunderReopensTheDiggingsWithoutAsking()
    {
        MainPlayer.mainPlayer.currentBattleType = battleType.BlunderAttack;
        MainPlayer.mainPlayer.attackOtherDiggingsCount = 4;
        BaseData.dict_diggingsScerchGoldConfig[4] = new DiggingsScerchGoldConf { scerch_cost = 100 };
        DiggingsView diggings = Panel<DiggingsView>(v => { v.haveDefenderSprite = Some<UISprite>(3); v.noDefenderSprite = Some<UISprite>(3); });
        Globe.DiggingsPanel = diggings.gameObject;
        AccountView results = Results();
        results.gameObject.SetActive(true);
        Host.Frame();

        Click(results.returnButton);
        Host.Frame();

        Assert.True(diggings.gameObject.activeSelf);
        Assert.True(diggings.mineOrPlunderPanel.activeSelf);
        Assert.Equal("4/20", diggings.plunderCountLabel.text);
        Assert.False(results.gameObject.activeSelf);
        NotRequested("opendiggings");
    }

    [Theory]
    [InlineData(0, 29, 1, 1, "2倍战斗加速，30级开放，或充值成为VIP享受此特权")]
    [InlineData(0, 30, 1, 2, null)]
    [InlineData(0, 39, 2, 2, "3倍战斗加速，40级开放，或充值成为VIP5享受此特权")]
    [InlineData(5, 1, 2, 3, null)]
    [InlineData(1, 1, 3, 1, null)]
    public void SpeedUpNeedsLevelOrVip(int vip, int level, int speed, int after, string tip)
    {
        MainPlayer.mainPlayer.vip_level = vip;
        MainPlayer.mainPlayer.charLevle = level;
        PlayerPrefs.SetInt("speed", speed);
        PlayBattleMagicView fight = new GameObject("FightPanel").AddComponent<PlayBattleMagicView>();
        Host.Frame();

        Click(fight.addSpeedButton);

        Assert.Equal(after, PlayerPrefs.GetInt("speed", 1));
        Assert.Equal(tip, tips.SingleOrDefault());
        Assert.Equal(tip == null ? after : 1, Time.timeScale);
    }

    [Fact]
    public void SkipBelowLevel30WithoutVipOnlyTips()
    {
        MainPlayer.mainPlayer.charLevle = 29;
        PlayBattleMagicView fight = new GameObject("FightPanel").AddComponent<PlayBattleMagicView>();
        Globe.FightPanel = fight.gameObject;
        Host.Frame();

        Click(fight.passFightButton);

        Assert.Equal("战斗跳过功能，30级开放，或充值成为VIP5享受此特权", tips.Single());
        Assert.NotNull(Globe.FightPanel);
    }
}
