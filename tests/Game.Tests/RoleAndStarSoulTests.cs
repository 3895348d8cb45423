using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoleAndStarSoulTests : GameTest
{
    const string OK = "{\"result\":\"f899139df5e1059396431415e770c6dd\"";
    readonly MainView main;
    readonly List<List<string>> tips;

    public RoleAndStarSoulTests()
    {
        main = CreateMainScreen();
        tips = TipsOf(main);
    }

    static T Panel<T>(string name, bool active) where T : MonoBehaviour
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(active);
        return panel.AddComponent<T>();
    }

    [Fact]
    public void RoleInfoShowsTheUnionName()
    {
        Reply("getUnionName", OK + ",\"union_name\":\"Wolves\"}");
        MainPlayer.mainPlayer.unionId = 7;
        RoleBaseInfoView view = Panel<RoleBaseInfoView>("RoleBaseInfoPanel", false);
        Globe.RoleBaseInfoPanel = view.gameObject;

        main.SendMessage("RoleBaseInfoOpen", (object)null);
        RunUntil(() => view.unionNameLabel.text == "Wolves");

        Assert.Equal("7", Sent("getUnionName")["union_id"]);
        Assert.True(Globe.RoleBaseInfoPanel.activeSelf);
    }

    [Fact]
    public void GiftCodeIsRedeemedAndARefusedCodeIsReported()
    {
        Reply("exChange", OK + "}");
        RoleBaseInfoView view = Panel<RoleBaseInfoView>("RoleBaseInfoPanel", true);
        Globe.RoleBaseInfoPanel = view.gameObject;
        Host.Frame();

        view.exChangeInput.value = "GIFT1";
        UIEventListener.Get(view.exChangeButton.gameObject).onClick(null);
        RunUntil(() => view.exChangeInput.value == "");
        Assert.Equal("GIFT1", Sent("exChange")["exchange_code"]);
        Assert.Equal(new[] { "奖励稍后将发送到邮箱", "1" }, tips[0].ToArray());

        Reply("exChange", "{\"result\":\"38b3eff8baf56627478ec76a704e9b52\"}");
        view.exChangeInput.value = "USED";
        UIEventListener.Get(view.exChangeButton.gameObject).onClick(null);
        RunUntil(() => tips.Count == 2);
        Assert.Equal(new[] { "兑换码错误或已使用", "0" }, tips[1].ToArray());
        Assert.Equal("USED", view.exChangeInput.value);
    }

    [Fact]
    public void StarSoulOpens()
    {
        Reply("openlStarSoul", OK + ",\"starsoul\":{\"starsoulid\":1,\"starid\":101,\"starexp\":25}}");
        _BaseData.BaseData.dict_StarSoulConfig[1] = new _BaseData.StarSoulConf { soul_id = 1, soul_name = "Aries" };
        MainPlayer.mainPlayer.charLevle = 40;

        main.SendMessage("StarSoulTriggerButtonClick", (object)null);
        // The prefab MainView instantiates when the reply comes.
        StarSoulView view = Panel<StarSoulView>("StarSoulPanel", false);
        Globe.StarSoulPanel = view.gameObject;
        RunUntil(() => view.soulNameLabel.text == "Aries");

        Assert.Equal("42", Sent("openlStarSoul")["char_id"]);
        Assert.Equal("25", view.expLabel.text);
        Assert.True(Globe.StarSoulPanel.activeSelf);
        Assert.Equal(101, MainPlayer.mainPlayer.soulSelectPot);
    }

    [Fact]
    public void SoulLevelsUpAndStarSoulStudyOpensFromTheUnion()
    {
        _BaseData.BaseData.dict_StarSoulConfig[1] = new _BaseData.StarSoulConf { soul_id = 1, soul_name = "Aries", cost_type = 1, cost_num = 100, soul_lv = 40 };
        MainPlayer player = MainPlayer.mainPlayer;
        player.charLevle = 40;
        player.charGoldCoinCount = 1000;
        player.soulCurrentType = player.soulSelectType = 1;
        player.soulCurrentPot = player.soulSelectPot = 101;
        StarSoulView view = Panel<StarSoulView>("StarSoulPanel", true);
        Globe.StarSoulPanel = view.gameObject;
        // The study panel opens from the union screen's training button (OpenStarSoulStudyCompleteController sends to it).
        Globe.MyUnionPanel = Panel<MyUnionView>("MyUnionPanel", true).gameObject;
        StarSoulStudyView study = Panel<StarSoulStudyView>("StarSoulStudyPanel", false);
        study.starSoulIcon = new List<UISprite>();
        Globe.StarSoulStudyPanel = study.gameObject;
        Host.Frame();

        string soul = "\"star_soul_cz_char\":{\"need_exp\":120,\"star1\":1,\"star2\":0,\"star3\":0,\"star4\":0}";
        Reply("upStarSoul", OK + ",\"starsoul\":{\"starsoulid\":1,\"starid\":102,\"starexp\":30},\"addexp\":30,\"pet\":0,"
            + "\"char\":{\"cha_spar\":0,\"union_donate\":0}," + soul + "}");
        UIEventListener.Get(view.tenButton.gameObject).onClick(null);
        RunUntil(() => view.getExpLabel.text == "+30");
        Assert.Equal("10", Sent("upStarSoul")["num"]);
        Assert.Equal(102, player.soulCurrentPot);
        Assert.Equal("30", view.expLabel.text);

        Reply("openCzStarSoul", OK + "," + soul + "}");
        UIEventListener.Get(Globe.MyUnionPanel.GetComponent<MyUnionView>().starSoulStudyButton.gameObject).onClick(null);
        RunUntil(() => study.gameObject.activeSelf && study.expLabel.text == "120/800");
        Assert.Equal("42", Sent("openCzStarSoul")["char_id"]);
    }

    [Fact]
    public void StudyingOnceActivatesASoulAndARefreshDrawsAnother()
    {
        _BaseData.BaseData.dict_StarSoulStudyConfig[300101] = new _BaseData.StarSoulStudyConf { soul_icon = "aries" };
        _BaseData.BaseData.dict_StarSoulStudyConfig[300102] = new _BaseData.StarSoulStudyConf { soul_icon = "leo" };
        MainPlayer.mainPlayer.charGoldCoinCount = 10000;
        StarSoulStudyView view = Panel<StarSoulStudyView>("StarSoulStudyPanel", true);
        view.starSoulIcon = new List<UISprite> { new GameObject("1").AddComponent<UISprite>() };
        Globe.StarSoulStudyPanel = view.gameObject;
        Host.Frame();

        Reply("upCzStarSoul", OK + ",\"char\":{\"cha_gold\":0},\"star_soul_cz_char\":{\"need_exp\":40,\"star1\":300101,\"star2\":0,\"star3\":0,\"star4\":0}}");
        UIEventListener.Get(view.oneButton.gameObject).onClick(null);
        RunUntil(() => view.starSoulIcon[0].spriteName == "aries");
        Assert.Equal("1", Sent("upCzStarSoul")["num"]);
        Assert.Equal(new[] { "40/1000", "0" }, new[] { view.expLabel.text, view.goldLabel.text });

        Reply("updateStarSoul", OK + ",\"char\":{\"cha_coupon\":5},\"star_soul_cz_char\":{\"need_exp\":40,\"star1\":300102,\"star2\":0,\"star3\":0,\"star4\":0}}");
        UIEventListener.Get(view.refreshButton.gameObject).onClick(null);
        RunUntil(() => view.starSoulIcon[0].spriteName == "leo");
        Assert.StartsWith("[{\"czpet1\":\"300101\"},{\"czpet2\":\"0\"}", Sent("updateStarSoul")["czpet"]);
        Assert.Equal(5, MainPlayer.mainPlayer.charCouponCount);
    }
}
