/*
 * Sends game requests for plundering, mine gold collection, union names, exchange codes, daily
 * sign-in, festival activities, guide counts and buying gold or power, and applies the server's
 * answers to the local player state. Each request method rebuilds the shared serverUrl and form
 * fields, adds the character id and the login mark, and passes a matching completion handler to
 * Connect. Each handler parses the reply with LitJson and compares "result" with one fixed token.
 * On a match it copies fields into MainPlayer.mainPlayer or BaseData, then it notifies a
 * controller through SendMessage. Some calls depend on earlier ones: the plunder search fills the
 * target that GetPlunderCharDataModel sends, and the festival configuration must be loaded before
 * activity ids can be looked up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using _BaseData;
using LitJson;

public partial class HttpRequestModel : MonoBehaviour
{
    #region 掠夺模块
    /// <summary>
    /// Reads the search filter from PlayerPrefs key "search", falling back to "all", so the last
    /// filter the player chose is sent again without being passed in.
    /// </summary>
    void StartPlunderScerchModel()
    {
        // Rebuilds the shared form for each request, so fields from an earlier request never carry
        // over.
        serverUrl = Globe.serverIP + "index.php/home/index/searchDiggings";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("search", PlayerPrefs.GetString("search", "all"));
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, StartPlunderScerchComplete, null);
    }
    /// <summary>
    /// Handles both a search and a counterattack reply, so both replies must have the same shape:
    /// "search_char" holds the target and "char" holds the player's gold.
    /// </summary>
    void StartPlunderScerchComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        // Only a reply equal to the fixed token updates state; any other result string is passed
        // unchanged to the controller.
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            SyncPlunderData(json["search_char"]);
            // A gold sync that throws is ignored, so a reply without usable "char" data still
            // reaches the controller after the target data is stored.
            try { PublicStaticFunction.SyncCharGold(json["char"]); } catch (Exception) { }
        }
        gameObject.SendMessage("StartPlunderScerchCompleteController", json["result"].ToString());
    }
    /// <summary>
    /// 反击：以对方为掠夺目标，返回同搜索
    /// </summary>
    void AttackBackModel()
    {
        // The reply goes to StartPlunderScerchComplete, so a counterattack loads its target into
        // plunderData just as a search does.
        serverUrl = Globe.serverIP + "index.php/home/index/attackBack";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("defend_char", MainPlayer.mainPlayer.attackBackCharId);
        form.AddField("diggings", MainPlayer.mainPlayer.unionAttackBack);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, StartPlunderScerchComplete, null);
    }
    /// <summary>
    /// Writes into the existing plunderData object rather than a new one, so every holder of that
    /// reference sees the new target at once.
    /// </summary>
    void SyncPlunderData(JsonData json)
    {
        PlunderCharInfo plunderData = MainPlayer.mainPlayer.plunderData;
        // The target id is the first defender, so char_id always equals defenders[0] after a sync.
        plunderData.char_id = int.Parse(json["defend_char1"].ToString());
        // For i = 0, 1, 2 the keys read are "defend_char1", "defend_char2" and "defend_char3";
        // defenders must already hold at least three slots.
        for (int i = 0; i < 3; i++)
        {
            plunderData.defenders[i] = int.Parse(json["defend_char" + (i + 1).ToString()].ToString());
        }
        // Every value goes through int.Parse, so a missing key or a non-integer string throws and
        // stops the handler before SendMessage runs.
        plunderData.canGetGold = int.Parse(json["get_resource"].ToString());
        plunderData.againstChar = int.Parse(json["foe"].ToString());
        plunderData.againstUnion = int.Parse(json["foeunion"].ToString());
        plunderData.getSpar = int.Parse(json["spar"].ToString());
        plunderData.getUnionDonate = int.Parse(json["union_donate"].ToString());
    }
    void GetPlunderCharDataModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getPlunderChar";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        // Sends the char_id stored by SyncPlunderData, so a search or counterattack must have
        // succeeded first or the previous or default target is sent.
        form.AddField("defend_char", MainPlayer.mainPlayer.plunderData.char_id);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, GetPlunderCharDataComplete, null);
    }
    void GetPlunderCharDataComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Builds a fresh CharBaseData and assigns it only after all parsing, so a parse
            // failure leaves the old plunderCharBase in place.
            CharBaseData charData = new CharBaseData();
            charData.charName = json["char"]["cha_name"].ToString();
            charData.charJob = int.Parse(json["char"]["cha_job"].ToString());
            charData.charSex = int.Parse(json["char"]["cha_sex"].ToString());
            charData.charLevel = int.Parse(json["char"]["cha_lv"].ToString());
            charData.vip_level = int.Parse(json["char"]["is_vip"].ToString());
            charData.tactical = int.Parse(json["char"]["cha_battlecount"].ToString());
            charData.justice_value = int.Parse(json["char"]["justice_value"].ToString());
            // Skips the union name when its value parses to null, which leaves unionname at its
            // default for a target with no union.
            if (json["char"]["union_name"] != null)
            {
                charData.unionname = json["char"]["union_name"].ToString();
            }
            MainPlayer.mainPlayer.plunderCharBase = charData;
            // Clears the old target's pets before adding, so the list holds only this reply's
            // pets; if the result does not match, the list keeps the previous target's pets.
            MainPlayer.mainPlayer.plunderPetData.Clear();
            for (int i = 0; i < json["pet"].Count; i++)
            {
                PetCard pet = new PetCard();
                pet.type = int.Parse(json["pet"][i]["pet_type"].ToString());
                // Name and icon come from the local pet config keyed by pet_type, so a type
                // missing from dict_PetConfig stops the loop part way.
                pet.name = BaseData.dict_PetConfig[pet.type].name;
                pet.petIcon = BaseData.dict_PetConfig[pet.type].petIcon;
                pet.quality = int.Parse(json["pet"][i]["pet_quality"].ToString());
                pet.grade = int.Parse(json["pet"][i]["pet_grade"].ToString());
                pet.levle = int.Parse(json["pet"][i]["pet_lv"].ToString());
                MainPlayer.mainPlayer.plunderPetData.Add(pet);
            }
        }
        gameObject.SendMessage("GetPlunderCharDataCompleteController", json["result"].ToString());
    }
    void DefenderRecordOpenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/openDefendRecord";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, DefenderRecordOpenComplete, null);
    }
    void DefenderRecordOpenComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        // Cleared before the result check, so on a failed reply the defence log is empty instead
        // of showing stale entries.
        MainPlayer.mainPlayer.defenderLogInfoList.Clear();
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // The six daily totals come from the "today" object and are replaced only on a
            // matching result.
            MainPlayer.mainPlayer.todayPlunderWinCount = int.Parse(json["today"]["plunder_win"].ToString());
            MainPlayer.mainPlayer.todayPlunderFailCount = int.Parse(json["today"]["plunder_fail"].ToString());
            MainPlayer.mainPlayer.todayPlunderGetGold = int.Parse(json["today"]["plunder_gold"].ToString());
            MainPlayer.mainPlayer.todayDefenderWinCount = int.Parse(json["today"]["defend_win"].ToString());
            MainPlayer.mainPlayer.todayDefenderFailCount = int.Parse(json["today"]["defend_fail"].ToString());
            MainPlayer.mainPlayer.todayDefenderLossGold = int.Parse(json["today"]["defend_gold"].ToString());
            // Each "record" element becomes one DefendLogInfo, in server order; an empty array
            // leaves the list empty.
            for (int i = 0; i < json["record"].Count; i++)
            {
                DefendLogInfo defendLogInfo = new DefendLogInfo();
                defendLogInfo.record_id = int.Parse(json["record"][i]["record_id"].ToString());
                defendLogInfo.attack_char = int.Parse(json["record"][i]["attack_char"].ToString());
                defendLogInfo.attack_name = json["record"][i]["attack_cha_name"].ToString();
                defendLogInfo.defend_char = int.Parse(json["record"][i]["defend_char"].ToString());
                defendLogInfo.defend_name = json["record"][i]["defend_cha_name"].ToString();
                defendLogInfo.attack_result = int.Parse(json["record"][i]["attack_result"].ToString());
                defendLogInfo.attack_getGold = int.Parse(json["record"][i]["attack_getresource"].ToString());
                defendLogInfo.attack_getSpar = int.Parse(json["record"][i]["attack_getspar"].ToString());
                defendLogInfo.attack_getDonate = int.Parse(json["record"][i]["attack_getdonate"].ToString());
                MainPlayer.mainPlayer.defenderLogInfoList.Add(defendLogInfo);
            }
        }
        gameObject.SendMessage("DefenderRecordOpenCompleteController", json["result"].ToString());
    }
    #endregion

    #region 领取矿石模块
    void GetGoldInfoModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getGoldInfo";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, GetGoldInfoComplete, null);
    }
    void GetGoldInfoComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Stores the collectable, lost and box amounts for the mine; they stay unchanged if
            // the result does not match.
            MainPlayer.mainPlayer.diggingsCanGetGold = int.Parse(json["diggings"]["my_resource"].ToString());
            MainPlayer.mainPlayer.diggingsLoseGold = int.Parse(json["diggings"]["lost_resource"].ToString());
            MainPlayer.mainPlayer.diggingsBoxCount = int.Parse(json["diggings"]["box_num"].ToString());
        }
        gameObject.SendMessage("GetGoldInfoCompleteController", json["result"].ToString());
    }
    void GetGoldModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getGold";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        // diggingsGetMark is sent as "mark"; the caller has to set it before this request.
        form.AddField("mark", MainPlayer.mainPlayer.diggingsGetMark);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, GetGoldComplete, null);
    }
    void GetGoldComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // After a successful collection the mine id and all three amounts are reset to zero,
            // so a later GetGoldInfoModel reply is needed before any new amounts show.
            MainPlayer.mainPlayer.myMineDiggingsId = 0;
            MainPlayer.mainPlayer.diggingsCanGetGold = 0;
            MainPlayer.mainPlayer.diggingsLoseGold = 0;
            MainPlayer.mainPlayer.diggingsBoxCount = 0;
            // Each sync runs in its own try block, so one missing or bad part of the reply does
            // not stop the others or the controller message.
            try { PublicStaticFunction.SyncCharGold(json["char"]); } catch (Exception) { }
            try { PublicStaticFunction.SyncCharCoupon(json["char"]); } catch (Exception) { }
            try { PublicStaticFunction.SyncBag(json["bag"]); } catch (Exception) { }
        }
        gameObject.SendMessage("GetGoldCompleteController", json["result"].ToString());
    }
    #endregion

    #region 角色信息
    void GetUnionNameModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getUnionName";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("union_id", MainPlayer.mainPlayer.unionId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, GetUnionNameComplete, null);
    }
    void GetUnionNameComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Only the union name is replaced; the rest of myUnionData is left as it was.
            MainPlayer.mainPlayer.myUnionData.union_Name = json["union_name"].ToString();
        }
        gameObject.SendMessage("GetUnionNameCompleteController", json["result"].ToString());
    }
    void ExChangeModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/exChange";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("exchange_code", MainPlayer.mainPlayer.exChangeNumber);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, ExChangeComplete, null);
    }
    void ExChangeComplete(WWW www, object customParam)
    {
        // No state changes here; only the result string goes to the controller, whatever it is.
        gameObject.SendMessage("ExChangeCompleteController", JsonMapper.ToObject(www.text)["result"].ToString());
    }
    #endregion

    #region 签到
    void SignOpenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/openSign";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, SignOpenComplete, null);
    }
    void SignOpenComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // The sign count comes from the server, but HaveSigned is worked out locally from
            // lastSignDateTime: it is true unless IsActionNeedRefresh reports that the last sign
            // time needs a refresh.
            MainPlayer.mainPlayer.SignCount = int.Parse(json["sign_count"].ToString());
            MainPlayer.mainPlayer.HaveSigned = !PublicStaticFunction.IsActionNeedRefresh(MainPlayer.mainPlayer.lastSignDateTime);
        }
        gameObject.SendMessage("SignOpenCompleteController", json["result"].ToString());
    }
    void SignGetItemModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getSignItem";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        // Sends mon_id from todaySignInfo, so todaySignInfo must be set before this call.
        form.AddField("mon_id", MainPlayer.mainPlayer.todaySignInfo.mon_id);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, SignGetItemComplete, null);
    }
    void SignGetItemComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            MainPlayer.mainPlayer.SignCount = int.Parse(json["sign_count"].ToString());
            // Marks today as signed and stamps the local clock, so the next SignOpenComplete
            // computes HaveSigned from this new time.
            MainPlayer.mainPlayer.HaveSigned = true;
            MainPlayer.mainPlayer.lastSignDateTime = DateTime.Now;
            try { PublicStaticFunction.SyncBag(json["bag"]); } catch (Exception) { }
        }
        gameObject.SendMessage("SignGetItemCompleteController", json["result"].ToString());
    }
    #endregion

    #region 节日活动
    /// <summary>
    /// 节日活动配置，取得后继续打开活动
    /// </summary>
    void GetFestivalActivityConfModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getFestivalActivityConf";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, GetFestivalActivityConfComplete, null);
    }
    void GetFestivalActivityConfComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        // On failure the result goes to the open-complete controller and nothing is cleared, so a
        // config error reaches the controller on the same channel as a failed activity open.
        if (json["result"].ToString() != "f899139df5e1059396431415e770c6dd")
        {
            gameObject.SendMessage("FestivalActivityOpenCompleteController", json["result"].ToString());
            return;
        }
        // The dictionary is emptied before reloading, so ids from an earlier load cannot clash
        // with this reply or linger after the server drops them.
        BaseData.dict_FestivalActivityConfig.Clear();
        for (int i = 0; i < json["activity"].Count; i++)
        {
            JsonData node = json["activity"][i];
            FestivalActivityConf conf = new FestivalActivityConf();
            conf.activity_id = int.Parse(node["activity_id"].ToString());
            conf.activity_name = node["activity_name"].ToString();
            conf.activity_title = node["activity_title"].ToString();
            conf.activity_type = int.Parse(node["activity_type"].ToString());
            conf.introduce = node["introduce"].ToString();
            conf.condition_type = int.Parse(node["condition_type"].ToString());
            conf.condition_count = int.Parse(node["condition_count"].ToString());
            conf.startTime = node["start_time"].ToString();
            conf.endTime = node["end_time"].ToString();
            conf.timeType = node["time_type"].ToString();
            conf.buytime = int.Parse(node["buytime"].ToString());
            conf.vip_lv = int.Parse(node["vip_lv"].ToString());
            conf.type = int.Parse(node["type"].ToString());
            // "item" is a flat array of id and count pairs read two at a time; for [101, 5, 202,
            // 1] the pairs added are 101→5 and 202→1. An odd length makes the read of j + 1 fail.
            for (int j = 0; j < node["item"].Count; j = j + 2)
            {
                conf.activityItemAndCount.Add(int.Parse(node["item"][j].ToString()), int.Parse(node["item"][j + 1].ToString()));
            }
            BaseData.dict_FestivalActivityConfig.Add(conf.activity_id, conf);
        }
        // On success the controller gets a message with no argument instead of the result string.
        gameObject.SendMessage("FestivalActivityOpenController");
    }
    void FestivalActivityOpenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/openFestivalActivity";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, FestivalActivityOpenComplete, null);
    }
    void FestivalActivityOpenComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // day_rmb is stored as everyDayCostRmb before the activity lists are rebuilt.
            MainPlayer.mainPlayer.everyDayCostRmb = int.Parse(json["day_rmb"].ToString());
            MainPlayer.mainPlayer.festivalActivitys.Clear();
            // Groups the open activity ids by the type found in the loaded config; ids 7, 9 and 12
            // with types 1, 1 and 2 give {1: [7, 9], 2: [12]}.
            for (int i = 0; i < json["activity"].Count; i++)
            {
                int activityId = int.Parse(json["activity"][i].ToString());
                // Requires a config entry for every id, so GetFestivalActivityConfModel must have
                // completed first; an unknown id stops the loop.
                int activityType = BaseData.dict_FestivalActivityConfig[activityId].activity_type;
                if (!MainPlayer.mainPlayer.festivalActivitys.ContainsKey(activityType))
                {
                    MainPlayer.mainPlayer.festivalActivitys.Add(activityType, new List<int>());
                }
                MainPlayer.mainPlayer.festivalActivitys[activityType].Add(activityId);
            }
        }
        gameObject.SendMessage("FestivalActivityOpenCompleteController", json["result"].ToString());
    }
    void FestivalActivityGetModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getFestivalActivity";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        // festivalActivitySubmit picks the activity to claim, and the reply handler reads it
        // again, so it must not change while the request is pending.
        form.AddField("activity_id", MainPlayer.mainPlayer.festivalActivitySubmit);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, FestivalActivityGetComplete, null);
    }
    void FestivalActivityGetComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Looks up the config with the id sent in the request, not with any id from the reply.
            FestivalActivityConf conf = BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit];
            // The claimed activity leaves the open list unless condition_type is 4000 and buytime
            // is 0; with condition_type 4000 and buytime 3 it is removed, and with 4000 and 0 it
            // stays.
            if ((conf.condition_type != 4000 || conf.buytime != 0) && MainPlayer.mainPlayer.festivalActivitys.ContainsKey(conf.activity_type))
            {
                MainPlayer.mainPlayer.festivalActivitys[conf.activity_type].Remove(conf.activity_id);
                // Drops the type key once its last id is gone, so festivalActivitys never holds an
                // empty list.
                if (MainPlayer.mainPlayer.festivalActivitys[conf.activity_type].Count == 0)
                {
                    MainPlayer.mainPlayer.festivalActivitys.Remove(conf.activity_type);
                }
            }
            // Gold, coupons and bag are updated separately, and a failure in one is ignored so the
            // other two still run.
            try { PublicStaticFunction.SyncCharGold(json["char"]); } catch (Exception) { }
            try { PublicStaticFunction.SyncCharCoupon(json["char"]); } catch (Exception) { }
            try { PublicStaticFunction.SyncBag(json["bag"]); } catch (Exception) { }
        }
        gameObject.SendMessage("FestivalActivityGetCompleteController", json["result"].ToString());
    }
    #endregion

    #region 活动指引、购买金币体力、功能刷新
    void GetActivityGuideNumModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getActivityGuideNum";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, GetActivityGuideNumComplete, null);
    }
    void GetActivityGuideNumComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Both counts change only on a matching result, but the controller is told in every
            // case and gets no result string.
            MainPlayer.mainPlayer.rewardCurrentCount = int.Parse(json["reward_num"].ToString());
            MainPlayer.mainPlayer.arenaCurrentCount = int.Parse(json["arena_num"].ToString());
        }
        gameObject.SendMessage("GetActivityGuideNumCompleteController");
    }
    void AddGoldOrPowerModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/addGoldOrPower";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("num", MainPlayer.mainPlayer.requestAddCount);
        // addType is sent as its integer enum value under "mark".
        form.AddField("mark", (int)MainPlayer.mainPlayer.addType);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, AddGoldOrPowerComplete, null);
    }
    void AddGoldOrPowerComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // addType is read again when the reply arrives, so changing it while the request is
            // pending puts buy_num into the wrong counter.
            if (MainPlayer.mainPlayer.addType == AddGoldOrPowerType.gold)
            {
                MainPlayer.mainPlayer.addGoldCount = int.Parse(json["buy_num"].ToString());
            }
            else
            {
                MainPlayer.mainPlayer.addPowerCount = int.Parse(json["buy_num"].ToString());
            }
            // get_num is stored as getGoldCount for either purchase type.
            MainPlayer.mainPlayer.getGoldCount = int.Parse(json["get_num"].ToString());
            try { PublicStaticFunction.SyncCharGold(json["char"]); } catch (Exception) { }
            try { PublicStaticFunction.SyncCharCoupon(json["char"]); } catch (Exception) { }
            // Power is synced as well as gold and coupons, because the same request can buy either
            // one.
            try { PublicStaticFunction.SyncCharPower(json["char"]); } catch (Exception) { }
        }
        gameObject.SendMessage("AddGoldOrPowerCompleteController", json["result"].ToString());
    }
    void FunctionRefreshModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/refreshFunction";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        // The reply goes to FunctionRefreshComplete with no custom parameter, like the other
        // requests here.
        Connect(serverUrl, form, FunctionRefreshComplete, null);
    }
    #endregion
}
