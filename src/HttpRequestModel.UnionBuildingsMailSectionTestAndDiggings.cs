/*
 * Sends union, mail, stage-challenge and mine requests to the game server and writes the replies
 * into the shared MainPlayer.mainPlayer state. Each request method overwrites the shared serverUrl
 * and form fields, adds char_id and the loginMark as sku_number, and hands a completion method to
 * Connect. Each completion parses the reply with LitJson and changes player state only when the
 * result equals the fixed string the code treats as success. It then forwards the result string
 * through SendMessage to a controller method of matching name, whether the request succeeded or
 * not. Some completions read MainPlayer fields that were set before the request, so those fields
 * must not change while a request is pending.
 */
using UnityEngine;
using LitJson;
using System;
using System.Security.Cryptography;

public partial class HttpRequestModel : MonoBehaviour {

    #region 领工会政府补给
    /// <summary>
    /// Runs when the union gold supply claim returns. On success the player's share is subtracted
    /// from the union pool before the share is reset, and that order matters: a pool of 500 with a
    /// share of 120 becomes 380 and 0, but zeroing first would subtract nothing.
    /// </summary>
    void GetUnionGoldComplete(WWW www,object _obj){
        var json = JsonMapper.ToObject(www.text);
        if(json["result"].ToString() == "f899139df5e1059396431415e770c6dd"){//请求成功
            MainPlayer.mainPlayer.salaryUnionGoldGold -= MainPlayer.mainPlayer.salaryMyGetGoldGold;
            MainPlayer.mainPlayer.salaryMyGetGoldGold = 0;
            // The sync is wrapped so that a malformed "char" node is only logged and the
            // controller below is still notified.
            try
            {
                PublicStaticFunction.SyncCharGold(json["char"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }
        // This is sent in every case, so the receiving controller must check the string itself to
        // tell success from failure.
        gameObject.SendMessage("GetUnionGoldCompleteCotroller",json["result"].ToString());
    }
    #endregion

    #region 捐献材料
    /// <summary>
    /// Builds the donation request for the building held in currentRequestUnionBuildingData. _pos
    /// goes into the form and is also passed to Connect together with the completion method.
    /// </summary>
    void DonateMaterialModel(string _pos){
        serverUrl = Globe.serverIP+"index.php/home/index/donateMaterial";
        form = new WWWForm();
        form.AddField("union_id",MainPlayer.mainPlayer.unionId);
        form.AddField("char_id",MainPlayer.mainPlayer.charID);
        form.AddField("position",_pos);
        form.AddField("type_id",MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl,form,DonateMaterialComplete,_pos);
    }
    /// <summary>
    /// Applies a donation reply. It refreshes the union level, member cap, build points and the
    /// player's donation total, rebuilds the member list from scratch, and then settles the
    /// currency that was spent. The final branch compares _obj with "1", the position that
    /// DonateMaterialModel passed to Connect: "1" takes the gold path and any other value takes the
    /// coupon path.
    /// </summary>
    void DonateMaterialComplete(WWW www,object _obj){
        var json = JsonMapper.ToObject(www.text);
		if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {//请求成功
			// The current building's buildLv is taken from the union level field of the reply.
			MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildLv = int.Parse(json["union"]["union_lv"].ToString());
            if (json["union"] != null)
            {
                MainPlayer.mainPlayer.myUnionData.union_Lv = int.Parse(json["union"]["union_lv"].ToString());
                MainPlayer.mainPlayer.myUnionData.uniom_MaxMember = int.Parse(json["union"]["max_member"].ToString());
            }
            MainPlayer.mainPlayer.myUnionData.union_Build = int.Parse(json["union"]["union_build"].ToString());
			MainPlayer.mainPlayer.charUnionDonate = int.Parse(json["char"]["union_donate"].ToString());
			//获取工会成员并更新工会成员列表
			MainPlayer.mainPlayer.myUnionMemberList.Clear();
			// The list was cleared just before, so members absent from the reply drop out. Add
			// throws if the reply lists the same cha_id twice.
			for(int i=0;i<json["member"].Count;i++){
				_BaseData.CharBaseData _charData = new _BaseData.CharBaseData();
				_charData.charId = int.Parse(json["member"][i]["cha_id"].ToString());
				_charData.charName = json["member"][i]["cha_name"].ToString();
				_charData.charJob = int.Parse(json["member"][i]["cha_job"].ToString());
				_charData.charSex = int.Parse(json["member"][i]["cha_sex"].ToString());
				_charData.charLevel = int.Parse(json["member"][i]["cha_lv"].ToString());
				_charData.union_limit = int.Parse(json["member"][i]["union_limit"].ToString());
				_charData.login_time = json["member"][i]["login_time"].ToString();
				_charData.tactical = int.Parse(json["member"][i]["cha_battlecount"].ToString());
				_charData.union_donate = int.Parse(json["member"][i]["current_uniondonate"].ToString());
                _charData.vip_level = int.Parse(json["member"][i]["is_vip"].ToString());
				//若是自己 因为头目会捐献并且会改变自己工会职位 所以必须每次都重新赋值
				if(_charData.charId == MainPlayer.mainPlayer.charID){
					MainPlayer.mainPlayer.myUnionBuild = _charData.union_donate;
					MainPlayer.mainPlayer.unionJob = _charData.union_limit;
				}
				MainPlayer.mainPlayer.myUnionMemberList.Add(_charData.charId,_charData);
			}			
            // Position "1" marks the building as donated by this player and syncs gold. Other
            // positions report coupon spending and sync coupons.
            if(_obj.ToString() == "1"){
                MainPlayer.mainPlayer.currentRequestUnionBuildingData.isHaveDonate = "1";
                try
                {
                    PublicStaticFunction.SyncCharGold(json["char"]);
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                }
            }
            else
            {
                // The amount reported is the coupon count held before this reply minus the
                // returned cha_coupon, so it is computed before the coupon sync runs. For example,
                // 300 held and 260 returned reports 40.
                PublicStaticFunction.OnCouponPurchase("建筑物捐献", "4000", MainPlayer.mainPlayer.charCouponCount - int.Parse(json["char"]["cha_coupon"].ToString()));
                try
                {
                    PublicStaticFunction.SyncCharCoupon(json["char"]);
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                }
            }
		}
        gameObject.SendMessage("DonateMaterialCompleteCotroller",json["result"].ToString());
    }
	#endregion
    #region 建筑升级请求
    /// <summary>
    /// Sends the upgrade request for the current building type. Only the union, character, type and
    /// login fields are posted.
    /// </summary>
    void BuildEncourageChangeModel(bool _bool){
        serverUrl = Globe.serverIP+"index.php/home/index/cdrEncourage";
        form = new WWWForm();
        form.AddField("union_id",MainPlayer.mainPlayer.unionId);
        form.AddField("char_id",MainPlayer.mainPlayer.charID);
        form.AddField("type_id",MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl,form,BuildEncourageChangeComplete,null);
    }
    /// <summary>
    /// No client state changes on success here. The controller receives the result and decides what
    /// to refresh.
    /// </summary>
    void BuildEncourageChangeComplete(WWW www,object _obj){
        var json = JsonMapper.ToObject(www.text);
		if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {//请求成功
		}	
        gameObject.SendMessage("BuildEncourageChangeCompleteController",json["result"].ToString());
    }
    #endregion

    #region 技艺学院或技工院升级请求
    /// <summary>
    /// Works like the building upgrade but for the skill or pet academy. "type_id" carries the
    /// building's type and "upgrade" carries the buildType_id of currentRequestUnionSkillPetData.
    /// </summary>
    void SkillPetEncourageChangeModel(){
        serverUrl = Globe.serverIP+"index.php/home/index/cdrEncourageSkillArms";
        form = new WWWForm();
        form.AddField("union_id",MainPlayer.mainPlayer.unionId);
        form.AddField("char_id",MainPlayer.mainPlayer.charID);
        form.AddField("type_id",MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id);
        form.AddField("upgrade",MainPlayer.mainPlayer.currentRequestUnionSkillPetData.buildType_id);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl,form,SkillPetEncourageChangeComplete,null);
    }
    /// <summary>
    /// As with the building upgrade, only the result is forwarded.
    /// </summary>
    void SkillPetEncourageChangeComplete(WWW www,object _obj){
        var json = JsonMapper.ToObject(www.text);
		if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {//请求成功
		}	
        gameObject.SendMessage("SkillPetEncourageChangeCompleteController",json["result"].ToString());
    }
    #endregion

    #region 驻守建筑物
    /// <summary>
    /// Asks to station the player as a defender of the current union building.
    /// </summary>
    void DefenderBuildingModel(){
        serverUrl = Globe.serverIP+"index.php/home/index/defendBuild";
        form = new WWWForm();
        form.AddField("union_id",MainPlayer.mainPlayer.unionId);
        form.AddField("char_id",MainPlayer.mainPlayer.charID);
        form.AddField("type_id",MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl,form,DefenderBuildingComplete,null);
    }
    /// <summary>
    /// On success it stores the defending battle strength the server reports and sets
    /// isCurrentDefender to 1. A failed reply leaves both fields unchanged.
    /// </summary>
    void DefenderBuildingComplete(WWW www,object _obj){
        var json = JsonMapper.ToObject(www.text);
		if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
			MainPlayer.mainPlayer.currentRequestUnionBuildingData.unionBuildingDefenderTactical = int.Parse(json["defendcharbattle"].ToString());
			MainPlayer.mainPlayer.isCurrentDefender = 1;
		}
        gameObject.SendMessage("DefenderBuildingCompleteController",json["result"].ToString());
    }
    #endregion

    #region 进入技艺学院或者技工院
    /// <summary>
    /// Opens the academy that belongs to the current building type.
    /// </summary>
    void EnterSkillOrPetModel(){
        serverUrl = Globe.serverIP+"index.php/home/index/oepnSkillArms";
        form = new WWWForm();
        form.AddField("char_id",MainPlayer.mainPlayer.charID);
        form.AddField("union_id",MainPlayer.mainPlayer.unionId);
        form.AddField("type_id",MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl,form,EnterSkillOrPetComplete,null);
    }
    /// <summary>
    /// Rebuilds unionSkillAndLv as a map from skill_id to skill_lv. The map is cleared first, so
    /// skills left out of the reply disappear, and a repeated skill_id makes Add throw.
    /// </summary>
    void EnterSkillOrPetComplete(WWW www,object _obj){
        var json = JsonMapper.ToObject(www.text);
		if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
			MainPlayer.mainPlayer.unionSkillAndLv.Clear();
			for(int i=0;i<json["armsskill"].Count;i++){
                MainPlayer.mainPlayer.unionSkillAndLv.Add(int.Parse(json["armsskill"][i]["skill_id"].ToString()),int.Parse(json["armsskill"][i]["skill_lv"].ToString()));
			}
		}
        gameObject.SendMessage("EnterSkillOrPetCompleteCotroller",json["result"].ToString());
    }
    #endregion

    #region 技艺学院或者技工院概览界面的升级某个技能
    /// <summary>
    /// Levels the academy entry chosen in currentRequestUnionSkillPetData, posting the same field
    /// set as the academy upgrade request.
    /// </summary>
    void OpenSkillPetUpLvModel(){
        serverUrl = Globe.serverIP+"index.php/home/index/upSkillArms";
        form = new WWWForm();
        form.AddField("char_id",MainPlayer.mainPlayer.charID);
        form.AddField("union_id",MainPlayer.mainPlayer.unionId);
        form.AddField("type_id",MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id);
        form.AddField("upgrade",MainPlayer.mainPlayer.currentRequestUnionSkillPetData.buildType_id);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl,form,OpenSkillPetUpLvComplete,null);
    }
    /// <summary>
    /// Copies the new level, experience, is_add flag and donatemark into
    /// currentRequestUnionSkillPetData. donatemark is kept as a string, the same form isHaveDonate
    /// has in the building path.
    /// </summary>
    void OpenSkillPetUpLvComplete(WWW www,object _obj){
        var json = JsonMapper.ToObject(www.text);
		if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {//请求成功
			MainPlayer.mainPlayer.currentRequestUnionSkillPetData.buildLv = int.Parse(json["skillarms"]["current_lv"].ToString());
			MainPlayer.mainPlayer.currentRequestUnionSkillPetData.buildCurrentExp = int.Parse(json["skillarms"]["current_exp"].ToString());
			MainPlayer.mainPlayer.currentRequestUnionSkillPetData.buildEncourage = int.Parse(json["skillarms"]["is_add"].ToString());
			MainPlayer.mainPlayer.currentRequestUnionSkillPetData.isHaveDonate = json["donatemark"].ToString();
		}	
        gameObject.SendMessage("OpenSkillPetUpLvCompleteCotroller",json["result"].ToString());
    }
    #endregion

    #region 捐献材料
    /// <summary>
    /// Donates material to one academy skill, identified by
    /// currentRequestUnionSkillPetData.buildType_id. _pos is passed to Connect, but this completion
    /// never reads _obj.
    /// </summary>
    void SkillPetDonateMaterialModel(string _pos){
        serverUrl = Globe.serverIP+"index.php/home/index/updateSkill";
        form = new WWWForm();
        form.AddField("union_id",MainPlayer.mainPlayer.unionId);
        form.AddField("char_id",MainPlayer.mainPlayer.charID);
        form.AddField("position",_pos);
        form.AddField("skill_id",MainPlayer.mainPlayer.currentRequestUnionSkillPetData.buildType_id);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl,form,SkillPetDonateMaterialComplete,_pos);
    }
    void SkillPetDonateMaterialComplete(WWW www,object _obj){
        var json = JsonMapper.ToObject(www.text);
		if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {//请求成功
			MainPlayer.mainPlayer.charUnionDonate = int.Parse(json["char"]["union_donate"].ToString());
			// The new level is the first element of the union_skill array.
			MainPlayer.mainPlayer.currentRequestUnionSkillPetData.buildLv = int.Parse(json["union_skill"][0].ToString());
            try
            {
                // Wrapped so that a bad pet node is only logged and the controller is still
                // notified.
                PublicStaticFunction.SyncPet(json["pet"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
		}
        gameObject.SendMessage("SkillPetDonateMaterialCompleteCotroller",json["result"].ToString());
    }
	#endregion

    #region 领取工会战报
    /// <summary>
    /// Fetches the union battle totals together with the lists of individual attack and defence
    /// battles.
    /// </summary>
    void GetUnionRecordModel(){
        serverUrl = Globe.serverIP + "index.php/home/index/getUnionBattleRecord";
        form = new WWWForm();
        form.AddField("union_id", MainPlayer.mainPlayer.unionId);
        form.AddField("char_id",MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, GetUnionRecordComplete,null);
    }
    /// <summary>
    /// Overwrites the seven totals, then clears and refills both record lists, so after success the
    /// lists hold only what this reply contains. A failing int.Parse throws out of the method
    /// before SendMessage.
    /// </summary>
    void GetUnionRecordComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            MainPlayer.mainPlayer.unionAllTactical = int.Parse(json["union"]["unionbattle"].ToString());
            MainPlayer.mainPlayer.unionBattleAttackWinCount = int.Parse(json["union"]["attackwin"].ToString());
            MainPlayer.mainPlayer.unionBattleAttackFailCount = int.Parse(json["union"]["attacklost"].ToString());
            MainPlayer.mainPlayer.unionBattleAttackGetGold = int.Parse(json["union"]["wingold"].ToString());
            MainPlayer.mainPlayer.unionBattleDefenderWinCount = int.Parse(json["union"]["defendwin"].ToString());
            MainPlayer.mainPlayer.unionBattleDefenderFailCount = int.Parse(json["union"]["defendlost"].ToString());
            MainPlayer.mainPlayer.unionBattleDefenderLoseGold = int.Parse(json["union"]["lostgold"].ToString());
            MainPlayer.mainPlayer.unionBattleAttackRecord.Clear();
            MainPlayer.mainPlayer.unionBattleDefenderRecord.Clear();

            // Defence entries take their gold from lostgold.
            for (int i = 0; i < json["union"]["defendrecord"].Count; i++)
            {
                _BaseData.UnionBattleRecordConf conf= new _BaseData.UnionBattleRecordConf();
                conf.id = int.Parse(json["union"]["defendrecord"][i]["uid"].ToString());
                conf.result = int.Parse(json["union"]["defendrecord"][i]["result"].ToString());
                conf.unionName = json["union"]["defendrecord"][i]["defendunionname"].ToString();
                conf.gold = int.Parse(json["union"]["defendrecord"][i]["lostgold"].ToString());
                MainPlayer.mainPlayer.unionBattleDefenderRecord.Add(conf);
            }
            // Attack entries read the opponent name from the same defendunionname key as defence
            // entries, but take their gold from getgold.
            for (int i = 0; i < json["union"]["attackrecord"].Count;i++)
            {
                _BaseData.UnionBattleRecordConf conf= new _BaseData.UnionBattleRecordConf();
                conf.id = int.Parse(json["union"]["attackrecord"][i]["uid"].ToString());
                conf.result = int.Parse(json["union"]["attackrecord"][i]["result"].ToString());
                conf.unionName = json["union"]["attackrecord"][i]["defendunionname"].ToString();
                conf.gold = int.Parse(json["union"]["attackrecord"][i]["getgold"].ToString());
                MainPlayer.mainPlayer.unionBattleAttackRecord.Add(conf);
            }
        }

        gameObject.SendMessage("GetUnionRecordCompleteController", json["result"].ToString());
    }
    #endregion

    #region 打开邮箱模块
    /// <summary>
    /// Requests the player's mailbox.
    /// </summary>
    void EmailOpenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/openEmail";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, EmailOpenComplete, null);
    }
    /// <summary>
    /// This reply is read by position: json[0] is the result and json[1] is the mail list, so the
    /// order of members in the reply matters. The mail dictionary is emptied only on success, and a
    /// null list leaves it empty.
    /// </summary>
    void EmailOpenComplete(WWW www,object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            if (MainPlayer.mainPlayer.myAllEmail.Count!=0)
            {
                MainPlayer.mainPlayer.myAllEmail.Clear();
            }
            if (json[1] != null)
            {
                for (int i = 0; i < json[1].Count; i++)
                {
                    _BaseData.EmailConf email = new _BaseData.EmailConf();
                    email.email_Name = json[1][i]["email_title"].ToString();
                    email.email_Id = int.Parse(json[1][i]["mail_id"].ToString());
                    email.send_CharId = int.Parse(json[1][i]["sender_id"].ToString());
                    email.send_CharName = json[1][i]["sender_name"].ToString();
                    email.email_Content = json[1][i]["send_content"].ToString();
                    email.gold_Count = int.Parse(json[1][i]["accessory1"].ToString());
                    email.coupon_Count = int.Parse(json[1][i]["accessory2"].ToString());
                    // Only the first ten characters of send_time are kept, and Substring throws if
                    // the value is shorter than that.
                    email.send_Time = json[1][i]["send_time"].ToString().Substring(0,10);
                    // Each mail has three attachment slots, send_goodsN paired with numberN. A
                    // slot whose goods id is 0 counts as empty, so goods 0, 705, 0 store only 705
                    // with its number2 count.
                    for (int j = 1; j <= 3; j++)
                    {
                        if (int.Parse(json[1][i]["send_goods"+j.ToString()].ToString()) != 0)
                        {
                            email.email_Item.Add(int.Parse(json[1][i]["send_goods" + j.ToString()].ToString()), int.Parse(json[1][i]["number" + j.ToString()].ToString()));
                        }
                    }
                    // When two mails share a mail_id, the first one stays.
                    if (!MainPlayer.mainPlayer.myAllEmail.ContainsKey(email.email_Id))
                    {
                        MainPlayer.mainPlayer.myAllEmail.Add(email.email_Id,email);
                    }
                }
            }
        }
        gameObject.SendMessage("EmailOpenCompleteController", json[0].ToString());
    }
    #endregion
    #region 领取邮件中物品模块
    /// <summary>
    /// Claims the attachments of the mail whose id is in currentoOperationEmailId. The completion
    /// looks that id up in myAllEmail, so the mailbox must already hold it from EmailOpenComplete.
    /// </summary>
    void EmailGetItemToBagModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getEmailItem";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("mail_id", MainPlayer.mainPlayer.currentoOperationEmailId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, EmailGetItemToBagComplete, null);
    }
    /// <summary>
    /// The result is read by position (json[0]) while the payload is read by key.
    /// </summary>
    void EmailGetItemToBagComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // The currency counts are overwritten directly from the reply, not passed through the
            // sync helpers.
            MainPlayer.mainPlayer.charGoldCoinCount = int.Parse(json["char"]["cha_gold"].ToString());
            MainPlayer.mainPlayer.charCouponCount = int.Parse(json["char"]["cha_coupon"].ToString());
            MainPlayer.mainPlayer.charSparCount = int.Parse(json["char"]["cha_spar"].ToString());
            MainPlayer.mainPlayer.charUnionDonate = int.Parse(json["char"]["union_donate"].ToString());
            // The items come from the client's stored copy of the mail, not from the reply. They
            // are merged into allEquipID, so holding 2 of id 705 and claiming 3 leaves 5, while a
            // new id is added.
            if (MainPlayer.mainPlayer.myAllEmail[MainPlayer.mainPlayer.currentoOperationEmailId].email_Item.Count!=0)
            {
                foreach (var item in MainPlayer.mainPlayer.myAllEmail[MainPlayer.mainPlayer.currentoOperationEmailId].email_Item)
                {
                    if (!MainPlayer.mainPlayer.allEquipID.ContainsKey(item.Key))
                    {
                        MainPlayer.mainPlayer.allEquipID.Add(item.Key,item.Value);
                    }
                    else
                    {
                        MainPlayer.mainPlayer.allEquipID[item.Key] += item.Value;
                    }
                }
            }
            try
            {
                PublicStaticFunction.SyncBag(json["bag"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }

            try
            {
                PublicStaticFunction.SyncState(json["stats"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }

            // The mail is copied out before Remove, because the indexer would throw afterwards.
            // The controller can still read the claimed mail from currentoOperationEmail.
            MainPlayer.mainPlayer.currentoOperationEmail = MainPlayer.mainPlayer.myAllEmail[MainPlayer.mainPlayer.currentoOperationEmailId];
            MainPlayer.mainPlayer.myAllEmail.Remove(MainPlayer.mainPlayer.currentoOperationEmailId);
        }
        gameObject.SendMessage("EmailGetItemToBagCompleteController", json[0].ToString());
    }
    #endregion

    #region 过关斩将模块
    /// <summary>
    /// Opens the stage-challenge mode.
    /// </summary>
    void SectionTestOpenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/openSectionTest";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, SectionTestOpenComplete, null);
    }
    /// <summary>
    /// Stores the progress mark and box mark, resolves the map to load, and fills five opponent
    /// entries.
    /// </summary>
    void SectionTestOpenComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            MainPlayer.mainPlayer.sectionTestMark = int.Parse(json["sectiontest"]["sectiontestmark"].ToString());
            MainPlayer.mainPlayer.sectionTestBoxMark = json["sectiontest"]["boxsectiontest"].ToString();
            //当客户端出现服务器上不存在的关卡时 读取表格中现有的前一个关卡
            if (_BaseData.BaseData.dict_Sceneinfo_SectionTestConfig.ContainsKey(MainPlayer.mainPlayer.sectionTestMark))
            {
                // For example, with 12 absent and 11 present the map_id of 11 is used. When both
                // marks are absent, sectionTestMapId keeps its previous value.
                MainPlayer.mainPlayer.sectionTestMapId = _BaseData.BaseData.dict_Sceneinfo_SectionTestConfig[MainPlayer.mainPlayer.sectionTestMark].map_id;
            }
            else if(_BaseData.BaseData.dict_Sceneinfo_SectionTestConfig.ContainsKey(MainPlayer.mainPlayer.sectionTestMark - 1))
            {
                MainPlayer.mainPlayer.sectionTestMapId = _BaseData.BaseData.dict_Sceneinfo_SectionTestConfig[MainPlayer.mainPlayer.sectionTestMark - 1].map_id;
            }
            MainPlayer.mainPlayer.sectionTestCharDate.Clear();
            // Opponents sit under the keys "1" to "5" and are stored under 1 to 5. Each one gets
            // the player's own charLevle, since the reply carries no level.
            for (int i = 1; i < 6; i++)
            {
                _BaseData.CharBaseData charData = new _BaseData.CharBaseData();
                charData.charName = json["sectiontest"][i.ToString()]["name"].ToString();
                charData.charJob = int.Parse(json["sectiontest"][i.ToString()]["job"].ToString());
                charData.charLevel = MainPlayer.mainPlayer.charLevle;
                charData.charSex = int.Parse(json["sectiontest"][i.ToString()]["sex"].ToString());
                MainPlayer.mainPlayer.sectionTestCharDate.Add(i,charData);
            }
        }
        gameObject.SendMessage("SectionTestOpenCompleteController",json["result"].ToString());
    }

    #region 过关斩将中打开宝箱请求模块
    /// <summary>
    /// Opens the stage-challenge box at sectionTestBoxPos.
    /// </summary>
    void SenctionTestBoxOpenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/opensectiontestbox";
        form = new WWWForm();
        form.AddField("char_id",MainPlayer.mainPlayer.charID);
        form.AddField("box_pos",MainPlayer.mainPlayer.sectionTestBoxPos);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form,SenctionTestBoxOpenComplete,null);
    }
    /// <summary>
    /// The box mark is read by key, but whether items were awarded is decided by json[1], the
    /// second member of the reply by position.
    /// </summary>
    void SenctionTestBoxOpenComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            MainPlayer.mainPlayer.sectionTestBoxMark = json["boxmark"].ToString();
            if (json[1].ToString() != "0")
            {
                // Cleared so that the result map shows only this box's contents.
                if (MainPlayer.mainPlayer.sectionTestBoxResult.Count!=0)
                {
                    MainPlayer.mainPlayer.sectionTestBoxResult.Clear();
                }
                // The item list is a flat array read in pairs, id then count, so i steps by 2. For
                // example, [501, 3, 502, 1] adds 3 of 501 and 1 of 502 both to allEquipID and to
                // sectionTestBoxResult, summing the counts when an id repeats. An odd-length array
                // throws at the last i + 1.
                for (int i = 0; i < json[1].Count; i += 2)
                {
                    if (MainPlayer.mainPlayer.allEquipID.ContainsKey(int.Parse(json[1][i].ToString())))
                    {
                        MainPlayer.mainPlayer.allEquipID[int.Parse(json[1][i].ToString())] += int.Parse(json[1][i+1].ToString());
                    }
                    else
                    {
                        MainPlayer.mainPlayer.allEquipID.Add(int.Parse(json[1][i].ToString()), int.Parse(json[1][i + 1].ToString()));
                    }
                    if (MainPlayer.mainPlayer.sectionTestBoxResult.ContainsKey(int.Parse(json[1][i].ToString())))
                    {
                        MainPlayer.mainPlayer.sectionTestBoxResult[int.Parse(json[1][i].ToString())] += int.Parse(json[1][i + 1].ToString());
                    }
                    else
                    {
                        MainPlayer.mainPlayer.sectionTestBoxResult.Add(int.Parse(json[1][i].ToString()), int.Parse(json[1][i + 1].ToString()));
                    }
                }
                try
                {
                    PublicStaticFunction.SyncBag(json["bag"]);
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                }

                try
                {
                    PublicStaticFunction.SyncState(json["stats"]);
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                }
            }

        }
        gameObject.SendMessage("SenctionTestBoxOpenCompleteController", json["result"].ToString());
    }
    #endregion
    #endregion
    
    #region 掠夺模块
    /// <summary>
    /// Buys extra attempts. addType selects mark 1001 for plunder and 1002 for reward, and any
    /// other type posts no mark at all.
    /// </summary>
    void AddPlunderCountModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/addDiggngsNum";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("num", MainPlayer.mainPlayer.requestAddCount);
        if (MainPlayer.mainPlayer.addType == _BaseData.AddGoldOrPowerType.diggings)
        {
            form.AddField("mark", 1001);
        }
        else if (MainPlayer.mainPlayer.addType == _BaseData.AddGoldOrPowerType.reward)
        {
            form.AddField("mark",1002);
        }
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, AddPlunderCountComplete, null);
    }
    /// <summary>
    /// addType is read again when the reply arrives, so it must still hold the value it had when
    /// the request was sent, or the counts land in the wrong fields.
    /// </summary>
    void AddPlunderCountComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            if (MainPlayer.mainPlayer.addType == _BaseData.AddGoldOrPowerType.diggings)
            {
                // buy_num is stored as the purchase count and attack_num as the attempts now
                // available.
                MainPlayer.mainPlayer.addPlunderCount = int.Parse(json["buy_num"].ToString());
                //可掠夺次数
                MainPlayer.mainPlayer.attackOtherDiggingsCount = int.Parse(json["attack_num"].ToString());

                // Coupons spent are the count held before the reply minus the returned cha_coupon,
                // taken before the coupon sync below. For example, 100 held and 70 returned
                // reports 30.
                PublicStaticFunction.OnCouponPurchase("购买掠夺次数", "7000", MainPlayer.mainPlayer.charCouponCount - int.Parse(json["char"]["cha_coupon"].ToString()));
            }
            else if (MainPlayer.mainPlayer.addType == _BaseData.AddGoldOrPowerType.reward)
            {
                MainPlayer.mainPlayer.addRewardCount = int.Parse(json["buy_num"].ToString());
                MainPlayer.mainPlayer.rewardCurrentCount = int.Parse(json["attack_num"].ToString());

                PublicStaticFunction.OnCouponPurchase("购买悬赏次数", "7000", MainPlayer.mainPlayer.charCouponCount - int.Parse(json["char"]["cha_coupon"].ToString()));
            }
            // Set on every successful purchase of either kind so that the task view reloads.
            MainPlayer.mainPlayer.ifTaskViewNeedRefresh = true;
            try
            {
                PublicStaticFunction.SyncCharCoupon(json["char"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncState(json["stats"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }
        gameObject.SendMessage("AddPlunderCountCompleteController", json[0].ToString());
    }

    #region 我的矿脉请求模块
    /// <summary>
    /// Loads the player's own mine together with one plunder target found by the server.
    /// </summary>
    void DiggingsOpenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/opendiggings";
        form = new WWWForm();
        form.AddField("char_id",MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, DiggingsOpenComplete,null);
    }
    /// <summary>
    /// Stores the player's mine fields, the single searched target in plunderData, and the player's
    /// three defender ids.
    /// </summary>
    void DiggingsOpenComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            MainPlayer.mainPlayer.myMineDiggingsId = int.Parse(json["diggings"]["diggings_id"].ToString());
            MainPlayer.mainPlayer.diggingsCanGetGold = int.Parse(json["diggings"]["my_resource"].ToString());
            MainPlayer.mainPlayer.diggingsLoseGold = int.Parse(json["diggings"]["lost_resource"].ToString());
            MainPlayer.mainPlayer.attackOtherDiggingsCount = int.Parse(json["diggings"]["attack_num"].ToString());
            MainPlayer.mainPlayer.diggingsSurplusTime = int.Parse(json["diggings"]["time"].ToString());

            // The target's char_id is taken from defend_char1, the same value that is stored in
            // defenders[0].
            MainPlayer.mainPlayer.plunderData.char_id = int.Parse(json["diggings"]["search_char"]["defend_char1"].ToString());
            MainPlayer.mainPlayer.plunderData.defenders[0] = int.Parse(json["diggings"]["search_char"]["defend_char1"].ToString());
            MainPlayer.mainPlayer.plunderData.defenders[1] = int.Parse(json["diggings"]["search_char"]["defend_char2"].ToString());
            MainPlayer.mainPlayer.plunderData.defenders[2] = int.Parse(json["diggings"]["search_char"]["defend_char3"].ToString());
            MainPlayer.mainPlayer.plunderData.canGetGold = int.Parse(json["diggings"]["search_char"]["get_resource"].ToString());
            MainPlayer.mainPlayer.plunderData.againstChar = int.Parse(json["diggings"]["search_char"]["foe"].ToString());
            MainPlayer.mainPlayer.plunderData.againstUnion = int.Parse(json["diggings"]["search_char"]["foeunion"].ToString());
            MainPlayer.mainPlayer.plunderData.getSpar = int.Parse(json["diggings"]["search_char"]["spar"].ToString());
            MainPlayer.mainPlayer.plunderData.getUnionDonate = int.Parse(json["diggings"]["search_char"]["union_donate"].ToString());

            MainPlayer.mainPlayer.addPlunderCount = int.Parse(json["diggings"]["diggings_num"].ToString());
            MainPlayer.mainPlayer.addPlunderCount = int.Parse(json["diggings"]["diggings_num"].ToString());

            // defend_char1 to defend_char3 fill myDefenderId[0] to [2], so the array needs at
            // least three slots.
            for (int i = 0; i < 3; i++)
            {
                MainPlayer.mainPlayer.myDefenderId[i] = int.Parse(json["diggings"]["defend_char"+(i+1).ToString()].ToString());
            }
        }
        gameObject.SendMessage("DiggingsOpenCompleteController",json["result"].ToString());
    }
    #endregion

    #region 我的矿脉挖掘模块
    /// <summary>
    /// Derives a mine id from size and type as (size − 1) * 2 + (type + 1). With type 0, sizes 1, 2
    /// and 3 give 1, 3 and 5, which select 12001, 12002 and 12003. The even cases and the default
    /// leave requestDiggingsId as it was before the call, and that value is what gets sent.
    /// </summary>
    void StartMineDiggingsModel()
    {
        switch ((MainPlayer.mainPlayer.diggings_size - 1) * 2 + (MainPlayer.mainPlayer.diggings_type + 1))
        {
            case 1:
                MainPlayer.mainPlayer.requestDiggingsId = 12001;
                break;
            case 2:
                break;
            case 3:
                MainPlayer.mainPlayer.requestDiggingsId = 12002;
                break;
            case 4:
                break;
            case 5:
                MainPlayer.mainPlayer.requestDiggingsId = 12003;
                break;
            case 6:
                break;
            default:
                break;
        }
        serverUrl = Globe.serverIP + "index.php/home/index/scoopDiggings";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("diggings_id", MainPlayer.mainPlayer.requestDiggingsId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, StartMineDiggingsComplete, null);
    }
    /// <summary>
    /// Updates only the mine id and both gold amounts. The attack count and remaining time set by
    /// DiggingsOpenComplete are left as they were.
    /// </summary>
    void StartMineDiggingsComplete(WWW www, object customParam)
    {
        var json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            MainPlayer.mainPlayer.myMineDiggingsId = int.Parse(json["diggings"]["diggings_id"].ToString());
            MainPlayer.mainPlayer.diggingsCanGetGold = int.Parse(json["diggings"]["my_resource"].ToString());
            MainPlayer.mainPlayer.diggingsLoseGold = int.Parse(json["diggings"]["lost_resource"].ToString());
        }
        gameObject.SendMessage("StartMineDiggingsCompleteController", json["result"].ToString());
    }
    #endregion
    #endregion
}
