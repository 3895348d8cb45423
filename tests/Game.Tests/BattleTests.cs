using System.Collections.Generic;
using UnityEngine;
using Xunit;
using _BaseData;

public class BattleTests : ScreenTest
{
    const string Result = "{'result':'OK','star_soul_cz_char':{'need_exp':0,'star1':0,'star2':0,'star3':0,'star4':0},"
        + "'char':{'char_lv':1,'charexp':0,'char_add':0,'cha_spar':0,'cha_coupon':0},'drop':[]}";

    // Always hits, never crits: the stronger attack decides.
    static string Fighter(int attack, int speed)
    {
        return "{'pet_id':7,'pet_type':1,'pet_quality':1,'pet_grade':1,'pet_lv':1,'pet_hpmax':1000,'pet_hp':800,'pet_physicalattack':" + attack
            + ",'pet_physicaldef':0,'pet_magicattack':0,'pet_magicdef':0,'pet_hit':1,'pet_dodge':0,'pet_crit':0,'pet_toughness':0,'pet_attackspeed':" + speed
            + ",'pet_tactical':0,'star_soul':0}";
    }

    // The formation opens from its prefab with pet 7 in the first place: save and fight, then play the fight back to the results.
    void SaveAndFight(string api, int mine, int his, System.Action open)
    {
        Answer("lineup", "{'result':'OK','char':['7','0','0','0','0','0'],'star_soul_cz_char':{'need_exp':'0','star1':'0','star2':'0','star3':'0','star4':'0'}}");
        Answer(api, "{'result':'OK','pet':[" + Fighter(mine, 10) + "],'he1':[" + Fighter(his, 5) + "]}");
        Answer("battleResult", Result);
        MainPlayer.mainPlayer.allPetCard[7] = new PetCard { id = 7, HP = 800 };
        BaseData.dict_PetConfig[1] = new PetCard();
        BaseData.dict_Sceneinfo_SectionTestConfig[0] = new Sceneinfo_SectionTestConf();
        _BaseConfig.GameData.DictSkillTemplate[27010101] = new _BaseConfig.MwSkillTemplate { SkillId = 27010101, MagicID = 1 };
        _BaseConfig.GameData.Dict_MagicID[1] = new _BaseConfig.MagicData();
        open();
        RunUntil(() => Globe.EmBattlePanel != null && Globe.EmBattlePanel.activeSelf);
        EmBattleView view = Globe.EmBattlePanel.GetComponent<EmBattleView>();
        Host.Frame();

        Click(view.SaveEmBattle);
        RunUntil(() => Globe.AccountPanel != null && Globe.AccountPanel.activeSelf, 5000);

        Assert.Equal(MainPlayer.mainPlayer.allBattleInfo[MainPlayer.mainPlayer.allBattleInfo.Count - 1].roundCount.ToString(),
            Globe.FightPanel.GetComponent<PlayBattleMagicView>().goldLabel.text);
    }

    [Theory]
    [InlineData(600, 100, "1")]
    [InlineData(100, 600, "0")]
    public void ArenaFightPostsTheComputedResultAndPlaysToTheResults(int mine, int his, string result)
    {
        Answer("openArena", "{'result':'OK','char':{'cha_rank':'5','cha_coupon':'0','cha_id':'42','cha_name':'Me','cha_lv':'30'},'num':'7','time':'0','rank':[],"
            + "'he':[{'cha_name':'Foe','cha_id':'77','cha_job':'1','cha_lv':'30','cha_rank':'4','battle':'900','cha_sex':'0','cha_wincount':'3'}]}");
        main.SendMessage("ArenaTriggerButtonClick", main.gameObject);
        RunUntil(() => Globe.ArenaPanel != null);
        Host.Frame();

        SaveAndFight("getArena", mine, his, () => Click(Globe.ArenaPanel.GetComponent<ArenaView>().matchEnemyButton[0]));

        Assert.Equal("77", Sent("getArena")["hechar_id"]);
        Assert.Equal(result, Sent("battleResult")["result"]);
        PetCard loser = result == "1" ? MainPlayer.mainPlayer.heBattlePetCard_Group1[1, 0] : MainPlayer.mainPlayer.myBattlePetCard[1, 0];
        Assert.Equal(0, loser.HP);
    }

    [Fact]
    public void SectionTestFightPostsRemainingHp()
    {
        // As the section test's fight button does.
        MainPlayer.mainPlayer.currentBattleType = battleType.SectionTest;

        SaveAndFight("getSectionTestPetAll", 500, 100, () => Globe.gameCore.SendMessage("EmBattlePanelOpenController"));

        // 500 a blow kills the 1000 HP opponent in its second round, after one blow of 100 on 800 HP.
        Assert.Equal("1", Sent("battleResult")["result"]);
        Assert.Equal("{\"7\":700}", Sent("battleResult")["pet"]);
        Assert.Equal(3, MainPlayer.mainPlayer.allBattleInfo.Count);
    }
}
