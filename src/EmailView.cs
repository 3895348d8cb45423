/*
 * Shows the player's mailbox: a list rebuilt from MainPlayer.mainPlayer.myAllEmail, a detail panel
 * for one mail, and one button that either claims or deletes it. Each list item is named with its
 * mail key, so click handlers can parse the name back to look the mail up. The opened key is kept
 * in MainPlayer.mainPlayer.currentoOperationEmailId, which EmailGetItemToBagSucceed later uses to
 * find and destroy the matching item after the claim message sent to Globe.gameCore is answered.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmailView : MonoBehaviour {

	/*
	 *
	 *	加载主界面的时候会打开本界面请求邮件数据，需要身上1封以上的未阅读邮件的时候会有闪烁的浮动图标
	 *	列表界面与1封邮件的界面正好相换，本界面只做数据显示，不代表任何操作点击逻辑
	 * 
	 */ 

	public GameObject instanceObj;					//生成邮件item用的实例化物件
	public Transform emailItemPanel;				//放置邮件item的父级容器
	public UIGrid grid;								//邮件列表宫格容器
	public GameObject OneEmailPanel;				//展示1封邮件的操作界面
	public List<GameObject> allEmailItem = new List<GameObject>();	//容纳已生成邮件列表item
	
	public UILabel emailName;						//邮件标题
	public UITextList emailContentTextList;			//邮件正文
	public GameObject attachmentLabel;				//附件文字
	public UISprite goldIcon;						//点卷图标
	public UISprite couponIcon;						//元宝图标
	public UILabel goldLabel;						//点卷数量
	public UILabel couponLabel;						//元宝数量
	public List<UISprite> itemQuality = new List<UISprite>();		//道具品质图标，3组
	public List<UISprite> itemIcon = new List<UISprite>();		//道具图片，3组
	public List<UILabel> itemCount = new List<UILabel>();			//道具数量，3组
	public List<GameObject> itemType = new List<GameObject>();		//道具类型，3组
	
	public UIButton getItemButton;					//领取附件按钮
	public UILabel noEmailLabel;					//没有邮件时显示的label
	
	//================================================================================================
	void Awake(){
		
		// Reparenting keeps the world pose, so the local position, scale and rotation are reset
		// afterwards to put the panel at the camera origin at unit size.
		this.gameObject.transform.parent = Globe.UICamera.transform;
		this.gameObject.transform.localPosition = Vector3.zero;
		this.gameObject.transform.localScale = new Vector3(1, 1, 1);
		this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
	}
	
	//================================================================================================
	void Start () {
		
		// One handler serves both claim and delete, because OpenOneEmail only changes the button's
		// label.
		UIEventListener.Get(getItemButton.gameObject).onClick += EmailGetItemToBag;
	}
	
	//================================================================================================
	//更新显示列表
	void InitEmailMain(){
		
		//删除之前所有实例化出来的物件
		foreach(GameObject ob in allEmailItem)
		{ Destroy(ob); }
		// Old items are destroyed and the list is cleared before rebuilding, so repeated calls
		// never leave duplicate rows.
		allEmailItem.Clear();
		
		//判断是否有邮件与是否显示"没有邮件"文字
		if(MainPlayer.mainPlayer.myAllEmail.Count == 0){
			noEmailLabel.gameObject.SetActive(true);
		}else{
			noEmailLabel.gameObject.SetActive(false);
		}
		
		//实例化并更新邮件列表
		foreach(KeyValuePair<int, _BaseData.EmailConf> _temp in MainPlayer.mainPlayer.myAllEmail)
		{
			GameObject _item = (GameObject)Instantiate(instanceObj);
			_item.transform.parent = emailItemPanel;
			// The mail key becomes the object name, which OpenOneEmail and
			// EmailGetItemToBagSucceed rely on to map an item back to its mail.
			_item.name = _temp.Key.ToString();
			_item.transform.localScale = new Vector3(1, 1, 1);
			_item.transform.localEulerAngles = new Vector3(0, 0, 0);
			_item.transform.localPosition = new Vector3(0, 0, 0);
			_item.GetComponent<InitEmailItemView>().InitEmailItem(_temp.Value.email_Name, _temp.Value.send_CharName, _temp.Value.send_Time);
			allEmailItem.Add(_item);
			
			UIEventListener.Get(_item).onClick += OpenOneEmail;
			// This only flags the grid to re-lay out its children on its next update, so all new
			// items are arranged together.
			grid.repositionNow = true;
		}
	}
	
	//================================================================================================
	//打开一封邮件的详情界面
	void OpenOneEmail(GameObject sender){
		
		// The id is stored on the shared player object so the claim path and the success callback
		// know which mail is open.
		MainPlayer.mainPlayer.currentoOperationEmailId = int.Parse(sender.name);
		//判断是领取还是删除的按钮文字
		if(MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].gold_Count == 0 
			&& MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].coupon_Count == 0 
			&& MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].email_Item.Count == 0){
			getItemButton.transform.Find("Label").GetComponent<UILabel>().text = "删 除";
		}else{
			getItemButton.transform.Find("Label").GetComponent<UILabel>().text = "领 取";
		}
		//显示金钱数字
		if(MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].gold_Count == 0){
			goldLabel.text = "- -";
		}else{
			goldLabel.text = MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].gold_Count.ToString();
		}
		if(MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].coupon_Count == 0){
			couponLabel.text = "- -";
		}else{
			couponLabel.text = MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].coupon_Count.ToString();
		}
		//显示邮件标题
		emailName.text = MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].email_Name;
		//显示邮件正文
		emailContentTextList.Clear();
		emailContentTextList.Add(MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].email_Content + "\n                                         发件人 :" + MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].send_CharName );
		//初始化道具
		for(int i = 0; i < itemQuality.Count; i++)
		{ itemQuality[i].gameObject.SetActive(false); }
		// All slots are hidden first, then one is shown per attachment in dictionary order; for
		// example, two items leave the third slot hidden.
		int _k = 0;
		foreach(KeyValuePair<int,int> _temp in MainPlayer.mainPlayer.myAllEmail[int.Parse(sender.name)].email_Item)
		{
			itemQuality[_k].gameObject.SetActive(true);
			itemQuality[_k].spriteName = _BaseData.BaseData.dict_ItemData[_temp.Key].itemQuality.ToString();
			itemIcon[_k].spriteName = _BaseData.BaseData.dict_ItemData[_temp.Key].itemIcon.ToString();
			// A count of 1 shows no number, while a count of 5 shows "5".
			if(_temp.Value == 1){
				itemCount[_k].text = string.Empty;
			}else{
				itemCount[_k].text = _temp.Value.ToString();
			}
			// The type marker shows when the item type's decimal text starts with 2, so a type of
			// 21 shows it and 11 hides it.
			if(_BaseData.BaseData.dict_ItemData[_temp.Key].itemType.ToString().Substring(0, 1) == "2")
			{	itemType[_k].SetActive(true);	}
			else
			{	itemType[_k].SetActive(false);	}
			_k ++;
		}
		
		//打开详情界面
		OneEmailPanel.SetActive(true);
	}
	
	//================================================================================================
	//领取邮件附件
	void EmailGetItemToBag(GameObject sender){
		
		// The loading panel stays up until EmailGetItemToBagSucceed hides it.
		Globe.LoadingPanel.SetActive(true);
		Globe.gameCore.SendMessage("EmailGetItemToBagController");
	}
	
	//================================================================================================
	void EmailGetItemToBagSucceed(){
		
		Globe.LoadingPanel.SetActive(false);
		//移除掉之前生成的邮件item
		for(int i = 0; i < allEmailItem.Count; i ++)
		{
			// The name set in InitEmailMain is compared with the id stored by OpenOneEmail.
			if(allEmailItem[i].name == MainPlayer.mainPlayer.currentoOperationEmailId.ToString())
			{
				Destroy(allEmailItem[i]);
				allEmailItem.RemoveAt(i);
				grid.repositionNow = true;
			}
		}
		//判断是否有邮件与是否显示"没有邮件"文字
		if(MainPlayer.mainPlayer.myAllEmail.Count == 0){
			noEmailLabel.gameObject.SetActive(true);
		}else{
			noEmailLabel.gameObject.SetActive(false);
		}
		
		OneEmailPanel.SetActive(false);
	}
	
	//================================================================================================
	void OnDisable(){
		
		// DontRequireReceiver keeps the message from raising an error when the main panel has no
		// matching method.
		Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
	}
}
