/*
 * Lists the boxing-match tiers, one UI row per dict_BoxingMatchConfig entry in enumeration order,
 * with each row's cost, reward and remaining attempts. Go buttons are named by config key: GoMatch
 * parses that name, records the battle type and match type, and opens the formation panel when
 * attempts remain. The attempt limit is the config num plus the VIP bonus at the row's index.
 * FunctionRefresh and GoMatchSucceed rewrite the count labels after changes.
 */
using System.Collections.Generic;
using UnityEngine;
using _BaseData;

public class BoxingMatchView : MonoBehaviour {

    public UIButton closeButton;
    public List<UILabel> costLabel;
    public List<UILabel> getLabel;
    public List<UILabel> countLabel;
    public List<UISprite> getType;
    public List<UISprite> costType;
    public List<GameObject> goButton;

    public UIButton ruleButton;

    // Use this for initialization
    void Awake()
    {
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    void FunctionRefresh() {
        int i = 0;
        foreach (var value in BaseData.dict_BoxingMatchConfig) {
            // The VIP bonus is indexed by row position, not by key, so add_boxing must follow the
            // config's enumeration order. With num 5, bonus 2 and 3 left, the label reads 3/7.
            countLabel[i].text = "次数 : " + MainPlayer.mainPlayer.boxingMatchCount[value.Key] + "/" + (value.Value.num + BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_boxing[i]);
            i++;
        }
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(closeButton.gameObject).onClick += CloseView;
        UIEventListener.Get(ruleButton.gameObject).onClick += RuleButtonClick;
        for (int i = 0; i < goButton.Count; i++) {
            // Go button names must be config keys, because GoMatch parses them with int.Parse.
            UIEventListener.Get(goButton[i]).onClick += GoMatch;
        }
        PublicStaticFunction._functionRefresh += FunctionRefresh;
    }

    private void RuleButtonClick(GameObject go) {
        // The rule panel is created once and reused, and both paths show rule 1008.
        if (Globe.RulePanel == null) {
            Globe.RulePanel = (GameObject)Instantiate(Resources.Load("Prefab/RulePanel"));
            Globe.RulePanel.GetComponent<InitRulePanel>().InitRule(1008);
        }
        else {
            Globe.RulePanel.SetActive(true);
            Globe.RulePanel.GetComponent<InitRulePanel>().InitRule(1008);
        }
    }

    private void GoMatch(GameObject go) {
        // The battle type and match type are stored before the attempt check, so they are updated
        // even when the tip is shown.
        MainPlayer.mainPlayer.currentBattleType = battleType.BoxingMatch;
        MainPlayer.mainPlayer.boxingMatchType = go.name;
        if (MainPlayer.mainPlayer.boxingMatchCount[int.Parse(go.name)] > 0)
        {
            // An existing formation panel is reused only if pets are already placed. Otherwise the
            // game core is asked to open it behind the loading panel.
            if (Globe.EmBattlePanel == null)
            {
                Globe.SetLoadingPanelAtive();
                Globe.gameCore.SendMessage("EmBattlePanelOpenController");
            }
            else {
                if (MainPlayer.mainPlayer.petInEmBattle.Count == 0)
                {
                    Globe.SetLoadingPanelAtive();
                    Globe.gameCore.SendMessage("EmBattlePanelOpenController");
                }
                else {
                    Globe.EmBattlePanel.SetActive(true);
                    Globe.EmBattlePanel.SendMessage("EmBattleOpenSucceed");
                }
            }
        }
        else
        {
            // OpereteTips takes a list: the message text and then "0".
            List<string> tips = new List<string>();
            tips.Add("次数不足");
            tips.Add(0.ToString());
            Globe.MainPanel.SendMessage("OpereteTips", tips);
        }
    }

    private void GoMatchSucceed() {
        // The row index comes from the key's fourth character: key 1002 gives "2" and row 1. Keys
        // need at least four characters, with that digit giving the 1-based row.
        countLabel[int.Parse(MainPlayer.mainPlayer.boxingMatchType.Substring(3,1))-1].text = "次数 : " + MainPlayer.mainPlayer.boxingMatchCount[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].ToString() + "/" + (BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].num + BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_boxing[int.Parse(MainPlayer.mainPlayer.boxingMatchType.Substring(3,1))-1]);
    }

    private void CloseView(GameObject go)
    {
        Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
        this.gameObject.SetActive(false);
    }

    private void OpenSucceed() {
        int i = 0;
        foreach (var value in BaseData.dict_BoxingMatchConfig) {
            // Gold amounts of 10000 or more are shown in ten-thousand units, so 25000 shows as
            // 2.5万.
            if (value.Value.go_type == 1 && value.Value.go_price >= 10000) {
                costLabel[i].text = (value.Value.go_price / 10000.0f).ToString() + "万";
            }
            else {
                costLabel[i].text = value.Value.go_price.ToString();
            }
            if (value.Value.earning_type == 1 && value.Value.earning >= 10000) {
                getLabel[i].text = (value.Value.earning / 10000.0f).ToString() + "万";
            }
            else
            {
                getLabel[i].text = value.Value.earning.ToString();
            }
            // Type 1 uses the gold icon, 3 and 4 their own icons, and any other value the coupon
            // icon.
            if (value.Value.earning_type == 1) {
                getType[i].spriteName = "GoldCoin";
            }
            else if(value.Value.earning_type == 3){
                getType[i].spriteName = "mojing";
            }
            else if (value.Value.earning_type == 4)
            {
                getType[i].spriteName = "huoyuedu";
            }
            else {
                getType[i].spriteName = "Coupon";
            }

            // Cost icons follow the same mapping by go_type.
            if (value.Value.go_type == 1)
            {
                costType[i].spriteName = "GoldCoin";
            }
            else if (value.Value.go_type == 3)
            {
                costType[i].spriteName = "mojing";
            }
            else if (value.Value.go_type == 4)
            {
                costType[i].spriteName = "huoyuedu";
            }
            else
            {
                costType[i].spriteName = "Coupon";
            }

            countLabel[i].text = "次数 : " + MainPlayer.mainPlayer.boxingMatchCount[value.Key] + "/" + (value.Value.num + BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_boxing[i]);
            i++;
            Globe.SetLoadingPanelInAtive();
        }
    }

    // Update is called once per frame
    void Update ()
    {
	
	}

    /// <summary>
    /// Removes the static subscription added in Start, so the event does not call a destroyed view.
    /// </summary>
    void OnDestroy()
    {
        PublicStaticFunction._functionRefresh -= FunctionRefresh;
    }
}
