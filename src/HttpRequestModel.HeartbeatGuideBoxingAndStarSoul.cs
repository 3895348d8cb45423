using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using _BaseData;
using LitJson;


/// <summary>
/// http请求数据类
/// 编写规则:
/// 一个请求分3步：
/// 1.发送post信息
/// 2.连接成功后 数据转换和处理
/// 3.把数据提供给最终做为数据处理的函数·
/// </summary>
public partial class HttpRequestModel : MonoBehaviour
{
    /// <summary>
    /// 心跳包
    /// </summary>
    private void HeartbeatModel()
    {
        // Sends only the character id and login mark; HeartbeatComplete handles the reply.
        serverUrl = Globe.serverIP + "index.php/home/index/checkPost";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, HeartbeatComplete, null);
    }

    /// <summary>
    /// 心跳包完成
    /// </summary>
    private void HeartbeatComplete(WWW www, object _obj)
    {
        // Unlike the later callbacks, this one reads the result by position (json[0]), so the
        // reply object's first property must be the value compared below.
        JsonData json = JsonMapper.ToObject(www.text);
        if (json[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // The four indicators are stored as ints exactly as the server sends them; nothing
            // here interprets them further.
            MainPlayer.mainPlayer.isHaveUnionCheck = int.Parse(json["union_apply"].ToString());
            MainPlayer.mainPlayer.isHaveNewEmail = int.Parse(json["email"].ToString());
            MainPlayer.mainPlayer.isHaveNewOrder = int.Parse(json["coupon"].ToString());
            MainPlayer.mainPlayer.isHaveNewDiggingPlunder = int.Parse(json["diggings"].ToString());
            // The null check skips the notice loop when the reply carries a null notice value.
            if (json["notice"] != null)
            {
                for (int i = 0; i < json["notice"].Count; i++)
                {
                    // The IndexOf check keeps repeated heartbeats that return the same notice text
                    // from adding it to scrollStrList twice.
                    if (MainPlayer.mainPlayer.scrollStrList.IndexOf(json["notice"][i]["content"].ToString()) == -1)
                    {
                        MainPlayer.mainPlayer.scrollStrList.Add(json["notice"][i]["content"].ToString());
                    }
                    // A notice with num greater than 1 queues num-1 extra scrolls under its text,
                    // and these add up across heartbeats. For example, num 3 adds 2, and if 2 were
                    // already pending the entry becomes 4. The text was already added above, so a
                    // missing or non-numeric num only skips the extra count because the exception
                    // is swallowed.
                    try
                    {
                        if (int.Parse(json["notice"][i]["num"].ToString()) > 1)
                        {
                            if (MainPlayer.mainPlayer.needScrollStrDict.ContainsKey(json["notice"][i]["content"].ToString()))
                            {
                                MainPlayer.mainPlayer.needScrollStrDict[json["notice"][i]["content"].ToString()] += int.Parse(json["notice"][i]["num"].ToString()) - 1;
                            }
                            else
                            {
                                MainPlayer.mainPlayer.needScrollStrDict.Add(json["notice"][i]["content"].ToString(), int.Parse(json["notice"][i]["num"].ToString()) - 1);
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }
        // This runs whether or not the result matched, passing the positional result string on to
        // the controller.
        this.gameObject.SendMessage("HeartbeatCompleteController", json[0].ToString());
    }

    //心跳包刷新优惠券
    private void SyncCouponModel()
    {
        // The reply is handled by SyncCouponComplete, which reconciles VIP-dependent counters and
        // currency.
        serverUrl = Globe.serverIP + "index.php/home/index/getcoupon";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, SyncCouponComplete, null);
    }

    private void SyncCouponComplete(WWW www, object _obj)
    {
        JsonData json = JsonMapper.ToObject(www.text);
        if (json[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Each counter is shifted by the difference between the bonus of the new VIP level and
            // the bonus of the stored one. For example, an arena bonus of 5 at the old level and 8
            // at the new level adds 3. These lines must run before vip_level is overwritten below,
            // or the difference would always be zero.
            MainPlayer.mainPlayer.arenaCurrentCount += BaseData.dict_vipPrivilegeConfig[int.Parse(json["char"]["is_vip"].ToString())].add_arenaCount - BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_arenaCount;
            MainPlayer.mainPlayer.attackOtherDiggingsCount += BaseData.dict_vipPrivilegeConfig[int.Parse(json["char"]["is_vip"].ToString())].add_diggingsCount - BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_diggingsCount;
            MainPlayer.mainPlayer.rewardCurrentCount += BaseData.dict_vipPrivilegeConfig[int.Parse(json["char"]["is_vip"].ToString())].add_rewardCount - BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_rewardCount;
            // boxingMatchCount stays empty until BoxingMatchOpenComplete fills it, so the
            // adjustment is skipped before the 3v3 mode is opened. The loop pairs the i-th
            // enumerated config entry with add_boxing[i], so the dictionary's enumeration order
            // must line up with the array indices. Every config key must already exist in
            // boxingMatchCount, or the += throws.
            if (MainPlayer.mainPlayer.boxingMatchCount.Count != 0)
            {
                int i = 0;
                foreach (KeyValuePair<int, BoxingMatchConf> pair in BaseData.dict_BoxingMatchConfig)
                {
                    MainPlayer.mainPlayer.boxingMatchCount[pair.Key] += BaseData.dict_vipPrivilegeConfig[int.Parse(json["char"]["is_vip"].ToString())].add_boxing[i] - BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_boxing[i];
                    i++;
                }
            }
            // The new VIP level is stored only after all the differences above have been applied.
            MainPlayer.mainPlayer.vip_level = int.Parse(json["char"]["is_vip"].ToString());
            try
            {
                // A failing coupon sync is logged and does not stop the rest of the update.
                PublicStaticFunction.SyncCharCoupon(json["char"]);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
            // The main panel is notified only when it exists.
            if (Globe.MainPanel != null)
            {
                Globe.MainPanel.SendMessage("ChangeVipLv");
            }
            // cost_rmb is taken from pit_rmb, and Function_Refresh runs last so it sees all the
            // values set above.
            MainPlayer.mainPlayer.cost_rmb = int.Parse(json["char"]["pit_rmb"].ToString());
            PublicStaticFunction.Function_Refresh();
        }
    }

    /// <summary>
    /// 新手引导模块
    /// </summary>
    private void GuideModel()
    {
        // Reports the current guide step; GuideComplete ignores the reply.
        serverUrl = Globe.serverIP + "index.php/home/index/guide";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("guide", MainPlayer.mainPlayer.guideStepCount);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, GuideComplete, null);
    }
    /// <summary>
    /// 功能状态改变(引导)
    /// </summary>
    private void FunctionStateChangeModel()
    {
        // Sends the four feature-state values under server field names that differ from the local
        // ones (task1, task2 and so on). The reply is discarded through the shared empty
        // GuideComplete.
        serverUrl = Globe.serverIP + "index.php/home/index/updatestats";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("bag_stats", MainPlayer.mainPlayer.functionState.bagState);
        form.AddField("pet", MainPlayer.mainPlayer.functionState.petState);
        form.AddField("task1", MainPlayer.mainPlayer.functionState.taskState);
        form.AddField("task2", MainPlayer.mainPlayer.functionState.acticityState);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, GuideComplete, null);
    }
    /// <summary>
    /// This empty callback is shared by GuideModel and FunctionStateChangeModel because neither
    /// reads its reply.
    /// </summary>
    private void GuideComplete(WWW www, object _obj) { }

    /// <summary>
    /// 等级提示
    /// </summary>
    private void LevelTipsModel()
    {
        // Reports tipsLevel as open_lv; LevelTipsComplete ignores the reply.
        serverUrl = Globe.serverIP + "index.php/home/index/openLv";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("open_lv", MainPlayer.mainPlayer.tipsLevel);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, LevelTipsComplete, null);
    }
    private void LevelTipsComplete(WWW www, object _obj) { }

    /// <summary>
    /// 3v3对战功能开启
    /// </summary>
    private void BoxingMatchOpenModel()
    {
        // The reply's boxing object supplies the initial per-type match counts.
        serverUrl = Globe.serverIP + "index.php/home/index/openBoxing";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, BoxingMatchOpenComplete, null);
    }
    /// <summary>
    /// 3v3对战功能开启完成
    /// </summary>
    private void BoxingMatchOpenComplete(WWW www, object customParam)
    {
        JsonData json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Creates keys 1001 to 1004 from num1 to num4; for example, i = 0 stores num1 under
            // 1001. Dictionary.Add throws if a key already exists, so this succeeds only while
            // boxingMatchCount does not yet hold these keys.
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.boxingMatchCount.Add(1001 + i, int.Parse(json["boxing"]["num" + (i + 1).ToString()].ToString()));
            }
        }
        // The controller receives the result string even when no counts were added.
        this.gameObject.SendMessage("BoxingMatchOpenCompleteController", json["result"].ToString());
    }

    /// <summary>
    /// 开始匹配
    /// </summary>
    private void SatrtBoxingMatchModel()
    {
        // stats 1 starts a search on searchPlayer; CancelMatchModel posts to the same endpoint
        // with stats 0.
        serverUrl = Globe.serverIP + "index.php/home/index/searchPlayer";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("type", MainPlayer.mainPlayer.boxingMatchType);
        form.AddField("stats", 1);
        // Writes a JSON array of six one-property objects, czpet1 to czpet6, each holding that
        // slot's inBattleSoul value as a string or "0" for an empty slot. For example, if only
        // slot 1 holds 25, the array starts {"czpet1":"25"},{"czpet2":"0"}.
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteArrayStart();
        for (int i = 1; i < 7; i++)
        {
            writer.WriteObjectStart();
            if (MainPlayer.mainPlayer.inBattleSoul.ContainsKey(i))
            {
                writer.WritePropertyName("czpet" + i.ToString());
                writer.Write(MainPlayer.mainPlayer.inBattleSoul[i].ToString());
            }
            else
            {
                writer.WritePropertyName("czpet" + i.ToString());
                writer.Write("0");
            }
            writer.WriteObjectEnd();
        }
        writer.WriteArrayEnd();
        form.AddField("czpet", sb.ToString());
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, SatrtBoxingMatchComplete, null);
    }
    /// <summary>
    /// 开始匹配完成
    /// </summary>
    private void SatrtBoxingMatchComplete(WWW www, object customParam)
    {
        JsonData json = JsonMapper.ToObject(www.text);
        // boxingMatchStart is set true here and reset to false by BoxingMatchComplete when the
        // battle data arrives.
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            Globe.EmBattlePanel.SendMessage("SatrtBoxingMatch");
            MainPlayer.mainPlayer.boxingMatchStart = true;
        }
        this.gameObject.SendMessage("SatrtBoxingMatchCompleteController", json["result"].ToString());
    }

    /// <summary>
    /// 匹配对战
    /// </summary>
    private void BoxingMatchModel()
    {
        // getBattleInfo returns the whole fight in one reply: both teams, the step-by-step battle
        // log, rewards, drops and character updates.
        serverUrl = Globe.serverIP + "index.php/home/index/getBattleInfo";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("type", MainPlayer.mainPlayer.boxingMatchType);
        form.AddField("stats", 1);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, BoxingMatchComplete, null);
    }
    /// <summary>
    /// 匹配对战完成
    /// </summary>
    private void BoxingMatchComplete(WWW www, object customParam)
    {
        JsonData json = JsonMapper.ToObject(www.text);
        if (json["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // The study soul list is cleared before the four star values are added, so it always
            // holds exactly four slots. StarSoulRefreshModel relies on this when it indexes slots
            // 0 to 3.
            MainPlayer.mainPlayer.currentStudySoulExp = int.Parse(json["star_soul_cz_char"]["need_exp"].ToString());
            MainPlayer.mainPlayer.currentHaveStudySoul.Clear();
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.currentHaveStudySoul.Add(int.Parse(json["star_soul_cz_char"]["star" + (i + 1).ToString()].ToString()));
            }
            MainPlayer.mainPlayer.boxingMatchLeftName = json["data"]["char1"]["cha_name"].ToString();
            MainPlayer.mainPlayer.boxingMatchRightName = json["data"]["char2"]["cha_name"].ToString();
            MainPlayer.mainPlayer.boxingMatchStart = false;
            // allBattleInfo is cleared because it is refilled below with keys starting at 0.
            MainPlayer.mainPlayer.allBattleInfo.Clear();
            // SysnMonster is called with 1 for the player's own team and 0 for the opponent's
            // group.
            MainPlayer.mainPlayer.myBattlePetCard = PublicStaticFunction.SysnMonster(json["data"]["pet"], 1);
            MainPlayer.mainPlayer.heBattlePetCard_Group1 = PublicStaticFunction.SysnMonster(json["data"]["he1"], 0);
            MainPlayer.mainPlayer.isBattleWinOrFail = int.Parse(json["is_win"].ToString());
            // boxingMatchType is a string, so it must parse to one of the keys created in
            // BoxingMatchOpenComplete, or the decrement throws.
            MainPlayer.mainPlayer.boxingMatchCount[int.Parse(MainPlayer.mainPlayer.boxingMatchType)]--;
            // The opponent's name and union are read only when is_win is 1.
            if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
            {
                MainPlayer.mainPlayer.boxingMatchCharName = json["hechar"]["cha_name"].ToString();
                MainPlayer.mainPlayer.boxingMatchCharUnionName = json["hechar"]["union_name"].ToString();
            }


            // Each battle log entry becomes a BattleInfo. List-valued fields get a semicolon
            // appended before Globe.GetIntList parses them.
            for (int i = 0; i < json["battleinfo"].Count; i++)
            {
                BattleInfo tmpBattleInfo = new BattleInfo();
                tmpBattleInfo.attack_Pos = int.Parse(json["battleinfo"][i]["attack_Pos"].ToString());
                tmpBattleInfo.defender_Pos = Globe.GetIntList(json["battleinfo"][i]["defender_Pos"].ToString() + ";");
                tmpBattleInfo.skill_ID = int.Parse(json["battleinfo"][i]["skill_ID"].ToString());
                tmpBattleInfo.hurt_HP = Globe.GetIntList(json["battleinfo"][i]["hurt_HP"].ToString() + ";");
                tmpBattleInfo.dead = Globe.GetIntList(json["battleinfo"][i]["dead"].ToString() + ";");
                tmpBattleInfo.isOver = int.Parse(json["battleinfo"][i]["isOver"].ToString());
                tmpBattleInfo.isHit = Globe.GetIntList(json["battleinfo"][i]["isHit"].ToString() + ";");
                tmpBattleInfo.isCrit = Globe.GetIntList(json["battleinfo"][i]["isCrit"].ToString() + ";");
                tmpBattleInfo.win = int.Parse(json["battleinfo"][i]["win"].ToString());
                tmpBattleInfo.currentHP = Globe.GetIntList(json["battleinfo"][i]["currentHP"].ToString() + ";");
                tmpBattleInfo.attackCurrentHp = int.Parse(json["battleinfo"][i]["attackCurrentHp"].ToString());
                tmpBattleInfo.effect_pos = Globe.GetIntList(json["battleinfo"][i]["effect_pos"].ToString() + ";");
                tmpBattleInfo.nodeIsOver = int.Parse(json["battleinfo"][i]["nodeIsOver"].ToString());
                tmpBattleInfo.roundCount = int.Parse(json["battleinfo"][i]["roundCount"].ToString());
                tmpBattleInfo.buff_hp = int.Parse(json["battleinfo"][i]["buff_hp"].ToString());
                // A fresh EffectList is created for every entry of defenderEffect.EffectList, so
                // each defender effect keeps its own list.
                EffectList tmpEffectList = new EffectList();
                for (int j = 0; j < json["battleinfo"][i]["defenderEffect"]["EffectList"].Count; j++)
                {
                    tmpEffectList = new EffectList();
                    tmpEffectList._list = Globe.GetIntList(json["battleinfo"][i]["defenderEffect"]["EffectList"][j]["list"].ToString() + ";");
                    tmpBattleInfo.defenderEffect.Add(tmpEffectList);
                }
                // Entries are keyed by their position in the log (0, 1, 2 and so on), which
                // preserves playback order.
                MainPlayer.mainPlayer.allBattleInfo.Add(i, tmpBattleInfo);
            }

            // Failures in the bag and stats syncs are swallowed without logging, so the result
            // screen still opens.
            try
            {
                PublicStaticFunction.SyncBag(json["bag"]);
            }
            catch (System.Exception) { }
            try
            {
                PublicStaticFunction.SyncState(json["stats"]);
            }
            catch (System.Exception) { }
            // Rewards are read only on a win, and zeroed otherwise, so amounts from an earlier
            // match do not carry over.
            if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
            {
                MainPlayer.mainPlayer.accountInfo.couponAdd = int.Parse(json["add_coupon"].ToString());
                MainPlayer.mainPlayer.accountInfo.goldAdd = int.Parse(json["add_gold"].ToString());
            }
            else
            {
                MainPlayer.mainPlayer.accountInfo.couponAdd = 0;
                MainPlayer.mainPlayer.accountInfo.goldAdd = 0;
            }
            MainPlayer.mainPlayer.accountInfo.charAddExp = 0;
            try
            {
                PublicStaticFunction.SyncCharCoupon(json["char"]);
            }
            catch (System.Exception) { }
            // Spar and union donation are read outside any try block, unlike the sync calls around
            // them.
            MainPlayer.mainPlayer.charSparCount = int.Parse(json["char"]["cha_spar"].ToString());
            MainPlayer.mainPlayer.charUnionDonate = int.Parse(json["char"]["union_donate"].ToString());
            try
            {
                PublicStaticFunction.SyncCharGold(json["char"]);
            }
            catch (System.Exception) { }
            MainPlayer.mainPlayer.accountInfo.charAddExp = 0;
            // The drop map is cleared so that only this match's drops are shown.
            if (MainPlayer.mainPlayer.accountInfo.itemAndCount.Count != 0)
            {
                MainPlayer.mainPlayer.accountInfo.itemAndCount.Clear();
            }
            // drop is either the string "false" or a flat array of id, count pairs. Pairs with id
            // 0 are skipped and repeated ids are summed. For example, [5,2,0,1,5,3] gives {5:5}:
            // the pair at index 0 adds 2, the pair at index 2 is skipped, and the pair at index 4
            // adds 3.
            if (json["drop"].ToString() != "false")
            {
                for (int i = 0; i < json["drop"].Count; i += 2)
                {
                    if (json["drop"][i].ToString() == "0") continue;
                    if (MainPlayer.mainPlayer.accountInfo.itemAndCount.ContainsKey(int.Parse(json["drop"][i].ToString())))
                    {
                        MainPlayer.mainPlayer.accountInfo.itemAndCount[int.Parse(json["drop"][i].ToString())] += int.Parse(json["drop"][i + 1].ToString());
                    }
                    else
                    {
                        MainPlayer.mainPlayer.accountInfo.itemAndCount.Add(int.Parse(json["drop"][i].ToString()), int.Parse(json["drop"][i + 1].ToString()));
                    }
                }
            }
            // A matching result goes to RequestAccountResultCompleteController; any other result
            // goes to BoxingMatchFail. Both receive the result string.
            this.gameObject.SendMessage("RequestAccountResultCompleteController", json["result"].ToString());
        }
        else
        {
            this.gameObject.SendMessage("BoxingMatchFail", json["result"].ToString());
        }
    }

    /// <summary>
    /// 退出匹配
    /// </summary>
    private void CancelMatchModel()
    {
        // Same endpoint and type as SatrtBoxingMatchModel, but stats 0 and no czpet team payload.
        serverUrl = Globe.serverIP + "index.php/home/index/searchPlayer";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("type", MainPlayer.mainPlayer.boxingMatchType);
        form.AddField("stats", 0);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, CancelMatchComplete, null);
    }
    /// <summary>
    /// 退出匹配完成
    /// </summary>
    private void CancelMatchComplete(WWW www, object customParam)
    {
        JsonData json = JsonMapper.ToObject(www.text);
        // The reply changes no state; only the result string is forwarded.
        this.gameObject.SendMessage("CancelMatchCompleteController", json["result"].ToString());
    }

    /// <summary>
    /// 开启明星魂灵
    /// </summary>
    private void StarSpilOpenModel()
    {
        // The reply's starsoul object seeds both the current and the selected soul values.
        serverUrl = Globe.serverIP + "index.php/home/index/openlStarSoul";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, StarSpilOpenComplete, null);
    }
    private void StarSpilOpenComplete(WWW www, object customParam)
    {
        JsonData josn = JsonMapper.ToObject(www.text);
        // The current and selected type and pot start equal, so the selection begins at the
        // player's actual position.
        if (josn["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            MainPlayer.mainPlayer.soulCurrentType = int.Parse(josn["starsoul"]["starsoulid"].ToString());
            MainPlayer.mainPlayer.soulSelectType = int.Parse(josn["starsoul"]["starsoulid"].ToString());
            MainPlayer.mainPlayer.soulCurrentPot = int.Parse(josn["starsoul"]["starid"].ToString());
            MainPlayer.mainPlayer.soulSelectPot = int.Parse(josn["starsoul"]["starid"].ToString());
            MainPlayer.mainPlayer.soulCurrentPotExp = int.Parse(josn["starsoul"]["starexp"].ToString());
        }
        this.gameObject.SendMessage("StarSpilOpenCompleteController", josn["result"].ToString());
    }

    /// <summary>
    /// 明星魂灵升级
    /// </summary>
    private void SoulLevelUpModel()
    {
        // soulLevelUpCount is sent as num, the number of upgrades requested.
        serverUrl = Globe.serverIP + "index.php/home/index/upStarSoul";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("num", MainPlayer.mainPlayer.soulLevelUpCount);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, SoulLevelUpComplete, null);
    }
    /// <summary>
    /// 明星魂灵升级完成
    /// </summary>
    private void SoulLevelUpComplete(WWW www, object customParam)
    {
        JsonData jaon = JsonMapper.ToObject(www.text);
        if (jaon["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // The type-change flag is set by comparing with the stored type before it is
            // overwritten, and only when the new id is larger. Nothing here resets it to false.
            if (int.Parse(jaon["starsoul"]["starsoulid"].ToString()) > MainPlayer.mainPlayer.soulCurrentType)
            {
                MainPlayer.mainPlayer.soulCurrentTypeChange = true;
            }
            // The previous pot id is saved before soulCurrentPot is replaced.
            MainPlayer.mainPlayer.beforeSoulPotId = MainPlayer.mainPlayer.soulCurrentPot;
            MainPlayer.mainPlayer.soulCurrentType = int.Parse(jaon["starsoul"]["starsoulid"].ToString());
            MainPlayer.mainPlayer.soulSelectType = int.Parse(jaon["starsoul"]["starsoulid"].ToString());
            MainPlayer.mainPlayer.soulCurrentPot = int.Parse(jaon["starsoul"]["starid"].ToString());
            MainPlayer.mainPlayer.soulSelectPot = int.Parse(jaon["starsoul"]["starid"].ToString());
            MainPlayer.mainPlayer.soulGetExp = int.Parse(jaon["addexp"].ToString());
            MainPlayer.mainPlayer.soulCurrentPotExp = int.Parse(jaon["starsoul"]["starexp"].ToString());
            try
            {
                PublicStaticFunction.SyncCharGold(jaon["char"]);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
            try
            {
                PublicStaticFunction.SyncCharCoupon(jaon["char"]);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
            // The pet is synced only when the pet field is not "0".
            if (jaon["pet"].ToString() != "0")
            {
                try
                {
                    PublicStaticFunction.SyncPet(jaon["pet"]);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                }
            }
            // The study soul list is rebuilt to four slots from star1 to star4, as in the other
            // star soul callbacks.
            MainPlayer.mainPlayer.currentHaveStudySoul.Clear();
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.currentHaveStudySoul.Add(int.Parse(jaon["star_soul_cz_char"]["star" + (i + 1).ToString()].ToString()));
            }
            MainPlayer.mainPlayer.charSparCount = int.Parse(jaon["char"]["cha_spar"].ToString());
            MainPlayer.mainPlayer.charUnionDonate = int.Parse(jaon["char"]["union_donate"].ToString());
        }
        this.gameObject.SendMessage("SoulLevelUpCompleteController", jaon["result"].ToString());
    }

    /// <summary>
    /// 开启培养专精的明星魂灵
    /// </summary>
    private void OpenStarSoulStudyModel()
    {
        // This request reuses soulLevelUpCount as num.
        serverUrl = Globe.serverIP + "index.php/home/index/openCzStarSoul";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("num", MainPlayer.mainPlayer.soulLevelUpCount);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, OpenStarSoulStudyComplete, null);
    }
    /// <summary>
    /// 开启培养专精的明星魂灵
    /// </summary>
    private void OpenStarSoulStudyComplete(WWW www, object customParam)
    {
        JsonData jaon = JsonMapper.ToObject(www.text);
        if (jaon["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Only the study experience and the four study slots are refreshed here.
            MainPlayer.mainPlayer.currentStudySoulExp = int.Parse(jaon["star_soul_cz_char"]["need_exp"].ToString());
            MainPlayer.mainPlayer.currentHaveStudySoul.Clear();
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.currentHaveStudySoul.Add(int.Parse(jaon["star_soul_cz_char"]["star" + (i + 1).ToString()].ToString()));
            }
        }
        this.gameObject.SendMessage("OpenStarSoulStudyCompleteController", jaon["result"].ToString());
    }

    /// <summary>
    /// 培养专精明星魂灵升级
    /// </summary>
    private void StarSoulStudyModel()
    {
        // starSoulStudyCount is sent as num.
        serverUrl = Globe.serverIP + "index.php/home/index/upCzStarSoul";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("num", MainPlayer.mainPlayer.starSoulStudyCount);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, StarSoulStudyComplete, null);
    }
    /// <summary>
    /// 培养专精明星魂灵升级完成
    /// </summary>
    private void StarSoulStudyComplete(WWW www, object customParam)
    {
        JsonData jaon = JsonMapper.ToObject(www.text);
        if (jaon["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            try
            {
                PublicStaticFunction.SyncCharGold(jaon["char"]);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
            // The need_exp and slot updates happen even if the gold sync threw, because that
            // exception is caught and logged.
            MainPlayer.mainPlayer.currentStudySoulExp = int.Parse(jaon["star_soul_cz_char"]["need_exp"].ToString());
            MainPlayer.mainPlayer.currentHaveStudySoul.Clear();
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.currentHaveStudySoul.Add(int.Parse(jaon["star_soul_cz_char"]["star" + (i + 1).ToString()].ToString()));
            }
        }
        this.gameObject.SendMessage("StarSoulStudyCompleteController", jaon["result"].ToString());
    }

    /// <summary>
    /// 龙珠刷新
    /// </summary>
    private void StarSoulRefreshModel()
    {
        // Besides the usual fields, the request carries a czpet array describing which study slots
        // to send.
        serverUrl = Globe.serverIP + "index.php/home/index/updateStarSoul";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("num", MainPlayer.mainPlayer.starSoulStudyCount);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteArrayStart();
        // Builds four objects, czpet1 to czpet4. A slot sends its value unless the value is 0 or
        // 1. While EmBattlePanel is active, slots whose index appears in isStarSoulCanRefresh also
        // send "0". For example, with slots [3,0,7,1] and index 2 listed, the active panel gives
        // "3","0","0","0" and the inactive panel gives "3","0","7","0".
        for (int i = 1; i < 5; i++)
        {
            writer.WriteObjectStart();
            if (Globe.EmBattlePanel != null && Globe.EmBattlePanel.activeSelf)
            {
                if (MainPlayer.mainPlayer.currentHaveStudySoul[i - 1] != 0 && MainPlayer.mainPlayer.currentHaveStudySoul[i - 1] != 1 && MainPlayer.mainPlayer.isStarSoulCanRefresh.IndexOf(i - 1) == -1)
                {
                    writer.WritePropertyName("czpet" + i.ToString());
                    writer.Write(MainPlayer.mainPlayer.currentHaveStudySoul[i - 1].ToString());
                }
                else
                {
                    writer.WritePropertyName("czpet" + i.ToString());
                    writer.Write("0");
                }
            }
            else
            {
                if (MainPlayer.mainPlayer.currentHaveStudySoul[i - 1] != 0 && MainPlayer.mainPlayer.currentHaveStudySoul[i - 1] != 1)
                {
                    writer.WritePropertyName("czpet" + i.ToString());
                    writer.Write(MainPlayer.mainPlayer.currentHaveStudySoul[i - 1].ToString());
                }
                else
                {
                    writer.WritePropertyName("czpet" + i.ToString());
                    writer.Write("0");
                }
            }
            writer.WriteObjectEnd();
        }
        writer.WriteArrayEnd();
        form.AddField("czpet", sb.ToString());
        Connect(serverUrl, form, StarSoulRefreshComplete, null);
    }
    /// <summary>
    /// 专精刷新完成
    /// </summary>
    private void StarSoulRefreshComplete(WWW www, object customParam)
    {
        JsonData jaon = JsonMapper.ToObject(www.text);
        // The coupon sync failure is logged, and the study experience and slots are still rebuilt.
        if (jaon["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            try
            {
                PublicStaticFunction.SyncCharCoupon(jaon["char"]);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
            MainPlayer.mainPlayer.currentStudySoulExp = int.Parse(jaon["star_soul_cz_char"]["need_exp"].ToString());
            MainPlayer.mainPlayer.currentHaveStudySoul.Clear();
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.currentHaveStudySoul.Add(int.Parse(jaon["star_soul_cz_char"]["star" + (i + 1).ToString()].ToString()));
            }
        }
        this.gameObject.SendMessage("StarSoulRefreshCompleteController", jaon["result"].ToString());
    }

    /// <summary>
    /// 魂灵共有
    /// </summary>
    private void SmritiModel()
    {
        // smritiFirstPet goes out as pet2 and smritiSecondPet as pet1, so swapping these lines
        // changes which pet the server receives under each name.
        serverUrl = Globe.serverIP + "index.php/home/index/petExtendPet";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("pet2", MainPlayer.mainPlayer.smritiFirstPet);
        form.AddField("pet1", MainPlayer.mainPlayer.smritiSecondPet);
        form.AddField("num", MainPlayer.mainPlayer.starSoulStudyCount);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, SmritiComplete, null);
    }
    /// <summary>
    /// 魂灵共有完成
    /// </summary>
    private void SmritiComplete(WWW www, object customParam)
    {
        // On a matching result, gold and the pet are resynced in separate try blocks, so one
        // failing does not skip the other.
        JsonData jaon = JsonMapper.ToObject(www.text);
        if (jaon["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            try
            {
                PublicStaticFunction.SyncCharGold(jaon["char"]);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
            try
            {
                PublicStaticFunction.SyncPet(jaon["pet"]);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
        }
        this.gameObject.SendMessage("SmritiCompleteController", jaon["result"].ToString());
    }


    /// <summary>
    /// 擂台开启
    /// </summary>
    private void ExcitationOpenModel()
    {
        // The reply lists the arena characters along with the pool and bet totals.
        serverUrl = Globe.serverIP + "index.php/home/index/openCoolPetBet";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, ExcitationOpenComplete, null);
    }
    private void ExcitationOpenComplete(WWW www, object customParam)
    {
        JsonData josn = JsonMapper.ToObject(www.text);
        if (josn["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Both collections are cleared and rebuilt from coolpetchar. excitationData is keyed
            // by character id and myExcitationCount by name, holding that character's bet_num. Add
            // throws on a repeated id or name, which ends the rebuild part way.
            MainPlayer.mainPlayer.excitationData.Clear();
            MainPlayer.mainPlayer.myExcitationCount.Clear();
            for (int i = 0; i < josn["coolpetchar"].Count; i++)
            {
                ExcitationConf tmpData = new ExcitationConf();
                tmpData.char_id = int.Parse(josn["coolpetchar"][i]["cha_id"].ToString());
                tmpData.char_bet_count = int.Parse(josn["coolpetchar"][i]["bet_num"].ToString());
                tmpData.char_sex = int.Parse(josn["coolpetchar"][i]["cha_sex"].ToString());
                tmpData.char_job = int.Parse(josn["coolpetchar"][i]["cha_job"].ToString());
                tmpData.char_name = josn["coolpetchar"][i]["cha_name"].ToString();
                tmpData.char_level = int.Parse(josn["coolpetchar"][i]["cha_lv"].ToString());
                tmpData.char_count = int.Parse(josn["coolpetchar"][i]["cha_wincount"].ToString());
                tmpData.char_vip = int.Parse(josn["coolpetchar"][i]["is_vip"].ToString());
                tmpData.char_battle_count = int.Parse(josn["coolpetchar"][i]["coolpet_num"].ToString());
                tmpData.char_tactical = int.Parse(josn["coolpetchar"][i]["cha_battlecount"].ToString());
                tmpData.myBetCount = int.Parse(josn["coolpetchar"][i]["bet_char"].ToString());
                MainPlayer.mainPlayer.excitationData.Add(tmpData.char_id, tmpData);
                MainPlayer.mainPlayer.myExcitationCount.Add(tmpData.char_name, tmpData.char_bet_count);
            }
            // The pool total and the overall bet count are read after the character loop.
            MainPlayer.mainPlayer.excitationAllCoupon = int.Parse(josn["coolpetmoney"].ToString());
            MainPlayer.mainPlayer.excitationBetCount = int.Parse(josn["all_num"].ToString());
        }
        // The controller receives the result string whether or not the data was rebuilt.
        this.gameObject.SendMessage("ExcitationOpenCompleteController", josn["result"].ToString());
    }
}
