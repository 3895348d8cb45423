// Role info and gift codes, the star soul and its study from their buttons.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests open role info, the star soul and the union's star soul study through their buttons,
/// and check the posted fields, the labels and the tips raised.
/// </summary>
public class RoleAndStarSoulTests : GameTest
{
    /// <summary>
    /// This is the opening of a JSON reply holding the success token; each use appends its own
    /// fields and the closing brace.
    /// </summary>
    const string OK = "{\"result\":\"f899139df5e1059396431415e770c6dd\"";
    readonly MainView main;
    /// <summary>
    /// Each tip the game raised, as its text and a flag, collected from the main screen; the
    /// asserts show "1" on success and "0" on a refusal.
    /// </summary>
    readonly List<List<string>> tips;

    public RoleAndStarSoulTests()
    {
        main = CreateMainScreen();
        tips = TipsOf(main);
    }

    static void Click(Component c) { Click(c.gameObject); }

    static void Click(GameObject go) { UIEventListener.Get(go).onClick(go); }

    RoleBaseInfoView OpenRoleInfo()
    {
        Reply("getUnionName", OK + ",\"union_name\":\"Wolves\"}");
        Click(main.roleBaseInfoTrigger);
        // The wait lasts until the union name from the reply reaches the label.
        RunUntil(() => Globe.RoleBaseInfoPanel != null && Globe.RoleBaseInfoPanel.GetComponent<RoleBaseInfoView>().unionNameLabel.text == "Wolves");
        Host.Frame();
        return Globe.RoleBaseInfoPanel.GetComponent<RoleBaseInfoView>();
    }

    [Fact]
    public void RoleInfoShowsTheUnionName()
    {
        MainPlayer.mainPlayer.unionId = 7;
        OpenRoleInfo();
        // The player's union id 7 is posted as union_id.
        Assert.Equal("7", Sent("getUnionName")["union_id"]);
        Assert.True(Globe.RoleBaseInfoPanel.activeSelf);
    }

    [Fact]
    public void GiftCodeIsRedeemedAndARefusedCodeIsReported()
    {
        RoleBaseInfoView view = OpenRoleInfo();
        Reply("exChange", OK + "}");
        view.exChangeInput.value = "GIFT1";
        Click(view.exChangeButton);
        // A redeemed code clears the input, which is what the wait watches for.
        RunUntil(() => view.exChangeInput.value == "");
        Assert.Equal("GIFT1", Sent("exChange")["exchange_code"]);
        // The tip reads "the reward will be sent to the mailbox later"; its flag is "1", so the
        // tip panel shows it in green tags.
        Assert.Equal(new[] { "奖励稍后将发送到邮箱", "1" }, tips[0].ToArray());
        Assert.Equal("[00ff00]奖励稍后将发送到邮箱[-]", Globe.UICamera.transform.Find("OpereteTipsPanel(Clone)").GetComponent<OpereteTipsView>().txtLabel.text);

        // The failure token gives a refusal.
        Reply("exChange", "{\"result\":\"38b3eff8baf56627478ec76a704e9b52\"}");
        view.exChangeInput.value = "USED";
        Click(view.exChangeButton);
        RunUntil(() => tips.Count == 2);
        // The tip reads "code is wrong or already used" with flag "0", and the input keeps the
        // refused code.
        Assert.Equal(new[] { "兑换码错误或已使用", "0" }, tips[1].ToArray());
        Assert.Equal("USED", view.exChangeInput.value);
    }

    StarSoulView OpenStarSoul()
    {
        // The reply's starid 101 and starexp 25 are what StarSoulOpens checks, and the player is
        // set to level 40 before the click.
        Reply("openlStarSoul", OK + ",\"starsoul\":{\"starsoulid\":1,\"starid\":101,\"starexp\":25}}");
        MainPlayer.mainPlayer.charLevle = 40;
        Click(main.starSoulTriggerButton);
        RunUntil(() => Globe.StarSoulPanel != null && !Globe.LoadingPanel.activeSelf);
        Host.Frame();
        return Globe.StarSoulPanel.GetComponent<StarSoulView>();
    }

    [Fact]
    public void StarSoulOpens()
    {
        _BaseData.BaseData.dict_StarSoulConfig[1] = new _BaseData.StarSoulConf { soul_id = 1, soul_name = "Aries" };
        StarSoulView view = OpenStarSoul();
        Assert.Equal("42", Sent("openlStarSoul")["char_id"]);
        Assert.True(Globe.StarSoulPanel.activeSelf);
        Assert.Equal("Aries", view.soulNameLabel.text);
        Assert.Equal("25", view.expLabel.text);
        // The reply's starid becomes the selected point.
        Assert.Equal(101, MainPlayer.mainPlayer.soulSelectPot);
    }

    [Fact]
    public void SoulLevelsUpTenTimes()
    {
        // Row 1 names the soul and sets a cost of 100 at level 40.
        _BaseData.BaseData.dict_StarSoulConfig[1] = new _BaseData.StarSoulConf { soul_id = 1, soul_name = "Aries", cost_type = 1, cost_num = 100, soul_lv = 40 };
        StarSoulView view = OpenStarSoul();
        MainPlayer player = MainPlayer.mainPlayer;
        player.charGoldCoinCount = 1000;

        // The reply adds 30 experience, moves the soul to star 102 and returns the study state.
        Reply("upStarSoul", OK + ",\"starsoul\":{\"starsoulid\":1,\"starid\":102,\"starexp\":30},\"addexp\":30,\"pet\":0,"
            + "\"char\":{\"cha_spar\":0,\"union_donate\":0},\"star_soul_cz_char\":{\"need_exp\":120,\"star1\":1,\"star2\":0,\"star3\":0,\"star4\":0}}");
        Click(view.tenButton);
        // The gained-experience label showing "+30" marks the reply as handled.
        RunUntil(() => view.getExpLabel.text == "+30");
        // The ten button posts num 10.
        Assert.Equal("10", Sent("upStarSoul")["num"]);
        Assert.Equal(102, player.soulCurrentPot);
        Assert.Equal("30", view.expLabel.text);
        // The tip reads "training succeeded, star soul gains 30 points".
        Assert.Equal(new[] { "培养成功，星魂增加30点", "1" }, tips[0].ToArray());
    }

    // The union's training ground, opened from the union screen.
    [Fact]
    public void StudyingOnceActivatesASoulAndARefreshDrawsAnother()
    {
        _BaseData.BaseData.dict_StarSoulStudyConfig[300101] = new _BaseData.StarSoulStudyConf { soul_icon = "aries" };
        // These are the icons of the two study souls that the later replies draw, 300101 and
        // 300102.
        _BaseData.BaseData.dict_StarSoulStudyConfig[300102] = new _BaseData.StarSoulStudyConf { soul_icon = "leo" };
        MainPlayer.mainPlayer.charLevle = 20;
        Reply("getUnionPointOwner", "{\"result\":\"0\"}");
        // The union reply is written with single quotes and made valid by the Replace at its end;
        // its result token differs from OK.
        Reply("openUnion", ("{'result':'ec8956637a99787bd197eacd77acce5e','union':{'union':{'union_id':'3','union_name':'Bears','union_cdr':'Hero','union_notice':'Hi',"
            + "'union_icon':'i1','union_current':'1','max_member':'20','union_lv':'2','union_build':'10','expedition':'0','point':'0','union':'0'},"
            + "'member':[{'cha_id':'42','cha_name':'Hero','cha_job':'1','cha_sex':'0','cha_lv':'20','union_limit':'1','login_time':'2015-01-01 10:00:00',"
            + "'battle':'900','cha_battlecount':'900','current_uniondonate':'12','is_vip':'1'}]},"
            + "'union_activity':null,'pointbattle':null,'unionbattle':'0','union_diggings':null,'activity_id':'0'}").Replace('\'', '"'));
        // No star is active yet and need_exp is 120.
        Reply("openCzStarSoul", OK + ",\"star_soul_cz_char\":{\"need_exp\":120,\"star1\":0,\"star2\":0,\"star3\":0,\"star4\":0}}");
        Click(main.unionTriggerButton);
        RunUntil(() => Globe.MyUnionPanel != null && !Globe.LoadingPanel.activeSelf);
        Host.Frame();
        Click(Globe.MyUnionPanel.GetComponent<MyUnionView>().starSoulStudyButton);
        RunUntil(() => Globe.StarSoulStudyPanel != null && !Globe.LoadingPanel.activeSelf);
        Host.Frame();
        StarSoulStudyView view = Globe.StarSoulStudyPanel.GetComponent<StarSoulStudyView>();
        Assert.Equal("42", Sent("openCzStarSoul")["char_id"]);
        // need_exp 120 is shown against 800 with no star active.
        Assert.Equal("120/800", view.expLabel.text);
        MainPlayer.mainPlayer.charGoldCoinCount = 10000;

        // The study fills star1 with 300101, cuts need_exp to 40 and leaves gold at 0.
        Reply("upCzStarSoul", OK + ",\"char\":{\"cha_gold\":0},\"star_soul_cz_char\":{\"need_exp\":40,\"star1\":300101,\"star2\":0,\"star3\":0,\"star4\":0}}");
        Click(view.oneButton);
        RunUntil(() => view.starSoulIcon[0].spriteName == "aries");
        Assert.Equal("1", Sent("upCzStarSoul")["num"]);
        // With one star active the label reads "40/1000", and gold shows the reply's 0.
        Assert.Equal(new[] { "40/1000", "0" }, new[] { view.expLabel.text, view.goldLabel.text });

        Reply("updateStarSoul", OK + ",\"char\":{\"cha_coupon\":5},\"star_soul_cz_char\":{\"need_exp\":40,\"star1\":300102,\"star2\":0,\"star3\":0,\"star4\":0}}");
        Click(view.refreshButton);
        RunUntil(() => view.starSoulIcon[0].spriteName == "leo");
        // The refresh posts the current stars as a czpet list, which starts with star1 300101 and
        // an empty star2; the reply then draws 300102.
        Assert.StartsWith("[{\"czpet1\":\"300101\"},{\"czpet2\":\"0\"}", Sent("updateStarSoul")["czpet"]);
        Assert.Equal(5, MainPlayer.mainPlayer.charCouponCount);
    }
}
