// Start-up and login screen: the start scene of stubs/Player against the GameServer stand-in.
using System.IO;
using System.Linq;
using _BaseData;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the start scene built by Player.BuildScene through version checking, SDK login, server
/// selection, character creation and the SDK's later events. Tests queue replies with Reply or
/// serve files with Serve on ports 7000 and 7001, then drive the login panel and wait with
/// RunUntil. They check PlayerPrefs, files under the persistent data path, the requests recorded by
/// Sent, and the panels held by Globe. PressLogin waits for the SDK to give a user id before
/// clicking, so every login request carries that id.
/// </summary>
public class StartTests : GameTest
{
    /// <summary>
    /// A login or createchar reply for character 7, named Hero, job 2, sex 1, level 3, with every
    /// currency at 0. The single quotes become double quotes at the end, so tests that edit a field
    /// must match the double-quoted form, as the gold test does.
    /// </summary>
    static readonly string Char = ("{'result':'f899139df5e1059396431415e770c6dd','validateload':'1','firstpaytask':'0','sign':'0','char':{'cha_id':'7',"
        + "'cha_name':'Hero','cha_job':'2','cha_sex':'1','cha_lv':'3','cha_exp':'0','cha_gold':'0','cha_coupon':'0','phy':'1','cha_spar':'0',"
        + "'cha_battlecount':'0','cha_wincount':'0','union_id':'0','apply_stats':'0','union_limit':'0','is_vip':'0','pit_rmb':'0','guide':'0',"
        + "'union_donate':'0','updatetime':'0000-00-00 00:00:00','cha_czpet1':'0','cha_czpet2':'0','cha_czpet3':'0','cha_czpet4':'0','cha_czpet5':'0',"
        + "'cha_czpet6':'0'},'mark':{'mysteryshop':{'isopen':'0','exist':'0','upd_time':'0'},'venture':'0','open_lv':'0','gold_num':'0','power_num':'0'}}").Replace('\'', '"');

    public StartTests()
    {
        // Set before BuildScene so the scene reads its resources from Player.StreamingAssets.
        Host.streamingAssetsPath = Player.StreamingAssets;
        Player.BuildScene();
    }

    /// <summary>
    /// Looked up on each use rather than cached, because the login panel can be replaced when the
    /// start scene loads again.
    /// </summary>
    static LoginView Login { get { return Globe.LoginPanel.GetComponent<LoginView>(); } }

    static string Persistent(string file) { return Path.Combine(Application.persistentDataPath, file); }

    // Signed in through the SDK, a server chosen before, the login button pressed.
    static void PressLogin()
    {
        // The saved server choice; servernum is sent as server_id, which is 1 in the login test.
        PlayerPrefs.SetString("servername", "S1");
        PlayerPrefs.SetString("servernum", "1");
        // Waits until the SDK has given a user id, which is 10001 in the requests checked below.
        RunUntil(() => MainPlayer.mainPlayer.user_ID != "0");
        Player.Click(Login.loginButton.gameObject);
    }

    CreatCharView OpenCreatChar()
    {
        // This result code leads to the character creation panel instead of the main screen.
        Reply("login", "{\"result\":\"ec8956637a99787bd197eacd77acce5e\"}");
        PressLogin();
        RunUntil(() => Globe.CreatCharPanel.activeSelf);
        Host.Frame();
        return Globe.CreatCharPanel.GetComponent<CreatCharView>();
    }

    [Fact]
    public void FirstRunCopiesTheListedResourcesAndReachesVersionChange()
    {
        // With no ClientVersion saved, this counts as a first run. The served Version.txt is
        // written with a trailing newline that the served text lacks, while the saved
        // ClientVersion has none.
        Serve(7000, "Version.txt", "Version:1.0.0");
        RunUntil(() => Globe.LoadingPanel.activeSelf);
        Assert.Equal("Version:1.0.0\n", File.ReadAllText(Persistent("Version.txt")));
        Assert.Equal("Version:1.0.0", PlayerPrefs.GetString("ClientVersion"));
        Assert.False(Globe.InitializePanel.activeSelf);
    }

    [Fact]
    public void SecondRunTakesTheUpdateBranch()
    {
        PlayerPrefs.SetString("ClientVersion", "Version:1.0.0");
        File.WriteAllText(Persistent("Version.txt"), "Version:1.0.0");
        // The newer minor version lists news.txt, which is fetched from serverResources on the
        // same host and written to the persistent path.
        Serve(7000, "Version.txt", "Version:1.0.1\nnews.txt");
        Serve(7000, "serverResources/news.txt", "news");
        RunUntil(() => Globe.LoadingPanel.activeSelf);
        Assert.Equal("news", File.ReadAllText(Persistent("news.txt")));
        Assert.Equal("Version:1.0.1", PlayerPrefs.GetString("ClientVersion"));
    }

    [Fact]
    public void ANewMajorVersionOpensTheDownloadOnOkAndQuits()
    {
        PlayerPrefs.SetString("ClientVersion", "Version:1.0.0");
        File.WriteAllText(Persistent("Version.txt"), "Version:1.0.0");
        // Going from 1.0.0 to 2.0.0 shows a tip instead of updating in place; its OK opens the
        // download address and requests a quit.
        Serve(7000, "Version.txt", "Version:2.0.0");
        RunUntil(() => Globe.tipsPanel.activeSelf);
        Player.Click(Globe.gameCore.GetComponent<InitializeGame>().okButton.gameObject);
        Assert.Equal(new[] { "http://127.0.0.1:7000/360.apk" }, Host.openedUrls);
        Assert.True(Host.quitRequested);
    }

    // The SDK's answers as it sends them: init, then, on the main screen, switch account, logout and exit.
    [Fact]
    public void SdkEventsInitLogOutSwitchTheAccountAndExit()
    {
        // initSDKOK is already true right after the scene is built.
        Assert.True(LoginView.initSDKOK);
        Reply("login", Char);
        ServePlayersData();
        PressLogin();
        RunUntil(() => Globe.MainPanel != null);
        // code=4 only shows the switch tip and sets quitApp; it does not quit yet.
        Globe.gameCore.SendMessage("UserExternalCall", "code=4&msg=");
        Assert.Equal("帐号切换成功，点击确定退出游戏，请自行重新登入。", Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text);
        Assert.Equal(HttpConnectType.quitApp, MainPlayer.mainPlayer.httpConnectType);
        Assert.False(Host.quitRequested);

        // Logout: the start scene is loaded again, the main screen goes and the login runs anew up to the server list.
        GameObject main = Globe.MainPanel;
        Globe.gameCore.SendMessage("UserExternalCall", "code=2&msg=");
        Assert.Equal(0, MainPlayer.mainPlayer.charID);
        RunUntil(() => Globe.LoginPanel != null && Login.serverListPanel.activeSelf);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // holds although the reference is still held.
        Assert.True(main == null);
        Assert.Equal("S1 正常", Login.serverListPanel.GetComponent<ServerListView>().oneServerLabelList[0].text);

        Globe.gameCore.SendMessage("UserExternalCall", "code=3&msg=");
        Assert.True(Host.quitRequested);
    }

    // The game core's minute tick: once the day's reset time has passed, the day's counters are refreshed.
    [Fact]
    public void TheGameCoresMinuteTickRefreshesTheCountersOnANewDay()
    {
        MainPlayer.mainPlayer.charID = 7;
        Host.Frame();
        // Two days back is past the daily reset at whatever hour the test runs.
        MainPlayer.mainPlayer.functionLastRefreshTime = System.DateTime.Now.AddDays(-2);
        // Runs enough frames for the game core's minute tick to come round.
        Host.RunFrames(1201);
        Assert.Equal("7", Sent("refreshFunction")["char_id"]);
    }

    [Fact]
    public void ServerListKeepsTheChannelsAndVersionsServersAndAPickSetsTheGameServer()
    {
        PlayerPrefs.SetString("ClientVersion", "Version:1.0.0");
        Serve(7001, "Server.php", "1");
        string list = "";
        foreach (string[] s in new[] { new[] { "1001", "A", "1" }, new[] { "1101", "B", "1" }, new[] { "1002", "C", "2" }, new[] { "1003", "D", "1" } })
            list += "<RECORD id='" + s[0] + "' servername='" + s[1] + "' ip='127.0.0.1' port='80" + s[0].Substring(2) + "' state='0' version='" + s[2] + "' serverNum='1'/>";
        Serve(7001, "gxs_server_list.xml", "<RECORDS>" + list + "</RECORDS>");
        // Sent by hand to start the server-list step directly.
        Globe.LoginPanel.SendMessage("VersionChange");
        ServerListView view = Login.serverListPanel.GetComponent<ServerListView>();
        RunUntil(() => view.gameObject.activeSelf);
        // B (id 1101) and C (version 2) are dropped, leaving A and D, which the list shows in
        // reverse order; the third button is hidden because only two servers remain.
        Assert.Equal(new[] { "A", "D" }, BaseData.dict_ServerListDate.Values.Select(s => s.serverName));
        Assert.Equal(new[] { "D 正常", "A 正常" }, view.oneServerLabelList.Take(2).Select(l => l.text));
        Assert.False(view.oneServerButtonList[2].activeSelf);
        Host.Frame();
        Player.Click(view.oneServerButtonList[0]);
        Assert.Equal("http://127.0.0.1:8003/", Globe.serverIP);
        Assert.Equal("2", PlayerPrefs.GetString("servernum"));
    }

    [Fact]
    public void LoginReachesLoginSucceedAfterTheConfigBundleAndTheMainScreenStarts()
    {
        // Only the gold is changed, to 250, so the main screen's gold label proves it took the
        // login's value.
        Reply("login", Char.Replace("\"cha_gold\":\"0\"", "\"cha_gold\":\"250\""));
        PressLogin();
        RunUntil(() => !Globe.LoginPanel.activeSelf);
        Assert.Equal("10001", Sent("login")["user_id"]);
        Assert.Equal("1", Sent("login")["server_id"]);
        Assert.Equal("Hero", MainPlayer.mainPlayer.charName);
        // The 99 level-up entries show that the config bundle was read before the main screen
        // started.
        Assert.Equal(99, BaseData.dict_charUpLevelExp.Count);
        Host.Frame();
        Assert.Equal("250", Globe.MainPanel.GetComponent<MainView>().goldCoinCountLabel.text);
    }

    [Fact]
    public void LoginWithNoCharacterReachesCharIsNullAndACreatedCharacterLogsIn()
    {
        CreatCharView view = OpenCreatChar();
        Reply("createchar", Char);
        view.charNameInput.value = "Hero";
        view.sexToggle.value = true;
        // The job is picked by clicking the button named 2, and the toggle switched on is sent as
        // cha_sex 1.
        Player.Click(view.jobButtons.Find("2").gameObject);
        Player.Click(view.creatCharButton.gameObject);
        RunUntil(() => !Globe.LoginPanel.activeSelf);
        Assert.Equal(new[] { "2", "1", "Hero", "10001" }, new[] { "cha_job", "cha_sex", "cha_name", "user_id" }.Select(f => Sent("createchar")[f]));
        Assert.Equal(7, MainPlayer.mainPlayer.charID);
    }

    // A second login of the session has the random names read already and still opens the creation.
    [Fact]
    public void LoginWithNoCharacterOpensTheCreationWhenTheNamesAreRead()
    {
        BaseData.dict_familyname.Add("Li");
        BaseData.dict_lastname.Add("Ming");
        OpenCreatChar();
        Assert.True(Globe.CreatCharPanel.activeSelf);
    }

    [Fact]
    public void BadOrMalformedNameGetsErrorOpereteAndSendsNothing()
    {
        CreatCharView view = OpenCreatChar();
        // admin1 fits the length rule but is refused as an illegal name; ab has two characters,
        // below the three allowed.
        view.charNameInput.value = "admin1";
        Player.Click(view.creatCharButton.gameObject);
        Assert.Equal("昵称非法，请重新输入。", view.errorLabel.text);
        view.charNameInput.value = "ab";
        Player.Click(view.creatCharButton.gameObject);
        Assert.Equal("格式错误，昵称需由3-6个汉字、英文字母或者数字组成。", view.errorLabel.text);
        Host.RunFrames(5);
        // After a few frames no createchar request has been recorded, and Sent fails with an xunit
        // exception when asked for one.
        Assert.ThrowsAny<Xunit.Sdk.XunitException>(() => Sent("createchar"));
    }

    [Fact]
    public void MaintenanceCodeReachesTheLoginPanelsErrorOperete()
    {
        // A reply carrying this result code ends in the maintenance tip.
        Reply("login", "{\"result\":\"da4fb5c6e93e74d3df8527599fa62642\"}");
        PressLogin();
        RunUntil(() => Globe.tipsPanel.activeSelf);
        Assert.Equal("当前服务器正在维护，请更换服务器或稍后再试！", Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text);
    }
}
