/*
 * Drives the pet bag screen's pet list and the detail panel for the chosen pet. It reads the
 * player's owned pet cards and item counts from MainPlayer.mainPlayer, and pet, stone, skill and
 * recipe tables from _BaseData and _BaseConfig. Grid items carry their id after a two-character
 * prefix in their GameObject name: "00" before an owned card key, and "01" before a config id once
 * enough stones are held to summon that pet. OnEnable runs PetBagIsChange first, which renames and
 * reinitialises the items and then refreshes the red marks through ReturnPetEquip and
 * IsEquipCanMake; PetItemShowInfo fills the detail panel from the stored selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PetBagView : MonoBehaviour
{
    /// <summary>
    /// Reads the selected id from the characters after the two-character name prefix, so an item
    /// named "001005" selects 1005. A null sender keeps the current petBagCurrentSelectPet, which
    /// lets callers redraw the panel for the existing selection. The id is looked up in allPetCard
    /// first; if it is absent it is used directly as a dict_PetConfig key, so unowned entries must
    /// carry a config id in their names.
    /// </summary>
    private void PetItemShowInfo(GameObject sender)//宠物栏宠物Item
    {
        if (sender != null)
        {
            // int.Parse throws a FormatException when the suffix is not an integer, so every
            // clickable item name must be two characters followed by digits.
            MainPlayer.mainPlayer.petBagCurrentSelectPet = int.Parse(sender.name.Substring(2, sender.name.Length - 2));
        }

        // The selection is already stored above, so while smritiPanel is open the choice is
        // remembered but the left panel is left untouched.
        if (smritiPanel.activeSelf)
        {
            return;
        }

        leftPanel.SetActive(true);

        // Every skill slot is hidden first because the branches below re-enable only the first
        // skillList.Count slots, so slots left over from a pet with more skills stay hidden.
        for (int i = 0; i < leftPanelSkillList.Count; i++)
        {
            leftPanelSkillList[i].gameObject.SetActive(false);
        }
        // In the owned branch the card values come from the player's card, which carries the level
        // and current grade, and the shared button is labelled for grade upgrading.
        if (MainPlayer.mainPlayer.allPetCard.ContainsKey(MainPlayer.mainPlayer.petBagCurrentSelectPet))
        {
            leftPanelPetCard.GetComponent<InitPetCardView>().InitPetCard
                                                       (
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].name,
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality,
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].property,
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].petModel,
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade,
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle
                                                        );
            leftPanelTacticalLabel.text = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].tactical.ToString();
            leftCallPetOrAddGrade.transform.Find("Label").GetComponent<UILabel>().text = "[3d2502]升 阶[-]";
            leftAttributeButton.isEnabled = true;
            leftAddPetAttributeButton.isEnabled = true;

            // At grade 15 the upgrade button is disabled and no stone count is shown. Otherwise
            // the cost comes from dict_UpGradeStoneCount indexed by the current grade, and the
            // stone item is looked up through the card's config type.
            if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade == 15)
            {
                leftCallPetOrAddGrade.isEnabled = false;
                leftPanelSoilStoneLabel.text = "- -";
            }
            else if (MainPlayer.mainPlayer.allEquipID.ContainsKey(_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].petStoneId))
            {
                // The button is enabled only when the held stone count reaches the cost. Holding
                // 30 against a cost of 40 shows "30/40" with the button disabled, while holding 40
                // or more enables it.
                if (MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].petStoneId] >= _BaseData.BaseData.dict_UpGradeStoneCount[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade])
                {
                    leftCallPetOrAddGrade.isEnabled = true;
                }
                else
                {
                    leftCallPetOrAddGrade.isEnabled = false;
                }
                leftPanelSoilStoneLabel.text = MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].petStoneId] + "/" + _BaseData.BaseData.dict_UpGradeStoneCount[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade];
            }
            else
            {
                // No stones of this kind are held at all, so the label shows 0 against the grade
                // cost.
                leftCallPetOrAddGrade.isEnabled = false;
                leftPanelSoilStoneLabel.text = 0 + "/" + _BaseData.BaseData.dict_UpGradeStoneCount[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade];
            }
            // The loop runs over the config skill list, so leftPanelSkillList and
            // leftPanelSkillIconList must have at least as many entries as any pet has skills.
            // Each slot object's name is set to the skill key, and its sprite to the frame
            // returned by ReturnSkillQuality.
            for (int i = 0; i < _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].skillList.Count; i++)
            {
                leftPanelSkillList[i].gameObject.SetActive(true);
                leftPanelSkillList[i].name = _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].skillList[i].ToString();
                leftPanelSkillList[i].spriteName = ReturnSkillQuality(_BaseConfig.GameData.DictSkillTemplate[_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].skillList[i]].SkillId);
                leftPanelSkillIconList[i].spriteName = _BaseConfig.GameData.DictSkillTemplate[_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].skillList[i]].Icon1.ToString();
                // Colour marks which skills the quality reaches. Quality 1 leaves every slot
                // black, qualities 2 to 5 make the first quality-minus-one slots white and the
                // rest black, and any other quality makes every slot white. For quality 3 with
                // four skills, slots 0 and 1 are white and slots 2 and 3 black.
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 1)
                {
                    leftPanelSkillList[i].color = Color.black; leftPanelSkillIconList[i].color = Color.black;
                }
                else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 2)
                {
                    if (i == 0)
                    {
                        leftPanelSkillList[i].color = Color.white; leftPanelSkillIconList[i].color = Color.white;
                    }
                    else
                    {
                        leftPanelSkillList[i].color = Color.black; leftPanelSkillIconList[i].color = Color.black;
                    }
                }
                else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 3)
                {
                    if (i < 2)
                    {
                        leftPanelSkillList[i].color = Color.white; leftPanelSkillIconList[i].color = Color.white;
                    }
                    else
                    {
                        leftPanelSkillList[i].color = Color.black; leftPanelSkillIconList[i].color = Color.black;
                    }
                }
                else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 4)
                {
                    if (i < 3)
                    {
                        leftPanelSkillList[i].color = Color.white; leftPanelSkillIconList[i].color = Color.white;
                    }
                    else
                    {
                        leftPanelSkillList[i].color = Color.black; leftPanelSkillIconList[i].color = Color.black;
                    }
                }
                else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 5)
                {
                    if (i < 4)
                    {
                        leftPanelSkillList[i].color = Color.white; leftPanelSkillIconList[i].color = Color.white;
                    }
                    else
                    {
                        leftPanelSkillList[i].color = Color.black; leftPanelSkillIconList[i].color = Color.black;
                    }
                }
                else
                {
                    leftPanelSkillList[i].color = Color.white; leftPanelSkillIconList[i].color = Color.white;
                }
            }

            // Equip slot colliders are switched back on here because the unowned branch below
            // switches them off.
            for (int i = 0; i < 4; i++)
            {
                leftPanelEquipList[i].gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            ShowEquip();
        }
        else
        {
            // In the unowned branch the card is drawn from the config entry with level 0, the
            // tactical value is blank, the attribute and evolution controls are disabled or
            // hidden, and the shared button is labelled for summoning.
            leftPanelPetCard.GetComponent<InitPetCardView>().InitPetCard
                                                            (
                                                               _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].name,
                                                               _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality,
                                                               _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].property,
                                                               _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].petModel,
                                                               _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade,
                                                               0
                                                             );
            leftPanelTacticalLabel.text = "- -";
            leftAttributeButton.isEnabled = false;
            leftPanelEvolutionButton.gameObject.SetActive(false);
            leftAddPetAttributeButton.isEnabled = false;
            leftCallPetOrAddGrade.transform.Find("Label").GetComponent<UILabel>().text = "[3d2502]召 唤[-]";
            // Summoning compares the held stones with the config's petStoneNeedCount rather than
            // with the grade table used for owned pets.
            if (MainPlayer.mainPlayer.allEquipID.ContainsKey(_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].petStoneId))
            {
                leftPanelSoilStoneLabel.text = MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].petStoneId] + "/" + _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].petStoneNeedCount.ToString();
                if (MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].petStoneId] >= _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].petStoneNeedCount)
                {
                    leftCallPetOrAddGrade.isEnabled = true;
                }
                else
                {
                    leftCallPetOrAddGrade.isEnabled = false;
                }
            }
            else
            {
                leftCallPetOrAddGrade.isEnabled = false;
                leftPanelSoilStoneLabel.text = 0 + "/" + _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].petStoneNeedCount.ToString();
            }
            // Skills of a pet not yet owned are all drawn black, and no quality frame sprite is
            // set on their slots.
            for (int i = 0; i < _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count; i++)
            {
                leftPanelSkillList[i].gameObject.SetActive(true);
                leftPanelSkillList[i].name = _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList[i].ToString();
                leftPanelSkillIconList[i].spriteName = _BaseConfig.GameData.DictSkillTemplate[_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList[i]].Icon1.ToString();
                leftPanelSkillList[i].color = Color.black;
                leftPanelSkillIconList[i].color = Color.black;
            }

            // Shows the four items from qualityList1 of the pet's quality demand entry as a
            // preview. Each slot is named with its index followed by the item id and drawn black,
            // and its collider is disabled so it cannot be clicked.
            for (int i = 0; i < 4; i++)
            {
                leftPanelEquipList[i].name = i.ToString() + _BaseData.BaseData.dict_ItemData[_BaseData.BaseData.dict_QualityDemandConfig[_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList1[i]].itemID.ToString();
                leftPanelEquipIconList[i].spriteName = _BaseData.BaseData.dict_ItemData[_BaseData.BaseData.dict_QualityDemandConfig[_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList1[i]].itemIcon.ToString();
                leftPanelEquipList[i].spriteName = _BaseData.BaseData.dict_ItemData[_BaseData.BaseData.dict_QualityDemandConfig[_BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList1[i]].itemQuality.ToString();
                leftPanelEquipList[i].color = Color.black;
                leftPanelEquipIconList[i].color = Color.black;
                leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                leftPanelEquipList[i].gameObject.GetComponent<BoxCollider>().enabled = false;
            }

            // Hides the three stars on each of the four equip slots so that none remain from a
            // previously shown pet.
            for (int i = 0; i < 3; i++)
            {
                strongGradeStar1[i].gameObject.SetActive(false);
                strongGradeStar2[i].gameObject.SetActive(false);
                strongGradeStar3[i].gameObject.SetActive(false);
                strongGradeStar4[i].gameObject.SetActive(false);
            }
        }

        //新手引导
        if (MainPlayer.mainPlayer.guideStepCount == 13 || MainPlayer.mainPlayer.guideStepCount == 22 || MainPlayer.mainPlayer.guideStepCount == 66 || MainPlayer.mainPlayer.guideStepCount == 101)
        {
            // On guide steps 13, 22, 66 and 101 the guide moves onto the summon or upgrade button
            // and the step advances by one. The checks run in sequence, but no step reached by one
            // increment matches a later check, so each call advances at most one step.
            Globe.guide_View.CloseGuidePanel();
            grid.repositionNow = true;
            Globe.guide_View.NewPlayerGuide(leftCallPetOrAddGrade.transform, leftCallPetOrAddGrade.transform.parent, MainPlayer.mainPlayer.guideStepCount);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 38)
        {
            Globe.guide_View.CloseGuidePanel();
            // Step 38 points the guide at the second equip slot; step 82 below points it at the
            // first.
            Globe.guide_View.NewPlayerGuide(leftPanelEquipList[1].transform, leftPanelEquipList[1].transform.parent, 38);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 82)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(leftPanelEquipList[0].transform, leftPanelEquipList[0].transform.parent, MainPlayer.mainPlayer.guideStepCount);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
    }

    private void ClosePetBagPanel(GameObject sender)//宠物栏关闭按钮
    {
        // Hides the bag together with all its sub-panels, so none of them is still showing the
        // next time the bag is enabled.
        Globe.PetBagPanel.SetActive(false);
        leftPanel.SetActive(false);
        smritiPanel.SetActive(false);
        attributePanel.SetActive(false);
        addPetAttributePanel.SetActive(false);
        makeEquipUnderPanel.SetActive(false);
        makePanel.SetActive(false);
        makeDataPanel.SetActive(false);
        strongPanel.SetActive(false);

        //新手引导
        if (MainPlayer.mainPlayer.guideStepCount == 25)
        {
            // Steps 25, 44 and 105 hand control back to the main panel's NewPlayerGuideFunction
            // without changing the step here. Steps 68 and 89 instead point the guide at adventure
            // node buttons 2 and 3 and advance one step.
            Globe.guide_View.CloseGuidePanel();
            Globe.MainPanel.SendMessage("NewPlayerGuideFunction");
        }
        if (MainPlayer.mainPlayer.guideStepCount == 44 || MainPlayer.mainPlayer.guideStepCount == 105)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.MainPanel.SendMessage("NewPlayerGuideFunction");
        }
        if (MainPlayer.mainPlayer.guideStepCount == 68)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(Globe.AdventurePanel.GetComponent<AdventureView>().allNodeButtonList[2].transform, Globe.AdventurePanel.GetComponent<AdventureView>().allNodeButtonList[2].transform.parent, 68);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 89)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(Globe.AdventurePanel.GetComponent<AdventureView>().allNodeButtonList[3].transform, Globe.AdventurePanel.GetComponent<AdventureView>().allNodeButtonList[3].transform.parent, 89);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }

        // RightFunctionOpen is sent only when no adventure panel is showing. DontRequireReceiver
        // keeps SendMessage from logging an error when nothing handles the message.
        if (Globe.AdventurePanel == null || !Globe.AdventurePanel.activeSelf)
            Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Brings the grid items in line with the owned cards, then flags items that can be summoned,
    /// and finally re-runs the guide check and the red marks.
    /// </summary>
    private void PetBagIsChange()
    {
        // An item matches an owned card when its suffix equals either the card key or the card's
        // config type. An entry still named by a type id is therefore converted once a card of
        // that type exists: it is renamed "00" plus the key and reinitialised with the owned
        // card's data.
        foreach (KeyValuePair<int, _BaseData.PetCard> _petItem in MainPlayer.mainPlayer.allPetCard)
        {
            foreach (GameObject g in petItemList)
            {
                if (g.name.Substring(2, g.name.Length - 2) == _petItem.Value.type.ToString() || g.name.Substring(2, g.name.Length - 2) == _petItem.Key.ToString())
                {
                    g.name = "00" + _petItem.Key;
                    g.GetComponent<InitPetItemView>().InitPetItem(_petItem.Value.id, _petItem.Value.name, _petItem.Value.petIcon, _petItem.Value.quality, _petItem.Value.grade, true, false, _petItem.Value.levle, 0);
                    grid.repositionNow = true;
                }
            }
        }

        // Items whose suffix is not an owned key are treated as config ids. When the held stones
        // reach petStoneNeedCount, ccanCallAnimationObj[i] is activated and the name gets the "01"
        // prefix; otherwise it is deactivated. ccanCallAnimationObj is indexed alongside
        // petItemList, so both lists must share the same order and at least the same length.
        for (int i = 0; i < petItemList.Count; i++)
        {
            if (!MainPlayer.mainPlayer.allPetCard.ContainsKey(int.Parse(petItemList[i].name.Substring(2, petItemList[i].name.Length - 2))))
            {
                if (MainPlayer.mainPlayer.allEquipID.ContainsKey(_BaseData.BaseData.dict_PetConfig[int.Parse(petItemList[i].name.Substring(2, petItemList[i].name.Length - 2))].petStoneId))
                {
                    if (MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[int.Parse(petItemList[i].name.Substring(2, petItemList[i].name.Length - 2))].petStoneId] >= _BaseData.BaseData.dict_PetConfig[int.Parse(petItemList[i].name.Substring(2, petItemList[i].name.Length - 2))].petStoneNeedCount)
                    {
                        petItemList[i].name = "01" + petItemList[i].name.Substring(2, petItemList[i].name.Length - 2);
                        grid.repositionNow = true;
                        ccanCallAnimationObj[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        ccanCallAnimationObj[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    ccanCallAnimationObj[i].gameObject.SetActive(false);
                }
            }
            else
            {
                ccanCallAnimationObj[i].SetActive(false);
            }
        }

        //新手引导
        if (gameObject.activeSelf)
        {
            // The guide coroutine is triggered by name only while this object is active.
            gameObject.SendMessage("YiledGuide", SendMessageOptions.DontRequireReceiver);
        }

        //红色标识
        CheckPetRedIdentification();
    }

    /// <summary>
    /// Applies the same rules as CheckPetRedIdentification to a single card. It finds the card's
    /// grid item by "00" plus the card's id field rather than a dictionary key, so that id must
    /// match the name PetBagIsChange gave the item.
    /// </summary>
    private void OnlyOneCheckRedMark(_BaseData.PetCard _petItem)
    {
        // The State marker is cleared first, then the first rule that holds switches it on and
        // returns, so the later rules are skipped.
        grid.transform.Find("00" + _petItem.id).Find("State").gameObject.SetActive(false);
        //培养品升级
        if (MainPlayer.mainPlayer.allEquipID.ContainsKey(_BaseData.BaseData.dict_PetConfig[_petItem.type].petStoneId) && MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[_petItem.type].petStoneId] >= 50 && _petItem.grade < 15)
        {
            // Rule one: at least 50 stones of the pet's stone item are held while its grade is
            // below 15.
            grid.transform.Find("00" + _petItem.id).Find("State").gameObject.SetActive(true);
            return;
        }

        //极品
        if (_petItem.equipArray[0] != 0 && _petItem.equipArray[1] != 0 && _petItem.equipArray[2] != 0 && _petItem.equipArray[3] != 0 && _petItem.equipStongArray[0] == _petItem.quality * 10 && _petItem.equipStongArray[1] == _petItem.quality * 10 && _petItem.equipStongArray[2] == _petItem.quality * 10 && _petItem.equipStongArray[3] == _petItem.quality * 10 && _petItem.quality < 10)
        {
            // Rule two needs all four slots filled and every strengthening value equal to quality
            // times ten, with quality below 10. For quality 3, each of the four values must be 30.
            grid.transform.Find("00" + _petItem.id).Find("State").gameObject.SetActive(true);
            return;
        }

        //装备制作
        List<int> pcardEquipList;
        // Rule three: some slot in the quality's equipment list is empty and IsEquipCanMake
        // accepts its item. equipArray is indexed by list position, so it must be at least as long
        // as the list. An empty list, from an unhandled quality, skips this rule.
        pcardEquipList = ReturnPetEquip(_petItem);
        for (int i = 0; i < pcardEquipList.Count; i++)
        {
            if (_petItem.equipArray[i] == 0 && IsEquipCanMake(pcardEquipList[i]))
            {
                grid.transform.Find("00" + _petItem.id).Find("State").gameObject.SetActive(true);
                return;
            }
        }
    }

    private void CheckPetRedIdentification()//红色标识
    {
        // Applies the same three rules as OnlyOneCheckRedMark to every owned card, looking each
        // item up by dictionary key. Here continue and break replace the early returns so the scan
        // moves on to the next card. Each item named "00" plus a key must exist, because Find's
        // result is used directly.
        foreach (KeyValuePair<int, _BaseData.PetCard> _petItem in MainPlayer.mainPlayer.allPetCard)
        {
            grid.transform.Find("00" + _petItem.Key).Find("State").gameObject.SetActive(false);
            //培养品升级
            if (MainPlayer.mainPlayer.allEquipID.ContainsKey(_BaseData.BaseData.dict_PetConfig[_petItem.Value.type].petStoneId) && MainPlayer.mainPlayer.allEquipID[_BaseData.BaseData.dict_PetConfig[_petItem.Value.type].petStoneId] >= 50 && _petItem.Value.grade < 15)
            {
                grid.transform.Find("00" + _petItem.Key).Find("State").gameObject.SetActive(true);
                continue;
            }

            //极品
            if (_petItem.Value.equipArray[0] != 0 && _petItem.Value.equipArray[1] != 0 && _petItem.Value.equipArray[2] != 0 && _petItem.Value.equipArray[3] != 0 && _petItem.Value.equipStongArray[0] == _petItem.Value.quality * 10 && _petItem.Value.equipStongArray[1] == _petItem.Value.quality * 10 && _petItem.Value.equipStongArray[2] == _petItem.Value.quality * 10 && _petItem.Value.equipStongArray[3] == _petItem.Value.quality * 10 && _petItem.Value.quality < 10)
            {
                grid.transform.Find("00" + _petItem.Key).Find("State").gameObject.SetActive(true);
                continue;
            }

            //装备制作
            List<int> pcardEquipList;
            pcardEquipList = ReturnPetEquip(_petItem.Value);
            for (int i = 0; i < pcardEquipList.Count; i++)
            {
                if (_petItem.Value.equipArray[i] == 0 && IsEquipCanMake(pcardEquipList[i]))
                {
                    grid.transform.Find("00" + _petItem.Key).Find("State").gameObject.SetActive(true);
                    // break leaves only the slot loop; the outer loop then continues with the next
                    // card.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Picks the equipment list for the card's quality from its type's dict_QualityDemandConfig
    /// entry, so quality 4 returns qualityList4. A quality outside 1 to 10 skips the lookup and
    /// returns the new empty list, which callers treat as nothing to check.
    /// </summary>
    private List<int> ReturnPetEquip(_BaseData.PetCard _petCard)
    {
        List<int> pcardEquipList = new List<int>();
        switch (_petCard.quality)
        {
            case 1: pcardEquipList = _BaseData.BaseData.dict_QualityDemandConfig[_petCard.type].qualityList1; break;
            case 2: pcardEquipList = _BaseData.BaseData.dict_QualityDemandConfig[_petCard.type].qualityList2; break;
            case 3: pcardEquipList = _BaseData.BaseData.dict_QualityDemandConfig[_petCard.type].qualityList3; break;
            case 4: pcardEquipList = _BaseData.BaseData.dict_QualityDemandConfig[_petCard.type].qualityList4; break;
            case 5: pcardEquipList = _BaseData.BaseData.dict_QualityDemandConfig[_petCard.type].qualityList5; break;
            case 6: pcardEquipList = _BaseData.BaseData.dict_QualityDemandConfig[_petCard.type].qualityList6; break;
            case 7: pcardEquipList = _BaseData.BaseData.dict_QualityDemandConfig[_petCard.type].qualityList7; break;
            case 8: pcardEquipList = _BaseData.BaseData.dict_QualityDemandConfig[_petCard.type].qualityList8; break;
            case 9: pcardEquipList = _BaseData.BaseData.dict_QualityDemandConfig[_petCard.type].qualityList9; break;
            case 10: pcardEquipList = _BaseData.BaseData.dict_QualityDemandConfig[_petCard.type].qualityList10; break;
            default: break;
        }
        return pcardEquipList;
    }

    /// <summary>
    /// Waits 0.2 seconds, then points the guide at a grid item chosen by the current step and
    /// advances one step. Steps 12, 100 and 65 use fixed item names, while steps 21, 37 and 81
    /// target each owned card whose type is 1001. No step reached by an increment matches a later
    /// check, so one run advances at most one step.
    /// </summary>
    private IEnumerator YiledGuide()//新手引导
    {
        yield return new WaitForSeconds(0.2f);
        if (MainPlayer.mainPlayer.guideStepCount == 12)
        {
            Globe.guide_View.NewPlayerGuide(grid.transform.Find("012001"), grid.transform, 12);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 100)
        {
            Globe.guide_View.NewPlayerGuide(grid.transform.Find("012002"), grid.transform, 100);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 21)
        {
            foreach (KeyValuePair<int, _BaseData.PetCard> _petItem in MainPlayer.mainPlayer.allPetCard)
            {
                if (_petItem.Value.type == 1001)
                {
                    Globe.guide_View.NewPlayerGuide(grid.transform.Find("00" + _petItem.Key), grid.transform, 21);
                }
            }
            // The step advances even when no owned card has type 1001; in that case no guide is
            // shown.
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 37 || MainPlayer.mainPlayer.guideStepCount == 81)
        {
            foreach (KeyValuePair<int, _BaseData.PetCard> _petItem in MainPlayer.mainPlayer.allPetCard)
            {
                if (_petItem.Value.type == 1001)
                {
                    Globe.guide_View.NewPlayerGuide(grid.transform.Find("00" + _petItem.Key), grid.transform, MainPlayer.mainPlayer.guideStepCount);
                }
            }
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 65)
        {
            Globe.guide_View.NewPlayerGuide(grid.transform.Find("011002"), grid.transform, 65);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
    }

    /// <summary>
    /// PetBagIsChange runs first so item names, ccanCallAnimationObj states and red marks are
    /// current before the card and guide are refreshed.
    /// </summary>
    private void OnEnable()
    {
        PetBagIsChange();
        // The card is redrawn only for an owned selection while the left panel is open, so its
        // level and grade shown match the card's current values.
        if (leftPanel.activeSelf && MainPlayer.mainPlayer.allPetCard.ContainsKey(MainPlayer.mainPlayer.petBagCurrentSelectPet))
        {
            leftPanelPetCard.GetComponent<InitPetCardView>().InitPetCard
                                                       (
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].name,
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality,
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].property,
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].petModel,
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade,
                                                        MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle
                                                        );
        }
        // This path runs once per request flagged by petBagNeedAutoOpen. It hides getPanel, runs
        // MakeEquip for leftPanelEquipTemp, clicks the make button when it is named "makeequip",
        // redraws the equipment, then clears the flag.
        if (MainPlayer.mainPlayer.petBagNeedAutoOpen)
        {
            getPanel.SetActive(false);
            MakeEquip(leftPanelEquipTemp);
            if (equipMakeItemButton.name == "makeequip")
            {
                EquipMakeItemButtonClick(null);
            }
            ShowEquip();
            MainPlayer.mainPlayer.petBagNeedAutoOpen = false;
        }
        //新手引导
        if (MainPlayer.mainPlayer.guideStepCount != 0)
        {
            // A step count of zero skips the guide coroutine entirely.
            gameObject.SendMessage("YiledGuide", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Decides whether an item is held or can be made now, and records the top-level shortfall in
    /// the shared missingMaterials. An item with no recipe counts only if it is held, and a held
    /// item returns true without reading its recipe. Otherwise each material with a non-zero key
    /// that is held in smaller numbers, or not held at all, is recorded with the amount still
    /// needed.
    /// </summary>
    private bool IsEquipCanMake(int _equipId)
    {
        // Clearing comes before the early returns, so after a no-recipe or already-held result the
        // dictionary is empty.
        missingMaterials.Clear();
        if (!_BaseData.BaseData.dict_EquipItemConfig.ContainsKey(_equipId))
        {
            if (MainPlayer.mainPlayer.allEquipID.ContainsKey(_equipId))
            {
                return true;
            }
            return false;
        }
        if (MainPlayer.mainPlayer.allEquipID.ContainsKey(_equipId))
        {
            return true;
        }
        foreach (KeyValuePair<int, int> need in _BaseData.BaseData.dict_EquipItemConfig[_equipId].equipItemNeed)
        {
            // A zero key is skipped and never counted as a shortfall.
            if (need.Key != 0)
            {
                if (MainPlayer.mainPlayer.allEquipID.ContainsKey(need.Key))
                {
                    if (MainPlayer.mainPlayer.allEquipID[need.Key] < need.Value)
                    {
                        missingMaterials.Add(need.Key, need.Value - MainPlayer.mainPlayer.allEquipID[need.Key]);
                    }
                }
                else
                {
                    missingMaterials.Add(need.Key, need.Value);
                }
            }
        }
        // Each shortfall must be coverable one level down. A material without a recipe makes the
        // result false, since it is short by a positive amount whether held or not. A material
        // with a recipe needs every sub material held at its count times the shortfall: needing 3
        // while holding 1 leaves 2 short, and a recipe taking 5 of another item then needs at
        // least 10 of it. Sub materials are not checked against their own recipes.
        foreach (KeyValuePair<int, int> missing in missingMaterials)
        {
            if (!_BaseData.BaseData.dict_EquipItemConfig.ContainsKey(missing.Key))
            {
                if (MainPlayer.mainPlayer.allEquipID.ContainsKey(missing.Key))
                {
                    if (missing.Value > 0)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                foreach (KeyValuePair<int, int> subNeed in _BaseData.BaseData.dict_EquipItemConfig[missing.Key].equipItemNeed)
                {
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(subNeed.Key))
                    {
                        if (MainPlayer.mainPlayer.allEquipID[subNeed.Key] < subNeed.Value * missing.Value)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        // Reached when nothing is short or every shortfall passed the one-level check;
        // missingMaterials still holds those shortfalls afterwards.
        return true;
    }
}
