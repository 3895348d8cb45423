/*
 * Shows the details of the selected adventure scene and the panel with sweep results.
 * AdventureDesPanelOpen fills the labels, enemy slots and drop slots from the base-data tables,
 * keyed by MainPlayer.mainPlayer.currentSelectSceneId. The go button checks power, then either
 * reuses the existing embattle panel or asks gameCore to open it. The sweep buttons only show the
 * loading panel and message gameCore. SweepingBattleOpenSucceed then reads sweepingAcountInfo and
 * sweepingBonusReward from MainPlayer and lays out one or ten result entries. Update animates the
 * slider while changeSliderValue is set, and closing the result panel clears that flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdventureDesView : MonoBehaviour
{
    /// <summary>
    /// Enemy icon slots. AdventureDesPanelOpen shows one per monster in the scene's third monster
    /// group, so the list must hold at least that many.
    /// </summary>
    public List<GameObject> petItem = new List<GameObject>();
    /// <summary>
    /// Drop preview slots, filled in order from the scene's drop1 entries. There must be at least
    /// as many slots as drop entries.
    /// </summary>
    public List<InitEquipItemView> equipItemList = new List<InitEquipItemView>();
    public UIButton closeButton;
    public UILabel sceneName;
    public UILabel sceneDes;
    public UILabel powerUseCount;
    public UILabel canUseCount;
    public GameObject canUseCountLabelObj;
    public UIButton goButton;

    public UIButton sweepingBattleButton;
    public UIButton sweepingBattleTenCountButton;
    public UIButton closeSweepingbattlebutton;
    public UILabel sweepingCouponCountLabel;
    public GameObject SweepingbattleAccountPanel;
    /// <summary>
    /// Sweep result entries. The ten-run layout indexes 0 to 9, so at least ten are needed.
    /// </summary>
    public List<GameObject> SweepingList = new List<GameObject>();
    public GameObject sweepComplete;
    /// <summary>
    /// Bonus reward slots, indexed by a running counter over sweepingBonusReward. There must be at
    /// least as many slots as reward entries.
    /// </summary>
    public List<GameObject> sweepCompleteItem = new List<GameObject>();

    public Transform scrollPanel;
    private UIPanel scrollUiPanel;
    public GameObject instanceObj;
    public UISlider slider;
    /// <summary>
    /// When true, Update keeps raising the slider until it reaches 1.
    /// </summary>
    private bool changeSliderValue;
    /// <summary>
    /// Time.time at the last slider step, used to space the steps at least 0.01 seconds apart.
    /// </summary>
    private float time;
    #region 初始化
    void Awake()
    {
        // Parents the panel to the UI camera and resets its local transform. It then sits at the
        // camera origin at unit scale, whatever its prefab transform was.
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

    }
    void Start()
    {
        UIEventListener.Get(goButton.gameObject).onClick += OPenEmBattlePanel;
        UIEventListener.Get(sweepingBattleButton.gameObject).onClick += OpenSweepingBattlePanel;
        UIEventListener.Get(sweepingBattleTenCountButton.gameObject).onClick += OpenSweepingBattleTenCountPanel;
        UIEventListener.Get(closeSweepingbattlebutton.gameObject).onClick += SweepingBattleCountClose;
        
        UIEventListener.Get(closeButton.gameObject).onClick += CloseAdventureDesView;
        // Cached so the sweep layout can use the scroll panel's clipOffset.y as the top position
        // for the first result entry.
        scrollUiPanel = scrollPanel.GetComponent<UIPanel>();

    }
    #endregion

    #region 关闭面板
    private void CloseAdventureDesView(GameObject sender)
    {
        // Hides this panel first. The pet bag is reopened only when the player flag asks for it
        // and the bag object already exists.
        gameObject.SetActive(false);
        if (MainPlayer.mainPlayer.petBagNeedAutoOpen)
        {
            if (Globe.PetBagPanel != null)
            {
                Globe.PetBagPanel.SetActive(true);
            }
        }
    }
    #endregion

    #region 打开高能对战面板
    private void OPenEmBattlePanel(GameObject sender)
    {
        if (MainPlayer.mainPlayer.guideStepCount == 27||MainPlayer.mainPlayer.guideStepCount == 69||MainPlayer.mainPlayer.guideStepCount == 55||MainPlayer.mainPlayer.guideStepCount == 90)
        {

            Globe.guide_View.CloseGuidePanel();
        }
        // Enters only if current power is at least the scene_power of the selected scene.
        // Otherwise gameCore shows an error message instead.
        if (MainPlayer.mainPlayer.charPowerCount>=_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].scene_power)
        {
            // A missing panel, or one with no pets in the lineup, goes through gameCore's
            // controller behind the loading panel. Only a panel that exists and already holds pets
            // is reactivated directly and told the open succeeded.
            if (Globe.EmBattlePanel == null)
            {
                Globe.SetLoadingPanelAtive();
                Globe.gameCore.SendMessage("EmBattlePanelOpenController");
            }
            else
            {
                
                if (MainPlayer.mainPlayer.petInEmBattle.Count==0)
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
            Globe.gameCore.SendMessage("ErrorOpereteController", "体力不足");
        }

    }
    #endregion

    #region 扫荡按钮以及关闭扫荡结算面板
    private void OpenSweepingBattlePanel(GameObject sender)
    {
        // Each sweep button only shows the loading panel and hands the request to gameCore. The
        // results are shown later by SweepingBattleOpenSucceed.
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("SweepingBattleController");
    }
    private void OpenSweepingBattleTenCountPanel(GameObject sender)
    {
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("SweepingBattleTenCountController");
    }
    private void SweepingBattleCountClose(GameObject sender)
    {
        // Stops the slider animation and resets the slider to 0, so the next ten-run result starts
        // from an empty bar.
        changeSliderValue = false;
        slider.value = 0;
        SweepingbattleAccountPanel.SetActive(false);
    }
    private void SweepingBattleOpenSucceed()
    {
        // Hides the loading panel and every bonus slot before refilling, so slots left over from a
        // previous result do not stay visible.
        Globe.SetLoadingPanelInAtive();
        for (int i = 0; i < sweepCompleteItem.Count; i++)
        {
            sweepCompleteItem[i].SetActive(false);
        }
        // Only result counts of exactly 1 or 10 are laid out. For any other count, only the coupon
        // label is refreshed and the panel is shown.
        if (MainPlayer.mainPlayer.sweepingAcountInfo.Count==1)
        {
            _BaseData.AccountInfo accountInfo = MainPlayer.mainPlayer.sweepingAcountInfo[0];
            for (int i = 1; i < SweepingList.Count; i++)
            {
                SweepingList[i].SetActive(false);
            }
            // The single entry is placed at the scroll panel's current clip offset, so it appears
            // at the top of the visible area. The completion block shares its y.
            SweepingList[0].transform.localPosition = new Vector3(0, scrollUiPanel.clipOffset.y,0);
            sweepComplete.transform.localPosition = new Vector3(0, SweepingList[0].transform.localPosition.y, 0);
            int count = 0;
            // Shows one bonus slot per reward entry, passing the key and value to
            // InitEquipItemView.InitItem in dictionary enumeration order.
            foreach (var dic in MainPlayer.mainPlayer.sweepingBonusReward )
            {
                sweepCompleteItem[count].SetActive(true);
                sweepCompleteItem[count].GetComponent<InitEquipItemView>().InitItem(dic.Key, dic.Value);
                count++;
            }
            // The entry is numbered 1 and shows the gold, character experience and item counts
            // from that result.
            SweepingList[0].GetComponent<InitSweepingItemView>().InitItem(1, accountInfo.goldAdd, accountInfo.charAddExp, accountInfo.itemAndCount);
        }
        else if (MainPlayer.mainPlayer.sweepingAcountInfo.Count ==10)
        {
            for (int i = 0; i < 10; i++)
            {
                SweepingList[i].SetActive(true);
                if (i==0)
                {
                    // The first entry sits at the clip offset. Each later entry is 243 units below
                    // the one before, so entry 9 ends at clipOffset.y − 2187.
                    SweepingList[i].transform.localPosition = new Vector3(0, scrollUiPanel.clipOffset.y, 0);
                }
                else
                {
                    SweepingList[i].transform.localPosition = new Vector3(0, SweepingList[i-1].transform.localPosition.y-243, 0);
                }
                
                _BaseData.AccountInfo accountInfo =MainPlayer.mainPlayer.sweepingAcountInfo[i];
                // Entries are numbered 1 to 10, matching their position in sweepingAcountInfo.
                SweepingList[i].GetComponent<InitSweepingItemView>().InitItem(i+1, accountInfo.goldAdd, accountInfo.charAddExp, accountInfo.itemAndCount);
            }
            // The completion block is aligned with the last (tenth) entry.
            sweepComplete.transform.localPosition = new Vector3(0, SweepingList[9].transform.localPosition.y, 0);
            int count = 0;
            foreach (var dic in MainPlayer.mainPlayer.sweepingBonusReward)
            {
                sweepCompleteItem[count].SetActive(true);
                sweepCompleteItem[count].GetComponent<InitEquipItemView>().InitItem(dic.Key, dic.Value);
                count++;
            }
            // Starts the slider animation from 0. Only the ten-run result enables it.
            changeSliderValue = true;
            slider.value = 0;
        }
        // The count for item id 231001 is read from allEquipID. If the key is absent, the label
        // shows "0".
        if (MainPlayer.mainPlayer.allEquipID.ContainsKey(231001))
        {
            sweepingCouponCountLabel.text = MainPlayer.mainPlayer.allEquipID[231001].ToString();
        }
        else
        {
            sweepingCouponCountLabel.text = "0";
        }
        SweepingbattleAccountPanel.SetActive(true);
    }


    /// <summary>
    /// Refreshes only the coupon count label, with the same lookup and "0" fallback used when the
    /// panels open.
    /// </summary>
    private void UpdateCanSweeping()
    {
        if (MainPlayer.mainPlayer.allEquipID.ContainsKey(231001))
        {
            sweepingCouponCountLabel.text = MainPlayer.mainPlayer.allEquipID[231001].ToString();
        }
        else
        {
            sweepingCouponCountLabel.text = "0";
        }
    }
    #endregion

    #region 打开该关卡详细面板，详细面板的信息刷新在这里
    /// <summary>
    /// Rebuilds the detail panel for MainPlayer.mainPlayer.currentSelectSceneId from the adventure
    /// scene, monster group, monster info and drop tables. It hides every slot first, then reveals
    /// only as many as the data needs.
    /// </summary>
    private void AdventureDesPanelOpen()
    {
        foreach (GameObject obj in petItem)
        {
            obj.SetActive(false);
        }
        foreach (InitEquipItemView equipItem in equipItemList)
        {
            equipItem.gameObject.SetActive(false);
        }
        // The remaining-use count and its caption are shown only when the current battle type is
        // not Adventure.
        canUseCount.gameObject.SetActive(MainPlayer.mainPlayer.currentBattleType != _BaseData.battleType.Adventure);
        canUseCountLabelObj.SetActive(MainPlayer.mainPlayer.currentBattleType != _BaseData.battleType.Adventure);

        // The text is wrapped in NGUI colour tags; "[-]" ends the colour.
        sceneName.text ="[c3f2ff]"+ _BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].scnen_name+"[-]";
        sceneDes.text = "[67350b]" + _BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].scene_introduce + "[-]";
        powerUseCount.text = _BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].scene_power.ToString();

        // The enemy list comes from monster_groups[2] of the scene, the third group. Each monster
        // id there fills one petItem slot with its icon, quality, grade and level from the monster
        // info table.
        for (int i = 0; i < _BaseData.BaseData.dict_MonsterGroupConfig[_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].monster_groups[2]].monsterids.Count; i++)
        {
            petItem[i].SetActive(true);
            petItem[i].GetComponent<InitPetItemView>().InitPetItem(1, string.Empty, 
                _BaseData.BaseData.dict_MonsterInfoConfig[_BaseData.BaseData.dict_MonsterGroupConfig[_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].monster_groups[2]].monsterids[i]].petIcon.ToString()
                , _BaseData.BaseData.dict_MonsterInfoConfig[_BaseData.BaseData.dict_MonsterGroupConfig[_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].monster_groups[2]].monsterids[i]].quality
                , _BaseData.BaseData.dict_MonsterInfoConfig[_BaseData.BaseData.dict_MonsterGroupConfig[_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].monster_groups[2]].monsterids[i]].grade
                ,false,false, _BaseData.BaseData.dict_MonsterInfoConfig[_BaseData.BaseData.dict_MonsterGroupConfig[_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].monster_groups[2]].monsterids[i]].levle,0);
        }

        
        int count = 0;
        // The preview shows the drop_item entries of the scene's drop1 table, one slot per entry,
        // in enumeration order.
        foreach (KeyValuePair<int, int> dic in _BaseData.BaseData.dict_DropConfig[_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].drop1].drop_item)
        {
            equipItemList[count].gameObject.SetActive(true);
            equipItemList[count].InitItem(dic.Key, dic.Value);
            count++;
        }
        if (MainPlayer.mainPlayer.allEquipID.ContainsKey(231001))
        {
            sweepingCouponCountLabel.text = MainPlayer.mainPlayer.allEquipID[231001].ToString();
        }
        else
        {
            sweepingCouponCountLabel.text = "0";
        }


        // At one of these guide steps, the guide is moved onto the go button. The step counter is
        // then advanced so the same prompt is not shown again.
        if (MainPlayer.mainPlayer.guideStepCount==27||MainPlayer.mainPlayer.guideStepCount == 69 || MainPlayer.mainPlayer.guideStepCount == 55 || MainPlayer.mainPlayer.guideStepCount == 90)
        {
              
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(goButton.transform, goButton.transform.parent, MainPlayer.mainPlayer.guideStepCount);
          MainPlayer.mainPlayer.guideStepCount++;
        }
    }
    #endregion


    private void Update()
    {
        if (changeSliderValue)
        {
            // Steps the slider by 0.005 at most once every 0.01 seconds. Going from 0 to 1 takes
            // 200 steps, so at least 2 seconds, and longer when frames are slower.
            if (Time.time-time>=0.01f)
            {
                slider.value += 0.005f;
                if (slider.value>=1)
                {
                    changeSliderValue = false;
                }
                time = Time.time;
            }
        }
    }
}
