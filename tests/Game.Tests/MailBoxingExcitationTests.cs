// Mail, the boxing match and excitation from the main screen, through the panels the game opens.
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

public class MailBoxingExcitationTests : GameTest
{
    /// <summary>
    /// The result value every reply in these tests carries. Json puts it wherever a reply text says
    /// OK.
    /// </summary>
    const string Ok = "f899139df5e1059396431415e770c6dd";
    /// <summary>
    /// Built by the constructor. xunit creates a new instance for each test, so every fact starts
    /// from its own main screen.
    /// </summary>
    readonly MainView main;

    public MailBoxingExcitationTests()
    {
        main = CreateMainScreen();
        // Item 201001 is the mail's attachment, shown with the icon "stone".
        BaseData.dict_ItemData[201001] = new ItemDataConfig { itemID = 201001, itemType = 2001, itemIcon = "stone", itemQuality = 2, itemName = "Stone" };
        BaseData.dict_vipPrivilegeConfig[0] = new VipPrivilegeConf { add_boxing = { 0 } };
        // Match type 1001. The boxing assertions expect its price 1000, its earning 20000 shown as
        // "2万", and its num 3 as the maximum in the count label.
        BaseData.dict_BoxingMatchConfig[1001] = new BoxingMatchConf { go_type = 1, go_price = 1000, earning_type = 1, earning = 20000, num = 3 };
    }

    /// <summary>
    /// Lets replies be written with single quotes. Each quote becomes a double quote and every "OK"
    /// becomes the Ok constant, so no other text in a reply may contain the letters OK.
    /// </summary>
    static string Json(string text) { return text.Replace('\'', '"').Replace("OK", Ok); }

    /// <summary>
    /// Reads the label of the shared tips dialog.
    /// </summary>
    static string Tip() { return Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text; }

    /// <summary>
    /// The panel is passed as a function so the Globe field is read again on each poll. The field
    /// is only filled once the game creates the panel, which may exist while still hidden.
    /// </summary>
    static T Opened<T>(System.Func<GameObject> panel) where T : Component
    {
        RunUntil(() => panel() != null && panel().activeSelf);
        return panel().GetComponent<T>();
    }

    // ---- mail ----

    EmailView OpenMailbox()
    {
        // Queued before the trigger so the reply is ready when the mailbox asks for it. Mail 5 has
        // 100 in accessory1, nothing in accessory2, and two of item 201001 in the first of three
        // goods slots.
        Reply("openEmail", Json("{'result':'OK','email':[{'email_title':'Gift','mail_id':'5','sender_id':'1','sender_name':'GM','send_content':'Hi',"
            + "'accessory1':'100','accessory2':'0','send_time':'2014-10-01 10:00:00','send_goods1':'201001','number1':'2','send_goods2':'0','number2':'0',"
            + "'send_goods3':'0','number3':'0'}]}"));
        // Unity's SendMessage calls the EmailOpen handler on the main screen's components, passing
        // the trigger button as if it had been pressed.
        main.SendMessage("EmailOpen", main.emailTriggerButton.gameObject);
        EmailView view = Opened<EmailView>(() => Globe.EmailPanel);
        // One frame lets the mail rows be built before row "5", named by its mail id, is looked
        // up.
        Host.Frame();
        Player.Click(view.emailItemPanel.Find("5").gameObject);
        return view;
    }

    [Fact]
    public void MailboxListsTheMailsAndOneOpensWithItsAttachments()
    {
        EmailView view = OpenMailbox();
        Assert.Equal("42", Sent("openEmail")["char_id"]);
        InitEmailItemView row = view.emailItemPanel.Find("5").GetComponent<InitEmailItemView>();
        // The list shows only the date part of send_time.
        Assert.Equal(new[] { "Gift", "GM", "2014-10-01" }, new[] { row.emailName.text, row.emailSendName.text, row.emailSendTime.text });
        Assert.False(view.noEmailLabel.gameObject.activeSelf);
        Assert.True(view.OneEmailPanel.activeSelf);
        Assert.Equal(5, MainPlayer.mainPlayer.currentoOperationEmailId);
        Assert.Equal("领 取", view.getItemButton.transform.Find("Label").GetComponent<UILabel>().text);
        // Gold shows accessory1. accessory2 is 0 and is shown as "- -".
        Assert.Equal(new[] { "Gift", "100", "- -" }, new[] { view.emailName.text, view.goldLabel.text, view.couponLabel.text });
        Assert.Equal(new[] { "stone", "2" }, new[] { view.itemIcon[0].spriteName, view.itemCount[0].text });
        // Only the first goods slot holds an item, so only its quality frame is active.
        Assert.Equal(new[] { true, false }, view.itemQuality.Take(2).Select(q => q.gameObject.activeSelf));

        Player.Click(view.transform.Find("closeButton").gameObject);
        Assert.False(Globe.EmailPanel.activeSelf);
    }

    [Fact]
    public void ClaimingAttachmentsFillsTheBagAndRemovesTheMail()
    {
        EmailView view = OpenMailbox();
        // The reply sets gold to 600 and puts two of item 201001 in the bag. The test then waits
        // until the single-mail panel closes and row 5 is gone.
        Reply("getEmailItem", Json("{'result':'OK','char':{'cha_gold':'600','cha_coupon':'10','cha_spar':'0','union_donate':'0'},'bag':[201001,2]}"));
        Player.Click(view.getItemButton.gameObject);
        RunUntil(() => !view.OneEmailPanel.activeSelf && view.emailItemPanel.Find("5") == null);
        Assert.Equal("5", Sent("getEmailItem")["mail_id"]);
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[201001]);
        // The gold label wraps the new amount in a white colour tag.
        Assert.Equal("[ffffff]600[-]", main.goldCoinCountLabel.text);
        Assert.Empty(MainPlayer.mainPlayer.myAllEmail);
        // With its only mail removed the list is empty, and the no-mail label appears.
        Assert.True(view.noEmailLabel.gameObject.activeSelf);
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    // ---- boxing match ----

    BoxingMatchView OpenBoxing()
    {
        MainPlayer.mainPlayer.charLevle = 40;
        // The reply's num1 of 3 fills the first count label against the config num of 3.
        Reply("openBoxing", Json("{'result':'OK','boxing':{'num1':'3','num2':'0','num3':'0','num4':'0'}}"));
        main.SendMessage("BoxingMatchTriggerButtonClick", main.boxingMatchTriggerButton.gameObject);
        BoxingMatchView view = Opened<BoxingMatchView>(() => Globe.BoxingMatchPanel);
        // One frame lets the screen fill its labels before they are read.
        Host.Frame();
        return view;
    }

    // Match type 1001 with pet 7 in the first place of the formation, saved: matchmaking starts.
    EmBattleView EnterMatchmaking(BoxingMatchView view)
    {
        // Pet 7 is added to allPetCard because the lineup reply puts it in the first of six
        // places.
        MainPlayer.mainPlayer.allPetCard[7] = new PetCard { id = 7 };
        Reply("lineup", Json("{'result':'OK','char':['7','0','0','0','0','0'],'star_soul_cz_char':{'need_exp':'0','star1':'0','star2':'0','star3':'0','star4':'0'}}"));
        // The same searchPlayer api is sent with stats 1 when matchmaking starts and with stats 0
        // when it is cancelled.
        Reply("searchPlayer", Json("{'result':'OK'}"));
        // goButton[0] is match type 1001, the only type the constructor configures.
        Player.Click(view.goButton[0]);
        EmBattleView formation = Opened<EmBattleView>(() => Globe.EmBattlePanel);
        Host.Frame();
        Player.Click(formation.SaveEmBattle.gameObject);
        // Saving the formation sends searchPlayer. The match view turns active once matchmaking
        // has begun.
        RunUntil(() => formation.matchGameObject.activeSelf);
        return formation;
    }

    [Fact]
    public void BoxingMatchOpensWithItsCountsAndMatchmakingStarts()
    {
        BoxingMatchView view = OpenBoxing();
        Assert.Equal("42", Sent("openBoxing")["char_id"]);
        // 1000 is go_price, the earning of 20000 becomes "2万", and the count shows num1 over the
        // config num, 3/3.
        Assert.Equal(new[] { "1000", "2万", "次数 : 3/3" }, new[] { view.costLabel[0].text, view.getLabel[0].text, view.countLabel[0].text });
        Assert.False(Globe.LoadingPanel.activeSelf);

        EmBattleView formation = EnterMatchmaking(view);
        // type carries the match type, and stats 1 marks the start of the search. The match timer
        // starts from zero.
        Assert.Equal(new[] { "1001", "1" }, new[] { "type", "stats" }.Select(f => Sent("searchPlayer")[f]));
        Assert.Equal("00:00:00", formation.matchTime.text);
        Assert.True(MainPlayer.mainPlayer.boxingMatchStart);
        Assert.Equal(battleType.BoxingMatch, MainPlayer.mainPlayer.currentBattleType);
    }

    [Fact]
    public void AHeartbeatInMatchmakingFetchesTheResultAndPlaysTheFight()
    {
        BoxingMatchView view = OpenBoxing();
        EnterMatchmaking(view);
        MainPlayer player = MainPlayer.mainPlayer;
        // Gold is set to 5000 so the reply's cha_gold of 5300, which is 300 more, can be seen
        // replacing it.
        player.charGoldCoinCount = 5000;
        Reply("getBattleInfo", Json("{'result':'OK','star_soul_cz_char':{'need_exp':'0','star1':'0','star2':'0','star3':'0','star4':'0'},"
            + "'data':{'char1':{'cha_name':'Me'},'char2':{'cha_name':'Foe'},'pet':[],'he1':[]},'is_win':'1','hechar':{'cha_name':'Foe','union_name':'U'},"
            + "'battleinfo':[],'add_coupon':'5','add_gold':'300','char':{'cha_coupon':'25','cha_spar':'0','union_donate':'0','cha_gold':'5300'},'drop':'false'}"));
        // The heartbeat sent to the main screen's components fetches the result while matchmaking
        // is on.
        main.SendMessage("Heartbeat");
        RunUntil(() => Globe.FightPanel != null && Globe.FightPanel.activeSelf);
        Assert.Equal("1001", Sent("getBattleInfo")["type"]);
        // Getting a result ends matchmaking, and is_win 1 becomes isBattleWinOrFail 1.
        Assert.False(player.boxingMatchStart);
        Assert.Equal(1, player.isBattleWinOrFail);
        Assert.Equal(new[] { "Me", "Foe", "U" }, new[] { player.boxingMatchLeftName, player.boxingMatchRightName, player.boxingMatchCharUnionName });
        Assert.Equal(300, player.accountInfo.goldAdd);
        Assert.Equal(5300, player.charGoldCoinCount);
        // After one fight the count drops from 3/3 to 2/3.
        Assert.Equal("次数 : 2/3", view.countLabel[0].text);
        BoxingMatchSucceedView won = Opened<BoxingMatchSucceedView>(() => Globe.BoxingMatchSuccess);
        // The win panel names the foe and its union from hechar, and shows add_gold.
        Assert.Equal(new[] { "[fff4eb]击败玩家：Foe\n[fff4eb]所属公会：U\n", "300" }, new[] { won.contentlabel.text, won.getGold.text });
    }

    [Fact]
    public void CancellingMatchmakingStopsTheSearch()
    {
        EmBattleView formation = EnterMatchmaking(OpenBoxing());
        // Cancelling sends searchPlayer again with stats 0, and the match view closes.
        Player.Click(formation.cancelButton.gameObject);
        RunUntil(() => !formation.matchGameObject.activeSelf);
        Assert.Equal(new[] { "1001", "0" }, new[] { "type", "stats" }.Select(f => Sent("searchPlayer")[f]));
        Assert.False(MainPlayer.mainPlayer.boxingMatchStart);
    }

    // ---- excitation ----

    static string Fighter(int id, string name)
    {
        // Builds one fighter record for the excitation list, with bet_char 0 and cha_battlecount
        // 1500, the number the row shows as tactical.
        return "{'cha_id':'" + id + "','bet_num':'4','cha_sex':'0','cha_job':'1','cha_name':'" + name + "','cha_lv':'30','cha_wincount':'7','is_vip':'0',"
            + "'coolpet_num':'9','cha_battlecount':'1500','bet_char':'0'}";
    }

    [Fact]
    public void ExcitationOpensTakesABetListsTheFightsAndShowsOneAgain()
    {
        // 100 coupons before the bet. The bet reply leaves 80, which matches the 20 the tips
        // dialog asks for.
        MainPlayer.mainPlayer.charCouponCount = 100;
        // coolpetmoney 500 is the pool shown, and all_num 3 is the count shown against 20.
        Reply("openCoolPetBet", Json("{'result':'OK','coolpetchar':[" + Fighter(11, "Ann") + "," + Fighter(12, "Bob") + "],'coolpetmoney':'500','all_num':'3'}"));
        main.SendMessage("ExcitationTriggerButtonClick", main.excitationTriggerButton.gameObject);
        ExcitationView view = Opened<ExcitationView>(() => Globe.ExcitationPanel);
        Host.Frame();
        Assert.Equal(new[] { "500", "激励次数 : 3/20" }, new[] { view.allCouponLabel.text, view.excitationBetCountLabel.text });
        InitExcitationItemView ann = view.itemPanel.Find("11").GetComponent<InitExcitationItemView>();
        Assert.Equal(new[] { "Ann", "1500" }, new[] { ann.charHeadImage.charName.text, ann.tacticalLabel.text });
        // bet_char is 0, so there is no bet on Ann yet and the parent of her bet count is hidden.
        Assert.False(ann.betCountLabel.transform.parent.gameObject.activeSelf);

        // A bet on Ann, confirmed in the tips dialog.
        Reply("coolPetBet", Json("{'result':'OK','char':{'cha_coupon':'80'},'coolpetmoney':'520','coolpetbet':{'bet1':'1','bet_num':'5','all_num':'2'}}"));
        Player.Click(ann.betButton.gameObject);
        Assert.Equal("是否花费20钻石进行下注！", Tip());
        // Confirm answers the tips dialog. The test then waits for the pool label to reach the
        // reply's 520.
        Confirm();
        RunUntil(() => view.allCouponLabel.text == "520");
        Assert.Equal("11", Sent("coolPetBet")["char_bet"]);
        Assert.Equal(80, MainPlayer.mainPlayer.charCouponCount);
        // The reply's all_num 2 becomes the count, and bet1 1 becomes the count on Ann's row.
        Assert.Equal(new[] { "激励次数 : 2/20", "1" }, new[] { view.excitationBetCountLabel.text, ann.betCountLabel.text });
        Assert.True(ann.betCountLabel.transform.parent.gameObject.activeSelf);
        // Rank rows are found by their label text. Ann's row carries the reply's bet_num of 5.
        Transform annRank = view.rankPanel.Cast<Transform>().Single(row => row.GetComponent<UILabel>().text == "Ann");
        Assert.Equal("5", annRank.Find("Label").GetComponent<UILabel>().text);

        // The fights of the round, fight 101 first.
        string rounds = string.Join(",", Enumerable.Range(101, 15).Select(uid =>
            "{'uid':'" + uid + "','player1':'11','player2':'12','cha_name1':'Ann','cha_name2':'Bob','rank1':'1','rank2':'2'}"));
        Reply("getCoolPetChar", Json("{'result':'OK','chardata':[" + rounds + "]}"));
        Player.Click(view.showBattleButton.gameObject);
        PetBattleView fights = Opened<PetBattleView>(() => Globe.PetBattlePanel);
        Host.Frame();
        // The first fight's first player, Ann, fills the top name and head. Fight buttons are
        // named by uid, so button 0 is 101 and button 14 is 115.
        Assert.Equal(new[] { "Ann", "3010100011" }, new[] { fights.firstNameLabel.text, fights.firstHeadImage.spriteName });
        Assert.Equal(new[] { "Ann", "Bob", "101", "115" }, new[] { fights.nameLabel[0].text, fights.nameLabel[1].text, fights.battleButton[0].name, fights.battleButton[14].name });

        // Watching it plays the report; the playback's end opens the result, whose replay plays it again.
        Reply("getBattleReport", Json("{'result':'OK','data':{'char1':{'cha_name':'Ann'},'char2':{'cha_name':'Bob'},'pet':[],'he1':[]},'battleinfo':[]}"));
        // Watching sends getBattleReport with the fight's uid and opens the fight panel.
        Player.Click(fights.battleButton[0].gameObject);
        RunUntil(() => Globe.FightPanel != null && Globe.FightPanel.activeSelf);
        Assert.Equal("101", Sent("getBattleReport")["uid"]);
        Assert.Equal("Bob", MainPlayer.mainPlayer.boxingMatchRightName);
        // When playback ends, the account panel opens and the fight panel is hidden.
        PetBattleAccountView account = Opened<PetBattleAccountView>(() => Globe.PetBattleAccountPanel);
        Assert.False(Globe.FightPanel.activeSelf);
        Assert.Equal(new[] { "Ann", "Bob" }, new[] { account.headImage1.charName.text, account.headImage2.charName.text });
        Host.Frame();
        // The replay button shows the fight panel again.
        Player.Click(account.replaceButton.gameObject);
        Assert.True(Globe.FightPanel.activeSelf);
    }
}
