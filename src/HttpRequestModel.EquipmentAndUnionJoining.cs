/*
 * Sends pet equipment, task submission and union requests, and applies their responses to the
 * shared player state. Each builder method reads its inputs from MainPlayer fields set beforehand,
 * posts a WWWForm carrying char_id and sku_number plus action fields through Connect, and names a
 * completion callback. Each callback parses the JSON reply and compares its result code (read by
 * position or by the "result" key) with fixed code strings. On a match it updates MainPlayer or
 * BaseData, largely through PublicStaticFunction sync helpers wrapped in their own try/catch. It
 * then forwards the result string to a matching controller method through SendMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using LitJson;
using _BaseData;

public partial class HttpRequestModel : MonoBehaviour {

    /// <summary>
    /// 提交任务
    /// </summary>
    private void TaskSubmitComplete(WWW www,  object _obj){
       
        // Positional reads such as jsonRead[0] and jsonRead[1] depend on the field order of the
        // returned object, while the other reads go by key.
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        if (jsonRead[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            //清空之前的tasknode
            if (MainPlayer.mainPlayer.allTaskNode.Count != 0)
            {
                // The task node list is emptied only on the matched code and is then rebuilt from
                // the response below; other codes leave it as it was.
                MainPlayer.mainPlayer.allTaskNode.Clear();
            }

            //更新前端任务容器
            if (BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].taskType == (int)TaskType.TaskChain)
            {
                //完成当前任务链并开启下一是任务链
                PublicStaticFunction.FinishTask(MainPlayer.mainPlayer.completeTaskId);

                // After a chain task is finished, its towardTaskId list is walked. Ids missing
                // from dict_TaskConfig are skipped, and only followers whose own type is TaskChain
                // are started, so one task can start several. Example: [201, 999, 202], where 999
                // is unconfigured and 202 is not a chain task, starts only 201.
                for (int i = 0; i < BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].towardTaskId.Count; i++)
                {
                    if (!BaseData.dict_TaskConfig.ContainsKey(BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].towardTaskId[i]))
                        continue;
                    if (BaseData.dict_TaskConfig[BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].towardTaskId[i]].taskType == (int)TaskType.TaskChain)
                    {
                        PublicStaticFunction.StartTask(BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].towardTaskId[i]);
                    }
                }
            }

            //获得刷新body消息
            //刷新任务模块
            for (int i = 1; i < jsonRead[1].Count; i++)
            {
                // Entries from index 1 onward are copied unless they read "0" or "1"; the loop
                // bound is the count of the response's element at position 1.
                if (jsonRead["tasknode"][i].ToString() != "0" && jsonRead["tasknode"][i].ToString() != "1")
                {
                    MainPlayer.mainPlayer.allTaskNode.Add(int.Parse(jsonRead["tasknode"][i].ToString()));
                }
            }

            //刷新char玩家属性
            try
            {
                // Each sync call has its own try/catch that only logs the message, so a missing or
                // malformed section is skipped and the later sections are still applied.
                PublicStaticFunction.SyncCharGold(jsonRead["char"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            // These counters are parsed directly, outside any try/catch, so a missing or
            // non-numeric field throws out of the callback before the controller message is sent.
            MainPlayer.mainPlayer.charSparCount = int.Parse(jsonRead["char"]["cha_spar"].ToString());
            MainPlayer.mainPlayer.charCouponCount = int.Parse(jsonRead["char"]["cha_coupon"].ToString());
            MainPlayer.mainPlayer.charPowerCount = int.Parse(jsonRead["physical"]["physical"].ToString());

            // The level only ever rises here. A local 9 with a server 10 sets charLevle to 10 and
            // isLevelUp to true; an equal or lower server level changes neither field, and
            // isLevelUp is never cleared in this method.
            if (MainPlayer.mainPlayer.charLevle < int.Parse(jsonRead["char"]["cha_lv"].ToString()))
            {
                MainPlayer.mainPlayer.charLevle = int.Parse(jsonRead["char"]["cha_lv"].ToString());
                MainPlayer.mainPlayer.isLevelUp = true;
            }

            MainPlayer.mainPlayer.charExp = int.Parse(jsonRead["char"]["cha_exp"].ToString());

            //刷新bag包裹属性
            try
            {
                PublicStaticFunction.SyncBag(jsonRead["bag"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            try
            {
                PublicStaticFunction.SyncState(jsonRead["stats"]);
            }
            catch (System.Exception ex) 
            { 
                Debug.Log(ex.Message); 
            }
        }

        // Sent for every outcome, carrying the raw result code so the controller can branch on it.
        gameObject.SendMessage("TaskSubmitCompleteController", jsonRead[0].ToString());
        
    }

    /// <summary>
    /// 装备宠物装备
    /// </summary>
    private void PutEquipModel()
    {
        // The pet, equipment id and slot come from the selection state on MainPlayer, which must
        // be set before this call.
        serverUrl = Globe.serverIP + "index.php/home/index/addpetitem";
        form = new WWWForm();

        //角色id
        form.AddField("char_id", MainPlayer.mainPlayer.charID);

        //宠物id
        //使用的宠物
        form.AddField("pet_id", MainPlayer.mainPlayer.petBagCurrentSelectPet);

        //装备id
        form.AddField("equip_id", MainPlayer.mainPlayer.makeEquipId);

        //装备位置
        form.AddField("equippos", MainPlayer.mainPlayer.makeEquipPos); 

        // sku_number carries loginMark, as in the other request builders here.
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(PutEquipComplete));
    }

    private void PutEquipComplete(WWW www,object _obj)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        // On the matched code, bag, stats and pet are synced in that order, each isolated so a
        // failure in one does not block the others.
        if (jsonRead[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            //刷新bag包裹属性
            try
            {
                PublicStaticFunction.SyncBag(jsonRead["bag"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            try
            {
                PublicStaticFunction.SyncState(jsonRead["stats"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            try
            {
                PublicStaticFunction.SyncPet(jsonRead["pet"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

        gameObject.SendMessage("PutEquipCompleteController", jsonRead[0].ToString());
    }

    /// <summary>
    /// 制作装备
    /// </summary>
    private void MakeEquipModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/additem";
        form = new WWWForm();

        //角色id
        form.AddField("char_id", MainPlayer.mainPlayer.charID);

        //装备id
        //装备制作的物品资格
        StringBuilder paramJson = new StringBuilder();
        // itemarray is a hand-built JSON object: ite_id first, then numbered pairs
        // gro_itemN/gro_numberN taken from equipMakeRecipe, with N counting from 1 in the
        // dictionary's enumeration order. Example: makeEquipId 3001 with recipe {501:2, 502:5}
        // gives {"ite_id":3001,"gro_item1":501,"gro_number1":2,"gro_item2":502,"gro_number2":5}.
        // An empty recipe sends only ite_id.
        JsonWriter jsonWriter = new JsonWriter(paramJson);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("ite_id");
        jsonWriter.Write(MainPlayer.mainPlayer.makeEquipId);
        int i = 1;
        foreach (KeyValuePair<int,int> _dict in MainPlayer.mainPlayer.equipMakeRecipe)
        {
            jsonWriter.WritePropertyName("gro_item"+ i.ToString());
            jsonWriter.Write(_dict.Key);
            jsonWriter.WritePropertyName("gro_number" + i.ToString());
            jsonWriter.Write(_dict.Value);
            i++;
        }

        jsonWriter.WriteObjectEnd();

        form.AddField("itemarray", paramJson.ToString());


        //宠物id
        //使用的宠物
        form.AddField("pet_id", MainPlayer.mainPlayer.petBagCurrentSelectPet);

        //装备位置
        form.AddField("equippos", MainPlayer.mainPlayer.makeEquipPos);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(MakeEquipComplete));
    }

    private void MakeEquipComplete(WWW www, object _obj)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        if (jsonRead["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Gold is reduced locally by makeEquipPrice rather than read from the response, so
            // makeEquipPrice must hold the cost before the request is made.
            MainPlayer.mainPlayer.charGoldCoinCount -= MainPlayer.mainPlayer.makeEquipPrice;

            //刷新bag包裹属性
            try
            {
                PublicStaticFunction.SyncBag(jsonRead["bag"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            try
            {
                PublicStaticFunction.SyncPet(jsonRead["pet"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

        gameObject.SendMessage("MakeEquipCompleteController", jsonRead["result"].ToString());
    }


    /// <summary>
    /// 强化装备
    /// </summary>
    private void EquipStrongModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/itemstrong";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID); //角色id
        form.AddField("item_id", MainPlayer.mainPlayer.makeEquipId); //装备id
        form.AddField("pet_id", MainPlayer.mainPlayer.petBagCurrentSelectPet); //宠物id
        form.AddField("position", MainPlayer.mainPlayer.makeEquipPos); //装备位置
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(EquipStrongModelComplete));
    }

    private void EquipStrongModelComplete(WWW www, object _obj)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        // The pet is synced only on the matched code, but the char sync below sits outside that
        // check and runs for every result.
        if (jsonRead[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            try
            {
                //更新宠物强化
                PublicStaticFunction.SyncPet(jsonRead["pet"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }
        //更新玩家铜钱数量
        try
        {
            PublicStaticFunction.SyncCharGold(jsonRead["char"]);
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }

        gameObject.SendMessage("EquipStrongModelCompleteController", jsonRead[0].ToString());
    }

    /// <summary>
    /// 一键强化装备
    /// </summary>
    private void EquipStrongMoreModel()
    {
        // Sends the same fields as EquipStrongModel to a different endpoint and reuses
        // EquipStrongModelComplete, so both requests report through
        // EquipStrongModelCompleteController.
        serverUrl = Globe.serverIP + "index.php/home/index/onceTimeItemStrong";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID); //角色id
        form.AddField("item_id", MainPlayer.mainPlayer.makeEquipId); //装备id
        form.AddField("pet_id", MainPlayer.mainPlayer.petBagCurrentSelectPet); //宠物id
        form.AddField("position", MainPlayer.mainPlayer.makeEquipPos); //装备位置
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(EquipStrongModelComplete));
    }


    /// <summary>
    /// 宠物进化
    /// </summary>
    private void EvolutionModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/addpetquality";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID); //角色id
        form.AddField("pet_id", MainPlayer.mainPlayer.petBagCurrentSelectPet); //宠物id
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(PetEvolutionComplete));
    }

    private void PetEvolutionComplete(WWW www, object _obj)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        if (jsonRead[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            //进化消息发送

            PetCard beforePet = new PetCard();
            // Takes a snapshot of the selected pet before the sync calls, so petBagcurrentpetOri
            // keeps the pre-evolution values. The selected pet id must be a key in allPetCard.
            beforePet.petIcon = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].petIcon;
            beforePet.quality = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality;
            beforePet.tactical = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].tactical;
            beforePet.grade = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade;
            beforePet.levle = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].levle;
            // Skills are copied one by one into beforePet's own list instead of sharing the live
            // card's list, so the later sync cannot alter the snapshot.
            for (int i = 0; i < MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count; i++)
            {
                beforePet.skillList.Add(MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList[i]);
            }
            MainPlayer.mainPlayer.petBagcurrentpetOri = beforePet;
            //刷新消息
            //刷新bag包裹属性
            try
            {
                PublicStaticFunction.SyncBag(jsonRead["bag"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            try
            {
                PublicStaticFunction.SyncPet(jsonRead["pet"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            try
            {
                PublicStaticFunction.SyncCharGold(jsonRead["char"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            try
            {
                PublicStaticFunction.SyncState(jsonRead["stats"]);
            }
            catch (System.Exception ex) 
            { 
                Debug.Log(ex.Message); 
            }
        }

        gameObject.SendMessage("PetEvolutionCompleteController", jsonRead[0].ToString());
    }

    #region 工会
    /// <summary>
    /// 打开工会面板
    /// </summary>
    private void ShowAllUnionModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/openUnion";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID);

        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(ShowAllUnionComplete));
    }

    private void ShowAllUnionComplete(WWW www, object _obj)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        // The two accepted codes carry different payloads: the first brings a list of unions to
        // show, the second brings the player's union data, activity reports, battle results and
        // mine logs.
        if (jsonRead["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            //清空之前数据
            if (MainPlayer.mainPlayer.allUnion.Count != 0)
            {
                // Emptied only under the first code; the second code leaves allUnion as it was.
                MainPlayer.mainPlayer.allUnion.Clear();
            }
            for (int i = 0; i < jsonRead["union"].Count; i++)
            {
                UnionConf unionConf = new UnionConf();
                unionConf.union_Id = int.Parse(jsonRead["union"][i]["union_id"].ToString());
                unionConf.union_Name = jsonRead["union"][i]["union_name"].ToString();
                unionConf.union_Cdr = jsonRead["union"][i]["union_cdr"].ToString();
                unionConf.union_Notice = jsonRead["union"][i]["union_notice"].ToString();
                unionConf.union_Icon = jsonRead["union"][i]["union_icon"].ToString();
                unionConf.union_CurreutMember = int.Parse(jsonRead["union"][i]["union_current"].ToString());
                unionConf.uniom_MaxMember = int.Parse(jsonRead["union"][i]["max_member"].ToString());
                unionConf.union_Lv = int.Parse(jsonRead["union"][i]["union_lv"].ToString());
                unionConf.union_Build = int.Parse(jsonRead["union"][i]["union_build"].ToString());

                // If an id repeats, the first entry is kept and later duplicates are dropped.
                if (!MainPlayer.mainPlayer.allUnion.ContainsKey(unionConf.union_Id))
                {
                    MainPlayer.mainPlayer.allUnion.Add(unionConf.union_Id, unionConf);
                }

                // Read inside the loop, so with an empty union list applyUnionStat keeps its
                // previous value.
                MainPlayer.mainPlayer.applyUnionStat = int.Parse(jsonRead["char"]["apply_stats"].ToString());
            }
        }
        else if (jsonRead["result"].ToString() == "ec8956637a99787bd197eacd77acce5e")
        {
            //刷新union
            try
            {
                PublicStaticFunction.SyncUnionData(jsonRead["union"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            // Both report sources below fill this one dictionary: union_activity entries are keyed
            // by activityId, pointbattle entries by uid. A uid equal to an activityId therefore
            // overwrites the earlier report.
            BaseData.dict_UnionActivityReport.Clear();

            //野外战斗
            if (jsonRead["union_activity"] != null)
            {
                for (int i = 0; i < jsonRead["union_activity"].Count; i++)
                {
                    UnionActivityReport unionActivityReport = new UnionActivityReport();
                    unionActivityReport.uid = int.Parse(jsonRead["union_activity"][i]["uid"].ToString());
                    unionActivityReport.activityId = int.Parse(jsonRead["union_activity"][i]["act_id"].ToString());
                    unionActivityReport.isWin = int.Parse(jsonRead["union_activity"][i]["is_win"].ToString());
                    unionActivityReport.firstAttack = Globe.GetList(jsonRead["union_activity"][i]["message"].ToString());
                    // A ";" is appended to lose_blood before it is passed to Globe.GetXmlList,
                    // matching the handling of the char field further down.
                    unionActivityReport.loseBlood = Globe.GetXmlList(jsonRead["union_activity"][i]["lose_blood"].ToString() + ";");
                    unionActivityReport.unionTactical = int.Parse(jsonRead["union_activity"][i]["battle"].ToString());
                    unionActivityReport.monsterId = int.Parse(jsonRead["union_activity"][i]["mon_id"].ToString());

                    for (int j = 0; j < jsonRead["union_activity"][i]["char"].Count; j++)
                    {
                        CharBaseData charBaseData = new CharBaseData();
                        charBaseData.charId = int.Parse(jsonRead["union_activity"][i]["char"][j]["cha_id"].ToString());
                        charBaseData.charName = jsonRead["union_activity"][i]["char"][j]["cha_name"].ToString();
                        charBaseData.charJob = int.Parse(jsonRead["union_activity"][i]["char"][j]["cha_job"].ToString());
                        charBaseData.charSex = int.Parse(jsonRead["union_activity"][i]["char"][j]["cha_sex"].ToString());

                        unionActivityReport.unionCharList.Add(charBaseData);
                    }

                    BaseData.dict_UnionActivityReport[unionActivityReport.activityId] = unionActivityReport;
                }
            }

            if (jsonRead["pointbattle"] != null)
            {
                for (int i = 0; i < jsonRead["pointbattle"]["battle"].Count; i++)
                {
                    UnionActivityReport unionActivityReport = new UnionActivityReport();
                    unionActivityReport.uid = int.Parse(jsonRead["pointbattle"]["battle"][i]["uid"].ToString());
                    unionActivityReport.activityId = int.Parse(jsonRead["pointbattle"]["battle"][i]["act_id"].ToString());
                    unionActivityReport.isWin = int.Parse(jsonRead["pointbattle"]["battle"][i]["is_win"].ToString());
                    unionActivityReport.firstAttack = Globe.GetList(jsonRead["pointbattle"]["battle"][i]["msg"].ToString());
                    unionActivityReport.loseBlood = Globe.GetXmlList(jsonRead["pointbattle"]["battle"][i]["lose_blood"].ToString() + ";");
                    unionActivityReport.unionTactical = int.Parse(jsonRead["pointbattle"]["battle"][i]["battle"].ToString());
                    unionActivityReport.pointId = int.Parse(jsonRead["pointbattle"]["battle"][i]["point_id"].ToString());
                    // The monster for a point battle is taken from dict_UnionBaseWarConfig by
                    // pointId rather than from the response, so an unconfigured pointId throws.
                    unionActivityReport.monsterId = BaseData.dict_UnionBaseWarConfig[unionActivityReport.pointId].monsterId;
                    unionActivityReport.lastBlood = int.Parse(jsonRead["pointbattle"]["battle"][i]["last_blood"].ToString());
                    unionActivityReport.union_Id = int.Parse(jsonRead["pointbattle"]["battle"][i]["union_id"].ToString());
                    for (int j = 0; j < jsonRead["pointbattle"]["battle"][i]["allchar"].Count; j++)
                    {
                        CharBaseData charBaseData = new CharBaseData();
                        charBaseData.charId = int.Parse(jsonRead["pointbattle"]["battle"][i]["allchar"][j]["cha_id"].ToString());
                        charBaseData.charName = jsonRead["pointbattle"]["battle"][i]["allchar"][j]["cha_name"].ToString();
                        charBaseData.charJob = int.Parse(jsonRead["pointbattle"]["battle"][i]["allchar"][j]["cha_job"].ToString());
                        charBaseData.charSex = int.Parse(jsonRead["pointbattle"]["battle"][i]["allchar"][j]["cha_sex"].ToString());

                        unionActivityReport.unionCharList.Add(charBaseData);
                    }
                    BaseData.dict_UnionActivityReport[unionActivityReport.uid] = unionActivityReport;
                }
                // Cleared only when a pointbattle section is present; otherwise the previous list
                // is kept.
                MainPlayer.mainPlayer.joinActivityUnionData.Clear();
                for (int i = 0; i < jsonRead["pointbattle"]["point_union"].Count; i++)
                {
                    UnionConf unionconf = new UnionConf();
                    unionconf.union_Id = int.Parse(jsonRead["pointbattle"]["point_union"][i]["union_id"].ToString());
                    unionconf.union_Lv = int.Parse(jsonRead["pointbattle"]["point_union"][i]["union_lv"].ToString());
                    unionconf.union_Name = jsonRead["pointbattle"]["point_union"][i]["union_name"].ToString();
                    unionconf.union_Icon = jsonRead["pointbattle"]["point_union"][i]["union_icon"].ToString();

                    MainPlayer.mainPlayer.joinActivityUnionData.Add(unionconf);
                }
            }

            // The field is compared with "0" as a string, and any other value is treated as an
            // object with union, act_id, newsbattle and char fields.
            if (jsonRead["unionbattle"].ToString() != "0")
             {
                 MainPlayer.mainPlayer.unionBattleResultList.Clear();
                 MainPlayer.mainPlayer.unionBattleJoinID.Clear();
                 MainPlayer.mainPlayer.unionBattleResultUnionName = jsonRead["unionbattle"]["union"].ToString();
                 MainPlayer.mainPlayer.unionBattleResultId = int.Parse(jsonRead["unionbattle"]["act_id"].ToString());
                 // newsbattle is split into one-character strings; "1011" becomes
                 // ["1","0","1","1"].
                 for (int i = 0; i < jsonRead["unionbattle"]["newsbattle"].ToString().Length; i++)
                 {
                     MainPlayer.mainPlayer.unionBattleResultList.Add(jsonRead["unionbattle"]["newsbattle"].ToString().Substring(i, 1));
                 }

                 //增加玩家参与id
                 List<string> joinID  = Globe.GetXmlList(jsonRead["unionbattle"]["char"].ToString() + ";");
                 for (int i = 0; i < joinID.Count; i++)
                 {
                     // Each participant id becomes a key with value 0. Add throws on a repeated
                     // id, which aborts the rest of this callback.
                     MainPlayer.mainPlayer.unionBattleJoinID.Add(int.Parse(joinID[i]), 0);
                 }

                 //参与总人数
                 MainPlayer.mainPlayer.unionBattleResultCount = Globe.GetXmlList(jsonRead["unionbattle"]["char"].ToString() + ";").Count;
             }

             // Cleared unconditionally in this branch, so the log ends empty when union_diggings
             // is absent.
             MainPlayer.mainPlayer.unionDiggingDefenderLog.Clear();
            //是否有公会矿
             if (jsonRead["union_diggings"] != null)
             {
                 for (int i = 0; i < jsonRead["union_diggings"].Count; i++)
                 {
                     DefendLogInfo defendLogInfo = new DefendLogInfo();
                     defendLogInfo.attack_getGold = int.Parse(jsonRead["union_diggings"][i]["attack_getresource"].ToString());
                     defendLogInfo.attack_name = jsonRead["union_diggings"][i]["attack_cha_name"].ToString();
                     defendLogInfo.attack_lv = int.Parse(jsonRead["union_diggings"][i]["attack_cha_lv"].ToString());
                     defendLogInfo.defend_name = jsonRead["union_diggings"][i]["defend_cha_name"].ToString();
                     // attack_union_name is set only when the entry carries union_name; otherwise
                     // the DefendLogInfo default stays.
                     if (jsonRead["union_diggings"][i]["union_name"] != null)
                     {
                         defendLogInfo.attack_union_name = jsonRead["union_diggings"][i]["union_name"].ToString();
                     }
                     defendLogInfo.attack_char = int.Parse(jsonRead["union_diggings"][i]["attack_char"].ToString());

                     MainPlayer.mainPlayer.unionDiggingDefenderLog.Add(defendLogInfo);
                 }
             }

             //检查是否有工会活动
             if (jsonRead["activity_id"].ToString() != "0")
             {
                 MainPlayer.mainPlayer.isUnionActivityStart = true;
                 MainPlayer.mainPlayer.unionActivityCurrentId = int.Parse(jsonRead["activity_id"].ToString());
             }
             else
             {
                 MainPlayer.mainPlayer.isUnionActivityStart = false;
             }
 
        }

        // Forwarded for both accepted codes and for any other result.
        gameObject.SendMessage("ShowAllUnionCompleteController", jsonRead["result"].ToString());
    }

    /// <summary>
    /// 打开公会捐献
    /// </summary>
    private void OpenUnionDonateModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getUnionData";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        // Sends the player's current unionId, which must already be known.
        form.AddField("union_id", MainPlayer.mainPlayer.unionId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(OpenUnionDonateComplete));
    }

    private void OpenUnionDonateComplete(WWW www, object customParam)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);
        // Only the union section is synced; the controller gets the result code regardless.
        if (jsonRead["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {

            //刷新公会信息
            try
            {
                PublicStaticFunction.SyncUnionData(jsonRead["union"]);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

        gameObject.SendMessage("OpenUnionDonateCompleteController", jsonRead["result"].ToString());
    }

    /// <summary>
    /// 创建公会
    /// </summary>
    private void SubmitCreatUnionModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/createUnion";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("union_name", MainPlayer.mainPlayer.creatUnionName);
        form.AddField("char_name", MainPlayer.mainPlayer.charName);
        form.AddField("union_notice", MainPlayer.mainPlayer.creatUnionNotice);
        form.AddField("union_icon", MainPlayer.mainPlayer.creatUnionIcon);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(SubmitCreatUnionComplete));
    }

    private void SubmitCreatUnionComplete(WWW www, object _obj)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        // On the matched code a fixed 100000 gold is deducted locally rather than read from the
        // response, and the union panel is reopened through MainView.UnionOpen before the
        // controller message is sent.
        if (jsonRead["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            //创建成功
            MainPlayer.mainPlayer.charGoldCoinCount -= 100000;
            Globe.MainPanel.GetComponent<MainView>().UnionOpen(null);
        }

        gameObject.SendMessage("SubmitCreatUnionCompleteController", jsonRead["result"].ToString());
    }

    /// <summary>
    /// 查找公会
    /// </summary>
    private void FindUnionModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/searchUnion";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("params", MainPlayer.mainPlayer.findUnionId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(FindUnionComplete));
    }

    private void FindUnionComplete(WWW www, object _obj)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        if (jsonRead[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Fields are written in place on the existing findUnionResult; union_Cdr and
            // union_Build are not set here, so they keep values from any earlier search.
            MainPlayer.mainPlayer.findUnionResult.union_Id = int.Parse(jsonRead[1]["union_id"].ToString());
            MainPlayer.mainPlayer.findUnionResult.union_Name = jsonRead[1]["union_name"].ToString();
            MainPlayer.mainPlayer.findUnionResult.union_Notice = jsonRead[1]["union_notice"].ToString();
            MainPlayer.mainPlayer.findUnionResult.union_CurreutMember = int.Parse(jsonRead[1]["union_current"].ToString());
            MainPlayer.mainPlayer.findUnionResult.uniom_MaxMember = int.Parse(jsonRead[1]["max_member"].ToString());
            MainPlayer.mainPlayer.findUnionResult.union_Lv = int.Parse(jsonRead[1]["union_lv"].ToString());
            MainPlayer.mainPlayer.findUnionResult.union_Icon = jsonRead[1]["union_icon"].ToString();
        }

        gameObject.SendMessage("FindUnionCompleteController", jsonRead[0].ToString());
    }

    /// <summary>
    /// 申请加入工会
    /// </summary>
    private void ApplyJoinUnionModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/applyUnion";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("union_id", MainPlayer.mainPlayer.joinUnionId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(ApplyJoinUnionComplete));
    }   

    private void ApplyJoinUnionComplete(WWW www, object _obj)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        if (jsonRead[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Records the id that was applied to; joinUnionId must be set before the request.
            MainPlayer.mainPlayer.applyUnionStat = MainPlayer.mainPlayer.joinUnionId;
        }
        else if (jsonRead[0].ToString() == "38b3eff8baf56627478ec76a704e9b52")
        {
            // Under this code the response carries a membership record at jsonRead[1][0], which
            // sets unionId and unionJob from union_limit.
            MainPlayer.mainPlayer.unionId = int.Parse(jsonRead[1][0]["union_id"].ToString());
            MainPlayer.mainPlayer.unionJob = int.Parse(jsonRead[1][0]["union_limit"].ToString());
        }
        
        gameObject.SendMessage("ApplyJoinUnionCompleteController", jsonRead[0].ToString());
    }

    /// <summary>
    /// 取消申请加入工会
    /// </summary>
    private void CancelJoinUnionModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/revocationUnionApply";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("union_id", MainPlayer.mainPlayer.joinUnionId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(CancelJoinUnionComplete));
    }
    private void CancelJoinUnionComplete(WWW www, object _obj)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        if (jsonRead[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // The first two codes both reset applyUnionStat to 0; the third only reopens the union
            // panel and leaves applyUnionStat as it was.
            MainPlayer.mainPlayer.applyUnionStat = 0;
        }
        else if (jsonRead[0].ToString() == "ec8956637a99787bd197eacd77acce5e")
        {
            MainPlayer.mainPlayer.applyUnionStat = 0;
        }
        else if (jsonRead[0].ToString() == "c9e1074f5b3f9fc8ea15d152add07294")
        {
            //无人管理员——解散
            Globe.MainPanel.GetComponent<MainView>().UnionOpen(null);
        }

        gameObject.SendMessage("CancelJoinUnionCompleteController", jsonRead[0].ToString());
    }

    /// <summary>
    /// 显示我的公会
    /// </summary>
    private void ShowMyUnionModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/showmyunion";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("union_id", MainPlayer.mainPlayer.unionId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(ShowMyUnionComplete));
    }

    private void ShowMyUnionComplete(WWW www, object _obj)
    {
        JsonData jsonRead = JsonMapper.ToObject(www.text);

        if (jsonRead[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // A null first element resets unionId to 0, shows an error text and returns early, so
            // ShowMyUnionCompleteController is not notified on this path.
            if (jsonRead[1][0] == null)
            {
                MainPlayer.mainPlayer.unionId = 0;

                Globe.MainPanel.SendMessage("ErrorOperete", "你所在的公会已经被解散！");

                return;
            }

            // myUnionData is updated in place, field by field, from the first element of
            // jsonRead[1].
            MainPlayer.mainPlayer.myUnionData.union_Id = int.Parse(jsonRead[1][0]["union_id"].ToString());
            MainPlayer.mainPlayer.myUnionData.union_Name = jsonRead[1][0]["union_name"].ToString();
            MainPlayer.mainPlayer.myUnionData.union_Cdr = jsonRead[1][0]["union_cdr"].ToString();
            MainPlayer.mainPlayer.myUnionData.union_Notice = jsonRead[1][0]["union_notice"].ToString();
            MainPlayer.mainPlayer.myUnionData.union_Icon = jsonRead[1][0]["union_icon"].ToString();
            MainPlayer.mainPlayer.myUnionData.union_CurreutMember = int.Parse(jsonRead[1][0]["union_current"].ToString());
            MainPlayer.mainPlayer.myUnionData.uniom_MaxMember = int.Parse(jsonRead[1][0]["max_member"].ToString());
            MainPlayer.mainPlayer.myUnionData.union_Lv = int.Parse(jsonRead[1][0]["union_lv"].ToString());
            MainPlayer.mainPlayer.myUnionData.union_Build = int.Parse(jsonRead[1][0]["union_build"].ToString());
            MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId = int.Parse(jsonRead[1][0]["expedition"].ToString());
            MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId = int.Parse(jsonRead[1][0]["point"].ToString());
            MainPlayer.mainPlayer.myUnionData.unionBattleUnionId = int.Parse(jsonRead[1][0]["union"].ToString());

            // Members are keyed by charId; the list is emptied first because Add throws on an
            // existing key, and a repeated id in the response would still throw.
            if (MainPlayer.mainPlayer.myUnionMemberList.Count != 0)
            {
                MainPlayer.mainPlayer.myUnionMemberList.Clear();
            }
            for (int i = 0; i < jsonRead[1][1].Count; i++)
            {
                CharBaseData _cdata = new CharBaseData();
                _cdata.charId = int.Parse(jsonRead[1][1][i]["cha_id"].ToString());
                _cdata.charName = jsonRead[1][1][i]["cha_name"].ToString();
                _cdata.charJob = int.Parse(jsonRead[1][1][i]["cha_job"].ToString());
                _cdata.charSex = int.Parse(jsonRead[1][1][i]["cha_sex"].ToString());
                _cdata.charLevel = int.Parse(jsonRead[1][1][i]["cha_lv"].ToString());
                _cdata.union_limit = int.Parse(jsonRead[1][1][i]["union_limit"].ToString());
                _cdata.login_time = jsonRead[1][1][i]["login_time"].ToString();
                MainPlayer.mainPlayer.myUnionMemberList.Add(_cdata.charId, _cdata);
            }
        }

        gameObject.SendMessage("ShowMyUnionCompleteController", jsonRead[0].ToString());
    }

    /// <summary>
    /// 管理审核加入公会
    /// </summary>
    private void ManagerJoinCheckModel()
    {
        // Posts the player's unionId to showApplyMember and names ManagerJoinCheckComplete as the
        // callback.
        serverUrl = Globe.serverIP + "index.php/home/index/showApplyMember";
        form = new WWWForm();

        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("union_id", MainPlayer.mainPlayer.unionId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, new downFinishDelegate(ManagerJoinCheckComplete));
    }

    #endregion
}
