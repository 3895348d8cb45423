/*
 * Drives a panel of reward-match slots. Start wires the clicks and subscribes FunctionRefresh to
 * PublicStaticFunction._functionRefresh, and OnDestroy removes that subscription. Clicks hand the
 * work to Globe.gameCore through SendMessage. The RespondServer methods repaint the slots,
 * cooldown and count from MainPlayer.mainPlayer state. Each slot button's name carries its
 * position and match id, which ResquestEmBattleData parses back.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardView : MonoBehaviour {

    public UILabel rewardCanUseCount;
    public UILabel timeCount;
    public UIButton accelerate;
    public UIButton refreshButton;
    public UIButton ruleButton;
    public UIButton addCountButton;

    public List<UIButton> allButton = new List<UIButton>(); 
    public List<UISprite> itemHeadImage = new List<UISprite>();  
    public List<UILabel> itemName = new List<UILabel>();  
    public List<UILabel> itemLevel = new List<UILabel>();  
    public List<UILabel> itemTactical = new List<UILabel>();  
    public List<UILabel> canGetGold = new List<UILabel>();  
    public List<GameObject> isDieSprite = new List<GameObject>();
    
    void Awake()
    {
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);
        this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
	// Use this for initialization
	void Start () {
        UIEventListener.Get(refreshButton.gameObject).onClick += RefreshButtonClick;
        UIEventListener.Get(accelerate.gameObject).onClick += AccelerateClick;
        for (int i = 0; i < allButton.Count; i++)
        {
            // All slot buttons share one handler, which tells them apart by the name
            // RewardPanelIsOpen gives each button.
            UIEventListener.Get(allButton[i].gameObject).onClick += ResquestEmBattleData;
        }
        UIEventListener.Get(addCountButton.gameObject).onClick += AddCountButtonClick;
        // This subscription to the static event is paired with the removal in OnDestroy; without
        // it the event would still call this component.
        PublicStaticFunction._functionRefresh += FunctionRefresh;
	}

    private void AddCountButtonClick(GameObject go)
    {
        // addType tells the shared AddPanel which kind of addition it serves, and 20 is passed to
        // AddPanelOpen as its argument.
        MainPlayer.mainPlayer.addType=_BaseData.AddGoldOrPowerType.reward;
        // The AddPanel is instantiated from Resources once and then reused by reactivating it.
        if (Globe.AddPanel==null)
        {           
            Globe.AddPanel=(GameObject)Instantiate(Resources.Load("Prefab/AddPanel"));
        }
        else
        {
            Globe.AddPanel.SetActive(true);
        }      
        Globe.AddPanel.SendMessage("AddPanelOpen",20);
    }

    private void AddRewardCountSucceed()
    {
        // The cap is 20 plus the VIP level's add_rewardCount plus addRewardCount. For example, a
        // current count of 3, a VIP bonus of 5 and an addRewardCount of 2 show 3/27.
        rewardCanUseCount.text = MainPlayer.mainPlayer.rewardCurrentCount.ToString() + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_rewardCount + MainPlayer.mainPlayer.addRewardCount);
    }

    private void FunctionRefresh()
    {
        // The null check skips the repaint when the label reference is missing or its object is
        // destroyed.
        if (rewardCanUseCount!=null)
        {
            rewardCanUseCount.text = MainPlayer.mainPlayer.rewardCurrentCount.ToString() + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_rewardCount + MainPlayer.mainPlayer.addRewardCount);
        }
    }

    #region OnClick
    public void RefreshButtonClick(GameObject sender)
    {
        // The refresh button stays disabled until RewardPanelIsOpen or TimeCountOver enables it
        // again.
        refreshButton.isEnabled = false;

        Globe.gameCore.SendMessage("RewardRefreshController");
        Globe.LoadingPanel.SetActive(true);
    }

    private void AccelerateClick(GameObject sender)
    {
        //冷却加速
        MainPlayer.mainPlayer.httpConnectType= _BaseData.HttpConnectType.refreshRewardColdTime;
        Globe.gameCore.SendMessage("RefreshRewardColdTimeController");
    }
    #endregion

    #region RespondServer
    /// <summary>
    /// 加速刷新完成
    /// </summary>
    private void AccelerateComplete()
    {
        Globe.LoadingPanel.SetActive(false);
        // TimeCountOver is passed as the callback that later disables accelerate and enables
        // refresh.
        timeCount.GetComponent<TimeCount>().TimeCountStart(MainPlayer.mainPlayer.rewardColdTime,"刷新冷却: ",TimeCountOver);
    }

    private void RewardPanelIsOpen()
    {
        // The loop runs over rewardMatchId, so allButton and every per-slot list need at least as
        // many entries; later slots keep their old contents.
        for (int i = 0; i < MainPlayer.mainPlayer.rewardMatchId.Count; i++)
        {
            // The name is the 1-based slot digit followed by the match id; for example, slot 0
            // with id 305 becomes "1305".
            allButton[i].name = (i + 1).ToString() + MainPlayer.mainPlayer.rewardMatchId[i].ToString();
            itemHeadImage[i].spriteName = MainPlayer.mainPlayer.rewardMatchIcon[i];
            // The shown level is the config's monster_lv plus charLevle; for example, 2 + 30 gives
            // 32.
            itemLevel[i].text = (_BaseData.BaseData.dict_SceneInfo_RewardConfig[MainPlayer.mainPlayer.rewardMatchId[i]].monster_lv + MainPlayer.mainPlayer.charLevle).ToString();
            itemTactical[i].text = _BaseData.BaseData.dict_SceneInfo_RewardConfig[MainPlayer.mainPlayer.rewardMatchId[i]].scene_introduce.ToString();
            // Gold is ceil(golden × (2 + level / 5)). With golden 100 and level 12 that is 100 ×
            // 4.4 = 440. The 5.0f keeps the division fractional.
            canGetGold[i].text = Mathf.CeilToInt(_BaseData.BaseData.dict_SceneInfo_RewardConfig[MainPlayer.mainPlayer.rewardMatchId[i]].golden * (2 + MainPlayer.mainPlayer.charLevle / 5.0f)).ToString();
            // scene_id + 1 picks an NGUI colour tag for the name; a value outside 2–5 matches no
            // case and leaves the previous text.
            switch (_BaseData.BaseData.dict_SceneInfo_RewardConfig[MainPlayer.mainPlayer.rewardMatchId[i]].scene_id + 1)
            {
                case 2:
                    itemName[i].text = "[00f900]" + _BaseData.BaseData.dict_SceneInfo_RewardConfig[MainPlayer.mainPlayer.rewardMatchId[i]].scnen_name + "[-]";
                    break;
                case 3:
                    itemName[i].text = "[2b84e2]" + _BaseData.BaseData.dict_SceneInfo_RewardConfig[MainPlayer.mainPlayer.rewardMatchId[i]].scnen_name + "[-]";
                    break;
                case 4:
                    itemName[i].text = "[ed3aed]" + _BaseData.BaseData.dict_SceneInfo_RewardConfig[MainPlayer.mainPlayer.rewardMatchId[i]].scnen_name + "[-]";
                    break;
                case 5:
                    itemName[i].text = "[fb6c03]" + _BaseData.BaseData.dict_SceneInfo_RewardConfig[MainPlayer.mainPlayer.rewardMatchId[i]].scnen_name + "[-]";
                    break;
                default:
                    break;
            }

            // rewardCanBattle holds one character per slot. "0" leaves the slot challengeable; any
            // other character shows the defeated marker and disables the button.
            if (MainPlayer.mainPlayer.rewardCanBattle.Substring(i, 1) == "0")
            {
                isDieSprite[i].SetActive(false);
                allButton[i].isEnabled = true;
            }
            else
            {
                isDieSprite[i].SetActive(true);
                allButton[i].isEnabled = false;
            }
        }

        // A non-zero cooldown locks refresh and enables accelerate while the timer runs; zero does
        // the reverse and shows a placeholder.
        if (MainPlayer.mainPlayer.rewardColdTime != 0)
        {
            refreshButton.isEnabled = false;
            accelerate.isEnabled = true;
            timeCount.GetComponent<TimeCount>().TimeCountStart(MainPlayer.mainPlayer.rewardColdTime,"刷新冷却: ",TimeCountOver);
        }
        else
        {
            accelerate.isEnabled = false;
            refreshButton.isEnabled = true;
            timeCount.text = "刷新冷却:  - -";
        }
        rewardCanUseCount.text = MainPlayer.mainPlayer.rewardCurrentCount.ToString() + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_rewardCount + MainPlayer.mainPlayer.addRewardCount);
    }

    /// <summary>
    /// 赏金令次数-1
    /// </summary>
    private void RewardReduce()
    {
        // Lowers the local count and repaints it with the same cap formula as RewardPanelIsOpen.
        MainPlayer.mainPlayer.rewardCurrentCount--;
        rewardCanUseCount.text = MainPlayer.mainPlayer.rewardCurrentCount + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_rewardCount + MainPlayer.mainPlayer.addRewardCount);
    }

    void TimeCountOver(object obj=null)
    {
        accelerate.isEnabled = false;
        refreshButton.isEnabled = true;
    }
    #endregion

    private void ResquestEmBattleData(GameObject sender)
    {
        // Everything after the first character of the name is the match id, and the first
        // character is the 1-based position; for example, "1305" gives id 305 and position 1.
        MainPlayer.mainPlayer.rewardBattleHeId = int.Parse(sender.name.Substring(1, sender.name.Length - 1));
        //挑战关卡位置
        MainPlayer.mainPlayer.rewardBattlePos = int.Parse(sender.name.Substring(0, 1));
        if (MainPlayer.mainPlayer.rewardCurrentCount > 0)
        {
            MainPlayer.mainPlayer.currentBattleType =_BaseData.battleType.Reward;
            
            // When the formation panel is missing or has no pets, the controller builds it behind
            // a loading panel; otherwise the existing panel is reshown.
            if (Globe.EmBattlePanel == null)
            {
                Globe.LoadingPanel.SetActive(true);
                Globe.gameCore.SendMessage("EmBattlePanelOpenController");
            }
            else if (MainPlayer.mainPlayer.petInEmBattle.Count == 0)
            {
                Globe.SetLoadingPanelAtive();
                Globe.gameCore.SendMessage("EmBattlePanelOpenController");
            }
            else
            {
                Globe.EmBattlePanel.SetActive(true);
                Globe.EmBattlePanel.SendMessage("EmBattleOpenSucceed");
            }  
        }
        else
        {
            Globe.gameCore.SendMessage("ErrorOpereteController","挑战次数不足");
        }
    }

    void OnDisable()
    {
        // DontRequireReceiver keeps SendMessage from raising an error if MainPanel has no
        // RightFunctionOpen handler.
        Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);        
    }

    void OnDestroy()
    {
        PublicStaticFunction._functionRefresh -= FunctionRefresh;
    }
}
