/*
 * Drives the arena screen. It fills the rank list, the matched opponents and the challenge counter
 * from shared MainPlayer fields, and turns button clicks into state changes plus SendMessage
 * requests to Globe.gameCore. Each request first stores an ArenaIsOpenOrRefresh value in
 * MainPlayer.arenaOpenState, and ArenaIsOpen reads that same value to choose which parts to
 * redraw. Match buttons are enabled or disabled according to the remaining challenge count and the
 * cooldown, which TimeCount runs and ends through TimeCountOver. A static refresh event is hooked
 * in Start and unhooked in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaView : MonoBehaviour {
    /// <summary>
    /// 分配人物头像，人物等级，人物名称
    /// </summary>
    public List<InitHeadImageView> headImageList = new List<InitHeadImageView>();
    /// <summary>
    /// 挑战次数，冷却时间，排名
    /// </summary>
    public UILabel myRank;//排名
    public UILabel challengeCountLabel;//挑战次数
    public UILabel timeColdLabel;//冷却时间
    /// <summary>
    /// 匹配玩家的排名，战斗力，胜场数
    /// </summary>
    public List<UILabel> matchRankList = new List<UILabel>();
    public List<UILabel> matchTacticalList = new List<UILabel>();
    public List<UILabel> matchWinList = new List<UILabel>();

    public UIButton refreshButton;
    public UIButton accelerate;
    public UIButton ruleButton;
    public UIButton closeButton;
    /// <summary>
    /// Buttons are paired with arenaMatchEnemyInfo by index, and ArenaIsOpen renames each one to
    /// its opponent's charId so that SelectArenaEnemy can read the id back from the clicked
    /// object's name.
    /// </summary>
    public List<UIButton> matchEnemyButton = new List<UIButton>();
    /// <summary>
    /// Rank rows are paired by index with allRankName and are only ever activated in this class, so
    /// rows past the current arenaRankName count keep whatever active state they already had.
    /// </summary>
    public List<GameObject> allRankItem = new List<GameObject>();
    public List<UILabel> allRankName = new List<UILabel>();
	
    void Awake() {
        // Parents the panel under the UI camera and resets its local position, scale and rotation,
        // so the prefab sits at the camera origin whatever transform it was spawned with.
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

	void Start () {
        for (int pop = 0; pop < matchEnemyButton.Count; pop++)
        {
            // Every match button shares this one handler; SelectArenaEnemy tells them apart by the
            // clicked GameObject's name.
            UIEventListener.Get(matchEnemyButton[pop].gameObject).onClick += SelectArenaEnemy;
        }
        UIEventListener.Get(ruleButton.gameObject).onClick += OpenRulePanel;
        UIEventListener.Get(refreshButton.gameObject).onClick += RefreshButtonClick;
        UIEventListener.Get(accelerate.gameObject).onClick += AccelerateClick;
        UIEventListener.Get(closeButton.gameObject).onClick += CloseArena;
        //委托事件，刷新消耗和次数变化
        PublicStaticFunction._functionRefresh += FunctionRefresh;
	}

    void CloseArena(GameObject go) {
        // Hiding rather than destroying runs OnDisable but not OnDestroy, so the refresh
        // subscription stays in place. At guide step 49 the guide panel is closed and the main
        // panel is asked to continue the guide.
        if (MainPlayer.mainPlayer.guideStepCount == 49)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.MainPanel.SendMessage("NewPlayerGuideFunction");
        }
        gameObject.SetActive(false);
    }

    //规则窗口
    void OpenRulePanel(GameObject sender) {
        // The rule panel is loaded from Resources once and cached in Globe.RulePanel. Later opens
        // reactivate the cached object, and both paths reinitialise it with 1001.
        if (Globe.RulePanel == null)
        {
            Globe.RulePanel = Instantiate(Resources.Load("Prefab/RulePanel")) as GameObject;
            Globe.RulePanel.GetComponent<InitRulePanel>().InitRule(1001);
        }
        else
        {
            Globe.RulePanel.SetActive(true);
            Globe.RulePanel.GetComponent<InitRulePanel>().InitRule(1001);
        }
    }

    /// <summary>
    /// 刷新委托事件
    /// </summary>
    void FunctionRefresh() {
        //挑战次数
        if (challengeCountLabel != null) challengeCountLabel.text = "挑战次数：" + MainPlayer.mainPlayer.arenaCurrentCount + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_arenaCount);
        //匹配按钮是否能操作
        if (MainPlayer.mainPlayer.arenaColdTime == 0)
        {
            // Buttons are only ever enabled here, and only when the cooldown is zero. A nonzero
            // cooldown leaves them as they were, and null entries are skipped.
            for (int pop = 0; pop < matchEnemyButton.Count; pop++)
            {
                if (matchEnemyButton[pop] != null)
                    matchEnemyButton[pop].isEnabled = true;
            }
        }
    }

    //刷新窗口
    public void RefreshButtonClick(GameObject sender) {
        // The state is stored before gameCore is messaged. ArenaIsOpen reads it as RefreshMatch
        // and redraws only the rank list and opponents. The loading panel is shown here.
        MainPlayer.mainPlayer.arenaOpenState = _BaseData.ArenaIsOpenOrRefresh.RefreshMatch;
        Globe.gameCore.SendMessage("ArenaOpenController");
        Globe.LoadingPanel.SetActive(true);
    }
    //加速冷却
    void AccelerateClick(GameObject sender) {
        // Unlike a refresh, this also sets httpConnectType and shows no loading panel. In the
        // RefreshColdTime state, ArenaIsOpen re-enables the match buttons and restarts the
        // countdown.
        MainPlayer.mainPlayer.arenaOpenState = _BaseData.ArenaIsOpenOrRefresh.RefreshColdTime;
        MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.refreshArenaColdTime;
        Globe.gameCore.SendMessage("ArenaOpenController");
    }
    //选择竞技场对手
    void SelectArenaEnemy(GameObject sender) {
        MainPlayer.mainPlayer.arenaOpenState = _BaseData.ArenaIsOpenOrRefresh.Open;
        // The button name holds the opponent charId written by ArenaIsOpen. int.Parse throws if
        // the name is not numeric.
        MainPlayer.mainPlayer.arenaHeId = int.Parse(sender.name);
        // With no challenges left, nothing opens and an error message is sent to gameCore instead.
        if (MainPlayer.mainPlayer.arenaCurrentCount > 0)
        {
            MainPlayer.mainPlayer.currentBattleType = _BaseData.battleType.Arena;
            // The embattle panel is requested from gameCore when it does not exist yet or when
            // petInEmBattle is empty. Otherwise the cached panel is reactivated and told that it
            // opened.
            if (Globe.EmBattlePanel == null)
            {
                Globe.SetLoadingPanelAtive();
                Globe.gameCore.SendMessage("EmBattlePanelOpenController");
            }
            else
            {
                if (MainPlayer.mainPlayer.petInEmBattle.Count == 0) 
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
        }
        else 
        {
            Globe.gameCore.SendMessage("ErrorOpereteController",(object)"挑战次数不足");
        }
    }

    //开始竞技场战斗
    void ArenaBattleStart() {
        // Not called inside this class. It disables every opponent, spends one challenge without
        // going below zero, restarts the cooldown with the fixed value 300 and enables accelerate.
        for (int pop = 0; pop < matchEnemyButton.Count; pop++)
        {
            matchEnemyButton[pop].isEnabled = false;
        }
        if (MainPlayer.mainPlayer.arenaCurrentCount > 0)
            MainPlayer.mainPlayer.arenaCurrentCount--;

        // Example: with 4 challenges before the battle and a VIP add_arenaCount of 5, the count
        // drops to 3 and the label reads 挑战次数：3/25, the base limit being 20.
        challengeCountLabel.text = "挑战次数：" + MainPlayer.mainPlayer.arenaCurrentCount + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_arenaCount);
        //冷却时间重置
        timeColdLabel.GetComponent<TimeCount>().TimeCountStart(300, "挑战冷却：", TimeCountOver);
        accelerate.isEnabled = true;
    }

    //竞技场冷却倒计时结束时激活选手按钮
    void TimeCountOver(object obj = null) {
        // The if guards only the loop. Buttons come back only when challenges remain, while
        // accelerate is disabled in every case.
        if (MainPlayer.mainPlayer.arenaCurrentCount>0)
        for (int pop = 0; pop < matchEnemyButton.Count; pop++)
        {
            matchEnemyButton[pop].isEnabled = true;
        }
        accelerate.isEnabled = false;
    }

    //打开竞技场
    void ArenaIsOpen() {
        // This disable runs before the state branches. The Open branch may disable again for a
        // cooldown, and the RefreshColdTime branch enables every button.
        if (MainPlayer.mainPlayer.arenaCurrentCount <= 0)
        {
            for (int pop = 0; pop < matchEnemyButton.Count; pop++)
            {
                matchEnemyButton[pop].isEnabled = false;
            }
        }
        if (MainPlayer.mainPlayer.arenaOpenState == _BaseData.ArenaIsOpenOrRefresh.Open)
        {
            if (MainPlayer.mainPlayer.arenaColdTime > 0)
            {
                for (int pop = 0; pop < matchEnemyButton.Count; pop++)
                {
                    matchEnemyButton[pop].isEnabled = false;
                }
                accelerate.isEnabled = true;
                // The countdown starts from the remaining arenaColdTime rather than the fixed 300
                // used after a battle.
                timeColdLabel.GetComponent<TimeCount>().TimeCountStart(MainPlayer.mainPlayer.arenaColdTime, "挑战冷却：", TimeCountOver);
            }
            else
            {
                accelerate.isEnabled = false;
            }
            //我的排名
            myRank.text = MainPlayer.mainPlayer.myArenaRank.ToString();
            // allRankItem and allRankName must hold at least arenaRankName.Count entries, or
            // indexing throws.
            for (int pop = 0; pop < MainPlayer.mainPlayer.arenaRankName.Count; pop++)
            {
                allRankItem[pop].SetActive(true);
                allRankName[pop].text = MainPlayer.mainPlayer.arenaRankName[pop];
            }
            //挑战次数
            challengeCountLabel.text = "挑战次数：" + MainPlayer.mainPlayer.arenaCurrentCount + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_arenaCount);
            //匹配玩家信息
            for (int pop = 0; pop < MainPlayer.mainPlayer.arenaMatchEnemyInfo.Count; pop++)
            {
                // headImageList, matchRankList, matchTacticalList, matchWinList and
                // matchEnemyButton must each hold at least arenaMatchEnemyInfo.Count entries.
                headImageList[pop].InitHeadImage(MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].charJob,MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].charSex,
                    MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].charLevel,MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].charName,MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].vip_level);
                matchRankList[pop].text = MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].rank.ToString();
                matchTacticalList[pop].text = MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].tactical.ToString();
                matchWinList[pop].text = MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].arenaWinCount.ToString();
                matchEnemyButton[pop].name = MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].charId.ToString();
            }
            //新手引导
            if (MainPlayer.mainPlayer.guideStepCount == 45) {
                Globe.guide_View.CloseGuidePanel();
                Globe.guide_View.NewPlayerGuide(matchEnemyButton[0].transform, matchEnemyButton[0].transform.parent,45);
                MainPlayer.mainPlayer.guideStepCount +=1;
            }
            if (MainPlayer.mainPlayer.guideStepCount == 48)
            {
                Globe.guide_View.CloseGuidePanel();
                Globe.guide_View.NewPlayerGuide(closeButton.transform, closeButton.transform.parent, 48);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
        }
        else if (MainPlayer.mainPlayer.arenaOpenState == _BaseData.ArenaIsOpenOrRefresh.RefreshMatch)
        {
            //全排名信息
            for (int pop = 0; pop < MainPlayer.mainPlayer.arenaRankName.Count; pop++)
            {
                // RefreshMatch repeats the rank and opponent filling but leaves the count label,
                // the cooldown and the accelerate button untouched.
                allRankItem[pop].SetActive(true);
                allRankName[pop].text = MainPlayer.mainPlayer.arenaRankName[pop];
            }
            //我的排名
            myRank.text = MainPlayer.mainPlayer.myArenaRank.ToString();
            //匹配玩家信息
            for (int pop = 0; pop < MainPlayer.mainPlayer.arenaMatchEnemyInfo.Count; pop++)
            {
                headImageList[pop].InitHeadImage(MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].charJob, MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].charSex,
                    MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].charLevel, MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].charName,MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].vip_level);
                matchRankList[pop].text = MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].rank.ToString();
                matchTacticalList[pop].text = MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].tactical.ToString();
                matchWinList[pop].text = MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].arenaWinCount.ToString();
                matchEnemyButton[pop].name = MainPlayer.mainPlayer.arenaMatchEnemyInfo[pop].charId.ToString();
            }

        }
        //打开冷却时间
        else if (MainPlayer.mainPlayer.arenaOpenState == _BaseData.ArenaIsOpenOrRefresh.RefreshColdTime)
        {
            // Every match button is enabled and accelerate is disabled, then the countdown
            // restarts from whatever arenaColdTime now holds.
            for (int pop = 0; pop < matchEnemyButton.Count; pop++)
            {
                matchEnemyButton[pop].isEnabled = true;
            }
            accelerate.isEnabled = false;
            timeColdLabel.GetComponent<TimeCount>().TimeCountStart(MainPlayer.mainPlayer.arenaColdTime, "挑战冷却：", TimeCountOver);
        }
    }

    void OnDisable() { 
        // DontRequireReceiver keeps SendMessage from logging an error if nothing on the main panel
        // has RightFunctionOpen.
        Globe.MainPanel.SendMessage("RightFunctionOpen",SendMessageOptions.DontRequireReceiver);
    }

    void OnDestroy() {
        // Removes the static handler, so the event stops invoking FunctionRefresh on this
        // destroyed view.
        PublicStaticFunction._functionRefresh -= FunctionRefresh;
    }
}
