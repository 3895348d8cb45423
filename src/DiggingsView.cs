/*
 * Runs the mine screen: starting a timed mine, searching for and attacking another player's mine,
 * collecting the gold, buying extra plunder attempts and showing the defence log. All game state
 * lives on MainPlayer.mainPlayer, and all tuning values come from the _BaseData.BaseData
 * dictionaries. Button handlers set request fields on the player and send a named message to
 * Globe.gameCore. The private ...Succeed handlers then read the updated player data and redraw the
 * panels; apart from ScerchComplete, nothing in this class calls them, so they run when invoked by
 * name. While a mine is running, a once-a-minute repeating invoke adds gold and counts down the
 * remaining time, and heartBeatHaveStart records whether that invoke is active.
 */
using UnityEngine;
using _BaseData;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// A UI view component. Its public fields are scene references that must be assigned before Start,
/// because Start dereferences every button to attach listeners.
/// </summary>
public class DiggingsView : MonoBehaviour {
	
    /// <summary>
    /// Shown when no mine is running (myMineDiggingsId is 0). myMinePanel is shown when a mine is
    /// running or a plunder target is displayed.
    /// </summary>
    public GameObject mineOrPlunderPanel;                                               //掠夺按钮合集面板
    public GameObject myMinePanel;                                                      //我的金矿面板
    public UILabel mineOrPlunderPanelScerchCostLabel;
    public UIButton mineButton;
    public UIButton mineOrPlunderPanelScerchButton;

    public GameObject selectDiggingstypePanel;                                          //选择挖金矿类型面板
    public GameObject selectDiggingsSizePanel;                                          //选择金矿大小面板
    public UIButton goldMineButton;
    public UIButton otherMineButton;
    public UIButton bigMineButton;                                                          //大型金矿选项
    public UIButton mediumMineButton;                                                       //中型金矿选项
    public UIButton samllMineButton;                                                        //小型金矿选项

    /// <summary>
    /// Active only while diggingsCanGetGold is non-zero, so it marks that gold is waiting to be
    /// collected.
    /// </summary>
    public GameObject state;                                                                //状态换图节点
    /// <summary>
    /// Text has the form "used/limit", where limit is 20 plus the VIP bonus plus today's purchased
    /// attempts.
    /// </summary>
    public UILabel plunderCountLabel;                                                       //在掠夺金矿按钮上显示的当前已挖矿的次数
    public UILabel myMinePnaelScerchCostLabel;
    public UILabel myAllGoldLabel;                                                          //预计可获取金币数
    public UILabel myLoseLabel;                                                             //预计可损失金币数
    public UILabel baiseGoldLabel;                                                          //预计收益
    public UILabel surplusTimeLabel;                                                        //剩余时间
    public UIButton myDiggingsButton;                                                           //我的金矿按钮
    public UIButton myPlunderButton;                                                            //掠夺金矿按钮
    public UIButton scerchAgainButton;
    public UIButton defenderRecordLogButton;                                                    //战斗日志大按钮
    public UILabel diggingsSizeLabel;                                                           //我的金矿类型
    public UIButton attackButton;                                                               //查看掠夺到的角色
    public UIButton getGoldButton;                                                              //领取金币按钮
    public GameObject plunderGoldPanel;                                                         //掠夺到的信息完成面板
    public GameObject myMineInfoPanel;                                                      //我的战斗信息面板
    public UILabel plunderGoldCountLabel;                                                       //掠夺到的金币数
    public UILabel plunderSparCountLabel;                                                       //夺取的天工结晶数量
    public UILabel plunderDonateCountLabel;                                                     //掠夺到的军团贡献
    public GameObject plunderSparObj;                                                           //显示掠夺到的天工结晶节点，没有则隐藏
    public GameObject plunderDonateObj;                                                         //掠夺到的军团贡献物体,没有则隐藏
    public GameObject plunderFightPanel;                                                    //战斗信息详情
    public InitHeadImageView plunderHeadImage;                                              //头像信息详情
    public List<InitPetItemView> plunderPetItemList;                                        //战宠信息
    public UIButton plunderStartButton;                                                     //开始战斗按钮
    public UILabel plunderTacticalLabel;                                                    //战斗力清单

    public GameObject recordLogPanel;                                                           //战报面板
    public GameObject instanceObj;                                                              //生成日志实例
    public Transform content;                                                                   //生成日志实例的父物体
    public UIGrid grid;                                                                         //生成日志的列表组件
    /// <summary>
    /// Reassigned for every log entry that is built, so after a rebuild it refers only to the last
    /// entry's counterattack button.
    /// </summary>
    UIButton recordAttackBackButton;                                                            //反击按钮
    /// <summary>
    /// Every entry is destroyed and the list is cleared before the log is rebuilt, so entries never
    /// accumulate across openings.
    /// </summary>
    private List<GameObject> allRecordObjList = new List<GameObject>();                         //存储大量战报记录（战报限制50个）

    /// <summary>
    /// Prevents a second InvokeRepeating of UpdateSurplusTime. Two active repeats would add gold
    /// and subtract time twice per minute.
    /// </summary>
    bool heartBeatHaveStart = false;                                                            //每分钟减去一的心跳是否开启，进入金矿时启动

    /// <summary>
    /// Indexed 0 to 2 in loops, so the list must hold at least three sprites.
    /// </summary>
    public List<UISprite> noDefenderSprite = new List<UISprite>();                          //我方没有上阵战宠时逐个显示的提示
    /// <summary>
    /// Indexed 0 to 2 in parallel with plunderData.defenders, so the list must hold at least three
    /// sprites.
    /// </summary>
    public List<UISprite> haveDefenderSprite = new List<UISprite>();                        //我方上阵战宠时逐个显示的战宠
    public UIButton ruleButton;                                                             //规则按钮

    /// <summary>
    /// The search filter toggles. A click stores "all", "against" or "againstunion" under the
    /// PlayerPrefs key "search", and DiggingsOpenSucceed restores the matching toggle from that
    /// key.
    /// </summary>
    public UIToggle allScerch;
    public UIToggle againstUnionScerch;
    public UIToggle againstScerch;

    //施放按钮和等按钮的魔法物体
    private GameObject diggingButtonMagicObj = null;
    /// <summary>
    /// Both effect objects are created only once, when null and present in
    /// Globe.allSceneMagicObject, and are then kept for the life of this view.
    /// </summary>
    private GameObject searchButtonMagicObj = null;
    /// <summary>
    /// These hold the "t01" children of the two effects. ChangeMagicQueue adjusts the render queue
    /// of their first material.
    /// </summary>
    private GameObject t220015;
    private GameObject t220016;


    //几个跟领取金币界面相关的 bengin
    public GameObject getPanel;                                                                 //领取宝箱面板
    public UILabel getLabel1;
    public UILabel getLabel2;
    public UILabel getLabel3;
    public UILabel getLabel4;
    public UILabel getLabel5;
    public UIButton getButton;                                                                  //正常领取
    public UIButton superGetButton;                                                             //4倍双倍领取
    //几个跟领取金币界面相关的 end

    //几个跟增加次数相关的 beigin
    public UIButton addPlunderCountButton;                                                      //购买掠夺次数的总按钮
    public GameObject addPanelOne;                                                                  //增加次数面板
    public GameObject addPanelTwo;                                                                  //增加次数面板
    public UIButton addOneButton;                                                                     //单独增加一次
    public UIButton addAllButton;                                                                     //连续增加多次
    public UIButton addAllOkButton;                                                                   //连续增加多次确认
    public UILabel addPanelOneContentLabel;
    public UILabel addPanelTwoTitleLabel;
    public UILabel addPanelTwoNeedLabel;
    public UILabel addPanelTwoGetLabel;
    public UIButton closeAddPanelButton;
    //几个跟增加次数相关的 end
    //几个跟战斗日志下方统计数据相关的 begin
    public UILabel todayPlunderWinCountLabel;                                                           //今天掠夺到胜利的次数
    public UILabel todayPlunderFailCountLabel;                                                          //今天掠夺到失败的次数
    public UILabel todayPlunderGetGoldLabel;                                                            //今天掠夺到累计获得的金币
    public UILabel todayDefenderWinCountLabel;                                                          //今天防守胜利的次数
    public UILabel todayDefenderFailCountLabel;                                                         //今天防守失败的次数
    public UILabel todayDefenderLossGoldLabel;                                                          //今天防守损失金币数
    //几个跟战斗日志下方统计数据相关的 end
    void Awake()
    {
        // Parents the view to the UI camera and resets its local transform, so it sits at the
        // camera origin with unit scale and no rotation, whatever prefab transform it was spawned
        // with.
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);
        this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
	// Use this for initialization
	void Start () {
		// Listeners are added with +=, so Start must run only once per instance or each click
		// would fire its handler more than once.
		UIEventListener.Get(addPlunderCountButton.gameObject).onClick += AddCountOpen;
        UIEventListener.Get(addOneButton.gameObject).onClick += AddOneButtonClick;
        UIEventListener.Get(addAllButton.gameObject).onClick += AddAllButtonClick;
        UIEventListener.Get(addAllOkButton.gameObject).onClick += AddAllOkButtonClick;
        UIEventListener.Get(closeAddPanelButton.gameObject).onClick += CloseAddPanel;

        UIEventListener.Get(allScerch.gameObject).onClick += AllScerchClick;
        UIEventListener.Get(againstUnionScerch.gameObject).onClick += AgainstUnionScerchClick;
        UIEventListener.Get(againstScerch.gameObject).onClick += AgainstScerchClick;


        UIEventListener.Get(ruleButton.gameObject).onClick += OpenRulePanel;                    //规则按钮监听
		
        UIEventListener.Get(mineButton.gameObject).onClick += MineButtonClick;                          //采矿按钮监听
        UIEventListener.Get(goldMineButton.gameObject).onClick += GoldMineButtonClick;                  //金矿选项监听
        UIEventListener.Get(bigMineButton.gameObject).onClick += MineSizeButtonClick;                   //大型金矿选项选择监听
        UIEventListener.Get(mediumMineButton.gameObject).onClick += MineSizeButtonClick;                //中型金矿选项选择监听
        UIEventListener.Get(samllMineButton.gameObject).onClick += MineSizeButtonClick;                 //小型金矿选项选择监听

        UIEventListener.Get(mineOrPlunderPanelScerchButton.gameObject).onClick += PlunderScerchButtonClick;                  //掠夺面板查看按钮
        UIEventListener.Get(scerchAgainButton.gameObject).onClick += PlunderScerchAgainButtonClick;

        UIEventListener.Get(defenderRecordLogButton.gameObject).onClick += DefenderRecordLogButtonClick;    //战斗日志按钮

        UIEventListener.Get(myDiggingsButton.gameObject).onClick += MyDiggingsButtonClick;              //我的挖掘按钮

        UIEventListener.Get(myPlunderButton.gameObject).onClick += MyPlunderButtonClick;                //我的掠夺按钮


        UIEventListener.Get(attackButton.gameObject).onClick += GetCharBattleInfo;                      //点击打开战斗详情
        UIEventListener.Get(plunderStartButton.gameObject).onClick += AttackButtonClick;                //点击开始战斗按钮

        UIEventListener.Get(getGoldButton.gameObject).onClick += GetGoldButtonClick;                    //领取矿石按钮

        UIEventListener.Get(getButton.gameObject).onClick += NormalGet;
        UIEventListener.Get(superGetButton.gameObject).onClick += SuperGet;
		
		
		// Subscribes to a static event so external code can refresh the cost and count labels.
		// OnDestroy removes the handler, so the static delegate does not keep calling a destroyed
		// view.
		PublicStaticFunction._functionRefresh += FunctionRefresh;
	}
	/// <summary>
	/// Hides both purchase panels. The second panel is hidden first, so neither confirmation stays
	/// open.
	/// </summary>
	void CloseAddPanel(GameObject sender) {
        addPanelTwo.SetActive(false);
        addPanelOne.SetActive(false);
    }
    /// <summary>
    /// The daily purchase limit is 20. For example, with addPlunderCount at 17 the text shows 17/20
    /// and both buy buttons are enabled; at 20 or more both buttons are disabled and only the "used
    /// up" text is shown.
    /// </summary>
    void AddCountOpen(GameObject go) {
        // Records which purchase this is before any purchase request is sent.
        MainPlayer.mainPlayer.addType = AddGoldOrPowerType.diggings;
        if (20 - MainPlayer.mainPlayer.addPlunderCount > 0) {
            addPanelOneContentLabel.text = "消费[00ffff]20[-]钻石购买掠夺次数[00ffff]1[-]次，是否继续？(今日已购买[00ffff]" + MainPlayer.mainPlayer.addPlunderCount + "/20[-]次)";
            addOneButton.isEnabled = true;
            addAllButton.isEnabled = true;
        } else {
            addPanelOneContentLabel.text = "本日可购买次数已用完。";
            addOneButton.isEnabled = false;
            addAllButton.isEnabled = false;
        }
        // Always returns to the first panel, with the bulk confirmation hidden, whichever branch
        // ran.
        addPanelTwo.SetActive(false);
        addPanelOne.SetActive(true);
    }
    void AddOneButtonClick(GameObject sender) {
        // A single purchase sends the request immediately, with no confirmation step.
        MainPlayer.mainPlayer.requestAddCount = 1;
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("AddPlunderCountController");
    }
    void AddAllButtonClick(GameObject sender) {
        // Bulk purchase fills the confirmation panel with the remaining count and a cost of 20 per
        // attempt. For example, with addPlunderCount at 5 it shows 15 attempts for 300, and
        // requestAddCount becomes 15.
        addPanelTwoTitleLabel.text = "[000000]连续购买掠夺次数[e60012]" + (20 - MainPlayer.mainPlayer.addPlunderCount) + "[-]次[-]";
        addPanelTwoGetLabel.text = (20 - MainPlayer.mainPlayer.addPlunderCount).ToString();
        addPanelTwoNeedLabel.text = ((20 - MainPlayer.mainPlayer.addPlunderCount) * 20).ToString();
        MainPlayer.mainPlayer.requestAddCount = 20 - MainPlayer.mainPlayer.addPlunderCount;
        addPanelTwo.SetActive(true);
    }
    /// <summary>
    /// Sends the request with the requestAddCount that AddAllButtonClick set, so it depends on that
    /// panel having been opened first.
    /// </summary>
    void AddAllOkButtonClick(GameObject sender) {
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("AddPlunderCountController");
    }
    /// <summary>
    /// Runs after a purchase succeeds. It closes both panels and recalculates the limit from the
    /// updated addPlunderCount.
    /// </summary>
    void AddPlunderCountSucceed() {
        Globe.SetLoadingPanelInAtive();
        //更新界面ing
        addPanelTwo.SetActive(false);
        addPanelOne.SetActive(false);
        // For example, 4 attacks used, a VIP add_diggingsCount of 2 and 3 purchased attempts give
        // "4/25". The vip_level must have an entry in dict_vipPrivilegeConfig, or the lookup
        // throws.
        plunderCountLabel.text = MainPlayer.mainPlayer.attackOtherDiggingsCount.ToString() + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_diggingsCount + MainPlayer.mainPlayer.addPlunderCount);
    }
	
	/// <summary>
	/// The two collect buttons differ only in diggingsGetMark (1 here, 0 in NormalGet) before the
	/// same GetGoldController message is sent.
	/// </summary>
	void SuperGet(GameObject go) {
        MainPlayer.mainPlayer.diggingsGetMark = 1;      //双倍领取
        Globe.gameCore.SendMessage("GetGoldController");
    }
    void NormalGet(GameObject go) {
        MainPlayer.mainPlayer.diggingsGetMark = 0;      //正常领取
        Globe.gameCore.SendMessage("GetGoldController");
    }
	void AgainstUnionScerchClick(GameObject go) {
        // Each toggle click only saves the choice. The saved value is read back when the mine
        // screen opens.
        PlayerPrefs.SetString("search" , "againstunion");
    }
    void AgainstScerchClick(GameObject go) {
        PlayerPrefs.SetString("search" , "against");
    }
    void AllScerchClick(GameObject go) {
        PlayerPrefs.SetString("search", "all");
    }
    /// <summary>
    /// 打开规则说明
    /// </summary>
    /// <param name="sender"></param>
    void OpenRulePanel(GameObject sender)
    {
        // The rule panel is created lazily and cached on Globe. Both paths call InitRule with the
        // same id, so a reused panel is reinitialised each time it is shown.
        if (Globe.RulePanel == null)
        {
            Globe.RulePanel = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/RulePanel"));
            Globe.RulePanel.GetComponent<InitRulePanel>().InitRule(1006);
        }
        else
        {
            Globe.RulePanel.SetActive(true);
            Globe.RulePanel.GetComponent<InitRulePanel>().InitRule(1006);
        }
    }
    void FunctionRefresh() {
		// If a lookup throws, for example because attackOtherDiggingsCount has no entry in
		// dict_diggingsScerchGoldConfig, the exception is discarded and the labels not yet written
		// keep their previous text.
		try{
        myMinePnaelScerchCostLabel.text = _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost.ToString();
        mineOrPlunderPanelScerchCostLabel.text =  _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost.ToString();
        plunderCountLabel.text = MainPlayer.mainPlayer.attackOtherDiggingsCount.ToString() + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_diggingsCount + MainPlayer.mainPlayer.addPlunderCount);
	}catch(System.Exception){}
	}
	
    /// <summary>
    /// 更新挖掘状态中gui的消息
    /// </summary>
    void UpdateSurplusTime()
    {
        // Runs once per minute. It adds resource_output times (6 + level/5, rounded up). For
        // example, charLevle 23 gives 6 + ceil(4.6) = 11, so an output of 10 adds 110 gold per
        // tick.
        MainPlayer.mainPlayer.diggingsCanGetGold = MainPlayer.mainPlayer.diggingsCanGetGold + _BaseData.BaseData.dict_DiggingsConfig[MainPlayer.mainPlayer.myMineDiggingsId].resource_output * (6 + Mathf.CeilToInt((float)MainPlayer.mainPlayer.charLevle / 5));
        // diggingsSurplusTime counts ticks and loses 1 per call. The test below checks for exactly
        // 0, so the stop branch runs only when the count reaches 0 on this tick.
        MainPlayer.mainPlayer.diggingsSurplusTime--;
        if (MainPlayer.mainPlayer.diggingsSurplusTime == 0)
        {
            MainPlayer.mainPlayer.diggingsSurplusTime = 0;
            // Clearing the mine id marks that no mine is running, so the next screen refresh takes
            // the no-mine branch and shows the start-or-plunder panel.
            MainPlayer.mainPlayer.myMineDiggingsId = 0;
            //变更按钮状态,让其可以被点击
            getGoldButton.gameObject.SetActive(true);
            // Stops the repeating invoke and clears the flag together, so DiggingsOpenSucceed and
            // StartMineDiggingsSucceed may start a fresh invoke later.
            CancelInvoke("UpdateSurplusTime");
            heartBeatHaveStart = false;
        }
        myAllGoldLabel.text = "+" + MainPlayer.mainPlayer.diggingsCanGetGold.ToString();
        // Shows the gross yield, that is the gold still available plus the gold lost to plunder.
        baiseGoldLabel.text = "+" + (MainPlayer.mainPlayer.diggingsCanGetGold + MainPlayer.mainPlayer.diggingsLoseGold) * 1;
        // Formats the count as minutes and seconds, padding the seconds with a leading zero below
        // 10. For example, 125 gives "(2:05)" and 130 gives "(2:10)".
        if (MainPlayer.mainPlayer.diggingsSurplusTime % 60 < 10)
        {
            surplusTimeLabel.text = "(" + MainPlayer.mainPlayer.diggingsSurplusTime / 60 + ":0" + MainPlayer.mainPlayer.diggingsSurplusTime % 60 + ")";
        }
        else
        {
            surplusTimeLabel.text = "(" + MainPlayer.mainPlayer.diggingsSurplusTime / 60 + ":" + MainPlayer.mainPlayer.diggingsSurplusTime % 60 + ")";
        }
    }
    /// <summary>
    /// 打开金矿面板后执行的任务
    /// </summary>
    void DiggingsOpenSucceed()
    {
        // Cancels any running countdown first, so that reopening the screen while a mine runs
        // restarts exactly one repeating invoke further down.
        if (heartBeatHaveStart)
        {
            CancelInvoke("UpdateSurplusTime");
            heartBeatHaveStart = false;
        }
		// Reads the saved filter with "all" as the default. An unrecognised saved value leaves all
		// three toggles as they are.
		if (PlayerPrefs.GetString("search","all")=="all"){
					allScerch.value = true;
				}
				else if (PlayerPrefs.GetString("search","all")=="against"){
					againstScerch.value = true;
				}
				else if (PlayerPrefs.GetString("search","all")=="againstunion"){
					againstUnionScerch.value = true;
				}
        // Id 0 means no mine is running: this branch shows the start-mine and search panel. The
        // else branch shows the running mine's status.
        if (MainPlayer.mainPlayer.myMineDiggingsId == 0)
        {
            //施展按钮和等按钮的魔法效果
            if (diggingButtonMagicObj == null && Globe.allSceneMagicObject.ContainsKey("T220015")) {              //加载采矿和开始掠夺魔法效果
                diggingButtonMagicObj = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220015"]);
                diggingButtonMagicObj.transform.parent = mineButton.transform;
                diggingButtonMagicObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
                diggingButtonMagicObj.transform.localPosition = new Vector3(0, 0, 0);
                diggingButtonMagicObj.transform.localScale = new Vector3(200, 200, 200);

                t220015 = diggingButtonMagicObj.transform.Find("t01").gameObject;
            }
            if (searchButtonMagicObj == null && Globe.allSceneMagicObject.ContainsKey("T220016")) {
                searchButtonMagicObj = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220016"]);
                searchButtonMagicObj.transform.parent = mineOrPlunderPanelScerchButton.transform;
                searchButtonMagicObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
                searchButtonMagicObj.transform.localPosition = new Vector3(0, 0, 0);
                searchButtonMagicObj.transform.localScale = new Vector3(200, 200, 200);

                t220016 = searchButtonMagicObj.transform.Find("t01").gameObject;
            }
            // Starts the coroutine that moves the effects' render queue once the panel's render
            // queue is known.
            StartCoroutine("ChangeMagicQueue");

            mineOrPlunderPanel.SetActive(true);
            myMinePanel.SetActive(false);
            //判断是否显示武庙（有可领取的金币时显示）
            if (MainPlayer.mainPlayer.diggingsCanGetGold == 0)
            {
                state.SetActive(false);                 //没有可以领取的金币时隐藏
            }
            else
            {
                state.SetActive(true);
                //动态显示武庙没有必要
            }
            mineOrPlunderPanelScerchCostLabel.text = _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost.ToString();
            plunderCountLabel.text = MainPlayer.mainPlayer.attackOtherDiggingsCount.ToString() + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_diggingsCount + MainPlayer.mainPlayer.addPlunderCount);
            // Search affordability is rechecked only when no plunder target is held. The search
            // button is enabled when the player's gold covers the cost for the current attack
            // count.
            if(MainPlayer.mainPlayer.plunderData.char_id == 0)
            {
                if (MainPlayer.mainPlayer.charGoldCoinCount >= _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost) {
                    mineOrPlunderPanelScerchButton.isEnabled = true;
                } else {
                    mineOrPlunderPanelScerchButton.isEnabled = false;
                }
            }
        }
        else
        {
            // Running-mine view: it hides the plunder panels, disables the "my mine" tab and
            // enables the plunder tab, and hides the collect button until the countdown finishes.
            mineOrPlunderPanel.SetActive(false);
            plunderGoldPanel.SetActive(false);
            myMineInfoPanel.SetActive(true);
            myMinePanel.SetActive(true);
            myDiggingsButton.isEnabled = false;
            myPlunderButton.isEnabled = true;
            getGoldButton.gameObject.SetActive(false);
            myAllGoldLabel.text = "+" + MainPlayer.mainPlayer.diggingsCanGetGold.ToString();
            baiseGoldLabel.text = "+" + (MainPlayer.mainPlayer.diggingsCanGetGold + MainPlayer.mainPlayer.diggingsLoseGold) * 1;
            myLoseLabel.text = "-" + MainPlayer.mainPlayer.diggingsLoseGold;
            //此处显示时间剩余时间应该实时更新
            if (MainPlayer.mainPlayer.diggingsSurplusTime % 60 < 10)
            {
                surplusTimeLabel.text = "(" + MainPlayer.mainPlayer.diggingsSurplusTime / 60 + ":0" + MainPlayer.mainPlayer.diggingsSurplusTime % 60 + ")";
            }
            else
            {
                surplusTimeLabel.text = "(" + MainPlayer.mainPlayer.diggingsSurplusTime / 60 + ":" + MainPlayer.mainPlayer.diggingsSurplusTime % 60 + ")";
            }
            plunderCountLabel.text = MainPlayer.mainPlayer.attackOtherDiggingsCount.ToString() + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_diggingsCount + MainPlayer.mainPlayer.addPlunderCount);
            myMinePnaelScerchCostLabel.text = _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost.ToString();
            diggingsSizeLabel.text = ReturnDiggingsSize(MainPlayer.mainPlayer.myMineDiggingsId);
            //上阵的战宠
            for (int i = 0; i < 3; i++)
            {
                haveDefenderSprite[i].gameObject.SetActive(true);
            }
            // After the cancel at the top of this method the flag is false here, so the invoke
            // starts once, first firing after 60 seconds and then every 60 seconds.
            if (!heartBeatHaveStart)
            {
                heartBeatHaveStart = true;
                InvokeRepeating("UpdateSurplusTime", 60, 60);
            }
        }
        // If the union panel is open, this asks the controller to refresh its counterattack
        // entries.
        if(Globe.MyUnionPanel != null)
        {
            if (Globe.MyUnionPanel.activeSelf)      //如果军团面板已打开，则刷掉五个反击词条。-----------------------------------------------------
            {
                Globe.gameCore.SendMessage("AttackBackController");     
            }
        }
        // A pending new plunder record opens the defence log automatically, and the flag is
        // cleared so it opens only once per new record.
        if (MainPlayer.mainPlayer.isHaveNewPlunderRecord)
        {
            DefenderRecordLogButtonClick(defenderRecordLogButton.gameObject);
            MainPlayer.mainPlayer.isHaveNewPlunderRecord = false;
        }
    }
    void LateUpdate() {
        // Starts a new ChangeMagicQueue coroutine every frame, so the render queue keeps following
        // the panel after it changes.
        StartCoroutine("ChangeMagicQueue");
    }
    IEnumerator ChangeMagicQueue() {
        // Waits 0.1 seconds before reading startingRenderQueue, so the value is read after the
        // panel has had time to set it.
        yield return new WaitForSeconds(0.1f);
        // Only t220016 is checked; both effects are then set to one queue past the panel's
        // starting queue, so they draw relative to the panel's widgets.
        if (t220016 != null) {
            t220016.renderer.materials[0].renderQueue = mineOrPlunderPanel.GetComponent<UIPanel>().startingRenderQueue+1;
            t220015.renderer.materials[0].renderQueue = mineOrPlunderPanel.GetComponent<UIPanel>().startingRenderQueue + 1;
        }
    }
    /// <summary>
    /// 点击采矿按钮的触发事件
    /// </summary>
    /// <param name="sender"></param>
    void MineButtonClick(GameObject sender)
    {
        // While uncollected gold remains, the mine button opens the collect dialog instead of
        // starting a new mine, so gold must be collected before another mine can start.
        if (MainPlayer.mainPlayer.diggingsCanGetGold == 0)
        {
            selectDiggingstypePanel.SetActive(true);
        }
        else
        {
            GetGoldButtonClick(null);
        }
    }
    /// <summary>
    /// 进入选择类型按钮的处理
    /// </summary>
    /// <param name="sender"></param>
    void GoldMineButtonClick(GameObject sender)
    {
        // The type is chosen from the GameObject name, so the scene objects must keep these exact
        // names. Any other name leaves diggings_type unchanged.
        if (sender.name == "goldMineButton")     //判断挖矿类型给全局变量相应赋值 0为金矿 1为其他
        {
            MainPlayer.mainPlayer.diggings_type = 0;
        }
        else if (sender.name == "otherMineButton")
        {
            MainPlayer.mainPlayer.diggings_type = 1;
        }
        selectDiggingstypePanel.SetActive(false);
        selectDiggingsSizePanel.SetActive(true);
    }
    /// <summary>
    /// 选择采矿大小按钮
    /// </summary>
    /// <param name="sender"></param>
    void MineSizeButtonClick(GameObject sender)
    {
        // Size codes are 3 for big, 2 for medium and 1 for small. An unmatched sender name keeps
        // the previous size and still sends the start request.
        if (sender.name == "bigMineButton")     //判断挖矿大小给全局变量相应赋值
        {
            MainPlayer.mainPlayer.diggings_size = 3;
        }
        else if (sender.name == "mediumMineButton")
        {
            MainPlayer.mainPlayer.diggings_size = 2;
        }
        else if (sender.name == "samllMineButton")
        {
            MainPlayer.mainPlayer.diggings_size = 1;
        }
        // Shows the loading panel directly, while other requests in this class use
        // Globe.SetLoadingPanelAtive.
        Globe.LoadingPanel.SetActive(true);
        Globe.gameCore.SendMessage("StartMineDiggingsController");   //开始挖掘金矿
        
    }
    /// <summary>
    /// 开始挖矿所做处理
    /// </summary>
    void StartMineDiggingsSucceed()
    {
        // Runs after the start request succeeds. It hides the loading and selection panels and
        // switches to the running-mine view.
        Globe.LoadingPanel.SetActive(false);
        selectDiggingsSizePanel.SetActive(false);
        mineOrPlunderPanel.SetActive(false);
        plunderGoldPanel.SetActive(false);
        myMineInfoPanel.SetActive(true);
        myMinePanel.SetActive(true);
        myDiggingsButton.isEnabled = false;
        myPlunderButton.isEnabled = true;
        getGoldButton.gameObject.SetActive(false);
        myAllGoldLabel.text = "+" + MainPlayer.mainPlayer.diggingsCanGetGold;
        baiseGoldLabel.text = "+" + MainPlayer.mainPlayer.diggingsCanGetGold;
        myLoseLabel.text = "-" + MainPlayer.mainPlayer.diggingsLoseGold;
        // The initial count is max_resource divided by resource_output, using integer division.
        // For example, 3600 and 10 give 360, shown as "(6:00)", and a remainder is dropped. A zero
        // resource_output would throw.
        MainPlayer.mainPlayer.diggingsSurplusTime = _BaseData.BaseData.dict_DiggingsConfig[MainPlayer.mainPlayer.requestDiggingsId].max_resource / _BaseData.BaseData.dict_DiggingsConfig[MainPlayer.mainPlayer.requestDiggingsId].resource_output;
        if (MainPlayer.mainPlayer.diggingsSurplusTime % 60 < 10)
        {
            surplusTimeLabel.text = "(" + MainPlayer.mainPlayer.diggingsSurplusTime / 60 + ":0" + MainPlayer.mainPlayer.diggingsSurplusTime % 60 + ")";
        }
        else
        {
            surplusTimeLabel.text = "(" + MainPlayer.mainPlayer.diggingsSurplusTime / 60 + ":" + MainPlayer.mainPlayer.diggingsSurplusTime % 60 + ")";
        }
        plunderCountLabel.text = MainPlayer.mainPlayer.attackOtherDiggingsCount.ToString() + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_diggingsCount + MainPlayer.mainPlayer.addPlunderCount);
        myMinePnaelScerchCostLabel.text = _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost.ToString();
        diggingsSizeLabel.text = ReturnDiggingsSize(MainPlayer.mainPlayer.myMineDiggingsId);
        // Starts the per-minute countdown. The first tick comes 60 seconds after the mine starts.
        InvokeRepeating("UpdateSurplusTime", 60, 60);
        heartBeatHaveStart = true;
    }

    /// <summary>
    /// 点击掠夺金矿按钮是的触发事件
    /// </summary>
    /// <param name="sender"></param>
    void PlunderScerchButtonClick(GameObject sender)
    {
        // Clears unionAttackBack so the search is a normal plunder search and not a union
        // counterattack.
        MainPlayer.mainPlayer.unionAttackBack = 0;
        MyPlunderButtonClick(null);
    }
    void PlunderScerchAgainButtonClick(GameObject sender)
    {
        // Always sends a new search request, even when a target is already held, unlike
        // MyPlunderButtonClick.
        Globe.LoadingPanel.SetActive(true);
        MainPlayer.mainPlayer.unionAttackBack = 0;
        Globe.gameCore.SendMessage("StartPlunderScerchController");
    }
    /// <summary>
    /// 查找目标完成并无错误时的处理
    /// </summary>
    void ScerchComplete()
    {
        //关闭可能存在的反击
        if(Globe.MyUnionPanel != null)
        {
            if(Globe.MyUnionPanel.activeSelf)
            {
                Globe.MyUnionPanel.SetActive(false);
            }
        }
        // A target with no gold to take falls back to the player's own mine view instead of
        // showing the target.
        if (MainPlayer.mainPlayer.plunderData.canGetGold == 0)
        {
            MyDiggingsButtonClick(null);
        }
        else
        {
            Globe.LoadingPanel.SetActive(false);
            mineOrPlunderPanel.SetActive(false);
            plunderGoldPanel.SetActive(true);
            myMineInfoPanel.SetActive(false);
            myMinePanel.SetActive(true);
            myDiggingsButton.isEnabled = true;
            myPlunderButton.isEnabled = false;
            recordLogPanel.SetActive(false);
            // Re-search is enabled only when the player's gold covers the search cost for the
            // current attack count.
            if (MainPlayer.mainPlayer.charGoldCoinCount >= _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost) {
                scerchAgainButton.isEnabled = true;
            } else {
                scerchAgainButton.isEnabled = false;
            }
            myMinePnaelScerchCostLabel.text = _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost.ToString();
            plunderGoldCountLabel.text = MainPlayer.mainPlayer.plunderData.canGetGold.ToString();
            // againstChar 0 hides the spar row. A non-zero value shows the spar row with getSpar.
            if(MainPlayer.mainPlayer.plunderData.againstChar == 0)
            {
                plunderSparObj.SetActive(false);
            }
            else
            {
                plunderSparObj.SetActive(true);
                plunderSparCountLabel.text = MainPlayer.mainPlayer.plunderData.getSpar.ToString();
            }
            if(MainPlayer.mainPlayer.plunderData.getUnionDonate == 0)
            {
                plunderDonateObj.SetActive(false);
            }
            else
            {
                plunderDonateCountLabel.text = MainPlayer.mainPlayer.plunderData.getUnionDonate.ToString();
                plunderDonateObj.SetActive(true);
                // The donation row moves up to y 127 when the spar row is hidden and sits at 92.2
                // below it when the spar row is shown, so no gap is left in the list.
                if(MainPlayer.mainPlayer.plunderData.againstChar == 0)
                {
                    plunderDonateObj.transform.localPosition = new Vector3(-335, 127, 0);
                }
                else
                {
                    plunderDonateObj.transform.localPosition = new Vector3(-335, 92.2f, 0);
                    
                }
            }
            // Indexes defenders and both sprite lists 0 to 2, so each must hold at least three
            // entries. A zero defender hides its sprite, and the no-defender hints are always
            // hidden here.
            for (int i = 0; i < 3; i++)
            {
                if (MainPlayer.mainPlayer.plunderData.defenders[i] == 0)
                {
                    haveDefenderSprite[i].gameObject.SetActive(false);
                }
                else
                {
                    haveDefenderSprite[i].gameObject.SetActive(true);
                }
                noDefenderSprite[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 点击我的金矿面板的按钮所做的处理
    /// </summary>
    /// <param name="sender"></param>
    void MyDiggingsButtonClick(GameObject sender)
    {
        // Shares its no-mine and running-mine branches with DiggingsOpenSucceed, but it does not
        // touch the countdown, the toggles or the log, so it only switches the visible tab.
        if (MainPlayer.mainPlayer.myMineDiggingsId == 0)
        {
            //施展按钮和等按钮的魔法效果
            if (diggingButtonMagicObj == null && Globe.allSceneMagicObject.ContainsKey("T220015")) {              //加载采矿和开始掠夺魔法效果
                diggingButtonMagicObj = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220015"]);
                diggingButtonMagicObj.transform.parent = mineButton.transform;
                diggingButtonMagicObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
                diggingButtonMagicObj.transform.localPosition = new Vector3(0, 0, 0);
                diggingButtonMagicObj.transform.localScale = new Vector3(200, 200, 200);

                t220015 = diggingButtonMagicObj.transform.Find("t01").gameObject;
            }
            if (searchButtonMagicObj == null && Globe.allSceneMagicObject.ContainsKey("T220016")) {
                searchButtonMagicObj = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220016"]);
                searchButtonMagicObj.transform.parent = mineOrPlunderPanelScerchButton.transform;
                searchButtonMagicObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
                searchButtonMagicObj.transform.localPosition = new Vector3(0, 0, 0);
                searchButtonMagicObj.transform.localScale = new Vector3(200, 200, 200);

                t220016 = searchButtonMagicObj.transform.Find("t01").gameObject;
            }
            StartCoroutine("ChangeMagicQueue");


            mineOrPlunderPanel.SetActive(true);
            myMinePanel.SetActive(false);
            //判断是否显示武庙（有可领取的金币时显示）
            if (MainPlayer.mainPlayer.diggingsCanGetGold == 0)
            {
                state.SetActive(false);                 //没有可以领取的金币时隐藏
            }
            else
            {
                state.SetActive(true);
                //动态显示武庙没有必要
            }
            //目前显示的掠夺目标为空，则判断能否显示重新搜索按钮
            if (MainPlayer.mainPlayer.plunderData.char_id == 0)
            {
                // Same affordability rule as elsewhere: enabled when charGoldCoinCount is at least
                // the scerch_cost for the current attack count.
                if (MainPlayer.mainPlayer.charGoldCoinCount >= _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost) {
                    mineOrPlunderPanelScerchButton.isEnabled = true;
                } else {
                    mineOrPlunderPanelScerchButton.isEnabled = false;
                }
            }
            mineOrPlunderPanelScerchCostLabel.text = _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost.ToString();
            
        }
        else
        {
            // Only the panels, the tab states and the cost label change here. The timer and gold
            // labels keep the values the countdown last wrote.
            mineOrPlunderPanel.SetActive(false);
            plunderGoldPanel.SetActive(false);
            myMineInfoPanel.SetActive(true);
            myMinePanel.SetActive(true);
            myDiggingsButton.isEnabled = false;
            myPlunderButton.isEnabled = true;
            myMinePnaelScerchCostLabel.text = _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost.ToString();
        }
    }
    /// <summary>
    /// 点击我的掠夺按钮的处理
    /// </summary>
    /// <param name="sender"></param>
    void MyPlunderButtonClick(GameObject sender)
    {
        // With no target held (char_id 0) it requests a search. Otherwise it redisplays the held
        // target through ScerchComplete, without sending a request.
        if (MainPlayer.mainPlayer.plunderData.char_id == 0)             //检索金矿 begin
        {
            //检索金矿
            Globe.LoadingPanel.SetActive(true);
            Globe.gameCore.SendMessage("StartPlunderScerchController");
        }
        else
        {
            ScerchComplete();
        }
    }
    /// <summary>
    /// 点击金矿战斗日志按钮后发出的请求
    /// </summary>
    /// <param name="sender"></param>
    void DefenderRecordLogButtonClick(GameObject sender)
    {
        // Requests the defence log. DefenderRecordOpenSucceed fills and opens the panel from the
        // reply.
        Globe.LoadingPanel.SetActive(true);
        Globe.gameCore.SendMessage("DefenderRecordOpenController");
    }
    /// <summary>
    /// 获取战宠掠夺日志响应后的处理
    /// </summary>
    void DefenderRecordOpenSucceed()
    {
        // Fills the daily summary first. The leading win and loss markers carry colour markup, so
        // the numbers follow them.
        todayPlunderWinCountLabel.text = "[00ff00]胜[-]" + MainPlayer.mainPlayer.todayPlunderWinCount;                              //统计相关数据 begin
        todayPlunderFailCountLabel.text = "[ff0000]败[-]" + MainPlayer.mainPlayer.todayPlunderFailCount;
        todayPlunderGetGoldLabel.text = "+" + MainPlayer.mainPlayer.todayPlunderGetGold;
        todayDefenderWinCountLabel.text = "[00ff00]胜[-]" + MainPlayer.mainPlayer.todayDefenderWinCount;
        todayDefenderFailCountLabel.text = "[ff0000]败[-]" + MainPlayer.mainPlayer.todayDefenderFailCount;
        todayDefenderLossGoldLabel.text = "-" + MainPlayer.mainPlayer.todayDefenderLossGold;                                          //统计相关数据 end

        Globe.LoadingPanel.SetActive(false);
        // Destroys the previous entries before building new ones, so each opening shows only the
        // current defenderLogInfoList.
        if (allRecordObjList.Count != 0)
        {
            for (int i = 0; i < allRecordObjList.Count; i++)
            {
                GameObject.Destroy(allRecordObjList[i]);
            }
            allRecordObjList.Clear();
        }
        for (int i = 0; i < MainPlayer.mainPlayer.defenderLogInfoList.Count; i++)
        {
            GameObject go = (GameObject)GameObject.Instantiate(instanceObj);
            go.transform.parent = content;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localEulerAngles = new Vector3(0, 0, 0);
            // Each entry is named 90000000 minus its record_id. For example, record 12 becomes
            // "89999988", so among names with the same digit count, higher ids sort first if the
            // grid orders children by name.
            go.name = (90000000 - MainPlayer.mainPlayer.defenderLogInfoList[i].record_id).ToString();
            recordAttackBackButton = go.GetComponent<InitBlunderDefendItemView>().InitDefendItem(MainPlayer.mainPlayer.defenderLogInfoList[i]);          //初始化每条战报
            // The counterattack target is the other side of the fight: the defender when this
            // player attacked, otherwise the attacker. The id is stored in the button's name.
            if(MainPlayer.mainPlayer.charID == MainPlayer.mainPlayer.defenderLogInfoList[i].attack_char)
            {
                recordAttackBackButton.name = MainPlayer.mainPlayer.defenderLogInfoList[i].defend_char.ToString();
            }
            else
            {
                recordAttackBackButton.name = MainPlayer.mainPlayer.defenderLogInfoList[i].attack_char.ToString();
            }
            // Each new entry's button gets a fresh listener. Destroyed entries take their
            // listeners with them.
            UIEventListener.Get(recordAttackBackButton.gameObject).onClick += AttACkBackButtonClick;                //添加反击监听
            
            allRecordObjList.Add(go);
            grid.repositionNow = true;
        }
        recordLogPanel.SetActive(true);
    }
    /// <summary>
    /// 反击按钮点击事件
    /// </summary>
    /// <param name="sender">按钮名为对方charid</param>
    void AttACkBackButtonClick(GameObject sender)
    {
        // Reads the opponent id back from the button name set while building the log. int.Parse
        // throws if the name is not a number.
        MainPlayer.mainPlayer.attackBackCharId = int.Parse(sender.name);        //把被攻击方的id存储起来
        Globe.LoadingPanel.SetActive(true);
        Globe.gameCore.SendMessage("AttackBackController");
    }

    /// <summary>
    /// 点击查看金矿攻击角色按钮时的触发事件
    /// </summary>
    /// <param name="go"></param>
    void GetCharBattleInfo(GameObject go)
    {
        // Does nothing while the player's own mine info is shown, so the opponent's details can
        // only be requested from the plunder target view.
        if (myMineInfoPanel.activeSelf)
        {
            return;
        }
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("GetPlunderCharDataController");
    }
    void GetPlunderCharDataSucceed()
    {
        Globe.SetLoadingPanelInAtive();
        // Hides every pet slot first, so slots left over from an earlier target stay hidden when
        // the new target has fewer pets.
        for (int i = 0; i < plunderPetItemList.Count; i++)
        {
            plunderPetItemList[i].gameObject.SetActive(false);
        }
        plunderHeadImage.InitHeadImage(MainPlayer.mainPlayer.plunderCharBase.charJob, MainPlayer.mainPlayer.plunderCharBase.charSex, MainPlayer.mainPlayer.plunderCharBase.charLevel, MainPlayer.mainPlayer.plunderCharBase.vip_level.ToString() + " " + MainPlayer.mainPlayer.plunderCharBase.charName, MainPlayer.mainPlayer.plunderCharBase.vip_level);
        // Pet i fills slot i, so plunderPetItemList needs at least as many slots as plunderPetData
        // has entries.
        for (int i = 0; i < MainPlayer.mainPlayer.plunderPetData.Count; i++)
        {
            plunderPetItemList[i].InitPetItem(0, MainPlayer.mainPlayer.plunderPetData[i].name, MainPlayer.mainPlayer.plunderPetData[i].petIcon, MainPlayer.mainPlayer.plunderPetData[i].quality, MainPlayer.mainPlayer.plunderPetData[i].grade, false, false, MainPlayer.mainPlayer.plunderPetData[i].levle, 0);
            plunderPetItemList[i].gameObject.SetActive(true);
        }
        plunderTacticalLabel.text = "战斗力 : " + MainPlayer.mainPlayer.plunderCharBase.tactical;
        plunderFightPanel.SetActive(true);
    }
    /// <summary>
    /// 开始攻击时触发的方法
    /// </summary>
    /// <param name="sender"></param>
    void AttackButtonClick(GameObject sender)
    {
        plunderFightPanel.SetActive(false);                                                         //禁用战斗信息详情面板
        // The battle type is set before the gold check, so it is set even when the attack is
        // refused.
        MainPlayer.mainPlayer.currentBattleType = battleType.BlunderAttack;                         //掠夺战斗类型
        
        // A target with no gold cannot be attacked. An error message is shown, and no panel is
        // opened.
        if (MainPlayer.mainPlayer.plunderData.canGetGold == 0)                                      //判断是否有可供掠夺的金矿
        {
            Globe.MainPanel.SendMessage("ErrorOperete", "没有矿可攻击！");
        }
        else
        {
            
            // The formation panel is loaded through the controller when it has never been created
            // or when no pets are recorded in the formation. Otherwise the cached panel is
            // reopened and told to refresh.
            if (Globe.EmBattlePanel == null)                    //判断战斗布阵面板是否为空，是则加载，否则直接显示
            {
                Globe.SetLoadingPanelAtive();
                Globe.gameCore.SendMessage("EmBattlePanelOpenController");
            }
            else
            {
                if (MainPlayer.mainPlayer.petInEmBattle.Count == 0)     //布阵里没有信息，则重新加载信息
                {
                    Globe.SetLoadingPanelAtive();
                    Globe.gameCore.SendMessage("EmBattlePanelOpenController");
                }
                else                                                    //加载过了则直接打开
                {
                    Globe.EmBattlePanel.SetActive(true);
                    Globe.EmBattlePanel.SendMessage("EmBattleOpenSucceed");
                }
            }
        }
    }

    /// <summary>
    /// 领取奖励信息获取后返回
    /// </summary>
    void GetGoldInfoSucceed()
    {
        Globe.SetLoadingPanelInAtive();
        // Shows the gross amount (gold left plus gold lost), then the net amount and the loss,
        // each as its own line.
        getLabel1.text = "+" + (MainPlayer.mainPlayer.diggingsCanGetGold + MainPlayer.mainPlayer.diggingsLoseGold) * 1;
        getLabel2.text = "+" + MainPlayer.mainPlayer.diggingsCanGetGold;
        getLabel3.text = "-" + MainPlayer.mainPlayer.diggingsLoseGold;
        //初始化保险范围内挽回的损失 begin
        int insurance = _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].insurance;
        // Recovered loss is the smaller of the loss and the VIP insurance. For example, insurance
        // 500 with a loss of 300 shows "+300", and with a loss of 800 shows "+500". When the two
        // are equal, insurance is shown, which is the same number.
        if (insurance > MainPlayer.mainPlayer.diggingsLoseGold)
        {
            getLabel4.text = "+" + MainPlayer.mainPlayer.diggingsLoseGold;
        }
        else
        {
            getLabel4.text = "+" + insurance;
        }
        //初始化保险范围内挽回的损失 end
        getLabel5.text = "x" + MainPlayer.mainPlayer.diggingsBoxCount;
        // The dialog opens only after every label is filled. The collect buttons then send
        // NormalGet or SuperGet.
        getPanel.SetActive(true);
    }
    /// <summary>
    /// 点击打开领取金币面板的处理
    /// </summary>
    /// <param name="sender"></param>
    void GetGoldButtonClick(GameObject sender)
    {
        // Opens nothing directly. The collect dialog appears in GetGoldInfoSucceed when the reply
        // arrives.
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("GetGoldInfoController");
    }
    /// <summary>
    /// 领取矿石之后所做处理
    /// </summary>
    void GetGoldSucceed()
    {
        // After collecting, it hides the collect button and the pending-gold marker, then redraws
        // the tab. With myMineDiggingsId at 0 that shows the start-mine and search panel.
        Globe.SetLoadingPanelInAtive();
        getGoldButton.gameObject.SetActive(false);
        state.SetActive(false);
        MyDiggingsButtonClick(null);
    }
    /// <summary>
    /// 掠夺起来时调用此方法
    /// </summary>
    void PlunderIsStart()
    {
        // Refreshes the attempt count and search cost after an attack changes
        // attackOtherDiggingsCount. The cost lookup uses the new count as its key.
        plunderCountLabel.text = MainPlayer.mainPlayer.attackOtherDiggingsCount.ToString() + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_diggingsCount + MainPlayer.mainPlayer.addPlunderCount);
        myMinePnaelScerchCostLabel.text = _BaseData.BaseData.dict_diggingsScerchGoldConfig[MainPlayer.mainPlayer.attackOtherDiggingsCount].scerch_cost.ToString();

    }
    
    /// <summary>
    /// Maps a mine config id to its size text. Ids 12001 to 12003 are small, medium and large.
    /// </summary>
    private string ReturnDiggingsSize(int _diggingsId)
    {
        switch(_diggingsId)
        {
            case 12001:
                return "小型金矿";
            case 12002:
                return "中型金矿";
            case 12003:
                return "大型金矿";
            // Any other id, including 0, gets the large label.
            default:
                return "大型金矿";
        }
    }
    void OnDisable() {
        // Tells the main panel, when this view is disabled, to reopen its right-side functions.
        // DontRequireReceiver avoids an error when no method handles the message.
        Globe.MainPanel.SendMessage("RightFunctionOpen",SendMessageOptions.DontRequireReceiver);
    }

    void OnDestroy() {
        // Removes the handler added in Start, so the static event no longer calls into this
        // destroyed view.
        PublicStaticFunction._functionRefresh -= FunctionRefresh;
    }
}
