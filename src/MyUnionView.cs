/*
 * Shows and manages the player's union. Every button is wired in Start to a handler that usually
 * shows the loading panel and sends a named request to Globe.gameCore. The parameters for that
 * request (member id, job level, applicant id, new name, building type) are first stored on
 * MainPlayer.mainPlayer. The matching parameterless Succeed methods, which have no caller here
 * except each other, redraw popups and grids from MainPlayer's cached data. Grid rows are created
 * by AddItem and named with an id, which the click handlers parse back. Larger panels are created
 * once through OpenPanel and kept in Globe fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using _BaseData;

public class MyUnionView : MonoBehaviour
{
    //公会信息
    public UISprite unionIcon;
    public UILabel unionNameLabel;
    public UILabel unionIdLabel;
    public UILabel unionLvLabel;
    public UILabel unionMemberLabel;
    public UILabel unionNoticeLabel;
    public UILabel againstUnionLabel;
    public GameObject managerButtons;                                    //会长才有的按钮
    public GameObject checkRedPoint;                                     //有入会申请
    public UIGrid memberGrid;
    public InitMyUnionItemView memberItem;                               //成员条目
    public InitMyUnionItemView activityItem;                             //当前公会活动

    public UIButton memberButton;
    public UIButton checkButton;
    public UIButton quitButton;
    public UIButton dissolveButton;
    public UIButton buildButton;
    public UIButton shopButton;
    public UIButton researchButton;
    public UIButton getGoldButton;
    public UIButton starSoulStudyButton;
    public UIButton donateButton;
    public UIButton recordButton;
    public UIButton againstButton;
    public UIButton baseWarSelectButton;

    //成员管理
    public GameObject managerPanel;
    public InitMyUnionItemView managerItem;
    public UIButton deleteMemberButton;
    public List<UIButton> changeLimitButtons = new List<UIButton>();    //按钮名为职位

    //入会审核
    public GameObject checkPanel;
    public UIGrid checkGrid;
    public InitMyUnionItemView checkItem;

    //改名 公告 图标
    public GameObject changeNamePanel;
    public UIInput nameInput;
    public UIButton nameOkButton;
    public GameObject changeNoticePanel;
    public UIInput noticeInput;
    public UIButton noticeOkButton;
    public UIButton changeNameButton;
    public UIButton changeNoticeButton;
    public UIButton changeIconButton;
    public GameObject unionIconPanel;
    public UIGrid unionIconGrid;
    public InitUnionIconItemView unionIconItem;

    //捐献
    public GameObject donatePanel;
    public UILabel donateLvLabel;
    public UILabel donateBuildLabel;
    public UIGrid donateGrid;
    public InitDonateRankView donateItem;
    public UIButton donateGoldButton;
    public UIButton donateCouponButton;
    public UIToggle buildEncourageToggle;

    //研究中心
    public GameObject researchPanel;
    public UIGrid researchGrid;
    public InitUnionSkillPetView skillItem;
    public GameObject skillUpPanel;
    public UILabel skillLvLabel;
    public UILabel skillExpLabel;
    public UIButton skillDonateGoldButton;
    public UIButton skillDonateCouponButton;
    public UIToggle skillEncourageToggle;

    //工资
    public GameObject salaryPanel;
    public UILabel salaryUnionGoldLabel;
    public UILabel salaryMyGoldLabel;
    public UIButton salaryGetButton;

    //敌对公会
    public GameObject againstPanel;
    public UIGrid againstGrid;
    public GameObject againstItem;

    //战报
    public GameObject recordPanel;
    public UILabel recordTacticalLabel;
    public UIGrid recordGrid;
    public InitUnionRecordItemView recordItem;

    /// <summary>
    /// Reparents under the UI camera root set by LoginView, then resets local position, scale and
    /// rotation so the copy sits at the camera origin at unit size.
    /// </summary>
    void Awake () {
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3 ( 1 , 1 , 1 );
        this.gameObject.transform.localEulerAngles = new Vector3 ( 0 , 0 , 0 );
    }

    void Start () {
        UIEventListener.Get ( memberButton.gameObject ).onClick += MemberButtonClick;
        UIEventListener.Get ( checkButton.gameObject ).onClick += CheckButtonClick;
        UIEventListener.Get ( quitButton.gameObject ).onClick += QuitButtonClick;
        UIEventListener.Get ( dissolveButton.gameObject ).onClick += DissolveButtonClick;
        UIEventListener.Get ( buildButton.gameObject ).onClick += UnionBuildOpen;
        UIEventListener.Get ( shopButton.gameObject ).onClick += UnionShopOpen;
        UIEventListener.Get ( researchButton.gameObject ).onClick += ResearchCenterOpen;
        UIEventListener.Get ( getGoldButton.gameObject ).onClick += MainGetGoldButtonClick;
        UIEventListener.Get ( starSoulStudyButton.gameObject ).onClick += MainStarSoulStudyButtonClick;
        UIEventListener.Get ( donateButton.gameObject ).onClick += DonateButtonClick;
        UIEventListener.Get ( recordButton.gameObject ).onClick += RecordButtonClick;
        UIEventListener.Get ( againstButton.gameObject ).onClick += AgainstButtonClick;
        UIEventListener.Get ( baseWarSelectButton.gameObject ).onClick += BaseWarSelectOpen;
        UIEventListener.Get ( activityItem.logButton.gameObject ).onClick += JoinActivityClick;
        UIEventListener.Get ( deleteMemberButton.gameObject ).onClick += DeleteMemberClick;
        // All job-change buttons share one handler, which reads the requested level from the
        // button's own name.
        for ( int i = 0 ; i < changeLimitButtons.Count ; i++ ) {
            UIEventListener.Get ( changeLimitButtons[i].gameObject ).onClick += ChangeLimitClick;
        }
        UIEventListener.Get ( nameOkButton.gameObject ).onClick += ChangeNameClick;
        UIEventListener.Get ( noticeOkButton.gameObject ).onClick += ChangeNoticeClick;
        UIEventListener.Get ( changeNameButton.gameObject ).onClick += ChangeNameButtonClick;
        UIEventListener.Get ( changeNoticeButton.gameObject ).onClick += ChangeNoticeButtonClick;
        UIEventListener.Get ( changeIconButton.gameObject ).onClick += ChangeIconButtonClick;
        UIEventListener.Get ( donateGoldButton.gameObject ).onClick += DonateGoldClick;
        UIEventListener.Get ( donateCouponButton.gameObject ).onClick += DonateCouponClick;
        UIEventListener.Get ( buildEncourageToggle.gameObject ).onClick += BuildEncourageClick;
        UIEventListener.Get ( skillDonateGoldButton.gameObject ).onClick += SkillDonateGoldClick;
        UIEventListener.Get ( skillDonateCouponButton.gameObject ).onClick += SkillDonateCouponClick;
        UIEventListener.Get ( skillEncourageToggle.gameObject ).onClick += SkillEncourageClick;
        UIEventListener.Get ( salaryGetButton.gameObject ).onClick += SalaryGetClick;
        // These are static events that outlive this view, so OnDestroy removes both handlers.
        PublicStaticFunction._unionActivityStart += UnionActivityChange;
        MainView._closeUnionActivity += UnionActivityChange;
    }

    //有公会展示公会信息
    void MyUnionOpen () {
        Globe.SetLoadingPanelInAtive ();
        // Nothing is requested here; the page shows only what is currently cached on MainPlayer.
        UnionConf union = MainPlayer.mainPlayer.myUnionData;
        unionIcon.spriteName = union.union_Icon;
        unionNameLabel.text = union.union_Name;
        unionIdLabel.text = union.union_Id.ToString ();
        unionLvLabel.text = "Lv." + union.union_Lv;
        unionMemberLabel.text = union.union_CurreutMember + "/" + union.uniom_MaxMember;
        unionNoticeLabel.text = union.union_Notice;
        againstUnionLabel.text = MainPlayer.mainPlayer.againstUnionName;
        // Leader buttons appear only for unionJob 1, the same level that ChangeLimitClick handles
        // specially.
        managerButtons.SetActive ( MainPlayer.mainPlayer.unionJob == 1 );
        UnionActivityChange ();
        // The member grid is rebuilt on every call. Each row is named with the member's charId,
        // which SelectMember parses to look the member up.
        ClearGrid ( memberGrid );
        foreach ( CharBaseData member in MainPlayer.mainPlayer.myUnionMemberList.Values ) {
            GameObject obj = AddItem ( memberItem.gameObject , memberGrid , member.charId.ToString () );
            // The last argument is whole days since the last login: login_time is parsed and
            // subtracted from now, and Days truncates, so 3 days 20 hours gives 3. A login_time
            // that cannot be parsed throws FormatException.
            obj.GetComponent<InitMyUnionItemView> ().InitMyUnionItem ( member.charSex , member.charJob , member.charLevel , member.charName , member.union_limit , member.vip_level , member.union_donate , ( DateTime.Now - DateTime.Parse ( member.login_time ) ).Days );
            UIEventListener.Get ( obj ).onClick += SelectMember;
        }
    }

    //公会活动进行中显示参加，无活动时显示已结束活动的结果
    void UnionActivityChange () {
        // The checks run in this order: a running activity, then the first stored activity report,
        // then a remembered battle result id, and otherwise the item is hidden.
        List<UnionActivityReport> reports = new List<UnionActivityReport> ( BaseData.dict_UnionActivityReport.Values );
        activityItem.gameObject.SetActive ( true );
        if ( MainPlayer.mainPlayer.isUnionActivityStart ) {
            activityItem.InitUnionActivityItem ( MainPlayer.mainPlayer.unionActivityCurrentId );
        } else if ( reports.Count != 0 ) {
            activityItem.InitUnionActivityResultItem ( reports[0].activityId , reports[0].isWin );
        } else if ( MainPlayer.mainPlayer.unionBattleResultId != 0 ) {
            List<string> result = MainPlayer.mainPlayer.unionBattleResultList;
            // The win flag is the eighth entry. A list of exactly eight entries ending in "1"
            // gives 1; any other length or value gives 0.
            activityItem.InitUnionActivityResultItem ( MainPlayer.mainPlayer.unionBattleResultId , result.Count == 8 && result[7] == "1" ? 1 : 0 );
        } else {
            activityItem.gameObject.SetActive ( false );
        }
    }

    void UnionCheckHeartbeat () {
        // The red point shows only when isHaveUnionCheck equals 1.
        checkRedPoint.SetActive ( MainPlayer.mainPlayer.isHaveUnionCheck == 1 );
    }

    void MemberButtonClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "ShowMyUnionController" );
    }

    //成员管理
    void SelectMember ( GameObject sender ) {
        // sender.name is the charId that MyUnionOpen gave the row. The id is stored in
        // unionManagerCharID for the manager actions that follow.
        CharBaseData member = MainPlayer.mainPlayer.myUnionMemberList[int.Parse ( sender.name )];
        MainPlayer.mainPlayer.unionManagerCharID = member.charId;
        managerItem.InitUnionManagerItem ( member.charSex , member.charJob , member.charLevel , member.charName , member.union_limit , member.login_time );
        managerPanel.SetActive ( true );
    }

    void DeleteMemberClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "DeleteUnionMemberManagerController" );
    }

    /// <summary>
    /// Closes the manager popup and redraws the union page from the cached data.
    /// </summary>
    void DeleteUnionMemberSucceed () {
        managerPanel.SetActive ( false );
        MyUnionOpen ();
    }

    //转让会长需确认
    void ChangeLimitClick ( GameObject sender ) {
        // The button's name must parse as an int. Level 1 also sets the connection type to
        // changeUnionLimit before the request.
        MainPlayer.mainPlayer.changeLimitLevel = int.Parse ( sender.name );
        if ( MainPlayer.mainPlayer.changeLimitLevel == 1 ) {
            MainPlayer.mainPlayer.httpConnectType = HttpConnectType.changeUnionLimit;
        }
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "UnionChangeLimitController" );
    }

    void UnionChangeLimitSucceed () {
        managerPanel.SetActive ( false );
        MyUnionOpen ();
    }

    //入会审核
    void CheckButtonClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "ManagerJoinCheckController" );
    }

    void ManagerJoinUnionCheckOpen () {
        Globe.SetLoadingPanelInAtive ();
        ClearGrid ( checkGrid );
        foreach ( CharBaseData applicant in MainPlayer.mainPlayer.needCheckCharData.Values ) {
            GameObject obj = AddItem ( checkItem.gameObject , checkGrid , applicant.charId.ToString () );
            // Each row is named with the applicant charId. InitCheckItem returns the row's
            // buttons: index 0 accepts and index 1 refuses.
            UIButton[] buttons = obj.GetComponent<InitMyUnionItemView> ().InitCheckItem ( applicant.charId , applicant.charSex , applicant.charJob , applicant.charLevel , applicant.charName );
            UIEventListener.Get ( buttons[0].gameObject ).onClick += AllowJoinClick;
            UIEventListener.Get ( buttons[1].gameObject ).onClick += NotAllowJoinClick;
        }
        checkPanel.SetActive ( true );
    }

    void AllowJoinClick ( GameObject sender ) {
        // Passes 100; the refuse handler passes 101.
        AllowOrNotJoin ( sender , 100 );
    }

    void NotAllowJoinClick ( GameObject sender ) {
        AllowOrNotJoin ( sender , 101 );
    }

    void AllowOrNotJoin ( GameObject sender , int _allow ) {
        // sender.name must parse as the applicant charId. SendMessage calls its handler
        // synchronously, so both values are set before the request runs.
        MainPlayer.mainPlayer.unionCheckCharId = int.Parse ( sender.name );
        MainPlayer.mainPlayer.allowOrNotJoin = _allow;
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "AllowOrNotJoinUnionController" );
    }

    void CheckJoinUnionSucceed () {
        // Redraws both the applicant list and the member page, because an accepted applicant
        // changes the member list and count.
        ManagerJoinUnionCheckOpen ();
        MyUnionOpen ();
    }

    //退出 解散
    void QuitButtonClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "QuitUnionController" );
    }

    void DissolveButtonClick ( GameObject sender ) {
        // Sets the connection type to dissolveUnion before sending the request.
        MainPlayer.mainPlayer.httpConnectType = HttpConnectType.dissolveUnion;
        Globe.gameCore.SendMessage ( "DissolveUnionController" );
    }

    void QuitUnionSucceed () {
        Globe.SetLoadingPanelInAtive ();
        // Quitting and dissolving end in the same state, the whole view hidden, which is why
        // DissolveUnionSucceed calls this.
        this.gameObject.SetActive ( false );
    }

    void DissolveUnionSucceed () {
        QuitUnionSucceed ();
    }

    //改名 公告 图标
    void ChangeNameButtonClick ( GameObject sender ) {
        changeNamePanel.SetActive ( true );
    }

    void ChangeNoticeButtonClick ( GameObject sender ) {
        changeNoticePanel.SetActive ( true );
    }

    void ChangeNameClick ( GameObject sender ) {
        // The new name is passed through MainPlayer. The popup stays open until
        // ChangeUnionNameSucceed closes it.
        MainPlayer.mainPlayer.unionNewName = nameInput.value;
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "ChangeUnionNameController" );
    }

    void ChangeUnionNameSucceed () {
        changeNamePanel.SetActive ( false );
        MyUnionOpen ();
    }

    void ChangeNoticeClick ( GameObject sender ) {
        MainPlayer.mainPlayer.unionNewNotice = noticeInput.value;
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "ChangeUnionNoticeController" );
    }

    void ChangeUnionNoticeSucceed () {
        changeNoticePanel.SetActive ( false );
        MyUnionOpen ();
    }

    void ChangeIconButtonClick ( GameObject sender ) {
        // The icon grid is filled only on the first open. Each entry is named with its sprite
        // name, which ChangeUnionIcon reads back.
        if ( unionIconGrid.transform.childCount == 0 ) {
            foreach ( string icon in BaseData.dict_UnionIconConf ) {
                GameObject obj = AddItem ( unionIconItem.gameObject , unionIconGrid , icon );
                obj.GetComponent<InitUnionIconItemView> ().InitItem ( icon );
                UIEventListener.Get ( obj ).onClick += ChangeUnionIcon;
            }
        }
        unionIconPanel.SetActive ( true );
    }

    //图标修改没有回复，直接显示
    void ChangeUnionIcon ( GameObject sender ) {
        // The stored new icon and the shown sprite both come from the clicked entry's name.
        MainPlayer.mainPlayer.unionNewIcon = sender.name;
        Globe.gameCore.SendMessage ( "ChangeUnionIconController" );
        unionIcon.spriteName = sender.name;
        unionIconPanel.SetActive ( false );
    }

    //公会建筑
    void UnionBuildOpen ( GameObject sender ) {
        // OpenPanel's result is written back to Globe, so the panel is created once and reused
        // afterwards.
        Globe.UnionBuildPanel = OpenPanel ( Globe.UnionBuildPanel , "UnionBuildPanel" );
        Globe.UnionBuildPanel.SendMessage ( "OpenUnionBuildSucceed" );
    }

    //公会商店
    public void UnionShopOpen ( GameObject sender ) {
        // shop_Type is set first so the request runs for the union shop. An empty cached item list
        // goes through the generic shop request; otherwise the union-shop request is sent.
        MainPlayer.mainPlayer.shop_Type = ShopType.UnionShop;
        Globe.SetLoadingPanelAtive ();
        if ( MainPlayer.mainPlayer.unionShopItemInfo.Count == 0 ) {
            Globe.gameCore.SendMessage ( "ShopOpenController" );
        } else {
            Globe.gameCore.SendMessage ( "UnionShopOpenController" );
        }
    }

    void UnionShopOpenSucceed () {
        Globe.UnionShopPanel = OpenPanel ( Globe.UnionShopPanel , "ShopPanel" );
        Globe.SetLoadingPanelInAtive ();
    }

    //捐献
    void DonateButtonClick ( GameObject sender ) {
        // The building type id is stored before the request. Research and salary set their own ids
        // the same way.
        MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id = 341001;
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "OpenUnionDonateController" );
    }

    void OpenUnionDonateSucceed () {
        Globe.SetLoadingPanelInAtive ();
        donateLvLabel.text = "Lv." + MainPlayer.mainPlayer.myUnionData.union_Lv;
        donateBuildLabel.text = MainPlayer.mainPlayer.myUnionData.union_Build.ToString ();
        // Gold donation is disabled once isHaveDonate is "1"; the coupon button stays enabled.
        donateGoldButton.isEnabled = MainPlayer.mainPlayer.currentRequestUnionBuildingData.isHaveDonate != "1";
        List<CharBaseData> rank = new List<CharBaseData> ( MainPlayer.mainPlayer.myUnionMemberList.Values );
        // Sorted highest donation first. Rows are named and numbered by rank, starting at 1.
        rank.Sort ( CompareDonate );
        ClearGrid ( donateGrid );
        for ( int i = 0 ; i < rank.Count ; i++ ) {
            AddItem ( donateItem.gameObject , donateGrid , ( i + 1 ).ToString () ).GetComponent<InitDonateRankView> ().Init ( i + 1 , rank[i].charName , rank[i].union_donate );
        }
        donatePanel.SetActive ( true );
    }

    static int CompareDonate ( CharBaseData a , CharBaseData b ) {
        // Compares b to a, which reverses the order: donations 50, 200 and 120 sort to 200, 120,
        // 50.
        return b.union_donate.CompareTo ( a.union_donate );
    }

    //1 金币 2 钻石
    void DonateGoldClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "DonateMaterialController" , "1" );
    }

    void DonateCouponClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "DonateMaterialController" , "2" );
    }

    void DonateMaterialSucceed () {
        // Both views show union_donate values, so after a donation the popup is redrawn and then
        // the main page.
        OpenUnionDonateSucceed ();
        MyUnionOpen ();
    }

    void BuildEncourageClick ( GameObject sender ) {
        // The toggle's value at click time is passed as the message argument.
        Globe.gameCore.SendMessage ( "BuildEncourageChangeController" , buildEncourageToggle.value );
    }

    //研究中心
    public void ResearchCenterOpen ( GameObject sender ) {
        MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id = 341005;
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "EnterSkillOrPetController" );
    }

    void EnterSkillOrPetSucceed () {
        Globe.SetLoadingPanelInAtive ();
        ClearGrid ( researchGrid );
        foreach ( KeyValuePair<int , int> skill in MainPlayer.mainPlayer.unionSkillAndLv ) {
            // A key that is not in the skill table is looked up in the pet table; a key in neither
            // table throws KeyNotFoundException.
            UnionBuildingConf info = BaseData.dict_UnionSkillConfig.ContainsKey ( skill.Key ) ? BaseData.dict_UnionSkillConfig[skill.Key] : BaseData.dict_UnionPetConfig[skill.Key];
            GameObject obj = AddItem ( skillItem.gameObject , researchGrid , skill.Key.ToString () );
            // The level-config key joins the id digits and the level digits: id 3001 at level 5
            // becomes "30015", then the int 30015.
            UIButton button = obj.GetComponent<InitUnionSkillPetView> ().InitSkillPet ( BaseData.dict_UnionBuildLvConfig[int.Parse ( skill.Key.ToString () + skill.Value )] , info , skill.Value );
            UIEventListener.Get ( button.gameObject ).onClick += SkillPetUpLvClick;
        }
        researchPanel.SetActive ( true );
    }

    void SkillPetUpLvClick ( GameObject sender ) {
        // Each upgrade button is named with its skill or pet id, which is parsed and stored before
        // the request.
        MainPlayer.mainPlayer.currentRequestUnionSkillPetData.buildType_id = int.Parse ( sender.name );
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "OpenSkillPetUpLvController" );
    }

    void ShowSkillPetUpLv () {
        Globe.SetLoadingPanelInAtive ();
        UnionBuildingLvConf skill = MainPlayer.mainPlayer.currentRequestUnionSkillPetData;
        skillLvLabel.text = "Lv." + skill.buildLv;
        skillExpLabel.text = skill.buildCurrentExp.ToString ();
        // The toggle is on when buildEncourage is non-zero. Gold donation is disabled once
        // isHaveDonate is "1".
        skillEncourageToggle.value = skill.buildEncourage != 0;
        skillDonateGoldButton.isEnabled = skill.isHaveDonate != "1";
        skillUpPanel.SetActive ( true );
    }

    void SkillDonateGoldClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "SkillPetDonateMaterialController" , "1" );
    }

    void SkillDonateCouponClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "SkillPetDonateMaterialController" , "2" );
    }

    void SkillPetDonateMaterialSucceed () {
        ShowSkillPetUpLv ();
    }

    void SkillEncourageClick ( GameObject sender ) {
        Globe.gameCore.SendMessage ( "SkillPetEncourageChangeController" );
    }

    //工资
    public void MainGetGoldButtonClick ( GameObject sender ) {
        MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id = 341007;
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "GetUnionGoldCountController" );
    }

    void GetUnionGoldCountSucceed () {
        Globe.SetLoadingPanelInAtive ();
        salaryUnionGoldLabel.text = MainPlayer.mainPlayer.salaryUnionGoldGold.ToString ();
        salaryMyGoldLabel.text = MainPlayer.mainPlayer.salaryMyGetGoldGold.ToString ();
        // Collect can be clicked only when there is a positive amount to take.
        salaryGetButton.isEnabled = MainPlayer.mainPlayer.salaryMyGetGoldGold > 0;
        salaryPanel.SetActive ( true );
    }

    void SalaryGetClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "GetUnionGoldController" );
    }

    void GetUnionGoldSucceed () {
        // After collecting, the salary popup is redrawn from the updated amounts.
        GetUnionGoldCountSucceed ();
    }

    //训练场
    public void MainStarSoulStudyButtonClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "OpenStarSoulStudyController" );
    }

    void OpenStarSoulStudySucceed () {
        Globe.StarSoulStudyPanel = OpenPanel ( Globe.StarSoulStudyPanel , "StarSoulStudyPanel" );
    }

    //公会活动
    void JoinActivityClick ( GameObject sender ) {
        // With no activity running, the button opens results instead, so its name must be the
        // activity id.
        if ( !MainPlayer.mainPlayer.isUnionActivityStart ) {
            ActivityResultOpen ( int.Parse ( sender.name ) );
            return;
        }
        Globe.SetLoadingPanelAtive ();
        // Each activityType goes to its own controller; a type other than the three listed sends
        // nothing.
        switch ( BaseData.dict_UnionActivityTimeConfig[MainPlayer.mainPlayer.unionActivityCurrentId].activityType ) {
            case 1000:
                Globe.gameCore.SendMessage ( "ExpeditionGetCharController" );
                break;
            case 2000:
                Globe.gameCore.SendMessage ( "BaseWarGetCharController" );
                break;
            case 3000:
                Globe.gameCore.SendMessage ( "UnionBattleGetCharController" );
                break;
        }
    }

    //已结束活动：以结算模式打开该活动面板，可回放战报、领取奖励
    void ActivityResultOpen ( int _activityId ) {
        // Only types 2000 and 3000 have a result view; any other type opens nothing. Result mode
        // starts with a message sent to the panel right after OpenPanel returns it.
        switch ( BaseData.dict_UnionActivityTimeConfig[_activityId].activityType ) {
            case 2000:
                Globe.BaseWarBattlePanel = OpenPanel ( Globe.BaseWarBattlePanel , "BaseWarBattlePanel" );
                Globe.BaseWarBattlePanel.SendMessage ( "ShowResultOpenSucceed" );
                break;
            case 3000:
                Globe.UnionBuildPanel = OpenPanel ( Globe.UnionBuildPanel , "UnionBuildPanel" );
                Globe.UnionBuildPanel.SendMessage ( "ShowResultOpenSucceed" );
                break;
        }
    }

    void ExpeditionOpenSucceed () {
        Globe.SetLoadingPanelInAtive ();
        Globe.ExpeditionPanel = OpenPanel ( Globe.ExpeditionPanel , "ExpeditionPanel" );
    }

    void BaseWarOpenSucceed () {
        Globe.SetLoadingPanelInAtive ();
        Globe.BaseWarBattlePanel = OpenPanel ( Globe.BaseWarBattlePanel , "BaseWarBattlePanel" );
    }

    void UnionBattleOpenSucceed () {
        Globe.SetLoadingPanelInAtive ();
        Globe.UnionBuildPanel = OpenPanel ( Globe.UnionBuildPanel , "UnionBuildPanel" );
    }

    //会长设置据点
    void BaseWarSelectOpen ( GameObject sender ) {
        Globe.BaseWarSelectPanel = OpenPanel ( Globe.BaseWarSelectPanel , "BaseWarSelectPanel" );
        Globe.BaseWarSelectPanel.SendMessage ( "OpenSucceed" );
    }

    void SaveAcitivityMonsterSucceed () {
        // The boss-select panel may not exist yet, so it is checked before hiding.
        if ( Globe.ExpeditionSelectBossPanel != null ) {
            Globe.ExpeditionSelectBossPanel.SetActive ( false );
        }
    }

    //敌对公会
    void AgainstButtonClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        // If the cached union list is empty, the full list is requested; otherwise only the
        // current rival name is requested.
        if ( MainPlayer.mainPlayer.allUnionDict.Count == 0 ) {
            Globe.gameCore.SendMessage ( "RequestAllUnionController" );
        } else {
            Globe.gameCore.SendMessage ( "GetAgainstUnionNameController" );
        }
    }

    void RequestAllUnionSucceed () {
        Globe.SetLoadingPanelInAtive ();
        ClearGrid ( againstGrid );
        foreach ( UnionConf union in MainPlayer.mainPlayer.allUnionDict.Values ) {
            // Rows are named with union_Id, which SettingAgainstUnion passes as the message
            // argument. The template needs a child named Label.
            GameObject obj = AddItem ( againstItem , againstGrid , union.union_Id.ToString () );
            obj.transform.Find ( "Label" ).GetComponent<UILabel> ().text = union.union_Name;
            UIEventListener.Get ( obj ).onClick += SettingAgainstUnion;
        }
        againstPanel.SetActive ( true );
    }

    void SettingAgainstUnion ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "SettingAgainstUnionController" , sender.name );
    }

    void SettingAgainstUnionSucceed () {
        againstPanel.SetActive ( false );
        againstUnionLabel.text = MainPlayer.mainPlayer.againstUnionName;
    }

    //战报
    void RecordButtonClick ( GameObject sender ) {
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "GetUnionRecordController" );
    }

    void GetUnionRecordSucceed () {
        Globe.SetLoadingPanelInAtive ();
        recordTacticalLabel.text = MainPlayer.mainPlayer.unionAllTactical.ToString ();
        ClearGrid ( recordGrid );
        // Defender records are tagged "1" and listed first; attack records are tagged "2" and
        // follow.
        foreach ( UnionBattleRecordConf record in MainPlayer.mainPlayer.unionBattleDefenderRecord ) {
            AddItem ( recordItem.gameObject , recordGrid , record.id.ToString () ).GetComponent<InitUnionRecordItemView> ().Init ( "1" , record.unionName , record.result , record.gold );
        }
        foreach ( UnionBattleRecordConf record in MainPlayer.mainPlayer.unionBattleAttackRecord ) {
            AddItem ( recordItem.gameObject , recordGrid , record.id.ToString () ).GetComponent<InitUnionRecordItemView> ().Init ( "2" , record.unionName , record.result , record.gold );
        }
        recordPanel.SetActive ( true );
    }

    //面板第一次打开时实例化，之后只显示
    static GameObject OpenPanel ( GameObject _panel , string _prefab ) {
        // A panel that was never created, or was destroyed, counts as null under Unity's
        // overloaded ==, so it is loaded again from Resources under Prefab/.
        if ( _panel == null ) {
            return (GameObject)Instantiate ( Resources.Load ( "Prefab/" + _prefab ) );
        }
        _panel.SetActive ( true );
        return _panel;
    }

    GameObject AddItem ( GameObject _template , UIGrid _grid , string _name ) {
        // Copies the template under the grid, resets the local transform after reparenting, and
        // applies the name the click handlers parse. It then activates the copy and asks the grid
        // to lay out again.
        GameObject obj = (GameObject)Instantiate ( _template );
        obj.transform.parent = _grid.transform;
        obj.transform.localScale = new Vector3 ( 1 , 1 , 1 );
        obj.transform.localPosition = new Vector3 ( 0 , 0 , 0 );
        obj.transform.localEulerAngles = new Vector3 ( 0 , 0 , 0 );
        obj.name = _name;
        obj.SetActive ( true );
        _grid.repositionNow = true;
        return obj;
    }

    void ClearGrid ( UIGrid _grid ) {
        // Removes every child, including items left from an earlier fill.
        foreach ( Transform child in _grid.transform ) {
            Destroy ( child.gameObject );
        }
    }

    void OnDestroy ( ) {
        // Removes the static-event handlers added in Start so they stop calling this destroyed
        // view.
        PublicStaticFunction._unionActivityStart -= UnionActivityChange;
        MainView._closeUnionActivity -= UnionActivityChange;
    }
}
