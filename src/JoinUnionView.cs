/*
 * Runs the union join screen, switching between a union list, a create form and a find-by-id
 * panel. Each request copies its input onto MainPlayer.mainPlayer, shows the loading panel and
 * calls Globe.gameCore.SendMessage with a controller method name. The matching ...Succeed methods
 * hide the loading panel and rebuild or relabel rows from MainPlayer data. Join buttons are named
 * with union ids, and applyUnionStat (0 when no application is pending, otherwise the applied
 * union's id) is compared with those names to decide which buttons stay enabled. Click handlers
 * are attached in Start, so nothing responds before it runs.
 */
using UnityEngine;
using System.Collections.Generic;
using _BaseData;

public class JoinUnionView : MonoBehaviour
{
    public UIButton creatUnionButton;                                    //创建工会
    public UIButton mainJoinUnionButon;                                  //主程序上的加入公会按钮
    public UIButton findUnionButton;                                     //点击查找按钮

    //创建工会
    public GameObject creatUnionPanel;                                   //点击创建工会，出现下面界面
    /// <summary>
    /// Prefab cloned once per union in ShowAllUnionSucceed; each clone needs an InitUnionItemView.
    /// </summary>
    public GameObject instanceObj;                                       //实例化工会条目用
    public Transform unionItemPanel;                                     //所有工会条目panel

    public UIGrid grid;                                                  //所有工会条目Grid

    /// <summary>
    /// Holds only the button of the row built last; the full set lives in allJoinUnionButton.
    /// </summary>
    private UIButton joinUnionButton;                                    //加入公会按钮

    public UIButton creatUnionOkButton;                                  //创建工会确认按钮
    public UIInput creatUnionName;                                       //创建工会名字
    public UISprite creatUnionIcon;                                      //创建工会icon
    public UIButton changeUnionIconButton;                               //更改工会的icon
    public GameObject unionIconPanel;
    public GameObject unionIconItemObj;                                  //icon的条目
    public UIGrid unionIconGrid;

    // 查找公会界面
    public GameObject findUnionPanel;                                    //查找工会面板
    public UIInput findUnionIdInput;                                     //输入需要查找的工会ID
    public UIButton findPanelFindButton;                                 //点击查找按钮
    public GameObject findUnionItem;                                     //查找后出现的公会条目

    /// <summary>
    /// Join button of the single reused find-result row. It stays null until the first successful
    /// search, hence the null checks before each use.
    /// </summary>
    private UIButton findPanelJoinButton;

    private List<UIButton> allJoinUnionButton = new List<UIButton> ();   //管理所有的加入按钮，方面设置之后申请加入工会之后的状态
    //管理所有的要实例化的工会条目obj
    private List<GameObject> allUnionObj = new List<GameObject> ();

    /// <summary>
    /// Re-parents the screen under the UI camera and resets local position, scale and rotation so
    /// it sits at the camera's origin.
    /// </summary>
    void Awake () {
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3 ( 1 , 1 , 1 );
        this.gameObject.transform.localEulerAngles = new Vector3 ( 0 , 0 , 0 );
    }


    void Start () {

        UIEventListener.Get ( creatUnionButton.gameObject ).onClick += OpenCreatPanel;
        UIEventListener.Get ( mainJoinUnionButon.gameObject ).onClick += MainJoinUnionButonClick;
        UIEventListener.Get ( creatUnionOkButton.gameObject ).onClick += SubmitCreatUnion;
        UIEventListener.Get ( findUnionButton.gameObject ).onClick += FindUnionButtonClick;
        UIEventListener.Get ( findPanelFindButton.gameObject ).onClick += FindPanelFindButtonClick;
        UIEventListener.Get ( changeUnionIconButton.gameObject ).onClick += ChangeUnionIconButtonClick;
    }

    //点击选择更换icon的按钮
    void ChangeUnionIconButtonClick ( GameObject sender ) {
        // Icon entries are created only on the first open, one per string in
        // BaseData.dict_UnionIconConf, and later opens reuse them. Each entry is named with its
        // sprite name, which ChangeUnionIcon reads.
        if ( unionIconGrid.transform.childCount == 0 ) {
            foreach ( string data in BaseData.dict_UnionIconConf ) {
                GameObject obj = (GameObject)Instantiate ( unionIconItemObj );
                obj.transform.parent = unionIconGrid.transform;
                obj.transform.localScale = new Vector3 ( 1 , 1 , 1 );
                obj.transform.localPosition = new Vector3 ( 0 , 0 , 0 );
                obj.transform.localEulerAngles = new Vector3 ( 0 , 0 , 0 );
                obj.name = data;
                obj.GetComponent<InitUnionIconItemView> ().InitItem ( data );
                // Asks the grid to lay out its children again after each addition.
                unionIconGrid.repositionNow = true;

                UIEventListener.Get ( obj ).onClick += ChangeUnionIcon;
            }
        }
        unionIconPanel.SetActive ( true );
    }
    //选中icon后点击确认更改
    void ChangeUnionIcon ( GameObject sender ) {
        // The clicked entry's name is its sprite name, so the create form's preview takes that
        // icon, which SubmitCreatUnion later sends.
        creatUnionIcon.spriteName = sender.name;

        unionIconPanel.SetActive ( false );
    }

    void ShowAllUnionSucceed () {
        // Destroys the previous rows and forgets their buttons before rebuilding, so repeated
        // results don't stack rows.
        if ( allUnionObj.Count != 0 ) {
            for ( int i = 0 ; i < allUnionObj.Count ; i++ ) {
                Destroy ( allUnionObj[i] );
            }
            allUnionObj.Clear ();
        }
        if ( allJoinUnionButton.Count != 0 ) {
            allJoinUnionButton.Clear ();
        }
        foreach ( KeyValuePair<int , UnionConf> a in MainPlayer.mainPlayer.allUnion ) {
            GameObject obj = (GameObject)Instantiate ( instanceObj );
            obj.transform.parent = unionItemPanel;
            obj.transform.localScale = new Vector3 ( 1 , 1 , 1 );
            obj.transform.localPosition = new Vector3 ( 0 , 0 , 0 );
            obj.transform.localEulerAngles = new Vector3 ( 0 , 0 , 0 );
            // Rows are named 100 minus the union level, so higher levels get smaller names: Lv 3
            // becomes "97" and Lv 12 becomes "88".
            obj.name = ( 100 - a.Value.union_Lv ).ToString ();

            joinUnionButton = obj.GetComponent<InitUnionItemView> ().InitUnionItem ( a.Value.union_Id , a.Value.union_Icon , a.Value.union_Name , a.Value.union_CurreutMember , a.Value.union_Notice , a.Value.union_Lv , a.Value.uniom_MaxMember );
            // With no application pending, the find panel's button, if a search has run, is
            // re-enabled and relabelled for applying.
            if ( MainPlayer.mainPlayer.applyUnionStat == 0 && findPanelJoinButton != null ) {
                findPanelJoinButton.isEnabled = true;
                findPanelJoinButton.transform.Find ( "Label" ).GetComponent<UILabel> ().text = "申请加入";
            }

            allUnionObj.Add ( obj );
            allJoinUnionButton.Add ( joinUnionButton );
            // Rows are fresh clones, so ApplyJoinUnion is attached once per row's button.
            UIEventListener.Get ( joinUnionButton.gameObject ).onClick += ApplyJoinUnion;

            grid.repositionNow = true;
        }
    }

    void OpenCreatPanel ( GameObject sender ) {
        creatUnionPanel.SetActive ( true );
        unionItemPanel.gameObject.SetActive ( false );
        findUnionPanel.SetActive ( false );

        // Creating a union needs at least 10000 gold coins; below that the confirm button is
        // disabled.
        if ( MainPlayer.mainPlayer.charGoldCoinCount >= 10000 ) {
            creatUnionOkButton.isEnabled = true;
        } else {
            creatUnionOkButton.isEnabled = false;
        }
    }

    void MainJoinUnionButonClick ( GameObject sender ) {
        unionItemPanel.gameObject.SetActive ( true );
        creatUnionPanel.SetActive ( false );
        findUnionPanel.SetActive ( false );
    }

    //点击创建
    void SubmitCreatUnion ( GameObject sender ) {
        // The name, the chosen icon and a fixed default notice go onto MainPlayer for the
        // controller reached through SendMessage.
        MainPlayer.mainPlayer.creatUnionName = creatUnionName.value;
        MainPlayer.mainPlayer.creatUnionIcon = creatUnionIcon.spriteName;
        MainPlayer.mainPlayer.creatUnionNotice = "我的第一个公会！";
        Globe.SetLoadingPanelAtive ();
        Globe.gameCore.SendMessage ( "SubmitCreatUnionController" );
    }

    //点击加入公会
    void ApplyJoinUnion ( GameObject sender ) {
        // Both branches take the union id from the clicked button's name. With no application
        // pending it requests joining; otherwise it cancels the pending one. int.Parse throws if
        // the name isn't numeric.
        if ( MainPlayer.mainPlayer.applyUnionStat == 0 ) {
            MainPlayer.mainPlayer.joinUnionId = int.Parse ( sender.name );
            Globe.SetLoadingPanelAtive ();
            Globe.gameCore.SendMessage ( "ApplyJoinUnionController" );
        } else {
            MainPlayer.mainPlayer.joinUnionId = int.Parse ( sender.name );
            Globe.SetLoadingPanelAtive ();
            Globe.gameCore.SendMessage ( "CancelJoinUnionController" );
        }
    }

    /// <summary>
    /// After a successful application, only the row button whose name equals applyUnionStat stays
    /// enabled, relabelled to cancel. Every other row button is disabled, and so is a find button
    /// that doesn't match.
    /// </summary>
    void ApplyJoinUnionSucceed () {
        Globe.SetLoadingPanelInAtive ();
        for ( int i = 0 ; i < allJoinUnionButton.Count ; i++ ) {
            if ( MainPlayer.mainPlayer.applyUnionStat.ToString () == allJoinUnionButton[i].name ) {
                allJoinUnionButton[i].isEnabled = true;
                allJoinUnionButton[i].transform.Find ( "Label" ).GetComponent<UILabel> ().text = "撤销申请";
            } else {
                allJoinUnionButton[i].isEnabled = false;
            }
        }

        if ( findPanelJoinButton != null && MainPlayer.mainPlayer.applyUnionStat.ToString () == findPanelJoinButton.name ) {
            findPanelJoinButton.isEnabled = true;
            findPanelJoinButton.transform.Find ( "Label" ).GetComponent<UILabel> ().text = "撤销申请";
        } else if ( findPanelJoinButton != null && findPanelJoinButton.isEnabled ) {
            findPanelJoinButton.isEnabled = false;
        }
    }

    /// <summary>
    /// A successful cancel re-enables every row button and the find button and relabels them for
    /// applying again.
    /// </summary>
    void CancelJoinUnionSucceed () {
        Globe.SetLoadingPanelInAtive ();
        for ( int i = 0 ; i < allJoinUnionButton.Count ; i++ ) {
            allJoinUnionButton[i].isEnabled = true;
            allJoinUnionButton[i].transform.Find ( "Label" ).GetComponent<UILabel> ().text = "申请加入";
        }

        if ( findPanelJoinButton != null ) {
            findPanelJoinButton.isEnabled = true;
            findPanelJoinButton.transform.Find ( "Label" ).GetComponent<UILabel> ().text = "申请加入";
        }
    }

    /// <summary>
    /// A failed operation hides the whole screen, which also runs OnDisable.
    /// </summary>
    void ErrorOperation () {
        this.gameObject.SetActive ( false );
    }

    //打开查找公会的面板
    void FindUnionButtonClick ( GameObject sender ) {
        unionItemPanel.gameObject.SetActive ( false );
        creatUnionPanel.SetActive ( false );
        findUnionPanel.SetActive ( true );
    }

    //点击查找
    void FindPanelFindButtonClick ( GameObject sender ) {
        // The id text is stored on MainPlayer exactly as typed, as a string.
        Globe.SetLoadingPanelAtive ();

        MainPlayer.mainPlayer.findUnionId = findUnionIdInput.value;
        Globe.gameCore.SendMessage ( "FindUnionController" );
    }

    /// <summary>
    /// The single result row is refilled from findUnionResult on each search rather than cloned.
    /// </summary>
    void FindUnionSucceed () {
        Globe.SetLoadingPanelInAtive ();

        findPanelJoinButton = findUnionItem.GetComponent<InitUnionItemView> ().InitUnionItem ( MainPlayer.mainPlayer.findUnionResult.union_Id , MainPlayer.mainPlayer.findUnionResult.union_Icon , MainPlayer.mainPlayer.findUnionResult.union_Name , MainPlayer.mainPlayer.findUnionResult.union_CurreutMember , MainPlayer.mainPlayer.findUnionResult.union_Notice , MainPlayer.mainPlayer.findUnionResult.union_Lv , MainPlayer.mainPlayer.findUnionResult.uniom_MaxMember );
        // The row is reused across searches, so the handler is removed before it is added again,
        // keeping exactly one subscription.
        UIEventListener.Get ( findPanelJoinButton.gameObject ).onClick -= ApplyJoinUnion;
        UIEventListener.Get ( findPanelJoinButton.gameObject ).onClick += ApplyJoinUnion;
        findUnionItem.SetActive ( true );
    }

    void OnDisable () {
        // Whenever this screen is disabled, the main panel is told to reopen its right-side
        // functions; a missing receiver is not an error.
        Globe.MainPanel.SendMessage ( "RightFunctionOpen" , SendMessageOptions.DontRequireReceiver );
    }
}
