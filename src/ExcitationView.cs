/*
 * Runs the vote screen: it shows the shared coupon pool, the player's vote count against a
 * VIP-dependent cap, one vote item per character and one ranking row per name. All data is read
 * from MainPlayer.mainPlayer. ExcitationOpenSucceed builds the objects on its first call and only
 * refreshes them on later calls. A vote stores the chosen character id and connection type on the
 * player object and messages Globe.gameCore. BetSucceed then redraws only that character's item
 * and ranking row.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExcitationView : MonoBehaviour {

	/*
	 * 
	 * 	激励投票界面
	 * 
	 */
    private Dictionary<int, GameObject> allItemDict = new Dictionary<int, GameObject>();
    /// <summary>
    /// Ranking rows are keyed by character name, the same string key used by myExcitationCount,
    /// while allItemDict keys the vote items by character id.
    /// </summary>
    private Dictionary<string, GameObject> allRankItemDict = new Dictionary<string, GameObject>();
	public UIButton closeButton;			//关闭界面按钮

	// Label
	public UILabel allCouponLabel;				//总奖池元宝数量
	public UIButton showBattleButton;			//查看战报按钮
	public UILabel excitationBetCountLabel;		//激励赌注次数
	public UIButton ruleButton;					//规则按钮
	
	//模型投票孵化宫格
	public GameObject instanceItem;
	public Transform itemPanel;
	public UIGrid itemGrid;
	
	//竞猜排名宫格
	public GameObject instanceRankObj;
	public Transform rankPanel;
	public UIGrid rankGrid;
	

	//================================================================================================
	void Awake(){
		
		// Reparenting keeps the world pose, so the local transform is reset to put the screen at
		// the camera origin at unit size.
		this.gameObject.transform.parent = Globe.UICamera.transform;
		this.gameObject.transform.localPosition = Vector3.zero;
		this.gameObject.transform.localScale = new Vector3(1, 1, 1);
		this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
	}

	//================================================================================================
	void Start () {
	
		UIEventListener.Get(closeButton.gameObject).onClick += CloseExcitation;
		UIEventListener.Get(showBattleButton.gameObject).onClick += ShowBttleButtonClick;
		UIEventListener.Get(ruleButton.gameObject).onClick += RuleButtonClick;
	}
	
	//================================================================================================
	//查看规则按钮
	void RuleButtonClick(GameObject go){

		// The rule panel is loaded from Resources once and cached in Globe.RulePanel. Later clicks
		// reactivate the cached panel, and both paths reinitialise it with the same rule id.
		if(Globe.RulePanel == null){
			Globe.RulePanel = (GameObject)Instantiate(Resources.Load("Prefab/RulePanel"));
			Globe.RulePanel.GetComponent<InitRulePanel>().InitRule(1009);
		}else{
			Globe.RulePanel.SetActive(true);
			Globe.RulePanel.GetComponent<InitRulePanel>().InitRule(1009);
		}

    }

	//================================================================================================
	//查看战报按钮
	void ShowBttleButtonClick(GameObject go){
		
		Globe.SetLoadingPanelAtive();
		Globe.gameCore.SendMessage("ShowExcitationBattleController");
	}
	
	//================================================================================================
	//关闭界面按钮
	void CloseExcitation(GameObject go){
		// Closing only deactivates the screen, so the built items survive for the next open, which
		// takes the refresh path.
		this.gameObject.SetActive(false);
		Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
	}
	
	//================================================================================================
	//投票请求成功
	void ExcitationOpenSucceed(){
		
		allCouponLabel.text = MainPlayer.mainPlayer.excitationAllCoupon.ToString();
		// The cap is 20 plus the VIP level's add_coolpetnum; for example, 3 votes used at a level
		// that adds 5 shows "激励次数 : 3/25".
		excitationBetCountLabel.text = "激励次数 : " + MainPlayer.mainPlayer.excitationBetCount + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_coolpetnum);
		// An empty item dictionary marks the first open; later opens reuse the built objects
		// instead of instantiating new ones.
		if(allItemDict.Count == 0)
		{
			foreach(KeyValuePair<int, _BaseData.ExcitationConf> _temp in MainPlayer.mainPlayer.excitationData)
			{
				GameObject _item = (GameObject)Instantiate(instanceItem);
				_item.transform.parent = itemPanel;
				_item.transform.localScale = new Vector3(1, 1, 1);
				_item.transform.localPosition = new Vector3(0, 0, 0);
				_item.transform.localEulerAngles = new Vector3(0, 0, 0);
				itemGrid.repositionNow = true;
				// Items are named by character id, and allItemDict maps that id to the item so
				// refreshes and BetSucceed can find it.
				_item.name = _temp.Value.char_id.ToString();
				allItemDict.Add(_temp.Value.char_id, _item);
				UIButton _btn = _item.GetComponent<InitExcitationItemView>().InitItem(_temp.Value);
				UIEventListener.Get(_btn.gameObject).onClick += BetButtonClick;
			}
			
			foreach(KeyValuePair<string,int> _temp in MainPlayer.mainPlayer.myExcitationCount)
			{
				GameObject _item = (GameObject)Instantiate(instanceRankObj);
				_item.transform.parent = rankPanel;
				_item.transform.localScale = new Vector3(1, 1, 1);
				_item.transform.localPosition = new Vector3(0, 0, 0);
				_item.transform.localEulerAngles = new Vector3(0, 0, 0);
				_item.name = _temp.Value.ToString();
				_item.GetComponent<UILabel>().text = _temp.Key;
				_item.transform.Find("Label").GetComponent<UILabel>().text = _temp.Value.ToString();
				// Rows are keyed by name so BetSucceed can find one through a character's
				// char_name.
				allRankItemDict.Add(_temp.Key,_item);
				rankGrid.repositionNow = true;
			}
		}
		else
		{
			// The refresh path only updates existing objects. Every stored id and name must still
			// be present in excitationData and myExcitationCount, and entries added since the
			// first build get no object.
			foreach(KeyValuePair<int, GameObject> _temp in allItemDict)
			{
				_temp.Value.GetComponent<InitExcitationItemView>().InitItem(MainPlayer.mainPlayer.excitationData[_temp.Key]);
			}
			
			foreach(KeyValuePair<string,int> _temp in MainPlayer.mainPlayer.myExcitationCount)
			{
				allRankItemDict[_temp.Key].transform.Find("Label").GetComponent<UILabel>().text = _temp.Value.ToString();
			}
		}
	}
	
	//================================================================================================
	//下注按钮
	void BetButtonClick(GameObject go){
		Globe.SetLoadingPanelAtive();
		// The clicked object's name is parsed as the character id and kept on the player object,
		// together with the connection type, before the controller is messaged.
		MainPlayer.mainPlayer.excitationBetChar = int.Parse(go.name);
		MainPlayer.mainPlayer.httpConnectType = _BaseData.HttpConnectType.betConfirm;
		Globe.gameCore.SendMessage("BetController");
	}
	
	//================================================================================================
	//下注请求成功
	void BetSucceed(){
		Globe.SetLoadingPanelInAtive();
		allCouponLabel.text = MainPlayer.mainPlayer.excitationAllCoupon.ToString();
		// Uses the same cap formula as ExcitationOpenSucceed, then redraws only the bet-on
		// character's item and the ranking row found through its char_name.
		excitationBetCountLabel.text = "激励次数 : " + MainPlayer.mainPlayer.excitationBetCount + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_coolpetnum);
		//更新item
		allItemDict[MainPlayer.mainPlayer.excitationBetChar].GetComponent<InitExcitationItemView>().InitItem(MainPlayer.mainPlayer.excitationData[MainPlayer.mainPlayer.excitationBetChar]);
		//更新排行
		allRankItemDict[MainPlayer.mainPlayer.excitationData[MainPlayer.mainPlayer.excitationBetChar].char_name].transform.Find("Label").GetComponent<UILabel>().text = MainPlayer.mainPlayer.myExcitationCount[MainPlayer.mainPlayer.excitationData[MainPlayer.mainPlayer.excitationBetChar].char_name].ToString();
	}
}
