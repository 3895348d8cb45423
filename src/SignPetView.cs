/*
 * Builds and drives a monthly sign-in reward panel. OpenSignUP fills the count and month labels,
 * destroys item views spawned earlier, and creates one view per configured day up to the current
 * month's length, each wired to Sign_Items_Onclick. Clicking the next unsigned day opens the claim
 * panel, or first a one-time VIP upgrade prompt; any other click shows a tooltip. Claiming shows a
 * loading panel and messages the game core, and SignGetItemSucceed then refreshes the count and
 * the clicked view, so a click must come before it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SignPetView : MonoBehaviour {
	#region 签到奖励显示项	
	public GameObject instanceObj;
	public GameObject allSignItemPanel;
	public UIButton ruleButton;
	public GameObject rule_Panel;
	public UILabel While_Open_Need_Show_count;
	public UILabel While_Open_Need_What_Mon;
	public UIGrid  grid;	
	#endregion
	#region 签到奖励领取显示项
	public GameObject SignItemGetPanel;
	public UISprite SignItemGetPanelQuality;
	public UISprite SignItemGetPanelIcon;
	public GameObject SignItemGetPanelType;
	public UILabel SignItemGetVipLevel;
	public UILabel SignItemGetPanelCount;
	public UIButton Sign_Add_Ok_Button;
	public UIButton Sign_Add_OK_Close_quit;
	public UIButton Sign_Add_OK_Close_cancel;
	public GameObject Sign_Add_Ok_Panel;
	public UIButton     Sign_Open_Pay_yes;
	public UILabel Sign_Awak_Dictory;
	#endregion
	#region  尚未签到物品显示项
	public List<GameObject> Item_Game = new List<GameObject>();	
	public UISprite Tip_Need_Show_Quality;
	public UISprite Tip_Need_Show_Icon;
	public GameObject Tip_Need_Show_Type;
	public UILabel Tip_Need_Show_Have_Count;
	public UILabel Tip_Need_Show_WhatCount_toAdd;
	public UILabel Tip_Need_Show_Level;
	public UILabel Tip_Need_Show_Cost;
	public UILabel Tip_Need_Show_Name;
	public UILabel Tip_Need_Show_Des;
	public GameObject tip_Panel;	
	#endregion
	private GameObject currentItemObj;	
	void Awake()
	{
		// Parents the panel under the UI camera and resets its local transform, so it sits at the
		// origin at scale 1 and unrotated.
		gameObject.transform.parent=Globe.UICamera.transform;	
		gameObject.transform.localPosition=Vector3.zero;
		gameObject.transform.localScale=new Vector3(1,1,1);
		gameObject.transform.localEulerAngles=new Vector3(0,0,0);
		
	}
	void Start () {
		// Both close buttons share one handler, which returns from the upgrade prompt to the claim
		// panel.
		UIEventListener.Get(Sign_Add_Ok_Button.gameObject).onClick+=Sign_Add_OK;
		UIEventListener.Get(Sign_Add_OK_Close_cancel.gameObject).onClick+=Sign_Add_Ok_Panel_Close_Scend;
		UIEventListener.Get(ruleButton.gameObject).onClick+=RulePanelOpen;	
		UIEventListener.Get(Sign_Open_Pay_yes.gameObject).onClick+=OpenMallPanel;
		UIEventListener.Get(Sign_Add_OK_Close_quit.gameObject).onClick+=Sign_Add_Ok_Panel_Close_Scend;
	}
	
	void OpenMallPanel(GameObject sender)
	{
		// Leaving for the mall hides this prompt and the whole sign panel through Globe.SignPanel.
		Globe.MainPanel.SendMessage("MallOpenSucceed");	
		Sign_Add_Ok_Panel.SetActive(false);
		Globe.SignPanel.SetActive(false);
	}
	
	public void OpenSignUP ()
	{
		// A count of zero or below shows as 0.
		if(MainPlayer.mainPlayer.SignCount<=0)
		{
			While_Open_Need_Show_count.text="本月已累计签到"+0+"次";
		}
		else
		{
			While_Open_Need_Show_count.text="本月已累计签到"+MainPlayer.mainPlayer.SignCount+"次";
		}
		While_Open_Need_What_Mon.text=DateTime.Now.Month+"月"+"签到奖励";
		// Destroys views from an earlier open so that reopening does not stack duplicates.
		if(Item_Game.Count>0)
		{
			for(int i=0;i<Item_Game.Count;i++)
			{
				Destroy(Item_Game[i]);	
			}
			Item_Game.Clear();
		}
		int daysInMonth=DateTime.DaysInMonth(DateTime.Now.Year,DateTime.Now.Month);		
		// Keys act as day numbers: in a 28-day February, entries 29 to 31 are skipped. Each view
		// is named after its key, which Sign_Items_Onclick parses back.
		foreach(KeyValuePair<int,_BaseData.SignInfo>  item  in  _BaseData.BaseData.dict_SignConfig)
		{
			if(item.Key<=daysInMonth)
			{
				GameObject _item_obj=(GameObject)Instantiate(instanceObj);
				_item_obj.name=item.Key.ToString();
				_item_obj.GetComponent<InitSignItemView>().SignView(item.Value);
				_item_obj.transform.parent=allSignItemPanel.transform;
				_item_obj.transform.localScale=new Vector3(1f,1f,1f);
				_item_obj.transform.localEulerAngles=new Vector3(0,0,0);
				_item_obj.transform.localPosition=new Vector3(0,0,0);
				UIEventListener.Get(_item_obj).onClick+=Sign_Items_Onclick;
				Item_Game.Add(_item_obj);
			}
		}
		grid.repositionNow=true;
	}
	private void Sign_Items_Onclick(GameObject _obj)
	{
		currentItemObj=_obj;
		// Relies on the view name set in OpenSignUP; a sign entry whose item_id is missing from
		// dict_ItemData throws here.
		_BaseData.ItemDataConfig _itemconfig=_BaseData.BaseData.dict_ItemData[_BaseData.BaseData.dict_SignConfig[int.Parse(_obj.name)].item_id];
		_BaseData.SignInfo _signConfig=_BaseData.BaseData.dict_SignConfig[int.Parse(_obj.name)];
		// Set on every click, so the entry later used by SignGetItemSucceed is the last one
		// clicked.
		MainPlayer.mainPlayer.todaySignInfo=_signConfig;			
		if(!MainPlayer.mainPlayer.HaveSigned)
		{
			// Only the next day qualifies: with SignCount 4, only the view named "5" opens the
			// claim panel.
			if(_obj.name==(MainPlayer.mainPlayer.SignCount+1).ToString())
			{
				SignItemGetPanelIcon.spriteName=_itemconfig.itemIcon;	
				SignItemGetPanelQuality.spriteName=_itemconfig.itemQuality.ToString();
				if(_signConfig.is_vip==0)
				SignItemGetVipLevel.text="";
				else
				SignItemGetVipLevel.text="VIP"+_signConfig.is_vip+"可领取双倍奖励";
				
				// Tests the first character of the item type's decimal text to show the type
				// marker.
				if(_itemconfig.itemType.ToString().Substring(0,1)=="2")
				SignItemGetPanelType.SetActive(true);
				else
				SignItemGetPanelType.SetActive(false);
				
				SignItemGetPanelCount.text=_itemconfig.itemName+" x"+_signConfig.item_num.ToString();
				tip_Panel.SetActive(false);
				// The flag defaults to "first" and changes only when the upgrade prompt is shown,
				// so that prompt appears at most once per device.
				if(PlayerPrefs.GetString("isfirst","first")=="first")
				{
				   // is_vip 0 means no VIP bonus; the prompt appears only when the required VIP
				   // level is above the player's.
				   if(MainPlayer.mainPlayer.todaySignInfo.is_vip!=0 && MainPlayer.mainPlayer.todaySignInfo.is_vip >MainPlayer.mainPlayer.vip_level)
				   {
						Sign_Awak_Dictory.text="升级至VIP"+MainPlayer.mainPlayer.todaySignInfo.is_vip+"可领取双倍奖励，是否充值？";
						Sign_Add_Ok_Panel.SetActive(true);
						PlayerPrefs.SetString("isfirst","nofirst");
				   }
				   else
				   {
						SignItemGetPanel.SetActive(true);
				   }
				}
				else
				{
				SignItemGetPanel.SetActive(true);
				}
				// Returns so the tooltip below is not shown over the claim panel.
				return ;
			}
		}
		// Reached when the player has already signed today or clicked a day other than the next
		// one.
		Tip_Need_Show_Des.text=_itemconfig.itemDes;
		Tip_Need_Show_Name.text=_itemconfig.itemName;
		Tip_Need_Show_Quality.spriteName=_itemconfig.itemQuality.ToString();
		Tip_Need_Show_Icon.spriteName=_itemconfig.itemIcon;
		Tip_Need_Show_Cost.text=_BaseData.BaseData.dict_SignConfig[int.Parse(_obj.name)].cost.ToString();
		Tip_Need_Show_Level.text="需要等级:"+_itemconfig.itemLv;
		if(_itemconfig.itemType.ToString().Substring(0,1)=="2")
		Tip_Need_Show_Type.SetActive(true);
		else
		Tip_Need_Show_Type.SetActive(false);
		// Owned count comes from allEquipID, with 0 when the item ID is absent.
		if(MainPlayer.mainPlayer.allEquipID.ContainsKey(_itemconfig.itemID))
		{
			Tip_Need_Show_Have_Count.text="(拥有"+MainPlayer.mainPlayer.allEquipID[_itemconfig.itemID]+"件）";
		}
		else
		{
			Tip_Need_Show_Have_Count.text="(拥有0件）";
		}
		Tip_Need_Show_WhatCount_toAdd.text="本月第"+_signConfig.mon_id+"次签到可领取此奖";
		SignItemGetPanel.SetActive(false);
		tip_Panel.SetActive(true);
	}
	private void Sign_Add_OK(GameObject _obj)
	{
		// The loading panel stays up until SignGetItemSucceed hides it.
		Globe.SetLoadingPanelAtive();
		Globe.gameCore.SendMessage("SignGetItemController");
	}
	/// <summary>
	/// Has no caller in this class; Unity's SendMessage can reach it by name. It redraws
	/// currentItemObj with todaySignInfo, both set by the last item click.
	/// </summary>
	void SignGetItemSucceed(){
		Globe.SetLoadingPanelInAtive();
		SignItemGetPanel.SetActive(false);
		While_Open_Need_Show_count.text = "本月已累计签到"+MainPlayer.mainPlayer.SignCount+"次";
		currentItemObj.GetComponent<InitSignItemView>().SignView(MainPlayer.mainPlayer.todaySignInfo);
		if(Globe.SignMagic!=null)
			Globe.SignMagic.SetActive(false);
	}	
	/// <summary>
	/// Declining the upgrade still leads on to the claim panel.
	/// </summary>
	private void Sign_Add_Ok_Panel_Close_Scend(GameObject _obj)
	{
		Sign_Add_Ok_Panel.SetActive(false);
		SignItemGetPanel.SetActive(true);
	}
	private void Sign_Can_Double()
	{
		
	}
	private void RulePanelOpen(GameObject _obj){
		if(!rule_Panel.activeSelf)
		{
		rule_Panel.SetActive(true);
		}
	}
	/// <summary>
	/// DontRequireReceiver keeps SendMessage from logging an error when no component handles the
	/// message.
	/// </summary>
	void OnDisable(){
		Globe.MainPanel.SendMessage("RightFunctionOpen",SendMessageOptions.DontRequireReceiver);
	}
}
