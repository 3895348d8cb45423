/*
 * Runs start-up by listening for SDK user events and, after login, checking versions. On first run
 * or a major-version change it copies bundled resources into persistentDataPath; otherwise it
 * downloads listed resources from the server or points the player to a new install package. Each
 * step is a WWW request started through Connect whose callback starts the next step. The
 * pending-name lists shrink as files are written, and the following step runs when a list reaches
 * zero. The stored ClientVersion pref picks the branch, and LoginPanel receives VersionChange once
 * resources are current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text;
using System.IO;

public class InitializeGame : MonoBehaviour {

    public UITexture bacgGround;
    public UILabel desLabel = null;
    /// <summary>
    /// Pending file names; each write removes its name, and an emptied list triggers the next step.
    /// </summary>
    private List<string> allResourcesName = new List<string>();
    private List<string> serverResourcesName = new List<string>();
    /// <summary>
    /// Every 'Version:' line of the server Version.txt; element [0] is taken as the current
    /// release.
    /// </summary>
    private List<string> clientVersion = new List<string>();
    private string streamingVersion;
    private string persistentVersion;
    /// <summary>
    /// Forwards to Globe.filePath so the prefix chosen here is visible to other scripts.
    /// </summary>
    private string filePath { get { return Globe.filePath; } set { Globe.filePath = value; } }
    public UIRoot _uiroot;
    public UILabel tipsLabel;
    public UIButton okButton;
    public UIButton closeButton;
    public UIButton cancleButton;
    public GameObject tipsPanel;

    void Awake()
    {
        // AnySDK 通过 UserExternalCall 方法接受登陆，支付的回调
        Globe.tipsPanel = tipsPanel;
        // The SDK calls UserExternalCall on this component by name, passing a result message.
        anysdk.AnySDKUser.getInstance().setListener(this, "UserExternalCall");

    }

    void UserExternalCall(string msg)
    {

        // The message must carry 'code' and 'msg' keys; a missing key throws KeyNotFoundException
        // and a non-numeric code throws in ToInt32.
        System.Collections.Generic.Dictionary<string, string> tDict = anysdk.AnySDKUtil.stringToDictionary(msg);

        int code = System.Convert.ToInt32(tDict["code"]);
        string tmsg = tDict["msg"];
        switch (code)
        {
            case (int)anysdk.UserActionResultCode.kInitSuccess:
                LoginView.initSDKOK = true;
                if (anysdk.AnySDKUser.getInstance().isFunctionSupported("getAnnouncementInfo"))
                {
                    anysdk.AnySDKUser.getInstance().callFuncWithParam("getAnnouncementInfo", (List<anysdk.AnySDKParam>)null);
                }
                break;

            case (int)anysdk.UserActionResultCode.kLoginSuccess:
                // Starts the asynchronous version-check chain through CheckInitVersion on
                // gameCore; its requests finish in later frames, after the user id below is
                // stored.
                Globe.gameCore.SendMessage("CheckInitVersion");
                // On login the 'msg' value is JSON holding user_id.
                JsonData jsonData = JsonMapper.ToObject(tDict["msg"]);
                
               
                MainPlayer.mainPlayer.user_ID = jsonData["user_id"].ToString();
                Globe.LoginPanel.GetComponent<LoginView>().loginButton.transform.Find("Label").GetComponent<UILabel>().text = "开始游戏";

                //通过 AnySDKParam 类封装方法的参数
                anysdk.AnySDKParam param = new anysdk.AnySDKParam(5);
                if (anysdk.AnySDKUser.getInstance().isFunctionSupported("showToolBar"))
                {
                    anysdk.AnySDKUser.getInstance().callFuncWithParam("showToolBar", param);
                }
                break;

            case (int)anysdk.UserActionResultCode.kLogoutSuccess:
                // Resets player data and reloads the first scene, so start-up runs from the
                // beginning again.
                MainPlayer.mainPlayer.Init();
                Application.LoadLevel(0);
                break;

            case (int)anysdk.UserActionResultCode.kSwitchAccount:
                // Before the main panel exists the switch event is ignored.
                if (Globe.MainPanel != null)
                {
                    Globe.MainPanel.SendMessage("ErrorOperete", "帐号切换成功，点击确定退出游戏，请自行重新登入。");
                    MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.quitApp;
                }
                break;

            case (int)anysdk.UserActionResultCode.kExitPage:
                if (anysdk.AnySDKUser.getInstance().isFunctionSupported("destroy"))
                {
                    anysdk.AnySDKUser.getInstance().callFuncWithParam("destroy", (List<anysdk.AnySDKParam>)null);
                }
                Application.Quit();
                break;

            case (int)anysdk.UserActionResultCode.kSubmitSpecialDataSuccess:
                MainPlayer.mainPlayer.Init();
                Application.LoadLevel(0);
                break;

            default:
                break;
        }

    }

    // Use this for initialization
    void Start () {

        UIEventListener.Get(okButton.gameObject).onClick += TipsOkClick;
        UIEventListener.Get(cancleButton.gameObject).onClick += TipsOkClick;
        UIEventListener.Get(closeButton.gameObject).onClick += TipsOkClick;

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Fits the background to a 1280-wide layout that keeps the screen aspect. For
            // 2340x1080, height = 1080*1280/2340 = 590 and width = 590*2340/1080 = 1278.
            bacgGround.height = (int)((float)(Screen.height * 1280) / (float)Screen.width);
            bacgGround.width = (int)((float)(bacgGround.height * Screen.width) / (float)Screen.height);
            Application.targetFrameRate = 30;
            // Ratios are compared as two-decimal strings, so 1920x1080 (1.78) matches 16:9 while
            // 2340x1080 (2.17) does not.
            if (string.Format("{0:N2}", Screen.width / (float)Screen.height) == string.Format("{0:N2}", 16 / 9f))
            {
                Screen.SetResolution(1280, 720, true);
            }
            else
            {
                // Other ratios keep a width of 1280 and scale the height. Screen still reports the
                // original size here, so 2340x1080 gives height 590 and manualHeight =
                // ceil(590.77) - 1 = 590.
                Screen.SetResolution(1280, (int)(Screen.height * 1280 / (float)Screen.width), true);
                _uiroot.manualHeight = (int)UnityEngine.Mathf.Ceil(Screen.height * 1280 / (float)Screen.width) - 1;
            }
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.runInBackground = true;

        }
        else
        {
            // On desktop the bundled files are read from StreamingAssets. CheckInitVersion only
            // overrides the prefix on Android and iOS, so desktop depends on this having run
            // first.
            filePath = "file://" + Application.streamingAssetsPath + "/";
           
        }
    }

    void CheckInitVersion()
    {
        // On Android the bundled files sit inside the package and are read through a jar:file URL;
        // on iOS they sit under Data/Raw.
        if (Application.platform == RuntimePlatform.Android)
        {
            filePath = "jar:file://" + Application.dataPath + "!/assets/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            filePath = "file://" + Application.dataPath + "/Raw/";
        }
        Globe.InitializePanel.SetActive(true);

        // An unset pref means no bundle copy has finished yet, so every bundled file is copied.
        if (PlayerPrefs.GetString("ClientVersion", "0.0.0") == "0.0.0")
        {
            desLabel.text = "第一次运行初始化中，请耐心等待...";
            Initialize();
        }
        else
        {
            desLabel.text = "正在检查更新，请耐心等待...";
            CheckInitialize();
        }
    }

    public delegate void downFinishDelegate(WWW wwwObj, object customParam);
    private void TipsOkClick(GameObject go)
    {
        // Clicks only matter while the start-up panel is shown.
        if (!Globe.InitializePanel.activeSelf)
        {
            return;
        }

        // Off a local network, any button other than OK quits the app.
        if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            if (go != okButton.gameObject)
            {
                if (anysdk.AnySDKUser.getInstance().isFunctionSupported("destroy"))
                {
                    anysdk.AnySDKUser.getInstance().callFuncWithParam("destroy", (List<anysdk.AnySDKParam>)null);
                }
                Application.Quit();
                return;
            }
        }

        // Remove(0, 8) strips the 8-char 'Version:' prefix, so 'Version:1.4.2' becomes '1.4.2' and
        // the major parts compare as '1'. The default keeps the prefix so the strip still works. A
        // matching major means files can be patched; a different one needs a new install.
        if (Globe.GetVersionList(PlayerPrefs.GetString("ClientVersion", "Version:0.0.0").Remove(0, 8))[0] ==
              Globe.GetVersionList(clientVersion[0].Remove(0, 8))[0])
        {
            desLabel.text = "正在更新游戏资源，请耐心等待...";
            Globe.InitializePanel.SetActive(true);
            for (int i = 0; i < serverResourcesName.Count; i++)
            {
                // One request per listed file; the name travels as the custom param so
                // UpdateAssetComplete knows where to write the data.
                Connect(Globe.clientIP + ":7000/serverResources/" + serverResourcesName[i], UpdateAssetComplete, serverResourcesName[i]);
            }
        }
        else
        {
            Globe.InitializePanel.SetActive(true);
            desLabel.text = "版本已更新，请下载新版本重新安装进行游戏。";

            // The SDK channel id picks which package URL opens; unknown ids open nothing, but the
            // app still quits below.
            switch (anysdk.AnySDK.getInstance().getChannelId())
            {
                case "000000": Application.OpenURL(Globe.clientIP + ":7000/360.apk"); break;
                case "000023": Application.OpenURL(Globe.clientIP + ":7000/360.apk"); break;
                case "000004": Application.OpenURL(Globe.clientIP + ":7000/nduo.apk"); break;
                case "000002": Application.OpenURL(Globe.clientIP + ":7000/gfan.apk"); break;
                case "000066": Application.OpenURL(Globe.clientIP + ":7000/xiaomi.apk"); break;
                case "110000": Application.OpenURL(Globe.clientIP + ":7000/baidu.apk"); break;
                case "000550": Application.OpenURL(Globe.clientIP + ":7000/qqmsdk.apk"); break;
                case "000003": Application.OpenURL(Globe.clientIP + ":7000/dangle.apk"); break;
                default: break;
            }
            if (anysdk.AnySDKUser.getInstance().isFunctionSupported("destroy"))
            {
                anysdk.AnySDKUser.getInstance().callFuncWithParam("destroy", (List<anysdk.AnySDKParam>)null);
            }
            Application.Quit();
        }

        // Cancel only gets here on a local network, because off one every button except OK has
        // already returned above.
        if (go == cancleButton.gameObject)
        {
            Application.Quit();
        }
    }
    #region 下载取得客户端版本。(进行对比，判断是否更新资源。)

    private void CheckInitialize()
    {
        // Reads the bundled Version.txt first; its first line is compared with the
        // persistentDataPath copy in the next step.
        Connect(filePath + "Version.txt", StreamingVersionComplete);
    }

    private void StreamingVersionComplete(WWW www, object _obj)
    {
        StringReader sr = new StringReader(www.text);
        streamingVersion = sr.ReadLine();
        // Chained so both first lines are known before the comparison.
        Connect("file:///" + Application.persistentDataPath + "/Version.txt", PersistentVersionComplete);
    }
    private void PersistentVersionComplete(WWW www, object _obj)
    {
        StringReader sr = new StringReader(www.text);
        persistentVersion = sr.ReadLine();
        // Both lines drop their 'Version:' prefix. A different major part means the installed
        // package and the copied files disagree, so everything is copied again.
        persistentVersion = persistentVersion.Remove(0, 8);
        streamingVersion = streamingVersion.Remove(0, 8);
        if (Globe.GetVersionList(persistentVersion)[0] != Globe.GetVersionList(streamingVersion)[0])
        {
            desLabel.text = "第一次运行初始化中，请耐心等待...";
            Initialize();
        }
        else
        {
            GetClientVersion();
        }
    }

    private void GetClientVersion()
    {
        Connect(Globe.clientIP + ":7000/Version.txt", GetClientVersionComplete);
    }

    private void GetClientVersionComplete(WWW www, object _obj)
    {
        // Cleared so a repeated check does not keep entries from an earlier fetch.
        clientVersion.Clear();
        serverResourcesName.Clear();
        StringReader sr = new StringReader(www.text);
        string currentClientVersion;
        while ((currentClientVersion = sr.ReadLine()) != null)
        {
            // Server file format: 'Version:' lines list releases, and every other line is a
            // resource file name to download.
            if (currentClientVersion.StartsWith("Version:"))
            {
                clientVersion.Add(currentClientVersion);
            }
            else
            {
                serverResourcesName.Add(currentClientVersion);
            }
        }

        // The stored line, prefix included, appears among the listed releases, so no update runs
        // and login continues.
        if (clientVersion.IndexOf(PlayerPrefs.GetString("ClientVersion", "0.0.0")) != -1)
        {
            Globe.InitializePanel.SetActive(false);
            UIEventListener.Get(okButton.gameObject).onClick -= TipsOkClick;
            UIEventListener.Get(cancleButton.gameObject).onClick -= TipsOkClick;
            UIEventListener.Get(closeButton.gameObject).onClick -= TipsOkClick;
            Globe.LoginPanel.SendMessage("VersionChange");
        }
        else if (Globe.GetVersionList(PlayerPrefs.GetString("ClientVersion", "Version:0.0.0").Remove(0, 8))[0] ==
              Globe.GetVersionList(clientVersion[0].Remove(0, 8))[0])
        {
            // Off a local network the tips dialog asks first, and its buttons lead to TipsOkClick,
            // which makes the same major-version choice.
            if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                tipsLabel.text = "非WIFI环境，更新将产生一定流量，是否继续?";
                tipsPanel.SetActive(true);
            }
            else
            {
                desLabel.text = "正在更新游戏资源，请耐心等待...";
                Globe.InitializePanel.SetActive(true);
                for (int i = 0; i < serverResourcesName.Count; i++)
                {
                    Connect(Globe.clientIP + ":7000/serverResources/" + serverResourcesName[i], UpdateAssetComplete, serverResourcesName[i]);
                }
            }
        }
        else
        {
            // A different major part needs a new install; both paths show the tips panel, whose OK
            // makes TipsOkClick open the package URL.
            if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                tipsLabel.text = "非WIFI环境，更新将产生一定流量，是否继续?";
                tipsPanel.SetActive(true);
            }
            else
            {
                Globe.InitializePanel.SetActive(true);
                desLabel.text = "版本已更新，请下载新版本重新安装进行游戏。";
                tipsLabel.text = "版本已更新，请点击确定下载新版本重新安装进行游戏。";
                tipsPanel.SetActive(true);
            }

        }
    }
    #endregion

    private void InitializeComplete()
    {
        // After the bundle copy, the Version.txt now in persistentDataPath supplies the version to
        // store, and the server check follows.
        Connect("file:///" + Application.persistentDataPath + "/Version.txt", UpdateVersionComplete);
    }

    private void UpdateVersionComplete(WWW www, object _obj)
    {
        StringReader sr = new StringReader(www.text);
        // Stores the whole first line, 'Version:' prefix included, which is the form
        // GetClientVersionComplete looks up.
        PlayerPrefs.SetString("ClientVersion", sr.ReadLine());
        GetClientVersion();
    }

    #region 协程和两种文件读取、文件创建
    public void Connect(string url, downFinishDelegate cbFun, object customParam = null)
    {
        try
        {
            // StartCoroutine runs StartConnect up to its first yield, so only exceptions from that
            // part reach this catch, which drops them.
            StartCoroutine(StartConnect(url, cbFun, customParam));
        }
        catch (System.Exception)
        {

        }
    }

    IEnumerator StartConnect(string url, downFinishDelegate callBackFun, object param = null)
    {
        WWW www = new WWW(url);
        yield return www;
        // On failure the error text replaces the status and the callback never runs, so the chain
        // stops and any pending list stays non-empty.
        if (www.error == null)
        {
            callBackFun.Invoke(www, param);
        }
        else
        {
            desLabel.text = www.error;
        }
    }

    public void Initialize()
    {
        // The list file is named by the MD5 hex of "Assets" plus ".txt"; each of its lines names a
        // bundled file to copy.
        Connect(filePath + Globe.StringEncryption("Assets") + ".txt", LoadAssetTxtComplete);
    }
    private void LoadAssetTxtComplete(WWW www, object _obj)
    {

        StringReader sr = new StringReader(www.text);

        string currentName;
        allResourcesName.Clear();
        while ((currentName = sr.ReadLine()) != null)
        {
            allResourcesName.Add(currentName);
        }

        // Requests start together and finish in any order; completion is tracked by removing
        // names, not by arrival order.
        for (int i = 0; i < allResourcesName.Count; i++)
        {
            Connect(filePath + allResourcesName[i], LoadAssetComplete, allResourcesName[i]);
        }
    }

    private void LoadAssetComplete(WWW www, object _obj)
    {
        if (www.isDone)
        {
            byte[] info = www.bytes;
            int length = info.Length;
            CreateModelFile(Application.persistentDataPath, _obj.ToString(), info, length);
        }
    }

    private static bool IsInsideFolder(string basePath, string filePath)
    {
        // Both paths are made absolute, and the root ends in exactly one separator. That way
        // '/data/app' does not match '/data/app2/x', and a name such as '../x' that resolves
        // outside the root fails the prefix test.
        string root = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(filePath).StartsWith(root, System.StringComparison.Ordinal);
    }

    private void CreateModelFile(string path, string name, byte[] info, int length)
    {
        // The name is removed before the folder check so a skipped file still counts toward
        // completion; duplicate names each remove one entry.
        allResourcesName.Remove(name);
        if (IsInsideFolder(path, path + "//" + name))
        {
            Stream sw;
            System.IO.FileInfo t = new System.IO.FileInfo(path + "//" + name);
            // An existing file is deleted and recreated, so its content is fully replaced.
            if (!t.Exists)
            {
                sw = t.Create();
            }
            else
            {
                System.IO.File.Delete(path + "//" + name);
                sw = t.Create();
            }
            //写入
            sw.Write(info, 0, length);
            //关闭流
            sw.Close();
            //销毁文件信息
            sw.Dispose();
        }
        // The last bundled file has been written, so the version is stored and the server check
        // starts.
        if (allResourcesName.Count == 0)
        {
            InitializeComplete();
        }
    }

    private void UpdateAssetComplete(WWW www, object _obj)
    {
        if (www.isDone)
        {
            byte[] info = www.bytes;
            int length = info.Length;
            UpdateAssetFile(Application.persistentDataPath, _obj.ToString(), info, length);
        }
    }

    private void UpdateAssetFile(string path, string name, byte[] info, int length)
    {
        // Uses the same removal-then-write pattern as CreateModelFile, tracked by the server list
        // instead.
        serverResourcesName.Remove(name);
        if (IsInsideFolder(path, path + "//" + name))
        {
            Stream sw;
            System.IO.FileInfo t = new System.IO.FileInfo(path + "//" + name);
            if (!t.Exists)
            {
                sw = t.Create();

            }
            else
            {
                System.IO.File.Delete(path + "//" + name);
                sw = t.Create();
            }
            //写入
            sw.Write(info, 0, length);
            //关闭流
            sw.Close();
            //销毁文件信息
            sw.Dispose();
        }
        // All server files are written, so the server's first release is stored as the client
        // version and the next start finds it in the list and skips the update.
        if (serverResourcesName.Count == 0)
        {
            Globe.InitializePanel.SetActive(false);
            PlayerPrefs.SetString("ClientVersion", clientVersion[0]);
            // Handlers are detached so later dialog clicks no longer drive the update flow.
            UIEventListener.Get(okButton.gameObject).onClick -= TipsOkClick;
            UIEventListener.Get(cancleButton.gameObject).onClick -= TipsOkClick;
            UIEventListener.Get(closeButton.gameObject).onClick -= TipsOkClick;
            Globe.LoginPanel.SendMessage("VersionChange");
        }
    }
    #endregion
    private float lastGcTime;

    void Update()
    {
        // Forces a full garbage collection at most every 30 real-time seconds;
        // realtimeSinceStartup ignores timeScale.
        if (Time.realtimeSinceStartup - lastGcTime >= 30)
        {
            System.GC.Collect();
            lastGcTime = Time.realtimeSinceStartup;
        }
    }
}
