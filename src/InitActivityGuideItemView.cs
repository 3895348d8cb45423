using UnityEngine;
using LitJson;
using System.Xml.Serialization;
using CSBase;

/// <summary>
/// Init activity guide item view.
/// </summary>
public class InitActivityGuideItemView : MonoBehaviour {

	/// <summary>
	/// The activity name label.
	/// </summary>
	public UILabel activityNameLabel;

	/// <summary>
	/// The activity open lv label.
	/// </summary>
	public UILabel activityOpenLvLabel;

	/// <summary>
	/// The activity describe label.
	/// </summary>
	public UILabel activityDescribeLabel;

	/// <summary>
	/// The activity reward describe label.
	/// </summary>
	public UILabel activityRewardDescribeLabel;

	/// <summary>
	/// The activity go button.
	/// </summary>
	public UIButton activityGoButton;

	// Use this for initialization
	void Start () 
	{
	
	}
		
		/// <summary>
		/// Inits the activity item.
		/// </summary>
		/// <returns>The activity item.</returns>
		/// <param name="_activityInfo">_activity info.</param>
	public UIButton InitActivityItem (_BaseData.ActivityGuideConf _activityInfo)
	{	
		if (_activityInfo.activity_id == 1002) {
			activityNameLabel.text = "[fdff2d]" + _activityInfo.activity_title + "[-](" + 
				MainPlayer.mainPlayer.rewardCurrentCount + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_rewardCount) + ")";
		} else if (_activityInfo.activity_id == 2003) {
			activityNameLabel.text = "[fdff2d]" + _activityInfo.activity_title + "[-](" + 
				MainPlayer.mainPlayer.arenaCurrentCount + "/" + (20 + _BaseData.BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_arenaCount) + ")";
		} else {
			activityNameLabel.text = "[fdff2d]" + _activityInfo.activity_title + "[-]";
		}
		if (_activityInfo.openLv == 1) {
			activityOpenLvLabel.gameObject.SetActive(false);
		} else {
			activityOpenLvLabel.text = "开放等级 : " + _activityInfo.openLv;
		}
		activityDescribeLabel.text = _activityInfo.introduce;
		activityRewardDescribeLabel.text = "[奖 励]" + _activityInfo.rewardIntroduce;
		return activityGoButton;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
	
	}
}
