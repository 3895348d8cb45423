using System.Collections.Generic;
using UnityEngine;
using Xunit;
using _BaseData;

public class BattleTests : GameTest
{
    const string OK = "f899139df5e1059396431415e770c6dd";
    const string Result = "{\"result\":\"" + OK + "\",\"star_soul_cz_char\":{\"need_exp\":0,\"star1\":0,\"star2\":0,\"star3\":0,\"star4\":0},"
        + "\"char\":{\"char_lv\":1,\"charexp\":0,\"char_add\":0,\"cha_spar\":0,\"cha_coupon\":0},\"drop\":[]}";

    // Always hits, never crits: the stronger attack decides.
    static string Pet(int attack, int speed)
    {
        return "{\"pet_id\":7,\"pet_type\":1,\"pet_quality\":1,\"pet_grade\":1,\"pet_lv\":1,\"pet_hpmax\":1000,\"pet_hp\":800,\"pet_physicalattack\":" + attack
            + ",\"pet_physicaldef\":0,\"pet_magicattack\":0,\"pet_magicdef\":0,\"pet_hit\":1,\"pet_dodge\":0,\"pet_crit\":0,\"pet_toughness\":0,\"pet_attackspeed\":" + speed
            + ",\"pet_tactical\":0,\"star_soul\":0}";
    }

    // The formation panel as its prefab gives it, pet 7 in the first place: save and fight, then play the fight back to the results.
    static void SaveAndFight(battleType type, string api, int mine, int his)
    {
        Reply(api, "{\"result\":\"" + OK + "\",\"pet\":[" + Pet(mine, 10) + "],\"he1\":[" + Pet(his, 5) + "]}");
        Reply("battleResult", Result);
        MainPlayer.mainPlayer.currentBattleType = type;
        MainPlayer.mainPlayer.allPetCard[7] = new PetCard { id = 7, HP = 800 };
        MainPlayer.mainPlayer.petInEmBattle = new Dictionary<int, int> { { 7, 1 } };
        MainPlayer.mainPlayer.sectiontestPetInEmBattle = MainPlayer.mainPlayer.petInEmBattle;
        BaseData.dict_PetConfig[1] = new PetCard();
        BaseData.dict_Sceneinfo_SectionTestConfig[0] = new Sceneinfo_SectionTestConf();
        _BaseConfig.GameData.DictSkillTemplate[27010101] = new _BaseConfig.MwSkillTemplate { SkillId = 27010101, MagicID = 1 };
        _BaseConfig.GameData.Dict_MagicID[1] = new _BaseConfig.MagicData();
        Globe.allMagicObject["T210002"] = new GameObject("T210002");
        foreach (string clip in new[] { "attack_0", "damage_1", "damage_2" })
            Globe.AllBattleAudio[clip] = new AudioClip();
        Globe.UICamera = new GameObject("UICamera");
        Globe.LoadingPanel = new GameObject("LoadingPanel");
        Globe.ArenaPanel = new GameObject("ArenaPanel");
        Globe.BackGroundAudio = new GameObject("BackGroundAudio").AddComponent<AudioSource>();
        Globe.AccountPanel = new GameObject("AccountPanel");
        Globe.AccountPanel.SetActive(false);
        // The fight panel, hidden until the main panel opens it, with the twelve slot anchors.
        Globe.FightPanel = new GameObject("FightPanel");
        Globe.FightPanel.SetActive(false);
        PlayBattleMagicView fight = Globe.FightPanel.AddComponent<PlayBattleMagicView>();
        for (int i = 1; i <= 12; i++)
            fight._dummystemp.Add(new GameObject("dummy" + i).transform);
        CreateGameCore();
        new GameObject("MainPanel").AddComponent<MainView>();
        EmBattleView view = new GameObject("EmBattlePanel").AddComponent<EmBattleView>();
        view.itemInstance.AddComponent<BoxCollider>();
        view.itemInstance.AddComponent<InitPetItemView>();
        view.content1.gameObject.AddComponent<UIGrid>();
        view.inBattleContent.Add(new GameObject("place1"));
        view.isSoulInBattleIcon = new List<UISprite>();
        view.haveSoulIcon = new List<UISprite>();
        view.haveSoulIconMark = new List<GameObject>();
        Globe.EmBattlePanel = view.gameObject;
        view.SendMessage("EmBattleOpenSucceed");
        Host.RunFrames(1);

        UIEventListener.Get(view.SaveEmBattle.gameObject).onClick(view.SaveEmBattle.gameObject);
        RunUntil(() => Globe.FightPanel.activeSelf);
        // Card prefabs are art Resources.Load lacks here: the cards are given before they spawn.
        foreach (PetCard pet in new[] { MainPlayer.mainPlayer.myBattlePetCard[1, 0], MainPlayer.mainPlayer.heBattlePetCard_Group1[1, 0] })
        {
            pet.petCard = new GameObject("PetCard");
            pet.petCard.AddComponent<TweenPosition>();
        }
        RunUntil(() => Globe.AccountPanel.activeSelf);
        Assert.Equal(MainPlayer.mainPlayer.allBattleInfo[MainPlayer.mainPlayer.allBattleInfo.Count - 1].roundCount.ToString(), fight.goldLabel.text);
    }

    [Theory]
    [InlineData(600, 100, "1")]
    [InlineData(100, 600, "0")]
    public void ArenaFightPostsTheComputedResultAndPlaysToTheResults(int mine, int his, string result)
    {
        SaveAndFight(battleType.Arena, "getArena", mine, his);

        Assert.Equal(result, Sent("battleResult")["result"]);
        PetCard loser = result == "1" ? MainPlayer.mainPlayer.heBattlePetCard_Group1[1, 0] : MainPlayer.mainPlayer.myBattlePetCard[1, 0];
        Assert.Equal(0, loser.HP);
    }

    [Fact]
    public void SectionTestFightPostsRemainingHp()
    {
        SaveAndFight(battleType.SectionTest, "getSectionTestPetAll", 500, 100);

        // 500 a blow kills the 1000 HP opponent in its second round, after one blow of 100 on 800 HP.
        Assert.Equal("1", Sent("battleResult")["result"]);
        Assert.Equal("{\"7\":700}", Sent("battleResult")["pet"]);
        Assert.Equal(3, MainPlayer.mainPlayer.allBattleInfo.Count);
    }
}
