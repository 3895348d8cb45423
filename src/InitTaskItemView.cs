/*
 * Fills one quest entry from BaseData.dict_TaskConfig and returns its submit button. InitTaskItem
 * first builds up to five rewards as two parallel lists, rewardType and reward_Count, and then
 * shows each one in the sprite, label or equip slot with the same index. It then writes a progress
 * label capped at the goal and sets the name and description. Item slots get ShowItemTips as their
 * click handler, which reads the item id back from the slot's GameObject name and fills the shared
 * Globe.ItemTipsPanel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using _BaseData;
using LitJson;

public class InitTaskItemView : MonoBehaviour {
	/// <summary>
	/// rewardSprite, equipList and rewardLabel are indexed by the same slot number as rewardType,
	/// so each needs at least as many inspector entries as there are rewards, up to five, or index
	/// i throws.
	/// </summary>
	public List<UISprite> rewardSprite=new List<UISprite>();
	public List<GameObject> equipList=new List<GameObject>();
	public List<UILabel> rewardLabel=new List<UILabel>();
	/// <summary>
	/// For "item" entries reward_Count holds the item id, not the quantity, and the quantity is
	/// looked up again from equipReward when the label is written.
	/// </summary>
	public List<string> rewardType=new List<string>();
	public List<int> reward_Count=new List<int>();
	public UILabel taskName, taskDes, taskExp, taskGold, taskCoupon, taskPower;
	public UIButton taskSubmitButton;
	public UILabel conditionCount;
	/// <summary>
	/// Every lookup assumes _taskId is a key of dict_TaskConfig; a missing key throws
	/// KeyNotFoundException.
	/// </summary>
	public UIButton InitTaskItem(int _taskId) 
	{
		//装备 上限5个
		if(rewardType.Count!=0)
		{
			rewardType.Clear();
			reward_Count.Clear();
		}
		// The order of these checks sets the slot order: exp, gold, coupon, stamina, then items.
		// For example, exp 100, gold 0 and coupon 20 give slot 0 = exp and slot 1 = coupon,
		// because zero amounts are skipped.
		if(BaseData.dict_TaskConfig[_taskId].taskCharExp!=0&&rewardType.Count<5)
		{
			rewardType.Add("charexp");
			reward_Count.Add(BaseData.dict_TaskConfig[_taskId].taskCharExp);
		}
		if(BaseData.dict_TaskConfig[_taskId].taskGold!=0&&rewardType.Count<5)
		{
			rewardType.Add("gold");
			reward_Count.Add(BaseData.dict_TaskConfig [_taskId].taskGold);
		}
		if(BaseData.dict_TaskConfig[_taskId].taskCoupon!=0&&rewardType.Count<5)
		{
			rewardType.Add("coupon");
			reward_Count.Add(BaseData.dict_TaskConfig [_taskId].taskCoupon);
		}
		if(BaseData.dict_TaskConfig[_taskId].taskPower!=0&&rewardType.Count<5)
		{
			rewardType.Add("power");
			reward_Count.Add(BaseData.dict_TaskConfig [_taskId].taskPower);
		}		
		// Items only fill the slots that are left: when all four currencies are present, one item
		// fits. Keys of 0 are skipped.
		foreach(KeyValuePair<int,int> ekv in BaseData.dict_TaskConfig[_taskId].equipReward)
		{
			if(ekv.Key!=0&&rewardType.Count < 5)
			{                  	
				rewardType.Add("item");
				reward_Count.Add(ekv.Key);
			}
		}		
		// Currency rewards use the sprite and label at i, while items use equipList[i] with the
		// label at i.
		foreach(UISprite s in rewardSprite) s.gameObject.SetActive(false);
		foreach(GameObject e in equipList) e.SetActive(false);
		foreach(UILabel l in rewardLabel) l.gameObject.SetActive(false);
		for(int i=0;i<rewardType.Count;i++)
		{
			switch(rewardType[i])
			{
				case "charexp":
				rewardSprite[i].gameObject.SetActive(true);
				rewardSprite[i].spriteName = "EXP";
				rewardSprite[i].SetDimensions(58,30);
				rewardLabel[i].gameObject.SetActive(true);
				rewardLabel[i].text=reward_Count[i].ToString();
				break;
				case "gold":
				rewardSprite[i].gameObject.SetActive(true);
				rewardSprite[i].spriteName = "GoldCoin";
				rewardSprite[i].SetDimensions(34,34);
				rewardLabel[i].gameObject.SetActive(true);
				rewardLabel[i].text=reward_Count[i].ToString();
				break;
				case "coupon":
				rewardSprite[i].gameObject.SetActive(true);
				rewardSprite[i].spriteName = "Coupon";
				rewardSprite[i].SetDimensions(32,32);
				rewardLabel[i].gameObject.SetActive(true);
				rewardLabel[i].text=reward_Count[i].ToString();
				break;
				case "power":
				rewardSprite[i].gameObject.SetActive(true);
				rewardSprite[i].spriteName = "tili";
				rewardSprite[i].SetDimensions(32,32);
				rewardLabel[i].gameObject.SetActive(true);
				rewardLabel[i].text=reward_Count[i].ToString();
				break;
				case "item":
				// ShowItemTips later parses the name set on the next line, so that name must stay
				// the numeric item id.
				UIEventListener.Get(equipList[i]).onClick -= ShowItemTips;
				UIEventListener.Get(equipList[i]).onClick += ShowItemTips;
				equipList[i].name=reward_Count[i].ToString();
				equipList[i].SetActive(true);
				equipList[i].GetComponent<InitEquipItemView>().InitTaskItem(reward_Count[i]);
				rewardLabel[i].gameObject.SetActive(true);
				// The label shows the quantity, found by using the item id stored in reward_Count
				// as the equipReward key.
				rewardLabel[i].text=BaseData.dict_TaskConfig[_taskId].equipReward[reward_Count[i]].ToString();
				break;
			}
		}
		// Progress is shown as min(current, goal)/goal. For example, level 12 with a goal of 10
		// shows "10/10", and level 7 shows "7/10".
		switch(BaseData.dict_TaskConfig[_taskId].condition_type)
		{
		case 1000:
			conditionCount.text = (MainPlayer.mainPlayer.charLevle<BaseData.dict_TaskConfig[_taskId].condition_count?MainPlayer.mainPlayer.charLevle:BaseData.dict_TaskConfig[_taskId].condition_count).ToString()+"/"+BaseData.dict_TaskConfig[_taskId].condition_count;
			break;
		case 1001:
			// Types 1001 and 2004, and any type not listed, hide the progress label.
			conditionCount.gameObject.SetActive(false);
			break;
		case 1005:
			conditionCount.text = (MainPlayer.mainPlayer.petCount<BaseData.dict_TaskConfig[_taskId].condition_count?MainPlayer.mainPlayer.petCount:BaseData.dict_TaskConfig[_taskId].condition_count).ToString()+"/"+BaseData.dict_TaskConfig[_taskId].condition_count;
			break;
		case 1007:
			conditionCount.text = (MainPlayer.mainPlayer.battleWinCount<BaseData.dict_TaskConfig[_taskId].condition_count?MainPlayer.mainPlayer.battleWinCount:BaseData.dict_TaskConfig[_taskId].condition_count).ToString()+"/"+BaseData.dict_TaskConfig[_taskId].condition_count;
			break;
		case 2000:
			conditionCount.text = (MainPlayer.mainPlayer.ventureTaskCount<BaseData.dict_TaskConfig[_taskId].condition_count?MainPlayer.mainPlayer.ventureTaskCount:BaseData.dict_TaskConfig[_taskId].condition_count).ToString()+"/"+BaseData.dict_TaskConfig[_taskId].condition_count;
			break;
		case 2001:
			conditionCount.text = (MainPlayer.mainPlayer.arenaTaskCount<BaseData.dict_TaskConfig[_taskId].condition_count?MainPlayer.mainPlayer.arenaTaskCount:BaseData.dict_TaskConfig[_taskId].condition_count).ToString()+"/"+BaseData.dict_TaskConfig[_taskId].condition_count;
			break;
		case 2002:
			conditionCount.text = (MainPlayer.mainPlayer.rewardTaskCount<BaseData.dict_TaskConfig[_taskId].condition_count?MainPlayer.mainPlayer.rewardTaskCount:BaseData.dict_TaskConfig[_taskId].condition_count).ToString()+"/"+BaseData.dict_TaskConfig[_taskId].condition_count;
			break;
		case 2003:
			conditionCount.text = (MainPlayer.mainPlayer.openBoxTaskCount<BaseData.dict_TaskConfig[_taskId].condition_count?MainPlayer.mainPlayer.openBoxTaskCount:BaseData.dict_TaskConfig[_taskId].condition_count).ToString()+"/"+BaseData.dict_TaskConfig[_taskId].condition_count;
			break;
		case 2004:
			conditionCount.gameObject.SetActive(false);
			break;
		case 2005:
			// Types 2005 and 2009 write text only while the label is already active.
			if(conditionCount.gameObject.activeSelf)
			{
				conditionCount.text = (MainPlayer.mainPlayer.addPowerCount<BaseData.dict_TaskConfig[_taskId].condition_count?MainPlayer.mainPlayer.addPowerCount:BaseData.dict_TaskConfig[_taskId].condition_count).ToString()+"/"+BaseData.dict_TaskConfig[_taskId].condition_count;
			}
			break;
		case 2009:
			if(conditionCount.gameObject.activeSelf)
			{
				conditionCount.text = (MainPlayer.mainPlayer.plunderTaskCount<BaseData.dict_TaskConfig[_taskId].condition_count?MainPlayer.mainPlayer.plunderTaskCount:BaseData.dict_TaskConfig[_taskId].condition_count).ToString()+"/"+BaseData.dict_TaskConfig[_taskId].condition_count;
			}
			break;
		default:
			conditionCount.gameObject.SetActive(false);
			break;
		}
		
		taskName.text = BaseData.dict_TaskConfig [_taskId].taskName;
		taskDes.text = BaseData.dict_TaskConfig [_taskId].taskDes;
		// Type 2007 reaches the default case above, so its progress label is hidden, and here it
		// also changes the button caption. The button needs a child named "Label".
		if(BaseData.dict_TaskConfig [_taskId].condition_type==2007)
			taskSubmitButton.transform.Find("Label").GetComponent<UILabel>().text="每日关注";
		return taskSubmitButton;
	}

	/// <summary>
	/// int.Parse throws a FormatException if the clicked object's name is not a number.
	/// </summary>
	private void ShowItemTips(GameObject go)
	{
		// The panel is loaded from Resources once and kept in Globe. Later clicks reactivate it
		// and refill it with the new item id.
		if(Globe.ItemTipsPanel==null)
		{
			Globe.ItemTipsPanel=(GameObject)GameObject.Instantiate(Resources.Load("Prefab/ItemTipsPanel"));
			Globe.ItemTipsPanel.GetComponent<InitItemTipsView>().InitItemTips(int.Parse(go.name));
		}else{
			Globe.ItemTipsPanel.SetActive(true);
			Globe.ItemTipsPanel.GetComponent<InitItemTipsView>().InitItemTips(int.Parse(go.name));
		}
	}
}
