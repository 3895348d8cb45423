/*
 * Drives several kinds of union list row from one component, with each Init method filling its own
 * group of fields. The rows are member, leader, applicant (with two buttons), activity, activity
 * result, mine-raid record and activity-manager rows. Activity rows read BaseData union configs
 * and MainPlayer.mainPlayer.myUnionData, branching on activityType 1000, 2000 or 3000.
 * InitCountDownLabel starts a once-per-second CountDown that updates a timer label and destroys
 * the row when the time is nearly up.
 */
using UnityEngine;
using System.Collections.Generic;
using _BaseData;

public class InitMyUnionItemView : MonoBehaviour {

    //普通成员信息控件
    public UISprite charIcon;

    public UILabel level;

    public UILabel name;

    public UILabel unionJob;

    public UILabel vipLv;

    //公会长
    public UISprite managerCharIcon;

    public UILabel managerLevel;

    public UILabel managerName;

    public UILabel managerUnionJob;

    public UILabel mamagerLoginTime;

    //入会申请者信息
    public UISprite checkCharIcon;

    public UILabel checkCharLevel;

    public UILabel checkName;

    public UIButton allowButton;

    public UIButton notAllowButton;

    //公会日志
    public UIButton logButton;
    //日志名称
    public UILabel logName;
    //日志描述
    public UILabel logDescribe;
    //联盟名称
    public UILabel logUnionName;
    //日志图标
    public UISprite logIcon;
    //倒计时
    public UILabel CountDownLabel;

    /// <summary>
    /// Target time of day, held as hours from midnight by InitCountDownLabel.
    /// </summary>
    public System.TimeSpan StartTime;
    //离线天数
    public UILabel offLineDays;
    
	// Use this for initialization
	void Start () 
    {

	}

    /// <summary>
    /// startTime is an hour of the day, so 20 becomes 20:00:00. CancelInvoke runs first so that a
    /// repeated call leaves only one repeating CountDown.
    /// </summary>
    public void InitCountDownLabel(int startTime)
    {
        CountDownLabel.gameObject.SetActive(true);
        StartTime = new System.TimeSpan(startTime, 0, 0);
        CancelInvoke("CountDown");
        InvokeRepeating("CountDown", 0f, 1f);
    }
    void CountDown()
    {
        // Current time of day with the date discarded.
        System.TimeSpan dt = new System.TimeSpan(System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
        // Duration() takes the absolute difference. At 18:30:00 with a target of 20:00:00 the
        // label shows 01:30:00; after 20:00 it shows the time elapsed since the target.
        System.TimeSpan cd = StartTime.Subtract(dt).Duration();
        // Once the difference is one second or less, the whole row GameObject is destroyed, which
        // also ends the repeating invoke.
        if (cd.TotalSeconds > 1)
        {
            CountDownLabel.text = cd.ToString();
        }
        else
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// For the member row, a VIP level of 0 hides the badge's parent but still writes "0" into the
    /// label.
    /// </summary>
    public void InitMyUnionItem ( int _sex , int _job , int _lv , string _name , int _unionJob , int _vipLv , int _unionDonate , int days )
    {
        charIcon.spriteName = Globe.ReturnHeadImage(_job, _sex);
        if (vipLv != null)
        {
            if (_vipLv == 0)
            {
                vipLv.transform.parent.gameObject.SetActive(false);
            }
            vipLv.text = _vipLv.ToString();
        }
        name.text = _name;
        level.text = "Lv." + _lv.ToString();
        // Places the level 10 units past the name label's width, keeping its current y; a width of
        // 80 gives x = 90.
        level.transform.localPosition = new Vector3(name.width + 10, level.transform.localPosition.y, 0);
        // A days value above 0 shows "离线 : N天" (offline N days); 0 or less hides the label.
        if (days > 0)
        {
            offLineDays.text = "离线 : " + days+"天";
            offLineDays.gameObject.SetActive(true);
        }
        else
        {
            offLineDays.gameObject.SetActive(false);
        }
        // Union jobs 1–4 map to 会长 (leader), 元老 (elder), 精英 (elite) and 成员 (member), each followed
        // by a contribution ("贡献") line. Job 5 and any other value leave the label empty.
        switch (_unionJob) 
        { 
            case 1:
                unionJob.text = "职位 : 会长"+"\n贡献 : "+_unionDonate;
                break;
            case 2:
                unionJob.text = "职位 : 元老" + "\n贡献 : " + _unionDonate;
                break;
            case 3:
                unionJob.text = "职位 : 精英" + "\n贡献 : " + _unionDonate;
                break;
            case 4:
                unionJob.text = "职位 : 成员" + "\n贡献 : " + _unionDonate;
                break;
            case 5:
                unionJob.text = string.Empty;
                break;
            default:
                unionJob.text = string.Empty;
                break;
        }
    }


    /// <summary>
    /// The leader row uses the same job titles as the member row but without contribution, and sets
    /// the login time only when its label exists.
    /// </summary>
    public void InitUnionManagerItem ( int _sex , int _job , int _lv , string _name , int _unionJob , string _time )
    {
        managerCharIcon.spriteName = Globe.ReturnHeadImage(_job, _sex);
        managerLevel.text = _lv.ToString();
        managerName.text = _name;
        if (mamagerLoginTime != null)
        {
            mamagerLoginTime.text = _time;
        }
        switch (_unionJob) 
        { 
            case 1: 
                managerUnionJob.text = "会长";
                break;
            case 2:
                managerUnionJob.text = "元老";
                break;
            case 3:
                managerUnionJob.text = "精英";
                break;
            case 4:
                managerUnionJob.text = "成员";
                break;
            case 5:
                managerUnionJob.text = string.Empty;
                break;
            default:
                managerUnionJob.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Both buttons carry the applicant id as their name. Index 0 is allowButton and index 1 is
    /// notAllowButton, so the caller can tell the choice by which button fired and the applicant by
    /// its name.
    /// </summary>
    public UIButton [] InitCheckItem ( int _id , int _sex , int _job , int _lv , string _name )
    {
        checkCharIcon.spriteName = Globe.ReturnHeadImage(_job, _sex);
        checkCharLevel.text = _lv.ToString();
        checkName.text = _name;
        UIButton [] buttons = new UIButton[2];
        allowButton.name = _id.ToString();
        notAllowButton.name = _id.ToString();
        buttons[0] = allowButton;
        buttons[1] = notAllowButton;
        return buttons;
    }

    /// <summary>
    /// For the active-activity row, an activityType other than 1000, 2000 or 3000 leaves logName
    /// and logIcon as they were. The button is labelled "参 加" (join) but not renamed.
    /// </summary>
    public UIButton InitUnionActivityItem ( int _activityId )
    {
        UnionActivityStartTimeConf uac = BaseData.dict_UnionActivityTimeConfig[_activityId];
        logDescribe.text = "[fbe7c2]" + uac.activityDescribe + "[-]";
        switch (uac.activityType)
        {
            case 1000:
                logName.text = "[74fd05]" + uac.activityName + " : " + BaseData.dict_MonsterInfoConfig[MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId].name + "[-]";
                logIcon.spriteName = "161021" ;
                break;
            case 2000 :
                // A base id of 0 means no stronghold is set ("未设置据点"), and a notice is shown
                // instead of a dict_UnionBaseWarConfig lookup.
                if (MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId == 0)
                {
                    logName.text = "[74fd05]" + uac.activityName + " : 未设置据点！[-]";
                }
                else
                {
                    logName.text = "[74fd05]" + uac.activityName + " : " + BaseData.dict_UnionBaseWarConfig[MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId].baseWarName + "[-]";
                }
                logIcon.spriteName = "161017";
                break;
            case 3000 :
                logName.text = "[74fd05]" + uac.activityName + " : " +MainPlayer.mainPlayer.againstUnionName + "[-]";
                logIcon.spriteName = "161018";
                break;
            default:
                break;
        }
        logButton.transform.Find("Label").GetComponent<UILabel>().text = "参 加";
        return logButton;
    }

    /// <summary>
    /// Result row for a finished activity: _isWin 0 shows the defeat text and any other value the
    /// victory text. The button is named with the activity id and labelled "查 看" (view).
    /// </summary>
    public UIButton InitUnionActivityResultItem ( int _activityId , int _isWin)
    {
        switch (BaseData.dict_UnionActivityTimeConfig[_activityId].activityType)
        {
            case 1000 :
                logName.text = "[fffa7c]异域远征[-] ";
                break;
            case 2000:
                // Takes the first key of dict_UnionActivityReport, so that dictionary must hold at
                // least one entry. If it holds several, which one comes first depends on the
                // dictionary's enumeration order.
                List<int> key = new List<int>(BaseData.dict_UnionActivityReport.Keys);
                logName.text = "[fffa7c]据点战 : [-][00ffff]" + BaseData.dict_UnionBaseWarConfig[BaseData.dict_UnionActivityReport[key[0]].pointId].baseWarName 
                    + "[-]";
                break;
            case 3000:
                logName.text = "[fffa7c]公会战 : [-][00ffff]" + MainPlayer.mainPlayer.unionBattleResultUnionName + "[-]";
                break;
            default:
                break;
        }
        if (_isWin == 0)
        {
            logDescribe.text = "[67350b]活动已结束，很遗憾，失败了！[-]";
        }
        else
        {
            logDescribe.text = "[67350b]活动已结束，恭喜公会取得胜利！[-]";
        }
        logButton.name = _activityId.ToString();
        logButton.transform.Find("Label").GetComponent<UILabel>().text = "查 看";
        return logButton;
    }


    /// <summary>
    /// Mine-raid record naming the attacker and level, plus the attacker's union, or "无所属"
    /// (unaffiliated) when attack_union_name is empty. The button is named with attack_char and
    /// labelled "复 仇" (revenge).
    /// </summary>
    public UIButton InitUnionDiggingDefenderItem ( DefendLogInfo _defendData )
    {
        logName.text = "[f6a36b]敌袭 : " + _defendData.attack_name + ".Lv" + _defendData.attack_lv + "[-] "; 
        if (_defendData.attack_union_name == string.Empty)
        {
            logDescribe.text = "[cb0202]无所属[-][fbe7c2]成员袭击我们的矿山，损失惨重，快去报仇！[-]";
        }
        else
        {
            logDescribe.text = "[cb0202]" + _defendData.attack_union_name + "[-][fbe7c2]成员袭击我们的矿山，损失惨重，快去报仇！[-]";
        }
        logButton.name = _defendData.attack_char.ToString();
        logButton.transform.Find("Label").GetComponent<UILabel>().text = "复 仇";
        return logButton;
    }

    /// <summary>
    /// Works like InitUnionActivityItem, with the same lookups and the same base-id-0 notice but
    /// different colours. It sets no icon and leaves the button's label and name unchanged.
    /// </summary>
    public UIButton InitActivityManagerItem ( int _activityId )
    {
        UnionActivityStartTimeConf uac = BaseData.dict_UnionActivityTimeConfig[_activityId];
        logDescribe.text = "[67350b]" + uac.activityDescribe + "[-]";
        switch (uac.activityType)
        {
            case 1000:
                logName.text = "[fffa7c]" + uac.activityName + " : [-][00ffff]" + BaseData.dict_MonsterInfoConfig[MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId].name + "[-]";
                break;
            case 2000:
                if (MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId == 0)
                {
                    logName.text = "[fffa7c]" + uac.activityName + " : [-][00ffff]未设置据点！[-]";
                }
                else
                {
                    logName.text = "[fffa7c]" + uac.activityName + " : [-][00ffff]" + BaseData.dict_UnionBaseWarConfig[MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId].baseWarName + "[-]";
                }
                break;
            case 3000:
                logName.text = "[fffa7c]" + uac.activityName + " : [-][00ffff]" + MainPlayer.mainPlayer.againstUnionName + "[-]";
                break;
            default:
                break;
        }
        return logButton;
    }

}
