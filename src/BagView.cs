/*
 * Runs the inventory ("bag") screen. It lists owned items as clickable cells in four grids: every
 * item in one grid, plus one grid each for the category given by the first digit of the item's
 * type. It also drives a detail panel and the sale, use and horn sub-panels. All state is shared
 * through MainPlayer.mainPlayer: ItemSelectClick sets currentSelectItemId, and every later handler
 * reads it, so a cell must be clicked before the sale or use handlers run. Sale and use requests
 * go to Globe.gameCore by method name through SendMessage. The private, parameterless *Succeed
 * methods and BagItemChange then refresh the cells and panels to match allEquipID, which maps item
 * ID to owned count.
 */
using System;
using System.Collections.Generic;
public class BagView : UnityEngine.MonoBehaviour {
	
	//道具预设物体
	public UnityEngine.GameObject        itemInstance;
	
	//全部道具显示的容器
	public System.Collections.Generic.Dictionary<System.Int32,UnityEngine.GameObject>  allItemDict=new System.Collections.Generic.Dictionary<System.Int32, UnityEngine.GameObject>();
	
	//装备显示的容器
	public System.Collections.Generic.Dictionary<System.Int32,UnityEngine.GameObject>  equipItemDict=new System.Collections.Generic.Dictionary<System.Int32, UnityEngine.GameObject>();
	
	//材料显示的容器
	public System.Collections.Generic.Dictionary<System.Int32,UnityEngine.GameObject>  stoneItemDict=new System.Collections.Generic.Dictionary<System.Int32, UnityEngine.GameObject>();
	
	//使用品显示的容器
	public System.Collections.Generic.Dictionary<System.Int32,UnityEngine.GameObject>  useItemDict=new System.Collections.Generic.Dictionary<System.Int32, UnityEngine.GameObject>();
	
	/// <summary>
	/// Detail panel filled by ItemSelectClick. It is hidden when the bag closes, when this
	/// component is disabled, and when a sale or use leaves none of the selected item.
	/// </summary>
	public UnityEngine.GameObject       leftPanel;
	
	//全部道具
	public UnityEngine.Transform        content1;
	
	//装备类
	public UnityEngine.Transform        content2;
	
	//材料类
	public UnityEngine.Transform        content3;
	
	//使用品
	public UnityEngine.Transform        content4;
	
	/// <summary>
	/// Grid holding the sale and use buttons. ItemSelectClick flags it to reposition each time it
	/// shows or hides the use button, so the buttons are laid out again.
	/// </summary>
	public UIGrid                       buttonPanelGrid;
	
    /// <summary>
    /// Wired in Start to CloseBagView.
    /// </summary>
    public UIButton                     returnButton;
	
	/// <summary>
	/// Opens the sale panel through SaleButtonClick. ItemSelectClick enables it only when the
	/// item's ietmSale field equals 1.
	/// </summary>
	public UIButton                     saleButton;
	
	/// <summary>
	/// ItemSelectClick shows this only for items whose type, written as a string, starts with "31".
	/// </summary>
	public UIButton                     useButton;
	
	/// <summary>
	/// ItemSelectClick shows and hides this together with the sale button's enabled state.
	/// </summary>
	public UnityEngine.GameObject       salePriceObj;
	
	//左边面版上的装备名字
	public UILabel                      leftEquipName;
	
	//左边面板上的道具数量
	public UILabel                      leftEquipCount;
	
	//左边面板上的道具价格
	public UILabel                      leftEquipPrice;
	
	//左边面板上的道具图标
	public UISprite                     leftEquipIcon;
	
	//左边面板上的道具品质
	public UISprite                     leftEquipQuality;
	
	//左边面板上的道具类型标识
	public UISprite                     leftTypeSprite;
	
	//左边面板上的道具描述
	public UILabel                      leftDesLabel;
	
	/// <summary>
	/// Sale dialog opened by SaleButtonClick. SaleItemSucceed closes it after a sale, and OnDisable
	/// closes it when the bag is hidden.
	/// </summary>
	public UnityEngine.GameObject       salePanel;
	
	//出售面板的名字
	public UILabel                      salePanelItemNameLabel;
	
	//出售面板拥有的数量
	public UILabel                      salePanelHaveCountLabel;
	
	//出售面板减少
	public UIButton                     salePanelReduceButton;
	
	//出售面板添加
	public UIButton                     salePanelAddButton;
	
	//出售面板全部
	public UIButton                     salePanelMaxButton;
	
	//出售面板出售按钮
	public UIButton                     salePanelSaleButton;
	
	//出售面板中出售的物品
	public InitEquipItemView            salePanelItem;
	
	//出售面板中的单价
	public UILabel                      salePanelOnePriceLabel;
	
	//出售面板中的总价
	public UILabel                      salePanelAllPriceLabel;
	
	//出售面板中的出售数量
	public UILabel                      salePanelSaleCountLabel;
	
	//出售面板中的滚条
	public UISlider                     countSlider;
	
	//当前需要出售物品的物品数据
	private _BaseData.ItemDataConfig    itemData;

	/// <summary>
	/// Use dialog opened by UseButtonClick or GetPetDataSucceed. For type 3103 items it also shows
	/// a pet list, whose container is the parent of petCardObj.
	/// </summary>
	public UnityEngine.GameObject       usePanel;
	
	//使用面板名字
	public UILabel                      usePanelItemNameLabel;
	
	//使用面板中拥有的数量
	public UILabel                      usePanelHaveCountLabel;
	
	//使用面板,减少
	public UIButton                     usePanelReduceButton;
	
	//使用面板,添加
	public UIButton                     usePanelAddButton;
	
	/// <summary>
	/// Wired in Start to UsePanelUseButtonClick, which sends the use request for the current
	/// itemUseCount.
	/// </summary>
	public UIButton                     usePaneluseButton;
	
	//使用面板中使用的物品
	public InitEquipItemView            usePanelItem;
	
	//使用面板中的使用数量
	public UILabel                      usePaneluseCountLabel;
	
	//使用面板中的宠物卡
	public InitPetCardView              usePanelPetCardView;
	
	//使用面板中的所有宠物
	public UnityEngine.Transform        usePanelAllPet;
	
	//宠物卡
	public UnityEngine.GameObject       petCardObj;

	//使用面板中的使用物品制定描述
	public UILabel                      usePanelDescribeLabel;

	//使用面板关闭按钮
	public UIButton                     usePanelCloseButton;

	//使用面板中的滚动
	public UISlider useCountSlider;

	//宠物字典
	private System.Collections.Generic.Dictionary<System.Int32, InitPetItemView> usePanelObjDict = new System.Collections.Generic.Dictionary<System.Int32, InitPetItemView>();

	//喇叭面板
	public UnityEngine.GameObject hornPanel;

	//喇叭面板问题标签
	public UILabel hornPaneltextFieldLabel;

	//喇叭面板输入框
	public UIInput hornPaneltextFieldInput;

	//喇叭面板确认按钮
	public UIButton hornPanelConfromButton;

	//喇叭面板取消按钮
	public UIButton hornPanelCancelButton;

	//喇叭面板关闭按钮
	public UIButton hornPanelCloseButton;

	// Use this for initialization
	private void Awake () {
		// Reparents the view under the UI camera and resets its local transform. This places it at
		// the camera's origin with unit scale and no rotation, whatever transform the prefab
		// carried.
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = UnityEngine.Vector3.zero;
		gameObject.transform.localScale = new UnityEngine.Vector3(1,1,1);
		gameObject.transform.localEulerAngles = new UnityEngine.Vector3(0,0,0);
	}
	
	private void Start () {
		// NGUI UIEventListener.Get returns the listener on the button object, adding one if
		// needed. Handlers are appended with +=, so this wiring must run only once per instance,
		// which Start guarantees.
		UIEventListener.Get(this.hornPanelConfromButton.gameObject).onClick += this.HornPanelConformButtonClick;
		
		UIEventListener.Get(this.hornPanelCancelButton.gameObject).onClick += this.HornPanelCancelButtonClick;
		
		// The horn panel's close button shares the cancel handler, so closing also clears the
		// typed text.
		UIEventListener.Get(this.hornPanelCloseButton.gameObject).onClick += this.HornPanelCancelButtonClick;
		
		//背包页面关闭按钮事件
		UIEventListener.Get(this.returnButton.gameObject).onClick += this.CloseBagView;
		
		//使用面板，关闭按钮事件
		UIEventListener.Get(this.usePanelCloseButton.gameObject).onClick += this.CloseUsePanel;
		
		//出售物品,确认按钮的事件
		UIEventListener.Get(this.saleButton.gameObject).onClick += this.SaleButtonClick;
		
		//使用物品按钮的事件
		UIEventListener.Get(this.useButton.gameObject).onClick+=this.UseButtonClick;
		
		//出售面板减少出售数量
		UIEventListener.Get(this.salePanelReduceButton.gameObject).onClick+=this.SalePanelReductButtonClick;
		
		//出售面板增加出售数量
		UIEventListener.Get(this.salePanelAddButton.gameObject).onClick+=this.SalePanelAddButtonClick;
		
		//使用面板减少使用数量
		UIEventListener.Get(this.usePanelReduceButton.gameObject).onClick+=this.UsePanelReductButtonClick;
		
		//使用面板增加使用数量
		UIEventListener.Get(this.usePanelAddButton.gameObject).onClick+=this.UsePanelAddButtonClick;
		
		//出售面板出售全部
		UIEventListener.Get(this.salePanelMaxButton.gameObject).onClick+=this.SalePanelMaxButtonClick;
		
		//出售面板的出售按钮
		UIEventListener.Get(this.salePanelSaleButton.gameObject).onClick+=this.SalePanelSaleButtonClick;
		
		//使用面板的使用按钮
		UIEventListener.Get(this.usePaneluseButton.gameObject).onClick+=this.UsePanelUseButtonClick;
		
		// Hides the global loading panel once the bag's handlers are in place.
		Globe.LoadingPanel.SetActive(false);
	}
	
	//喇叭面板确认按钮
	public void HornPanelConformButtonClick(UnityEngine.GameObject obj)
	{
		// Shows the loading overlay before the request. The matching success callbacks in this
		// class hide it again with SetLoadingPanelInAtive.
		Globe.SetLoadingPanelAtive();
		
		//拼接文本格式
		MainPlayer.mainPlayer.hornContext = this.hornPaneltextFieldInput.value == string.Empty ? string.Empty : "[74ecdd][喇叭 " + MainPlayer.mainPlayer.charName + "] [-]" + this.hornPaneltextFieldInput.value;
		
		// The message text is already stored in hornContext before this call. An empty input
		// stores an empty string; any other input is prefixed with NGUI color markup and the
		// player's charName. SendMessage passes no argument.
		Globe.gameCore.SendMessage("HornUseContrller");
	}
	
	//喇叭面板取消按钮
	public void HornPanelCancelButtonClick(UnityEngine.GameObject obj)
	{
		//将输入框信息置空
		this.hornPaneltextFieldInput.value = string.Empty;
		
		// Hides the horn panel without sending anything; hornContext keeps whatever it held.
		this.hornPanel.SetActive(false);
	}
	
	//使用面板，使用按钮事件
	private void UsePanelUseButtonClick(UnityEngine.GameObject go)
	{
		// The overlay stays visible until a callback such as BagItemUseSucceed clears it.
		Globe.SetLoadingPanelAtive();
		// No argument is passed. The state this view prepares on MainPlayer.mainPlayer
		// (currentSelectItemId, itemUseCount and, for pet items, itemUsePetId) is what is set up
		// before the call.
		Globe.gameCore.SendMessage("BagItemUseController");
	}
	
	//物品使用成功
	private void BagItemUseSucceed()
	{
		// Has no caller in this class; being private and parameterless, it can be reached by name
		// through Unity's SendMessage. It reads allEquipID as already updated, so the owned counts
		// it shows are the counts after use.
		Globe.SetLoadingPanelInAtive();
		
		//关闭喇叭面板
		if(MainPlayer.mainPlayer.currentSelectItemId==237001)
		{
			// The horn panel is closed only when the selected item's ID equals the constant
			// 237001.
			this.hornPanel.SetActive(false);	
		}
		
		//左边显示信息处理
		if(MainPlayer.mainPlayer.allEquipID.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
		{
			//重置出售数量
			MainPlayer.mainPlayer.itemUseCount = 1;
			// The item is still owned, so the use count goes back to 1 with the slider at its left
			// end. The slider value 0 maps back to a count of 1 in OnUseSliderChange.
			this.useCountSlider.value = 0;
			this.leftEquipCount.text="[fbff96]拥有数量：[-][5cff46] "+MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId].ToString()+" [-][fbff96]件[-]";
			this.usePanelHaveCountLabel.text = "[fbff96]拥有数量：[-][5cff46] "+MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]+"[-][fbff96]件[-]";
	
			//如果是宠物卡非完整包，需要更新对应宠物卡的名字和等级
			if(_BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId].itemType==3103)
			{
				// For type 3103 the chosen pet's data is re-read from allPetCard. Its list cell
				// and card view are rebuilt, and the cell is renamed with the same formula as at
				// creation, so the name follows the new level. The pet's ID must already be a key
				// of usePanelObjDict.
				_BaseData.PetCard card = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.itemUsePetId];
				this.usePanelObjDict[card.id].gameObject.name = (100-card.levle).ToString()+card.id.ToString();
				this.usePanelObjDict[card.id].InitPetItem(card.id,card.name,card.petIcon,card.quality,card.grade,true,false,card.levle,card.exp);
				this.usePanelPetCardView.InitPetCard(card.name,card.quality,card.property,card.petModel,card.grade,card.levle);
			}
		} 
		else 
		{
			// The last unit was used up, so the use panel and the detail panel are closed.
			this.usePanel.SetActive(false);
			this.leftPanel.SetActive(false);
		}
	}

	//关闭使用面板
	private void CloseUsePanel(UnityEngine.GameObject go)
	{
		this.usePanel.SetActive(false);
	}

	//使用面板，增加使用数量
	private void UsePanelAddButtonClick(UnityEngine.GameObject go)
	{
		//数量小于物品数量
		if(MainPlayer.mainPlayer.itemUseCount < MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId])
		{
			//处理使用数量数据增加
			MainPlayer.mainPlayer.itemUseCount++;
			
			// The slider shows count divided by owned count. For example, with 4 owned and a count
			// of 3 the value is 0.75. The guard above stops the count at the owned total, so the
			// value never exceeds 1.
			this.useCountSlider.value = (float)MainPlayer.mainPlayer.itemUseCount/(float)MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId];
			
			this.usePaneluseCountLabel.text = MainPlayer.mainPlayer.itemUseCount.ToString();
		}
	}
	
	//使用面板，减少使用数量 按钮事件
	private void UsePanelReductButtonClick(UnityEngine.GameObject go)
	{
		//数量大于1
		if(MainPlayer.mainPlayer.itemUseCount > 1)
		{
			//处理使用数量数据
			MainPlayer.mainPlayer.itemUseCount--;
			
			//处理使用数量显示
			this.useCountSlider.value = (float)MainPlayer.mainPlayer.itemUseCount/(float)MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId];
			
			//显示使用数量
			this.usePaneluseCountLabel.text = MainPlayer.mainPlayer.itemUseCount.ToString();
		}
	}
	
	//使用物品按钮
	private void UseButtonClick(UnityEngine.GameObject go)
	{
		//当前物品的数据临时变量
		_BaseData.ItemDataConfig allInfo = _BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId];
		
		//宠物卡,完整包
		if(allInfo.itemType==3103)
		{
			// Shows the pet list container and moves the close button's parent to x 272. The else
			// branch below hides the list and puts the button back at x 0.
			this.petCardObj.transform.parent.gameObject.SetActive(true);
			this.usePanelCloseButton.transform.parent.localPosition = new UnityEngine.Vector3(272,-15,0);
			
			// With no pet cards loaded yet, pet data is requested first. GetPetDataSucceed then
			// builds the list and opens the use panel, so nothing is opened here.
			if(MainPlayer.mainPlayer.allPetCard.Count==0)
			{
				Globe.SetLoadingPanelInAtive();
				Globe.gameCore.SendMessage("GetPetDataController");
			}
			else
			{
				// Pets that already have a list cell are refreshed in place. Any other pet gets a
				// new cell from the petCardObj prefab, registered in usePanelObjDict under its ID
				// and wired to SelectPet. Repeated opens therefore reuse cells instead of
				// duplicating them.
				foreach(System.Collections.Generic.KeyValuePair<System.Int32,_BaseData.PetCard> info in MainPlayer.mainPlayer.allPetCard)
				{
					if(this.usePanelObjDict.ContainsKey(info.Key))
					{
						this.usePanelObjDict[info.Key].InitPetItem(info.Key,info.Value.name,info.Value.petIcon,info.Value.quality,info.Value.grade,true,false,info.Value.levle,info.Value.exp);
					    this.usePanelObjDict[info.Key].gameObject.name = (100-info.Value.levle).ToString()+info.Key.ToString();
					}
					else
					{
						UnityEngine.GameObject petItemObj= (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.petCardObj);
						petItemObj.transform.parent = this.usePanelAllPet;
						petItemObj.transform.localPosition = new UnityEngine.Vector3(0,0,0);
						petItemObj.transform.localScale = new UnityEngine.Vector3(1,1,1);
						petItemObj.transform.localEulerAngles = new UnityEngine.Vector3(0,0,0);
						// The cell name is (100 - level) followed by the pet ID as text. For
						// example, level 30 and ID 5 give "70" + "5" = "705". SelectPet matches
						// cells by object, not by this name.
						petItemObj.name = (100-info.Value.levle).ToString()+info.Key.ToString();
						
						//初始化卡的数据
						petItemObj.GetComponent<InitPetItemView>().InitPetItem(info.Key,info.Value.name,info.Value.petIcon,info.Value.quality,info.Value.grade,true,false,info.Value.levle,info.Value.exp);
						this.usePanelObjDict.Add(info.Key,petItemObj.GetComponent<InitPetItemView>());
						UIEventListener.Get(petItemObj).onClick+=this.SelectPet;
						this.usePanelAllPet.GetComponent<UIGrid>().repositionNow = true;                              
					}
				}
				// Preselects the first key in allPetCard's enumeration order. This sets
				// itemUsePetId, the pet the use request targets, and shows that pet's card.
				_BaseData.PetCard tempData1 = MainPlayer.mainPlayer.allPetCard[new System.Collections.Generic.List<System.Int32>(MainPlayer.mainPlayer.allPetCard.Keys)[0]];
			    MainPlayer.mainPlayer.itemUsePetId = tempData1.id;
				this.usePanelPetCardView.InitPetCard(tempData1.name,tempData1.quality,tempData1.property,tempData1.petModel,tempData1.grade,tempData1.levle);
							
				this.usePanelItem.InitItem(allInfo.itemID,1);
				this.usePanelItemNameLabel.text = PublicStaticFunction.GetQualityColor(allInfo.itemName,allInfo.itemQuality);
				this.usePanelHaveCountLabel.text="[fbff96]拥有数量：[-][5cff46] "+MainPlayer.mainPlayer.allEquipID[allInfo.itemID]+"[-][fbff96]件[-]";
				this.usePanelDescribeLabel.text = allInfo.itemDes;
				// Every opening starts at a count of 1 with the slider at 0.
				MainPlayer.mainPlayer.itemUseCount = 1;
				this.usePaneluseCountLabel.text = MainPlayer.mainPlayer.itemUseCount.ToString();
				this.useCountSlider.value = 0;
				this.usePanel.SetActive(true);
			}
		}
		else if(allInfo.itemType==3104)
		{
			// Horn items open the horn panel instead of the use panel. The input and hornContext
			// are cleared so an earlier message is not resent.
			this.hornPanel.SetActive(true);
			
			//将输入框信息置空
			this.hornPaneltextFieldInput.value = string.Empty;
			
			MainPlayer.mainPlayer.hornContext = string.Empty;
		}
		else if(allInfo.itemType==3105)
		{
			Globe.SetLoadingPanelAtive();
			
			// Items of type 3105 skip the panel entirely and are used one at a time;
			// BagItemUseSucceed finishes the flow.
			MainPlayer.mainPlayer.itemUseCount = 1;//使用礼包之前赋值数量为1
			
			Globe.gameCore.SendMessage("BagItemUseController");
		}
		else
		{
			// Plain usable items: the pet list is hidden, the close button's parent returns to x
			// 0, and the use panel opens with a count of 1.
			this.petCardObj.transform.parent.gameObject.SetActive(false);
			this.usePanelCloseButton.transform.parent.localPosition = new UnityEngine.Vector3(0,-15,0);
			
			this.usePanelItem.InitItem(allInfo.itemID,1);
			this.usePanelItemNameLabel.text = PublicStaticFunction.GetQualityColor(allInfo.itemName,allInfo.itemQuality);
			this.usePanelHaveCountLabel.text="[fbff96]拥有数量：[-][5cff46] "+MainPlayer.mainPlayer.allEquipID[allInfo.itemID]+"[-][fbff96]件[-]";
			this.usePanelDescribeLabel.text = allInfo.itemDes;
			MainPlayer.mainPlayer.itemUseCount = 1;
			this.useCountSlider.value = 0;
			this.usePaneluseCountLabel.text = MainPlayer.mainPlayer.itemUseCount.ToString();
			this.usePanel.SetActive(true);
		} 
}
	
	//获取宠物数据成功
	private void GetPetDataSucceed()
	{
		// Has no caller in this class and can be reached by name through SendMessage; it continues
		// the 3103 branch of UseButtonClick that fetched pet data. A cell is created and added to
		// usePanelObjDict for each pet card. Dictionary.Add throws if an ID is already a key, so
		// this expects the pet list to be empty beforehand.
		foreach(System.Collections.Generic.KeyValuePair<System.Int32,_BaseData.PetCard> info in MainPlayer.mainPlayer.allPetCard)
		{
			UnityEngine.GameObject obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.petCardObj);
			obj.transform.parent = this.usePanelAllPet;
			obj.transform.localPosition = new UnityEngine.Vector3(0,0,0);
			obj.transform.localScale = new UnityEngine.Vector3(1,1,1);
			obj.transform.localEulerAngles = new UnityEngine.Vector3(0,0,0);
			obj.name = (100-info.Value.levle).ToString()+info.Key.ToString();
			
			//初始化卡的数据
			obj.GetComponent<InitPetItemView>().InitPetItem(info.Key,info.Value.name,info.Value.petIcon,info.Value.quality,info.Value.grade,true,false,info.Value.levle,info.Value.exp);
			this.usePanelObjDict.Add(info.Key,obj.GetComponent<InitPetItemView>());
			UIEventListener.Get(obj).onClick+=this.SelectPet;
			this.usePanelAllPet.GetComponent<UIGrid>().repositionNow = true;                              
		}
		// As in UseButtonClick, the first key in allPetCard's enumeration order becomes the
		// preselected pet.
		_BaseData.PetCard tempData = MainPlayer.mainPlayer.allPetCard[new System.Collections.Generic.List<System.Int32>(MainPlayer.mainPlayer.allPetCard.Keys)[0]];
		MainPlayer.mainPlayer.itemUsePetId = tempData.id;
		this.usePanelPetCardView.InitPetCard(tempData.name,tempData.quality,tempData.property,tempData.petModel,tempData.grade,tempData.levle);
						
	    // The item is looked up again through currentSelectItemId, which must still hold the item
	    // clicked before the pet data was fetched.
	    _BaseData.ItemDataConfig allInfo = _BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId];
		this.usePanelItem.InitItem(allInfo.itemID,1);
		this.usePanelItemNameLabel.text = PublicStaticFunction.GetQualityColor(allInfo.itemName,allInfo.itemQuality);
		this.usePanelHaveCountLabel.text="[fbff96]拥有数量：[-][5cff46] "+MainPlayer.mainPlayer.allEquipID[allInfo.itemID]+"[-][fbff96]件[-]";
		this.usePanelDescribeLabel.text = allInfo.itemDes;
		MainPlayer.mainPlayer.itemUseCount = 1;
		this.useCountSlider.value = 0;
		this.usePaneluseCountLabel.text = MainPlayer.mainPlayer.itemUseCount.ToString();
		this.usePanel.SetActive(true);
	}
	
	//使用面板，宠物选中事件
	private void SelectPet(UnityEngine.GameObject go)
	{
		//根据选中的物体找到对应id的宠物
		foreach(System.Collections.Generic.KeyValuePair<System.Int32,InitPetItemView> pair in this.usePanelObjDict)
		{
			// Finds the clicked cell by object reference. If no cell matches, itemUsePetId keeps
			// its previous value and that pet's card is shown again.
			if(pair.Value.gameObject==go)
			{
				MainPlayer.mainPlayer.itemUsePetId = pair.Key;
			}
		}
		// Requires itemUsePetId to be a key of allPetCard.
		_BaseData.PetCard card = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.itemUsePetId];
		
		//初始化选中的宠物的数据
		this.usePanelPetCardView.InitPetCard(card.name,card.quality,card.property,card.petModel,card.grade,card.levle);
	}
	
	//使用面板中使用Slider滑动件听事件
	public void OnUseSliderChange()
	{
		// Public with no caller in this class. A value of 0 is treated as a count of 1, so the
		// count never drops to zero.
		if(this.useCountSlider.value==0)
		{
			MainPlayer.mainPlayer.itemUseCount = 1;
			
			this.usePaneluseCountLabel.text=  MainPlayer.mainPlayer.itemUseCount.ToString();
		}
		else
		{
			// Converts the slider position back to a count, rounding up. For example, with 5 owned
			// a value of 0.5 gives 2.5, which rounds up to 3, and any value above 0 gives at least
			// 1.
			MainPlayer.mainPlayer.itemUseCount = UnityEngine.Mathf.CeilToInt(this.useCountSlider.value*MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]);
			this.usePaneluseCountLabel.text=  MainPlayer.mainPlayer.itemUseCount.ToString();
		}
	}
	
	//关闭背包
	private void CloseBagView(UnityEngine.GameObject sender)
	{
		Globe.BagPanel.SetActive(false);
	    this.leftPanel.SetActive(false);
		// DontRequireReceiver keeps SendMessage from logging an error when no component on the
		// main panel has RightFunctionOpen.
		Globe.MainPanel.SendMessage("RightFunctionOpen",UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	
	//道具改变的监听事件
	private void BagItemChange()
	{
		// Makes the four grids match allEquipID. First, for each owned item it updates the cell's
		// count or creates the cell. Then it destroys cells whose IDs are no longer owned.
		// OnEnable calls it every time the bag is shown.
		foreach(System.Collections.Generic.KeyValuePair<System.Int32,System.Int32> info in MainPlayer.mainPlayer.allEquipID)
		{
			//如果存在，只更新数量
			if(this.allItemDict.ContainsKey(info.Key))
			{
				// A count of exactly 1 shows no number on the cell; any other count is shown
				// as-is.
				if(info.Value==1)
				{
					this.allItemDict[info.Key].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
				}
				else
				{
					this.allItemDict[info.Key].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = info.Value.ToString();
				}
			}
			else   //否则就实例化并初始化数据
			{
				// New cells come from the itemInstance prefab. Each is registered by item ID and
				// named with that ID, which is how ItemSelectClick recovers the ID with int.Parse.
				UnityEngine.GameObject obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.itemInstance);
		        this.allItemDict.Add(info.Key,obj);
				obj.transform.parent = this.content1;
				obj.transform.localScale = new UnityEngine.Vector3(1,1,1);
				obj.transform.localPosition= new UnityEngine.Vector3(0,0,0);
				obj.transform.localEulerAngles = new UnityEngine.Vector3(0,0,0);
				obj.name = info.Key.ToString();
				obj.transform.Find("IconSprite").GetComponent<UISprite>().spriteName = _BaseData.BaseData.dict_ItemData[info.Key].itemIcon;
				obj.transform.Find("QualitySprite").GetComponent<UISprite>().spriteName = _BaseData.BaseData.dict_ItemData[info.Key].itemQuality.ToString();
				if(info.Value==1)
				{
					obj.transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
				}
				else
				{
					obj.transform.Find("ItemCountLabel").GetComponent<UILabel>().text = info.Value.ToString();
				}
				
				// typeSprite is shown only when the type's string form starts with "2", the same
				// test used for the material grid.
				if(_BaseData.BaseData.dict_ItemData[info.Key].itemType.ToString().Substring(0,1)=="2")
				{
					obj.transform.Find("typeSprite").gameObject.SetActive(true);
				}
				else
				{
					obj.transform.Find("typeSprite").gameObject.SetActive(false);
				}
				// Each new cell gets the handler once, at creation. Later passes only update the
				// count label, so clicks are never wired twice.
				UIEventListener.Get(obj).onClick += this.ItemSelectClick;
			}
			//装备类
			if(_BaseData.BaseData.dict_ItemData[info.Key].itemType.ToString().Substring(0,1)=="1")
			{
				//如果存在，只更新数量
				if(this.equipItemDict.ContainsKey(info.Key))
				{
					if(info.Value==1)
					{
						this.equipItemDict[info.Key].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
					}
					else
					{
						this.equipItemDict[info.Key].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = info.Value.ToString();
					}
				}
				else   //否则就实例化并初始化数据
				{
					UnityEngine.GameObject obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.itemInstance);
			        this.equipItemDict.Add(info.Key,obj);
					obj.transform.parent = this.content2;
					obj.transform.localPosition= new UnityEngine.Vector3(0,0,0);
					obj.transform.localScale = new UnityEngine.Vector3(1,1,1);
					obj.transform.localEulerAngles = new UnityEngine.Vector3(0,0,0);
					obj.name = info.Key.ToString();
					obj.transform.Find("IconSprite").GetComponent<UISprite>().spriteName = _BaseData.BaseData.dict_ItemData[info.Key].itemIcon;
					obj.transform.Find("QualitySprite").GetComponent<UISprite>().spriteName = _BaseData.BaseData.dict_ItemData[info.Key].itemQuality.ToString();
					if(info.Value==1)
					{
						obj.transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
					}
					else
					{
						obj.transform.Find("ItemCountLabel").GetComponent<UILabel>().text = info.Value.ToString();
					}
					
					if(_BaseData.BaseData.dict_ItemData[info.Key].itemType.ToString().Substring(0,1)=="2")
					{
						obj.transform.Find("typeSprite").gameObject.SetActive(true);
					}
					else
					{
						obj.transform.Find("typeSprite").gameObject.SetActive(false);
					}
					UIEventListener.Get(obj).onClick += this.ItemSelectClick;
				}
			}
			//材料类
			if(_BaseData.BaseData.dict_ItemData[info.Key].itemType.ToString().Substring(0,1)=="2")
			{
				//如果存在，只更新数量
				if(this.stoneItemDict.ContainsKey(info.Key))
				{
					if(info.Value==1)
					{
						this.stoneItemDict[info.Key].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
					}
					else
					{
						this.stoneItemDict[info.Key].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = info.Value.ToString();
					}
				}
				else   //否则就实例化并初始化数据
				{
					UnityEngine.GameObject obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.itemInstance);
			        this.stoneItemDict.Add(info.Key,obj);
					obj.transform.parent = this.content3;
					obj.transform.localPosition= new UnityEngine.Vector3(0,0,0);
					obj.transform.localScale = new UnityEngine.Vector3(1,1,1);
					obj.transform.localEulerAngles = new UnityEngine.Vector3(0,0,0);
					obj.name = info.Key.ToString();
					obj.transform.Find("IconSprite").GetComponent<UISprite>().spriteName = _BaseData.BaseData.dict_ItemData[info.Key].itemIcon;
					obj.transform.Find("QualitySprite").GetComponent<UISprite>().spriteName = _BaseData.BaseData.dict_ItemData[info.Key].itemQuality.ToString();
					if(info.Value==1)
					{
						obj.transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
					}
					else
					{
						obj.transform.Find("ItemCountLabel").GetComponent<UILabel>().text = info.Value.ToString();
					}
					if(_BaseData.BaseData.dict_ItemData[info.Key].itemType.ToString().Substring(0,1)=="2")
					{
						obj.transform.Find("typeSprite").gameObject.SetActive(true);
					}
					else
					{
						obj.transform.Find("typeSprite").gameObject.SetActive(false);
					}
					UIEventListener.Get(obj).onClick += this.ItemSelectClick;
				}
			}
			//使用品类
			if(_BaseData.BaseData.dict_ItemData[info.Key].itemType.ToString().Substring(0,1)=="3")
			{
				//如果存在，只更新数量
				if(this.useItemDict.ContainsKey(info.Key))
				{
					if(info.Value==1)
					{
						this.useItemDict[info.Key].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
					}
					else
					{
						this.useItemDict[info.Key].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = info.Value.ToString();
					}
				}
				else   //否则就实例化并初始化数据
				{
					UnityEngine.GameObject obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.itemInstance);
			        this.useItemDict.Add(info.Key,obj);
					obj.transform.parent = this.content4;
					obj.transform.localPosition= new UnityEngine.Vector3(0,0,0);
					obj.transform.localScale = new UnityEngine.Vector3(1,1,1);
					obj.transform.localEulerAngles = new UnityEngine.Vector3(0,0,0);
					obj.name = info.Key.ToString();
					obj.transform.Find("IconSprite").GetComponent<UISprite>().spriteName = _BaseData.BaseData.dict_ItemData[info.Key].itemIcon;
					obj.transform.Find("QualitySprite").GetComponent<UISprite>().spriteName = _BaseData.BaseData.dict_ItemData[info.Key].itemQuality.ToString();
					if(info.Value==1)
					{
						obj.transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
					}
					else
					{
						obj.transform.Find("ItemCountLabel").GetComponent<UILabel>().text = info.Value.ToString();
					}
					if(_BaseData.BaseData.dict_ItemData[info.Key].itemType.ToString().Substring(0,1)=="2")
					{
						obj.transform.Find("typeSprite").gameObject.SetActive(true);
					}
					else
					{
						obj.transform.Find("typeSprite").gameObject.SetActive(false);
					}
					UIEventListener.Get(obj).onClick += this.ItemSelectClick;
				}
			}
		}
		
		//移除所有的
		System.Collections.Generic.List<System.Int32> allKeys=new System.Collections.Generic.List<System.Int32>(this.allItemDict.Keys);
		// The keys are first copied into a list. Removing from a Dictionary while enumerating it
		// directly would throw InvalidOperationException.
		foreach(System.Int32 i in allKeys)
		{
			if(!MainPlayer.mainPlayer.allEquipID.ContainsKey(i))
			{
				UnityEngine.Object.Destroy(this.allItemDict[i]);
				this.allItemDict.Remove(i);
			}
		}
		//移除材料类的
		System.Collections.Generic.List<System.Int32> stoneKeys=new System.Collections.Generic.List<System.Int32>(this.stoneItemDict.Keys);
		foreach(System.Int32 i in stoneKeys)
		{
			if(!MainPlayer.mainPlayer.allEquipID.ContainsKey(i))
			{
				UnityEngine.Object.Destroy(this.stoneItemDict[i]);
				this.stoneItemDict.Remove(i);
			}
		}
		//移除装备类
		System.Collections.Generic.List<System.Int32> equipKeys=new System.Collections.Generic.List<System.Int32>(this.equipItemDict.Keys);
		foreach(System.Int32 i in equipKeys)
		{
			if(!MainPlayer.mainPlayer.allEquipID.ContainsKey(i))
			{
				UnityEngine.Object.Destroy(this.equipItemDict[i]);
				this.equipItemDict.Remove(i);
			}
		}
		//移除使用品类
		System.Collections.Generic.List<System.Int32> useKeys=new System.Collections.Generic.List<System.Int32>(this.useItemDict.Keys);
		foreach(System.Int32 i in useKeys)
		{
			if(!MainPlayer.mainPlayer.allEquipID.ContainsKey(i))
			{
				UnityEngine.Object.Destroy(this.useItemDict[i]);
				this.useItemDict.Remove(i);
			}
		}
		
		
		// Grids are flagged to reposition after all adds and destroys, so they lay out the final
		// set of cells.
		this.content1.GetComponent<UIGrid>().repositionNow = true;
		this.content2.GetComponent<UIGrid>().repositionNow = true;
		this.content3.GetComponent<UIGrid>().repositionNow = true;
		this.content4.GetComponent<UIGrid>().repositionNow = true;
	}
	
	//道具选中事件
	private void ItemSelectClick(UnityEngine.GameObject sender)
	{
		// Stores the clicked item's ID as the shared selection that every sale and use handler
		// reads. It relies on the cell name being the item ID set in BagItemChange.
		MainPlayer.mainPlayer.currentSelectItemId = int.Parse(sender.name);
		
		_BaseData.ItemDataConfig _itemProperty = _BaseData.BaseData.dict_ItemData[int.Parse(sender.name)];

		this.leftPanel.SetActive(true);
		this.leftEquipIcon.spriteName = _itemProperty.itemIcon;
		this.leftEquipQuality.spriteName = _itemProperty.itemQuality.ToString();
			// Wraps the name in an NGUI color tag picked by quality 1 to 10; qualities 6 to 10
			// share one tag. Any other quality leaves the label with its previous text.
			switch(_itemProperty.itemQuality)
			{
			case 1:
				this.leftEquipName.text = "[ffffff]"+_itemProperty.itemName+"[-]";
				break;
			case 2:
				this.leftEquipName.text = "[00f900]"+_itemProperty.itemName+"[-]";
				break;
			case 3:
				this.leftEquipName.text = "[2b84e2]"+_itemProperty.itemName+"[-]";
				break;
			case 4:
				this.leftEquipName.text = "[ed3aed]"+_itemProperty.itemName+"[-]";
				break;
			case 5:
				this.leftEquipName.text = "[fb6c03]"+_itemProperty.itemName+"[-]";
				break;
			case 6:
				this.leftEquipName.text = "[ff250e]"+_itemProperty.itemName+"[-]";
				break;
			case 7:
				this.leftEquipName.text = "[ff250e]"+_itemProperty.itemName+"[-]";
				break;
			case 8:
				this.leftEquipName.text = "[ff250e]"+_itemProperty.itemName+"[-]";
				break;
			case 9:
				this.leftEquipName.text = "[ff250e]"+_itemProperty.itemName+"[-]";
				break;
			case 10:
				this.leftEquipName.text = "[ff250e]"+_itemProperty.itemName+"[-]";
				break;
		}
		// Requires the ID to be a key of allEquipID, which holds for cells built by BagItemChange
		// from that dictionary.
		this.leftEquipCount.text="[fbff96]拥有数量：[-][5cff46] "+MainPlayer.mainPlayer.allEquipID[int.Parse(sender.name)]+" [-][fbff96]件[-]";
		// The sell price shown is a fifth of itemPrice, rounded up. For example, a price of 7
		// gives 1.4, shown as 2.
		this.leftEquipPrice.text = UnityEngine.Mathf.CeilToInt(_itemProperty.itemPrice*0.2f).ToString();
		
		if(_itemProperty.itemType.ToString().Substring(0,1)=="2")
		{
			this.leftTypeSprite.gameObject.SetActive(true);
		}
		else
		{
			this.leftTypeSprite.gameObject.SetActive(false);
		}
		
		// Equipment (first digit "1") gets its description, a blank line, then one line per
		// non-zero stat bonus. Other items get the description alone.
		if(_itemProperty.itemType.ToString().Substring(0,1)=="1")
		{
			this.leftDesLabel.text = _BaseData.BaseData.dict_ItemData[int.Parse(sender.name)].itemDes;
			this.leftDesLabel.text+= "\n";
			
			if(_itemProperty.add_hpmax!=0)
			{
				this.leftDesLabel.text += "\n生命上限："+_itemProperty.add_hpmax;
			}
			
			if(_itemProperty.add_physicalAttack!=0)
			{
				this.leftDesLabel.text += "\n物理攻击："+_itemProperty.add_physicalAttack;
			}
			
			if(_itemProperty.add_magicAttack!=0)
			{
				this.leftDesLabel.text += "\n法术攻击："+_itemProperty.add_magicAttack;
			}
			
			if(_itemProperty.add_physicalDef!=0)
			{
				this.leftDesLabel.text += "\n物理防御："+_itemProperty.add_physicalDef;
			}
			
			if(_itemProperty.add_magicDef!=0)
			{
				this.leftDesLabel.text += "\n法术防御："+_itemProperty.add_magicDef;
			}
			
			if(_itemProperty.add_hit!=0)
			{
				this.leftDesLabel.text += "\n命中："+_itemProperty.add_hit;
			}
			
			if(_itemProperty.add_dodge!=0)
			{
				this.leftDesLabel.text += "\n闪避："+_itemProperty.add_dodge;
			}
			
			if(_itemProperty.add_crit!=0)
			{
				this.leftDesLabel.text += "\n暴击："+_itemProperty.add_crit;
			}
			
			if(_itemProperty.add_toughness!=0)
			{
				this.leftDesLabel.text += "\n韧性："+_itemProperty.add_toughness;
			}
			
			if(_itemProperty.add_attackspeed!=0)
			{
				this.leftDesLabel.text += "\n攻速："+_itemProperty.add_attackspeed;
			}
		}
		else
			this.leftDesLabel.text = _itemProperty.itemDes;
		
		
		// Only ietmSale equal to 1 enables the sale button and its price display; any other value
		// disables both.
		if(_itemProperty.ietmSale==1)
		{
			this.saleButton.isEnabled = true;
			this.salePriceObj.SetActive(true);
		}
		else
		{
			this.saleButton.isEnabled = false;
			this.salePriceObj.SetActive(false);
		}
		
		//使用品类
		if(_itemProperty.itemType.ToString().Substring(0,2)!="31")
		{
			// Types that do not start with "31" hide the use button. Either way the button grid
			// repositions so the visible buttons are laid out again.
			this.useButton.gameObject.SetActive(false);
			this.buttonPanelGrid.repositionNow = true;
		}
		else
		{
			this.useButton.gameObject.SetActive(true);
			this.buttonPanelGrid.repositionNow = true;
		}
	}

	//出售物品
	private void SaleButtonClick(UnityEngine.GameObject sender)
	{
		// Each opening of the sale panel starts at a count of 1 with the slider at 0, and resets
		// the sale type to gold.
		MainPlayer.mainPlayer.itemSaleCount = 1;
			
		this.countSlider.value = 0;
		
		//重置出售类型
		MainPlayer.mainPlayer._saleType = _BaseData.SaleType.GoldType;
		
		// Caches the selected item's data. The add, reduce, max and slider handlers read its
		// itemPrice, so this handler must run before any of them; until then itemData holds no
		// value.
		this.itemData = _BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId];
		
		// The sale panel's item view is initialized with a count argument of 0, while the use
		// panel's views pass 1.
		this.salePanelItem.InitItem(MainPlayer.mainPlayer.currentSelectItemId,0);
		
		// Uses the same quality-to-color choice as ItemSelectClick.
		switch(this.itemData.itemQuality)
		{
			case 1:
				this.salePanelItemNameLabel.text = "[ffffff]"+this.itemData.itemName+"[-]";
				break;
			case 2:
				this.salePanelItemNameLabel.text = "[00f900]"+this.itemData.itemName+"[-]";
				break;
			case 3:
				this.salePanelItemNameLabel.text = "[2b84e2]"+this.itemData.itemName+"[-]";
				break;
			case 4:
				this.salePanelItemNameLabel.text = "[ed3aed]"+this.itemData.itemName+"[-]";
				break;
			case 5:
				this.salePanelItemNameLabel.text = "[fb6c03]"+this.itemData.itemName+"[-]";
				break;
			case 6:
				this.salePanelItemNameLabel.text = "[ff250e]"+this.itemData.itemName+"[-]";
				break;
			case 7:
				this.salePanelItemNameLabel.text = "[ff250e]"+this.itemData.itemName+"[-]";
				break;
			case 8:
				this.salePanelItemNameLabel.text = "[ff250e]"+this.itemData.itemName+"[-]";
				break;
			case 9:
				this.salePanelItemNameLabel.text = "[ff250e]"+this.itemData.itemName+"[-]";
				break;
			case 10:
				this.salePanelItemNameLabel.text = "[ff250e]"+this.itemData.itemName+"[-]";
				break;
		}
		
		this.salePanelHaveCountLabel.text="[fbff96]拥有数量：[-][5cff46]"+MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]+"[-][fbff96]件[-]";
		// The unit price is a fifth of itemPrice, shown without rounding; only the total is
		// rounded up.
		this.salePanelOnePriceLabel.text = (this.itemData.itemPrice*0.2f).ToString();
		this.salePanelSaleCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
		// The total is count × itemPrice × 0.2, rounded up. For example, 3 units at a price of 7
		// give 4.2, shown as 5.
		this.salePanelAllPriceLabel.text = UnityEngine.Mathf.CeilToInt(MainPlayer.mainPlayer.itemSaleCount*this.itemData.itemPrice*0.2f).ToString();
		this.salePanel.SetActive(true);
	}
	
	//出售面板的添加出售数量事件
	private void SalePanelAddButtonClick(UnityEngine.GameObject sender)
	{
		//数量小于物品数量
		if(MainPlayer.mainPlayer.itemSaleCount<MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId])
		{
			//处理出售数量数据增加
			MainPlayer.mainPlayer.itemSaleCount++;
			
			// The slider tracks count divided by owned, and the total is recomputed with the same
			// rounding as in SaleButtonClick.
			this.countSlider.value = (float)MainPlayer.mainPlayer.itemSaleCount/(float)MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId];
			this.salePanelSaleCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
			this.salePanelAllPriceLabel.text = UnityEngine.Mathf.CeilToInt(MainPlayer.mainPlayer.itemSaleCount*this.itemData.itemPrice*0.2f).ToString();
		}
	}
	
	//出售面板的减少出售数量事件
	private void SalePanelReductButtonClick(UnityEngine.GameObject sender)
	{
		//数量大于1
		if(MainPlayer.mainPlayer.itemSaleCount>1)
		{
			//处理出售数量数据
			MainPlayer.mainPlayer.itemSaleCount--;
			
			// The count never drops below 1, so the slider value stays above 0.
			this.countSlider.value = (float)MainPlayer.mainPlayer.itemSaleCount/(float)MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId];
			
			//显示出售数量
			this.salePanelSaleCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
			this.salePanelAllPriceLabel.text = UnityEngine.Mathf.CeilToInt(MainPlayer.mainPlayer.itemSaleCount*this.itemData.itemPrice*0.2f).ToString();
		}
	}
	
	//出售面板滚动条改变事件
	public void OnSliderChange()
	{
		// Public with no caller in this class. A value of 0 means a count of 1, which keeps the
		// total from showing 0.
		if(this.countSlider.value==0)
		{
			MainPlayer.mainPlayer.itemSaleCount = 1;
			
			this.salePanelSaleCountLabel.text=  MainPlayer.mainPlayer.itemSaleCount.ToString();
			
			this.salePanelAllPriceLabel.text = UnityEngine.Mathf.CeilToInt(MainPlayer.mainPlayer.itemSaleCount*this.itemData.itemPrice*0.2f).ToString();
		}
		else
		{
		     // The count is the slider position times the owned count, rounded up. For example, a
		     // value of 0.5 with 5 owned gives 3; the total is then recomputed from that count.
		     MainPlayer.mainPlayer.itemSaleCount = UnityEngine.Mathf.CeilToInt(this.countSlider.value*MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]);
		     this.salePanelSaleCountLabel.text=  MainPlayer.mainPlayer.itemSaleCount.ToString();
			 this.salePanelAllPriceLabel.text = UnityEngine.Mathf.CeilToInt(MainPlayer.mainPlayer.itemSaleCount*this.itemData.itemPrice*0.2f).ToString();
		}
	}
	
	//出售面板的最大按钮事件
	private void SalePanelMaxButtonClick(UnityEngine.GameObject sender)
	{
		// Selects the whole owned stack and puts the slider at its right end.
		MainPlayer.mainPlayer.itemSaleCount = MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId];
		this.countSlider.value = 1;
		this.salePanelSaleCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
		this.salePanelAllPriceLabel.text = UnityEngine.Mathf.CeilToInt(MainPlayer.mainPlayer.itemSaleCount*this.itemData.itemPrice*0.2f).ToString();
	}
	
	//出售面板的出售按钮事件
	private void SalePanelSaleButtonClick(UnityEngine.GameObject sender)
	{
		// The sale request takes no argument; the count it sells is the shared itemSaleCount set
		// by this panel.
		Globe.SetLoadingPanelAtive();
		Globe.gameCore.SendMessage("SaleItemController");
	}
	
	//出售成功
	private void SaleItemSucceed()
	{
		// Has no caller in this class and can be reached by name through SendMessage. It reads
		// allEquipID after the sale has been applied.
		Globe.SetLoadingPanelInAtive();
		//左边显示信息处理
		if(MainPlayer.mainPlayer.allEquipID.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
		{
			//全部
			if(this.allItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
			{
				// Units remain: the cell's count label is updated in each grid that holds the
				// item, with a count of 1 shown as blank, as in BagItemChange.
				if(MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]==1)
				{
					this.allItemDict[MainPlayer.mainPlayer.currentSelectItemId].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
				}
				else
				{
					this.allItemDict[MainPlayer.mainPlayer.currentSelectItemId].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId].ToString();
				}
			}
			//装备栏
			if(this.equipItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
			{
				if(MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]==1)
				{
					this.equipItemDict[MainPlayer.mainPlayer.currentSelectItemId].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
				}
				else
				{
					this.equipItemDict[MainPlayer.mainPlayer.currentSelectItemId].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId].ToString();
				}
			}
			//材料栏
			if(this.stoneItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
			{
				if(MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]==1)
				{
					this.stoneItemDict[MainPlayer.mainPlayer.currentSelectItemId].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
				}
				else
				{
					this.stoneItemDict[MainPlayer.mainPlayer.currentSelectItemId].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId].ToString();
				}
			}
			//使用品栏
			if(this.useItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
			{
				if(MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]==1)
				{
					this.useItemDict[MainPlayer.mainPlayer.currentSelectItemId].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = string.Empty;
				}
				else
				{
					this.useItemDict[MainPlayer.mainPlayer.currentSelectItemId].transform.Find("ItemCountLabel").GetComponent<UILabel>().text = MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId].ToString();
				}
			}
			// The detail panel stays open with the new count; only the sale panel closes.
			this.leftEquipCount.text="[fbff96]拥有数量：[-][5cff46] "+MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId].ToString()+" [-][fbff96]件[-]";

			this.salePanel.SetActive(false);
			
		}
		else
		{
			// The stack is gone: its cells are destroyed and unregistered in every grid that held
			// them. Both panels close because the selection no longer refers to an owned item.
			if(this.allItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
			{
				UnityEngine.Object.Destroy(this.allItemDict[MainPlayer.mainPlayer.currentSelectItemId]);
				this.allItemDict.Remove(MainPlayer.mainPlayer.currentSelectItemId);
			}
			if(this.equipItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
			{
				UnityEngine.Object.Destroy(this.equipItemDict[MainPlayer.mainPlayer.currentSelectItemId]);
				this.equipItemDict.Remove(MainPlayer.mainPlayer.currentSelectItemId);
			}
			if(this.stoneItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
			{
				UnityEngine.Object.Destroy(this.stoneItemDict[MainPlayer.mainPlayer.currentSelectItemId]);
				this.stoneItemDict.Remove(MainPlayer.mainPlayer.currentSelectItemId);
			}
			if(this.useItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
			{
				UnityEngine.Object.Destroy(this.useItemDict[MainPlayer.mainPlayer.currentSelectItemId]);
				this.useItemDict.Remove(MainPlayer.mainPlayer.currentSelectItemId);
			}
			
			// Grids reposition so the destroyed cells leave no gaps.
			this.content1.GetComponent<UIGrid>().repositionNow = true;
		    this.content2.GetComponent<UIGrid>().repositionNow = true;
		    this.content3.GetComponent<UIGrid>().repositionNow = true;
		    this.content4.GetComponent<UIGrid>().repositionNow = true;
			this.salePanel.SetActive(false);
			this.leftPanel.SetActive(false);
		}
	}
	
	private void OnDisable()
	{
		// Hiding the bag also hides the detail and sale panels, so reopening starts with no item
		// shown.
		this.leftPanel.SetActive(false);
		this.salePanel.SetActive(false);
	}
	private void OnEnable()
	{
		// Each time the bag is shown, its cells are rebuilt from allEquipID. Inventory changes
		// made while it was hidden thus appear without any other call.
		this.BagItemChange();
		this.content1.GetComponent<UIGrid>().repositionNow = true;
		this.content2.GetComponent<UIGrid>().repositionNow = true;
		this.content3.GetComponent<UIGrid>().repositionNow = true;
		this.content4.GetComponent<UIGrid>().repositionNow = true;
	}
}
