// Mail, the boxing match and excitation (JOBS.md 69-70, 88-91) from the main screen and their views.
using System.Collections.Generic;
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

public class MailBoxingExcitationTests : GameTest
{
    const string Ok = "f899139df5e1059396431415e770c6dd";
    readonly MainView main;

    public MailBoxingExcitationTests()
    {
        main = CreateMainScreen();
        BaseData.dict_ItemData[201001] = new ItemDataConfig { itemID = 201001, itemType = 2001, itemIcon = "stone", itemQuality = 2, itemName = "Stone" };
        BaseData.dict_vipPrivilegeConfig[0] = new VipPrivilegeConf { add_boxing = { 0 } };
        BaseData.dict_BoxingMatchConfig[1001] = new BoxingMatchConf { go_type = 1, go_price = 1000, earning_type = 1, earning = 20000, num = 3 };
        Globe.FightPanel = new GameObject("FightPanel");
        Globe.FightPanel.SetActive(false);
        Globe.BackGroundAudio = new GameObject("BackGroundAudio").AddComponent<AudioSource>();
    }

    static string Json(string text) { return text.Replace('\'', '"').Replace("OK", Ok); }

    static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    static List<T> One<T>(string name) where T : Component { return new List<T> { Make<T>(name) }; }

    static T Panel<T>(string name, bool active) where T : Component
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(active);
        return panel.AddComponent<T>();
    }

    static void Child(Component parent, Component child) { child.transform.parent = parent.transform; }

    static string Tip() { return Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text; }

    // ---- mail ----

    EmailView OpenMailbox()
    {
        EmailView view = Panel<EmailView>("EmailPanel", false);
        view.instanceObj.AddComponent<InitEmailItemView>();
        Child(view.getItemButton, Make<UILabel>("Label"));
        view.itemQuality.Add(Make<UISprite>("quality"));
        view.itemIcon.Add(Make<UISprite>("icon"));
        view.itemCount.Add(Make<UILabel>("count"));
        view.itemType.Add(new GameObject("type"));
        view.OneEmailPanel.SetActive(false);
        Globe.EmailPanel = view.gameObject;
        Reply("openEmail", Json("{'result':'OK','email':[{'email_title':'Gift','mail_id':'5','sender_id':'1','sender_name':'GM','send_content':'Hi',"
            + "'accessory1':'100','accessory2':'0','send_time':'2014-10-01 10:00:00','send_goods1':'201001','number1':'2','send_goods2':'0','number2':'0',"
            + "'send_goods3':'0','number3':'0'}]}"));
        main.SendMessage("EmailOpen", main.emailTriggerButton.gameObject);
        RunUntil(() => view.gameObject.activeSelf);
        GameObject row = view.emailItemPanel.Find("5").gameObject;
        UIEventListener.Get(row).onClick(row);
        return view;
    }

    [Fact]
    public void MailboxListsTheMailsAndOneOpensWithItsAttachments()
    {
        EmailView view = OpenMailbox();
        Assert.Equal("42", Sent("openEmail")["char_id"]);
        InitEmailItemView row = view.emailItemPanel.Find("5").GetComponent<InitEmailItemView>();
        Assert.Equal(new[] { "Gift", "GM", "2014-10-01" }, new[] { row.emailName.text, row.emailSendName.text, row.emailSendTime.text });
        Assert.False(view.noEmailLabel.gameObject.activeSelf);
        Assert.True(view.OneEmailPanel.activeSelf);
        Assert.Equal(5, MainPlayer.mainPlayer.currentoOperationEmailId);
        Assert.Equal("领 取", view.getItemButton.transform.Find("Label").GetComponent<UILabel>().text);
        Assert.Equal(new[] { "Gift", "100", "- -" }, new[] { view.emailName.text, view.goldLabel.text, view.couponLabel.text });
        Assert.Equal(new[] { "stone", "2" }, new[] { view.itemIcon[0].spriteName, view.itemCount[0].text });
    }

    [Fact]
    public void ClaimingAttachmentsFillsTheBagAndRemovesTheMail()
    {
        EmailView view = OpenMailbox();
        Reply("getEmailItem", Json("{'result':'OK','char':{'cha_gold':'600','cha_coupon':'10','cha_spar':'0','union_donate':'0'},'bag':[201001,2]}"));
        view.SendMessage("EmailGetItemToBag", view.getItemButton.gameObject);
        RunUntil(() => !view.OneEmailPanel.activeSelf && view.emailItemPanel.Find("5") == null);
        Assert.Equal("5", Sent("getEmailItem")["mail_id"]);
        Assert.Equal(2, MainPlayer.mainPlayer.allEquipID[201001]);
        Assert.Equal("[ffffff]600[-]", main.goldCoinCountLabel.text);
        Assert.Empty(MainPlayer.mainPlayer.myAllEmail);
        Assert.True(view.noEmailLabel.gameObject.activeSelf);
        Assert.False(Globe.LoadingPanel.activeSelf);
    }

    // ---- boxing match ----

    // The boxing panel as its prefab gives it, with the one match type 1001.
    static BoxingMatchView Boxing()
    {
        BoxingMatchView view = Panel<BoxingMatchView>("BoxingMatchPanel", true);
        view.costLabel = One<UILabel>("cost");
        view.getLabel = One<UILabel>("get");
        view.countLabel = One<UILabel>("count");
        view.getType = One<UISprite>("getType");
        view.costType = One<UISprite>("costType");
        view.goButton = new List<GameObject> { new GameObject("1001") };
        Globe.BoxingMatchPanel = view.gameObject;
        return view;
    }

    // The formation panel as its prefab gives it, pet 7 in the first place.
    static EmBattleView EmBattle()
    {
        MainPlayer.mainPlayer.allPetCard[7] = new PetCard { id = 7 };
        MainPlayer.mainPlayer.petInEmBattle = new Dictionary<int, int> { { 7, 1 } };
        EmBattleView view = Panel<EmBattleView>("EmBattlePanel", false);
        view.itemInstance.AddComponent<BoxCollider>();
        view.itemInstance.AddComponent<InitPetItemView>();
        view.content1.gameObject.AddComponent<UIGrid>();
        view.inBattleContent.Add(new GameObject("place1"));
        view.isSoulInBattleIcon = new List<UISprite>();
        view.haveSoulIcon = new List<UISprite>();
        view.haveSoulIconMark = new List<GameObject>();
        Globe.EmBattlePanel = view.gameObject;
        return view;
    }

    [Fact]
    public void BoxingMatchOpensWithItsCountsAndMatchmakingStarts()
    {
        MainPlayer.mainPlayer.charLevle = 40;
        Reply("openBoxing", Json("{'result':'OK','boxing':{'num1':'3','num2':'0','num3':'0','num4':'0'}}"));
        main.SendMessage("BoxingMatchTriggerButtonClick", main.boxingMatchTriggerButton.gameObject);
        // The prefab MainView instantiates when the reply comes; it sends OpenSucceed to that copy.
        BoxingMatchView view = Boxing();
        RunUntil(() => MainPlayer.mainPlayer.boxingMatchCount.Count == 4);
        view.SendMessage("OpenSucceed");
        Assert.Equal("42", Sent("openBoxing")["char_id"]);
        Assert.Equal(new[] { "1000", "2万", "次数 : 3/3" }, new[] { view.costLabel[0].text, view.getLabel[0].text, view.countLabel[0].text });
        Assert.False(Globe.LoadingPanel.activeSelf);

        EmBattleView formation = EmBattle();
        Reply("searchPlayer", Json("{'result':'OK'}"));
        UIEventListener.Get(view.goButton[0]).onClick(view.goButton[0]);
        Assert.True(formation.gameObject.activeSelf);
        formation.SendMessage("SaveEmBattleToServer", formation.SaveEmBattle.gameObject);
        RunUntil(() => formation.matchGameObject.activeSelf);
        Assert.Equal(new[] { "1001", "1" }, new[] { "type", "stats" }.Select(f => Sent("searchPlayer")[f]));
        Assert.Equal("00:00:00", formation.matchTime.text);
        Assert.True(MainPlayer.mainPlayer.boxingMatchStart);
        Assert.Equal(battleType.BoxingMatch, MainPlayer.mainPlayer.currentBattleType);
    }

    [Fact]
    public void AHeartbeatInMatchmakingFetchesTheResultAndPlaysTheFight()
    {
        BoxingMatchView view = Boxing();
        MainPlayer player = MainPlayer.mainPlayer;
        player.boxingMatchStart = true;
        player.boxingMatchType = "1001";
        player.boxingMatchCount[1001] = 3;
        player.currentBattleType = battleType.BoxingMatch;
        player.charGoldCoinCount = 5000;
        Reply("getBattleInfo", Json("{'result':'OK','star_soul_cz_char':{'need_exp':'0','star1':'0','star2':'0','star3':'0','star4':'0'},"
            + "'data':{'char1':{'cha_name':'Me'},'char2':{'cha_name':'Foe'},'pet':[],'he1':[]},'is_win':'1','hechar':{'cha_name':'Foe','union_name':'U'},"
            + "'battleinfo':[],'add_coupon':'5','add_gold':'300','char':{'cha_coupon':'25','cha_spar':'0','union_donate':'0','cha_gold':'5300'},'drop':'false'}"));
        main.SendMessage("Heartbeat");
        RunUntil(() => Globe.FightPanel.activeSelf);
        Assert.Equal("1001", Sent("getBattleInfo")["type"]);
        Assert.False(player.boxingMatchStart);
        Assert.Equal(1, player.isBattleWinOrFail);
        Assert.Equal(new[] { "Me", "Foe", "U" }, new[] { player.boxingMatchLeftName, player.boxingMatchRightName, player.boxingMatchCharUnionName });
        Assert.Equal(300, player.accountInfo.goldAdd);
        Assert.Equal(5300, player.charGoldCoinCount);
        Assert.Equal("次数 : 2/3", view.countLabel[0].text);
    }

    [Fact]
    public void CancellingMatchmakingStopsTheSearch()
    {
        EmBattleView formation = EmBattle();
        formation.gameObject.SetActive(true);
        formation.matchGameObject.SetActive(true);
        MainPlayer.mainPlayer.boxingMatchStart = true;
        MainPlayer.mainPlayer.boxingMatchType = "1001";
        Reply("searchPlayer", Json("{'result':'OK'}"));
        formation.SendMessage("CancelMatch", formation.cancelButton.gameObject);
        RunUntil(() => !formation.matchGameObject.activeSelf);
        Assert.Equal(new[] { "1001", "0" }, new[] { "type", "stats" }.Select(f => Sent("searchPlayer")[f]));
        Assert.False(MainPlayer.mainPlayer.boxingMatchStart);
    }

    // ---- excitation ----

    static string Fighter(int id, string name)
    {
        return "{'cha_id':'" + id + "','bet_num':'4','cha_sex':'0','cha_job':'1','cha_name':'" + name + "','cha_lv':'30','cha_wincount':'7','is_vip':'0',"
            + "'coolpet_num':'9','cha_battlecount':'1500','bet_char':'0'}";
    }

    [Fact]
    public void ExcitationOpensTakesABetListsTheFightsAndShowsOneAgain()
    {
        ExcitationView view = Panel<ExcitationView>("ExcitationPanel", false);
        InitExcitationItemView template = view.instanceItem.AddComponent<InitExcitationItemView>();
        GameObject stars = new GameObject("BetCount");
        stars.transform.parent = view.instanceItem.transform;
        template.betCountLabel.transform.parent = stars.transform;
        view.instanceRankObj.AddComponent<UILabel>();
        Child(view.instanceRankObj.transform, Make<UILabel>("Label"));
        Globe.ExcitationPanel = view.gameObject;
        MainPlayer.mainPlayer.charCouponCount = 100;
        Reply("openCoolPetBet", Json("{'result':'OK','coolpetchar':[" + Fighter(11, "Ann") + "," + Fighter(12, "Bob") + "],'coolpetmoney':'500','all_num':'3'}"));
        main.SendMessage("ExcitationTriggerButtonClick", main.excitationTriggerButton.gameObject);
        RunUntil(() => view.gameObject.activeSelf);
        Assert.Equal(new[] { "500", "激励次数 : 3/20" }, new[] { view.allCouponLabel.text, view.excitationBetCountLabel.text });
        InitExcitationItemView ann = view.itemPanel.Find("11").GetComponent<InitExcitationItemView>();
        Assert.Equal(new[] { "Ann", "1500" }, new[] { ann.charHeadImage.charName.text, ann.tacticalLabel.text });

        // A bet on Ann, confirmed in the tips dialog.
        Reply("coolPetBet", Json("{'result':'OK','char':{'cha_coupon':'80'},'coolpetmoney':'520','coolpetbet':{'bet1':'1','bet_num':'5','all_num':'2'}}"));
        UIEventListener.Get(ann.betButton.gameObject).onClick(ann.betButton.gameObject);
        Assert.Equal("是否花费20钻石进行下注！", Tip());
        main.SendMessage("TipsOKButtonClick", main.gameObject);
        RunUntil(() => view.allCouponLabel.text == "520");
        Assert.Equal("11", Sent("coolPetBet")["char_bet"]);
        Assert.Equal(80, MainPlayer.mainPlayer.charCouponCount);
        Assert.Equal(new[] { "激励次数 : 2/20", "1" }, new[] { view.excitationBetCountLabel.text, ann.betCountLabel.text });
        Transform annRank = view.rankPanel.Cast<Transform>().Single(row => row.GetComponent<UILabel>().text == "Ann");
        Assert.Equal("5", annRank.Find("Label").GetComponent<UILabel>().text);

        // The fights of the round, fight 101 first.
        PetBattleView fights = Panel<PetBattleView>("PetBattlePanel", false);
        fights.nameLabel = new List<UILabel> { Make<UILabel>("name1"), Make<UILabel>("name2") };
        fights.battleButton = new List<UIButton> { Make<UIButton>("fight1"), Make<UIButton>("fight2") };
        fights.itemList = new List<InitEquipItemView>();
        Globe.PetBattlePanel = fights.gameObject;
        string rounds = string.Join(",", Enumerable.Range(101, 15).Select(uid =>
            "{'uid':'" + uid + "','player1':'11','player2':'12','cha_name1':'Ann','cha_name2':'Bob','rank1':'1','rank2':'2'}"));
        Reply("getCoolPetChar", Json("{'result':'OK','chardata':[" + rounds + "]}"));
        view.SendMessage("ShowBttleButtonClick", view.showBattleButton.gameObject);
        RunUntil(() => fights.gameObject.activeSelf);
        Assert.Equal(new[] { "Ann", "3010100011" }, new[] { fights.firstNameLabel.text, fights.firstHeadImage.spriteName });
        Assert.Equal(new[] { "Ann", "Bob", "101" }, new[] { fights.nameLabel[0].text, fights.nameLabel[1].text, fights.battleButton[0].name });

        // Watching it plays the report; the playback's end opens the result, whose replay plays it again.
        PetBattleAccountView account = Panel<PetBattleAccountView>("PetBattleAccountPanel", false);
        Globe.PetBattleAccountPanel = account.gameObject;
        Reply("getBattleReport", Json("{'result':'OK','data':{'char1':{'cha_name':'Ann'},'char2':{'cha_name':'Bob'},'pet':[],'he1':[]},'battleinfo':[]}"));
        fights.SendMessage("BattleButtonClick", fights.battleButton[0].gameObject);
        RunUntil(() => Globe.FightPanel.activeSelf);
        Assert.Equal("101", Sent("getBattleReport")["uid"]);
        Assert.Equal("Bob", MainPlayer.mainPlayer.boxingMatchRightName);
        Globe.gameCore.SendMessage("AccountOpenController");
        Assert.True(account.gameObject.activeSelf);
        Assert.False(Globe.FightPanel.activeSelf);
        Assert.Equal(new[] { "Ann", "Bob" }, new[] { account.headImage1.charName.text, account.headImage2.charName.text });
        account.SendMessage("Replace", account.replaceButton.gameObject);
        Assert.True(Globe.FightPanel.activeSelf);
    }
}
