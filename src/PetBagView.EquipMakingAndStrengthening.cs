/*
 * Drives the pet bag's equipment detail panels for the pet at petBagCurrentSelectPet. MakeEquip
 * reads the tapped item's id from the sender's object name and looks it up in
 * BaseData.dict_ItemData. It then opens the strengthening panel if the pet already has something
 * in that slot, or the make/equip panel if it does not. It stores the id and slot index in
 * MainPlayer.mainPlayer.makeEquipId and makeEquipPos. EquipStrongModelCompleteView reads both back
 * later to refresh the strengthening panel, so MakeEquip must run first. The strengthen buttons
 * show the loading panel and message gameCore, and EquipStrongModelCompleteView and
 * EquipStrongFail each hide it again and spawn an effect.
 */
using UnityEngine;
using _BaseData;

public partial class PetBagView : MonoBehaviour {

	//活动合成按钮
	void MakeEquip( GameObject sender )
	{
		// The sender's name must be an integer item id, because int.Parse throws on anything else
		// and the same id is the key into dict_ItemData.
		leftPanelEquipTemp = sender;
		// makeEquipId is shared state that EquipStrongModelCompleteView reads back to rebuild the
		// strengthening panel for this same item.
		MainPlayer.mainPlayer.makeEquipId = int.Parse(sender.name);
		ItemDataConfig temp = BaseData.dict_ItemData[int.Parse(sender.name)];
		// The slot index is the fourth digit of itemType's decimal text minus one, so itemType
		// 1234 gives "4" and slot 3. itemType needs at least four digits, and that digit must
		// index equipArray and equipStongArray, which the completion view treats as four slots (0
		// to 3).
		MainPlayer.mainPlayer.makeEquipPos = int.Parse(temp.itemType.ToString().Substring(3,1)) - 1;

		//判断是否是强化物品
		if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[int.Parse(temp.itemType.ToString().Substring(3,1)) - 1] != 0)
		{
			//强化面板
			equipStrongQuality.spriteName = temp.itemQuality.ToString();
			// This branch runs when the selected pet's slot holds a nonzero entry, so the item is
			// strengthened rather than made. The quality number doubles as the frame sprite name
			// set just above.
			equipStrongIcon.spriteName = temp.itemIcon.ToString();
			equipStrongIcon.name = sender.name;
			// The name is wrapped in a color tag chosen by itemQuality, and qualities 6 through 10
			// share one tag. Any other quality leaves the label's previous text unchanged.
			switch(temp.itemQuality)
			{
			case 1://白
				equipStrongName.text = "[ffffff]" + temp.itemName + "[-]";
				break;
			case 2://绿
				equipStrongName.text = "[00f900]" + temp.itemName + "[-]";
				break;
			case 3://蓝
				equipStrongName.text = "[2b84e2]" + temp.itemName + "[-]";
				break;
			case 4://紫
				equipStrongName.text = "[ed3aed]" + temp.itemName + "[-]";
				break;
			case 5://橙
				equipStrongName.text = "[fb6c03]" + temp.itemName + "[-]";
				break;
			case 6://金
				equipStrongName.text = "[ff250e]" + temp.itemName + "[-]";
				break;
			case 7://金
				equipStrongName.text = "[ff250e]" + temp.itemName + "[-]";
				break;
			case 8://金
				equipStrongName.text = "[ff250e]" + temp.itemName + "[-]";
				break;
			case 9://金
				equipStrongName.text = "[ff250e]" + temp.itemName + "[-]";
				break;
			case 10://金
				equipStrongName.text = "[ff250e]" + temp.itemName + "[-]";
				break;
			default:
				break;
			}
			equipStrongDescribe.text = temp.itemDes;

			//根据出战宠物的品质，来判断最大强化等级
			int MaxStrongLv = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality * 10;

			//如果是经理级宠物就改为99级上限
			if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 10)
			{
				// The strengthening cap is quality times ten, so quality 3 allows 30, but quality
				// 10 would give 100 and is capped at 99 here.
				MaxStrongLv = 99;
			}

			// Curstrong is the slot's current strengthening level, where 0 means not yet
			// strengthened, and it selects rows of dict_ietmStrongConfig below.
			int Curstrong = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[int.Parse(temp.itemType.ToString().Substring(3,1)) - 1];
			// The label shows the current level over the cap, for example 12/30.
			equipStrongLv.text = "[fbff96]强化： [-][ff4200] " + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[int.Parse(temp.itemType.ToString().Substring(3,1)) - 1] + "/" + MaxStrongLv;
			
			// Below the cap, both buttons are enabled and the price is the cost of the next level:
			// Ceil(itemPrice × cost_rate of row Curstrong + 1). For example, price 200 with rate
			// 1.5 gives 300. At the cap, no next-level row is looked up and the price reads "- -".
			if(Curstrong < MaxStrongLv)
			{
				equipStrongOneButton.isEnabled = true;
				equipStrongMoreButton.isEnabled = true;
				equipStrongPrice.text = Mathf.Ceil(temp.itemPrice * BaseData.dict_ietmStrongConfig[Curstrong + 1].cost_rate).ToString();
			}
			else
			{
				equipStrongOneButton.isEnabled = false;
				equipStrongMoreButton.isEnabled = false;
				equipStrongPrice.text = "- -";
			}
			
			//如果是未强化
			if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[int.Parse(temp.itemType.ToString().Substring(3,1)) - 1] == 0)
			{
				// For an unstrengthened slot, only the item's base bonuses are listed, one line
				// per nonzero stat, in a fixed order.
				equipStrongDes.text = string.Empty;
				if(temp.add_hpmax != 0)
				{
					equipStrongDes.text += "生命上限 :" + temp.add_hpmax + "\n";
				}
				if(temp.add_physicalAttack != 0)
				{
					equipStrongDes.text += "物理攻击 :" + temp.add_physicalAttack + "\n";
				}
				if(temp.add_magicAttack != 0)
				{
					equipStrongDes.text += "法术攻击 :" + temp.add_magicAttack + "\n";
				}
				if(temp.add_physicalDef != 0)
				{
					equipStrongDes.text += "物理防御 :" + temp.add_physicalDef + "\n";
				}
				if(temp.add_magicDef != 0)
				{
					equipStrongDes.text += "法术防御 :" + temp.add_magicDef + "\n";
				}
				if(temp.add_hit != 0)
				{
					equipStrongDes.text += "命中 :" + temp.add_hit + "\n";
				}
				if(temp.add_dodge != 0)
				{
					equipStrongDes.text += "闪避 :" + temp.add_dodge + "\n";
				}
				if(temp.add_crit != 0)
				{
					equipStrongDes.text += "暴击 :" + temp.add_crit + "\n";
				}
				if(temp.add_toughness != 0)
				{
					equipStrongDes.text += "韧性 :" + temp.add_toughness + "\n";
				}
				if(temp.add_attackspeed != 0)
				{
					equipStrongDes.text += "攻速 :" + temp.add_attackspeed + "\n";
				}
			}
			else
			{
				// For a strengthened slot, each nonzero stat shows its base value plus a green
				// bonus of CeilToInt(base × (add_rate − 1)) from the current level's row. For
				// example, base 50 with add_rate 1.12 gives +6.
				equipStrongDes.text = string.Empty;
				if(temp.add_hpmax != 0)
				{
					equipStrongDes.text += "生命上限 :" + temp.add_hpmax + "[0cff00]+" + Mathf.CeilToInt(temp.add_hpmax * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
				}
				if(temp.add_physicalAttack != 0)
				{
					equipStrongDes.text += "物理攻击 :" + temp.add_physicalAttack + "[0cff00]+" + Mathf.CeilToInt(temp.add_physicalAttack * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
				}
				if(temp.add_magicAttack != 0)
				{
					equipStrongDes.text += "法术攻击 :" + temp.add_magicAttack + "[0cff00]+" + Mathf.CeilToInt(temp.add_magicAttack * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
				}
				if(temp.add_physicalDef != 0)
				{
					equipStrongDes.text += "物理防御 :" + temp.add_physicalDef + "[0cff00]+" + Mathf.CeilToInt(temp.add_physicalDef * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]"+ "\n";
				}
				if(temp.add_magicDef != 0)
				{
					equipStrongDes.text += "法术防御 :" + temp.add_magicDef + "[0cff00]+" + Mathf.CeilToInt(temp.add_magicDef * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
				}
				if(temp.add_hit != 0)
				{
					equipStrongDes.text += "命中 :" + temp.add_hit + "[0cff00]+" + Mathf.CeilToInt(temp.add_hit * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
				}
				if(temp.add_dodge != 0)
				{
					equipStrongDes.text += "闪避 :" + temp.add_dodge + "[0cff00]+" + Mathf.CeilToInt(temp.add_dodge * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
				}
				if(temp.add_crit != 0)
				{
					equipStrongDes.text += "暴击 :" + temp.add_crit + "[0cff00]+" + Mathf.CeilToInt(temp.add_crit * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
				}
				if(temp.add_toughness != 0)
				{
					equipStrongDes.text += "韧性 :" + temp.add_toughness + "[0cff00]+" + Mathf.CeilToInt(temp.add_toughness * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
				}
				if(temp.add_attackspeed != 0)
				{
					equipStrongDes.text += "攻速 :" + temp.add_attackspeed + "[0cff00]+" + Mathf.CeilToInt(temp.add_attackspeed * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
				}
			}
			// The panel is activated only after all of its labels have been filled.
			strongPanel.SetActive(true);
		}
		else
		{
			//制作面板
			equipMakeItemQuality.spriteName = temp.itemQuality.ToString();
			// Otherwise the slot is empty and the make/equip panel is filled instead, using the
			// same quality sprite and color scheme.
			equipMakeItemIcon.spriteName = temp.itemIcon.ToString();
			equipMakeItemIcon.name = sender.name;
			switch(temp.itemQuality)
			{
			case 1://白
				equipMakeItemName.text = "[ffffff]" + temp.itemName + "[-]";
				break;
			case 2://绿
				equipMakeItemName.text = "[00f900]" + temp.itemName + "[-]";
				break;
			case 3://蓝
				equipMakeItemName.text = "[2b84e2]" + temp.itemName + "[-]";
				break;
			case 4://紫
				equipMakeItemName.text = "[ed3aed]" + temp.itemName + "[-]";
				break;
			case 5://橙
				equipMakeItemName.text = "[fb6c03]" + temp.itemName + "[-]";
				break;
			case 6://金
				equipMakeItemName.text = "[ff250e]" + temp.itemName + "[-]";
				break;
			case 7://金
				equipMakeItemName.text = "[ff250e]" + temp.itemName + "[-]";
				break;
			case 8://金
				equipMakeItemName.text = "[ff250e]" + temp.itemName + "[-]";
				break;
			case 9://金
				equipMakeItemName.text = "[ff250e]" + temp.itemName + "[-]";
				break;
			case 10://金
				equipMakeItemName.text = "[ff250e]" + temp.itemName + "[-]";
				break;
			default:
				break;
			}
			equipMakeItemDescribe.text = temp.itemDes;
			// The button starts enabled here and is disabled only by the level check below. The
			// later branches change its label and object name but never its enabled state.
			equipMakeItemButton.isEnabled = true;
			makePanelCloseButton.SetActive(true);

			// The panel tween is rewound to its start state before the panel is activated at the
			// end of this branch.
			makePanelTween.ResetToBeginning();

			equipMakeItemLabel.gameObject.SetActive(true);
			//判断是否可以拆卸
			if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle >= temp.itemLv)
			{
				// When the pet's level reaches itemLv, the label warns that equipping is
				// permanent. Otherwise the required level is shown and the button is disabled.
				equipMakeItemLabel.text = "装备后不可拆卸";
			}
			else
			{
				equipMakeItemLabel.text = "需要宠物等级：" + temp.itemLv;
				equipMakeItemButton.isEnabled = false;
			}

			// The price widgets are hidden and their label is reset each time this panel opens.
			makePrice.gameObject.SetActive(false);
			makePriceIcon.gameObject.SetActive(false);
			makePriceLabel.gameObject.SetActive(false);
			makePriceLabel.text = "[fbff96]合成总花费：[-]";

			// The button's object name is set to an action key (putequip, showcomeform or
			// makeequip) alongside its label. Items found in allEquipID show their count and an
			// equip action. Unowned items offer the recipe if dict_EquipItemConfig has them, and
			// the source view if it does not.
			if(MainPlayer.mainPlayer.allEquipID.ContainsKey(int.Parse(sender.name)))
			{
				equipMakeItemCount.text = "[fbff96]数量： [-][5cff46]" + MainPlayer.mainPlayer.allEquipID[int.Parse(sender.name)] + "[-][fbff96] 件[-]";
				equipMakeItemButton.gameObject.transform.Find ("Label").GetComponent<UILabel>().text = "装 备";
				equipMakeItemButton.name = "putequip";
			}
			else
			{
				if(!BaseData.dict_EquipItemConfig.ContainsKey(int.Parse(sender.name)))
				{
					equipMakeItemCount.text = "[fbff96]数量： [-][5cff46]0[-][fbff96] 件[-]";
					equipMakeItemButton.gameObject.transform.Find ("Label").GetComponent<UILabel>().text = "显示来源";
					equipMakeItemButton.name = "showcomeform";
				}
				else
				{
					equipMakeItemCount.text = "[fbff96]数量： [-][5cff46]0[-][fbff96] 件[-]";
					equipMakeItemButton.gameObject.transform.Find ("Label").GetComponent<UILabel>().text = "合成公式";
					equipMakeItemButton.name = "makeequip";	
				}
			}

			//显示属性加成
			equipMakeItemDes.text = string.Empty;
			// The same base-stat listing as the unstrengthened case is used here, rebuilt from
			// empty so earlier text does not carry over.
			if(temp.add_hpmax != 0)
			{
				equipMakeItemDes.text += "生命上限 :" + temp.add_hpmax + "\n";
			}
			if(temp.add_physicalAttack != 0)
			{
				equipMakeItemDes.text += "物理攻击 :" + temp.add_physicalAttack + "\n";
			}
			if(temp.add_magicAttack != 0)
			{
				equipMakeItemDes.text += "法术攻击 :" + temp.add_magicAttack + "\n";
			}
			if(temp.add_physicalDef != 0)
			{
				equipMakeItemDes.text += "物理防御 :" + temp.add_physicalDef + "\n";
			}
			if(temp.add_magicDef != 0)
			{
				equipMakeItemDes.text += "法术防御 :" + temp.add_magicDef + "\n";
			}
			if(temp.add_hit != 0)
			{
				equipMakeItemDes.text += "命中 :" + temp.add_hit + "\n";
			}
			if(temp.add_dodge != 0)
			{
				equipMakeItemDes.text += "闪避 :" + temp.add_dodge + "\n";
			}
			if(temp.add_crit != 0)
			{
				equipMakeItemDes.text += "暴击 :" + temp.add_crit + "\n";
			}
			if(temp.add_toughness != 0)
			{
				equipMakeItemDes.text += "韧性 :" + temp.add_toughness + "\n";
			}
			if(temp.add_attackspeed != 0)
			{
				equipMakeItemDes.text += "攻速 :" + temp.add_attackspeed + "\n";
			}

			makePanel.SetActive(true);
		}

		//新手引导处理
		if(MainPlayer.mainPlayer.guideStepCount == 39)
		{
			// The newbie-guide checks run in sequence, but each increment lands on a value no
			// later check matches (39→40, 83→84, 85→86, 87→88, 41→42), so at most one fires per
			// call. Steps 39, 83, 85 and 87 point at the make button, and step 41 points at the
			// strengthen-one button.
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(equipMakeItemButton.transform,equipMakeItemButton.transform.parent,MainPlayer.mainPlayer.guideStepCount);
			MainPlayer.mainPlayer.guideStepCount++;
		}
		if(MainPlayer.mainPlayer.guideStepCount == 83)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(equipMakeItemButton.transform,equipMakeItemButton.transform.parent,MainPlayer.mainPlayer.guideStepCount);
			MainPlayer.mainPlayer.guideStepCount++;
		}
		if(MainPlayer.mainPlayer.guideStepCount == 85)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(equipMakeItemButton.transform,equipMakeItemButton.transform.parent,MainPlayer.mainPlayer.guideStepCount);
			MainPlayer.mainPlayer.guideStepCount++;
		}
		if(MainPlayer.mainPlayer.guideStepCount == 87)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(equipMakeItemButton.transform,equipMakeItemButton.transform.parent,MainPlayer.mainPlayer.guideStepCount);
			MainPlayer.mainPlayer.guideStepCount++;
		}
		if(MainPlayer.mainPlayer.guideStepCount == 41)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(equipStrongOneButton.transform,equipStrongOneButton.transform.parent,41);
			MainPlayer.mainPlayer.guideStepCount++;
		}
	}

	//强化一键按钮
	void EquipStrongOneButtonClick( GameObject sender )
	{
		// The loading panel is shown before gameCore is messaged. EquipStrongModelCompleteView and
		// EquipStrongFail are the methods here that hide it again.
		Globe.SetLoadingPanelAtive();
		Globe.gameCore.SendMessage("EquipStrongController");
	}

	//强化多键按钮
	void EquipStrongMoreButtonClick( GameObject sender )
	{
		// This follows the same flow as the single strengthen button but sends
		// EquipStrongMoreController.
		Globe.SetLoadingPanelAtive();
		Globe.gameCore.SendMessage("EquipStrongMoreController");
	}

	//强化成功
	void EquipStrongModelCompleteView()
	{
		// The effect is spawned only if its prefab is loaded in allMagicObject. It appears at the
		// quality frame's position, with its local rotation zeroed and a setTime component whose
		// life is set to 3.
		if(Globe.allMagicObject.ContainsKey("T230099"))
		{
			GameObject tempObj = Instantiate(Globe.allMagicObject["T230099"],equipStrongQuality.transform.position, equipStrongQuality.transform.rotation) as GameObject ;//生成对象
			tempObj.transform.localEulerAngles = new Vector3(0,0,0);
			tempObj.AddComponent<setTime>();
			tempObj.GetComponent<setTime>().life = 3;
		}

		// The evolution button starts white and turns grey as soon as any of the four slots is
		// below quality × 10. This test uses quality × 10 without the cap of 99 applied further
		// down.
		leftPanelEvolutionButton.GetComponent<UIButton>().defaultColor = new Color(1f,1f,1f,1f);
		for(int i = 0 ; i < 4 ; i++)
		{
			if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i] < MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality * 10)
			{
				leftPanelEvolutionButton.GetComponent<UIButton>().defaultColor = new Color(0.537f,0.537f,0.537f,1f);
				break;
			}
		}

		leftPanelTacticalLabel.text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].tactical.ToString();
		// The attribute text is rebuilt only while its panel is visible. The experience
		// denominator comes from dict_petUpLevelExp, keyed by the pet's current level.
		if(attributePanel.activeSelf)
		{
			attributeLabel.text = "[fbff96]经验：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].exp + "/" + 
				BaseData.dict_petUpLevelExp[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle] +
					"[fbff96]\n血量上限：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].maxHP +
					"[fbff96]\n物理攻击：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].physicalAttack +
					"[fbff96]\n物理防御：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].physicalDef +
					"[fbff96]\n法术攻击：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].magicAttack +
					"[fbff96]\n法术防御：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].magicDef +
					"[fbff96]\n命中：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].hit +
					"[fbff96]\n闪避：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].miss +
					"[fbff96]\n暴击：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].crit +
					"[fbff96]\n韧性：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].toughness +
					"[fbff96]\n攻速：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].attackSpeed;
		}

		// The slot and its level are recomputed from makeEquipId, which MakeEquip stored, so the
		// panel reflects the slot's level as it stands now.
		int Curstrong = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[int.Parse(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].itemType.ToString().Substring(3,1)) - 1];
		Globe.SetLoadingPanelInAtive();
		int MaxStrongLv = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality * 10;
		//如果是经理级宠物就改为99级上限
		if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 10)
		{
			// The cap follows the same rule as in MakeEquip: quality × 10, except 99 for quality
			// 10.
			MaxStrongLv = 99;
		}
		equipStrongLv.text = "[fbff96]强化： [-][ff4200] " + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[int.Parse(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].itemType.ToString().Substring(3,1)) - 1] + "/" + MaxStrongLv;

		//如果是强化成功
		int statLineCount = 0;
		// Unlike MakeEquip, bonus lines are shown here whatever the level, so row Curstrong is
		// read even at level 0. statLineCount counts the lines for the padding below.
		equipStrongDes.text = string.Empty;
		if(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_hpmax != 0)
		{
			equipStrongDes.text += "生命上限 :" + BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_hpmax + "[0cff00]+" + Mathf.CeilToInt(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_hpmax * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
			statLineCount++;
		}
		if(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_physicalAttack != 0)
		{
			equipStrongDes.text += "物理攻击 :" + BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_physicalAttack + "[0cff00]+" + Mathf.CeilToInt(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_physicalAttack * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
			statLineCount++;
		}
		if(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_magicAttack != 0)
		{
			equipStrongDes.text += "法术攻击 :" + BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_magicAttack + "[0cff00]+" + Mathf.CeilToInt(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_magicAttack * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
			statLineCount++;
		}
		if(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_physicalDef != 0)
		{
			equipStrongDes.text += "物理防御 :" + BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_physicalDef + "[0cff00]+" + Mathf.CeilToInt(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_physicalDef * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]"+ "\n";
			statLineCount++;
		}
		if(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_magicDef != 0)
		{
			equipStrongDes.text += "法术防御 :" + BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_magicDef + "[0cff00]+" + Mathf.CeilToInt(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_magicDef * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
			statLineCount++;
		}
		if(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_hit != 0)
		{
			equipStrongDes.text += "命中 :" + BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_hit + "[0cff00]+" + Mathf.CeilToInt(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_hit * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
			statLineCount++;
		}
		if(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_dodge != 0)
		{
			equipStrongDes.text += "闪避 :" + BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_dodge + "[0cff00]+" + Mathf.CeilToInt(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_dodge * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
			statLineCount++;
		}
		if(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_crit != 0)
		{
			equipStrongDes.text += "暴击 :" + BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_crit + "[0cff00]+" + Mathf.CeilToInt(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_crit * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
			statLineCount++;
		}
		if(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_toughness != 0)
		{
			equipStrongDes.text += "韧性 :" + BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_toughness + "[0cff00]+" + Mathf.CeilToInt(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_toughness * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
			statLineCount++;
		}
		if(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_attackspeed != 0)
		{
			equipStrongDes.text += "攻速 :" + BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_attackspeed + "[0cff00]+" + Mathf.CeilToInt(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].add_attackspeed * (BaseData.dict_ietmStrongConfig[Curstrong].add_rate - 1))+ "[-]" + "\n";
			statLineCount++;
		}
		// The description is padded to four lines when one to three stats were listed, so two
		// lines get two extra newlines. Zero, four or more lines get no padding.
		if(statLineCount == 3)
		{
			equipStrongDes.text += "\n";
		}
		else if(statLineCount == 2)
		{
			equipStrongDes.text += "\n\n";
		}
		else if(statLineCount == 1)
		{
			equipStrongDes.text += "\n\n\n";
		}
		// The enable and price rule is the same as in MakeEquip and uses the next level's
		// cost_rate.
		if(Curstrong < MaxStrongLv)
		{
			equipStrongOneButton.isEnabled = true;
			equipStrongMoreButton.isEnabled = true;
			equipStrongPrice.text = Mathf.Ceil(BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].itemPrice * BaseData.dict_ietmStrongConfig[Curstrong + 1].cost_rate).ToString();
		}
		else
		{
			equipStrongOneButton.isEnabled = false;
			equipStrongMoreButton.isEnabled = false;
			equipStrongPrice.text = "- -";
		}

		// Every star object for the strengthened slot is hidden first, since each slot has its own
		// list. ShowStrongStar then receives the slot index and its current level. A makeEquipPos
		// outside 0 to 3 hides nothing.
		if(MainPlayer.mainPlayer.makeEquipPos == 0)
		{
			for(int i = 0 ; i < strongGradeStar1.Count ; i++)
			{
				strongGradeStar1[i].gameObject.SetActive(false);
			}
		}
		else if(MainPlayer.mainPlayer.makeEquipPos == 1)
		{
			for(int i = 0 ; i < strongGradeStar2.Count ; i++)
			{
				strongGradeStar2[i].gameObject.SetActive(false);
			}
		}
		else if(MainPlayer.mainPlayer.makeEquipPos == 2)
		{
			for(int i = 0 ; i < strongGradeStar3.Count ; i++)
			{
				strongGradeStar3[i].gameObject.SetActive(false);
			}
		}
		else if(MainPlayer.mainPlayer.makeEquipPos == 3)
		{
			for(int i = 0 ; i < strongGradeStar4.Count ; i++)
			{
				strongGradeStar4[i].gameObject.SetActive(false);
			}
		}
		ShowStrongStar(MainPlayer.mainPlayer.makeEquipPos,MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[MainPlayer.mainPlayer.makeEquipPos]);

		// Guide step 42 points at the strengthening panel's close button, advances the step and
		// re-enables scrollView.
		if(MainPlayer.mainPlayer.guideStepCount == 42)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(equipStrongCloseButton.transform,equipStrongCloseButton.transform.parent,42);
			MainPlayer.mainPlayer.guideStepCount ++;
			scrollView.enabled = true;
		}
		// The red marks are rechecked for the selected pet once the slot's level and labels are
		// refreshed.
		OnlyOneCheckRedMark(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet]);
	}

	//制作装备关闭按钮
	void EquipMakeCloseButtonClick( GameObject sender )
	{
		// Closing the make panel hides the get panel as well.
		makePanel.SetActive(false);
		getPanel.SetActive(false);
	}

	//强化火花
	void EquipStrongFail()
	{
		// The loading panel is hidden first, then effect T230100 is spawned in the same way as the
		// success effect, and only if its prefab is loaded.
		Globe.SetLoadingPanelInAtive();
		if(Globe.allMagicObject.ContainsKey("T230100"))
		{
			GameObject tempObj = Instantiate(Globe.allMagicObject["T230100"],equipStrongQuality.transform.position, equipStrongQuality.transform.rotation) as GameObject ;//生成对象
			tempObj.transform.localEulerAngles = new Vector3(0,0,0);
			tempObj.AddComponent<setTime>();
			tempObj.GetComponent<setTime>().life = 3;
		}
	}
}
