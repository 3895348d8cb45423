/*
 * Runs the guild building screen and its battle replay. The view attaches itself to the UI camera,
 * adds looping effects to five building buttons, and restarts ChangeMagicQueue every frame so
 * those effects draw at the right NGUI depth. Each player action shows the loading panel and sends
 * a named message to Globe.gameCore, and the matching Succeed method then hides that panel and
 * refreshes the labels from MainPlayer.mainPlayer. The replay moves a runner effect through
 * wayPoints with iTween; its oncomplete callback MoveToWayPoint and the coroutine BattleMagicOver
 * take turns stage by stage, sharing pointIndex, until a stage is lost or all eight are done, and
 * then ShowAccount opens the result panel.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// The building buttons must be named with their numeric building id, because BuildPanelOpen parses
/// sender.name into buildType_id, and OpenBuildingSucceed and EnterBuilding switch on ids 341001 to
/// 341008.
/// </summary>
public class UnionBuildView :MonoBehaviour {
	public UIButton expeditionButton;
    public UIButton BoardroomButton;
    public UIButton DevelopmentCenterButton;
    public UIButton UnionShopButton;
    public UIButton FortBarbetteButton;
    public UIButton GoldPoolButton;
    public UIButton MilitaryCampButton;
    public UIButton TrainingFieldButton;
    public UIButton closeButton;
    /// <summary>
    /// The replay uses this list in stage order: stage k (from 1) plays at allButtonList[k-1].
    /// BattleMagicOver also re-enables the first eight entries, so the list needs at least eight
    /// buttons.
    /// </summary>
    public List<UIButton> allButtonList=new List<UIButton>();
    public GameObject buildPanel;
    public UILabel buildNameLabel;
    public UISprite buildIcon;
    public UILabel buildDescribe;
    public UILabel getGoldLabel;
    public UILabel tacticalLabel;
    public UIButton enterButton;
    public UIButton defendButton;
    /// <summary>
    /// Effect instances made once in Start and parented to their buttons. ChangeMagicQueue walks
    /// their children every frame, so all five must exist before it first runs.
    /// </summary>
    private GameObject goldPoolMagic;
    private GameObject developmentCenterMagic;
    private GameObject boardroomMagic;
    private GameObject militaryCampMagic;
    private GameObject expeditionMagic;
    
    public GameObject unionBattleRewardObj;
    public UILabel unionNameLabel;
    public UILabel activityDescribeLabel;
    public UILabel rewardGoldLabel;
    public UILabel rewardCouponLabel;
    /// <summary>
    /// Reward item slots filled in order from a drop config's drop_item entries. There must be at
    /// least as many slots as drop entries, because each entry is written to getItemList[_count]
    /// with no bounds check.
    /// </summary>
    public List<InitEquipItemView>getItemList=new List<InitEquipItemView>();
    public UIButton joinButton;
    public UIButton battlePlayBackButton;
    public UIButton getRewardButton;
    public UILabel joinCountLabel;
    /// <summary>
    /// The runner effect that moves between waypoints in the replay. It is created on the first
    /// replay and then reused: later replays reactivate it and move it back to wayPoints[0].
    /// </summary>
    private GameObject runManMagic;
    /// <summary>
    /// Replay path. wayPoints[0] is the start, and wayPoints[k] is where the runner stops for stage
    /// k. The replay reaches index 8, so at least nine points are needed, and they must share a
    /// parent because positions are copied as local positions.
    /// </summary>
    public Transform[] wayPoints;
    /// <summary>
    /// Fight effect shown at the current stage's building. It is created once, then moved and
    /// toggled for each stage.
    /// </summary>
    private GameObject battleMagic;
    /// <summary>
    /// Index of the waypoint the runner is heading to. It is reset to 1 when a replay starts and
    /// raised in MoveToWayPoint up to 9, which BattleMagicOver treats as the end. Example: after
    /// the first arrival it becomes 2, so BattleMagicOver reads result [0] and button [0].
    /// </summary>
    private int pointIndex=1;
    /// <summary>
    /// Markers left on the buildings of won stages during a replay. They are destroyed together
    /// when the replay ends, but the list itself is never cleared.
    /// </summary>
    private List<GameObject> allOverMagic=new List<GameObject>();
	/// <summary>
	/// Puts the view under the UI camera and resets its local transform, so it appears at the
	/// camera's origin at unit scale whatever the prefab's own placement.
	/// </summary>
	void Awake () {
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        
    }

    /// <summary>
    /// Each effect is copied from the prefabs already loaded in Globe.allSceneMagicObject, placed
    /// as a child of its button, turned -90 degrees on X, and scaled by 200 inside the button's
    /// local space. The offsets are different for each building.
    /// </summary>
    void Start()
    {
        // The null checks stop a second Start-style pass from creating duplicate effects on the
        // buttons.
        if (goldPoolMagic == null)
        {
            goldPoolMagic = (GameObject)Instantiate(Globe.allSceneMagicObject["T220031"]);
            goldPoolMagic.transform.parent = GoldPoolButton.transform;
            goldPoolMagic.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
            goldPoolMagic.transform.localPosition = new Vector3(0f, 0f, 0f);
            goldPoolMagic.transform.localScale = new Vector3(200f, 200f, 200f);

        }
        if (developmentCenterMagic == null)
        {
            developmentCenterMagic = (GameObject)Instantiate(Globe.allSceneMagicObject["T220032"]);
            developmentCenterMagic.transform.parent = DevelopmentCenterButton.transform;
            developmentCenterMagic.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
            developmentCenterMagic.transform.localPosition = new Vector3(0f, 100f, 0f);
            developmentCenterMagic.transform.localScale = new Vector3(200f, 200f, 200f);

        }
        if (boardroomMagic == null)
        {
            boardroomMagic = (GameObject)Instantiate(Globe.allSceneMagicObject["T220033"]);
            boardroomMagic.transform.parent = BoardroomButton.transform;
            boardroomMagic.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
            boardroomMagic.transform.localPosition = new Vector3(0f, 0f, 0f);
            boardroomMagic.transform.localScale = new Vector3(200f, 200f, 200f);

        }
        if (militaryCampMagic == null)
        {
            militaryCampMagic = (GameObject)Instantiate(Globe.allSceneMagicObject["T220034"]);
            militaryCampMagic.transform.parent = MilitaryCampButton.transform;
            militaryCampMagic.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
            militaryCampMagic.transform.localPosition = new Vector3(0f, 27f, 0f);
            militaryCampMagic.transform.localScale = new Vector3(200f, 200f, 200f);

        }
        if (expeditionMagic == null)
        {
            expeditionMagic = (GameObject)Instantiate(Globe.allSceneMagicObject["T220035"]);
            expeditionMagic.transform.parent = expeditionButton.transform;
            expeditionMagic.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
            expeditionMagic.transform.localPosition= new Vector3(-27f, -48f, 0f);
            expeditionMagic.transform.localScale=new Vector3(200f, 200f, 200f);

        }
        // Starts the render queue fix right away; LateUpdate then restarts it every frame.
        StartCoroutine("ChangeMagicQueue");

        // All eight building buttons share one handler; BuildPanelOpen tells them apart only by
        // the button GameObject's name.
        UIEventListener.Get(expeditionButton.gameObject).onClick += BuildPanelOpen;
        UIEventListener.Get(BoardroomButton.gameObject).onClick += BuildPanelOpen;
        UIEventListener.Get(DevelopmentCenterButton.gameObject).onClick += BuildPanelOpen;
        UIEventListener.Get(FortBarbetteButton.gameObject).onClick += BuildPanelOpen;
        UIEventListener.Get(GoldPoolButton.gameObject).onClick += BuildPanelOpen;
        UIEventListener.Get(MilitaryCampButton.gameObject).onClick += BuildPanelOpen;
        UIEventListener.Get(TrainingFieldButton.gameObject).onClick += BuildPanelOpen;
        UIEventListener.Get(UnionShopButton.gameObject).onClick += BuildPanelOpen;
        UIEventListener.Get(enterButton.gameObject).onClick += EnterBuilding;
        UIEventListener.Get(defendButton.gameObject).onClick += DefenderBuilding;

        // The battle controls are wired here, but whether each one is visible is decided later by
        // UnionBattleOpen or ShowResultOpenSucceed.
        UIEventListener.Get(getRewardButton.gameObject).onClick += GetRewardButtonClick;
        UIEventListener.Get(battlePlayBackButton.gameObject).onClick += BattlePlayBackButtonButtonClick;
        UIEventListener.Get(joinButton.gameObject).onClick += JoinOrChanelActivity;

    }
    /// <summary>
    /// Creates the shared expedition panel from its prefab on first use and only reactivates it
    /// after that. Either way it then sends OpenSucceed so the panel fills itself in.
    /// </summary>
    void ExpeditionButtonClick(GameObject sender)
    {
        if (Globe.ExpeditionSelectBossPanel == null)
        {
            Globe.ExpeditionSelectBossPanel = (GameObject)Instantiate(Resources.Load("Prefab/ExpeditionSelectBossPanel"));
        }
        else
        {
            Globe.ExpeditionSelectBossPanel.SetActive(true);
        }
        if (Globe.ExpeditionSelectBossPanel != null)
        {
            Globe.ExpeditionSelectBossPanel.SendMessage("OpenSucceed");
        }
    }
    /// <summary>
    /// Hides the battle reward panel so the screen opens on the buildings alone.
    /// </summary>
    void OpenUnionBuildSucceed()
    {
        unionBattleRewardObj.SetActive(false);
    }
    /// <summary>
    /// Starts the building detail request: it stores the id taken from the clicked button's name,
    /// shows the loading panel, and asks gameCore to fetch the data. OpenBuildingSucceed finishes
    /// the flow and hides the loading panel.
    /// </summary>
    void BuildPanelOpen(GameObject sender)
    {
        Globe.SetLoadingPanelAtive();
        // int.Parse throws if a button's name is not an integer, and then the request is never
        // sent.
        MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id = int.Parse(sender.name);
        Globe.gameCore.SendMessage("OpenUnionBuildingController");
    }
    /// <summary>
    /// Restarts ChangeMagicQueue every frame, so each effect's render queue keeps following the
    /// panel's startingRenderQueue if that changes.
    /// </summary>
    void LateUpdate()
    {
        StartCoroutine("ChangeMagicQueue");
    }
    /// <summary>
    /// Sets every effect child's first material to the panel's startingRenderQueue + 2, which puts
    /// the particles in NGUI's draw order next to this panel's widgets. It waits 0.1 s first, so
    /// the values are applied a little after the frame that started it.
    /// </summary>
    IEnumerator ChangeMagicQueue()
    {
        yield return new WaitForSeconds(0.1f);
        foreach (Transform _obj in goldPoolMagic.transform)
        {
            // The panel component is looked up again for each child; the value is the same for
            // every effect.
            _obj.GetComponent<ParticleRenderer>().materials[0].renderQueue = gameObject.GetComponent<UIPanel>().startingRenderQueue + 2;
        }
        foreach (Transform _obj in developmentCenterMagic.transform)
        {
            _obj.GetComponent<ParticleRenderer>().materials[0].renderQueue = gameObject.GetComponent<UIPanel>().startingRenderQueue + 2;
        }
        foreach (Transform _obj in boardroomMagic.transform)
        {
            // The boardroom effect has one child named t03 that is drawn by a plain renderer
            // rather than a ParticleRenderer, so that child is handled through renderer.
            if (_obj.name == "t03")
            {
                _obj.renderer.materials[0].renderQueue = gameObject.GetComponent<UIPanel>().startingRenderQueue + 2;
            }
            else
            {
                _obj.GetComponent<ParticleRenderer>().materials[0].renderQueue = gameObject.GetComponent<UIPanel>().startingRenderQueue + 2;
            }
        }
        foreach (Transform _obj in militaryCampMagic.transform)
        {
            _obj.GetComponent<ParticleRenderer>().materials[0].renderQueue = gameObject.GetComponent<UIPanel>().startingRenderQueue + 2;
        }
        foreach (Transform _obj in expeditionMagic.transform)
        {
            _obj.GetComponent<ParticleRenderer>().materials[0].renderQueue = gameObject.GetComponent<UIPanel>().startingRenderQueue + 2;
        }
    }
    /// <summary>
    /// Reply to OpenUnionBuildingController. It hides the loading panel, sets the defend and enter
    /// buttons for the building type, and fills the detail labels from both building configs before
    /// showing the panel.
    /// </summary>
    void OpenBuildingSucceed()
    {
        Globe.SetLoadingPanelInAtive();
        // The defend button is enabled only while isCurrentDefender is 0; any other value leaves
        // it greyed out.
        if (MainPlayer.mainPlayer.isCurrentDefender == 0)
        {
            defendButton.isEnabled = true;
        }
        else
        {
            defendButton.isEnabled = false;
        }
        // The level config key joins the building id and the guild level as text before parsing.
        // Example: id 341004 with level 3 gives "3410043", so the key is 3410043; level 10 gives
        // 34100410. A missing key throws KeyNotFoundException before the panel is shown.
        _BaseData.UnionBuildingLvConf config = _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse((MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id.ToString() + MainPlayer.mainPlayer.myUnionData.union_Lv.ToString()))];
        _BaseData.UnionBuildingConf buildingConfig = _BaseData.BaseData.dict_UnionBuildConfig[MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id];
        // Ids 341001 to 341003 have no enter action, so the enter button is hidden and the defend
        // button is centred at x 0. The other types show the enter button and move defend to x 89
        // to sit beside it.
        switch (MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id)
        {
            // These three cases make the same changes and differ only in the id.
            case 341001:
                enterButton.gameObject.SetActive(false);
                defendButton.transform.localPosition = new Vector3(0f,-230f,0f);
                break;
            case 341002:
                enterButton.gameObject.SetActive(false);
                defendButton.transform.localPosition = new Vector3(0f, -230f, 0f);
                break;
            case 341003:
                enterButton.gameObject.SetActive(false);
                defendButton.transform.localPosition = new Vector3(0f, -230f, 0f);
                break;
            // The 341004 to 341006 cases also re-enable the enter button and put back its standard
            // label, because the button is shared and earlier building types may have changed it.
            case 341004:
                enterButton.gameObject.SetActive(true);
                enterButton.isEnabled = true;
                enterButton.transform.Find("Label").GetComponent<UILabel>().text = "进 入";
                defendButton.transform.localPosition = new Vector3(89f, -230f, 0f);
                break;
            case 341005:
                enterButton.gameObject.SetActive(true);
                enterButton.isEnabled = true;
                enterButton.transform.Find("Label").GetComponent<UILabel>().text = "进 入";
                defendButton.transform.localPosition = new Vector3(89f, -230f, 0f);
                break;
            case 341006:
                enterButton.gameObject.SetActive(true);
                enterButton.isEnabled = true;
                enterButton.transform.Find("Label").GetComponent<UILabel>().text = "进 入";
                defendButton.transform.localPosition = new Vector3(89f, -230f, 0f);
                break;
            // The 341007 and 341008 cases only change the label and do not touch isEnabled, so the
            // button keeps whatever enabled state it already had.
            case 341007:
                defendButton.transform.localPosition = new Vector3(89f, -230f, 0f);
                enterButton.transform.Find("Label").GetComponent<UILabel>().text = "每日工资";
                enterButton.gameObject.SetActive(true);
                break;
            case 341008:
                enterButton.gameObject.SetActive(true);
                defendButton.transform.localPosition = new Vector3(89f, -230f, 0f);
                enterButton.transform.Find("Label").GetComponent<UILabel>().text = "训练场";
                break;
            default:
                break;
        }
        buildNameLabel.text = buildingConfig.buildName;
        buildIcon.spriteName = buildingConfig.buildIcon;
        buildDescribe.text = buildingConfig.buildDescribe;
        // Shows the building's base defence value from the level config, then the defender value
        // in parentheses. Example: tactical 500 and defender value 120 give the suffix
        // "+500(+120)".
        tacticalLabel.text= "守卫战力 : +"+config.tactical.ToString()+"(+"+MainPlayer.mainPlayer.currentRequestUnionBuildingData.unionBuildingDefenderTactical+")";
        getGoldLabel.text = config.outPutGold.ToString();
        buildPanel.SetActive(true);
    }
    /// <summary>
    /// Acts on the building whose details are open, using the buildType_id that BuildPanelOpen
    /// stored. Types 341001 to 341003 reach the default case and do nothing.
    /// </summary>
    void EnterBuilding(GameObject sender)
    {
        switch (MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id)
        {
            case 341004:
                // Only members with unionJob 1 may go on. Everyone else gets a tip through
                // MainPanel's OpereteTips, sent a list of the message text and "0", and the method
                // returns without opening anything.
                if (MainPlayer.mainPlayer.unionJob != 1)
                {
                    List<string> _list = new List<string>();
                    _list.Add("异域远征只有会长能进入");
                    _list.Add("0");
                    Globe.MainPanel.SendMessage("OpereteTips", _list);
                    return;
                }
                if (Globe.ExpeditionSelectBossPanel == null)
                {
                    Globe.ExpeditionSelectBossPanel = (GameObject)Instantiate(Resources.Load("Prefab/ExpeditionSelectBossPanel"));
                }
                else
                {
                    Globe.ExpeditionSelectBossPanel.SetActive(true);
                }
                if (Globe.ExpeditionSelectBossPanel != null)
                {
                    Globe.ExpeditionSelectBossPanel.SendMessage("OpenSucceed");
                }
                break;
            case 341005:
               
                // The shop, research, pay and training cases pass a null sender to MyUnionView's
                // own click handlers, as though those buttons had been clicked there.
                Globe.MyUnionPanel.GetComponent<MyUnionView>().ResearchCenterOpen(null);
                break;
            case 341006:
           
                Globe.MyUnionPanel.GetComponent<MyUnionView>().UnionShopOpen(null);
                break;
            case 341007:
                Globe.MyUnionPanel.GetComponent<MyUnionView>().MainGetGoldButtonClick(null);
                break;
            case 341008:
                Globe.MyUnionPanel.GetComponent<MyUnionView>().MainStarSoulStudyButtonClick(null);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Asks gameCore to register the player as a defender of the current building. The loading
    /// panel stays up until DefenderSucceed hides it.
    /// </summary>
    void DefenderBuilding(GameObject sender)
    {
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("DefenderBuildingController");
    }
    /// <summary>
    /// Reply to DefenderBuildingController. It rebuilds the defence label from the same keys as
    /// OpenBuildingSucceed so the new defender value shows, and greys out the defend button so the
    /// request can't be sent again.
    /// </summary>
    void DefenderSucceed()
    {
        Globe.SetLoadingPanelInAtive();
        
         // Uses the same id-plus-level key as OpenBuildingSucceed; see the example there.
         _BaseData.UnionBuildingLvConf config = _BaseData.BaseData.dict_UnionBuildLvConfig[int.Parse((MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id.ToString() + MainPlayer.mainPlayer.myUnionData.union_Lv.ToString()))];
        tacticalLabel.text = "守卫战力 : +" + config.tactical.ToString() + "(+" + MainPlayer.mainPlayer.currentRequestUnionBuildingData.unionBuildingDefenderTactical + ")";
        defendButton.isEnabled = false;
    }
    /// <summary>
    /// Sets the reward panel up before the battle: only the join button is visible, the opposing
    /// guild's name and the event text come from the current activity id, and the rewards shown are
    /// always those of drop config 1001.
    /// </summary>
    void UnionBattleOpen()
    {
        joinButton.gameObject.SetActive(true);
        battlePlayBackButton.gameObject.SetActive(false);
        getRewardButton.gameObject.SetActive(false);
        unionNameLabel.text = MainPlayer.mainPlayer.againstUnionName;
        activityDescribeLabel.text = _BaseData.BaseData.dict_UnionActivityTimeConfig[MainPlayer.mainPlayer.unionActivityCurrentId].activityDescribe;
        // The join button's GameObject name stores the join state, "noJoin" or "haveJoin", and
        // JoinOrChanelActivity reads it back. The player counts as joined when their charID is in
        // joinActivityUnionCharId.
        if (MainPlayer.mainPlayer.joinActivityUnionCharId.IndexOf(MainPlayer.mainPlayer.charID) == -1)
        {
            joinButton.transform.Find("Label").GetComponent<UILabel>().text = "参 战";
            joinButton.name = "noJoin";
        }
        else
        {
            joinButton.transform.Find("Label").GetComponent<UILabel>().text = "取消参战";
            joinButton.name = "haveJoin";
        }
      
        // The gold label reads the gold field and the second label reads the donate field of drop
        // config 1001. ShowResultOpenSucceed reads coupon instead.
        rewardGoldLabel.text = _BaseData.BaseData.dict_UnionDropConfig[1001].gold.ToString();
            rewardCouponLabel.text = _BaseData.BaseData.dict_UnionDropConfig[1001].donate.ToString();
       
        // Every slot is hidden first, so slots left over from a longer drop list do not stay
        // visible.
        for (int i = 0; i < getItemList.Count; i++)
        {
            getItemList[i].gameObject.SetActive(false);
        }
        int _count = 0;
            // Only the first drop id in dropList is used. Each drop_item entry gives an item key
            // and an amount to the next slot in order.
            foreach (var _itemDate in _BaseData.BaseData.dict_DropConfig[_BaseData.BaseData.dict_UnionDropConfig[1001].dropList[0]].drop_item)
            {
                getItemList[_count].gameObject.SetActive(true);
                getItemList[_count].InitItem(_itemDate.Key, _itemDate.Value);

                _count += 1;
            }
        // Sets the join count label from the list size. JoinExpeditionSucceed and
        // ChanelExpeditionSucceed later change it by parsing this text.
        joinCountLabel.text = MainPlayer.mainPlayer.joinActivityUnionCharId.Count.ToString();
        unionBattleRewardObj.SetActive(true);
    }
    /// <summary>
    /// Sends a join or a cancel request to gameCore, chosen by the button name that UnionBattleOpen
    /// or an earlier reply set. Any other name does nothing and leaves the loading panel hidden.
    /// </summary>
    void JoinOrChanelActivity(GameObject sender)
    {
        if (sender.name == "noJoin")
        {
            Globe.SetLoadingPanelAtive();
            Globe.gameCore.SendMessage("JoinExpeditionController");
        }
        else if (sender.name == "haveJoin")
        {
            Globe.SetLoadingPanelAtive();
            Globe.gameCore.SendMessage("ChanelExpeditionController");
        }
    }
    /// <summary>
    /// Reply to the join request. It switches the button to its cancel state and adds one to the
    /// shown count without reading the list again. Example: "12" becomes "13".
    /// </summary>
    void JoinExpeditionSucceed()
    {
        Globe.SetLoadingPanelInAtive();
        joinButton.transform.Find("Label").GetComponent<UILabel>().text = "取消参战";
        joinButton.name = "haveJoin";
        // The label must still hold the plain integer set by UnionBattleOpen; other text makes
        // int.Parse throw.
        joinCountLabel.text = (int.Parse(joinCountLabel.text) + 1).ToString();
    }
    /// <summary>
    /// Reply to the cancel request. It is the reverse of JoinExpeditionSucceed: the button goes
    /// back to "noJoin" and the shown count goes down by one.
    /// </summary>
    void ChanelExpeditionSucceed()
    {
        Globe.SetLoadingPanelInAtive();
        joinButton.transform.Find("Label").GetComponent<UILabel>().text = "参 战";
        joinButton.name = "noJoin";
        joinCountLabel.text = (int.Parse(joinCountLabel.text) - 1).ToString();
    }
    /// <summary>
    /// Sets the reward panel up after the battle: the join button is replaced by the replay and
    /// reward buttons, and the texts come from the stored battle result, not the current activity.
    /// </summary>
    void ShowResultOpenSucceed()
    {
        joinButton.gameObject.SetActive(false);
        battlePlayBackButton.gameObject.SetActive(true);
        getRewardButton.gameObject.SetActive(true);
        activityDescribeLabel.text = _BaseData.BaseData.dict_UnionActivityTimeConfig[MainPlayer.mainPlayer.unionBattleResultId].activityDescribe;
        unionNameLabel.text = MainPlayer.mainPlayer.unionBattleResultUnionName;
        joinCountLabel.text = MainPlayer.mainPlayer.unionBattleResultCount.ToString();
        // A win means eight stage results with the last one "1". Any shorter list, such as one
        // that stops at stage five, or a final entry other than "1", takes the 1002 rewards.
        if (MainPlayer.mainPlayer.unionBattleResultList.Count == 8 && MainPlayer.mainPlayer.unionBattleResultList[MainPlayer.mainPlayer.unionBattleResultList.Count - 1] == "1")
        {
            rewardGoldLabel.text = _BaseData.BaseData.dict_UnionDropConfig[1001].gold.ToString();
            rewardCouponLabel.text = _BaseData.BaseData.dict_UnionDropConfig[1001].coupon.ToString();
            for (int i = 0; i < getItemList.Count; i++)
            {
                getItemList[i].gameObject.SetActive(false);
            }
            int _count = 0;
                foreach (var _itemDate in _BaseData.BaseData.dict_DropConfig[_BaseData.BaseData.dict_UnionDropConfig[1001].dropList[0]].drop_item)
                {
                    getItemList[_count].gameObject.SetActive(true);
                    getItemList[_count].InitItem(_itemDate.Key, _itemDate.Value);
                    _count += 1;
                }
        }
        else
        {
            rewardGoldLabel.text = _BaseData.BaseData.dict_UnionDropConfig[1002].gold.ToString();
            rewardCouponLabel.text = _BaseData.BaseData.dict_UnionDropConfig[1002].coupon.ToString();
            for (int i = 0; i < getItemList.Count; i++)
            {
                getItemList[i].gameObject.SetActive(false);
            }
            int _count = 0;
                 foreach (var _itemDate in _BaseData.BaseData.dict_DropConfig[_BaseData.BaseData.dict_UnionDropConfig[1002].dropList[0]].drop_item)
                {
                    getItemList[_count].gameObject.SetActive(true);
                    getItemList[_count].InitItem(_itemDate.Key, _itemDate.Value);

                    _count += 1;
                }
        }
        unionBattleRewardObj.SetActive(true);
    }
    /// <summary>
    /// Rewards are not given here; the button opens the main panel's mail view, passing a null
    /// sender.
    /// </summary>
    void GetRewardButtonClick(GameObject sender)
    {
        Globe.MainPanel.GetComponent<MainView>().EmailOpen(null);
    }
    /// <summary>
    /// Starts the animated replay. Every control that could interrupt it is disabled until
    /// BattleMagicOver turns them back on.
    /// </summary>
    void BattlePlayBackButtonButtonClick(GameObject sender)
    {
        // The runner always starts from wayPoints[0] and heads to wayPoints[1] first.
        pointIndex = 1;
        battlePlayBackButton.isEnabled = false;
        getRewardButton.isEnabled = false;
        closeButton.isEnabled = false;
        // An empty Globe.allMagicObject means the skill effect bundle has not been loaded yet. The
        // download callback LoadSkillMagicComplete then starts the runner itself, so only one of
        // the two paths runs for each click.
        if (Globe.allMagicObject.Count == 0)
        {
            Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath+Globe.StringEncryption("AllSkillMagic")+".unity3d",LoadSkillMagicComplete,null);
        }
        else
        {
            // The runner is created once and after that reused. In both cases its rotation and
            // start point are reset so a repeated replay begins in the same state.
            if (runManMagic == null)
            {
                runManMagic = (GameObject)Instantiate(Globe.allMagicObject["T230093"]);
                runManMagic.transform.parent = wayPoints[0].transform.parent;
                runManMagic.transform.localPosition = wayPoints[0].transform.localPosition;
                runManMagic.transform.localEulerAngles = new Vector3(-90f, 0f, -180f);
                // iTween moves the runner in a straight line to wayPoints[pointIndex] at speed 0.4
                // and then calls MoveToWayPoint on this GameObject, which continues the stage
                // loop.
                iTween.MoveTo(runManMagic, iTween.Hash("position", wayPoints[pointIndex], "speed", 0.4F, "movetopath", true, "easetype", "linear", "oncomplete", "MoveToWayPoint", "oncompletetarget", gameObject));
            }
            else
            {
                runManMagic.SetActive(true);
                runManMagic.transform.localEulerAngles = new Vector3(-90f, 0f, -180f);
                runManMagic.transform.localPosition = wayPoints[0].transform.localPosition;
                iTween.MoveTo(runManMagic, iTween.Hash("position", wayPoints[pointIndex], "speed", 0.4F, "movetopath", true, "easetype", "linear", "oncomplete", "MoveToWayPoint", "oncompletetarget", gameObject));
            }
            // The opening effect plays at the same time as the runner's first move.
            StartCoroutine("PlayStartMagic");
        }
    }
    /// <summary>
    /// Download callback. It copies the listed prefabs from the bundle into Globe.allMagicObject
    /// under their asset names and then starts the runner the same way as the click handler.
    /// </summary>
    void LoadSkillMagicComplete(WWW www,object _obj)
    {
        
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
        catch (Exception _e)
        {
            // Dictionary.Add throws on a key that is already there. The first failure is logged
            // and every Add after it in the block is skipped, while the entries added before it
            // stay in the dictionary.
            Debug.Log(_e.Message);
        }
        // Unload(false) frees the bundle itself but keeps the objects already loaded from it, so
        // the prefabs stored above stay usable.
        www.assetBundle.Unload(false);
        // The runner prefab must have been added above; if its key is missing, this lookup throws
        // and the replay never starts.
        if (runManMagic==null)
        {
            runManMagic = (GameObject)Instantiate(Globe.allMagicObject["T230093"]);
            runManMagic.transform.parent = wayPoints[0].transform.parent;
            runManMagic.transform.localPosition = wayPoints[0].transform.localPosition;
            runManMagic.transform.localEulerAngles = new Vector3(-90f, 0f,-180f);
            iTween.MoveTo(runManMagic, iTween.Hash("position", wayPoints[pointIndex], "speed", 0.4f, "movetopath", true, "easetype", "linear", "oncomplete", "MoveToWayPoint", "oncompletetarget", gameObject));
        }
        else
        {
            runManMagic.SetActive(true);
            runManMagic.transform.localEulerAngles = new Vector3(-90f,0f,-180f);
            runManMagic.transform.localPosition = wayPoints[0].transform.localPosition;
            iTween.MoveTo(runManMagic, iTween.Hash("position", wayPoints[pointIndex], "speed", 0.4f, "movetopath", true, "easetype", "linear", "oncomplete", "MoveToWayPoint", "oncompletetarget", gameObject));
        }
        StartCoroutine("PlayStartMagic");
    }
    /// <summary>
    /// Hides the reward panel so the replay plays on the bare building view. It places the opening
    /// effect at the view's world position and attaches a setTime component to it.
    /// </summary>
    IEnumerator PlayStartMagic()
    {
        unionBattleRewardObj.SetActive(false);
        GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T230108"], gameObject.transform.position, gameObject.transform.rotation);
        obj.transform.localEulerAngles = new Vector3(0f,0f,0f);
        obj.AddComponent<setTime>();
        yield return new WaitForSeconds(2f);
        
    }
    /// <summary>
    /// iTween calls this when the runner arrives. It hides the runner and shows the fight effect at
    /// the building for the stage just reached, which is allButtonList[pointIndex - 1].
    /// </summary>
    void MoveToWayPoint()
    {
        runManMagic.SetActive(false);
        if (battleMagic == null)
        {
            battleMagic = (GameObject)Instantiate(Globe.allMagicObject["T230094"]);
            battleMagic.transform.parent = gameObject.transform;
            // Example: on the first arrival pointIndex is 1, so the fight effect is placed at
            // allButtonList[0].
            battleMagic.transform.localPosition = allButtonList[pointIndex - 1].transform.localPosition;
            battleMagic.transform.localEulerAngles = new Vector3(-90f,0f,0f);
        }
        else
        {
            battleMagic.SetActive(true);
            battleMagic.transform.localPosition = allButtonList[pointIndex - 1].transform.localPosition;
        }
        // pointIndex stops at 9. The arrival at wayPoints[8] moves it from 8 to 9, and
        // BattleMagicOver takes that as the last stage.
        if (pointIndex < 9)
        {
            pointIndex += 1;
        }
        // Started by name, so it can run at the same time as the opening effect coroutine.
        StartCoroutine("BattleMagicOver");
    }
    /// <summary>
    /// After the fight effect has played for 1.5 s, checks the result of the stage just fought,
    /// unionBattleResultList[pointIndex - 2]. "1" marks it won and sends the runner on to the next
    /// point; any other value ends the replay there. The list must have an entry for every stage
    /// played.
    /// </summary>
    IEnumerator BattleMagicOver()
    {
        yield return new WaitForSeconds(1.5f);
        // pointIndex 9 means stage eight has just been fought. Its result only decides whether the
        // won marker is shown before everything is reset.
        if (pointIndex == 9)
        {
            runManMagic.SetActive(false);
            battleMagic.SetActive(false);
            // Example: at pointIndex 9 this reads entry 7, the last stage, and marks
            // allButtonList[7].
            if (MainPlayer.mainPlayer.unionBattleResultList[pointIndex - 2] == "1")
            {
                GameObject dieMagic = (GameObject)Instantiate(Globe.allMagicObject["T230095"]);
                dieMagic.transform.parent = allButtonList[pointIndex - 2].transform;
                dieMagic.transform.localPosition=new Vector3(0f,0f,0f);
                dieMagic.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
                // The short hit effect deletes itself after 0.2 s. The won marker stays until the
                // reset below.
                Destroy(dieMagic, 0.2f);
                GameObject overMagic = (GameObject)Instantiate(Globe.allMagicObject["T230096"]);
                overMagic.transform.parent = allButtonList[pointIndex - 2].transform;
                overMagic.transform.localPosition = new Vector3(0f, 0f, 0f);
                overMagic.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
                allOverMagic.Add(overMagic);
                yield return new WaitForSeconds(0.5f);
            }
            // Gives back every control that BattlePlayBackButtonButtonClick disabled, and the
            // eight building buttons that won stages greyed out.
            battlePlayBackButton.isEnabled = true;
            getRewardButton.isEnabled = true;
            closeButton.isEnabled = true;
            for (int i = 0; i < 8; i++)
            {
                allButtonList[i].isEnabled = true;
            }
            for (int i = 0; i < allOverMagic.Count; i++)
            {
                Destroy(allOverMagic[i]);
            }
            StartCoroutine("ShowAccount");
        }
        else
        {
            
            // A won stage marks the building, greys out its button, and starts the runner towards
            // the next waypoint. The next MoveToWayPoint call repeats the loop.
            if (MainPlayer.mainPlayer.unionBattleResultList[pointIndex - 2] == "1")
            {
                runManMagic.SetActive(true);
                battleMagic.SetActive(false);
                GameObject dieMagic = (GameObject)Instantiate(Globe.allMagicObject["T230095"]);
                dieMagic.transform.parent = allButtonList[pointIndex - 2].transform;
                dieMagic.transform.localPosition = new Vector3(0f, 0f, 0f);
                dieMagic.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
                Destroy(dieMagic, 0.2f);
                GameObject overMagic = (GameObject)Instantiate(Globe.allMagicObject["T230096"]);
                overMagic.transform.parent = allButtonList[pointIndex - 2].transform;
                overMagic.transform.localPosition = new Vector3(0f, 0f, 0f);
                overMagic.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
                allOverMagic.Add(overMagic);
                // Example: with pointIndex 3, entry 1 was the stage just won, so allButtonList[1]
                // is greyed out and the runner heads to wayPoints[3].
                allButtonList[pointIndex - 2].isEnabled = false;
                iTween.MoveTo(runManMagic, iTween.Hash("position", wayPoints[pointIndex], "speed", 0.4f, "movetopath", true, "easetype", "linear", "oncomplete", "MoveToWayPoint", "oncompletetarget", gameObject));
                yield return new WaitForSeconds(0.3f);
                // After the short wait, once the runner is heading past waypoint 5 (the sixth move
                // onwards), its Z rotation goes from -180 to 0, so it faces the other way for the
                // rest of the path.
                if (pointIndex > 5)
                {
                    runManMagic.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
                }
            }
            else
            {
                // A lost stage ends the replay early: both effects are hidden and the same reset
                // and result display as the stage-eight case run.
                runManMagic.SetActive(false);
                battleMagic.SetActive(false);
                battlePlayBackButton.isEnabled = true;
                getRewardButton.isEnabled = true;
                closeButton.isEnabled = true;
                for (int i = 0; i < 8; i++)
                {
                    allButtonList[i].isEnabled = true;
                }
                for (int i = 0; i < allOverMagic.Count; i++)
                {
                    Destroy(allOverMagic[i]);
                }
                StartCoroutine("ShowAccount");
            }
        }
    }
    /// <summary>
    /// Refreshes the reward panel with the final result and then opens the shared account panel.
    /// The panel is created from its prefab the first time and reactivated after that.
    /// </summary>
    IEnumerator ShowAccount()
    {
        // A zero-second wait still moves the rest of the method to a later frame, after the
        // coroutine that started it has finished.
        yield return new WaitForSeconds(0f);
        ShowResultOpenSucceed();
        unionBattleRewardObj.SetActive(true);
        if (Globe.UnionAccountPanel == null)
        {
            Globe.UnionAccountPanel = (GameObject)Instantiate(Resources.Load("Prefab/UnionAccountPanel"));
        }
        else
        {
            Globe.UnionAccountPanel.SetActive(true);
        }
        // The account panel is sent the drop config id and a win flag: [1001, 1] for a win and
        // [1002, 0] otherwise.
        int[] _data = new int[2];
        // Uses the same win test as ShowResultOpenSucceed, so the panel and the rewards shown
        // always agree.
        if (MainPlayer.mainPlayer.unionBattleResultList.Count == 8 && MainPlayer.mainPlayer.unionBattleResultList[MainPlayer.mainPlayer.unionBattleResultList.Count - 1] == "1")
        {
            _data[0] = 1001;
            _data[1] = 1;
            Globe.UnionAccountPanel.SendMessage("OpenSucceed", _data);
        }
        else
        {
            _data[0] = 1002;
            _data[1] = 0;
            Globe.UnionAccountPanel.SendMessage("OpenSucceed", _data);
        }
    }
}
