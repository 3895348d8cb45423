/*
 * Builds a panel of festival-activity or achievement tabs from
 * MainPlayer.mainPlayer.festivalActivitys, a map from a group key to a list of config ids, and
 * lists the ids of the selected group as claimable items. FestivalActivityOpen rebuilds the tabs,
 * keeping only groups whose first config has type 1000 in activity mode or 1001 otherwise, then
 * selects the first tab. ActivityButtonClick reads the group key back from the clicked tab's name
 * and rebuilds the item list, enabling each claim button through IfActivityCanSubmit.
 * GetButtonClick stores the chosen id in festivalActivitySubmit and asks gameCore to claim it, and
 * GetSucceed then removes that item, and its tab once the group is gone.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Xml.Serialization;
using System.Collections.Generic;
using CSBase;
using System;

/// <summary>
/// 节日活动.
/// </summary>
public class FestivalActivityView : MonoBehaviour {

	/// <summary>
	/// The instance object.
	/// </summary>
	public GameObject instanceObj;

	/// <summary>
	/// The instance button.
	/// </summary>
	public GameObject instanceButton;

	/// <summary>
	/// The all button plane.
	/// </summary>
	public Transform allButtonPlane;
	
	/// <summary>
	/// The activity item panel.
	/// </summary>
	public Transform activityItemPanel;

	/// <summary>
	/// The content grid.
	/// </summary>
	public UIGrid contentGrid;

	/// <summary>
	/// The button grid.
	/// </summary>
	public UIGrid buttonGrid;
	
	/// <summary>
	/// The activity time label.
	/// </summary>
	public UILabel activityTimeLabel;

	/// <summary>
	/// The tips item name.
	/// </summary>
	public UILabel tipsItemName;

	/// <summary>
	/// The tips item lv.
	/// </summary>
	public UILabel tipsItemLv;
	
	/// <summary>
	/// The tips item describe.
	/// </summary>
	public UILabel tipsItemDescribe;

	/// <summary>
	/// The tips item view.
	/// </summary>
	public InitEquipItemView tipsItemView;

	/// <summary>
	/// The tips game object.
	/// </summary>
	public GameObject tipsGameObject;

	/// <summary>
	/// The titel label.
	/// </summary>
	public UILabel titelLabel;

	/// <summary>
	/// The all button.
	/// </summary>
	private	Dictionary <int, GameObject> allButton = new Dictionary<int, GameObject>();

	/// <summary>
	/// The all activity item.
	/// </summary>
	private	Dictionary <int, GameObject> allActivityItem = new Dictionary<int, GameObject>();
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Setting parent keeps the world transform, so the local position, scale and rotation are
		// reset afterwards to place the view at the UI camera's origin at unit scale.
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
	}
	
	// Use this for initialization
	void Start () 
	{

	}
	
	/// <summary>
	/// Shows the item tips.
	/// </summary>
	/// <param name="_itemId">_item identifier.</param>
	private void ShowItemTips (int _itemId)
	{
		// The dictionary indexer throws KeyNotFoundException for an id missing from dict_ItemData,
		// before any label has been changed.
		_BaseData.ItemDataConfig itemData = _BaseData.BaseData.dict_ItemData[_itemId];
		tipsItemName.text = itemData.itemName;
		tipsItemDescribe.text = itemData.itemDes;
		tipsItemLv.text = "等级需求 : " + itemData.itemLv;	
		tipsItemView.InitItem(_itemId, 0);
		// The tip is activated only after every label and the item view are filled, so it never
		// shows stale content.
		tipsGameObject.SetActive(true);
	}

	/// <summary>
	/// Festivals the activity open.
	/// </summary>
	private void FestivalActivityOpen ()
	{	
		// Hides the loading panel shown by SetLoadingPanelAtive while data was being fetched.
		Globe.SetLoadingPanelInAtive();
		// Fallback text for when no group qualifies; ActivityButtonClick overwrites it as soon as
		// a first tab is selected.
		activityTimeLabel.text = "当前没有活动，精彩即将开启。";
		// Destroys every old tab before rebuilding; the Clear that follows is required because
		// allButton.Add below throws ArgumentException on a key that is still present.
		List<int> allButtonTemps = new List<int>(allButton.Keys);
		for (int i = 0; i < allButtonTemps.Count; i++) {
			Destroy(allButton[allButtonTemps[i]]);
		}
		allButton.Clear();
		if (allButton.Count == 0) {
			// Only the config of the group's first id (Value[0]) decides the tab's type and
			// caption, so a group with an empty list throws ArgumentOutOfRangeException here.
			foreach (KeyValuePair<int, List<int>> activity in MainPlayer.mainPlayer.festivalActivitys) {
				// The title is set inside the loop, so with an empty festivalActivitys it keeps
				// whatever text it had before.
				if (MainPlayer.mainPlayer._festivalActivityType == _BaseData.FestivalActivityType.FestivalActivity) {
					titelLabel.text = "活 动";
					if (_BaseData.BaseData.dict_FestivalActivityConfig[activity.Value[0]].type == 1000) {
						GameObject buttonObj = Instantiate(instanceButton) as GameObject;
						buttonObj.transform.parent = allButtonPlane;
						buttonObj.transform.localEulerAngles = Vector3.zero;
						buttonObj.transform.localPosition = new Vector3(0, 0, 0);
						buttonObj.transform.localScale = new Vector3(1, 1, 1);
						buttonObj.transform.Find("Label").GetComponent<UILabel>().text = _BaseData.BaseData.dict_FestivalActivityConfig[activity.Value[0]].activity_name;
						UIEventListener.Get(buttonObj).onClick += new UIEventListener.VoidDelegate(ActivityButtonClick);
						// The tab's name carries the group key; ActivityButtonClick recovers it
						// with int.Parse(sender.name).
						buttonObj.name = activity.Key.ToString();
						// Asks the UIGrid to lay out its children again on its next update, after
						// the new tab is added.
						buttonGrid.repositionNow = true;
						allButton.Add(activity.Key, buttonObj);
						// The state sprite starts hidden and is shown if any id in the group
						// passes IfActivityCanSubmit; the loop stops at the first such id, e.g.
						// ids A, B, C where only B passes gives a shown sprite after two checks.
						buttonObj.transform.Find("stateSprite").gameObject.SetActive(false);
						for (int i = 0; i < activity.Value.Count; i++) 
						{
							
							if (IfActivityCanSubmit (activity.Value[i])) 
							{
								buttonObj.transform.Find("stateSprite").gameObject.SetActive(true);
								break;
							}
						}
					}
				} else {
					titelLabel.text = "成 就";
					// Same construction as the branch above, but keeps only groups whose first
					// config has type 1001.
					if (_BaseData.BaseData.dict_FestivalActivityConfig[activity.Value[0]].type == 1001) {
						GameObject buttonObj = Instantiate(instanceButton) as GameObject;
						buttonObj.transform.parent = allButtonPlane;
						buttonObj.transform.localEulerAngles = Vector3.zero;
						buttonObj.transform.localPosition = new Vector3(0, 0, 0);
						buttonObj.transform.localScale = new Vector3(1, 1, 1);
						buttonObj.transform.Find("Label").GetComponent<UILabel>().text = _BaseData.BaseData.dict_FestivalActivityConfig[activity.Value[0]].activity_name;
						UIEventListener.Get(buttonObj).onClick += new UIEventListener.VoidDelegate(ActivityButtonClick);
						buttonObj.name = activity.Key.ToString();
						buttonGrid.repositionNow = true;
						allButton.Add(activity.Key, buttonObj);
						buttonObj.transform.Find("stateSprite").gameObject.SetActive(false);
						for (int i = 0; i < activity.Value.Count; i++) 
						{					
							if (IfActivityCanSubmit (activity.Value[i])) 
							{
								buttonObj.transform.Find("stateSprite").gameObject.SetActive(true);
								break;
							}
						}
					}
				}
			}
		}
		// Scrolls the tab panel back to its starting position and clip offset so the first tab is
		// visible.
		allButtonPlane.localPosition = new Vector3(-387, 145, 0);
		allButtonPlane.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		List<int> allButtonTemp = new List<int> (allButton.Keys);
		if (allButtonTemp.Count != 0) {
			// Marks the first enumerated tab as selected; changing a toggle's value is not a
			// click, so ActivityButtonClick is called directly to fill the content list.
			allButton[allButtonTemp[0]].GetComponent<UIToggle>().value = true;
			ActivityButtonClick(allButton[allButtonTemp[0]]);
		}
	}
		
		/// <summary>
		/// Activities the button click.
		/// </summary>
		/// <param name="sender">Sender.</param>
	private void ActivityButtonClick (GameObject sender)
	{
		// Destroys the items of the previously shown group; clearing the map stops the Add below
		// from failing on ids that are shown again.
		List<int >allActivityItemTemp = new List<int> (allActivityItem.Keys);
		for (int i = 0; i < allActivityItemTemp.Count; i++) {
			Destroy(allActivityItem[allActivityItemTemp[i]]);
		}
		allActivityItem.Clear();
		// The group's time info comes from the config of its first id, looked up through the key
		// parsed from the tab's name.
		_BaseData.FestivalActivityConf activityInfo = _BaseData.BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitys[int.Parse(sender.name)][0]];
		// timeType is compared as a string; "1000" shows a permanent label, otherwise each '-' in
		// the start and end times becomes '.', and the two are joined by '~'.
		if (activityInfo.timeType == "1000") {
			activityTimeLabel.text = "永久";
		} else {
			activityTimeLabel.text = activityInfo.startTime.Replace("-", ".") + "~" + activityInfo.endTime.Replace("-", ".");
		}
		for(int i = 0; i < MainPlayer.mainPlayer.festivalActivitys[int.Parse(sender.name)].Count; i++) 
		{
			GameObject activityItemObj = Instantiate(instanceObj) as GameObject;
			activityItemObj.transform.parent = activityItemPanel;
			activityItemObj.transform.localScale = new Vector3(1, 1, 1);
			// Spawns the item far above the visible area until the grid's reposition moves it into
			// its slot.
			activityItemObj.transform.localPosition = new Vector3(0, 2048, 0);
			activityItemObj.transform.localEulerAngles = new Vector3(0, 0, 0);	
			// InitItem fills the item view from the config id and returns its claim button.
			UIButton buttonTemp = activityItemObj.GetComponent<InitFestivalActivityItemView>().InitItem(MainPlayer.mainPlayer.festivalActivitys[int.Parse(sender.name)][i]);
			// Claimable items get a "0" name prefix and the rest a "1", so if the grid orders its
			// children by name, claimable items are listed first.
			if (IfActivityCanSubmit(MainPlayer.mainPlayer.festivalActivitys[int.Parse(sender.name)][i])) {
				buttonTemp.isEnabled = true;
				activityItemObj.name = "0"+MainPlayer.mainPlayer.festivalActivitys[int.Parse(sender.name)][i].ToString();
			} else {
				buttonTemp.isEnabled = false;
				activityItemObj.name = "1"+MainPlayer.mainPlayer.festivalActivitys[int.Parse(sender.name)][i].ToString();
			}
			UIEventListener.Get(buttonTemp.gameObject).onClick += new UIEventListener.VoidDelegate(GetButtonClick);
			// Items are keyed by config id; the same id twice in one group makes Add throw
			// ArgumentException.
			allActivityItem.Add(MainPlayer.mainPlayer.festivalActivitys[int.Parse(sender.name)][i], activityItemObj);
			contentGrid.repositionNow = true;
		}
		// Resets the content scroll view to its top after it is rebuilt.
		contentGrid.transform.localPosition = new Vector3(152, 9.6f, 0);
		contentGrid.GetComponent<UIPanel>().clipOffset = Vector2.zero;
	}
		
		/// <summary>
		/// Gets the button click.
		/// </summary>
		/// <param name="go">Go.</param>
	private void GetButtonClick (GameObject go)
	{
		// The loading panel stays up until GetSucceed hides it.
		Globe.SetLoadingPanelAtive();
		// Drops the first character of the clicked object's name and parses the rest as the id,
		// e.g. "0123" becomes 123; a name that is not numeric after that character throws
		// FormatException.
		MainPlayer.mainPlayer.festivalActivitySubmit = int.Parse (go.name.Remove(0, 1));
		// Calls the claim handler by method name on gameCore; GetSucceed reads back the id stored
		// on the line before.
		Globe.gameCore.SendMessage("FestivalActivityGetController");	
	}

	/// <summary>
	/// Gets the succeed.
	/// </summary>
	private void GetSucceed ()
	{
		Globe.SetLoadingPanelInAtive();
		// For condition type 4000 with buytime 0, the method returns right after hiding the
		// loading panel, leaving the item, its tab and the tab's state sprite unchanged.
		if (_BaseData.BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].condition_type == 4000 && 
		    _BaseData.BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].buytime == 0) {
			return;
		}
		contentGrid.transform.localPosition = new Vector3(152, 9.6f, 0);
		contentGrid.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		// Throws KeyNotFoundException if the claimed id is not in the group currently shown.
		Destroy(allActivityItem[MainPlayer.mainPlayer.festivalActivitySubmit]);
		allActivityItem.Remove(MainPlayer.mainPlayer.festivalActivitySubmit);
		contentGrid.repositionNow = true;
		// The config's activity_type is used as the group key; once that group is no longer in
		// festivalActivitys, its tab is destroyed and the first remaining tab is selected and its
		// content rebuilt.
		if (!MainPlayer.mainPlayer.festivalActivitys.ContainsKey(_BaseData.BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].activity_type)) {
			Destroy(allButton[_BaseData.BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].activity_type]);
			allButton.Remove(_BaseData.BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].activity_type);
			buttonGrid.repositionNow = true;
			List<int> allActivityItemTemp = new List<int> (allButton.Keys);
			if (allActivityItemTemp.Count != 0) {
				allButton[allActivityItemTemp[0]].GetComponent<UIToggle>().value = true;
				ActivityButtonClick(allButton[allActivityItemTemp[0]]);
			}
			allButtonPlane.localPosition = new Vector3(-387, 145, 0);
			allButtonPlane.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		} else {
			//活动全部领取之后的按钮红花变化
			allButton[_BaseData.BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].activity_type].transform.Find("stateSprite").gameObject.SetActive(false);
			// Recomputes the state sprite for a group that still exists: it was hidden on the line
			// above and is shown again if any remaining id can still be claimed.
			for (int i = 0; i < MainPlayer.mainPlayer.festivalActivitys[_BaseData.BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].activity_type].Count; i++) 
			{	
				if (IfActivityCanSubmit (MainPlayer.mainPlayer.festivalActivitys[_BaseData.BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].activity_type][i])) {
					allButton[_BaseData.BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].activity_type].transform.Find("stateSprite").gameObject.SetActive(true);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Ifs the activity can submit.
	/// </summary>
	/// <returns><c>true</c> if this instance if activity can submit; otherwise, <c>false</c>.</returns>
	/// <param name="_activityId">_activity identifier.</param>
	private bool IfActivityCanSubmit (int _activityId)
	{
		// Compares a player statistic chosen by condition_type with condition_count. Most cases
		// pass when the statistic is at least the count, e.g. type 1000 with count 30 passes at
		// level 30. Config ids missing from the dictionary throw KeyNotFoundException.
		switch (_BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_type) {
		case 1000:
			if (MainPlayer.mainPlayer.charLevle >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 1001:
			// Strictly greater: with a count of 30, node 30 fails and node 31 passes.
			if (MainPlayer.mainPlayer.currentSceneNodeId > _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 1002:
			if (MainPlayer.mainPlayer.petMaxLv >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 1003:
			if (MainPlayer.mainPlayer.petMaxQuality >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 1004:
			if (MainPlayer.mainPlayer.petMaxGrade >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 1005:
			if (MainPlayer.mainPlayer.petCount >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 1006:
			// Inverted: passes when arenaMaxRank is at most the count, so a smaller rank number
			// qualifies.
			if (MainPlayer.mainPlayer.arenaMaxRank <= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 1007:
			if (MainPlayer.mainPlayer.battleWinCount >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 1008:
			if (MainPlayer.mainPlayer.plunderSucceedTaskCount >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 2000:
			if (MainPlayer.mainPlayer.ventureTaskCount >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 2001:
			if (MainPlayer.mainPlayer.arenaTaskCount >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 2002:
			if (MainPlayer.mainPlayer.rewardTaskCount >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 2003:
			if (MainPlayer.mainPlayer.openBoxTaskCount >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 2004:
			// Type 2004 is always claimable, whatever the player's state.
			return true;
		case 2005:
			if (MainPlayer.mainPlayer.addPowerCount >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 2006:
			if (MainPlayer.mainPlayer.sectionTestTaskCount >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 4000:
			if (MainPlayer.mainPlayer.charCouponCount >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 3000:
			if (MainPlayer.mainPlayer.cost_rmb >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 3001:
			if (MainPlayer.mainPlayer.everyDayCostRmb >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		case 3002:
			if (MainPlayer.mainPlayer.vip_level >= _BaseData.BaseData.dict_FestivalActivityConfig[_activityId].condition_count) {
				return true;
			}
			break;
		// Unknown condition types fall through to false, so their items show disabled claim
		// buttons.
		default:
			break;
		}
		return false;
	}
		
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{	

	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable ()
	{
		// Notifies the main panel when this view is disabled; DontRequireReceiver keeps
		// SendMessage from logging an error when no receiver handles RightFunctionOpen.
		Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
	}
}
