/*
 * Refreshes the pet bag after two kinds of server result: a pet's grade going up, and a pet being
 * summoned. Both flows read the selected card through MainPlayer.mainPlayer.petBagCurrentSelectPet
 * as a key into allPetCard. They then redraw the left panel's card, the stat text, the stone count
 * and the grade-up button state, and the matching list item. The grade-up flow also fills a
 * before/after comparison panel, with the "before" column taken from petBagcurrentpetOri. Both
 * flows, and the grade-up close handler, advance fixed new-player guide steps stored in
 * guideStepCount. The attribute panel handlers show or hide the same stat text on demand.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using LitJson;
using System.Xml.Serialization;

public partial class PetBagView : MonoBehaviour 
{
	
	#region 公共方法
	#region 升阶成功完成召唤请求
	/// <summary>
	/// Adds the grade succeed.
	/// </summary>
	void AddGradeSucceed()
	{
		// Shows the left panel again and hides the global loading overlay before anything is
		// redrawn.
		leftPanel.SetActive(true);
		Globe.LoadingPanel.SetActive(false);
		//治愈特效
		if(Globe.allMagicObject.ContainsKey("T230098"))
		{
			// The effect is spawned only when its key is in Globe.allMagicObject, so a missing
			// prefab skips the effect without error. It is placed at the card's world transform,
			// then its local rotation is reset to zero.
			GameObject magicObj = (GameObject)Instantiate(Globe.allMagicObject["T230098"],
				leftPanelPetCard.transform.position,
				leftPanelPetCard.transform.rotation);
			magicObj.transform.localEulerAngles = new Vector3(0,0,0);
			magicObj.AddComponent<setTime>();
			magicObj.GetComponent<setTime>().life = 3f;
		}
		// The whole card, label, button and list refresh depends on the selected key existing in
		// allPetCard.
		if (MainPlayer.mainPlayer.allPetCard.ContainsKey(MainPlayer.mainPlayer.petBagCurrentSelectPet))
		{
			leftPanelPetCard.GetComponent<InitPetCardView>().InitPetCard(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].name, 
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality,
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].property, 
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].petModel, 
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade,
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle);
			
			leftPanelTacticalLabel.text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].tactical.ToString();
			
			// Experience is shown as current exp over dict_petUpLevelExp for the pet's current
			// level. For example, 120 exp at level 5 shows "120/" followed by the table value for
			// 5. The [fbff96]…[-] pairs are NGUI colour tags that colour only the captions.
			attributeLabel.text = "[fbff96]经验：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].exp + 
				"/" + _BaseData.BaseData.dict_petUpLevelExp[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle] +
				"[fbff96]\n血量上限：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].maxHP +
					"[fbff96]\n物理攻击：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].physicalAttack + 
					"[fbff96]\n物理防御：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].physicalDef +
					"[fbff96]\n法术攻击：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].magicAttack +
					"[fbff96]\n法术防御：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].magicDef +
					"[fbff96]\n命中：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].hit + 
					"[fbff96]\n闪避：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].miss +
					"[fbff96]\n暴击：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].crit +
					"[fbff96]\n韧性：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].toughness +
					"[fbff96]\n攻速：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].attackSpeed;
			
			
			//满阶
			if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade == 15)
			{
				// Grade 15 is treated as the cap: the button is disabled and the stone label reads
				// " - -", so dict_UpGradeStoneCount is never looked up for grade 15 here.
				leftCallPetOrAddGrade.isEnabled = false;
				leftPanelSoilStoneLabel.text =  " - -";
			}
			//未满阶
			else 
			{
				//有土灵石
				if (MainPlayer.mainPlayer.allEquipID.ContainsKey(_BaseData.BaseData.dict_PetConfig[
					MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].petStoneId))
				{
					//如果土灵石足够
					if (MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[
						MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].petStoneId] >= 
							_BaseData.BaseData.dict_UpGradeStoneCount[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade])
					{
						// The button is enabled only when the held count of this pet type's stone
						// is at least the count required for the current grade.
						leftCallPetOrAddGrade.isEnabled = true;
					}
					else
					{
						leftCallPetOrAddGrade.isEnabled = false;
					}
					// The stone item id comes from dict_PetConfig for the pet's type, and the
					// required count comes from dict_UpGradeStoneCount at the current grade. For
					// example, holding 8 with 10 required shows "8/10" and leaves the button
					// disabled.
					leftPanelSoilStoneLabel.text = MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[
						MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].petStoneId]  
							+ "/" + _BaseData.BaseData.dict_UpGradeStoneCount[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade];
				}
				//没土灵石
				else
				{
					leftCallPetOrAddGrade.isEnabled = false;
					// With no entry in allEquipID the held count is shown as 0 over the required
					// count, and the button stays disabled.
					leftPanelSoilStoneLabel.text = 0 + "/" + _BaseData.BaseData.dict_UpGradeStoneCount[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade];
				}
			}
			
			
			// List items are matched by name with the first two characters dropped. An item named
			// "0017" matches selected key 17, and only that item is redrawn with the new grade and
			// level.
			foreach(GameObject item in petItemList)
			{
				if (item.name.Substring(2, item.name.Length - 2) == MainPlayer.mainPlayer.petBagCurrentSelectPet.ToString())
				{
					item.GetComponent<InitPetItemView>().InitPetItem(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].id,
                    													MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].name, 
                    													 MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].petIcon, 
						MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade, true, false,
						MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle,0);
				}
			}
			
		}
		
		#region 升阶成功
		
		
		//升阶成功
		gradeUpBeforeLabel[0].text = MainPlayer.mainPlayer.petBagcurrentpetOri.grade.ToString();
		// Indices 0 to 10 hold grade, then ten stats, in the same order as gradeUpLabel below, so
		// the two label lists must stay aligned index for index.
		gradeUpBeforeLabel[1].text = MainPlayer.mainPlayer.petBagcurrentpetOri.maxHP.ToString();
		gradeUpBeforeLabel[2].text = MainPlayer.mainPlayer.petBagcurrentpetOri.physicalAttack.ToString();
		gradeUpBeforeLabel[3].text = MainPlayer.mainPlayer.petBagcurrentpetOri.physicalDef.ToString();
		gradeUpBeforeLabel[4].text = MainPlayer.mainPlayer.petBagcurrentpetOri.magicAttack.ToString();
		gradeUpBeforeLabel[5].text = MainPlayer.mainPlayer.petBagcurrentpetOri.magicDef.ToString();
		gradeUpBeforeLabel[6].text = MainPlayer.mainPlayer.petBagcurrentpetOri.hit.ToString();
		gradeUpBeforeLabel[7].text = MainPlayer.mainPlayer.petBagcurrentpetOri.miss.ToString();
		gradeUpBeforeLabel[8].text = MainPlayer.mainPlayer.petBagcurrentpetOri.crit.ToString();
		gradeUpBeforeLabel[9].text = MainPlayer.mainPlayer.petBagcurrentpetOri.toughness.ToString();
		gradeUpBeforeLabel[10].text = MainPlayer.mainPlayer.petBagcurrentpetOri.attackSpeed.ToString();
		
		
		// The "after" column reads allPetCard, so the card there must already hold the upgraded
		// values when this runs.
		gradeUpLabel[0].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade.ToString();
		gradeUpLabel[1].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].maxHP.ToString();
		gradeUpLabel[2].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].physicalAttack.ToString();
		gradeUpLabel[3].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].physicalDef.ToString();
		gradeUpLabel[4].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].magicAttack.ToString();
		gradeUpLabel[5].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].magicDef.ToString();
		gradeUpLabel[6].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].hit.ToString();
		gradeUpLabel[7].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].miss.ToString();
		gradeUpLabel[8].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].crit.ToString();
		gradeUpLabel[9].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].toughness.ToString();
		gradeUpLabel[10].text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].attackSpeed.ToString();
		
		
		// The loop is bounded by gradeUpLabel.Count but also indexes gradeUpBeforeLabel and
		// gradeUpSprite, so both need at least as many entries. Each arrow sprite sits 15 units
		// right of its before-label's right edge, and the after label sits 60 units past the
		// sprite. For example, a before-label at x=100 with width 40 puts the sprite at 155 and
		// the after label at 215.
		for (int gradeUplabelCount = 0;gradeUplabelCount < gradeUpLabel.Count;gradeUplabelCount++)
		{
			gradeUpSprite[gradeUplabelCount].transform.localPosition = new Vector3(gradeUpBeforeLabel[gradeUplabelCount].transform.localPosition.x + gradeUpBeforeLabel[gradeUplabelCount].width + 15,
				gradeUpSprite[gradeUplabelCount].transform.localPosition.y, 0);
			
			gradeUpLabel[gradeUplabelCount].transform.localPosition = new Vector3(gradeUpSprite[gradeUplabelCount].transform.localPosition.x + 60,
				gradeUpLabel[gradeUplabelCount].transform.localPosition.y, 0);
		}
		
		// The comparison panel is shown only after all its texts and positions are set.
		gradeUpSucceedObj.SetActive(true);
		
		
		
		// At guide step 23 the guide is pointed at this panel's close button and the step advances
		// to 24, which CloseGradeUpPanel checks. SendMessage invokes a method named
		// GuideController on gameCore's components.
		if (MainPlayer.mainPlayer.guideStepCount == 23)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(gradeUpCloseButton.transform,gradeUpCloseButton.transform.parent,23);
			MainPlayer.mainPlayer.guideStepCount ++;

			Globe.gameCore.SendMessage("GuideController");
		}
		#endregion
		// Runs last, after every panel update, and is passed the card read from allPetCard for the
		// selected key.
		OnlyOneCheckRedMark(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet]);
	}
	#endregion
	#region 关闭升阶面板
	/// <summary>
	/// Closes the grade up panel.
	/// </summary>
	/// <param name="sender">Sender.</param>
	void CloseGradeUpPanel(GameObject sender)
	{
		// Step 24 is the value left by the step-23 branch of AddGradeSucceed. Closing here moves
		// the guide to the return button and advances to 25.
		if (MainPlayer.mainPlayer.guideStepCount == 24)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(returnButton.transform,returnButton.transform.parent,24);
			MainPlayer.mainPlayer.guideStepCount ++;
			Globe.gameCore.SendMessage("GuideController");
		}
		
		gradeUpSucceedObj.SetActive(false);
		
	}
	#endregion

	#region 请求召唤宠物成功完成召唤动画
	/// <summary>
	/// Calls the pet succeed.
	/// </summary>
	/// <returns>The pet succeed.</returns>
	IEnumerator CallPetSucceed()
	{
		// Runs as a coroutine, so it has to be started through StartCoroutine. Its only suspension
		// is in the step-15 guide branch.
		Globe.LoadingPanel.SetActive(false);
		// The new-pet panel is created from the Resources prefab the first time and stored in
		// Globe, and later calls reactivate the same object. Both paths call InitView with mode
		// "call" and the card's local position, then send AutoClick.
		if (Globe.GetNewPetPanel == null)
		{
			Globe.GetNewPetPanel = (GameObject)Instantiate(Resources.Load("Prefab/GetNewPetPanel"));
			// Assigning transform.parent keeps the world position, so the local position, scale
			// and rotation are reset afterwards to sit the panel at the camera's origin.
			Globe.GetNewPetPanel.transform.parent = Globe.UICamera.transform;
			Globe.GetNewPetPanel.transform.localPosition = Vector3.zero;
			Globe.GetNewPetPanel.transform.localScale = new Vector3(1,1,1);
			Globe.GetNewPetPanel.transform.localEulerAngles = new Vector3(0,0,0);
			Globe.GetNewPetPanel.GetComponent<GetNewPetView>().InitView(MainPlayer.mainPlayer.petBagCurrentSelectPet, leftPanelPetCard.transform.localPosition,"call");
			Globe.GetNewPetPanel.SendMessage("AutoClick");
		}
		else
		{
			Globe.GetNewPetPanel.SetActive(true);
			Globe.GetNewPetPanel.GetComponent<GetNewPetView>().InitView(MainPlayer.mainPlayer.petBagCurrentSelectPet, leftPanelPetCard.transform.localPosition,"call");
			Globe.GetNewPetPanel.SendMessage("AutoClick");
		}
		//治愈特效
		if(Globe.allMagicObject.ContainsKey("T230097"))
		{
			// Same spawn pattern as the grade-up effect, but with a different effect key.
			GameObject magicObj = (GameObject)Instantiate(Globe.allMagicObject["T230097"],
				leftPanelPetCard.transform.position,
				leftPanelPetCard.transform.rotation);
			magicObj.transform.localEulerAngles = new Vector3(0,0,0);
			magicObj.AddComponent<setTime>();
			magicObj.GetComponent<setTime>().life = 3f;
		}
		//左边两个按钮可以点击
		leftAttributeButton.isEnabled = true;
		leftAddPetAttributeButton.isEnabled = true;
		
		// The tactical value is redrawn from the newly summoned card.
		leftPanelTacticalLabel.text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].tactical.ToString();
		
		//召唤文本改成升阶
		leftCallPetOrAddGrade.transform.Find("Label").GetComponent<UILabel>().text = "[3d2502]升 阶[-]";
		
		// From here the card, stone label and button are refreshed as in AddGradeSucceed, except
		// that there is no grade-15 check on this path.
		leftPanelPetCard.GetComponent<InitPetCardView>().InitPetCard(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].name, 
			MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality,
			MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].property, 
			MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].petModel, 
			MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade,
			MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle);
		//有土灵石
		if (MainPlayer.mainPlayer.allEquipID.ContainsKey(_BaseData.BaseData.dict_PetConfig[
			MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].petStoneId))
		{
			//如果土灵石足够
			if (MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].petStoneId] >= 
					_BaseData.BaseData.dict_UpGradeStoneCount[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade])
			{
				// Enabled only when the held stones meet the count required for the current grade.
				leftCallPetOrAddGrade.isEnabled = true;
			}
			else
			{
				leftCallPetOrAddGrade.isEnabled = false;
			}
			leftPanelSoilStoneLabel.text = MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[
				MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].petStoneId]  
					+ "/" + _BaseData.BaseData.dict_UpGradeStoneCount[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade];
		}
		//没土灵石
		else
		{
			leftCallPetOrAddGrade.isEnabled = false;
			// Zero held is shown when allEquipID has no entry for the stone.
			leftPanelSoilStoneLabel.text = 0 + "/" + _BaseData.BaseData.dict_UpGradeStoneCount[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade];
		}
		
		
		//设置列表中卡片
		foreach(KeyValuePair<int, _BaseData.PetCard> item in MainPlayer.mainPlayer.allPetCard)
		{
			// Every card is compared against every list item. Items are matched by pet type in the
			// name, minus its first two characters, then renamed "00" plus the card key. For
			// example, "00305" for type 305 becomes "0017" for key 17, which is the form
			// AddGradeSucceed matches on.
			foreach(GameObject  obj in petItemList)
			{
				if (obj.name.Substring(2, obj.name.Length - 2) == item.Value.type.ToString())
				{
					obj.name = "00" + item.Key;
					
					obj.GetComponent<InitPetItemView>().InitPetItem(item.Value.id,item.Value.name, item.Value.petIcon, item.Value.quality, item.Value.grade, true, false,
						item.Value.levle,0);
					// Asks the NGUI grid to lay out its children again after item contents change.
					grid.repositionNow = true;
					// The child "Sprite" is hidden only when it exists, so items without it are
					// left as they are.
					if(obj.transform.Find("Sprite")!=null)
					{
						obj.transform.Find("Sprite").gameObject.SetActive(false);
					}
				}
			}
		}
		//初始化左边当前宠物技能
		for(int i = 0; i < _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].skillList.Count;i++)
		{
			// One slot is filled per skill in the pet type's config, so leftPanelSkillList and
			// leftPanelSkillIconList need at least that many entries. Each slot object is named
			// with the skill id, and its icon comes from DictSkillTemplate.
			leftPanelSkillList[i].gameObject.SetActive(true);
			leftPanelSkillList[i].name = _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].skillList[i].ToString();
			leftPanelSkillIconList[i].spriteName = _BaseConfig.GameData.DictSkillTemplate[
				_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].skillList[i]].Icon1.ToString();
			// Quality decides how many leading slots are white: quality 1 none, 2 the first, 3 the
			// first two, 4 the first three, 5 the first four, and any other value all of them. For
			// example, quality 3 with five skills gives slots 0 and 1 white and slots 2 to 4
			// black.
			if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 1)
			{
				leftPanelSkillList[i].color = Color.black;
				leftPanelSkillIconList[i].color = Color.black;
			}
			else if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 2)
			{
				if(i == 0)
				{
					leftPanelSkillList[i].color = Color.white;
					leftPanelSkillIconList[i].color = Color.white;
				}
				else
				{
					leftPanelSkillList[i].color = Color.black;
					leftPanelSkillIconList[i].color = Color.black;
				}
			}
			else if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 3)
			{
				if(i < 2)
				{
					leftPanelSkillList[i].color = Color.white;
					leftPanelSkillIconList[i].color = Color.white;
				}
				else
				{
					leftPanelSkillList[i].color = Color.black;
					leftPanelSkillIconList[i].color = Color.black;
				}
			}
			else if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 4)
			{
				if(i < 3)
				{
					leftPanelSkillList[i].color = Color.white;
					leftPanelSkillIconList[i].color = Color.white;
				}
				else
				{
					leftPanelSkillList[i].color = Color.black;
					leftPanelSkillIconList[i].color = Color.black;
				}
			}
			else if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 5)
			{
				if(i < 4)
				{
					leftPanelSkillList[i].color = Color.white;
					leftPanelSkillIconList[i].color = Color.white;
				}
				else
				{
					leftPanelSkillList[i].color = Color.black;
					leftPanelSkillIconList[i].color = Color.black;
				}
			}
			else
			{
				// Qualities outside 1 to 5 fall through here and show every skill in white.
				leftPanelSkillList[i].color = Color.white;
				leftPanelSkillIconList[i].color = Color.white;
			}
			
		}
		//设置左边装备最开始是枫果可以点
		for (int i = 0;i < 4;i++)
		{
			// The first four equipment slots get their BoxColliders enabled, which assumes
			// leftPanelEquipList has at least four entries.
			leftPanelEquipList[i].gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		// Equipment is shown after the slot colliders are switched on.
		ShowEquip();
		
		// Guide steps are checked in sequence, so a call at step 14 advances to 15 and is then
		// caught by the next check, ending at 16.
		if (MainPlayer.mainPlayer.guideStepCount == 14)
		{
			Globe.guide_View.CloseGuidePanel();
			grid.repositionNow = true;
			
			MainPlayer.mainPlayer.guideStepCount += 1;
		}
		
		if (MainPlayer.mainPlayer.guideStepCount == 15)
		{
			Globe.guide_View.CloseGuidePanel();
			grid.repositionNow = true;
			// Suspends the coroutine so the guide below is built on a later frame, after the grid
			// repositioning request.
			yield return new WaitForSeconds(0f);
			
			// The target is found by path under MainPanel, which means that hierarchy path must
			// exist.
			Globe.guide_View.NewPlayerGuide(Globe.MainPanel.transform.Find("MoneyPanel/RightFunction/RightCheckbox"),
				Globe.MainPanel.transform.Find("MoneyPanel/RightFunction/RightCheckbox").parent,15);
			MainPlayer.mainPlayer.guideStepCount ++;

			Globe.gameCore.SendMessage("GuideController");
		}
		
		
		
		// Step 67 points the guide at the return button and advances to 68, without sending
		// GuideController, unlike step 15.
		if (MainPlayer.mainPlayer.guideStepCount == 67)
		{
			Globe.guide_View.CloseGuidePanel();
			Globe.guide_View.NewPlayerGuide(returnButton.transform,returnButton.transform.parent,67);
			MainPlayer.mainPlayer.guideStepCount += 1;
		}
		
		if (MainPlayer.mainPlayer.guideStepCount == 102)
		{
			Globe.guide_View.CloseGuidePanel();
            // Step 102 points the guide at the add-attribute button, which was enabled above, and
            // advances to 103.
            Globe.guide_View.NewPlayerGuide(leftAddPetAttributeButton.transform, leftAddPetAttributeButton.transform.parent,102);
            MainPlayer.mainPlayer.guideStepCount += 1;
		}
		
		
	}
	
	#endregion
	#region 打开资质面板
	/// <summary>
	/// Opens the attribute panel.
	/// </summary>
	/// <param name="sender">Sender.</param>
	void OpenAttributePanel(GameObject sender)
	{
	
				// Builds the same stat text as AddGradeSucceed, so a caption or order change must
				// be made in both places.
				attributePanel.SetActive(true);
		
				attributeLabel.text = "[fbff96]经验：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].exp + 
					"/" + _BaseData.BaseData.dict_petUpLevelExp[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle] +
					"[fbff96]\n血量上限：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].maxHP +
						"[fbff96]\n物理攻击：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].physicalAttack + 
						"[fbff96]\n物理防御：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].physicalDef +
						"[fbff96]\n法术攻击：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].magicAttack +
						"[fbff96]\n法术防御：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].magicDef +
						"[fbff96]\n命中：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].hit + 
						"[fbff96]\n闪避：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].miss +
						"[fbff96]\n暴击：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].crit +
						"[fbff96]\n韧性：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].toughness +
						"[fbff96]\n攻速：[-]" +  MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].attackSpeed;
	
	}
	#endregion
	#region 关闭资质面板
	/// <summary>
	/// Closes the attribute panel.
	/// </summary>
	/// <param name="sender">Sender.</param>
	void CloseAttributePanel(GameObject sender)
	{
		// Only hides the panel; the label keeps its last text until the next open rebuilds it.
		attributePanel.SetActive(false);
	}
	#endregion

	#endregion
}
