/*
 * Runs the login screen. Awake publishes its panels, its progress bar and its parent as the UI
 * camera into Globe, and hands itself to the HTTP controller. The button either opens the SDK
 * login or starts the game. The other parameterless methods have no caller in this class; they
 * move the screen through the server list, UI bundle loading, and entering the main panel or
 * character creation.
 */
using UnityEngine;

/// <summary>
/// 登陆界面
/// </summary>
public class LoginView : MonoBehaviour
{
    /// <summary>
    /// If this is already true when Start runs, the SDK login opens without a button press.
    /// </summary>
    public static bool initSDKOK = false;
    public UIButton loginButton;                //登陆/开始游戏按钮
    public GameObject serverListPanel;          //服务器列表
    public GameObject creatCharPanel;           //创建角色界面
    public GameObject initializePanel;          //初始化界面
    public GameObject loadingPanel;             //加载界面
    public UISlider loadUiProgressBar;          //UI资源加载进度

    void Awake()
    {
        // Other views read these Globe fields, for example MyUnionView parenting itself under
        // Globe.UICamera, so this Awake must run before they open.
        Globe.LoginPanel = gameObject;
        Globe.UICamera = transform.parent.gameObject;
        Globe.CreatCharPanel = creatCharPanel;
        Globe.InitializePanel = initializePanel;
        Globe.LoadingPanel = loadingPanel;
        Globe.LoadUiProgressBar = loadUiProgressBar;
        Globe.gameCore.GetComponent<HttpRequrstController>().loginPanel = gameObject;
    }

    void Start()
    {
        UIEventListener.Get(loginButton.gameObject).onClick += LoginButtonClick;
        if (initSDKOK)
        {
            anysdk.AnySDKUser.getInstance().login();
        }
    }

    void Update()
    {
        // Copied every frame so the bar follows the resource manager's shared percentage.
        Globe.LoadUiProgressBar.value = MyResourceManager.loadUiPercent;
    }

    /// <summary>
    /// 未登陆时登陆SDK，否则开始游戏
    /// </summary>
    void LoginButtonClick(GameObject sender)
    {
        // A user_ID of "0" counts as not logged in, so the first press opens the SDK login and a
        // later press starts the game.
        if (MainPlayer.mainPlayer.user_ID == "0")
        {
            anysdk.AnySDKUser.getInstance().login();
        }
        else
        {
            Globe.gameCore.SendMessage("LoginController");
        }
    }

    /// <summary>
    /// 版本检查完毕，获取服务器列表
    /// </summary>
    void VersionChange()
    {
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("GetLastServerController");
    }

    void ServerPanelOpen()
    {
        serverListPanel.SetActive(true);
        serverListPanel.SendMessage("ServerListOpen");
    }

    /// <summary>
    /// 开始加载UI资源
    /// </summary>
    void StartLoadUi()
    {
        Globe.SetLoadingPanelAtive();
        Globe.LoadUiProgressBar.gameObject.SetActive(true);
        // LoginSucceed requests the same bundle path; this request drives only the progress bar,
        // which LoadUiComplete then hides.
        Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath + Globe.StringEncryption("UIResource") + ".unity3d", LoadUiComplete);
    }

    void LoadUiComplete(WWW www, object _obj)
    {
        Globe.LoadUiProgressBar.gameObject.SetActive(false);
    }

    /// <summary>
    /// 登陆成功，UI资源加载完后进入主界面
    /// </summary>
    void LoginSucceed()
    {
        Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath + Globe.StringEncryption("UIResource") + ".unity3d", ShowMainPanel);
    }

    void ShowMainPanel(WWW www, object _obj)
    {
        // The downloaded bundle must contain an asset named MainPanel.
        Instantiate(www.assetBundle.Load("MainPanel"));
        Globe.SetLoadingPanelInAtive();
        Globe.CreatCharPanel.SetActive(false);
        gameObject.SetActive(false);
    }

    void CharIsNull()
    {
        Globe.SetLoadingPanelInAtive();
        Globe.CreatCharPanel.SetActive(true);
    }

    void UserNameOrPasswordError()
    {
        ErrorOperete("用户名或密码错误！");
    }

    void ErrorOperete(string txt)
    {
        // tipsPanel needs a child named Label with a UILabel. The loading panel is hidden so it
        // does not cover the tip.
        Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text = txt;
        Globe.tipsPanel.SetActive(true);
        Globe.LoadingPanel.SetActive(false);
    }
}
