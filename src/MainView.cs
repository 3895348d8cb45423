/*
 * Runs the main-screen HUD. Awake attaches the object under the UI camera and publishes it as
 * Globe.MainPanel. Start restores the mute setting, fills the currency, power and combat-power
 * labels, hooks every button through UIEventListener, requests asset bundles for button effects
 * and activity notices, and schedules a 60-second tick and a 10-second heartbeat. Most feature
 * buttons work in two steps: the click handler shows a loading panel and sends a "...Controller"
 * message to Globe.gameCore, and a private "...Succeed" method creates or reactivates the panel
 * prefab kept in a Globe field; those private methods have no caller here and can be reached by
 * name through SendMessage. Player data is read from and written to MainPlayer.mainPlayer, panels
 * live in Globe statics, and OnDestroy removes the three PublicStaticFunction handlers that Start
 * adds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;

/// <summary>
/// All public fields are scene references set in the Inspector. Start dereferences most of them
/// directly, so an unassigned one makes Start throw at that point, and every later hook-up is
/// skipped.
/// </summary>
public class MainView : MonoBehaviour {

    public UILabel couponCountLabel; // 钻石数量
    public UILabel goldCoinCountLabel; // 金币数量
    public UILabel powerCountLabel; // 体力数量

    public UIButton arenaTriggerButton; // 竞技场按钮
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    public UIToggle rightCheckBox;		// 右侧功能开关控制

    public InitHeadImageView headImageInfo; // 头像信息

    public UIButton bagTriggerButton;       // 背包按钮
    public UIButton shopTriggerButton;      // 商店按钮
	public UIButton smeltingTriggerButton;  // 熔炼按钮
    public UIButton petInfoTriggerButton;   // 当前宠物信息按钮
    public UIButton adventureTriggerButton; // 历练试炼按钮
    public UIButton rewardTriggerButton;    // 悬赏按钮
    public UIButton boxTriggerButton;       // 魔盒按钮

    public UIButton taskTriggerButton;      // 任务按钮
    public UIButton acitveTriggerButton;    // 活动按钮
    public UIButton unionTriggerButton;     // 公会按钮
    public UIButton blastQuestRelatedTriggerButton; // 闯天关按钮
    public UIButton diggingsTriggerButton; // 挖矿按钮
    public UIButton mallTriggerButton;  // 商城按钮
    /// <summary>
    /// A plain GameObject rather than a UIButton, so Start passes it to UIEventListener.Get as it
    /// is.
    /// </summary>
    public GameObject roleBaseInfoTrigger;  // 玩家基本信息按钮

    public UIButton signTriggerButton;      // 签到按钮

    public UIButton FestivalActivityButton;    // 节日活动按钮
    public UIButton AchievementsButton;    // 成就按钮

    /// <summary>
    /// Also a GameObject, passed straight to UIEventListener.Get in Start.
    /// </summary>
    public GameObject ActivityGuideButton;          // 活动指南按钮

    public UIButton sparShopTriggerButton; // 神秘商人
    public UIButton firstPayTriggerButton; // 首充按钮

    public UIButton boxingMatchTriggerButton; // 拳皇大赛
    /// <summary>
    /// Holds the text hint for the boxing match. SetButtonText only turns it on from level 40, the
    /// same threshold that BoxingMatchTriggerButtonClick enforces.
    /// </summary>
    public GameObject BoxingMatch_Obj; // 拳皇大赛

    public UIButton starSoulTriggerButton; // 星魂
    public UIButton excitationTriggerButton; // 大乱斗

    public UIButton emailTriggerButton;          // 邮件按钮

    /// <summary>
    /// HeartBeatSucceed turns this on or off to match MainPlayer.isHaveNewEmail, and only the value
    /// 1 turns it on.
    /// </summary>
    public GameObject isHaveNewEmail;       // 是否有新邮件

    /// <summary>
    /// The toggle's value means sound on: true sets the background volume to 1 and false sets it to
    /// 0. PlayerPrefs stores the opposite meaning under "IsMute".
    /// </summary>
    public UIToggle muteUIToggle; // 静音按钮

    public GameObject levelTips;         // 升级提示Panel
    public UILabel levelTipsContent;     // 升级提示Content

    /// <summary>
    /// The UIToggle on this object is the open or closed state of the right-hand function strip,
    /// and almost every opener checks it. A value of false means the strip is in the state that
    /// handlers undo before opening a panel.
    /// </summary>
    public UIPlayTween uiPlay; // 开关功能动画

    public UIButton addCouponButton; // 充钻石按钮
    public UIButton addGoldButton;   // 加金币按钮
    /// <summary>
    /// AddPowerOpen shows the power purchase in addPanelOne. The coupon button goes to the mall
    /// instead.
    /// </summary>
    public UIButton addPowerButton;  // 加体力按钮

    public GameObject addPanelOne;   // 第一个增加面板
    /// <summary>
    /// The second panel is the "buy all remaining" confirmation. AddAllButtonClick fills it in, and
    /// AddPowerOpen and AddGoldOpen hide it again.
    /// </summary>
    public GameObject addPanelTwo;   // 第二个增加面板
    public UIButton addOneButton;    // 购买一次按钮
    public UIButton addAllButton;    // 购买所有按钮
    /// <summary>
    /// Confirms the bulk purchase that AddAllButtonClick prepared in requestAddCount.
    /// </summary>
    public UIButton addAllOkButton;  // “连续购买”中确定按钮

    public UILabel addPanelOneTitleLabel;   // 第一个面板的标题Label
    public UILabel addPanelOneContentLabel; // 第一个面板的Content Label
    public UILabel addPanelTwoTitleLabel;   // 第二个面板的标题Label
    public UILabel addPanelTwoNeedLabel;    // 第二个面板的花费钻石Label
    public UILabel addPanelTwoGetLabel;     // 第二个面板的购买体力或金币的Label

    /// <summary>
    /// AddAllButtonClick sets the sprite name to "GoldCoin" or "tili" to match the purchase type.
    /// </summary>
    public UISprite addIconSprite;   // 第二个面板的金币或体力图片
    
    /// <summary>
    /// The outer container of both purchase panels. It is closed by CloseAddPanel and by
    /// AddGoldPowerSucceed.
    /// </summary>
    public GameObject addPanel;      // 增加面板

    public UIButton closeAddPanelButton; // 关闭增加面板按钮

	public GameObject bagState;          // 背包开启
	public GameObject diggingState;      // 挖矿开启
	public GameObject shopState;         // 商店开启
	public GameObject acitveState;       // 活动开启
	public GameObject petState;          // 宠物开启
	/// <summary>
	/// These red-dot style markers mirror the flags in MainPlayer.functionState.
	/// FunctionStateChange sets them all at once, and the bag, task and activity handlers clear
	/// them one by one.
	/// </summary>
	public GameObject taskState;         // 任务开启

	/// <summary>
	/// Written as a fixed prefix plus MainPlayer.allTactical, both in Start and in
	/// AllTacticalChange.
	/// </summary>
	public UILabel allTacticalLabel;     // 总战力
    public UIButton payButton; // 支付奖励按钮
    /// <summary>
    /// FirstPayOpen writes to index 3 directly and fills earlier slots from the task reward. The
    /// list therefore needs at least four entries, and each entry's GameObject name is replaced
    /// with an item id.
    /// </summary>
    public List<InitEquipItemView> payItemList; // 支付奖励的列表
    /// <summary>
    /// Reused for every reward item. ShowFirstPayItem re-initialises it with the clicked item's id.
    /// </summary>
    public InitEquipItemView firstPayItemTip; // 首充道具提示
    public GameObject firstPayTip;    // 首充道具提示框
    public UILabel firstPayTipName;   // 首充道具名
    public UILabel firstPayTipLv;     // 首充道具等级
    public UILabel firstPayTipDes;    // 首充道具描述

    public UILabel scrollLabel;       // 滚动Label
    /// <summary>
    /// Scroll_Label resets this tween's duration and target for every message, so values set in the
    /// Inspector only count for the start position.
    /// </summary>
    public TweenPosition scrollTween; // 滚动动画
    /// <summary>
    /// Active while a broadcast is scrolling. HeartBeatSucceed starts a new message only when this
    /// is inactive.
    /// </summary>
    public GameObject scrollGameObject; // 滚动Label广播
    /// <summary>
    /// Disabled while the new-player guide runs. It is turned back on at the last guide step, or in
    /// Start when no guide step is pending.
    /// </summary>
    public UIScrollView scrollView; // UIScrollView

    public GameObject myUnion_text_obj; // 公会等级提示文字
    public GameObject Reward_text_obj; // 悬赏等级提示文字
    public GameObject digging_text_obj; // 矿山等级提示文字
    public GameObject SectionTest_text_obj; // 闯天关等级提示文字
    public GameObject Smelting_Obj; // 熔炼等级提示文字

    public UIButton MessageMarkButton; // 消息提醒按钮

    public GameObject activityNoticePanel; // 活动通知
    public GameObject activityNoticeObj; // 活动通知预制体
    public Transform activityNoticeContentPanel; // 活动通知具体内容大Panel
    /// <summary>
    /// Start sets repositionNow after each notice is added so that the grid re-lays out its
    /// children.
    /// </summary>
    public UIGrid citivityNoticeGrid; // 活动通知内容格子
    public UIButton activityNoticeOKButton; // 活动通知确定按钮

    /// <summary>
    /// A parameterless callback type used only by the static event below.
    /// </summary>
    public delegate void CloseUnionActivity(); // 公会活动关闭事件类型
    /// <summary>
    /// Static, so handlers stay across MainView instances. OneMinuteTick raises it once, in a
    /// configured activity hour at minute 50 or later, while isUnionActivityStart is still true.
    /// </summary>
    public static event CloseUnionActivity _closeUnionActivity; // 公会活动关闭事件

    /// <summary>
    /// Reused by LoadConfigComplete. LoadXml replaces its whole content on each load.
    /// </summary>
    private XmlDocument xmlDoc = new XmlDocument();
    /// <summary>
    /// Holds the children of the RECORDS node from the last notice config load.
    /// </summary>
    private XmlNodeList nodeList;

    /// <summary>
    /// Created lazily on the first FirstPayOpen and never destroyed here. Once set, scroll start
    /// and scroll end also restart ChangeMagicQueue.
    /// </summary>
    private GameObject firstPayMagicObj; // 首充魔法阵
    /// <summary>
    /// The "t01" child of the first-pay effect. Its material render queue is rewritten by
    /// ChangeMagicQueue.
    /// </summary>
    private GameObject t001Queue;
    private GameObject t002Queue;
    private GameObject t03Queue;

    //暂停标记
    private bool isPause=true;

    /// <summary>
    /// Takes no pause argument and flips isPause on every call instead. Because isPause starts
    /// true, the first call is treated as a pause, and later calls only stay right if Unity
    /// alternates pause and resume.
    /// </summary>
    private void OnApplicationPause()
    {
        // On pause, the AnySDK analytics session is stopped. On resume, the account data is pushed
        // again before a new session starts.
        if (isPause)
        {
            Debug.Log("进入暂停");
            anysdk.AnySDKAnalytics.getInstance().stopSession();
            
        }
        else
        {
            Debug.Log("恢复运行");
            // Sent again on resume so that the analytics account carries the current level and
            // name.
            SetAccount();
            anysdk.AnySDKAnalytics.getInstance().startSession();
            // The user plugin's "pause" function is called only on channels that report support
            // for it. On other channels the call is skipped.
            if (anysdk.AnySDKUser.getInstance().isFunctionSupported("pause"))
            {
                anysdk.AnySDKUser.getInstance().callFuncWithParam("pause", null);
            }
        }
        // Flipped after the branch, so the next call takes the opposite branch whatever the
        // platform actually did.
        isPause = !isPause;
    }
    
    /// <summary>
    /// Builds the string map for AnySDK's "setAccount" analytics call. The id, name and level come
    /// from MainPlayer, and type, age, operate and gender are fixed values. Start, resume and
    /// CharLevleUp call it so the reported level stays current.
    /// </summary>
    private void SetAccount()
    {
        Dictionary<string, string> kvDict = new Dictionary<string, string>();
        kvDict["Account_Id"] = MainPlayer.mainPlayer.charID.ToString();
        kvDict["Account_Name"] = MainPlayer.mainPlayer.charName;
        kvDict["Account_Type"] = Convert.ToString(1);
        kvDict["Account_Level"] = MainPlayer.mainPlayer.charLevle.ToString();
        kvDict["Account_Age"] = "1";
        kvDict["Account_Operate"] = Convert.ToString(0); 
        kvDict["Account_Gender"] = Convert.ToString(0); 
        // The server id is the saved "servername" preference. If none was saved, it falls back to
        // "1".
        kvDict["Server_Id"] = PlayerPrefs.GetString("servername", "1");
        anysdk.AnySDKParam anyKVDict = new anysdk.AnySDKParam(kvDict);
        anysdk.AnySDKAnalytics.getInstance().callFuncWithParam("setAccount", anyKVDict);
    }

    private void Awake()
    {
        // Frees assets nothing references any more, before the main UI begins loading its own
        // bundles.
        Resources.UnloadUnusedAssets();
        // Reparenting under the UI camera can change the local transform, so the three lines below
        // reset position, scale and rotation to identity.
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        // Published so other code can reach this object by SendMessage. StarSoulTriggerButtonClick
        // and BoxingMatchTriggerButtonClick use it to reach OpereteTips.
        Globe.MainPanel = this.gameObject;
    }

    /// <summary>
    /// 初始化内容
    /// </summary>
	private void Start () {

        // The notice config sits in a static dictionary, so it is downloaded only once per run.
        // Later MainView instances skip straight to showing the panel. On platforms other than the
        // Windows editor, Android and iPhone, no download is requested and no notice appears.
        if (_BaseData.BaseData.dict_ActicityNoticeConfig.Count == 0)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                // In the editor, a fixed config file name on port 7000 of Globe.clientIP is
                // requested. Devices ask for the file named after the AnySDK channel id, so each
                // channel can get its own notices.
                Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.clientIP + ":7000/ActivityNotice/110000.xml", LoadConfigComplete, null);
            }
            else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.clientIP + ":7000/ActivityNotice/" + anysdk.AnySDK.getInstance().getChannelId()+".xml", LoadConfigComplete, null);
            }
        }
        else
        {
            // The config is already loaded, so the notice images are fetched and the panel is
            // shown without reloading the XML.
            StartCoroutine(ShowActivityNoticePanel());
        }

        // Shows the red markers for bag, task, activity and pet from the saved function state.
        FunctionStateChange();


        anysdk.AnySDKAnalytics.getInstance().startSession();
        // The session-continue window is 3,600,000 ms, which is one hour.
        anysdk.AnySDKAnalytics.getInstance().setSessionContinueMillis(3600000);
        anysdk.AnySDKAnalytics.getInstance().setCaptureUncaughtException(true);
        // Called after startSession so the new session carries the player's account fields.
        SetAccount();

        // These three handlers are removed in OnDestroy. Without that, the static events would
        // keep calling into a destroyed view.
        PublicStaticFunction._updateCharGold += MoneyIsChange;
        PublicStaticFunction._allTacticalChange += AllTacticalChange;
        // Asks the game core to refresh the function states when the main screen opens.
        Globe.gameCore.SendMessage("FunctionRefreshController"); // 打开游戏 刷新状态
        // FunctionRefresh re-shows the sign-in effect if the player has not signed in yet.
        PublicStaticFunction._functionRefresh += FunctionRefresh; // 刷新宠物魔法阵状态

        // Requests the bundle of main-screen effects. The file name comes from
        // Globe.StringEncryption, and LoadMainSceneMagic places the effects on the buttons when
        // the download completes.
        Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath + Globe.StringEncryption("AllSceneMagic") + ".unity3d", LoadMainSceneMagic, null); // 主场景魔法阵
        
        // The stored string "true" means muted: volume 0 and toggle off. Any other stored value,
        // or none, means sound on.
        if (PlayerPrefs.GetString("IsMute", "false") == "true")
        {
            Globe.BackGroundAudio.volume = 0f;
            muteUIToggle.value = false;
        }
        else
        {
            Globe.BackGroundAudio.volume = 1;
            muteUIToggle.value = true;
        }

        couponCountLabel.text = MainPlayer.mainPlayer.charCouponCount.ToString();
        goldCoinCountLabel.text = MainPlayer.mainPlayer.charGoldCoinCount.ToString();
        // 600 is the power cap used throughout this class. OneMinuteTick stops regenerating power
        // at 600, and MoneyIsChange shows the same denominator.
        powerCountLabel.text = MainPlayer.mainPlayer.charPowerCount.ToString() + "/600";

        headImageInfo.InitHeadImage(MainPlayer.mainPlayer.charJob, MainPlayer.mainPlayer.charSex, MainPlayer.mainPlayer.charLevle, MainPlayer.mainPlayer.charName, MainPlayer.mainPlayer.vip_level); // 头像信息

        allTacticalLabel.text = "平民 " + MainPlayer.mainPlayer.allTactical.ToString(); // 总战斗力

        // 竞技场按钮
        UIEventListener.Get(arenaTriggerButton.gameObject).onClick += ArenaTriggerButtonClick;
        // 商店按钮
        UIEventListener.Get(shopTriggerButton.gameObject).onClick += ShopTriggerButtonClick;

        // The mystery merchant button shows for any VIP level above 0. Otherwise it shows only
        // when the string flag sparIsAppear is "1".
        if (MainPlayer.mainPlayer.vip_level > 0)
        {
            sparShopTriggerButton.gameObject.SetActive(true);
        }
        else if (MainPlayer.mainPlayer.sparIsAppear == "1")
        {
            sparShopTriggerButton.gameObject.SetActive(true);
        }
        else
        {
            sparShopTriggerButton.gameObject.SetActive(false);
        }

        // The click handler is attached whether or not the button is visible, so a later
        // SetActive(true) needs no re-wiring.
        UIEventListener.Get(sparShopTriggerButton.gameObject).onClick += SparShopTriggerButtonClick; // 神秘商人按钮

        UIEventListener.Get(starSoulTriggerButton.gameObject).onClick += StarSoulTriggerButtonClick; // 星魂按钮

        UIEventListener.Get(excitationTriggerButton.gameObject).onClick += ExcitationTriggerButtonClick; // 大乱斗按钮

        // 背包按钮
        UIEventListener.Get(bagTriggerButton.gameObject).onClick += BagTriggerButtonClick;

        // 拳皇大赛按钮
        UIEventListener.Get(boxingMatchTriggerButton.gameObject).onClick += BoxingMatchTriggerButtonClick;

        // 熔炼按钮
        UIEventListener.Get(smeltingTriggerButton.gameObject).onClick += SsmeltingTriggerButtonClick;
        // 宠物信息按钮
        UIEventListener.Get(petInfoTriggerButton.gameObject).onClick += PetInfoTriggerButtonClick;
        // 历练试炼按钮
        UIEventListener.Get(adventureTriggerButton.gameObject).onClick += AdventureTriggerButtonClick;
        // 悬赏按钮
        UIEventListener.Get(rewardTriggerButton.gameObject).onClick += RewardTriggerButtonClick;
        // 魔盒按钮
        UIEventListener.Get(boxTriggerButton.gameObject).onClick += BoxTriggerButtonClick;

        // 任务按钮
        UIEventListener.Get(taskTriggerButton.gameObject).onClick += TaskOpen;
        // 活动按钮
        UIEventListener.Get(acitveTriggerButton.gameObject).onClick += AcitveOpen;
        // 邮件按钮
        UIEventListener.Get(emailTriggerButton.gameObject).onClick += EmailOpen;
        // 公会按钮
        UIEventListener.Get(unionTriggerButton.gameObject).onClick += UnionOpen;
        // 闯天关按钮
        UIEventListener.Get(blastQuestRelatedTriggerButton.gameObject).onClick += BlastQuestRelatedOpen;
        // 挖矿按钮
        UIEventListener.Get(diggingsTriggerButton.gameObject).onClick += DiggingsOpen;
        // 商城按钮
        UIEventListener.Get(mallTriggerButton.gameObject).onClick += MallOpen;

        // 首充按钮
        UIEventListener.Get(firstPayTriggerButton.gameObject).onClick += FirstPayOpen;
        // The same button either claims the first-pay reward or goes to the mall. PayButtonClick
        // decides by MainPlayer.cost_rmb.
        UIEventListener.Get(payButton.gameObject).onClick += PayButtonClick;
        // 首充礼包提示信息
        foreach (InitEquipItemView itemView in payItemList)
        {
            // Each reward slot opens the item tip. ShowFirstPayItem parses the slot's GameObject
            // name as an item id, and that name is only set by FirstPayOpen.
            UIEventListener.Get(itemView.gameObject).onClick += ShowFirstPayItem;
        }

        // 节日活动按钮
        UIEventListener.Get(FestivalActivityButton.gameObject).onClick += FestivalActivityButtonClick;
        // 成就按钮
        UIEventListener.Get(AchievementsButton.gameObject).onClick += AchievementsButtonClick;

        // 活动指引按趜
        UIEventListener.Get(ActivityGuideButton).onClick += ActivityGuideButtonClick;

        // 增加体力，金币
        UIEventListener.Get(addCouponButton.gameObject).onClick += MallOpen;
        // Power and gold open the purchase panel, while the coupon button (wired just above) opens
        // the mall.
        UIEventListener.Get(addPowerButton.gameObject).onClick += AddPowerOpen;
        UIEventListener.Get(addGoldButton.gameObject).onClick += AddGoldOpen;
        UIEventListener.Get(addOneButton.gameObject).onClick += AddOneButtonClick;
        UIEventListener.Get(addAllButton.gameObject).onClick += AddAllButtonClick;
        // The "buy all" flow takes two clicks. addAllButton fills panel two, and addAllOkButton
        // sends the request.
        UIEventListener.Get(addAllOkButton.gameObject).onClick += AddAllOkButtonClick;

        UIEventListener.Get(closeAddPanelButton.gameObject).onClick += CloseAddPanel;

        // 玩家基本信息按钮
        UIEventListener.Get(roleBaseInfoTrigger).onClick += RoleBaseInfoOpen;

        // 签到按钮
        UIEventListener.Get(signTriggerButton.gameObject).onClick += Sign_Open;

        // 提示-确定
        UIEventListener.Get(gameObject.transform.parent.Find("TipsPanel/CancelButton").gameObject).onClick += TipsOKButtonClick;
        // 提示-取消
        UIEventListener.Get(gameObject.transform.parent.Find("TipsPanel/OkButton").gameObject).onClick += TipsCancelButtonClick;
        // 提示-关闭
        UIEventListener.Get(gameObject.transform.parent.Find("TipsPanel/CloseButton").gameObject).onClick += TipsCancelButtonClick;

        // 静音按钮
        UIEventListener.Get(muteUIToggle.gameObject).onClick += MuteUIToggleClick;

        // 消息提醒按钮
        UIEventListener.Get(MessageMarkButton.gameObject).onClick += MessageMarkButtonClick;

        // Both calls use method names as strings, so renaming OneMinuteTick or Heartbeat silently
        // stops them. The tick first runs after 10 s and then every 60 s, and the heartbeat runs
        // at once and then every 10 s.
        InvokeRepeating("OneMinuteTick", 10, 60); // 1分钟 Tick
        InvokeRepeating("Heartbeat", 0, 10); // 心跳 10秒

        // The skill effect bundle is loaded only while the static Globe.allMagicObject is empty,
        // so it is loaded once per run and not once per MainView.
        if (Globe.allMagicObject.Count == 0)
        {
            Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath + Globe.StringEncryption("AllSkillMagic") + ".unity3d", LoadSkillMagicComplete, null);
        }

        // 右侧功能开关
        UIEventListener.Get(uiPlay.gameObject).onClick += GuideOpenRightFunction;

        // Started by name, matching the later StartCoroutine call in GuideOpenRightFunction.
        StartCoroutine("NewPlayerGuideFunction");

        // The broadcast scroll view is frozen during the guide. Step 106 of NewPlayerGuideFunction
        // turns it back on.
        if (MainPlayer.mainPlayer.guideStepCount != 0)
        {
            scrollView.enabled = false;
        }
        else
        {
            scrollView.enabled = true;
        }

        // Once the first-pay task is done, the entry button stays hidden. FirstPaySucceed hides it
        // again after a claim.
        if (MainPlayer.mainPlayer.firstPayTask)
        {
            firstPayTriggerButton.gameObject.SetActive(false);
        }
        else
        {
            firstPayTriggerButton.gameObject.SetActive(true);
        }

        // Run last so the level hint texts match the current level from the first frame.
        SetButtonText();
	}

    /// <summary>
    /// 读取通知XML配置表
    /// </summary>
    /// <param name="www"></param>
    /// <param name="customParam"></param>
    private void LoadConfigComplete(WWW www, object customParam)
    {
        // With no resolver set, LoadXml does not fetch external DTDs or entities named in the
        // downloaded text.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(www.text);
        // Expects a root element named RECORDS. If that node is missing, SelectSingleNode returns
        // null and the ChildNodes access throws.
        nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
        // Cleared first so that a reload replaces the previous notices instead of adding to them.
        _BaseData.BaseData.dict_ActicityNoticeConfig.Clear();
        // The loop casts every child to XmlElement, so a comment or text node under RECORDS throws
        // InvalidCastException. A missing or non-numeric notice_id also throws in int.Parse below.
        foreach (XmlElement xe in nodeList)
        {
            _BaseData.ActivityNoticeConf tempActConf = new _BaseData.ActivityNoticeConf();
            tempActConf.notice_id = int.Parse(xe.GetAttribute("notice_id"));
            tempActConf.title = xe.GetAttribute("title");
            tempActConf.describe = xe.GetAttribute("describe");
            tempActConf.image_name = xe.GetAttribute("image_name");

            // Keyed by notice_id, which is what ShowActivityNoticePanel iterates over.
            _BaseData.BaseData.dict_ActicityNoticeConfig.Add(tempActConf.notice_id, tempActConf);
        }
        // An empty RECORDS element loads nothing, and the notice panel stays hidden.
        if (_BaseData.BaseData.dict_ActicityNoticeConfig.Count != 0)
        {
            StartCoroutine(ShowActivityNoticePanel());
        }
    }
    /// <summary>
    /// 显示活动通知界面
    /// </summary>
    private IEnumerator ShowActivityNoticePanel()
    {
        // Images are downloaded one at a time in dictionary order, each after the previous one
        // finishes. The panel becomes visible only after every notice has been added.
        foreach (KeyValuePair<int, _BaseData.ActivityNoticeConf> each in _BaseData.BaseData.dict_ActicityNoticeConfig)
        {
            // The image comes from the serverResources folder on port 7000, named by image_name
            // with ".jpg" appended.
            WWW www = new WWW(Globe.clientIP + ":7000/serverResources/" + each.Value.image_name + ".jpg");
            // Yielding the WWW suspends the coroutine until that download completes.
            yield return www;
            GameObject noticeObject = Instantiate(activityNoticeObj) as GameObject;
            // The notice is parented under the content panel and then given an identity local
            // transform. Otherwise it would keep the prefab's scale and placement.
            noticeObject.transform.parent = activityNoticeContentPanel.transform;
            noticeObject.transform.localScale = new Vector3(1, 1, 1);
            noticeObject.transform.localEulerAngles = new Vector3(0, 0, 0);
            noticeObject.transform.localPosition = new Vector3(0, 0, 0);
            noticeObject.GetComponent<UITexture>().mainTexture = www.texture;
            noticeObject.transform.Find("TitleLabel").GetComponent<UILabel>().text = each.Value.title;
            noticeObject.transform.Find("DescribeLabel").GetComponent<UILabel>().text = each.Value.describe;

            // Asks the grid to lay out again after each addition, so the entries line up as they
            // arrive.
            citivityNoticeGrid.repositionNow = true;
        }
        // Shown after the loop, so with many notices the panel appears only after the last image
        // has loaded.
        activityNoticePanel.SetActive(true);
    }

    #region 大乱斗
    /// <summary>
    /// 大乱斗按钮
    /// </summary>
    /// <param name="go"></param>
    private void ExcitationTriggerButtonClick(GameObject go)
    {
        // Only shows the loading panel and asks the game core. ExcitationOpenSucceed opens the
        // panel.
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("ExcitationOpenController");
    }

    #endregion

    #region 大乱斗
    /// <summary>
    /// 大乱斗开启
    /// </summary>
    private void ExcitationOpenSucceed()
    {
        // This check appears in almost every opener. When the strip toggle is false, the tween
        // plays in reverse and the toggle is set to true, so the right-hand strip is back in its
        // toggle-true state before a feature panel opens.
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // The loading panel is hidden before the panel is created, so it is gone even on the
        // first, instantiating branch.
        Globe.SetLoadingPanelInAtive();
        if (Globe.ExcitationPanel == null)
        {
            // Created once and kept in Globe. Later opens only reactivate the same instance.
            Globe.ExcitationPanel = Instantiate(Resources.Load("Prefab/ExcitationPanel")) as GameObject;
        }
        else
        {
            Globe.ExcitationPanel.SetActive(true);
        }
    }
    #endregion

    #region 星魂界面
    /// <summary>
    /// 战斗开启
    /// </summary>
    private void PetBattlePanelOpen()
    {
        // Same create-once, reactivate-later pattern as the other panel openers, here for the pet
        // battle panel.
        Globe.SetLoadingPanelInAtive();
        if (Globe.PetBattlePanel == null)
        {
            Globe.PetBattlePanel = Instantiate(Resources.Load("Prefab/PetBattlePanel")) as GameObject;
        }
        else
        {
            Globe.PetBattlePanel.SetActive(true);
        }
    }

    /// <summary>
    /// 结算开启
    /// </summary>
    private void PetBattleAccountOpen()
    {
        // Opens the settlement panel with the create-once pattern. It does not touch the loading
        // panel.
        if (Globe.PetBattleAccountPanel == null)
        {
            Globe.PetBattleAccountPanel = Instantiate(Resources.Load("Prefab/PetBattleAccountPanel")) as GameObject;
        }
        else
        {
            Globe.PetBattleAccountPanel.SetActive(true);
        }
    }


    /// <summary>
    /// 星魂按钮
    /// </summary>
    private void StarSoulTriggerButtonClick(GameObject go)
    {
        // Below level 40 the click only shows a tip. The list holds the message text and "0", and
        // goes by SendMessage to the object Awake registered as Globe.MainPanel.
        if (MainPlayer.mainPlayer.charLevle < 40)
        {
            List<string> argList = new List<string>();
            argList.Add("等级不足，星魂40级开放");
            argList.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", argList);
            return;
        }
        // The first open goes through the game core, and StarSoulOpenSucceed creates the panel.
        // Later clicks reuse the panel and hide the pet, bag, activity and task panels directly.
        if (Globe.StarSoulPanel == null)
        {
            Globe.SetLoadingPanelAtive();
            Globe.gameCore.SendMessage("StarSpilOpenController");
        }
        else
        {
            Globe.StarSoulPanel.SetActive(true);
            if (Globe.PetBagPanel != null)
            {
                Globe.PetBagPanel.SetActive(false);
            }
            if (Globe.BagPanel != null)
            {
                Globe.BagPanel.SetActive(false);
            }
            if (Globe.AcitvePanel != null)
            {
                Globe.AcitvePanel.SetActive(false);
            }
            if (Globe.TaskPanel != null)
            {
                Globe.TaskPanel.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 星魂开启
    /// </summary>
    private void StarSoulOpenSucceed()
    {
        // Hides the same four panels as the reopen branch of StarSoulTriggerButtonClick, so both
        // routes end in the same state.
        if (Globe.StarSoulPanel == null)
        {
            Globe.StarSoulPanel = Instantiate(Resources.Load("Prefab/StarSoulPanel")) as GameObject;
        }
        else
        {
            Globe.StarSoulPanel.SetActive(true);
        }
        if (Globe.PetBagPanel != null)
        {
            Globe.PetBagPanel.SetActive(false);
        }
        if (Globe.BagPanel != null)
        {
            Globe.BagPanel.SetActive(false);
        }
        if (Globe.AcitvePanel != null)
        {
            Globe.AcitvePanel.SetActive(false);
        }
        if (Globe.TaskPanel != null)
        {
            Globe.TaskPanel.SetActive(false);
        }
    }
    #endregion

    #region 拳皇大赛
    /// <summary>
    /// 拳皇大赛按钮
    /// </summary>
    /// <param name="go"></param>
    public void BoxingMatchTriggerButtonClick(GameObject go)
    {
        // Below level 40 only the tip appears. The strip and the loading panel are left alone.
        if (MainPlayer.mainPlayer.charLevle < 40)
        {
            List<string> argList = new List<string>();
            argList.Add("等级不足，地下拳赛40级开放");
            argList.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", argList);
            return;
        }

        // The strip is reset even when the panel already exists and is only being reactivated.
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }

        // Only the first open asks the server. Later clicks reactivate the kept panel without a
        // request.
        if (Globe.BoxingMatchPanel == null)
        {
            Globe.SetLoadingPanelAtive();
            Globe.gameCore.SendMessage("BoxingMatchOpenController");
        }
        else
        {
            Globe.BoxingMatchPanel.SetActive(true);
        }
    }
    /// <summary>
    /// 拳皇大赛开启
    /// </summary>
    private void BoxingMatchOpenSucceed()
    {
        // Acts only when no boxing match panel exists yet. Reopening an existing panel is handled
        // by BoxingMatchTriggerButtonClick.
        if (Globe.BoxingMatchPanel == null)
        {
            Globe.BoxingMatchPanel = Instantiate(Resources.Load("Prefab/BoxingMatchPanel")) as GameObject;
            // The fresh panel is told it opened successfully through its own OpenSucceed message.
            Globe.BoxingMatchPanel.SendMessage("OpenSucceed");
        }

    }
    #endregion

    /// <summary>
    /// 消息提醒按钮
    /// </summary>
    /// <param name="go"></param>
    private void MessageMarkButtonClick(GameObject go)
    {
        // The plunder alert is cleared and marked as read before the mine opens. The next
        // HeartBeatSucceed therefore keeps the button hidden unless the flag is set to 1 again.
        MessageMarkButton.gameObject.SetActive(false);
        MainPlayer.mainPlayer.isHaveNewDiggingPlunder = 0;
        MainPlayer.mainPlayer.isHaveNewPlunderRecord = true;
        // Passes the real button object rather than null, so DiggingsOpen takes its user-click
        // branch and resets unionAttackBack.
        DiggingsOpen(diggingsTriggerButton.gameObject);
    }


    #region 活动指引按钮
    /// <summary>
    /// 活动指引按钮
    /// </summary>
    /// <param name="go"></param>
    private void ActivityGuideButtonClick(GameObject go)
    {
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }

        // With no panel yet, the guide count is requested and GetActivityGuideNumSucceed builds
        // the panel. Later clicks reopen the panel and send it ActivityGuideOpen again so it
        // refreshes.
        if (Globe.ActivityGuidePanel == null)
        {
            Globe.gameCore.SendMessage("GetActivityGuideNumController");
        }
        else
        {
            Globe.ActivityGuidePanel.SetActive(true);
            Globe.ActivityGuidePanel.SendMessage("ActivityGuideOpen");
        }
    }

    /// <summary>
    /// 活动指引返回成功
    /// </summary>
    private void GetActivityGuideNumSucceed()
    {
        // Instantiates without a null check, so it relies on the click handler calling this only
        // while the panel does not exist.
        Globe.ActivityGuidePanel = Instantiate(Resources.Load("Prefab/ActivityGuidePanel")) as GameObject;
        Globe.ActivityGuidePanel.SendMessage("ActivityGuideOpen");
    }

    #endregion

    /// <summary>
    /// 设置按钮文字
    /// </summary>
    public void SetButtonText()
    {
        // Turns on the level hint texts cumulatively by level band: the union hint at 15, reward
        // at 20, mine at 25, tower challenge at 30, smelting at 35 and boxing match at 40. For
        // example, level 27 shows union, reward and mine only. These thresholds match the gates in
        // the matching click handlers.
        if (MainPlayer.mainPlayer.charLevle < 15)
        {
            myUnion_text_obj.SetActive(false);
            Reward_text_obj.SetActive(false);
            digging_text_obj.SetActive(false);
            SectionTest_text_obj.SetActive(false);
            BoxingMatch_Obj.SetActive(false);
            Smelting_Obj.SetActive(false);
        }
        else if (MainPlayer.mainPlayer.charLevle < 20)
        {
            myUnion_text_obj.SetActive(true);
            Reward_text_obj.SetActive(false);
            digging_text_obj.SetActive(false);
            SectionTest_text_obj.SetActive(false);
            BoxingMatch_Obj.SetActive(false);
            Smelting_Obj.SetActive(false);
        }
        else if (MainPlayer.mainPlayer.charLevle < 25)
        {
            myUnion_text_obj.SetActive(true);
            Reward_text_obj.SetActive(true);
            digging_text_obj.SetActive(false);
            SectionTest_text_obj.SetActive(false);
            BoxingMatch_Obj.SetActive(false);
            Smelting_Obj.SetActive(false);
        }
        else if (MainPlayer.mainPlayer.charLevle < 30)
        {
            myUnion_text_obj.SetActive(true);
            Reward_text_obj.SetActive(true);
            digging_text_obj.SetActive(true);
            SectionTest_text_obj.SetActive(false);
            BoxingMatch_Obj.SetActive(false);
            Smelting_Obj.SetActive(false);
        }
        else if (MainPlayer.mainPlayer.charLevle < 35)
        {
            myUnion_text_obj.SetActive(true);
            Reward_text_obj.SetActive(true);
            digging_text_obj.SetActive(true);
            SectionTest_text_obj.SetActive(true);
            BoxingMatch_Obj.SetActive(false);
            Smelting_Obj.SetActive(false);
        }
        else if (MainPlayer.mainPlayer.charLevle < 40)
        {
            myUnion_text_obj.SetActive(true);
            Reward_text_obj.SetActive(true);
            digging_text_obj.SetActive(true);
            SectionTest_text_obj.SetActive(true);
            BoxingMatch_Obj.SetActive(false);
            Smelting_Obj.SetActive(true);
        }
        else
        {
            myUnion_text_obj.SetActive(true);
            Reward_text_obj.SetActive(true);
            digging_text_obj.SetActive(true);
            SectionTest_text_obj.SetActive(true);
            BoxingMatch_Obj.SetActive(true);
            Smelting_Obj.SetActive(true);
        }
    }

    /// <summary>
    /// 功能刷新，未签到时显示签到特效
    /// </summary>
    private void FunctionRefresh()
    {
        // Globe.SignMagic is null until LoadMainSceneMagic has created the sign effect, so an
        // early refresh does nothing. The effect is only turned on here, never off.
        if (Globe.SignMagic != null && !MainPlayer.mainPlayer.HaveSigned)
        {
            Globe.SignMagic.SetActive(true);
        }
    }

    #region 节日活动
    /// <summary>
    /// 节日活动按钮
    /// </summary>
    /// <param name="go"></param>
    private void FestivalActivityButtonClick(GameObject go)
    {
        // The mode is set before any request so that the shared festival config and panel flow
        // knows whether to show festival content or achievements.
        MainPlayer.mainPlayer._festivalActivityType = _BaseData.FestivalActivityType.FestivalActivity;

        // If the festival config is not loaded, the click only fetches it. The panel is not
        // opened, and the strip is not touched on this path.
        if (_BaseData.BaseData.dict_FestivalActivityConfig.Count == 0)
        {
            Globe.SetLoadingPanelAtive();
            Globe.gameCore.SendMessage("GetFestivalActivityConfController");
        }
        else
        {
            if (!uiPlay.GetComponent<UIToggle>().value)
            {
                uiPlay.Play(false);
                uiPlay.GetComponent<UIToggle>().value = true;
            }
            // Opening the panel again goes through the game core, which then invokes
            // FestivalActivityOpenSucceed.
            Globe.SetLoadingPanelAtive();
            Globe.gameCore.SendMessage("FestivalActivityOpenController");
        }
    }
    /// <summary>
    /// 节日活动开启
    /// </summary>
    private IEnumerator FestivalActivityOpenSucceed()
    {
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }

        if (Globe.FestivalActivityPanel == null)
        {
            // Assigns the new panel and yields it, so the coroutine resumes one frame later. This
            // assign-and-yield form repeats in the other Succeed coroutines below.
            yield return Globe.FestivalActivityPanel = Instantiate(Resources.Load("Prefab/FestivalActivityPanel")) as GameObject;
        }
        else
        {
            Globe.FestivalActivityPanel.SetActive(true);
        }
    }
    #endregion

    #region 成就
    /// <summary>
    /// 成就按钮
    /// </summary>
    /// <param name="go"></param>
    private void AchievementsButtonClick(GameObject go)
    {
        // Shares the festival config and panel flow with FestivalActivityButtonClick, and differs
        // only in the mode flag.
        MainPlayer.mainPlayer._festivalActivityType = _BaseData.FestivalActivityType.Achievements;
        if (_BaseData.BaseData.dict_FestivalActivityConfig.Count == 0)
        {
            Globe.SetLoadingPanelAtive();
            Globe.gameCore.SendMessage("GetFestivalActivityConfController");
        }
        else
        {
            if (!uiPlay.GetComponent<UIToggle>().value)
            {
                uiPlay.Play(false);
                uiPlay.GetComponent<UIToggle>().value = true;
            }
            // Unlike the festival click, this branch sends the open request without showing the
            // loading panel first.
            Globe.gameCore.SendMessage("FestivalActivityOpenController");
        }
    }
    #endregion

    #region 按钮点击高亮提示道具
    private void ShowFirstPayItem(GameObject go)
    {
        // Uses the clicked slot's GameObject name as the item id. FirstPayOpen sets those names,
        // so a slot clicked before then throws in int.Parse or misses the item lookup.
        _BaseData.ItemDataConfig thisConfig = _BaseData.BaseData.dict_ItemData[int.Parse(go.name)];
        // The tip icon is initialised with a count of 0, so only the item itself is shown.
        firstPayItemTip.InitItem(int.Parse(go.name), 0);
        firstPayTipLv.text = "等级需求 : " + thisConfig.itemLv;
        firstPayTipName.text = thisConfig.itemName;
        firstPayTipDes.text = thisConfig.itemDes;
        firstPayTip.SetActive(true);
    }
    #endregion

    #region 总战力改变
    private void AllTacticalChange()
    {
        // Uses the same prefix and format as Start, so the label looks the same after a change.
        allTacticalLabel.text = "平民 " + MainPlayer.mainPlayer.allTactical.ToString();
    }
    #endregion

    #region 任务条件VIP等级升级
    /// <summary>
    /// A higher VIP level can change the head frame, so the head is rebuilt. The merchant button is
    /// shown because Start also shows it for any VIP level above 0.
    /// </summary>
    private void ChangeVipLv()
    {
        headImageInfo.InitHeadImage(MainPlayer.mainPlayer.charJob, MainPlayer.mainPlayer.charSex, MainPlayer.mainPlayer.charLevle, MainPlayer.mainPlayer.charName, MainPlayer.mainPlayer.vip_level); // 头像信息
        sparShopTriggerButton.gameObject.SetActive(true);
    }
    #endregion

    #region 新手引导处理
    /// <summary>
    /// Hooked to the guide panel's sprite and effective only on step 1. It hides the guide and
    /// moves to step 2. Because the inner check then always passes, it also highlights the box
    /// button, ends on step 3 and reports to the game core.
    /// </summary>
    private void GuideFirstStep(GameObject sender)
    {
        if (MainPlayer.mainPlayer.guideStepCount == 1)
        {
            Globe.GuidePanel.SetActive(false);
            MainPlayer.mainPlayer.guideStepCount++;

            if (MainPlayer.mainPlayer.guideStepCount == 2)
            {
                // The box button and its parent are passed with step number 2. GuideView decides
                // what to highlight with them.
                Globe.guide_View.NewPlayerGuide(boxTriggerButton.transform, boxTriggerButton.transform.parent, 2);
                MainPlayer.mainPlayer.guideStepCount++;
                Globe.gameCore.SendMessage("GuideController");
            }

        }
    }
    #endregion

    #region 技能魔法阵
    /// <summary>
    /// 读取技能魔法阵完成
    /// </summary>
    /// <param name="www"></param>
    /// <param name="_obj"></param>
    private void LoadSkillMagicComplete(WWW www, object _obj)
    {
        // Loads a fixed list of prefabs by name into the static Globe.allMagicObject, each under
        // its own asset name as the key. The whole list is in one try block, so the first failing
        // entry stops every later one, and only the exception message is logged.
        try
        {
            Globe.allMagicObject.Add("T140001", www.assetBundle.Load("T140001") as GameObject);
            Globe.allMagicObject.Add("T210000", www.assetBundle.Load("T210000") as GameObject);
            Globe.allMagicObject.Add("T210031", www.assetBundle.Load("T210031") as GameObject);
            Globe.allMagicObject.Add("T210032", www.assetBundle.Load("T210032") as GameObject);
            Globe.allMagicObject.Add("T210033", www.assetBundle.Load("T210033") as GameObject);
            Globe.allMagicObject.Add("T210034", www.assetBundle.Load("T210034") as GameObject);
            Globe.allMagicObject.Add("T210035", www.assetBundle.Load("T210035") as GameObject);
            Globe.allMagicObject.Add("T210036", www.assetBundle.Load("T210036") as GameObject);
            Globe.allMagicObject.Add("T210037", www.assetBundle.Load("T210037") as GameObject);
            Globe.allMagicObject.Add("T210038", www.assetBundle.Load("T210038") as GameObject);
            Globe.allMagicObject.Add("T210039", www.assetBundle.Load("T210039") as GameObject);
            Globe.allMagicObject.Add("T210040", www.assetBundle.Load("T210040") as GameObject);
            Globe.allMagicObject.Add("T210041", www.assetBundle.Load("T210041") as GameObject);
            Globe.allMagicObject.Add("T210093", www.assetBundle.Load("T210093") as GameObject);
            Globe.allMagicObject.Add("T210094", www.assetBundle.Load("T210094") as GameObject);
            Globe.allMagicObject.Add("T210095", www.assetBundle.Load("T210095") as GameObject);
            Globe.allMagicObject.Add("T210096", www.assetBundle.Load("T210096") as GameObject);
            Globe.allMagicObject.Add("T210097", www.assetBundle.Load("T210097") as GameObject);
            Globe.allMagicObject.Add("T210098", www.assetBundle.Load("T210098") as GameObject);
            Globe.allMagicObject.Add("T210099", www.assetBundle.Load("T210099") as GameObject);
            Globe.allMagicObject.Add("T210100", www.assetBundle.Load("T210100") as GameObject);
            Globe.allMagicObject.Add("T210101", www.assetBundle.Load("T210101") as GameObject);
            Globe.allMagicObject.Add("T210102", www.assetBundle.Load("T210102") as GameObject);
            Globe.allMagicObject.Add("T210103", www.assetBundle.Load("T210103") as GameObject);
            Globe.allMagicObject.Add("T210104", www.assetBundle.Load("T210104") as GameObject);
            Globe.allMagicObject.Add("T210105", www.assetBundle.Load("T210105") as GameObject);
            Globe.allMagicObject.Add("T210106", www.assetBundle.Load("T210106") as GameObject);
            Globe.allMagicObject.Add("T210107", www.assetBundle.Load("T210107") as GameObject);
            Globe.allMagicObject.Add("T210108", www.assetBundle.Load("T210108") as GameObject);
            Globe.allMagicObject.Add("T220027", www.assetBundle.Load("T220027") as GameObject);
            Globe.allMagicObject.Add("T220030", www.assetBundle.Load("T220030") as GameObject);
            Globe.allMagicObject.Add("T230012", www.assetBundle.Load("T230012") as GameObject);
            Globe.allMagicObject.Add("T230013", www.assetBundle.Load("T230013") as GameObject);
            Globe.allMagicObject.Add("T230014", www.assetBundle.Load("T230014") as GameObject);
            Globe.allMagicObject.Add("T230015", www.assetBundle.Load("T230015") as GameObject);
            Globe.allMagicObject.Add("T230016", www.assetBundle.Load("T230016") as GameObject);
            Globe.allMagicObject.Add("T230017", www.assetBundle.Load("T230017") as GameObject);
            Globe.allMagicObject.Add("T230018", www.assetBundle.Load("T230018") as GameObject);
            Globe.allMagicObject.Add("T230019", www.assetBundle.Load("T230019") as GameObject);
            Globe.allMagicObject.Add("T230020", www.assetBundle.Load("T230020") as GameObject);
            Globe.allMagicObject.Add("T230021", www.assetBundle.Load("T230021") as GameObject);
            Globe.allMagicObject.Add("T230064", www.assetBundle.Load("T230064") as GameObject);
            Globe.allMagicObject.Add("T230066", www.assetBundle.Load("T230066") as GameObject);
            Globe.allMagicObject.Add("T230067", www.assetBundle.Load("T230067") as GameObject);
            Globe.allMagicObject.Add("T230068", www.assetBundle.Load("T230068") as GameObject);
            Globe.allMagicObject.Add("T230069", www.assetBundle.Load("T230069") as GameObject);
            Globe.allMagicObject.Add("T230070", www.assetBundle.Load("T230070") as GameObject);
            Globe.allMagicObject.Add("T230080", www.assetBundle.Load("T230080") as GameObject);
            Globe.allMagicObject.Add("T230081", www.assetBundle.Load("T230081") as GameObject);
            Globe.allMagicObject.Add("T230082", www.assetBundle.Load("T230082") as GameObject);
            Globe.allMagicObject.Add("T230084", www.assetBundle.Load("T230084") as GameObject);
            Globe.allMagicObject.Add("T230085", www.assetBundle.Load("T230085") as GameObject);
            Globe.allMagicObject.Add("T230086", www.assetBundle.Load("T230086") as GameObject);
            Globe.allMagicObject.Add("T230087", www.assetBundle.Load("T230087") as GameObject);
            Globe.allMagicObject.Add("T230088", www.assetBundle.Load("T230088") as GameObject);
            Globe.allMagicObject.Add("T210002", www.assetBundle.Load("T210002") as GameObject);
            Globe.allMagicObject.Add("T210003", www.assetBundle.Load("T210003") as GameObject);
            Globe.allMagicObject.Add("T230091", www.assetBundle.Load("T230091") as GameObject);
            Globe.allMagicObject.Add("T230093", www.assetBundle.Load("T230093") as GameObject);
            Globe.allMagicObject.Add("T230094", www.assetBundle.Load("T230094") as GameObject);
            Globe.allMagicObject.Add("T230095", www.assetBundle.Load("T230095") as GameObject);
            Globe.allMagicObject.Add("T230096", www.assetBundle.Load("T230096") as GameObject);
            Globe.allMagicObject.Add("T230097", www.assetBundle.Load("T230097") as GameObject);
            Globe.allMagicObject.Add("T230098", www.assetBundle.Load("T230098") as GameObject);
            Globe.allMagicObject.Add("T230099", www.assetBundle.Load("T230099") as GameObject);
            Globe.allMagicObject.Add("T230100", www.assetBundle.Load("T230100") as GameObject);
            Globe.allMagicObject.Add("T230101", www.assetBundle.Load("T230101") as GameObject);
            Globe.allMagicObject.Add("T230102", www.assetBundle.Load("T230102") as GameObject);
            Globe.allMagicObject.Add("T220050", www.assetBundle.Load("T220050") as GameObject);
            Globe.allMagicObject.Add("T220051", www.assetBundle.Load("T220051") as GameObject);
            Globe.allMagicObject.Add("T220052", www.assetBundle.Load("T220052") as GameObject);
            Globe.allMagicObject.Add("T220053", www.assetBundle.Load("T220053") as GameObject);
            Globe.allMagicObject.Add("T220054", www.assetBundle.Load("T220054") as GameObject);
            Globe.allMagicObject.Add("T230103", www.assetBundle.Load("T230103") as GameObject);
            Globe.allMagicObject.Add("T220055", www.assetBundle.Load("T220055") as GameObject);
            Globe.allMagicObject.Add("T220056", www.assetBundle.Load("T220056") as GameObject);
            Globe.allMagicObject.Add("T220057", www.assetBundle.Load("T220057") as GameObject);
            Globe.allMagicObject.Add("T220058", www.assetBundle.Load("T220058") as GameObject);
            Globe.allMagicObject.Add("T220059", www.assetBundle.Load("T220059") as GameObject);
            Globe.allMagicObject.Add("T220060", www.assetBundle.Load("T220060") as GameObject);
            Globe.allMagicObject.Add("T220061", www.assetBundle.Load("T220061") as GameObject);
            Globe.allMagicObject.Add("T220062", www.assetBundle.Load("T220062") as GameObject);
            Globe.allMagicObject.Add("T230104", www.assetBundle.Load("T230104") as GameObject);
            Globe.allMagicObject.Add("T230105", www.assetBundle.Load("T230105") as GameObject);

            // Unlike the entries above, these keys have no letter prefix. Lookups elsewhere must
            // use exactly these strings.
            Globe.allMagicObject.Add("151006", www.assetBundle.Load("151006") as GameObject);
            Globe.allMagicObject.Add("151007", www.assetBundle.Load("151007") as GameObject);
            Globe.allMagicObject.Add("152006", www.assetBundle.Load("152006") as GameObject);
            Globe.allMagicObject.Add("152007", www.assetBundle.Load("152007") as GameObject);
            Globe.allMagicObject.Add("153006", www.assetBundle.Load("153006") as GameObject);
            Globe.allMagicObject.Add("153007", www.assetBundle.Load("153007") as GameObject);
            Globe.allMagicObject.Add("154006", www.assetBundle.Load("154006") as GameObject);
            Globe.allMagicObject.Add("154007", www.assetBundle.Load("154007") as GameObject);

            Globe.allMagicObject.Add("151008", www.assetBundle.Load("151008") as GameObject);
            Globe.allMagicObject.Add("151106", www.assetBundle.Load("151106") as GameObject);
            Globe.allMagicObject.Add("151108", www.assetBundle.Load("151108") as GameObject);
            Globe.allMagicObject.Add("152008", www.assetBundle.Load("152008") as GameObject);
            Globe.allMagicObject.Add("152106", www.assetBundle.Load("152106") as GameObject);
            Globe.allMagicObject.Add("152108", www.assetBundle.Load("152108") as GameObject);
            Globe.allMagicObject.Add("153008", www.assetBundle.Load("153008") as GameObject);
            Globe.allMagicObject.Add("153106", www.assetBundle.Load("153106") as GameObject);
            Globe.allMagicObject.Add("153108", www.assetBundle.Load("153108") as GameObject);
            Globe.allMagicObject.Add("154008", www.assetBundle.Load("154008") as GameObject);
            Globe.allMagicObject.Add("154106", www.assetBundle.Load("154106") as GameObject);
            Globe.allMagicObject.Add("154108", www.assetBundle.Load("154108") as GameObject);

            Globe.allMagicObject.Add("T230106", www.assetBundle.Load("T230106") as GameObject);
            Globe.allMagicObject.Add("T230107", www.assetBundle.Load("T230107") as GameObject);
            Globe.allMagicObject.Add("T230108", www.assetBundle.Load("T230108") as GameObject);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        // Unload(false) frees the bundle's data, but the prefabs already loaded into the
        // dictionary stay usable.
        www.assetBundle.Unload(false);
    }
    #endregion

    #region 加载主场景魔法阵

    /// <summary>
    /// Fills the static Globe.allSceneMagicObject the same way, but any exception is swallowed
    /// without a log. The button effects below are created outside the try block, so they are still
    /// attempted even if a dictionary entry failed.
    /// </summary>
    private void LoadMainSceneMagic(WWW www, object _obj)
    {
        try
        {
            Globe.allSceneMagicObject.Add("T220004", www.assetBundle.Load("T220004") as GameObject);
            Globe.allSceneMagicObject.Add("T220010", www.assetBundle.Load("T220010") as GameObject);
            Globe.allSceneMagicObject.Add("T220015", www.assetBundle.Load("T220015") as GameObject);
            Globe.allSceneMagicObject.Add("T220016", www.assetBundle.Load("T220016") as GameObject);
            // This key also appears in the skill effect dictionary, but the two dictionaries are
            // separate, so the name does not collide.
            Globe.allSceneMagicObject.Add("T220054", www.assetBundle.Load("T220054") as GameObject);
            Globe.allSceneMagicObject.Add("T220031", www.assetBundle.Load("T220031") as GameObject);
            Globe.allSceneMagicObject.Add("T220032", www.assetBundle.Load("T220032") as GameObject);
            Globe.allSceneMagicObject.Add("T220033", www.assetBundle.Load("T220033") as GameObject);
            Globe.allSceneMagicObject.Add("T220034", www.assetBundle.Load("T220034") as GameObject);
            Globe.allSceneMagicObject.Add("T220035", www.assetBundle.Load("T220035") as GameObject);
            Globe.allSceneMagicObject.Add("T220006", www.assetBundle.Load("T220006") as GameObject);
            Globe.allSceneMagicObject.Add("T220017", www.assetBundle.Load("T220017") as GameObject);
            Globe.allSceneMagicObject.Add("T220018", www.assetBundle.Load("T220018") as GameObject);
            Globe.allSceneMagicObject.Add("T220019", www.assetBundle.Load("T220019") as GameObject);
            Globe.allSceneMagicObject.Add("T220020", www.assetBundle.Load("T220020") as GameObject);
            Globe.allSceneMagicObject.Add("T220021", www.assetBundle.Load("T220021") as GameObject);
            Globe.allSceneMagicObject.Add("T220022", www.assetBundle.Load("T220022") as GameObject);
            Globe.allSceneMagicObject.Add("T220023", www.assetBundle.Load("T220023") as GameObject);
            Globe.allSceneMagicObject.Add("T220024", www.assetBundle.Load("T220024") as GameObject);
            Globe.allSceneMagicObject.Add("T220025", www.assetBundle.Load("T220025") as GameObject);
            Globe.allSceneMagicObject.Add("T220026", www.assetBundle.Load("T220026") as GameObject);
            Globe.allSceneMagicObject.Add("T220027", www.assetBundle.Load("T220027") as GameObject);
            Globe.allSceneMagicObject.Add("T220028", www.assetBundle.Load("T220028") as GameObject);
            Globe.allSceneMagicObject.Add("T220064", www.assetBundle.Load("T220064") as GameObject);
            Globe.allSceneMagicObject.Add("T220065", www.assetBundle.Load("T220065") as GameObject);

        }
        catch (Exception)
        {
        }

        // The same "tishitx" highlight effect is cloned onto six buttons: sign-in, mall, brawl,
        // first pay, festival and achievements. Each copy is parented to its button and then given
        // a local rotation of -90° on X, zero position and scale 450.
        GameObject SignMagicGO = Instantiate(www.assetBundle.Load("tishitx"), signTriggerButton.transform.position, signTriggerButton.transform.rotation) as GameObject; // 签到 主场景魔法阵 特效
        SignMagicGO.transform.parent = signTriggerButton.transform;
        SignMagicGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        SignMagicGO.transform.localPosition = new Vector3(0, 0, 0);
        SignMagicGO.transform.localScale = new Vector3(450, 450, 450);
        // Only the sign-in copy is kept in Globe. FunctionRefresh can then show it again, while
        // the other copies have no reference outside the hierarchy.
        Globe.SignMagic = SignMagicGO;
        // Players who have already signed in get the effect created but hidden.
        if (MainPlayer.mainPlayer.HaveSigned)
        {
            Globe.SignMagic.SetActive(false);
        }


        // 商城 主场景魔法阵 特效
        GameObject MallMagicGO = Instantiate(www.assetBundle.Load("tishitx"), mallTriggerButton.transform.position, mallTriggerButton.transform.rotation) as GameObject;
        MallMagicGO.transform.parent = mallTriggerButton.transform;
        MallMagicGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        MallMagicGO.transform.localPosition = new Vector3(0, 0, 0);
        MallMagicGO.transform.localScale = new Vector3(450, 450, 450);


        // 大乱斗 主场景魔法阵 特效
        GameObject ExcitationMagicGO = Instantiate(www.assetBundle.Load("tishitx"), excitationTriggerButton.transform.position, excitationTriggerButton.transform.rotation) as GameObject;
        ExcitationMagicGO.transform.parent = excitationTriggerButton.transform;
        ExcitationMagicGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        ExcitationMagicGO.transform.localPosition = new Vector3(0, 0, 0);
        ExcitationMagicGO.transform.localScale = new Vector3(450, 450, 450);


        // 首充 主场景魔法阵 特效
        GameObject FirstMagicGO = Instantiate(www.assetBundle.Load("tishitx"), firstPayTriggerButton.transform.position, firstPayTriggerButton.transform.rotation) as GameObject;
        FirstMagicGO.transform.parent = firstPayTriggerButton.transform;
        FirstMagicGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        FirstMagicGO.transform.localPosition = new Vector3(0, 0, 0);
        FirstMagicGO.transform.localScale = new Vector3(450, 450, 450);

        // 节日活动 主场景魔法阵 特效
        GameObject FestivalActivityMagicGO = Instantiate(www.assetBundle.Load("tishitx"), FestivalActivityButton.transform.position, FestivalActivityButton.transform.rotation) as GameObject;
        FestivalActivityMagicGO.transform.parent = FestivalActivityButton.transform;
        FestivalActivityMagicGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        FestivalActivityMagicGO.transform.localPosition = new Vector3(0, 0, 0);
        FestivalActivityMagicGO.transform.localScale = new Vector3(450, 450, 450);

        // 成就 主场景魔法阵 特效
        GameObject AchievementsMagicGO = Instantiate(www.assetBundle.Load("tishitx"), AchievementsButton.transform.position, AchievementsButton.transform.rotation) as GameObject;
        AchievementsMagicGO.transform.parent = AchievementsButton.transform;
        AchievementsMagicGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        AchievementsMagicGO.transform.localPosition = new Vector3(0, 0, 0);
        AchievementsMagicGO.transform.localScale = new Vector3(450, 450, 450);

        // The box effect keeps its prefab scale and sits 100 units above the button's pivot.
        GameObject BoxGO = Instantiate(www.assetBundle.Load("baoxiangtx")) as GameObject; // 魔盒
        BoxGO.transform.parent = boxTriggerButton.transform;
        BoxGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        BoxGO.transform.localPosition = new Vector3(0, 100, 0);

        // Built from the same bundle asset that was also stored under "T220064" above.
        GameObject BoxingMatchGO = Instantiate(www.assetBundle.Load("T220064")) as GameObject; // 拳皇大赛
        BoxingMatchGO.transform.parent = boxingMatchTriggerButton.transform;
        BoxingMatchGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        BoxingMatchGO.transform.localPosition = new Vector3(18, 123, 0);

        // The smelting button gets "T220065", the last entry added to the dictionary above.
        GameObject SmeltingGO= Instantiate(www.assetBundle.Load("T220065")) as GameObject; // 熔炼
        SmeltingGO.transform.parent = smeltingTriggerButton.transform;
        SmeltingGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        SmeltingGO.transform.localPosition = new Vector3(-3.2f,-4.89f,0);

        // 新闻
        GameObject NewsGO = Instantiate(www.assetBundle.Load("xinxiangtx"), emailTriggerButton.transform.position, emailTriggerButton.transform.rotation) as GameObject;
        NewsGO.transform.parent = emailTriggerButton.transform;
        NewsGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        NewsGO.transform.localPosition = new Vector3(0, 141, 0);

        // 矿山
        GameObject DiggingGO = Instantiate(www.assetBundle.Load("kuangshantx"), diggingsTriggerButton.transform.position, diggingsTriggerButton.transform.rotation) as GameObject;
        DiggingGO.transform.parent = diggingsTriggerButton.transform;
        DiggingGO.transform.localEulerAngles = new Vector3(-90, 0, 0);
        DiggingGO.transform.localPosition = new Vector3(0, 107, 0);

        // Released last, after all instantiations that read from the bundle, because Unload(false)
        // would make later Load calls fail.
        www.assetBundle.Unload(false);
    }
    #endregion

    #region 静音

    private void MuteUIToggleClick(GameObject sender)
    { 
        // The toggle value is read to decide the state: checked means sound on at full volume, and
        // the opposite string is saved so Start can restore it.
        if(muteUIToggle.value)
        {
            Globe.BackGroundAudio.volume = 1f;
            PlayerPrefs.SetString("IsMute", "false");
        }
        else
        {
            Globe.BackGroundAudio.volume = 0f;
            PlayerPrefs.SetString("IsMute", "true");
        }
    }


    #endregion

    #region 右侧功能优化
    /// <summary>
    /// The reverse of the reset used by the openers: if the toggle is true, the tween plays forward
    /// and the toggle is set to false.
    /// </summary>
    private void RightFunctionOpen()
	{
        if (uiPlay.GetComponent<UIToggle>().value)
		{
			uiPlay.Play(true);
			uiPlay.GetComponent<UIToggle>().value = false;
		}
    }
    #endregion

    #region 首充及物品提示
    /// <summary>
    /// 首充按钮
    /// </summary>
    /// <param name="sender"></param>
    private void FirstPayOpen(GameObject sender)
    {
        // The first-pay effect is created under payButton on the first open only, at scale 200 and
        // rotated 90° on X. Its "t01" child is kept for render-queue adjustment.
        if (firstPayMagicObj == null)
        {
            GameObject firstPayMagic = Instantiate(Globe.allSceneMagicObject["T220004"]) as GameObject;
            firstPayMagic.transform.parent = payButton.transform;
            firstPayMagic.transform.localPosition = new Vector3(0, 0, 0);
            firstPayMagic.transform.localScale = new Vector3(200, 200, 200);
            firstPayMagic.transform.localEulerAngles = new Vector3(90, 0, 0);
            firstPayMagicObj = firstPayMagic;
            t001Queue = firstPayMagic.transform.Find("t01").gameObject;
        }

        // Started by name. Scroll_Label and Scroll_Label_Over start the same coroutine whenever
        // the effect exists.
        StartCoroutine("ChangeMagicQueue");

        // Any recorded spend of 1 or more turns the button into "claim". A player with 0 gets "top
        // up".
        if (MainPlayer.mainPlayer.cost_rmb >= 1)
        {
            payButton.transform.Find("Label").GetComponent<UILabel>().text = "领 取";
        }
        else
        {
            payButton.transform.Find("Label").GetComponent<UILabel>().text = "充 值";
        }

        // Reward slots are filled in the order task 3121's equipReward dictionary gives them, one
        // slot per entry. With two entries, slots 0 and 1 are set and slot 2 keeps whatever it
        // showed before.
        int I = 0;
        foreach (KeyValuePair<int, int> each in _BaseData.BaseData.dict_TaskConfig[3121].equipReward)
        {
            payItemList[I].InitItem(each.Key, each.Value);
            payItemList[I].name = each.Key.ToString();
            I++;
        }
        // Slot 3 always gets the gold reward as item 231003 with the task's gold amount. If the
        // task had four equipment rewards, this overwrites the fourth.
        payItemList[3].InitItem(231003, _BaseData.BaseData.dict_TaskConfig[3121].taskGold);
        payItemList[3].name = "231003";

        // The payButton's parent is the first-pay panel itself.
        payButton.transform.parent.gameObject.SetActive(true);
    }

    private IEnumerator ChangeMagicQueue()
    {
        // Waits 0.1 s, then sets the effect material's queue to the panel's startingRenderQueue
        // plus 5, which controls where the particles sort against the panel's widgets.
        yield return new WaitForSeconds(0.1f);
        t001Queue.renderer.materials[0].renderQueue = payButton.transform.parent.GetComponent<UIPanel>().startingRenderQueue + 5;
    }
    /// <summary>
    /// 首充-领取按钮
    /// </summary>
    /// <param name="go"></param>
    private void PayButtonClick(GameObject go)
    {
        // A paid player submits task 3121 as completed. Otherwise the mall opens, using the coupon
        // button object as sender, and the first-pay panel closes.
        if (MainPlayer.mainPlayer.cost_rmb >= 1)
        {
            MainPlayer.mainPlayer.completeTaskId = 3121;
            Globe.gameCore.SendMessage("TaskSubmitController");
        }
        else
        {
            MallOpen(addCouponButton.gameObject);
            payButton.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 首充成功
    /// </summary>
    private void FirstPaySucceed()
    {
        // Hides both the entry button and the first-pay panel after a successful claim.
        firstPayTriggerButton.gameObject.SetActive(false);
        payButton.transform.parent.gameObject.SetActive(false);
    }
    #endregion

    #region 角色升级
    /// <summary>
    /// 角色升级处理
    /// </summary>
    private void CharLevleUp()
    {
        // Runs first so analytics gets the new level before anything else reacts.
        SetAccount();
        headImageInfo.InitHeadImage(MainPlayer.mainPlayer.charJob, MainPlayer.mainPlayer.charSex, MainPlayer.mainPlayer.charLevle, MainPlayer.mainPlayer.charName, MainPlayer.mainPlayer.vip_level); // 头像信息
        SetButtonText();
        // The level-up effect needs the "T230103" prefab. If the skill bundle has not loaded yet,
        // no effect or level-up panel is shown.
        if (Globe.allMagicObject.ContainsKey("T230103"))
        {
            // With the task panel open, the effect is spawned on the UI camera and the level-up
            // panel is created or reactivated, then re-initialised either way.
            if (Globe.TaskPanel != null && Globe.TaskPanel.activeSelf == true)
            {
                GameObject moveMagic = Instantiate(Globe.allMagicObject["T230103"], Globe.UICamera.transform.position, Globe.UICamera.transform.rotation) as GameObject;
                moveMagic.transform.localEulerAngles = new Vector3(0, 0, 0);
                moveMagic.transform.parent = Globe.UICamera.transform;
                // A setTime component is added to the spawned effect.
                moveMagic.AddComponent<setTime>();
                if (Globe.CharLevelUpPanel == null)
                {
                    Globe.CharLevelUpPanel = Instantiate(Resources.Load("Prefab/CharLevelUp")) as GameObject;
                    Globe.CharLevelUpPanel.SetActive(true);
                    Globe.CharLevelUpPanel.GetComponent<CharLevelUpView>().InitCharLevelUp();
                }
                else
                {
                    Globe.CharLevelUpPanel.SetActive(true);
                    Globe.CharLevelUpPanel.GetComponent<CharLevelUpView>().InitCharLevelUp();
                }
            }
            // During an adventure fight, where both the description and fight panels are active,
            // only the effect plays and no level-up panel opens.
            if (Globe.AdventureDesPanel != null && Globe.AdventureDesPanel.activeSelf == true && Globe.FightPanel != null && Globe.FightPanel.activeSelf == true)
            {
                GameObject moveMagic = Instantiate(Globe.allMagicObject["T230103"], Globe.UICamera.transform.position, Globe.UICamera.transform.rotation) as GameObject;
                moveMagic.transform.localEulerAngles = new Vector3(0, 0, 0);
                moveMagic.transform.parent = Globe.UICamera.transform;
                moveMagic.AddComponent<setTime>();
            }
        }

        // 提示开启的功能
        if (MainPlayer.mainPlayer.charLevle >= MainPlayer.mainPlayer.tipsLevel)
        {
            // Reaching the level-25 tip also starts a mine with diggings_type 0 and diggings_size
            // 2 through the game core.
            if (MainPlayer.mainPlayer.tipsLevel == 25)
            {
                MainPlayer.mainPlayer.diggings_type = 0;
                MainPlayer.mainPlayer.diggings_size = 2;
                Globe.LoadingPanel.SetActive(true);
                Globe.gameCore.SendMessage("StartMineDiggingsController");
            }

            // Reads the tip text for the current tipsLevel. That key must exist in
            // dict_LevelTipsConfig.
            levelTipsContent.text = _BaseData.BaseData.dict_LevelTipsConfig[MainPlayer.mainPlayer.tipsLevel];
            levelTips.SetActive(true);
            List<int> tempList = new List<int>(_BaseData.BaseData.dict_LevelTipsConfig.Keys);
            // Moves tipsLevel to the next key in the order the dictionary's Keys list gives. After
            // the last key, it becomes 200, which ends the tips. For example, with keys [15, 20,
            // 25] and tipsLevel 20, it becomes 25; reaching 25 then sets 200.
            if (tempList.IndexOf(MainPlayer.mainPlayer.tipsLevel) + 1 == tempList.Count)
            {
                MainPlayer.mainPlayer.tipsLevel = 200;
            }
            else
            {
                MainPlayer.mainPlayer.tipsLevel = tempList[tempList.IndexOf(MainPlayer.mainPlayer.tipsLevel) + 1];
            }
            // Reports the new tipsLevel to the game core.
            Globe.gameCore.SendMessage("LevelTipsController");
        }

        // Only level exactly 35 triggers this. The merchant button is shown and both string flags
        // are set to "1" so OneMinuteTick does not roll for it again.
        if (MainPlayer.mainPlayer.charLevle == 35)
        {
            sparShopTriggerButton.gameObject.SetActive(true);
            MainPlayer.mainPlayer.sparCanAppear = "1";
            MainPlayer.mainPlayer.sparIsAppear = "1";
            Globe.gameCore.SendMessage("SparShopAppearController");
        }
    }
    #endregion

    #region 购买体力金币面板
    /// <summary>
    /// 关闭增加面板，体力或金币
    /// </summary>
    /// <param name="sender"></param>
    private void CloseAddPanel(GameObject sender)
    {
        addPanel.SetActive(false);
    }
    /// <summary>
    /// 打开购买体力面板
    /// </summary>
    /// <param name="sender"></param>
    private void AddPowerOpen(GameObject sender)
    {
        // Records the purchase type. AddAllButtonClick and the AddGoldOrPowerController request
        // both read it later.
        MainPlayer.mainPlayer.addType = _BaseData.AddGoldOrPowerType.power;
        addPanelOneTitleLabel.text = "体力购买";
        // Looks up daily limits by VIP level. A vip_level with no config entry throws here.
        _BaseData.VipPrivilegeConf thisConfig = _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level];

        // Three cases. While free purchases remain (free count above addPowerCount), the price
        // shown is 0 and the amount comes from key addPowerCount. When addPowerCount equals the
        // total, the limit message is shown. Otherwise the purchase is paid.
        if (thisConfig.freePowerCount - MainPlayer.mainPlayer.addPowerCount > 0)
        {
            addPanelOneContentLabel.text = "消费[00ffff]0[-]钻石购买[00ffff]" + _BaseData.BaseData.dict_AddGoldPowerConfig[MainPlayer.mainPlayer.addPowerCount].getPower + "[-]点体力，是否继续？(今日已购买[00ffff]" + MainPlayer.mainPlayer.addPowerCount + "/" + thisConfig.powerCount + "[-]次)";
        }
        else if (MainPlayer.mainPlayer.addPowerCount == thisConfig.powerCount)
        {
            addPanelOneContentLabel.text = "本日可购买次数已用完，请到商城充值提高VIP等级增加次数。";
        }
        else
        {
            // Paid case: the price uses key addPowerCount − free + 1 and the amount uses key
            // addPowerCount − free. For example, with 2 free purchases and 3 bought, the price
            // comes from key 2 and the amount from key 1.
            addPanelOneContentLabel.text = "消费[00ffff]" + _BaseData.BaseData.dict_AddGoldPowerConfig[MainPlayer.mainPlayer.addPowerCount - thisConfig.freePowerCount + 1].addPowerNeedCoupon + "[-]钻石购买[00ffff]" + _BaseData.BaseData.dict_AddGoldPowerConfig[MainPlayer.mainPlayer.addPowerCount - thisConfig.freePowerCount].getPower + "[-]点体力，是否继续？(今日已购买[00ffff]" + MainPlayer.mainPlayer.addPowerCount + "/" + thisConfig.powerCount + "[-]次)";
        }
        // Both buttons are disabled only at exactly the daily total. This matches the limit case
        // above.
        if (MainPlayer.mainPlayer.addPowerCount == thisConfig.powerCount)
        {
            addOneButton.isEnabled = false;
            addAllButton.isEnabled = false;
        }
        else
        {
            addOneButton.isEnabled = true;
            addAllButton.isEnabled = true;
        }
        // Always opens on the single-purchase view. Panel two appears only after "buy all".
        addPanelTwo.SetActive(false);
        addPanelOne.SetActive(true);
        addPanel.SetActive(true);
    }
    /// <summary>
    /// 打开增加金币面板
    /// </summary>
    /// <param name="sender"></param>
    private void AddGoldOpen(GameObject sender)
    {
        // The gold version of AddPowerOpen. It uses freeGoldCount, goldCount and addGoldCount,
        // with the same three cases and key arithmetic.
        MainPlayer.mainPlayer.addType = _BaseData.AddGoldOrPowerType.gold;
        addPanelOneTitleLabel.text = "金币购买";
        _BaseData.VipPrivilegeConf thisConfig = _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level];

        // While free gold purchases remain, the price is 0 and the amount is getGold at key
        // addGoldCount.
        if (thisConfig.freeGoldCount - MainPlayer.mainPlayer.addGoldCount > 0)
        {
            addPanelOneContentLabel.text = "消费[00ffff]0[-]钻石购买[00ffff]" + _BaseData.BaseData.dict_AddGoldPowerConfig[MainPlayer.mainPlayer.addGoldCount].getGold + "[-]点金币，是否继续？(今日已购买[00ffff]" + MainPlayer.mainPlayer.addGoldCount + "/" + thisConfig.goldCount + "[-]次)";
        }
        else if (MainPlayer.mainPlayer.addGoldCount == thisConfig.goldCount)
        {
            addPanelOneContentLabel.text = "本日可购买次数已用完，请到商城充值提高VIP等级增加次数。";
        }
        else
        {
            // Paid gold: the price uses key addGoldCount − freeGoldCount + 1 and the amount uses
            // key addGoldCount − freeGoldCount.
            addPanelOneContentLabel.text = "消费[00ffff]" + _BaseData.BaseData.dict_AddGoldPowerConfig[MainPlayer.mainPlayer.addGoldCount - thisConfig.freeGoldCount + 1].addGoldNeedCoupon + "[-]钻石购买[00ffff]" + _BaseData.BaseData.dict_AddGoldPowerConfig[MainPlayer.mainPlayer.addGoldCount - thisConfig.freeGoldCount].getGold + "[-]点金币，是否继续？(今日已购买[00ffff]" + MainPlayer.mainPlayer.addGoldCount + "/" + thisConfig.goldCount + "[-]次)";
        }
        if (MainPlayer.mainPlayer.addGoldCount == thisConfig.goldCount)
        {
            addOneButton.isEnabled = false;
            addAllButton.isEnabled = false;
        }
        else
        {
            addOneButton.isEnabled = true;
            addAllButton.isEnabled = true;
        }
        addPanelTwo.SetActive(false);
        addPanelOne.SetActive(true);
        addPanel.SetActive(true);
    }
    /// <summary>
    /// 单次增加按钮
    /// </summary>
    /// <param name="sender"></param>
    private void AddOneButtonClick(GameObject sender)
    {
        // A single purchase always requests a count of 1. The controller reads addType, set when
        // the panel was opened, to know what to buy.
        MainPlayer.mainPlayer.requestAddCount = 1;
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("AddGoldOrPowerController");
    }
    /// <summary>
    /// “连续购买”中增加按钮
    /// </summary>
    /// <param name="sender"></param>
    private void AddAllOkButtonClick(GameObject sender)
    {
        // Sends the request with the requestAddCount that AddAllButtonClick stored, so it depends
        // on that click having happened first.
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("AddGoldOrPowerController");
    }
    /// <summary>
    /// 增加成功处理
    /// </summary>
    private void AddGoldPowerSucceed()
    {
        // Closes the whole purchase panel after success. The currency labels are updated
        // separately through MoneyIsChange.
        Globe.SetLoadingPanelInAtive();
        addPanel.SetActive(false);
    }
    /// <summary>
    /// 连续购买按钮
    /// </summary>
    /// <param name="sender"></param>
    private void AddAllButtonClick(GameObject sender)
    {
        // Fills the bulk purchase panel. It covers every purchase left today, sums what they give
        // and what the paid ones cost, and stores the count for AddAllOkButtonClick.
        _BaseData.VipPrivilegeConf thisConfig = _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level];
        if (MainPlayer.mainPlayer.addType == _BaseData.AddGoldOrPowerType.gold)
        {
            // The remaining count is goldCount − addGoldCount. For example, a total of 5 with 3
            // bought gives 2.
            addPanelTwoTitleLabel.text = "[000000]连续购买金币[e60012]" + (thisConfig.goldCount - MainPlayer.mainPlayer.addGoldCount) + "[-]次[-]";
            int tempAddGold = 0;
            // The gold total sums getGold over keys addGoldCount through goldCount − 1, one key
            // per remaining purchase.
            for (int I = MainPlayer.mainPlayer.addGoldCount; I < thisConfig.goldCount; I++)
            {
                tempAddGold = tempAddGold + _BaseData.BaseData.dict_AddGoldPowerConfig[I].getGold;
            }
            addPanelTwoGetLabel.text = tempAddGold.ToString();
            int tempCount;
            int needTempCount = 0;
            // Counts paid purchases. If free ones are used up, every remaining purchase is paid.
            // Otherwise the paid ones are the total minus the free ones.
            if (MainPlayer.mainPlayer.addGoldCount - thisConfig.freeGoldCount >= 0)
            {
                tempCount = thisConfig.goldCount - MainPlayer.mainPlayer.addGoldCount;
            }
            else
            {
                tempCount = thisConfig.goldCount - thisConfig.freeGoldCount;
            }

            for (int I = 1; I <= tempCount; I++)
            {
                // Costs are summed from key 1 + max(0, bought − free) upward, the same key
                // AddGoldOpen shows as the next price. For example, with 2 free, 5 total and 3
                // bought, keys 2 and 3 are summed; with 0 bought, keys 1 to 3.
                needTempCount = needTempCount + _BaseData.BaseData.dict_AddGoldPowerConfig[I + Math.Max(0, MainPlayer.mainPlayer.addGoldCount - thisConfig.freeGoldCount)].addGoldNeedCoupon;
            }

            addIconSprite.spriteName = "GoldCoin";
            addPanelTwoNeedLabel.text = needTempCount.ToString();
            // The count stored for the confirm button equals the remaining purchases, free ones
            // included.
            MainPlayer.mainPlayer.requestAddCount = thisConfig.goldCount - MainPlayer.mainPlayer.addGoldCount;
        }
        else if (MainPlayer.mainPlayer.addType == _BaseData.AddGoldOrPowerType.power)
        {
            // The power version of the same calculation, using powerCount, freePowerCount and
            // addPowerCount.
            addPanelTwoTitleLabel.text = "[000000]连续购买体力[e60012]" + (thisConfig.powerCount - MainPlayer.mainPlayer.addPowerCount) + "[-]次[-]";
            int tempAddPower = 0;
            // Sums getPower over keys addPowerCount through powerCount − 1.
            for (int I = MainPlayer.mainPlayer.addPowerCount; I < thisConfig.powerCount; I++)
            {
                tempAddPower = tempAddPower + _BaseData.BaseData.dict_AddGoldPowerConfig[I].getPower;
            }
            addPanelTwoGetLabel.text = tempAddPower.ToString();
            int tempCount;
            int needTempCount = 0;
            if (MainPlayer.mainPlayer.addPowerCount - thisConfig.freePowerCount >= 0)
            {
                tempCount = thisConfig.powerCount - MainPlayer.mainPlayer.addPowerCount;
            }
            else
            {
                tempCount = thisConfig.powerCount - thisConfig.freePowerCount;
            }

            for (int I = 1; I <= tempCount; I++)
            {
                // Paid power costs are summed from key 1 + max(0, addPowerCount − freePowerCount),
                // like the gold branch.
                needTempCount = needTempCount + _BaseData.BaseData.dict_AddGoldPowerConfig[I + Math.Max(0, MainPlayer.mainPlayer.addPowerCount - thisConfig.freePowerCount)].addPowerNeedCoupon;
            }

            addIconSprite.spriteName = "tili";
            addPanelTwoNeedLabel.text = needTempCount.ToString();
            MainPlayer.mainPlayer.requestAddCount = thisConfig.powerCount - MainPlayer.mainPlayer.addPowerCount;
        }
        // Shown for either type. An addType that is neither gold nor power leaves the labels as
        // they were.
        addPanelTwo.SetActive(true);
    }
    #endregion

    #region 神秘商人
    /// <summary>
    /// 神秘商人消失
    /// </summary>
    private void SparShopClose()
    {
        // Only hides the button. The string flags in MainPlayer are not changed here.
        sparShopTriggerButton.gameObject.SetActive(false);
    }
    #endregion

    #region 一分钟Tick
    /// <summary>
    /// 1分钟Tick
    /// </summary>
    private void OneMinuteTick()
    {
        // 神秘商人出现调用
        if (MainPlayer.mainPlayer.sparCanAppear == "0")
        {
            // While the merchant has not been allowed to appear ("0"), each tick checks whether
            // the shop refresh time has passed. If so, it records now as the new refresh time.
            if (PublicStaticFunction.IfShopNeedUpdate(MainPlayer.mainPlayer.sparShopLastRefreshTime))
            {
                MainPlayer.mainPlayer.sparShopLastRefreshTime = DateTime.Now;

                //「1/4」概率
                if (UnityEngine.Random.value >= 0.75f)
                {
                    sparShopTriggerButton.gameObject.SetActive(true);
                    MainPlayer.mainPlayer.sparCanAppear = "1";
                    MainPlayer.mainPlayer.sparIsAppear = "1";

                    // Reports the appearance to the game core after the local flags are already
                    // "1".
                    Globe.gameCore.SendMessage("SparShopAppearController");
                }
            }
        }

        // 神秘商人消失调用
        if (sparShopTriggerButton.gameObject.activeSelf == true)
        {
            // VIP players keep a visible merchant. For VIP 0, the button hides once
            // IfShopNeedUpdate reports the stored refresh time as due.
            if (MainPlayer.mainPlayer.vip_level == 0)
            {
                if (PublicStaticFunction.IfShopNeedUpdate(MainPlayer.mainPlayer.sparShopLastRefreshTime))
                {
                    sparShopTriggerButton.gameObject.SetActive(false);
                }
            }
        }

        // Asks the game core for a function-state refresh when IsActionNeedRefresh reports
        // functionLastRefreshTime as due.
        if (PublicStaticFunction.IsActionNeedRefresh(MainPlayer.mainPlayer.functionLastRefreshTime)) // 功能开启判断
        {
            Globe.gameCore.SendMessage("FunctionRefreshController");
        }

        // 加成公会活动开始前10分钟判断
        if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf && !MainPlayer.mainPlayer.isUnionActivityStart)
        {
            // Start conditions: the union panel exists and is visible, no activity is flagged as
            // started, the current hour is a key in the activity time config, and the minute is
            // below 50. The request is sent again on each tick until isUnionActivityStart becomes
            // true.
            if (_BaseData.BaseData.dict_UnionActivityTimeConfig.ContainsKey(DateTime.Now.Hour))
            {
                if (DateTime.Now.Minute < 50)
                {
                    bool needStart = true;
                    // Type 2000 is skipped while unionBaseWarBaseId is 0. Type 3000 is skipped
                    // while unionBattleUnionName is the string "0". Any other type starts whenever
                    // the time conditions hold.
                    if (_BaseData.BaseData.dict_UnionActivityTimeConfig[DateTime.Now.Hour].activityType == 2000)
                    {
                        if (MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId == 0)
                        {
                            needStart = false;
                        }
                    }
                    else if (_BaseData.BaseData.dict_UnionActivityTimeConfig[DateTime.Now.Hour].activityType == 3000)
                    {
                        if (MainPlayer.mainPlayer.myUnionData.unionBattleUnionName == "0")
                        {
                            needStart = false;
                        }
                    }
                    if (needStart)
                    {
                        Globe.gameCore.SendMessage("UnionActivityStartController");
                    }
                }
            }
        }

        // 关闭活动通知
        if (Globe.MyUnionPanel != null && MainPlayer.mainPlayer.isUnionActivityStart)
        {
            // End condition: in a configured hour at minute 50 or later, the started flag is
            // cleared and the close event is raised once. Unlike the start check, the panel only
            // has to exist, not be visible.
            if (_BaseData.BaseData.dict_UnionActivityTimeConfig.ContainsKey(DateTime.Now.Hour))
            {
                if (DateTime.Now.Minute >= 50)
                {
                    MainPlayer.mainPlayer.isUnionActivityStart = false;
                    if (_closeUnionActivity != null)
                    {
                        _closeUnionActivity();
                    }
                }
            }
        }
        // 体力
        if (MainPlayer.mainPlayer.charPowerCount < 600)
        {
            // Power goes up by one per tick until it reaches 600; for example 599 becomes 600 and
            // then stops. The label is written directly, not through MoneyIsChange.
            MainPlayer.mainPlayer.charPowerCount = MainPlayer.mainPlayer.charPowerCount + 1;
            powerCountLabel.text = ("[ffffff]" + MainPlayer.mainPlayer.charPowerCount + "/600[-]");
        }
    }
    #endregion

    #region 签到
    private void Sign_Open(GameObject sender)
    {
        // Resets the strip before deciding whether the sign-in panel needs the server.
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }

        // 加载签到面板
        if (Globe.SignPanel == null)
        {
            Globe.LoadingPanel.SetActive(true);
            Globe.gameCore.SendMessage("SignOpenController");
        }
        else
        {
            if (PublicStaticFunction.IsActionNeedRefresh(MainPlayer.mainPlayer.lastSignDateTime)) // 判断是否已过24点 刷新签到
            {
                Globe.SetLoadingPanelAtive();

                Globe.gameCore.SendMessage("SignOpenController");
            }
            else
            {
                Globe.SignPanel.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 签到开启成功
    /// </summary>
    private IEnumerator SignOpenSucceed()
    {
        // Hidden first, so the loading panel disappears even while the new panel takes a frame to
        // create.
        Globe.LoadingPanel.SetActive(false);
        if (Globe.SignPanel == null)
        {
            yield return Globe.SignPanel = Instantiate(Resources.Load("Prefab/SignPanel")) as GameObject;
        }
        else
        {
            Globe.SignPanel.SetActive(true);
        }
    }
    #endregion
    #region 玩家基本信息
    private void RoleBaseInfoOpen(GameObject sender)
    {
        // The player info panel is blocked while any guide step is pending.
        if (MainPlayer.mainPlayer.guideStepCount != 0)
        {
            return;
        }
        // Asks for the union name first. RoleBaseInfoOpenSucceed then creates or shows the panel.
        Globe.gameCore.SendMessage("GetUnionNameController");
        
        
    }

    private IEnumerator RoleBaseInfoOpenSucceed()
    {
        if (Globe.RoleBaseInfoPanel == null)
        {
            yield return Globe.RoleBaseInfoPanel = Instantiate(Resources.Load("Prefab/RoleBaseInfoPanel")) as GameObject;
        }
        else
        {
            Globe.RoleBaseInfoPanel.SetActive(true);
        }
    }

    #endregion

    #region 商城
    /// <summary>
    /// Public and reused by the coupon add button and by PayButtonClick. It never asks the server.
    /// </summary>
    public void MallOpen(GameObject sender)
    {
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        Globe.SetLoadingPanelAtive();

        // Calls MallOpenSucceed by name on this same object rather than sending a controller
        // request.
        gameObject.SendMessage("MallOpenSucceed");
    }
    /// <summary>
    /// 商城界面开启成功
    /// </summary>
    private IEnumerator MallOpenSucceed()
    {
        // Hides each listed panel that is currently active, so the mall opens on its own. A panel
        // not in this list stays as it was.
        if (Globe.BagPanel != null && Globe.BagPanel.activeSelf == true)
        {
            Globe.BagPanel.SetActive(false);
        }
        if (Globe.SmeltingPanel != null && Globe.SmeltingPanel.activeSelf == true)
        {
            Globe.SmeltingPanel.SetActive(false);
        }
        if (Globe.PetBagPanel != null && Globe.PetBagPanel.activeSelf == true)
        {
            Globe.PetBagPanel.SetActive(false);
        }
        if (Globe.TaskPanel != null && Globe.TaskPanel.activeSelf == true)
        {
            Globe.TaskPanel.SetActive(false);
        }
        if (Globe.AcitvePanel != null && Globe.AcitvePanel.activeSelf == true)
        {
            Globe.AcitvePanel.SetActive(false);
        }
        if (Globe.DiggingsPanel != null && Globe.DiggingsPanel.activeSelf == true)
        {
            Globe.DiggingsPanel.SetActive(false);
        }
        if (Globe.AdventurePanel != null && Globe.AdventurePanel.activeSelf == true)
        {
            Globe.AdventurePanel.SetActive(false);
        }
        if (Globe.AdventureDesPanel != null && Globe.AdventureDesPanel.activeSelf == true)
        {
            Globe.AdventureDesPanel.SetActive(false);
        }
        if (Globe.SectionTestPanel != null && Globe.SectionTestPanel.activeSelf == true)
        {
            Globe.SectionTestPanel.SetActive(false);
        }
        if (Globe.ShopPanel != null && Globe.ShopPanel.activeSelf == true)
        {
            Globe.ShopPanel.SetActive(false);
        }
        if (Globe.SparShopPanel != null && Globe.SparShopPanel.activeSelf == true)
        {
            Globe.SparShopPanel.SetActive(false);
        }
        if (Globe.RewardPanel != null && Globe.RewardPanel.activeSelf == true)
        {
            Globe.RewardPanel.SetActive(false);
        }
        if (Globe.BoxPanel != null && Globe.BoxPanel.activeSelf == true)
        {
            Globe.BoxPanel.SetActive(false);
        }
        if (Globe.ArenaPanel != null && Globe.ArenaPanel.activeSelf == true)
        {
            Globe.ArenaPanel.SetActive(false);
        }
        if (Globe.SignPanel != null && Globe.SignPanel.activeSelf == true)
        {
            Globe.SignPanel.SetActive(false);
        }
        if (Globe.FestivalActivityPanel != null && Globe.FestivalActivityPanel.activeSelf == true)
        {
            Globe.FestivalActivityPanel.SetActive(false);
        }
        if (Globe.ActivityGuidePanel != null && Globe.ActivityGuidePanel.activeSelf == true)
        {
            Globe.ActivityGuidePanel.SetActive(false);
        }

        if (Globe.ExcitationPanel != null && Globe.ExcitationPanel.activeSelf == true)
        {
            Globe.ExcitationPanel.SetActive(false);
        }

        if (Globe.MallPanel == null)
        {
                // The first open creates the mall and resumes a frame later. Either way, the panel
                // then gets a MallOpen message so it refreshes its content.
                yield return Globe.MallPanel = Instantiate(Resources.Load("Prefab/MallPanel")) as GameObject;
        }
        else
        {
            Globe.MallPanel.SetActive(true);
        }
        Globe.MallPanel.SendMessage("MallOpen");
    }
    #endregion

    #region 挖矿
    /// <summary>
    /// 挖矿开启
    /// </summary>
    public void DiggingsOpen(GameObject sender)
    {
        // The mine opens at level 25, the same threshold SetButtonText uses for the mine hint.
        if (MainPlayer.mainPlayer.charLevle < 25)
        {
            List<string> argList = new List<string>();
            argList.Add("等级不足，矿山25级开放");
            argList.Add("0");
            OpereteTips(argList);
            return;
        }
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // A null sender means a call from code rather than a click, and then unionAttackBack keeps
        // its value. MessageMarkButtonClick passes a real object, so it resets the value.
        if (sender != null)
        {
            MainPlayer.mainPlayer.unionAttackBack = 0;
        }
        Globe.LoadingPanel.SetActive(true);
        // Always asks the server, even when a mine panel already exists. DiggingsOpenSucceed
        // reuses the panel if it is there.
        Globe.gameCore.SendMessage("DiggingsOpenController");
    }
    /// <summary>
    /// 挖矿开启成功
    /// </summary>
    private IEnumerator DiggingsOpenSucceed()
    {
        Globe.LoadingPanel.SetActive(false);
        if (Globe.DiggingsPanel == null)
        {
            yield return Globe.DiggingsPanel = Instantiate(Resources.Load("Prefab/DiggingsPanel")) as GameObject;
        }
        else
        {
            Globe.DiggingsPanel.SetActive(true);
        }
    }
    #endregion

    #region 闯天关（爆破任务）
    /// <summary>
    /// 爆破开启
    /// </summary>
    public void BlastQuestRelatedOpen(GameObject sender)
    {
        // The tower challenge opens at level 30.
        if (MainPlayer.mainPlayer.charLevle < 30)
        {
            List<string> argList = new List<string>();
            argList.Add("等级不足，闯天关30级开放");
            argList.Add("0");
            OpereteTips(argList);
            return;
        }
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // The battle type is set before the request so the challenge flow runs as SectionTest.
        MainPlayer.mainPlayer.currentBattleType = _BaseData.battleType.SectionTest;
        Globe.LoadingPanel.SetActive(true);
        Globe.gameCore.SendMessage("SectionTestOpenController");
    }
    /// <summary>
    /// 爆破任务开启成功
    /// </summary>
    private void SectionTestOpenSucceed()
    {
        // Hides the loading panel, then creates or shows the challenge panel. Unlike the coroutine
        // openers, the panel is created without waiting a frame.
        Globe.LoadingPanel.SetActive(false);
        if (Globe.SectionTestPanel == null)
        {
            Globe.SectionTestPanel = Instantiate(Resources.Load("Prefab/SectionTestPanel")) as GameObject;
        }
        else
        {
            Globe.SectionTestPanel.SetActive(true);
        }
    }
    #endregion

    #region 邮件
    public void EmailOpen(GameObject sender)
    {
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        Globe.LoadingPanel.SetActive(true);
        // Every open asks the server for mail. OpenEmailSucceed reuses an existing panel.
        Globe.gameCore.SendMessage("EmailOpenController");
    }
    /// <summary>
    /// 邮件开启成功
    /// </summary>
    private IEnumerator OpenEmailSucceed()
    {
        Globe.LoadingPanel.SetActive(false);
        if (Globe.EmailPanel == null)
        {
            yield return Globe.EmailPanel = Instantiate(Resources.Load("Prefab/EmailPanel")) as GameObject;
        }
        else
        {
            Globe.EmailPanel.SetActive(true);
        }
    }
    #endregion

    #region 公会
    /// <summary>
    /// 公会信息开启
    /// </summary>
    public void UnionOpen(GameObject sender)
    {
        // The union opens at level 15.
        if (MainPlayer.mainPlayer.charLevle < 15)
        {
            List<string> argList = new List<string>();
            argList.Add("等级不足，公会15级开放");
            argList.Add("0");
            OpereteTips(argList);
            return;
        }
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        Globe.LoadingPanel.SetActive(true);
        // Two requests go out together. The base owner data and the union listing are fetched, and
        // later either ShowAllUnion or ShowMyUnionSucceed opens a panel.
        Globe.gameCore.SendMessage("GetBaseOwnerController");
        Globe.gameCore.SendMessage("ShowAllUnionController");
    }
    /// <summary>
    /// 有公会展示公会面板
    /// </summary>
    private IEnumerator ShowAllUnion()
    {
        // Shows the join-a-union panel, created once and reactivated later.
        Globe.LoadingPanel.SetActive(false);
        if (Globe.JoinUnionPanel == null)
        {
            yield return Globe.JoinUnionPanel = Instantiate(Resources.Load("Prefab/JoinUnionPanel")) as GameObject;
        }
        else
        {
            Globe.JoinUnionPanel.SetActive(true);
        }
    }
    /// <summary>
    /// 展示公会我的公会面板
    /// </summary>
    private IEnumerator ShowMyUnionSucceed()
    {
        // Shows the player's own union panel, then destroys any join panel and clears its
        // reference. A later ShowAllUnion therefore builds a fresh one.
        Globe.LoadingPanel.SetActive(false);
        if (Globe.MyUnionPanel == null)
        {
            yield return Globe.MyUnionPanel = Instantiate(Resources.Load("Prefab/MyUnionPanel")) as GameObject;
        }
        else
        {
            Globe.MyUnionPanel.SetActive(true);
        }
        if (Globe.JoinUnionPanel != null)
        {
            GameObject.Destroy(Globe.JoinUnionPanel);
            Globe.JoinUnionPanel = null;
        }
    }
    #endregion

    #region 魔盒
    /// <summary>
    /// 魔盒开启
    /// </summary>
    public void BoxTriggerButtonClick(GameObject sender)
    {
        // An open guide overlay is closed first. Guide step 2 points the player at this button.
        if (Globe.GuidePanel != null && Globe.GuidePanel.activeSelf == true)
        {
            Globe.guide_View.CloseGuidePanel();
        }
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // Only the first open asks the server. Later clicks reactivate the kept panel.
        if (Globe.BoxPanel == null)
        {
            Globe.LoadingPanel.SetActive(true);
            Globe.gameCore.SendMessage("BoxOpenController");
        }
        else
        {
            Globe.BoxPanel.SetActive(true);
        }
    }
    /// <summary>
    /// 魔盒开启成功
    /// </summary>
    private IEnumerator BoxOpenSucceed()
    {
        if (Globe.BoxPanel == null)
        {
            yield return Globe.BoxPanel = Instantiate(Resources.Load("Prefab/BoxPanel")) as GameObject;
        }
        else
        {
            Globe.BoxPanel.SetActive(true);
        }
        // Hidden after the panel exists. On first creation that is one frame after instantiation.
        Globe.LoadingPanel.SetActive(false);
    }
    #endregion

    #region 任务
    /// <summary>
    /// 移除提示标志
    /// </summary>
    private void RemoveTaskMark()
    {
        // Clears the marker for whichever of task or activity is current. The change is saved
        // through FunctionStateChangeModel only when the flag was 1.
        if (MainPlayer.mainPlayer.taskOrAcitve == _BaseData.TaskOrAcitve.task)
        {
            if (MainPlayer.mainPlayer.functionState.taskState == 1)
            {
                taskState.SetActive(false);
                MainPlayer.mainPlayer.functionState.taskState = 0;

                Globe.gameCore.SendMessage("FunctionStateChangeModel");
            }
        }
        else
        {
            if (MainPlayer.mainPlayer.functionState.acticityState == 1)
            {
                acitveState.SetActive(false);
                MainPlayer.mainPlayer.functionState.acticityState = 0;

                Globe.gameCore.SendMessage("FunctionStateChangeModel");
            }
        }
    }
    /// <summary>
    /// 任务开启
    /// </summary>
    private void TaskOpen(GameObject sender)
    {
        if (Globe.GuidePanel != null && Globe.GuidePanel.activeSelf == true)
        {
            Globe.guide_View.CloseGuidePanel();
        }
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // Task and activity share TaskOpenController, so this mode flag tells it which panel to
        // open.
        MainPlayer.mainPlayer.taskOrAcitve = _BaseData.TaskOrAcitve.task;
        if (Globe.TaskPanel == null)
        {
            Globe.LoadingPanel.SetActive(true);
            Globe.gameCore.SendMessage("TaskOpenController");
        }
        else
        {
            // If the task panel is already visible, the click does nothing. If it is hidden, it is
            // either refreshed through the controller or simply shown again.
            if (Globe.TaskPanel.activeSelf == false)
            {
                if (MainPlayer.mainPlayer.ifTaskViewNeedRefresh == true)
                {
                    // When ifTaskViewNeedRefresh is set, the refresh goes through
                    // TaskOpenCompleteController with this fixed string argument instead of
                    // reactivating the stale panel.
                    Globe.gameCore.SendMessage("TaskOpenCompleteController", "f899139df5e1059396431415e770c6dd");

                }
                else
                {
                    Globe.TaskPanel.SetActive(true);
                }
                // The other side panels are hidden even on the refresh path, before the refreshed
                // panel arrives.
                if (Globe.PetBagPanel != null)
                {
                    Globe.PetBagPanel.SetActive(false);
                }
                if (Globe.BagPanel != null)
                {
                    Globe.BagPanel.SetActive(false);
                }
                if (Globe.AcitvePanel != null)
                {
                    Globe.AcitvePanel.SetActive(false);
                }
				if (Globe.SmeltingPanel != null && Globe.SmeltingPanel.activeSelf == true)
				{
					Globe.SmeltingPanel.SetActive(false);
				}
            }
        }
    }
    /// <summary>
    /// 任务开启成功
    /// </summary>
    private IEnumerator TaskOpenSucceed()
    {
        // Also hides the box panel, which the reopen path in TaskOpen leaves alone.
        if (Globe.TaskPanel == null)
        {
            yield return Globe.TaskPanel = Instantiate(Resources.Load("Prefab/TaskPanel")) as GameObject;
        }
        else
        {
            Globe.TaskPanel.SetActive(true);
        }
        Globe.LoadingPanel.SetActive(false);
        if (Globe.PetBagPanel != null)
        {
            Globe.PetBagPanel.SetActive(false);
        }
        if (Globe.BagPanel != null)
        {
            Globe.BagPanel.SetActive(false);
        }
        if (Globe.AcitvePanel != null)
        {
            Globe.AcitvePanel.SetActive(false);
        }
        if (Globe.SmeltingPanel != null && Globe.SmeltingPanel.activeSelf == true)
		{
			Globe.SmeltingPanel.SetActive(false);
		}
        if (Globe.BoxPanel != null)
        {
            Globe.BoxPanel.SetActive(false);
        }
    }
    #endregion

    #region 活动
    /// <summary>
    /// 活动开启
    /// </summary>
    private void AcitveOpen(GameObject sender)
    {
        if (Globe.GuidePanel != null && Globe.GuidePanel.activeSelf == true)
        {
            Globe.guide_View.CloseGuidePanel();
        }
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // Sets the shared mode to activity before the shared controller request.
        MainPlayer.mainPlayer.taskOrAcitve = _BaseData.TaskOrAcitve.acitve;
        if (Globe.AcitvePanel == null)
        {
            Globe.LoadingPanel.SetActive(true);
            // Uses the same controller as TaskOpen. The mode flag set above selects the activity
            // panel.
            Globe.gameCore.SendMessage("TaskOpenController");
        }
        else
        {
            if (Globe.AcitvePanel.activeSelf == false)
            {
                if (MainPlayer.mainPlayer.ifTaskViewNeedRefresh == true)
                {
                    Globe.gameCore.SendMessage("TaskOpenCompleteController", "f899139df5e1059396431415e770c6dd");

                }
                else
                {
                    Globe.AcitvePanel.SetActive(true);
                }
                if (Globe.PetBagPanel != null)
                {
                    Globe.PetBagPanel.SetActive(false);
                }
                if (Globe.BagPanel != null)
                {
                    Globe.BagPanel.SetActive(false);
                }
                if (Globe.TaskPanel != null)
                {
                    Globe.TaskPanel.SetActive(false);
                }
				if (Globe.SmeltingPanel != null && Globe.SmeltingPanel.activeSelf == true)
				{
					Globe.SmeltingPanel.SetActive(false);
				}
            }
        }
    }
    /// <summary>
    /// 活动开启成功
    /// </summary>
    private IEnumerator AcitveOpenSucceed()
    {
        if (Globe.AcitvePanel == null)
        {
            yield return Globe.AcitvePanel = Instantiate(Resources.Load("Prefab/AcitvePanel")) as GameObject;
        }
        else
        {
            Globe.AcitvePanel.SetActive(true);
        }
        // Hides the loading panel only if it is showing, since the refresh path may not have shown
        // it.
        if (Globe.LoadingPanel.activeSelf == true)
        {
            Globe.LoadingPanel.SetActive(false);
        }
        if (Globe.PetBagPanel != null)
        {
            Globe.PetBagPanel.SetActive(false);
        }
        if (Globe.BagPanel != null)
        {
            Globe.BagPanel.SetActive(false);
        }
        if (Globe.TaskPanel != null)
        {
            Globe.TaskPanel.SetActive(false);
        }
		if (Globe.SmeltingPanel != null && Globe.SmeltingPanel.activeSelf == true)
		{
			Globe.SmeltingPanel.SetActive(false);
		}
    }
    #endregion
    #region 竞技场
    /// <summary>
    /// 竞技场开启
    /// </summary>
    public void ArenaTriggerButtonClick(GameObject sender)
    {
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // Marks the request as an arena open rather than a refresh, and sets the battle type used
        // by the later fight.
        MainPlayer.mainPlayer.arenaOpenState = _BaseData.ArenaIsOpenOrRefresh.Open;
        MainPlayer.mainPlayer.currentBattleType = _BaseData.battleType.Arena;
        Globe.LoadingPanel.SetActive(true);
        Globe.gameCore.SendMessage("ArenaOpenController");
    }
    /// <summary>
    /// 竞技场开启成功
    /// </summary>
    private IEnumerator ArenaOpenSucceed()
    {
        if (Globe.ArenaPanel == null)
        {
            yield return Globe.ArenaPanel = Instantiate(Resources.Load("Prefab/ArenaPanel")) as GameObject;
        }
        else
        {
            Globe.ArenaPanel.SetActive(true);
        }
        Globe.LoadingPanel.SetActive(false);
    }
    #endregion

    #region 神秘商人
    /// <summary>
    /// 神秘商人打开
    /// </summary>
    private void SparShopTriggerButtonClick(GameObject sender)
    {
        // The shop type tells the shared ShopOpenController to load merchant stock rather than the
        // normal shop.
        MainPlayer.mainPlayer.shop_Type = _BaseData.ShopType.SparShop;

        if (Globe.SparShopPanel == null)
        {
            Globe.SetLoadingPanelAtive();
            Globe.gameCore.SendMessage("ShopOpenController");
        }
        else
        {
            // An existing merchant panel is reused until IfShopNeedUpdate reports the stored
            // refresh time as due. After that, the stock is fetched again.
            if (PublicStaticFunction.IfShopNeedUpdate(MainPlayer.mainPlayer.sparShopLastRefreshTime))
            {
                Globe.SetLoadingPanelAtive();
                Globe.gameCore.SendMessage("ShopOpenController");
            }
            else
            {
                Globe.SparShopPanel.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 神秘商人开启成功
    /// </summary>
    private void SparShopOpenSucceed()
    {
        if (Globe.SparShopPanel == null)
        {
            // The merchant uses the same ShopPanel prefab as the normal shop but keeps its own
            // instance in Globe.SparShopPanel.
            Globe.SparShopPanel = Instantiate(Resources.Load("Prefab/ShopPanel")) as GameObject;
        }
        else
        {
            Globe.SparShopPanel.SetActive(true);
        }
        Globe.LoadingPanel.SetActive(false);
    }
    #endregion

    #region 商店
    /// <summary>
    /// 商店开启
    /// </summary>
    public void ShopTriggerButtonClick(GameObject sender)
    {
        // Sets normal-shop mode for the shared controller before any request.
        MainPlayer.mainPlayer.shop_Type = _BaseData.ShopType.NormalShop;
        if (Globe.GuidePanel != null && Globe.GuidePanel.activeSelf == true)
        {
            Globe.guide_View.CloseGuidePanel();
        }
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }

        // 5份商店刷新
        if (MainPlayer.mainPlayer.lastRefreshTime.Year == 1 || System.DateTime.Now.Date > MainPlayer.mainPlayer.lastRefreshTime.Date)
        {
            Globe.gameCore.SendMessage("ShopOpenController");
            Globe.LoadingPanel.SetActive(true);
        }

        else if (MainPlayer.mainPlayer.lastRefreshTime.Hour >= 6 && MainPlayer.mainPlayer.lastRefreshTime.Hour < 12)
        {
            if (System.DateTime.Now.Hour >= 12)
            {
                Globe.gameCore.SendMessage("ShopOpenController");
                Globe.LoadingPanel.SetActive(true);
            }
            else
            {
                Globe.ShopPanel.SetActive(true);
            }
        }

        else if (MainPlayer.mainPlayer.lastRefreshTime.Hour >= 12 && MainPlayer.mainPlayer.lastRefreshTime.Hour < 18)
        {
            if (System.DateTime.Now.Hour >= 18)
            {
                Globe.gameCore.SendMessage("ShopOpenController");
                Globe.LoadingPanel.SetActive(true);
            }
            else
            {
                Globe.ShopPanel.SetActive(true);
            }
        }

        else if (MainPlayer.mainPlayer.lastRefreshTime.Hour >= 18 && MainPlayer.mainPlayer.lastRefreshTime.Hour < 24)
        {
            if (System.DateTime.Now.Date > MainPlayer.mainPlayer.lastRefreshTime.Date)
            {
                Globe.gameCore.SendMessage("ShopOpenController");
                Globe.LoadingPanel.SetActive(true);
            }
            else
            {
                Globe.ShopPanel.SetActive(true);
            }
        }

        else if (MainPlayer.mainPlayer.lastRefreshTime.Hour < 6)
        {
            if (System.DateTime.Now.Hour >= 6)
            {
                Globe.gameCore.SendMessage("ShopOpenController");
                Globe.LoadingPanel.SetActive(true);
            }
            else
            {
                Globe.ShopPanel.SetActive(true);
            }
        }
        else
        {
            Globe.ShopPanel.SetActive(true);
        }
    }
    /// <summary>
    /// 商店开启成功后展示商店
    /// </summary>
    private void ShopOpenSucceed()
    {
        // Creates the normal shop panel once, without waiting a frame, then hides the loading
        // panel.
        if (Globe.ShopPanel == null)
        {
            Globe.ShopPanel = Instantiate(Resources.Load("Prefab/ShopPanel")) as GameObject;
        }
        else
        {
            Globe.ShopPanel.SetActive(true);
        }
        Globe.LoadingPanel.SetActive(false);
    }
    #endregion

    #region 背包
    /// <summary>
    /// 背包开启
    /// </summary>
    private void BagTriggerButtonClick(GameObject sender)
    {
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // Opening the bag clears its red marker and saves the cleared state through
        // FunctionStateChangeModel.
        if (MainPlayer.mainPlayer.functionState.bagState == 1)
        {
            bagState.SetActive(false);
            MainPlayer.mainPlayer.functionState.bagState = 0;

            Globe.gameCore.SendMessage("FunctionStateChangeModel");
        }

        // The first open asks the server. Later opens show the kept bag and hide the pet, task,
        // activity, smelting and mine panels.
        if (Globe.BagPanel == null)
        {
            Globe.LoadingPanel.SetActive(true);
            Globe.gameCore.SendMessage("BagOpenController");
        }
        else
        {
            if (Globe.BagPanel == null)
            {
                Globe.BagPanel = Instantiate(Resources.Load("Prefab/BagPanel")) as GameObject;
            }
            else
            {
                Globe.BagPanel.SetActive(true);
            }
            if (Globe.PetBagPanel != null)
            {
                Globe.PetBagPanel.SetActive(false);
            }
            if (Globe.TaskPanel != null)
            {
                Globe.TaskPanel.SetActive(false);
            }
            if (Globe.AcitvePanel != null)
            {
                Globe.AcitvePanel.SetActive(false);
            }
			if (Globe.SmeltingPanel != null && Globe.SmeltingPanel.activeSelf == true)
			{
				Globe.SmeltingPanel.SetActive(false);
			}
            if (Globe.DiggingsPanel!=null)
            {
                Globe.DiggingsPanel.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 背包开启成功
    /// </summary>
    private IEnumerator BagOpenSucceed()
    {
        // Hides the loading panel before creating the bag, then hides the same set of panels as
        // the reopen path.
        Globe.LoadingPanel.SetActive(false);
        if (Globe.BagPanel == null)
        {
            yield return Globe.BagPanel = Instantiate(Resources.Load("Prefab/BagPanel")) as GameObject;
        }
        else
        {
            Globe.BagPanel.SetActive(true);
        }
        if (Globe.PetBagPanel != null)
        {
            Globe.PetBagPanel.SetActive(false);
        }
        if (Globe.TaskPanel != null)
        {
            Globe.TaskPanel.SetActive(false);
        }
        if (Globe.AcitvePanel != null)
        {
            Globe.AcitvePanel.SetActive(false);
        }
        if (Globe.SmeltingPanel != null && Globe.SmeltingPanel.activeSelf == true)
		{
			Globe.SmeltingPanel.SetActive(false);
		}
        if (Globe.DiggingsPanel != null)
        {
            Globe.DiggingsPanel.SetActive(false);
        }
    }
    #endregion

    #region 熔炼
    /// <summary>
    /// 熔炼
    /// </summary>
    /// <param name="go"></param>
	private void SsmeltingTriggerButtonClick(GameObject go)
	{
        // Smelting opens at level 35.
        if (MainPlayer.mainPlayer.charLevle < 35)
        {
            List<string> argList = new List<string>();
            argList.Add("等级不足，熔炼35级开放");
            argList.Add("0");
            OpereteTips(argList);
            return;
        }
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // Smelting never asks the server. The panel is created or reactivated locally and always
        // gets SmeltingOpenSucceed so it reloads its content.
        if (Globe.SmeltingPanel == null)
        {
            Globe.SmeltingPanel = Instantiate(Resources.Load("Prefab/SmeltingPanel")) as GameObject;
            Globe.SmeltingPanel.SendMessage("SmeltingOpenSucceed");
            if (Globe.PetBagPanel != null)
            {
                Globe.PetBagPanel.SetActive(false);
            }
            if (Globe.TaskPanel != null)
            {
                Globe.TaskPanel.SetActive(false);
            }
            if (Globe.AcitvePanel != null)
            {
                Globe.AcitvePanel.SetActive(false);
            }
            if (Globe.BagPanel != null && Globe.BagPanel.activeSelf == true)
            {
                Globe.BagPanel.SetActive(false);
            }
        }
        else
        {
            Globe.SmeltingPanel.SetActive(true);
            Globe.SmeltingPanel.SendMessage("SmeltingOpenSucceed");
            if (Globe.PetBagPanel != null)
            {
                Globe.PetBagPanel.SetActive(false);
            }
            if (Globe.TaskPanel != null)
            {
                Globe.TaskPanel.SetActive(false);
            }
            if (Globe.AcitvePanel != null)
            {
                Globe.AcitvePanel.SetActive(false);
            }
            if (Globe.BagPanel != null && Globe.BagPanel.activeSelf == true)
            {
                Globe.BagPanel.SetActive(false);
            }
        }
    }
	#endregion

    #region 宠物
    /// <summary>
    /// 宠物信息开启
    /// </summary>
    private void PetInfoTriggerButtonClick(GameObject sender)
    {
        if (Globe.GuidePanel != null && Globe.GuidePanel.activeSelf == true)
        {
            Globe.guide_View.CloseGuidePanel();
        }
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // The first open asks the server. Later opens show the kept pet panel and hide the bag,
        // task, activity and smelting panels.
        if (Globe.PetBagPanel == null)
        {
            Globe.LoadingPanel.SetActive(true);
            Globe.gameCore.SendMessage("PetBagOpenController");
        }
        else
        {
            if (Globe.PetBagPanel == null)
            {
                Globe.PetBagPanel = Instantiate(Resources.Load("Prefab/PetBagPanel")) as GameObject;
            }
            else
            {
                Globe.PetBagPanel.SetActive(true);
            }
            if (Globe.BagPanel != null)
            {
                Globe.BagPanel.SetActive(false);
            }
            if (Globe.TaskPanel != null)
            {
                Globe.TaskPanel.SetActive(false);
            }
            if (Globe.AcitvePanel != null)
            {
                Globe.AcitvePanel.SetActive(false);
            }
			if (Globe.SmeltingPanel != null && Globe.SmeltingPanel.activeSelf == true)
			{
				Globe.SmeltingPanel.SetActive(false);
			}
        }
    }
    /// <summary>
    /// 宠物开启成功
    /// </summary>
    private IEnumerator PetBagOpenSucceed()
    {
        // Hides the loading panel before creating the pet panel, then hides the same panels as the
        // reopen path.
        Globe.LoadingPanel.SetActive(false);
        if (Globe.PetBagPanel == null)
        {
            yield return Globe.PetBagPanel = Instantiate(Resources.Load("Prefab/PetBagPanel")) as GameObject;
        }
        else
        {
            Globe.PetBagPanel.SetActive(true);
        }
        if (Globe.BagPanel != null)
        {
            Globe.BagPanel.SetActive(false);
        }
        if (Globe.TaskPanel != null)
        {
            Globe.TaskPanel.SetActive(false);
        }
        if (Globe.AcitvePanel != null)
        {
            Globe.AcitvePanel.SetActive(false);
        }
        if (Globe.SmeltingPanel != null && Globe.SmeltingPanel.activeSelf == true)
		{
			Globe.SmeltingPanel.SetActive(false);
		}
    }
    #endregion

    #region 历练
    /// <summary>
    /// 历练
    /// </summary>
    public void AdventureTriggerButtonClick(GameObject sender)
    {
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // Sets the adventure battle type before any request. Reopening an existing panel skips the
        // server.
        MainPlayer.mainPlayer.currentBattleType = _BaseData.battleType.Adventure;
        if (Globe.AdventurePanel == null)
        {
            Globe.LoadingPanel.SetActive(true);
            Globe.gameCore.SendMessage("AdventureOpenController");
        }
        else
        {
            Globe.AdventurePanel.SetActive(true);
        }
    }
    /// <summary>
    /// 历练开启成功
    /// </summary>
    private IEnumerator AdventureOpenSucceed()
    {
        Globe.LoadingPanel.SetActive(false);
        if (Globe.AdventurePanel == null)
        {
            yield return Globe.AdventurePanel = Instantiate(Resources.Load("Prefab/AdventurePanel")) as GameObject;
        }
        else
        {
            Globe.AdventurePanel.SetActive(true);
        }
    }
    /// <summary>
    /// 历练节点开启
    /// </summary>
    private IEnumerator AdventureNodeOpen()
    {
        // Opens the adventure node detail panel with the create-once pattern. No loading panel is
        // involved.
        if (Globe.AdventureDesPanel == null)
        {
            yield return Globe.AdventureDesPanel = Instantiate(Resources.Load("Prefab/AdventureDesPanel")) as GameObject;
        }
        else
        {
            Globe.AdventureDesPanel.SetActive(true);
        }
    }
    #endregion

    #region 悬赏
    /// <summary>
    /// 悬赏开启
    /// </summary>
    public void RewardTriggerButtonClick(GameObject sender)
    {
        // Rewards open at level 20.
        if (MainPlayer.mainPlayer.charLevle < 20)
        {
            List<string> argList = new List<string>();
            argList.Add("等级不足，悬赏20级开放");
            argList.Add("0");
            OpereteTips(argList);
            return;
        }
        if (!uiPlay.GetComponent<UIToggle>().value)
        {
            uiPlay.Play(false);
            uiPlay.GetComponent<UIToggle>().value = true;
        }
        // The reward battle type is set before the panel opens, even when an existing panel is
        // only reactivated.
        MainPlayer.mainPlayer.currentBattleType = _BaseData.battleType.Reward;
        if (Globe.RewardPanel == null)
        {
            Globe.LoadingPanel.SetActive(true);
            Globe.gameCore.SendMessage("RewardOpenController");
        }
        else
        {
            if (Globe.RewardPanel == null)
            {
                Globe.RewardPanel = Instantiate(Resources.Load("Prefab/RewardPanel")) as GameObject;
            }
            else
            {
                Globe.RewardPanel.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 悬赏开启成功
    /// </summary>
    private IEnumerator RewardOpenSucceed()
    {
        // Hides the loading panel, then creates or reactivates the reward panel.
        Globe.LoadingPanel.SetActive(false);
        if (Globe.RewardPanel == null)
        {
            yield return Globe.RewardPanel = Instantiate(Resources.Load("Prefab/RewardPanel")) as GameObject;
        }
        else
        {
            Globe.RewardPanel.SetActive(true);
        }
    }
    #endregion

    #region 操作提示
    /// <summary>
    /// 确定提示按钮
    /// </summary>
    /// <param name="sender"></param>
    private void TipsOKButtonClick(GameObject sender)
    {
        // A confirm for a pending action shows the loading panel before dispatching. Normal and
        // disconnected states skip it, since they send no request.
        if (MainPlayer.mainPlayer.httpConnectType != _BaseData.HttpConnectType.Normal && MainPlayer.mainPlayer.httpConnectType != _BaseData.HttpConnectType.disConnection)
        {
            Globe.LoadingPanel.SetActive(true);
        }
        // Each branch resets the state to Normal before sending its controller message, so a
        // second click does not repeat the action.
        if (MainPlayer.mainPlayer.httpConnectType == _BaseData.HttpConnectType.refreshShop) // 点击提示 刷新商店按钮
        {
            MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.Normal;
            Globe.gameCore.SendMessage("ShopRefreshController");
        }
        else if (MainPlayer.mainPlayer.httpConnectType == _BaseData.HttpConnectType.refreshArenaColdTime) // 点击提示 重置竞技场冷却按钮
        {
            MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.Normal;
            // Resetting arena cool-down goes through ArenaOpenController, so the arena data is
            // reloaded.
            Globe.gameCore.SendMessage("ArenaOpenController");
        }
        else if (MainPlayer.mainPlayer.httpConnectType == _BaseData.HttpConnectType.refreshRewardColdTime) // 点击提示 刷新悬赏冷却时间
        {
            MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.Normal;
            Globe.gameCore.SendMessage("RefreshRewardColdTimeController");
        }
        else if (MainPlayer.mainPlayer.httpConnectType == _BaseData.HttpConnectType.dissolveUnion) // 点击提示 解散公会按钮
        {
            MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.Normal;
            Globe.gameCore.SendMessage("DissolveUnionController");
        }
        else if (MainPlayer.mainPlayer.httpConnectType == _BaseData.HttpConnectType.changeUnionLimit) // 点击提示 切换公会限制
        {
            MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.Normal;
            Globe.gameCore.SendMessage("UnionChangeLimitController");
        }
        else if (MainPlayer.mainPlayer.httpConnectType == _BaseData.HttpConnectType.betConfirm) // 点击提示 下注按钮
        {
            MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.Normal;
            Globe.gameCore.SendMessage("BetController");
        }
        else if (MainPlayer.mainPlayer.httpConnectType == _BaseData.HttpConnectType.disConnection)
        {
            // Confirm after a disconnect resets the player data and reloads the first scene.
            MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.Normal;
            //断线游戏重置
            MainPlayer.mainPlayer.Init();
            Application.LoadLevel(0);
        }
        else if (MainPlayer.mainPlayer.httpConnectType == _BaseData.HttpConnectType.quitApp)
        {
            // Confirming quit ends the analytics session, calls the plugin's "destroy" if the
            // channel supports it, then quits.
            anysdk.AnySDKAnalytics.getInstance().stopSession();
            if (anysdk.AnySDKUser.getInstance().isFunctionSupported("destroy"))
            {
                anysdk.AnySDKUser.getInstance().callFuncWithParam("destroy", null);
            }
            Application.Quit();
        }
    }
    /// <summary>
    /// 取消提示按钮
    /// </summary>
    /// <param name="sender"></param>
    private void TipsCancelButtonClick(GameObject sender)
    {
        // In the disconnected state, cancel quits the app with the same plugin cleanup as
        // confirming quit. In every other state, cancel only returns to Normal.
        if (MainPlayer.mainPlayer.httpConnectType == _BaseData.HttpConnectType.disConnection)
        {
            anysdk.AnySDKAnalytics.getInstance().stopSession();
            if (anysdk.AnySDKUser.getInstance().isFunctionSupported("destroy"))
            {
                anysdk.AnySDKUser.getInstance().callFuncWithParam("destroy", null);
            }
            Application.Quit();
        }
        else if (MainPlayer.mainPlayer.httpConnectType == _BaseData.HttpConnectType.quitApp)
        {
            MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.Normal;
        }
        else
        {
            MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.Normal;
        }
    }

    private void ErrorOperete(string txt)
    {
        // Puts the text on the shared tips panel, shows it, and hides the loading panel.
        Globe.tipsPanel.transform.Find("Label").GetComponent<UILabel>().text = txt;
        Globe.tipsPanel.SetActive(true);
        Globe.LoadingPanel.SetActive(false);
    }

    private void OpereteTips(List<string> _list)
    {
        // Each call creates a new tip panel under the UI camera with an identity transform. The
        // caller's list (message text, then "0" for every caller in this class) goes to
        // OpereteTipsView.OpereteStart.
        Globe.SetLoadingPanelInAtive();
        GameObject opereteTipsGo = Instantiate(Resources.Load("Prefab/OpereteTipsPanel")) as GameObject;
        opereteTipsGo.transform.parent = Globe.UICamera.transform;
        opereteTipsGo.transform.localPosition = new Vector3(0, 0, 0);
        opereteTipsGo.transform.localScale = new Vector3(1, 1, 1);
        opereteTipsGo.transform.localEulerAngles = new Vector3(0, 0, 0);
        opereteTipsGo.GetComponent<OpereteTipsView>().OpereteStart(_list);
    }
    #endregion

    #region 消息通知各资源变更处理
    /// <summary>
    /// 货币数更新
    /// </summary>
    /// <param name="_moneyType"></param>
    private void MoneyIsChange(_BaseData.moneyType _moneyType)
    {
        // Updates only the label for the currency that changed. Values are read from MainPlayer,
        // not passed in.
        switch (_moneyType)
        {
            case _BaseData.moneyType.Coupon:
                // Coupon and gold counts above 999,999,999 are shown as 999999999, so
                // 1,200,000,000 shows the cap.
                if (MainPlayer.mainPlayer.charCouponCount > 999999999)
                {
                    couponCountLabel.text = "[ffffff]" + 999999999 + "[-]";
                }
                else
                {
                    couponCountLabel.text = "[ffffff]" + MainPlayer.mainPlayer.charCouponCount.ToString() + "[-]";
                }
                break;
            case _BaseData.moneyType.GoldCoin:
                if (MainPlayer.mainPlayer.charGoldCoinCount > 999999999)
                {
                    goldCoinCountLabel.text = "[ffffff]" + 999999999 + "[-]";
                }
                else
                {
                    goldCoinCountLabel.text = "[ffffff]" + MainPlayer.mainPlayer.charGoldCoinCount.ToString() + "[-]";
                }
                break;
            case _BaseData.moneyType.Power:
                // Negative power is shown as 0/600. Other values are shown as they are, even above
                // 600.
                if (MainPlayer.mainPlayer.charPowerCount < 0)
                {
                    powerCountLabel.text = "[ffffff]0/600[-]";
                }
                else
                {
                    powerCountLabel.text = "[ffffff]" + MainPlayer.mainPlayer.charPowerCount + "/600[-]";
                }
                break;
            default:
                break;
        }
    }
    #endregion

    #region 战斗场景开启
    /// <summary>
    /// 竞技场玩法玩家阵容选择开启
    /// </summary>
    private IEnumerator EmBattleOpen()
    {
        // Hides the loading panel, then opens the line-up panel with the create-once pattern.
        Globe.LoadingPanel.SetActive(false);
        if (Globe.EmBattlePanel == null)
        {
            yield return Globe.EmBattlePanel = Instantiate(Resources.Load("Prefab/EmBattlePanel")) as GameObject;
        }
        else
        {
            Globe.EmBattlePanel.SetActive(true);
        }
    }
    /// <summary>
    /// 战斗开启处理
    /// </summary>
    private IEnumerator BattlePanelOpen()
    {
        // Opens the fight panel with the create-once pattern.
        if (Globe.FightPanel == null)
        {
            yield return Globe.FightPanel = Instantiate(Resources.Load("Prefab/FightPanel")) as GameObject;
        }
        else
        {
            Globe.FightPanel.SetActive(true);
        }
    }
    /// <summary>
    /// 结算开启处理
    /// </summary>
    private IEnumerator AccountPanelOpen()
    {
        // Opens the settlement panel with the create-once pattern.
        if (Globe.AccountPanel == null)
        {
            yield return Globe.AccountPanel = Instantiate(Resources.Load("Prefab/AccountPanel")) as GameObject;
        }
        else
        {
            Globe.AccountPanel.SetActive(true);
        }
    }
    #endregion

    #region 心跳

    /// <summary>
    /// 心跳
    /// </summary>
    private void Heartbeat()
    {
        // Skips the whole beat while the game core is missing.
        if (Globe.gameCore != null)
        {
            Globe.gameCore.SendMessage("HeartbeatController");
            // While a boxing match is running, each 10-second beat also polls its state.
            if (MainPlayer.mainPlayer.boxingMatchStart)
            {
                Globe.gameCore.SendMessage("BoxingMatchController");
            }
        }
    }

    /// <summary>
    /// 心跳成功
    /// </summary>
    private void HeartBeatSucceed()
    {
        // 新邮件
        if (MainPlayer.mainPlayer.isHaveNewEmail == 1)
        {
            // Only the value 1 shows the new-mail marker. Any other value hides it.
            isHaveNewEmail.SetActive(true);
        }
        else
        {
            isHaveNewEmail.SetActive(false);
        }

        // 挖矿消息提醒
        if (MainPlayer.mainPlayer.isHaveNewDiggingPlunder == 1)
        {
            // Only the value 1 shows the plunder alert. Its TweenColor is reset to loop alpha from
            // 1 to 0 over one second each time, so it keeps blinking.
            MessageMarkButton.gameObject.SetActive(true);
            MessageMarkButton.GetComponent<TweenColor>().from = new Color(1, 1, 1, 1);
            MessageMarkButton.GetComponent<TweenColor>().to = new Color(1, 1, 1, 0);
            MessageMarkButton.GetComponent<TweenColor>().style = UITweener.Style.Loop;
            MessageMarkButton.GetComponent<TweenColor>().duration = 1;
            MessageMarkButton.GetComponent<TweenColor>().enabled = true;
            MessageMarkButton.GetComponent<TweenColor>().PlayForward();
        }
        else
        {
            MessageMarkButton.gameObject.SetActive(false);
        }

        // 滚动条
        if (scrollGameObject.activeSelf == false)
        {
            // The heartbeat also drives the broadcast queue. A new message starts only when none
            // is scrolling.
            Scroll_Label();
        }
    }
    #endregion

    #region 滚动条
    /// <summary>
    /// The realtime stamp of the last time Update moved queued broadcasts into the scroll list.
    /// </summary>
    private float lastScrolleLabelTime = 0; // 上一次滚动Label出现的时间

    /// <summary>
    /// 滚动条
    /// </summary>
    private void Scroll_Label()
    {
        // No broadcasts scroll during the guide. Queued messages stay in scrollStrList until it
        // ends.
        if (MainPlayer.mainPlayer.guideStepCount != 0)
        {
            return;
        }

        if (MainPlayer.mainPlayer.scrollStrList.Count > 0)
        {
            // Shorter messages scroll more slowly per character. Under 10 characters the duration
            // is 1 s per character, otherwise 0.5 s. So 8 characters take 8 s and 20 characters
            // take 10 s.
            if (MainPlayer.mainPlayer.scrollStrList[0].Length < 10)
            {
                scrollTween.duration = MainPlayer.mainPlayer.scrollStrList[0].Length * 1f;
            }
            else
            {
                scrollTween.duration = MainPlayer.mainPlayer.scrollStrList[0].Length * 0.5f;
            }
            scrollLabel.text = MainPlayer.mainPlayer.scrollStrList[0];
            // The end point is the start x minus the label's width minus 700, so the whole text
            // passes and clears a 700-unit margin.
            scrollTween.to = new Vector3(scrollTween.from.x - scrollLabel.width-700f, 0, 0);
            scrollTween.PlayForward();
            scrollGameObject.SetActive(true);
            // The first-pay effect's render queue is reset whenever the broadcast starts.
            if (firstPayMagicObj != null)
            {
                StartCoroutine("ChangeMagicQueue");
            }
        }
    }

	private void Update()
	{
        // Runs once per 60 s of realtime. Because the timer starts at 0 and realtimeSinceStartup
        // counts from app start, the first batch can come in the first Update.
        if ((Time.realtimeSinceStartup - lastScrolleLabelTime) >= 60)
        {
            // The keys are copied first because entries are decremented and removed inside the
            // loop. Each key adds one copy of its message per minute until its count reaches 0.
            // For example, a count of 2 queues the message twice, one minute apart, and then drops
            // the key.
            List<string> str = new List<string>(MainPlayer.mainPlayer.needScrollStrDict.Keys);
            for (int I = 0; I < str.Count; I++)
            {
                MainPlayer.mainPlayer.scrollStrList.Add(str[I]);
                MainPlayer.mainPlayer.needScrollStrDict[str[I]]--;
                if (MainPlayer.mainPlayer.needScrollStrDict[str[I]] == 0)
                {
                    MainPlayer.mainPlayer.needScrollStrDict.Remove(str[I]);
                }
            }
            lastScrolleLabelTime = Time.realtimeSinceStartup;
        }
	}

    /// <summary>
    /// 滚动条动画结束
    /// </summary>
    public void Scroll_Label_Over()
    {
        // Finishes the head message. The tween rewinds, the message is removed, and the next one
        // starts or the strip hides. It needs the list to be non-empty, because RemoveAt(0) on an
        // empty list throws.
        scrollTween.ResetToBeginning();
        MainPlayer.mainPlayer.scrollStrList.RemoveAt(0);
        if (MainPlayer.mainPlayer.scrollStrList.Count != 0)
        {
            Scroll_Label();
        }
        else
        {
            scrollGameObject.SetActive(false);
            if (firstPayMagicObj != null)
            {
                StartCoroutine("ChangeMagicQueue");
            }
        }
    }
    #endregion

    #region 功能开启
    /// <summary>
    /// 功能开启
    /// </summary>
    private void FunctionStateChange()
    {
        // Each marker is shown only when its functionState flag is exactly 1. The pet marker is
        // set here but never cleared in this class.
        if (MainPlayer.mainPlayer.functionState.bagState == 1)
        {
            bagState.SetActive(true);
        }
        else
        {
            bagState.SetActive(false);
        }

        if (MainPlayer.mainPlayer.functionState.taskState == 1)
        {
            taskState.SetActive(true);
        }
        else
        {
            taskState.SetActive(false);
        }

        if (MainPlayer.mainPlayer.functionState.acticityState == 1)
        {
            acitveState.SetActive(true);
        }
        else
        {
            acitveState.SetActive(false);
        }
        if (MainPlayer.mainPlayer.functionState.petState == 1)
        {
            petState.SetActive(true);
        }
        else
        {
            petState.SetActive(false);
        }
    }
    #endregion

    #region 新手引导
    /// <summary>
    /// 新手引导
    /// </summary>
    private IEnumerator NewPlayerGuideFunction()
    {
        // Runs one guide step per call, chosen by guideStepCount. Each handled step highlights one
        // button through GuideView and advances the count by one. Any step not handled here hides
        // the guide panel.
        if (MainPlayer.mainPlayer.guideStepCount != 0)
        {
            // The guide panel is created once and reused. GuideFirstStep is attached to its sprite
            // only at creation, so re-running the coroutine adds no duplicate handlers.
            if (Globe.GuidePanel == null)
            {
                yield return Globe.GuidePanel = Instantiate(Resources.Load("Prefab/GuidePanel")) as GameObject;
                Globe.guide_View = Globe.GuidePanel.GetComponent<GuideView>();
                UIEventListener.Get(Globe.GuidePanel.transform.Find("Sprite").gameObject).onClick += GuideFirstStep;
            }

            if (MainPlayer.mainPlayer.guideStepCount == 1)
            {
                // Step 1 shows a step with no target button and leaves the count unchanged.
                // GuideFirstStep moves past it.
                Globe.guide_View.NewPlayerGuide(null, null, 1);
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 2)
            {
                // Step 2 advances the count before highlighting the box button, leaving it at 3,
                // like GuideFirstStep does.
                MainPlayer.mainPlayer.guideStepCount++;
                Globe.guide_View.NewPlayerGuide(boxTriggerButton.transform, boxTriggerButton.transform.parent, 2);
                Globe.gameCore.SendMessage("GuideController");
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 7)
            {
                Globe.guide_View.NewPlayerGuide(shopTriggerButton.transform, shopTriggerButton.transform.parent, 7);
                Globe.gameCore.SendMessage("GuideController");
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 11)
            {
                // Waits 0.3 s before highlighting the pet button. Several later steps close the
                // guide and wait 0.2 s before showing the next one.
                yield return new WaitForSeconds(0.3f);
                Globe.guide_View.NewPlayerGuide(petInfoTriggerButton.transform, petInfoTriggerButton.transform.parent, 11);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 16)
            {
                Globe.guide_View.CloseGuidePanel();
                yield return new WaitForSeconds(0.2f);
                Globe.guide_View.NewPlayerGuide(taskTriggerButton.transform, taskTriggerButton.transform.parent, 16);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 20)
            {
                Globe.guide_View.CloseGuidePanel();
                yield return new WaitForSeconds(0.2f);
                Globe.guide_View.NewPlayerGuide(petInfoTriggerButton.transform, petInfoTriggerButton.transform.parent, 20);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 25)
            {
                Globe.guide_View.NewPlayerGuide(adventureTriggerButton.transform, adventureTriggerButton.transform.parent, 25);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 36)
            {
                yield return new WaitForSeconds(0.2f);
                Globe.guide_View.NewPlayerGuide(petInfoTriggerButton.transform, petInfoTriggerButton.transform.parent, 36);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 44)
            {
                Globe.gameCore.SendMessage("GuideController");
                Globe.guide_View.NewPlayerGuide(arenaTriggerButton.transform, arenaTriggerButton.transform.parent, 44);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 49)
            {
                Globe.guide_View.CloseGuidePanel();
                yield return new WaitForSeconds(0.2f);
                Globe.guide_View.NewPlayerGuide(acitveTriggerButton.transform, acitveTriggerButton.transform.parent, 49);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 53)
            {
                Globe.guide_View.CloseGuidePanel();
                Globe.guide_View.NewPlayerGuide(adventureTriggerButton.transform, adventureTriggerButton.transform.parent, 53);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 60)
            {
                Globe.guide_View.CloseGuidePanel();
                yield return new WaitForSeconds(0.2f);
                Globe.guide_View.NewPlayerGuide(taskTriggerButton.transform, taskTriggerButton.transform.parent, 60);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 64)
            {
                Globe.guide_View.CloseGuidePanel();
                yield return new WaitForSeconds(0.2f);
                Globe.guide_View.NewPlayerGuide(petInfoTriggerButton.transform, petInfoTriggerButton.transform.parent, 64);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 76)
            {
                Globe.guide_View.CloseGuidePanel();
                yield return new WaitForSeconds(0.2f);
                Globe.guide_View.NewPlayerGuide(taskTriggerButton.transform, taskTriggerButton.transform.parent, 76);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 80)
            {
                Globe.guide_View.CloseGuidePanel();
                yield return new WaitForSeconds(0.2f);
                Globe.guide_View.NewPlayerGuide(petInfoTriggerButton.transform, petInfoTriggerButton.transform.parent, 80);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 95)
            {
                Globe.guide_View.CloseGuidePanel();
                yield return new WaitForSeconds(0.2f);
                Globe.guide_View.NewPlayerGuide(taskTriggerButton.transform, taskTriggerButton.transform.parent, 95);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 99)
            {
                Globe.guide_View.CloseGuidePanel();
                yield return new WaitForSeconds(0.2f);
                Globe.guide_View.NewPlayerGuide(petInfoTriggerButton.transform, petInfoTriggerButton.transform.parent, 99);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 105)
            {
                Globe.guide_View.CloseGuidePanel();
                Globe.guide_View.NewPlayerGuide(null, null, 105);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            else if (MainPlayer.mainPlayer.guideStepCount == 106)
            {
                // Step 106 ends the guide. The count becomes 0, the game core is told, the overlay
                // hides and the broadcast scroll view is enabled again.
                MainPlayer.mainPlayer.guideStepCount = 0;

                Globe.gameCore.SendMessage("GuideController"); // 新手引导

                Globe.GuidePanel.SetActive(false);
                scrollView.enabled = true;
            }
            else
            {
                Globe.GuidePanel.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 右侧功能开启
    /// 新手引导关闭
    /// </summary>
    private void GuideOpenRightFunction(GameObject sender)
    {
        // Opening the right-hand strip during the guide runs the next guide step.
        if (MainPlayer.mainPlayer.guideStepCount != 0)
        {
            StartCoroutine("NewPlayerGuideFunction");
        }
    }

    /// <summary>
    /// “副本”战斗通关后介绍剧情
    /// </summary>
    private IEnumerator ShowFightComplete()
    {
        // The story panel is activated first, then filled one frame later at end of frame, and the
        // fight panel is hidden after the text is set.
        Globe.UICamera.transform.Find("ShowStoryOverPanel").gameObject.SetActive(true);
        yield return new WaitForEndOfFrame();
        Globe.UICamera.transform.Find("ShowStoryOverPanel/Label").GetComponent<UILabel>().text = "为促进召唤系法术的发展，奥术学院定期举办宠物\n格斗大赛。\n彩票财阀和不明组织的推波助澜，巨额的奖金，一\n夜暴富名扬四方的神话，使得无数人为之疯狂。\n这一天，新一届“天下至尊酷宠争霸赛”的报名通\n告贴上了市政厅的公告栏...";
        Globe.FightPanel.SetActive(false);
    }
    #endregion

    private void OnDestroy()
    {
        // Removes the same three handlers Start added to the static events.
        PublicStaticFunction._updateCharGold -= MoneyIsChange;
        PublicStaticFunction._allTacticalChange -= AllTacticalChange;
        PublicStaticFunction._functionRefresh -= FunctionRefresh;
    }
}
