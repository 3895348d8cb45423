/*
 * Drives arena and section-test fights end to end on the main screen set up by ScreenTest. Each
 * test serves the feature's replies and opens the formation through that feature's own trigger.
 * FightToTheResults then saves the formation and fights two one-pet sides whose attacks the test
 * chooses, and runs until the results panel shows. The tests finally check the form fields the
 * game posted, the win or loss it worked out, and the HP left.
 */
using System;
using UnityEngine;
using Xunit;
using _BaseData;

public class BattleTests : ScreenTest
{
    // The formation opens with pet 7 in the second place: save and fight pet 7 against one opponent, then play the fight back to the results.
    void FightToTheResults(string api, int mine, int his, Action open)
    {
        // Pet 7 must be among the player's cards before the formation opens, because the lineup
        // reply places it in the second place.
        MainPlayer.mainPlayer.allPetCard[7] = new PetCard { id = 7, HP = 800 };
        // Gives the current section-test mark an empty config entry, so looking up that mark finds
        // a value.
        BaseData.dict_Sceneinfo_SectionTestConfig[MainPlayer.mainPlayer.sectionTestMark] = new Sceneinfo_SectionTestConf();
        OpenFormation(open);

        PlayBattleMagicView fight = Fight(api, "'pet':[" + Fighter(7, mine, 10) + "],'he1':[" + Fighter(7, his, 5) + "]");
        RunUntil(() => Globe.AccountPanel != null && Globe.AccountPanel.activeSelf, 5000);

        // After playback, the fight view's gold label shows the round count of the last recorded
        // battle info.
        Assert.Equal(MainPlayer.mainPlayer.allBattleInfo[MainPlayer.mainPlayer.allBattleInfo.Count - 1].roundCount.ToString(), fight.goldLabel.text);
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

        // The first match-enemy button fights the only opponent in the openArena reply, and its
        // cha_id 77 is posted as hechar_id.
        FightToTheResults("getArena", mine, his, () => Click(Globe.ArenaPanel.GetComponent<ArenaView>().matchEnemyButton[0]));

        Assert.Equal("77", Sent("getArena")["hechar_id"]);
        Assert.Equal(result, Sent("battleResult")["result"]);
        // At 600 against 100 the player wins (result 1), so the opponent's pet at [1,0] must reach
        // 0 HP; at 100 against 600, the player's own pet at [1,0] must.
        PetCard loser = result == "1" ? MainPlayer.mainPlayer.heBattlePetCard_Group1[1, 0] : MainPlayer.mainPlayer.myBattlePetCard[1, 0];
        Assert.Equal(0, loser.HP);
    }

    [Fact]
    public void SectionTestFightPostsRemainingHp()
    {
        // As the section test's fight button does.
        MainPlayer.mainPlayer.currentBattleType = battleType.SectionTest;

        // The controller message opens the formation for the battle type set just above.
        FightToTheResults("getSectionTestPetAll", 500, 100, () => Globe.gameCore.SendMessage("EmBattlePanelOpenController"));

        // 500 a blow kills the 1000 HP opponent in its second round, after one blow of 100 on 800 HP.
        Assert.Equal("1", Sent("battleResult")["result"]);
        // The pet field maps pet 7 to the HP it has left: 800 less one blow of 100 is 700.
        Assert.Equal("{\"7\":700}", Sent("battleResult")["pet"]);
        Assert.Equal(3, MainPlayer.mainPlayer.allBattleInfo.Count);
    }
}
