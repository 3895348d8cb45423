/*
 * Builds one festival activity row from BaseData.dict_FestivalActivityConfig, with condition_type
 * deciding the layout. Type 4000 is a purchase showing a price and the coupon mark. The listed
 * progress types show a claim button with a "current/required" line read from
 * MainPlayer.mainPlayer counters, while 1001, 2004 and unlisted types hide the condition label.
 * Reward entries fill the preset InitEquipItemView slots in order, and clicking a slot asks
 * Globe.FestivalActivityPanel to show tips for that item.
 */
using UnityEngine;
using System.Collections.Generic;
using _BaseData;

public class InitFestivalActivityItemView : MonoBehaviour {

    //活动获得按钮
    public UIButton getButton;
    //活动名
    public UILabel nameLabel;
    //活动描述
    public UILabel describeLabel;
    //活动条件
    public UILabel conditionLabel;
    //活动物品
    public List<InitEquipItemView> itemsAndCount = new List<InitEquipItemView>();
    //是否VIP奖励
    public GameObject coupon;
    //Vip等级要求
    public UILabel vipNeedLevel;
	// Use this for initialization
	void Start () {
	
	}

    public UIButton InitItem( int _itemId )
    {
        FestivalActivityConf fac = BaseData.dict_FestivalActivityConfig[_itemId];
        nameLabel.text = fac.activity_title;
        describeLabel.text = fac.introduce;
        // A vip_lv of 0 means no VIP requirement and hides the label.
        if (fac.vip_lv == 0)
        {
            vipNeedLevel.gameObject.SetActive(false);
        }
        else
        {
            vipNeedLevel.gameObject.SetActive(true);
            vipNeedLevel.text = fac.vip_lv.ToString();
        }
        // In the purchase case the button reads "购买" (buy) and the condition line shows the price;
        // every other type reads "领取" (claim).
        if (fac.condition_type == 4000)
        {
            getButton.transform.Find("Label").GetComponent<UILabel>().text = "购买";
            conditionLabel.text = "价格 : " + fac.condition_count;
            coupon.SetActive(true);
        }
        else
        {
            getButton.transform.Find("Label").GetComponent<UILabel>().text = "领取";
            // Each progress case shows min(current, required)/required. With charLevle 15 and
            // condition_count 20 the text is "进度 : 15/20", and at 25 it is capped to "20/20". The
            // test is a strict less-than, so reaching exactly the requirement also prints the
            // requirement.
            switch (fac.condition_type)
            {
                case 1000:
                    conditionLabel.text = "进度 : "+(MainPlayer.mainPlayer.charLevle < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ? 
                        MainPlayer.mainPlayer.charLevle.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" + 
                        BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                // Types 1001 and 2004 have no progress counter and hide the condition line.
                case 1001 :
                    conditionLabel.gameObject.SetActive(false);
                    break;
                case 1005 :
                    conditionLabel.text = "进度 : "+(MainPlayer.mainPlayer.petCount < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ? 
                        MainPlayer.mainPlayer.petCount.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" + 
                        BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                case 1007 :
                    conditionLabel.text = "进度 : "+(MainPlayer.mainPlayer.battleWinCount < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ? 
                        MainPlayer.mainPlayer.battleWinCount.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" + 
                        BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                case 1008:
                    conditionLabel.text = "进度 : "+(MainPlayer.mainPlayer.plunderSucceedTaskCount < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ?
                          MainPlayer.mainPlayer.plunderSucceedTaskCount.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" +
                          BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                case 2000 :
                    conditionLabel.text = "进度 : " + (MainPlayer.mainPlayer.ventureTaskCount < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ?
                          MainPlayer.mainPlayer.ventureTaskCount.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" +
                          BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                case 2001:
                    conditionLabel.text = "进度 : " + (MainPlayer.mainPlayer.arenaTaskCount < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ?
                          MainPlayer.mainPlayer.arenaTaskCount.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" +
                          BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                case 2002 :
                    conditionLabel.text = "进度 : " + (MainPlayer.mainPlayer.rewardTaskCount < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ?
                          MainPlayer.mainPlayer.rewardTaskCount.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" +
                          BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                case 2003 :
                    conditionLabel.text = "进度 : " + (MainPlayer.mainPlayer.openBoxTaskCount < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ?
                          MainPlayer.mainPlayer.openBoxTaskCount.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" +
                          BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                case 2004 :
                    conditionLabel.gameObject.SetActive(false);
                    break;
                case 2005 :
                    // The text is only updated while the label is already active; if it was hidden
                    // earlier it stays hidden with its old text.
                    if (conditionLabel.gameObject.activeSelf)
                    {
                        conditionLabel.text = "进度 : " + (MainPlayer.mainPlayer.addPowerCount < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ?
                              MainPlayer.mainPlayer.addPowerCount.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" +
                              BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    }  
                    break;
                case 3000 :
                    conditionLabel.text = "进度 : " + (MainPlayer.mainPlayer.cost_rmb < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ?
                          MainPlayer.mainPlayer.cost_rmb.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" +
                          BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                case 3001 :
                    conditionLabel.text = "进度 : " + (MainPlayer.mainPlayer.everyDayCostRmb < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ?
                          MainPlayer.mainPlayer.everyDayCostRmb.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" +
                          BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                case 3002 :
                    conditionLabel.text = "进度 : " + (MainPlayer.mainPlayer.vip_level < BaseData.dict_FestivalActivityConfig[_itemId].condition_count ?
                          MainPlayer.mainPlayer.vip_level.ToString() : BaseData.dict_FestivalActivityConfig[_itemId].condition_count.ToString()) + "/" +
                          BaseData.dict_FestivalActivityConfig[_itemId].condition_count;
                    break;
                // Types not listed above hide the condition line.
                default :
                    conditionLabel.gameObject.SetActive(false);
                    break;
            }
            // The coupon mark belongs only to purchase rows.
            coupon.SetActive(false);
        }      
        // num walks the slots in the dictionary's enumeration order, one slot per reward entry;
        // slots after the last entry are left as they were.
        int num = 0;
        foreach ( KeyValuePair<int,int> kp in fac.activityItemAndCount )
        {
            itemsAndCount[num].InitItem( kp.Key , kp.Value );
            itemsAndCount[num].gameObject.SetActive(true);
            // The slot's GameObject is named with the item id so that ItemsAndCountClick can read
            // it back with int.Parse.
            itemsAndCount[num].name = kp.Key.ToString();
            UIEventListener.Get(itemsAndCount[num].gameObject).onClick += ItemsAndCountClick;
            num++;
        }
        // The id is prefixed with "1": activity 35 gives the button name "135".
        getButton.name = "1" + _itemId.ToString();
        return getButton;
    }

    /// <summary>
    /// Forwards the clicked slot's item id via SendMessage to ShowItemTips, so the festival panel
    /// needs a method by that name that accepts an int.
    /// </summary>
    void ItemsAndCountClick(GameObject go)
    {
        Globe.FestivalActivityPanel.SendMessage("ShowItemTips", int.Parse(go.name));
    }
	// Update is called once per frame
	void Update () {
	
	}
}
