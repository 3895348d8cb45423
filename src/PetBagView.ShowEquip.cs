/*
 * Draws the equipment panel for the pet chosen by MainPlayer.mainPlayer.petBagCurrentSelectPet,
 * reading that pet's rank (quality), type, level, slot contents and slot strengths. It first sets
 * the rank-up button's visibility and tint from the four slot strengths, then hides every upgrade
 * star, then walks the four slots and fills each one from the config list that matches the pet's
 * rank. The item for each slot comes from BaseData.dict_QualityDemandConfig, keyed by pet type,
 * and its icon, frame and level requirement come from BaseData.dict_ItemData. Empty slots get a
 * black tint and a marker that depends on MainPlayer.mainPlayer.allEquipID and IsEquipCanMake,
 * while filled slots get a white tint and their stars. The slot loop runs after the button check,
 * so a hide from an empty slot overrides whatever tint the button got.
 */
using _BaseData;

public partial class PetBagView : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Rebuilds the panel from shared player state on every call and keeps nothing between calls,
    /// so it has to run again whenever the selected pet, its rank, slots, strengths or level
    /// change, or the player gains items. Each slot widget is overwritten for ranks 1 to 10. For a
    /// quality outside that range no branch in the slot loop runs, so the slot sprites keep what
    /// the previous call left, while the button and the stars are still updated.
    /// </summary>
    private void ShowEquip()
    {
        // petCard is read only for its level in the level checks below; every other field is read
        // by indexing allPetCard with the same selection again, so both reads come from the same
        // entry.
        PetCard petCard = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet];
        // At rank 10 the button is hidden and the strength check below is skipped entirely; the
        // slot loop still runs and shows the qualityList10 items.
        if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 10)
        {
            //如果宠物已为10阶
            leftPanelEvolutionButton.gameObject.SetActive(false);
        }
        else
        {
            // For ranks below 10 the button starts visible; the slot loop further down can still
            // hide it, so visible here is only a default.
            leftPanelEvolutionButton.gameObject.SetActive(true);
            // The tint is reset to white on every call because defaultColor stays on the UIButton
            // between calls; without this reset, a pet that was greyed earlier would leave the
            // next pet's button grey.
            leftPanelEvolutionButton.GetComponent<UIButton>().defaultColor = UnityEngine.Color.white;
            // Rank-up needs every slot strength to be at least quality * 10. Example: at quality 3
            // the bar is 30, and strengths 30, 35, 29, 40 fail at slot 2 because 29 < 30, so the
            // button turns grey. A strength exactly equal to the bar passes because the test is a
            // strict less-than.
            for (int i = 0; i < 4; i++)
            {
                //循环读取进阶所需强化等级，进阶强化等级需求 = 进阶阶段数值 * 10
                if(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i] < MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality * 10)
                {
                    // Equal red, green and blue of 0.537 give a mid grey. The button stays active
                    // and only its default tint changes, so a grey button is still shown.
                    leftPanelEvolutionButton.GetComponent<UIButton>().defaultColor = new UnityEngine.Color(0.537f, 0.537f, 0.537f, 1.0f);
                    // One slot under the bar is enough to grey the button, so the remaining slots
                    // are not checked.
                    break;
                }
            }
        }
        // Hides every upgrade star before any are drawn, so a slot that is now empty, or that
        // belonged to the previously shown pet, shows no stars. The loop runs to
        // strongGradeStar1.Count and indexes the other three lists with the same i, so
        // strongGradeStar2, 3 and 4 must each hold at least that many entries or the call throws.
        for(int i = 0; i < strongGradeStar1.Count; i++)
        {
            strongGradeStar1[i].gameObject.SetActive(false);
            strongGradeStar2[i].gameObject.SetActive(false);
            strongGradeStar3[i].gameObject.SetActive(false);
            strongGradeStar4[i].gameObject.SetActive(false);
        }

        // Walks slots 0 to 3. equipArray, equipStongArray and every qualityListN are indexed by
        // this i, so each needs at least four entries. An empty slot (ID 0) hides the rank-up
        // button even if the strength check passed, and because this runs after that check, the
        // hide wins. The pet's quality picks the config list: quality 1 reads qualityList1,
        // quality 2 reads qualityList2, and so on up to 10.
        for (int i = 0; i < 4; i++)
        {
            //如果当前读取到的装备格子ID为0
            if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
            {
                //隐藏进阶按钮
                leftPanelEvolutionButton.gameObject.SetActive(false);
            }
            //如果宠物阶数为1
            if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 1)
            {
                //循环读取装备格子ID，并更新装备物品图标，边框，背景
                leftPanelEquipList[i].name = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList1[i]].itemID.ToString();
                // The required item is found by a chain of lookups: pet type, then the
                // QualityDemandConfig entry, then qualityList1[i], then the ItemData entry. The
                // slot object was just renamed to that item's ID. Example: if the type's
                // qualityList1 holds {a, b, c, d}, slot 2 shows item c's icon. Both are dictionary
                // indexers, so a missing type or item ID throws KeyNotFoundException and stops the
                // refresh with the earlier slots already updated.
                leftPanelEquipIconList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList1[i]].itemIcon.ToString();
                // The renamed frame sprite takes its sprite from itemQuality, while the separate
                // icon sprite holds the picture. The required item is drawn whether or not the
                // slot is filled, and only the tint set below tells the two cases apart.
                leftPanelEquipList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList1[i]].itemQuality.ToString();
                //如果当前读取到的装备格子ID为0，则为灰色显示
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
                {
                    // Black on both the frame and the icon turns the required item into a dark
                    // outline that marks the slot as empty. Filled slots set both back to white,
                    // so every branch must set this tint.
                    leftPanelEquipList[i].color = UnityEngine.Color.black;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.black;
                    //如果玩家拥有该装备
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList1[i]))
                    {
                        // Ownership is tested with the required item's ID from the config, not
                        // with anything in equipArray, which is 0 here. The marker is turned on
                        // now, and only its colour and text depend on the pet's level.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if(petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList1[i]].itemLv)
                        {
                            // The pet's level must reach the item's itemLv, and because the test
                            // is strict, an equal level passes. Example: level 19 against itemLv
                            // 20 takes this grey branch, while level 20 takes the equippable one.
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            // The label gets the same grey as the marker sprite, so both show one
                            // state.
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            // The text means "not equipped". It is set on every call because the
                            // same label holds "可装备" in the other branch.
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            // The pet's level meets itemLv, so the marker sprite and label both
                            // switch to the (0.573, 0.816, 0.314) tint, and the label text below
                            // reads "可装备", meaning "can equip".
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //如果角色可以制造装备
                    else if(IsEquipCanMake(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList1[i]))
                    {
                        // Reached only when the item is not in allEquipID, so an owned item never
                        // calls IsEquipCanMake. The marker and its level rule match the owned case
                        // exactly, so the panel looks the same whether the item is held or only
                        // craftable.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList1[i]].itemLv)
                        {
                            // This is the same level gate as for an owned item: only petCard.levle
                            // against the required item's itemLv decides grey or ready.
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //玩家没有该装备且不可制造
                    else
                    {
                        // When the item is neither owned nor craftable, the marker is hidden and
                        // only the black outline remains. This hide is needed because the marker
                        // may still be active from a previous pet or rank.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    }
                    
                }
                else
                {
                    // White undoes the black tint that an earlier refresh may have left while this
                    // slot was empty.
                    leftPanelEquipList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.white;
                    // A filled slot never shows the marker, whatever the player owns.
                    leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    // Passes the slot index and that slot's strength to ShowStrongStar. It is
                    // called only for filled slots and only after the reset loop above, so empty
                    // slots keep no stars.
                    ShowStrongStar(i, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i]);
                }
            }
            //如果宠物阶数为2
            else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 2)
            {
                //循环读取装备格子ID，并更新装备物品图标，边框，背景
                leftPanelEquipList[i].name = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList2[i]].itemID.ToString();
                // Rank 2 follows rank 1 step for step, and only the config list changes to
                // qualityList2. Any change to slot handling has to be repeated in all ten rank
                // branches to keep them consistent.
                leftPanelEquipIconList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList2[i]].itemIcon.ToString();
                leftPanelEquipList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList2[i]].itemQuality.ToString();
                //如果当前读取到的装备格子ID为0，则为灰色显示
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.black;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.black;
                    //如果玩家拥有该装备
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList2[i]))
                    {
                        // Example for rank 2: if qualityList2[i] is a key in allEquipID and the
                        // pet's level is 30 against an itemLv of 25, the marker turns on and takes
                        // the "可装备" branch; against an itemLv of 31 it shows "未装备".
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList2[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //如果角色可以制造装备
                    else if (IsEquipCanMake(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList2[i]))
                    {
                        // IsEquipCanMake receives the rank 2 item ID and only its true or false
                        // result is used here; a true result gives the same marker as owning the
                        // item.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList2[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //玩家没有该装备且不可制造
                    else
                    {
                        // At rank 2 a missing, uncraftable item leaves the slot with just its
                        // black outline and no marker.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    // At rank 2 the strength passed here is the same value the button check
                    // compared against the bar of 2 * 10 = 20.
                    ShowStrongStar(i, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i]);
                }
            }
            //如果宠物阶数为3
            else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 3)
            {
                //循环读取装备格子ID，并更新装备物品图标，边框，背景
                leftPanelEquipList[i].name = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList3[i]].itemID.ToString();
                // Rank 3 reads qualityList3. As in every rank, the icon and frame lookups index
                // dict_ItemData directly, so an ID missing from the item table throws here before
                // the tint is set.
                leftPanelEquipIconList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList3[i]].itemIcon.ToString();
                leftPanelEquipList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList3[i]].itemQuality.ToString();
                //如果当前读取到的装备格子ID为0，则为灰色显示
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.black;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.black;
                    //如果玩家拥有该装备
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList3[i]))
                    {
                        // The marker turns on as soon as the rank 3 item is found in allEquipID.
                        // The count held is not read, so owning one copy is enough.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList3[i]].itemLv)
                        {
                            // Example at rank 3: pet level 24 against an item that needs level 25
                            // gives 24 < 25, so this grey "未装备" state shows even though the item
                            // is owned.
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //如果角色可以制造装备
                    else if (IsEquipCanMake(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList3[i]))
                    {
                        // IsEquipCanMake is tried only after ownership fails, so the level gate
                        // that follows is the same one an owned rank 3 item gets.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList3[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //玩家没有该装备且不可制造
                    else
                    {
                        // The hide covers a marker left on by an earlier pet or rank whose item
                        // was owned or craftable.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    // The strength shown here is checked against the rank 3 bar of 30 in the
                    // button test at the top.
                    ShowStrongStar(i, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i]);
                }
            }
            //如果宠物阶数为4
            else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 4)
            {
                //循环读取装备格子ID，并更新装备物品图标，边框，背景
                leftPanelEquipList[i].name = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList4[i]].itemID.ToString();
                // Rank 4 reads qualityList4 for pet type lookups; the pet's type must be a key in
                // dict_QualityDemandConfig, or the refresh throws on the first slot.
                leftPanelEquipIconList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList4[i]].itemIcon.ToString();
                leftPanelEquipList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList4[i]].itemQuality.ToString();
                //如果当前读取到的装备格子ID为0，则为灰色显示
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.black;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.black;
                    //如果玩家拥有该装备
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList4[i]))
                    {
                        // Owning the rank 4 item turns the marker on regardless of level; level
                        // only picks between the two tints and texts.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList4[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //如果角色可以制造装备
                    else if (IsEquipCanMake(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList4[i]))
                    {
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList4[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //玩家没有该装备且不可制造
                    else
                    {
                        // Without this hide, a slot whose rank 4 item is unavailable would keep a
                        // marker from an earlier refresh.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    // At rank 4 the bar is 40. Strengths 40, 40, 40, 39 leave the button grey,
                    // because the last slot's 39 is under the bar, while its stars still show for
                    // 39.
                    ShowStrongStar(i, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i]);
                }
            }
            //如果宠物阶数为5
            else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 5)
            {
                //循环读取装备格子ID，并更新装备物品图标，边框，背景
                leftPanelEquipList[i].name = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList5[i]].itemID.ToString();
                // Rank 5 swaps in qualityList5. The required item is shown in every slot, filled
                // or empty, which is why the sprites are set before the empty check.
                leftPanelEquipIconList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList5[i]].itemIcon.ToString();
                leftPanelEquipList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList5[i]].itemQuality.ToString();
                //如果当前读取到的装备格子ID为0，则为灰色显示
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.black;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.black;
                    //如果玩家拥有该装备
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList5[i]))
                    {
                        // Ownership at rank 5 is decided only by whether qualityList5[i] is a key
                        // in allEquipID.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList5[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //如果角色可以制造装备
                    else if (IsEquipCanMake(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList5[i]))
                    {
                        // A craftable rank 5 item shows the same marker as an owned one. The
                        // ownership branch above is tested first, so an item that is both owned
                        // and craftable takes the owned path.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList5[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //玩家没有该装备且不可制造
                    else
                    {
                        // If a rank 5 item is neither owned nor craftable, the marker is turned
                        // off for that slot.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    // Rank 5 needs each strength to be at least 50 for a white button. A slot at
                    // exactly 50 passes, because the comparison is strict.
                    ShowStrongStar(i, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i]);
                }
            }
            //如果宠物阶数为6
            else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 6)
            {
                //循环读取装备格子ID，并更新装备物品图标，边框，背景
                leftPanelEquipList[i].name = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList6[i]].itemID.ToString();
                // Rank 6 uses qualityList6. Like the other ranks, it renames the frame's object to
                // the item ID before setting the sprites.
                leftPanelEquipIconList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList6[i]].itemIcon.ToString();
                leftPanelEquipList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList6[i]].itemQuality.ToString();
                //如果当前读取到的装备格子ID为0，则为灰色显示
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.black;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.black;
                    //如果玩家拥有该装备
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList6[i]))
                    {
                        // If the rank 6 item is owned, the marker is shown and only the pet's
                        // level decides its tint.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList6[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            // The pet's level is at least the rank 6 item's itemLv, so the slot
                            // shows the ready tint and "可装备".
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //如果角色可以制造装备
                    else if (IsEquipCanMake(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList6[i]))
                    {
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList6[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //玩家没有该装备且不可制造
                    else
                    {
                        // At rank 6 a missing, uncraftable item leaves only the black outline.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    // At rank 6 the button test compares this same strength against 60.
                    ShowStrongStar(i, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i]);
                }
            }
            //如果宠物阶数为7
            else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 7)
            {
                //循环读取装备格子ID，并更新装备物品图标，边框，背景
                leftPanelEquipList[i].name = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList7[i]].itemID.ToString();
                // Rank 7 reads qualityList7. The lookup chain is identical to the other ranks;
                // only the list member changes.
                leftPanelEquipIconList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList7[i]].itemIcon.ToString();
                leftPanelEquipList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList7[i]].itemQuality.ToString();
                //如果当前读取到的装备格子ID为0，则为灰色显示
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.black;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.black;
                    //如果玩家拥有该装备
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList7[i]))
                    {
                        // An owned rank 7 item always shows the marker, even when the pet's level
                        // is too low.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList7[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //如果角色可以制造装备
                    else if (IsEquipCanMake(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList7[i]))
                    {
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList7[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            // For a craftable rank 7 item, a pet level below itemLv shows "未装备" in
                            // grey, exactly as it would for an owned one.
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //玩家没有该装备且不可制造
                    else
                    {
                        // At rank 7 the marker is hidden whenever the item is neither owned nor
                        // craftable.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    // Rank 7's bar is 70. A slot at 69 greys the button, and the break at the top
                    // stops that check at the first such slot.
                    ShowStrongStar(i, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i]);
                }
            }
            //如果宠物阶数为8
            else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 8)
            {
                //循环读取装备格子ID，并更新装备物品图标，边框，背景
                leftPanelEquipList[i].name = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList8[i]].itemID.ToString();
                // Rank 8 reads qualityList8. An index past the list's end throws, so this list
                // needs four entries like the others.
                leftPanelEquipIconList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList8[i]].itemIcon.ToString();
                leftPanelEquipList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList8[i]].itemQuality.ToString();
                //如果当前读取到的装备格子ID为0，则为灰色显示
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.black;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.black;
                    //如果玩家拥有该装备
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList8[i]))
                    {
                        // At rank 8, ownership is checked by whether the required item ID is a key
                        // in allEquipID.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList8[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            // The pet's level is at least itemLv, so the slot shows "可装备" in the
                            // ready tint.
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //如果角色可以制造装备
                    else if (IsEquipCanMake(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList8[i]))
                    {
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList8[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //玩家没有该装备且不可制造
                    else
                    {
                        // The marker is cleared here so that no marker from an earlier refresh
                        // stays on this slot.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    // The bar at rank 8 is 80, and ShowStrongStar receives the same raw strength
                    // value the bar was compared against.
                    ShowStrongStar(i, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i]);
                }
            }
            //如果宠物阶数为9
            else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 9)
            {
                //循环读取装备格子ID，并更新装备物品图标，边框，背景
                leftPanelEquipList[i].name = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList9[i]].itemID.ToString();
                // Rank 9 is the last rank whose button can show: qualityList9 is read here, and
                // the button test above used the bar of 90.
                leftPanelEquipIconList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList9[i]].itemIcon.ToString();
                leftPanelEquipList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList9[i]].itemQuality.ToString();
                //如果当前读取到的装备格子ID为0，则为灰色显示
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.black;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.black;
                    //如果玩家拥有该装备
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList9[i]))
                    {
                        // An owned rank 9 item turns the marker on, and the level test below
                        // chooses its text.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList9[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //如果角色可以制造装备
                    else if (IsEquipCanMake(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList9[i]))
                    {
                        // IsEquipCanMake is the only other way to show the marker for a rank 9
                        // item that is not owned.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList9[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //玩家没有该装备且不可制造
                    else
                    {
                        // At rank 9 the marker is hidden when the item can be neither found nor
                        // crafted.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    // A rank 9 strength of 90 or more in all four slots, with all slots filled,
                    // leaves the button visible and white.
                    ShowStrongStar(i, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i]);
                }
            }
            //如果宠物阶数为10
            else if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality == 10)
            {
                //循环读取装备格子ID，并更新装备物品图标，边框，背景
                leftPanelEquipList[i].name = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList10[i]].itemID.ToString();
                // Rank 10 uses qualityList10. The button was already hidden at the top, so this
                // branch only draws the slots.
                leftPanelEquipIconList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList10[i]].itemIcon.ToString();
                leftPanelEquipList[i].spriteName = BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList10[i]].itemQuality.ToString();
                //如果当前读取到的装备格子ID为0，则为灰色显示
                if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipArray[i] == 0)
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.black;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.black;
                    //如果玩家拥有该装备
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList10[i]))
                    {
                        // At rank 10 the marker logic runs the same way even though there is no
                        // rank-up button to enable.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList10[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //如果角色可以制造装备
                    else if (IsEquipCanMake(BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList10[i]))
                    {
                        // A craftable rank 10 item shows the same marker as an owned one;
                        // IsEquipCanMake is reached only when ownership fails.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(true);
                        //如果宠物等级小于装备等级需求
                        if (petCard.levle < BaseData.dict_ItemData[BaseData.dict_QualityDemandConfig[MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].type].qualityList10[i]].itemLv)
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "未装备";
                        }
                        else
                        {
                            leftPanelEquipIsInValid[i].GetComponent<UISprite>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].GetComponent<UILabel>().color = new UnityEngine.Color(0.573f, 0.816f, 0.314f, 1.0f);
                            leftPanelEquipIsInValidLabel[i].text = "可装备";
                        }
                    }
                    //玩家没有该装备且不可制造
                    else
                    {
                        // When no rank 10 item is available, the slot keeps its black outline and
                        // no marker.
                        leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    leftPanelEquipList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIconList[i].color = UnityEngine.Color.white;
                    leftPanelEquipIsInValid[i].gameObject.SetActive(false);
                    // At rank 10 the stars still reflect each filled slot's strength, though no
                    // bar is checked, since the strength test at the top is skipped for quality
                    // 10.
                    ShowStrongStar(i, MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i]);
                }
            }
        }
    }
}
