/*
 * Runs the pet bag screen built from NGUI widgets. Awake pins the panel under the UI camera, and
 * Start attaches click handlers to buttons, pet items, skill and equipment slots and the
 * acquisition rows. The handlers shown here open a skill tooltip, show where an item can be
 * obtained, jump to an adventure scene, and list the selected pet's extra attributes. Most
 * handlers read a numeric id from the clicked GameObject's name with int.Parse, and the attribute
 * panel reads the pet chosen by MainPlayer.mainPlayer.petBagCurrentSelectPet. Several handlers
 * also advance the new-player guide when MainPlayer.mainPlayer.guideStepCount matches a set step.
 */
using UnityEngine;
using System.Collections.Generic;
using _BaseData;
using _BaseConfig;

public partial class PetBagView : MonoBehaviour
{
	public UIButton returnButton;//关闭按钮
	public UIGrid grid;//Grid对象
	/// <summary>
	/// Start gives every GameObject in this list the PetItemShowInfo click handler, so only items
	/// placed here in the inspector respond to clicks.
	/// </summary>
	public List<GameObject> petItemList = new List<GameObject>();//宠物列表
	public GameObject petpinzhiUp_obj;
	
	public GameObject leftPanel;//左边部分
	public GameObject leftPanelPetCard;//宠物图片
	public List<UISprite> leftPanelSkillList = new List<UISprite>();//宠物技能列表
	public List<UISprite> leftPanelSkillIconList = new List<UISprite>();//宠物技能icon列表
	public List<UISprite> leftPanelEquipList = new List<UISprite>();//装备列表
	public List<UISprite> leftPanelEquipIconList= new List<UISprite>();//装备icon列表
	public List<UISprite> leftPanelEquipIsInValid = new List<UISprite>();
	public List<UILabel> leftPanelEquipIsInValidLabel = new List<UILabel>();
	public UIButton leftPanelEvolutionButton;
	public UIButton leftAttributeButton;//属性按键
	public UIButton leftCallPetOrAddGrade;//升级按钮
	public UIButton leftAddPetAttributeButton;//附加属性按钮
	public GameObject skillTips;//技能tipspanel
	public UILabel skillTipsName;
	public UILabel skillTipsLv;
	public UILabel skillTipsDes;
	public UISprite skillTipsIcon;
	public UISprite skillTipsQuality;
	public UILabel leftPanelTacticalLabel;//战术数
	public UILabel leftPanelSoilStoneLabel;//进阶等级
	
	public GameObject addPetAttributePanel;//附加属性panel
	public List<UISprite> addPetAttributePanelSprite = new List<UISprite>();
	public List<UILabel> addPetAttributePanelName = new List<UILabel>();
	public List<UILabel> addPetAttributePanelDescribe = new List<UILabel>();
	public UIButton addPetAttributePanelCloseButton;
	
	public GameObject attributePanel;//属性panel
	public UIButton attributeCloseButton;
	public UILabel attributeLabel;
		
	public GameObject strongPanel;//强化装备panel
	public UISprite equipStrongQuality;//品质
	public UISprite equipStrongIcon;//icon
	public UILabel equipStrongName;//名字
	public UILabel equipStrongLv;//等级
	public UIButton equipStrongOneButton;//强化一次
	public UIButton equipStrongMoreButton;//强化五次
	public UILabel equipStrongDes;
	public UILabel equipStrongDescribe;//描述
	public UIButton equipStrongCloseButton;
	public List<UISprite> strongGradeStar1 = new List<UISprite>();
	public List<UISprite> strongGradeStar2 = new List<UISprite>();
	public List<UISprite> strongGradeStar3 = new List<UISprite>();
	public List<UISprite> strongGradeStar4 = new List<UISprite>();
	public UILabel equipStrongPrice;//强化石价格
	
	public GameObject makePanel;//合成panel
	public UISprite equipMakeItemQuality;//品质
	public UISprite equipMakeItemIcon;//icon
	public UILabel equipMakeItemName;//名字
	public UILabel equipMakeItemCount;
	public UIButton equipMakeItemButton;//合成
	public UILabel equipMakeItemDes;//描述
	public UILabel equipMakeItemDescribe;//描述
	public UIButton equipMakeCloseButton;
	public UILabel equipMakeItemLabel;//合成装备名
	public TweenPosition makePanelTween;//合成面板
	public GameObject makePanelCloseButton;//关闭合成
	public UILabel makePrice;
	public UISprite makePriceIcon;
	public UILabel makePriceLabel;
	
	public GameObject makeDataPanel;//合成材料panel
	public TweenPosition makeDataPanelTween;
	public UIButton makeDataPanelCloseButton;
	public UISprite makeDataQuality;
	public UISprite makeDataIcon;
	public UILabel makeDataName;
	public UISprite makeDataItemQuality;
	public UISprite makeDataItemIcon;
	public List<UISprite> makeDataQualityList = new List<UISprite>();
	public List<UISprite> makeDataIconList = new List<UISprite>();
	public List<UILabel> makeDataItemCountList = new List<UILabel>();
	public List<GameObject> makeDataTypeList = new List<GameObject>();
	
	public GameObject makeEquipUnderPanel;//合成材料panel
	public UISprite underPanelMakeEquipQuality;
	public UISprite underPanelMakeEquipIcon;
	public UISprite underPanelMiddleEquipQuality;
	public UISprite underPanelMiddleEquipIcon;
	public UILabel underPanelMiddleEquipName;
	public UISprite underPanelMiddleEquipQuality2;
	public UISprite underPanelMiddleEquipIcon2;
	public List<UISprite> underPanelUnderEquipQualityList = new List<UISprite>();
	public List<UISprite> underPanelUnderEquipIconList = new List<UISprite>();
	public List<UILabel> underPanelUnderEquipCount = new List<UILabel>();
	public UIButton underPanelCloseButton;
	
	GameObject leftPanelEquipTemp;
	Dictionary<int, int> missingMaterials = new Dictionary<int, int>();
	Dictionary<int, int> middleTempId = new Dictionary<int, int>();
	/// <summary>
	/// 获得panel
	/// </summary>
	public GameObject getPanel;
	public UILabel getNameLabel;
	public UIButton getCloseButton;
	public UILabel getLabel;
	public List<UILabel> getAdvNameList = new List<UILabel>();
	public UIScrollView scrollView;
	 
	/// <summary>
	/// 升阶了
	/// </summary>
	public GameObject gradeUpSucceedObj;
	public List<UILabel> gradeUpBeforeLabel = new List<UILabel>();//等级 HP MP 物攻 法攻 物防 法防
	public List<UILabel> gradeUpLabel = new List<UILabel>();//等级 HP MP 物攻 法攻 物防 法防
	public List<Transform> gradeUpSprite = new List<Transform>();//HP MP 物攻 法攻 物防 法防
	public UIButton gradeUpCloseButton;
	/// <summary>
	/// 相伴
	/// </summary>
	public UIButton smritiButton;
	public GameObject smritiPanel;
	public UILabel firstPetName;
	public UILabel secondPetName;
	public UIButton smritiOkButton;
	public InitPetItemView firstPet;
	public InitPetItemView secondPet;
	public UIButton closeSmritiButton;
	/// <summary>
	///  相伴成功
	/// </summary>
	public UIButton closeSmritiSucceedButton;
	public InitPetItemView smritiFirstPet;
	public InitPetItemView smritiSecondPet;
	public UILabel beforeLv;
	public UILabel afterLv;
	public UILabel beforeGrade;
	public UILabel afterGrade;
	public UILabel beforeQuality;
	public UILabel afterQuality;
	public Transform lvSprite;
	public Transform qualitySprite;
	public Transform gradeSprite;
	public GameObject smritiSucceedPanel;
	
	_BaseData.PetCard smritiFirstPetData = new _BaseData.PetCard();
	_BaseData.PetCard smritiSecondPetData = new _BaseData.PetCard();
	/// <summary>
	/// 宠物出战
	/// </summary>
	public List<GameObject> ccanCallAnimationObj = new List<GameObject>();
	
	void Awake()
	{
		// Moves the panel under the UI camera and resets its local position, scale and rotation,
		// so it opens centred at unit scale wherever it was created.
		this.gameObject.transform.parent = Globe.UICamera.transform;
		this.gameObject.transform.localPosition = Vector3.zero;
		this.gameObject.transform.localScale = new Vector3(1,1,1);
		this.gameObject.transform.localEulerAngles = new Vector3(0,0,0);
	}
	
	
	
	void Start () 
	{
		// Start runs once per component, so each handler below is attached once. Adding the same
		// listener again with += would make it fire twice per click.
		UIEventListener.Get(smritiButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.SmritiButtonClick);
		UIEventListener.Get(smritiOkButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.SmritiOkButtonClick);
		// The click is caught on the parent of each InitPetItemView, not on the view itself, so
		// the parent must be the object that receives clicks.
		UIEventListener.Get(firstPet.transform.parent.gameObject).onClick += new UIEventListener.VoidDelegate(this.SelectFirstPet);
		UIEventListener.Get(secondPet.transform.parent.gameObject).onClick += new UIEventListener.VoidDelegate(this.SelectSecondPet);
		UIEventListener.Get(closeSmritiButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.SmritiClose);
		UIEventListener.Get(closeSmritiSucceedButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.SmritiSucceedClose);
		UIEventListener.Get(returnButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.ClosePetBagPanel);
		foreach(GameObject petItem in petItemList)
		{
			UIEventListener.Get(petItem).onClick += new UIEventListener.VoidDelegate(this.PetItemShowInfo);
		}
		// Each skill slot's GameObject name must be a skill id, because ShowSkillTips parses it as
		// a key into GameData.DictSkillTemplate.
		for(int i = 0 ;i<leftPanelSkillList.Count;i++)
		{
			UIEventListener.Get(leftPanelSkillList[i].gameObject).onClick += new UIEventListener.VoidDelegate(this.ShowSkillTips);
		}
		UIEventListener.Get(leftAttributeButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OpenAttributePanel);
		UIEventListener.Get(attributeCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.CloseAttributePanel);
		UIEventListener.Get(leftPanelEvolutionButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.EvolutionButtonClick);
		UIEventListener.Get(leftCallPetOrAddGrade.gameObject).onClick += new UIEventListener.VoidDelegate(this.AddGradeButtonClick);
		
		UIEventListener.Get(leftAddPetAttributeButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.AddPetAttributePanelOpen);
		UIEventListener.Get(addPetAttributePanelCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.AddPetAttributePanelClose);
		// Every equipment slot on the left panel sends its clicks to the same MakeEquip handler.
		for(int i = 0; i<leftPanelEquipList.Count;i++)
		{
			UIEventListener.Get(leftPanelEquipList[i].gameObject).onClick += new UIEventListener.VoidDelegate(this.MakeEquip);
		}
		UIEventListener.Get(equipMakeItemButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.EquipMakeItemButtonClick);
		UIEventListener.Get(equipStrongOneButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.EquipStrongOneButtonClick);
		UIEventListener.Get(equipStrongMoreButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.EquipStrongMoreButtonClick);
		UIEventListener.Get(equipStrongCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.EquipStrongCloseButtonClick);
		UIEventListener.Get(makeDataPanelCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.MakeDataPanelCloseButtonClick);
		for(int i = 0; i <makeDataQualityList.Count;i++)
		{
			UIEventListener.Get(makeDataQualityList[i].gameObject).onClick += new UIEventListener.VoidDelegate(this.MakeMiddleEquipClick);
		}
		UIEventListener.Get(underPanelCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.CloseUnderPanel);
		UIEventListener.Get(equipMakeCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.EquipMakeCloseButtonClick);
		UIEventListener.Get(underPanelMakeEquipQuality.gameObject).onClick += new UIEventListener.VoidDelegate(this.ReturnMiddleDataPanel);
		
		// The item icon on the make panel uses Show_GetAdv, which centres the acquisition panel.
		// The material icons below use ShowGetAdv, which offsets it and skips equipment.
		UIEventListener.Get(equipMakeItemIcon.gameObject).onClick += new UIEventListener.VoidDelegate(this.Show_GetAdv);//展示获得途径

		// The bound of 4 is fixed, so underPanelUnderEquipIconList and makeDataIconList must each
		// hold at least four entries, or indexing throws ArgumentOutOfRangeException.
		for(int i = 0; i <4;i++)
		{
			UIEventListener.Get(underPanelUnderEquipIconList[i].gameObject).onClick += new UIEventListener.VoidDelegate(this.ShowGetAdv);
			UIEventListener.Get(makeDataIconList[i].gameObject).onClick += new UIEventListener.VoidDelegate(this.ShowGetAdv);
		}
		UIEventListener.Get(getCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.CloseGetAdv);
		
		for(int i =0 ;i <getAdvNameList.Count;i++)
		{
			// The click goes to the label's parent. Show_GetAdv and ShowGetAdv rename that parent
			// to a scene id, and OpenAdventure parses that name.
			UIEventListener.Get(getAdvNameList[i].transform.parent.gameObject).onClick += new UIEventListener.VoidDelegate(this.OpenAdventure);
		}
		//升级界面
		UIEventListener.Get(gradeUpCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.CloseGradeUpPanel);
		
		// During any guide step other than 0, the scroll view's enabled state is flipped rather
		// than set. For example, if it was enabled in the scene it becomes disabled, and if it was
		// disabled it becomes enabled.
		if(MainPlayer.mainPlayer.guideStepCount != 0)
		{
			if(scrollView.enabled)
			{
				scrollView.enabled = false;
			}
			else
			{
				scrollView.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Hides the strengthen panel. At guide step 43 it also moves the guide pointer to the return
	/// button, advances the step to 44 and sends "GuideController" to the game core.
	/// </summary>
	void EquipStrongCloseButtonClick(GameObject go)
	{
		strongPanel.SetActive(false);
		if(MainPlayer.mainPlayer.guideStepCount == 43)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(returnButton.transform,returnButton.transform.parent,43);
			MainPlayer.mainPlayer.guideStepCount++;
			Globe.gameCore.SendMessage("GuideController");
		}
	}
	
	/// <summary>
	/// 展示技能小贴士
	/// </summary>
	/// <param name="go">技能GameObject</param>
	void ShowSkillTips(GameObject go)
	{
		// go.name must parse as an integer present in DictSkillTemplate. Otherwise int.Parse
		// throws FormatException or the lookup throws KeyNotFoundException.
		_BaseConfig.MwSkillTemplate mwSkillTemplate = GameData.DictSkillTemplate[int.Parse(go.name)];
		skillTipsQuality.spriteName = ReturnSkillQuality(mwSkillTemplate.SkillId);//品质
		skillTipsIcon.spriteName = mwSkillTemplate.Icon1.ToString();//图片icon
		// The level text is always the literal "1", whatever the skill's level.
		skillTipsLv.text = "等级 : 1";//等级
		skillTipsName.text = mwSkillTemplate.SkillName;//名字
		skillTipsDes.text = mwSkillTemplate.SkillDescription;//描述
		skillTips.SetActive(true);
	}
	/// <summary>
	/// Reads the sixth digit (index 5) of the skill id's decimal string and maps it to a quality
	/// sprite name: 1 to 3 give "2", 4 and 5 give "3", 6 and 7 give "4", 8 gives "5", and any other
	/// digit gives "2". For example, 1000041 gives digit "4" and so "3". An id with fewer than six
	/// digits makes Substring throw.
	/// </summary>
	string ReturnSkillQuality(int skillId)
	{
		string quality =skillId.ToString().Substring(5,1);
		switch(quality)
		{
			case "1":
				return "2";
			case "2":
				return "2";
			case "3":
				return "2";
			case "4":
				return "3";
			case "5":
				return "3";
			case "6":
				return "4";
			case "7":
				return "4";
			case "8":
				return "5";
				
			default:
				return "2";
		}
	}
	/// <summary>
	/// 关闭获得途径
	/// </summary>
	/// <param name="sender"></param>
	void CloseGetAdv(GameObject sender)
	{
		getPanel.SetActive(false);
	}
	/// <summary>
	/// 展示获得途径
	/// </summary>
	/// <param name="sender"></param>
	private void Show_GetAdv(GameObject sender)
	{
		// Returns early if the panel is already showing, so another click does nothing until
		// CloseGetAdv hides it.
		if(getPanel.activeSelf)return;
		getPanel.SetActive(true);
		// Placed at the centre, unlike ShowGetAdv, which moves the panel 244.5 units to the right.
		getPanel.transform.localPosition = new Vector3(0,0,0);
		
		_BaseData.ItemDataConfig itemDataConfig = BaseData.dict_ItemData[int.Parse(sender.name)];
		// Colours the item name with an NGUI [rrggbb]…[-] tag by quality. Qualities 6 to 10 share
		// one colour. A quality outside 1 to 10 matches no case and leaves the previous item's
		// name text in place.
		switch(itemDataConfig.itemQuality)
		{
			case 1:
				getNameLabel.text = "[ffffff]"+itemDataConfig.itemName+"[-]";
				break;
			case 2:
				getNameLabel.text = "[00f900]"+itemDataConfig.itemName+"[-]";
				break;
			case 3:
				getNameLabel.text = "[2b84e2]"+itemDataConfig.itemName+"[-]";
				break;
			case 4:
				getNameLabel.text = "[ed3aed]"+itemDataConfig.itemName+"[-]";
				break;
			case 5:
				getNameLabel.text = "[fb6c03]"+itemDataConfig.itemName+"[-]";
				break;
			case 6:
				getNameLabel.text = "[ff250e]"+itemDataConfig.itemName+"[-]";
				break;
			case 7:
				getNameLabel.text = "[ff250e]"+itemDataConfig.itemName+"[-]";
				break;
			case 8:
				getNameLabel.text = "[ff250e]"+itemDataConfig.itemName+"[-]";
				break;
			case 9:
				getNameLabel.text = "[ff250e]"+itemDataConfig.itemName+"[-]";
				break;
			case 10:
				getNameLabel.text = "[ff250e]"+itemDataConfig.itemName+"[-]";
				break;
		}
		// Every row is hidden first so rows from a previously shown item do not stay visible.
		for(int i = 0;i<getAdvNameList.Count;i++)
		{
			getAdvNameList[i].transform.parent.gameObject.SetActive(false);
		}
		// An empty get_adv list shows the message that the item is obtained by crafting.
		if(itemDataConfig.get_adv.Count==0)
		{
			getLabel.text = "此道具需要合成获得";
			getLabel.gameObject.SetActive(true);
		}
		else
		{
			getLabel.gameObject.SetActive(false);
		}
		// The values 2000 and 3000 mark activity drops. When one is met, the message label is
		// shown and the loop stops, so rows filled before it stay visible and later entries are
		// skipped. Any other value is a key into dict_SceneInfo_AdventureConfig and fills row i,
		// so get_adv must not be longer than getAdvNameList.
		for(int i = 0;i<itemDataConfig.get_adv.Count;i++)
		{
			if(itemDataConfig.get_adv[i] == 2000)
			{
				getLabel.text = "此道具在悬赏活动掉落";
				getLabel.gameObject.SetActive(true);
				break;
			}
			else if(itemDataConfig.get_adv[i] == 3000)
			{
				getLabel.text = "此道具在闯天关活动掉落";
				getLabel.gameObject.SetActive(true);
				break;
			}
			else
			{
				getAdvNameList[i].transform.parent.gameObject.SetActive(true);
				// The row's parent is renamed to the scene id so OpenAdventure can parse it when
				// the row is clicked.
				getAdvNameList[i].transform.parent.name = BaseData.dict_SceneInfo_AdventureConfig[itemDataConfig.get_adv[i]].scene_id.ToString();
				// The chapter number is the first character of the scene name. A name starting
				// with "3" is shown as 第3章 in the highlight colour, followed by the full name.
				getAdvNameList[i].text = "[ffce4b]第"+BaseData.dict_SceneInfo_AdventureConfig[itemDataConfig.get_adv[i]].scnen_name.Substring(0,1)+"章[-] "+BaseData.dict_SceneInfo_AdventureConfig[itemDataConfig.get_adv[i]].scnen_name;
			}
			
		}
	}
	/// <summary>
	/// 展示获得途径
	/// </summary>
	/// <param name="sender"></param>
	void ShowGetAdv(GameObject sender)
	{
		if(getPanel.activeSelf)return;
		// Items found in dict_EquipItemConfig are ignored, and the click does nothing. Only
		// non-equipment ids open the panel.
		if(!BaseData.dict_EquipItemConfig.ContainsKey(int.Parse(sender.name))) //装备无获得途径,不在此展示
		{
			getPanel.SetActive(true);
			getPanel.transform.localPosition = new Vector3(244.5f,0,0);
			
			_BaseData.ItemDataConfig itemDataConfig = BaseData.dict_ItemData[int.Parse(sender.name)];
			switch(itemDataConfig.itemQuality)
			{
				case 1:
					getNameLabel.text = "[ffffff]"+itemDataConfig.itemName+"[-]";
					break;
				case 2:
					getNameLabel.text = "[00f900]"+itemDataConfig.itemName+"[-]";
					break;
				case 3:
					getNameLabel.text = "[2b84e2]"+itemDataConfig.itemName+"[-]";
					break;
				case 4:
					getNameLabel.text = "[ed3aed]"+itemDataConfig.itemName+"[-]";
					break;
				case 5:
					getNameLabel.text = "[fb6c03]"+itemDataConfig.itemName+"[-]";
					break;
				case 6:
					getNameLabel.text = "[ff250e]"+itemDataConfig.itemName+"[-]";
					break;
				case 7:
					getNameLabel.text = "[ff250e]"+itemDataConfig.itemName+"[-]";
					break;
				case 8:
					getNameLabel.text = "[ff250e]"+itemDataConfig.itemName+"[-]";
					break;
				case 9:
					getNameLabel.text = "[ff250e]"+itemDataConfig.itemName+"[-]";
					break;
				case 10:
					getNameLabel.text = "[ff250e]"+itemDataConfig.itemName+"[-]";
					break;
			}
			for(int i = 0;i<getAdvNameList.Count;i++)
			{
				getAdvNameList[i].transform.parent.gameObject.SetActive(false);
			}
			// Unlike Show_GetAdv, an empty get_adv list shows no crafting message here; the panel
			// opens with only the name.
			getLabel.gameObject.SetActive(false);
			for(int i = 0;i<itemDataConfig.get_adv.Count;i++)
			{
				if(itemDataConfig.get_adv[i] == 2000)
				{
					getLabel.text = "此道具在悬赏活动掉落";
					getLabel.gameObject.SetActive(true);
					break;
				}
				else if(itemDataConfig.get_adv[i] == 3000)
				{
					getLabel.text = "此道具在闯天关活动掉落";
					getLabel.gameObject.SetActive(true);
					break;
				}
				else
				{
					// Ordinary scene entries keep the message label hidden and show only the scene
					// rows.
					getLabel.gameObject.SetActive(false);
					getAdvNameList[i].transform.parent.gameObject.SetActive(true);
					getAdvNameList[i].transform.parent.name = BaseData.dict_SceneInfo_AdventureConfig[itemDataConfig.get_adv[i]].scene_id.ToString();
					getAdvNameList[i].text = "[ffce4b]第"+BaseData.dict_SceneInfo_AdventureConfig[itemDataConfig.get_adv[i]].scnen_name.Substring(0,1)+"章[-] "+BaseData.dict_SceneInfo_AdventureConfig[itemDataConfig.get_adv[i]].scnen_name;
				}			
			}
		}
	}
	
	void OpenAdventure(GameObject sender)
	{
		// sender.name holds the scene_id set by the acquisition panel. It is stored in
		// currentSelectSceneId before the checks, so it stays set even when the jump is refused.
		MainPlayer.mainPlayer.currentSelectSceneId = int.Parse(sender.name);
		// When currentSceneNodeId is non-zero and lower than the chosen scene id, the scene counts
		// as locked. When currentSceneNodeId is 0, this check is skipped.
		if(MainPlayer.mainPlayer.currentSceneNodeId != 0 && MainPlayer.mainPlayer.currentSceneNodeId < MainPlayer.mainPlayer.currentSelectSceneId)
		{
			Globe.MainPanel.SendMessage("ErrorOperete","副本未开启，请到冒险副本去闯关！");
		}
		else
		{
			// The required level comes from the scene's map_id, looked up in dict_MapInfoConfig
			// for map_lv. A character level below it is refused.
			if(MainPlayer.mainPlayer.charLevle < BaseData.dict_MapInfoConfig[BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].map_id].map_lv)
			{
				Globe.MainPanel.SendMessage("ErrorOperete","等级不足，无法开启此副本！");
			}
			else
			{
				// Sets petBagNeedAutoOpen and the Adventure battle type, then asks the game core
				// to open the adventure node. It hides the pet bag and, if one exists, the
				// diggings panel.
				MainPlayer.mainPlayer.petBagNeedAutoOpen = true;
				MainPlayer.mainPlayer.currentBattleType = battleType.Adventure;
				Globe.gameCore.SendMessage("AdventureNodeOpenController");
				Globe.PetBagPanel.SetActive(false);
				if(Globe.DiggingsPanel != null)
				{
					Globe.DiggingsPanel.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// 关闭 附加属性panel
	/// </summary>
	/// <param name="sender"></param>
	void AddPetAttributePanelClose(GameObject sender)
	{
		// At guide step 104 the guide pointer moves to the return button and the step advances to
		// 105. This happens before the panel hides.
		if(MainPlayer.mainPlayer.guideStepCount == 104)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(returnButton.transform,returnButton.transform.parent,104);
			MainPlayer.mainPlayer.guideStepCount++;
		}
		addPetAttributePanel.SetActive(false);
	}
	/// <summary>
	/// 打开 附加属性panel
	/// </summary>
	/// <param name="sender"></param>
	void AddPetAttributePanelOpen(GameObject sender)
	{
		// The four slots are hidden first. The fixed bound means each of the three slot lists must
		// hold at least four entries.
		for(int i =0; i<4;i++)
		{
			addPetAttributePanelDescribe[i].gameObject.SetActive(false);
			addPetAttributePanelName[i].gameObject.SetActive(false);
			addPetAttributePanelSprite[i].gameObject.SetActive(false);
		}
		// Sorts the selected pet's addAttributeArray in place, largest first. This changes the
		// stored order on the pet itself. Zeros sort to the end, so non-zero entries fill the
		// slots from index 0.
		MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].addAttributeArray.Sort(delegate(int a,int b){
			return b.CompareTo(a);
		});
		// Each non-zero entry i uses slot i, so the number of non-zero entries must not exceed the
		// slot lists' length.
		for(int i = 0; i < MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].addAttributeArray.Count;i++)
		{
			if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].addAttributeArray[i] !=0)
			{
				addPetAttributePanelSprite[i].gameObject.SetActive(true);
				addPetAttributePanelDescribe[i].gameObject.SetActive(true);
				addPetAttributePanelName[i].gameObject.SetActive(true);
				// A leading digit "1" gives plain text with sprite picture02. Any other leading
				// digit gives yellow [fff666] text with picture01. Digits two to four form the key
				// into dict_AddPetAttributeConfig. For example, 1205 gives key 205 in plain style.
				// A value with fewer than four digits makes Substring throw.
				if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].addAttributeArray[i].ToString().Substring(0,1) =="1")
				{
					addPetAttributePanelName[i].text = BaseData.dict_AddPetAttributeConfig[int.Parse(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].addAttributeArray[i].ToString().Substring(1,3))].add_name;
					addPetAttributePanelSprite[i].spriteName = "picture02";
					addPetAttributePanelDescribe[i].text = BaseData.dict_AddPetAttributeConfig[int.Parse(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].addAttributeArray[i].ToString().Substring(1,3))].add_describe;
				}
				else
				{
					addPetAttributePanelName[i].text = "[fff666]"+BaseData.dict_AddPetAttributeConfig[int.Parse(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].addAttributeArray[i].ToString().Substring(1,3))].add_name+"[-]";
					addPetAttributePanelSprite[i].spriteName = "picture01";
					addPetAttributePanelDescribe[i].text = "[fff666]"+BaseData.dict_AddPetAttributeConfig[int.Parse(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].addAttributeArray[i].ToString().Substring(1,3))].add_describe+"[-]";
				}
			}
		}
		// At guide step 103 the guide pointer moves to this panel's close button and the step
		// advances to 104. That is the step the close handler checks for.
		if(MainPlayer.mainPlayer.guideStepCount == 103)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(addPetAttributePanelCloseButton.transform,addPetAttributePanelCloseButton.transform.parent,103);
			MainPlayer.mainPlayer.guideStepCount++;
		}
		addPetAttributePanel.SetActive(true);
	}
}
