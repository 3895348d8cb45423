// Stand-in for the Unity player at start: builds the start scene, points the game at this machine and plays the user's part.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
    public static readonly string StreamingAssets = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    public static string serverHost = "127.0.0.1";
    const int frameLimit = 3000;
    static int frames;

    static int Main()
    {
        GameServer.Server server = new GameServer.Server();
        server.Start(Path.Combine(AppContext.BaseDirectory, "ServerData"));
        Host.persistentDataPath = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;
        Host.streamingAssetsPath = StreamingAssets;
        Host.dataPath = AppContext.BaseDirectory;
        Host.echo = true;
        Globe.serverIP = "http://" + serverHost + ":8011/PHp/";
        Globe.clientIP = Globe.serverListIp = "http://" + serverHost;
        bool firstRun = PlayerPrefs.GetString("ClientVersion", "0.0.0") == "0.0.0";
        BuildScene();
        bool loggedIn = Play(firstRun);
        server.Stop();
        return loggedIn ? 0 : 1;
    }

    /// <summary>The start scene (the build's scene 0, which Application.LoadLevel(0) builds again): game core with
    /// its minute tick, UI camera with the tips dialog and the login panel and its panels, background audio.</summary>
    public static void BuildScene()
    {
        Host.levels = new Action[] { BuildScene };
        GameObject camera = new GameObject("UICamera");
        camera.AddComponent<Camera>();

        GameObject core = Inactive("GameCore", null);
        core.AddComponent<HttpRequrstController>();
        core.AddComponent<HttpRequestModel>();
        core.AddComponent<MyResourceManager>();
        core.AddComponent<HeartBeatTick>();
        InitializeGame initialize = core.AddComponent<InitializeGame>();
        TipsPanel(initialize.tipsPanel, camera.transform);
        initialize.okButton = initialize.tipsPanel.transform.Find("OkButton").GetComponent<UIButton>();
        initialize.cancleButton = initialize.tipsPanel.transform.Find("CancelButton").GetComponent<UIButton>();
        initialize.closeButton = initialize.tipsPanel.transform.Find("CloseButton").GetComponent<UIButton>();
        core.SetActive(true);

        GameObject audio = Inactive("BackGroundAudio", null);
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>();
        audio.SetActive(true);

        GameObject login = Inactive("LoginPanel", camera.transform);
        LoginView view = login.AddComponent<LoginView>();
        foreach (GameObject panel in new[] { view.initializePanel, view.loadingPanel, view.creatCharPanel })
        {
            panel.SetActive(false);
            panel.transform.parent = camera.transform;
        }
        CreatCharView creatChar = view.creatCharPanel.AddComponent<CreatCharView>();
        for (int job = 1; job <= 6; job++) Child(creatChar.jobButtons.gameObject, job.ToString());
        view.loadUiProgressBar.gameObject.SetActive(false);
        Label(view.loginButton.gameObject);
        view.serverListPanel.SetActive(false);
        ServerListView servers = view.serverListPanel.AddComponent<ServerListView>();
        for (int i = 0; i < 10; i++)
        {
            GameObject button = Child(view.serverListPanel, "Server" + i);
            servers.oneServerButtonList.Add(button);
            servers.oneServerLabelList.Add(Label(button));
        }
        Label(servers.oneServerListObj);
        servers.oneServerListObj.AddComponent<UIToggle>();
        login.SetActive(true);
    }

    /// <summary>The UI camera's tips dialog: its label, and three buttons that each hide it, as the scene wires them.</summary>
    public static void TipsPanel(GameObject tips, Transform camera)
    {
        tips.name = "TipsPanel";
        tips.transform.parent = camera;
        Label(tips);
        foreach (string name in new[] { "OkButton", "CancelButton", "CloseButton" })
        {
            GameObject button = Child(tips, name);
            button.AddComponent<UIButton>();
            UIButtonActivate close = button.AddComponent<UIButtonActivate>();
            UnityEngine.Object.DestroyImmediate(close.target);
            close.target = tips;
            close.state = false;
        }
        tips.SetActive(false);
    }

    /// <summary>A tap on an NGUI button.</summary>
    public static void Click(GameObject button)
    {
        // Sends OnClick straight to the button's components with no touch, camera or collider
        // involved, unlike NGUI, where UICamera raycasts a touch to a collider before sending
        // OnClick; with no receiver, SendMessage logs an error.
        button.SendMessage("OnClick");
    }

    // The user's part: wait for the server list, pick the first server shown, log in, create a character if asked,
    // then wait for the main screen's notice and its first heartbeat.
    static bool Play(bool firstRun)
    {
        LoginView login = Globe.LoginPanel.GetComponent<LoginView>();
        if (!Wait(() => MainPlayer.mainPlayer.user_ID != "0")) return false;
        Say("signed in: user " + MainPlayer.mainPlayer.user_ID + " on channel " + anysdk.AnySDK.getInstance().getChannelId());
        if (!Wait(() => login.serverListPanel.activeSelf)) return false;
        Say("version check: " + (firstRun ? "first run, listed resources copied to " : "second run, resources already in ")
            + Application.persistentDataPath + "; client " + PlayerPrefs.GetString("ClientVersion") + " is current");
        ServerListView list = login.serverListPanel.GetComponent<ServerListView>();
        Say("server list: " + string.Join(", ", list.oneServerLabelList.Where(l => l.transform.parent.gameObject.activeSelf).Select(l => l.text)));
        GameObject server = list.oneServerButtonList.First(b => b.activeSelf);
        Click(server);
        Say("picked " + PlayerPrefs.GetString("servername") + ": game server " + Globe.serverIP);
        Click(login.loginButton.gameObject);
        Say("pressed " + login.loginButton.transform.Find("Label").GetComponent<UILabel>().text);
        if (!Wait(() => Globe.CreatCharPanel.activeSelf || !Globe.LoginPanel.activeSelf)) return false;
        if (Globe.CreatCharPanel.activeSelf)
        {
            CreatCharView creatChar = Globe.CreatCharPanel.GetComponent<CreatCharView>();
            Click(creatChar.randomNameButton.gameObject);
            Say("no character yet: creating " + creatChar.charNameInput.value);
            Click(creatChar.creatCharButton.gameObject);
            if (!Wait(() => !Globe.LoginPanel.activeSelf)) return false;
        }
        Say("LoginSucceed: " + MainPlayer.mainPlayer.charName + " level " + MainPlayer.mainPlayer.charLevle + ", config bundle read ("
            + _BaseData.BaseData.dict_charUpLevelExp.Count + " level steps), UI bundle's MainPanel shown");
        MainView main = null;
        if (!Wait(() => Globe.MainPanel != null && (main = Globe.MainPanel.GetComponent<MainView>()).activityNoticePanel.activeSelf && main.isHaveNewEmail.activeSelf)) return false;
        Say("main screen started: gold " + main.goldCoinCountLabel.text + ", diamonds " + main.couponCountLabel.text + ", power " + main.powerCountLabel.text
            + "; notice " + main.activityNoticeContentPanel.GetChild(0).Find("TitleLabel").GetComponent<UILabel>().text + "; first heartbeat answered: new mail");
        return true;
    }

    // Runs frames until the condition holds, then one more (the user reacts when the panel has started).
    static bool Wait(Func<bool> until)
    {
        while (!until())
        {
            string error = Globe.tipsPanel.activeSelf ? Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text
                : Globe.CreatCharPanel.GetComponent<CreatCharView>().errorLabel.text;
            if (error != "" || Host.quitRequested || frames >= frameLimit)
            {
                Say(error != "" ? "error shown: " + error : Host.quitRequested ? "the game quit" : "stopped after " + frameLimit + " frames");
                return false;
            }
            Host.Frame();
            frames++;
        }
        Host.Frame();
        frames++;
        return true;
    }

    static void Say(string line)
    {
        Console.WriteLine("[frame " + frames + "] " + line);
    }

    static GameObject Inactive(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        g.transform.parent = parent;
        return g;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent.transform;
        return g;
    }

    static UILabel Label(GameObject parent)
    {
        return Child(parent, "Label").AddComponent<UILabel>();
    }
}
