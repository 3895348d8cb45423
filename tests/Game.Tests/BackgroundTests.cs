// Background and system jobs: heartbeat and coupon sync, guide and level tips, errors and exit.
using _BaseData;
using UnityEngine;
using Xunit;

public class BackgroundTests : GameTest
{
    /// <summary>
    /// Replies mark success with this value in their result field, and Json puts it in for OK.
    /// </summary>
    const string Ok = "f899139df5e1059396431415e770c6dd";
    readonly MainView main;

    public BackgroundTests()
    {
        main = CreateMainScreen();
        BaseData.dict_vipPrivilegeConfig[0] = new VipPrivilegeConf { add_boxing = { 0 } };
    }

    /// <summary>
    /// Every OK in the text is replaced, not only the result's, and every single quote becomes a
    /// double quote, so reply text cannot keep either.
    /// </summary>
    static string Json(string text) { return text.Replace('\'', '"').Replace("OK", Ok); }

    static string Tip() { return Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text; }

    /// <summary>
    /// This calls the click handler directly, so a GameObject with no onClick set throws.
    /// </summary>
    static void Click(GameObject go) { UIEventListener.Get(go).onClick(go); }

    [Fact]
    public void HeartbeatShowsNewMailThePlunderAlertAndTheHornThenSyncsPaidDiamonds()
    {
        // The main screen's first heartbeat brought mail and a notice, and no plunder.
        Assert.True(main.isHaveNewEmail.activeSelf);
        Assert.False(main.MessageMarkButton.gameObject.activeSelf);
        Assert.Equal("欢迎来到新服", main.scrollLabel.text);
        // The getcoupon reply raises the VIP level to 2, so that level needs a config.
        BaseData.dict_vipPrivilegeConfig[2] = new VipPrivilegeConf();
        // diggings 1 lights the plunder alert with a looping colour tween, email 1 keeps the mail
        // mark, and the notice is added to the horn's list.
        Reply("checkPost", Json("{'result':'OK','union_apply':'0','email':'1','coupon':'1','diggings':'1','notice':[{'content':'Hello all','num':'1'}]}"));
        Reply("getcoupon", Json("{'result':'OK','char':{'is_vip':'2','cha_coupon':'300','pit_rmb':'100'}}"));
        RunUntil(() => MainPlayer.mainPlayer.vip_level == 2);
        Assert.Equal("mark", Sent("checkPost")["sku_number"]);
        Assert.True(main.isHaveNewEmail.activeSelf);
        Assert.True(main.MessageMarkButton.gameObject.activeSelf);
        Assert.Equal(UITweener.Style.Loop, main.MessageMarkButton.GetComponent<TweenColor>().style);
        Assert.True(main.scrollGameObject.activeSelf);
        // The horn plays its notices in turn: the next when the scroll's tween ends.
        Assert.Equal(new[] { "欢迎来到新服", "Hello all" }, MainPlayer.mainPlayer.scrollStrList);
        main.Scroll_Label_Over();
        Assert.Equal("Hello all", main.scrollLabel.text);
        Assert.Equal("42", Sent("getcoupon")["char_id"]);
        // cha_coupon becomes the diamond count, and pit_rmb becomes cost_rmb.
        Assert.Equal(300, MainPlayer.mainPlayer.charCouponCount);
        Assert.Equal(100, MainPlayer.mainPlayer.cost_rmb);
        Assert.Equal("2", main.headImageInfo.vipLvLabel.text);
        Assert.True(main.sparShopTriggerButton.gameObject.activeSelf);
    }

    [Fact]
    public void ARiseInVipFromPaidDiamondsAddsTheNewLevelsExtraAttempts()
    {
        // Going from VIP 0 to 3 adds level 3's extras: 20 + 5 = 25 arena, 20 + 2 = 22 digging, 20
        // + 3 = 23 bounty, and boxing match 1001 goes from 3 to 3 + 1 = 4.
        BaseData.dict_vipPrivilegeConfig[3] = new VipPrivilegeConf { add_arenaCount = 5, add_diggingsCount = 2, add_rewardCount = 3, add_boxing = { 1 } };
        BaseData.dict_BoxingMatchConfig[1001] = new BoxingMatchConf();
        MainPlayer player = MainPlayer.mainPlayer;
        player.arenaCurrentCount = player.attackOtherDiggingsCount = player.rewardCurrentCount = 20;
        player.boxingMatchCount[1001] = 3;
        player.functionLastRefreshTime = System.DateTime.Now; // the day's counters are fresh: the minute tick leaves them
        Reply("checkPost", Json("{'result':'OK','union_apply':'0','email':'0','coupon':'1','diggings':'0','notice':[]}"));
        Reply("getcoupon", Json("{'result':'OK','char':{'is_vip':'3','cha_coupon':'300','pit_rmb':'200'}}"));
        RunUntil(() => player.vip_level == 3);
        Assert.Equal(new[] { 25, 22, 23, 4 }, new[] { player.arenaCurrentCount, player.attackOtherDiggingsCount, player.rewardCurrentCount, player.boxingMatchCount[1001] });
    }

    [Fact]
    public void GuideStepsAndLevelTipsAreSavedOnTheServer()
    {
        // The first step shows a picture (a blank texture here); a click on it leads to the next step.
        BaseData.dict_GuideConfig[1] = new GuideConf { guideDescribe = "#guide1" };
        BaseData.dict_GuideConfig[2] = new GuideConf { guideDescribe = "Open the magic box" };
        MainPlayer.mainPlayer.guideStepCount = 1;
        Reply("guide", Json("{'result':'OK'}"));
        Click(main.uiPlay.gameObject);
        Host.Frame();
        GuideView guide = Globe.GuidePanel.GetComponent<GuideView>();
        Assert.Same(guide, Globe.guide_View);
        Assert.True(guide.gameObject.activeSelf);
        Assert.True(guide.uiTexture.gameObject.activeSelf);
        // The leading # in guideDescribe marks a picture: the texture is named by the text after
        // it, and the text box stays hidden.
        Assert.Equal("guide1", guide.uiTexture.mainTexture.name);
        Assert.False(guide.label.transform.parent.gameObject.activeSelf);
        Host.Frame();
        Click(guide.transform.Find("Sprite").gameObject);
        Assert.True(guide.gameObject.activeSelf);
        Assert.Equal("Open the magic box", guide.label.text);
        Assert.True(guide.label.transform.parent.gameObject.activeSelf);
        Host.Frame();
        // Starting from step 1 and shown two steps, the server is expected to get 3.
        Assert.Equal("3", Sent("guide")["guide"]);

        BaseData.dict_LevelTipsConfig[30] = "Diggings open";
        BaseData.dict_LevelTipsConfig[40] = "Boxing open";
        // With both the level and the tips level at 30, the tip for 30 shows and 40, the next
        // configured tip level, is saved.
        MainPlayer.mainPlayer.charLevle = MainPlayer.mainPlayer.tipsLevel = 30;
        main.levelTips.SetActive(false);
        Reply("openLv", Json("{'result':'OK'}"));
        main.SendMessage("CharLevleUp");
        Assert.True(main.levelTips.activeSelf);
        Assert.Equal("Diggings open", main.levelTipsContent.text);
        Host.Frame();
        Assert.Equal("40", Sent("openLv")["open_lv"]);
    }

    [Fact]
    public void ANetworkErrorOffersToReconnectAndBackOnAndroidOffersToQuit()
    {
        // No reply served: the server answers 404, which the game's WWW reports as an error.
        Click(main.emailTriggerButton.gameObject);
        RunUntil(() => Globe.tipsPanel.activeSelf);
        Assert.Equal("网络连接超时，请尝试重新连接。", Tip());
        Assert.False(Globe.LoadingPanel.activeSelf);
        Confirm();
        Assert.False(Globe.tipsPanel.activeSelf);
        Assert.Equal(0, MainPlayer.mainPlayer.charID);

        // The platform is Android for this one frame only, the frame in which the Escape press is
        // read.
        Host.platform = RuntimePlatform.Android;
        Host.keysDown.Add(KeyCode.Escape);
        Host.Frame();
        Host.platform = RuntimePlatform.WindowsEditor;
        Assert.True(Globe.tipsPanel.activeSelf);
        Assert.Equal("是否确定退出游戏？", Tip());
        Confirm();
        Assert.True(Host.quitRequested);
    }
}
