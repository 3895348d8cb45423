/*
 * Handles equipment crafting, evolution and grading or summoning in the pet bag, working on the
 * pet chosen by petBagCurrentSelectPet. The equip button's object name selects its mode. On
 * "makeequip" it opens the crafting detail, fills up to four requirement slots with owned/needed
 * counts, and collects the missing intermediate equipment in middleTempId. It also sums the gold
 * price, then renames itself "makeequipsubmit" so the next click sends the craft request. Clicking
 * an intermediate slot opens a lower panel listing that item's own materials, scaled by how many
 * are missing. The success handlers redraw stats, tactical value, equipment and skill tints, and
 * move the new-player guide on.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using _BaseData;
using _BaseConfig;
public partial class PetBagView : MonoBehaviour
{

	private void EquipMakeItemButtonClick(GameObject sender){
		// Only "makeequip" does local work. Renaming the button means the next click submits the
		// craft.
		if( equipMakeItemButton.name == "makeequip"){
			equipMakeItemButton.name = "makeequipsubmit";
			equipMakeItemButton.gameObject.transform.Find("Label").GetComponent<UILabel>().text = "合成&装备";
			makePanelTween.ResetToBeginning();
			makeDataPanelTween.ResetToBeginning();
			makePanelTween.PlayForward();
			makeDataPanelTween.PlayForward();

			ItemDataConfig	itemDataConfig = BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId];
			// The pet level must reach itemLv; otherwise the button is disabled and the label
			// shows the required level.
			if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle >= itemDataConfig.itemLv){
				equipMakeItemLabel.text = "装备后绑定，不可拆卸。";
			}else{
				equipMakeItemLabel.text = "需要宠物等级：" + itemDataConfig.itemLv;
				equipMakeItemButton.isEnabled = false;
			}
			makeDataPanel.SetActive(true);
			makePanelCloseButton.SetActive(false);
			makeDataQuality.spriteName = itemDataConfig.itemQuality.ToString();
			makeDataIcon.spriteName = itemDataConfig.itemIcon.ToString();
			// Qualities 1 to 5 each get their own NGUI color tag, 6 to 10 share one, and any other
			// quality leaves the name label unchanged.
			switch(itemDataConfig.itemQuality)
			{
				case 1:
					makeDataName.text = "[ffffff]" + itemDataConfig.itemName + "[-]";
					break;
				case 2:
					makeDataName.text = "[00f900]" + itemDataConfig.itemName + "[-]";
					break;
				case 3:
					makeDataName.text = "[2b84e2]" + itemDataConfig.itemName + "[-]";
					break;
				case 4:
					makeDataName.text = "[ed3aed]" + itemDataConfig.itemName + "[-]";
					break;
				case 5:
					makeDataName.text = "[fb6c03]" + itemDataConfig.itemName + "[-]";
					break;
				case 6:
					makeDataName.text = "[ff250e]" + itemDataConfig.itemName + "[-]";
					break;
				case 7:
					makeDataName.text = "[ff250e]" + itemDataConfig.itemName + "[-]";
					break;
				case 8:
					makeDataName.text = "[ff250e]" + itemDataConfig.itemName + "[-]";
					break;
				case 9:
					makeDataName.text = "[ff250e]" + itemDataConfig.itemName + "[-]";
					break;
				case 10:
					makeDataName.text = "[ff250e]" + itemDataConfig.itemName + "[-]";
					break;
				default:
				break;
			}
			makeDataItemQuality.spriteName = itemDataConfig.itemQuality.ToString();
			makeDataItemIcon.spriteName = itemDataConfig.itemIcon.ToString();

			int count = 0;
			int totalPrice = 0;
			// middleTempId is reused between opens and is cleared so shortfalls from the previous
			// recipe are dropped.
			if(middleTempId.Count != 0){
				middleTempId.Clear();
			}
			// All four slots are hidden first. The loop below shows one slot per requirement in
			// order, so count has to stay below four.
			for(int i = 0; i < 4; i++){
				makeDataQualityList[i].gameObject.SetActive(false);
				makeDataTypeList[i].gameObject.SetActive(false);
				makeDataIconList[i].gameObject.SetActive(false);
				makeDataItemCountList[i].gameObject.SetActive(false);
			}
			// The total starts at the recipe's own price. Only missing intermediate equipment adds
			// to it; base materials add nothing.
			totalPrice += BaseData.dict_EquipItemConfig[MainPlayer.mainPlayer.makeEquipId].price;
			foreach(KeyValuePair<int,int>	kvpNeed in BaseData.dict_EquipItemConfig[MainPlayer.mainPlayer.makeEquipId].equipItemNeed){
				// An id that is not in the equipment config is a base material: its count turns
				// red when short, and its collider is turned off so it cannot be clicked.
				if(BaseData.dict_EquipItemConfig.ContainsKey(kvpNeed.Key) == false){
					//该消耗的材料中是基础材料
					//玩家拥有的材料足够
					if(MainPlayer.mainPlayer.allEquipID.ContainsKey(kvpNeed.Key) == true){
						if(MainPlayer.mainPlayer.allEquipID[kvpNeed.Key] >= kvpNeed.Value ){
							makeDataItemCountList[count].text = MainPlayer.mainPlayer.allEquipID[kvpNeed.Key] + "/" + kvpNeed.Value;
						}else{
							makeDataItemCountList[count].text = "[ff0000]" + MainPlayer.mainPlayer.allEquipID[kvpNeed.Key] + "[-]/" + kvpNeed.Value;
						}
					}else{
						makeDataItemCountList[count].text = "[ff0000]"+"0"+"[-]/" + kvpNeed.Value;
					}
					if(makeDataQualityList[count].GetComponent<BoxCollider>().enabled == true){
						makeDataQualityList[count].GetComponent<BoxCollider>().enabled = false;
					}
				}else{
					if(kvpNeed.Key != 0){
						//该消耗的材料中是装备
						if(makeDataQualityList[count].GetComponent<BoxCollider>().enabled == false){
							makeDataQualityList[count].GetComponent<BoxCollider>().enabled = true;
						}
						//玩家拥有的材料不够
						if(MainPlayer.mainPlayer.allEquipID.ContainsKey(kvpNeed.Key) == true){
							if(MainPlayer.mainPlayer.allEquipID[kvpNeed.Key] < kvpNeed.Value ){
								// Example: a recipe priced 100 needs two of an equipment priced
								// 40, and one is owned. This records {id: 1} and adds 40, for a
								// total of 140.
								middleTempId.Add(kvpNeed.Key,kvpNeed.Value - MainPlayer.mainPlayer.allEquipID[kvpNeed.Key]);
								makeDataItemCountList[count].text = "[ff0000]" + MainPlayer.mainPlayer.allEquipID[kvpNeed.Key] + "[-]/" + kvpNeed.Value;
								totalPrice += BaseData.dict_EquipItemConfig[kvpNeed.Key].price * (kvpNeed.Value - MainPlayer.mainPlayer.allEquipID[kvpNeed.Key]);

							}else{
								makeDataItemCountList[count].text = MainPlayer.mainPlayer.allEquipID[kvpNeed.Key] + "/" + kvpNeed.Value;
							}
						}else{
							// None owned: the whole required amount is missing and is charged in
							// full.
							middleTempId.Add(kvpNeed.Key,kvpNeed.Value);
							makeDataItemCountList[count].text = "[ff0000]"+"0"+"[-]/" + kvpNeed.Value;
							totalPrice += BaseData.dict_EquipItemConfig[kvpNeed.Key].price * (kvpNeed.Value );
						}
					}
				}
				makeDataQualityList[count].gameObject.SetActive(true);
				makeDataQualityList[count].spriteName = BaseData.dict_ItemData[kvpNeed.Key].itemQuality.ToString();
				makeDataIconList[count].gameObject.SetActive(true);
				makeDataIconList[count].spriteName = BaseData.dict_ItemData[kvpNeed.Key].itemIcon.ToString();
				// The icon and quality sprites are named with the requirement id, which
				// MakeMiddleEquipClick parses back.
				makeDataIconList[count].name = kvpNeed.Key.ToString();
				makeDataItemCountList[count].gameObject.SetActive(true);
				//记录制作物品的需求id
				makeDataQualityList[count].name = kvpNeed.Key.ToString();
				// The type marker shows when itemType's first digit is "2"; only the reset loop
				// above turns it off.
				if(BaseData.dict_ItemData[kvpNeed.Key].itemType.ToString().Substring(0,1) == "2"){
					makeDataTypeList[count].SetActive(true);
				}
				count++;
			}
			MainPlayer.mainPlayer.equipMakeRecipe = middleTempId;
			// Crafting is enabled only when IsEquipCanMake passes, gold covers totalPrice and the
			// pet level is met.
			if(IsEquipCanMake(MainPlayer.mainPlayer.makeEquipId) == true && MainPlayer.mainPlayer.charGoldCoinCount >= totalPrice && MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle >= itemDataConfig.itemLv){
					equipMakeItemButton.isEnabled = true;
			}else{
					equipMakeItemButton.isEnabled = false;
			}
			makePrice.gameObject.SetActive(true);
			makePriceIcon.gameObject.SetActive(true);
			makePriceLabel.gameObject.SetActive(true);
			makePrice.text = totalPrice.ToString();
			// Stored on MainPlayer together with equipMakeRecipe, so both stay available after
			// this click.
			MainPlayer.mainPlayer.makeEquipPrice = totalPrice;
		}
		else if(equipMakeItemButton.name == "putequip"){
			Globe.LoadingPanel.SetActive(true);
			Globe.gameCore.SendMessage("PutEquipController");
		}
		else if(equipMakeItemButton.name == "makeequipsubmit")
		{
			Globe.LoadingPanel.SetActive(true);
			Globe.gameCore.SendMessage("MakeEquipController");
		}
		else if(equipMakeItemButton.name == "strongquip"){
			Globe.LoadingPanel.SetActive(true);
			Globe.gameCore.SendMessage("EquipStrongController");
		}
		else if(equipMakeItemButton.name == "showcomeform"){
			Show_GetAdv(equipMakeItemIcon.gameObject);
		}
	}

	/// <summary>
	/// 中转层被点击事件
	/// </summary>
	/// <param name="sender">制作装备的材料.</param>
	private void MakeMiddleEquipClick(GameObject sender){
		makeEquipUnderPanel.SetActive(true);
		// sender.name is the requirement id put on the slot by EquipMakeItemButtonClick. It must
		// be a key in the item config, the equipment config and the current recipe's needs.
		ItemDataConfig	itemDataConfig = BaseData.dict_ItemData[int.Parse(sender.name)];
		switch(itemDataConfig.itemQuality)
		{
			case 1:
				underPanelMiddleEquipName.text = "[ffffff]" + itemDataConfig.itemName + "[-]";
				break;
			case 2:
				underPanelMiddleEquipName.text = "[00f900]" + itemDataConfig.itemName + "[-]";
				break;
			case 3:
				underPanelMiddleEquipName.text = "[2b84e2]" + itemDataConfig.itemName + "[-]";
				break;
			case 4:
				underPanelMiddleEquipName.text = "[ed3aed]" + itemDataConfig.itemName + "[-]";
				break;
			case 5:
				underPanelMiddleEquipName.text = "[fb6c03]" + itemDataConfig.itemName + "[-]";
				break;
			case 6:
				underPanelMiddleEquipName.text = "[ff250e]" + itemDataConfig.itemName + "[-]";
				break;
			case 7:
				underPanelMiddleEquipName.text = "[ff250e]" + itemDataConfig.itemName + "[-]";
				break;
			case 8:
				underPanelMiddleEquipName.text = "[ff250e]" + itemDataConfig.itemName + "[-]";
				break;
			case 9:
				underPanelMiddleEquipName.text = "[ff250e]" + itemDataConfig.itemName + "[-]";
				break;
			case 10:
				underPanelMiddleEquipName.text = "[ff250e]" + itemDataConfig.itemName + "[-]";
				break;
			default:
			break;
		}
		underPanelMakeEquipQuality.spriteName = BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].itemQuality.ToString();
		underPanelMakeEquipIcon.spriteName = BaseData.dict_ItemData[MainPlayer.mainPlayer.makeEquipId].itemIcon.ToString();
		underPanelMiddleEquipQuality.spriteName = itemDataConfig.itemQuality.ToString();
		underPanelMiddleEquipIcon.spriteName = itemDataConfig.itemIcon.ToString();
		underPanelMiddleEquipQuality2.spriteName = itemDataConfig.itemQuality.ToString();
		underPanelMiddleEquipIcon2.spriteName = itemDataConfig.itemIcon.ToString();


		//子装备的数量
		for(int i = 0; i < 4; i++)
		{
			underPanelUnderEquipQualityList[i].gameObject.SetActive(false);
			underPanelUnderEquipIconList[i].gameObject.SetActive(false);
			underPanelUnderEquipCount[i].gameObject.SetActive(false);

		}
		int count = 0;
		int needCount = 0;
		// needCount is how many of this intermediate are still missing, never below 0: needing 3
		// and owning 1 gives 2.
		if(MainPlayer.mainPlayer.allEquipID.ContainsKey(int.Parse(sender.name)) == false){
			needCount = BaseData.dict_EquipItemConfig[MainPlayer.mainPlayer.makeEquipId].equipItemNeed[int.Parse(sender.name)];
		}else{
			needCount = Math.Max(0, BaseData.dict_EquipItemConfig[MainPlayer.mainPlayer.makeEquipId].equipItemNeed[int.Parse(sender.name)] - MainPlayer.mainPlayer.allEquipID[int.Parse(sender.name)]);
		}
		foreach( KeyValuePair<int,int> kvpNeed in BaseData.dict_EquipItemConfig[int.Parse(sender.name)].equipItemNeed ){
			if(MainPlayer.mainPlayer.allEquipID.ContainsKey(kvpNeed.Key) == true){
				// Each target is the per-unit amount times needCount: 4 per unit with needCount 2
				// shows x/8, in red while fewer than 8 are owned.
				if(MainPlayer.mainPlayer.allEquipID[kvpNeed.Key] < kvpNeed.Value * needCount ){
					underPanelUnderEquipCount[count].text = "[ff0000]" + MainPlayer.mainPlayer.allEquipID[kvpNeed.Key] + "[-]/" + kvpNeed.Value * needCount;
				}else{
					underPanelUnderEquipCount[count].text = MainPlayer.mainPlayer.allEquipID[kvpNeed.Key] + "/" + kvpNeed.Value * needCount;
				}
			}else{
				underPanelUnderEquipCount[count].text = "[ff0000]" + "0" + "[-]/" + kvpNeed.Value*needCount;
			}
			underPanelUnderEquipQualityList[count].gameObject.SetActive(true);
			underPanelUnderEquipQualityList[count].spriteName = BaseData.dict_ItemData[kvpNeed.Key].itemQuality.ToString();
			underPanelUnderEquipIconList[count].gameObject.SetActive(true);
			underPanelUnderEquipIconList[count].spriteName = BaseData.dict_ItemData[kvpNeed.Key].itemIcon.ToString();
			underPanelUnderEquipIconList[count].name = kvpNeed.Key.ToString();
			underPanelUnderEquipCount[count].gameObject.SetActive(true);
			count++;
		}
	}

	private void MakeDataPanelCloseButtonClick(GameObject sender){
		makePanel.SetActive(false);
		makeDataPanel.SetActive(false);
		getPanel.SetActive(false);
	}

	/// <summary>
	/// Closes every crafting layer. ReturnMiddleDataPanel closes only the lower layer and leaves
	/// the detail panel open.
	/// </summary>
	private void CloseUnderPanel(GameObject sender){
		makeEquipUnderPanel.SetActive(false);
		makePanel.SetActive(false);
		makeDataPanel.SetActive(false);
		getPanel.SetActive(false);
	}

	private void ReturnMiddleDataPanel(GameObject sender){
		makeEquipUnderPanel.SetActive(false);
	}

	private void PutOrMakeEquipSucceed(){

		// Used after both equipping and crafting: hides the loading panel and closes whichever
		// crafting layers are open before the pet is redrawn.
		Globe.LoadingPanel.SetActive(false);
		//这两个界面可能会出现
		makeEquipUnderPanel.SetActive(false);
		makePanel.SetActive(false);
		makeDataPanel.SetActive(false);

		// The slot at makeEquipPos is drawn normally again and its invalid marker is hidden.
		leftPanelEquipList[MainPlayer.mainPlayer.makeEquipPos].color = Color.white;
		leftPanelEquipIconList[MainPlayer.mainPlayer.makeEquipPos].color = Color.white;
		leftPanelEquipIsInValid[MainPlayer.mainPlayer.makeEquipPos].gameObject.SetActive(false);
		// The stats text is rebuilt only while the attribute panel is visible.
		if(attributePanel.activeSelf){
			attributeLabel.text = "[fbff96]经验：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].exp + "/" + BaseData.dict_petUpLevelExp[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle] +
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
		leftPanelTacticalLabel.text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].tactical.ToString();
		ShowEquip();
		//新手______（4）给宠物穿戴第二件装备
		if(MainPlayer.mainPlayer.guideStepCount == 40){
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(leftPanelEquipList[1].transform,leftPanelEquipList[1].transform.parent,40);
			MainPlayer.mainPlayer.guideStepCount += 1;
		}
		//--------------------------新手(6).给宠物穿戴第三件装备
		if(MainPlayer.mainPlayer.guideStepCount == 84){
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(leftPanelEquipList[2].transform,leftPanelEquipList[2].transform.parent,MainPlayer.mainPlayer.guideStepCount);
			MainPlayer.mainPlayer.guideStepCount += 1;
		}
		//--------------------(7)给宠物穿戴第四件装备
		if(MainPlayer.mainPlayer.guideStepCount == 86){
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(leftPanelEquipList[3].transform,leftPanelEquipList[3].transform.parent,MainPlayer.mainPlayer.guideStepCount);
			MainPlayer.mainPlayer.guideStepCount += 1;
		}
		//---------------------------新手（8）点击战斗返回主城（新手结束）
		if(MainPlayer.mainPlayer.guideStepCount == 88){
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(returnButton.transform,returnButton.transform.parent,MainPlayer.mainPlayer.guideStepCount);
			MainPlayer.mainPlayer.guideStepCount += 1;
		}
		CheckPetRedIdentification();
	}

	private void EvolutionButtonClick(GameObject sender){
		Globe.LoadingPanel.SetActive(true);
		// The request is sent only when all four equipment slots are filled and quality is below
		// 10.
		if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[0] != 0 &&
		   MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[1] != 0 &&
		   MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[2] != 0 &&
		   MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[3] != 0 &&
		   MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality < 10){
			Globe.gameCore.SendMessage("EvolutionController");
		}
	}

	private void EvolutionSucceed(){
		Globe.LoadingPanel.SetActive(false);
		// The effect is created only if that effect object has been loaded, and setTime gives it a
		// life of 3 seconds.
		if(Globe.allMagicObject.ContainsKey("T230101")){
			GameObject upLevel = (GameObject)Instantiate(Globe.allMagicObject["T230101"],leftPanelEvolutionButton.transform.position,leftPanelEvolutionButton.transform.rotation);
			upLevel.transform.localEulerAngles = new Vector3(0,0,0);
			upLevel.AddComponent<setTime>();
			upLevel.GetComponent<setTime>().life = 3.0f;
		}
		if(attributePanel.activeSelf){
			attributeLabel.text = "[fbff96]经验：[-]" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].exp + "/" + BaseData.dict_petUpLevelExp[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle] +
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
		leftPanelTacticalLabel.text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].tactical.ToString();
		//刷新主宠物卡牌图片
		leftPanelPetCard.GetComponent<InitPetCardView>().InitPetCard(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].name,
		MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality,
		MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].property,
		MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].petModel,
		MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade,
		MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle);
		for(int i = 0; i < BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].skillList.Count;i++){
			if(i < BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].skillList.Count){
				leftPanelSkillList[i].gameObject.SetActive(true);
			}else{
				leftPanelSkillList[i].gameObject.SetActive(false);
			}
			leftPanelSkillIconList[i].spriteName = GameData.DictSkillTemplate[BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].skillList[i]].Icon1.ToString();
			// A quality q from 2 to 5 lights the first q-1 skills; for example, quality 3 lights
			// skills 0 and 1 and darkens the rest. Quality 1 darkens all skills and any quality
			// above 5 lights all.
			if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 1){
				leftPanelSkillList[i].color = Color.black;
				leftPanelSkillIconList[i].color = Color.black;
			}else if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 2){
				if(i == 0){
					leftPanelSkillList[i].color = Color.white;
					leftPanelSkillIconList[i].color = Color.white;
				}else{
					leftPanelSkillList[i].color = Color.black;
					leftPanelSkillIconList[i].color = Color.black;
				}
			}else if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 3){
				if(i < 2){
					leftPanelSkillList[i].color = Color.white;
					leftPanelSkillIconList[i].color = Color.white;
				}else{
					leftPanelSkillList[i].color = Color.black;
					leftPanelSkillIconList[i].color = Color.black;
				}
			}else if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 4){
				if(i < 3){
					leftPanelSkillList[i].color = Color.white;
					leftPanelSkillIconList[i].color = Color.white;
				}else{
					leftPanelSkillList[i].color = Color.black;
					leftPanelSkillIconList[i].color = Color.black;
				}
			}else if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 5){
				if(i < 4){
					leftPanelSkillList[i].color = Color.white;
					leftPanelSkillIconList[i].color = Color.white;
				}else{
					leftPanelSkillList[i].color = Color.black;
					leftPanelSkillIconList[i].color = Color.black;
				}
			}else{
				leftPanelSkillList[i].color = Color.white;
				leftPanelSkillIconList[i].color = Color.white;

			}
		}
		// All four equipment slots become clickable again before ShowEquip redraws them.
		for(int i = 0; i < 4; i++){
			leftPanelEquipList[i].gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		ShowEquip();
		foreach(GameObject go in petItemList){
			// Pet list entries have a two-character prefix before the pet key; only the entry for
			// the selected pet is refreshed.
			if(go.name.Substring(2,go.name.Length - 2) == MainPlayer.mainPlayer.petBagCurrentSelectPet.ToString()){
				go.GetComponent<InitPetItemView>().InitPetItem(
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].id,
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].name,
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].petIcon,
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality,
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade,
				true,
				false,
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle,
				0
				);
			}
		}
		// After evolving, the evolve button is hidden and the quality-up view opens.
		leftPanelEvolutionButton.gameObject.SetActive(false);
		OpenPetpinzhiUpView();
		OnlyOneCheckRedMark(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet]);

	}
	public void OpenPetpinzhiUpView(){
		petpinzhiUp_obj.SetActive(true);
		petpinzhiUp_obj.GetComponent<PetpinzhiUpView>().InitPetpinjieUpView();
	}
	private void AddGradeButtonClick(GameObject sender){
		// A pet already in allPetCard is graded up; otherwise the action is a summon. The state is
		// set before SendMessage so the controller sees it.
		if(MainPlayer.mainPlayer.allPetCard.ContainsKey(MainPlayer.mainPlayer.petBagCurrentSelectPet)){
			MainPlayer.mainPlayer.callOrGradeState = CallOrAddGradeState.AddGrade;
		}else{
			MainPlayer.mainPlayer.callOrGradeState = CallOrAddGradeState.Call;
		}
		Globe.gameCore.SendMessage("CallOrAddGradeController");
		Globe.LoadingPanel.SetActive(true);
	}
}
