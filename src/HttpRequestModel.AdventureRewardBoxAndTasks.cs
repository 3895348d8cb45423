/*
 * Sends requests to the game server and applies the replies for battle settlement, adventure
 * sweeps, the reward board, treasure boxes and tasks. Each *Model method sets the shared serverUrl
 * and form fields and passes them to Connect along with a completion callback. Each callback
 * parses the reply with LitJson. Only when the result equals the expected token does it copy
 * fields into MainPlayer.mainPlayer and run the PublicStaticFunction sync helpers. Every callback
 * then sends a matching ...Controller message on this GameObject carrying the result string, so
 * the controller also runs when the request fails.
 */
using UnityEngine;
using LitJson;
using System;
using _BaseData;

public partial class HttpRequestModel : MonoBehaviour {

    /// <summary>
    /// Settles a finished battle from the server reply. The branch is chosen by currentBattleType,
    /// and isBattleWinOrFail == 1 counts as a win. Each branch sets accountInfo.goldAdd and raises
    /// its own task counter. After the branch, gold, level, experience, pets, stats and bag are
    /// applied for every battle type, and the drop list refills accountInfo.itemAndCount.
    /// </summary>
    private void RequestAccountResultComplete(WWW www, object _obj)
    {
        // This reply is an object keyed by name, so result is read as jsonObj["result"]. Most
        // callbacks below instead read their replies by position.
        JsonData jsonObj = JsonMapper.ToObject(www.text);
        if (jsonObj["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Star soul data is refreshed first. need_exp becomes currentStudySoulExp, and the
            // owned list is rebuilt from star1 to star4, so it always holds four entries.
            // inBattleSoul is emptied as well.
            MainPlayer.mainPlayer.currentStudySoulExp = int.Parse(jsonObj["star_soul_cz_char"]["need_exp"].ToString());
            MainPlayer.mainPlayer.currentHaveStudySoul.Clear();
            MainPlayer.mainPlayer.inBattleSoul.Clear();
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.currentHaveStudySoul.Add(int.Parse(jsonObj["star_soul_cz_char"]["star" + (i + 1).ToString()].ToString()));
            }
            if (MainPlayer.mainPlayer.currentBattleType == battleType.Arena)
            {

                // The coupon gain is the server total minus the local count as it stands before
                // SyncCharCoupon is called. For example, 1200 from the server against 1150 locally
                // gives a couponAdd of 50.
                MainPlayer.mainPlayer.accountInfo.couponAdd = int.Parse(jsonObj["char"]["cha_coupon"].ToString()) - MainPlayer.mainPlayer.charCouponCount;
                try
                {
                    PublicStaticFunction.SyncCharCoupon(jsonObj["char"]);
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                }
                MainPlayer.mainPlayer.arenaTaskCount++;                 // 竞技场完成任务统计
                if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
                {
                    // An arena win pays a fixed 600 gold and also counts toward battleWinCount. A
                    // loss pays nothing.
                    MainPlayer.mainPlayer.accountInfo.goldAdd = 600;
                    MainPlayer.mainPlayer.battleWinCount++;
                }
                else
                {
                    MainPlayer.mainPlayer.accountInfo.goldAdd = 0;
                }
            }
            else if (MainPlayer.mainPlayer.currentBattleType == battleType.Adventure)
            {
                if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
                {
                    // A win finishes the current node and pays the golden value configured for
                    // currentSelectSceneId. A loss calls FailLevel on the same node instead.
                    PublicStaticFunction.FinishLevel(MainPlayer.mainPlayer.currentSceneNodeId);// 解锁下一个小关卡
                    MainPlayer.mainPlayer.accountInfo.goldAdd = BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].golden;
                }
                else
                {
                    PublicStaticFunction.FailLevel(MainPlayer.mainPlayer.currentSceneNodeId);
                    MainPlayer.mainPlayer.accountInfo.goldAdd = 0;
                }
                MainPlayer.mainPlayer.charSparCount = int.Parse(jsonObj["char"]["cha_spar"].ToString());
                MainPlayer.mainPlayer.ventureTaskCount++;               // 冒险战斗任务统计
                // Power is synced after every adventure battle, win or loss. In the other modes it
                // is synced only on the level-up path below.
                PublicStaticFunction.SyncCharPower(jsonObj["char"]);
            }
            else if (MainPlayer.mainPlayer.currentBattleType == battleType.Reward)
            {
                MainPlayer.mainPlayer.rewardTaskCount++;// 悬赏战斗任务统计
                MainPlayer.mainPlayer.charSparCount = int.Parse(jsonObj["char"]["cha_spar"].ToString());
                if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
                {
                    // Reward gold scales with character level as ceil(golden × (2 + level / 5.0)).
                    // With golden 50 and level 10 that is 50 × 4 = 200. The float divisor keeps
                    // the fraction, so level 12 gives a larger multiplier than level 10.
                    MainPlayer.mainPlayer.accountInfo.goldAdd = Mathf.CeilToInt(BaseData.dict_SceneInfo_RewardConfig[MainPlayer.mainPlayer.rewardBattleHeId].golden * (2 + MainPlayer.mainPlayer.charLevle / 5.0f));
                }
                else
                {
                    MainPlayer.mainPlayer.accountInfo.goldAdd = 0;
                }
            }
            else if (MainPlayer.mainPlayer.currentBattleType == battleType.BlunderAttack)			// 抢夺战斗返回验证
            {
                // The remaining attack count drops by one but never goes below zero.
                if (MainPlayer.mainPlayer.attackOtherDiggingsCount > 0)
                {
                    MainPlayer.mainPlayer.attackOtherDiggingsCount--;
                }
                MainPlayer.mainPlayer.plunderTaskCount++;               // 抢夺任务计数
                MainPlayer.mainPlayer.ifTaskViewNeedRefresh = true;
                // DiggingsPanel is notified of every plunder result, before the win check.
                Globe.DiggingsPanel.SendMessage("PlunderIsStart");
                if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
                {
                    // A win clears unionAttackBack and the stored plunder target's char_id. The
                    // gold is taken from add_gold in the reply rather than from a config table.
                    MainPlayer.mainPlayer.unionAttackBack = 0;
                    MainPlayer.mainPlayer.plunderSucceedTaskCount++; // 抢夺成功任务计数
                    MainPlayer.mainPlayer.plunderData.char_id = 0;
                    MainPlayer.mainPlayer.accountInfo.goldAdd = int.Parse(jsonObj["char"]["add_gold"].ToString());   // 抢夺胜利获得的金钱数量
                }
                else
                {
                    MainPlayer.mainPlayer.accountInfo.goldAdd = 0;
                }
                MainPlayer.mainPlayer.charUnionDonate = int.Parse(jsonObj["char"]["union_donate"].ToString());	// 挖矿贡献值
                MainPlayer.mainPlayer.charSparCount = int.Parse(jsonObj["char"]["cha_spar"].ToString());
            }
            else if (MainPlayer.mainPlayer.currentBattleType == battleType.SectionTest)// 道场试炼战斗返回验证
            {
                MainPlayer.mainPlayer.charSparCount = int.Parse(jsonObj["char"]["cha_spar"].ToString());	// 道场挑战消耗 stamina 会返回
                if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
                {
                    // Section test gold comes from the config entry keyed by sectionTestMark.
                    MainPlayer.mainPlayer.accountInfo.goldAdd = BaseData.dict_Sceneinfo_SectionTestConfig[MainPlayer.mainPlayer.sectionTestMark].golden;
                }
                else
                {
                    MainPlayer.mainPlayer.accountInfo.goldAdd = 0;
                }
                MainPlayer.mainPlayer.sectionTestTaskCount++;
            }
            // Everything from here on runs for every battle type, including a type that none of
            // the branches above matched.
            MainPlayer.mainPlayer.ifTaskViewNeedRefresh = true;		// 胜利后需要刷新TaskView
            // Each sync helper sits in its own try block, so a failure is only logged and the
            // remaining steps still run. The int.Parse reads outside these blocks are not caught.
            try
            {
                PublicStaticFunction.SyncCharGold(jsonObj["char"]);	// 同步char表中的金钱
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }

            // Only a rise in char_lv counts as a level-up: it notifies MainPanel, sets isLevelUp
            // and syncs power. An equal or lower value is simply stored.
            if (MainPlayer.mainPlayer.charLevle < int.Parse(jsonObj["char"]["char_lv"].ToString()))
            {
                MainPlayer.mainPlayer.charLevle = int.Parse(jsonObj["char"]["char_lv"].ToString());
                Globe.MainPanel.SendMessage("CharLevleUp");
                MainPlayer.mainPlayer.isLevelUp = true;      // 如果升级 会进行战力的对比， 不需要单独再同步战字
                PublicStaticFunction.SyncCharPower(jsonObj["char"]);
            }
            else
            {
                MainPlayer.mainPlayer.charLevle = int.Parse(jsonObj["char"]["char_lv"].ToString());
            }

            MainPlayer.mainPlayer.charExp = int.Parse(jsonObj["char"]["charexp"].ToString());
            MainPlayer.mainPlayer.accountInfo.charAddExp = int.Parse(jsonObj["char"]["char_add"].ToString());
            try
            {
                PublicStaticFunction.SyncPet(jsonObj["pet"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            // The drop table from the previous settlement is emptied before this reply's drops are
            // added, so totals never carry over from one battle to the next.
            if (MainPlayer.mainPlayer.accountInfo.itemAndCount.Count != 0)			// 战斗结算只存一次
            {
                MainPlayer.mainPlayer.accountInfo.itemAndCount.Clear();
            }
            try
            {
                PublicStaticFunction.SyncState(jsonObj["stats"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncBag(jsonObj["bag"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            // The server sends false instead of an array when nothing dropped. Otherwise the array
            // holds flat id/count pairs read two at a time, and repeated ids are summed, so [31,
            // 2, 31, 1] yields {31: 3}.
            if (jsonObj["drop"].ToString() != "false")
            {
                for (int i = 0; i < jsonObj["drop"].Count; i += 2)
                {
                    if (MainPlayer.mainPlayer.accountInfo.itemAndCount.ContainsKey(int.Parse(jsonObj["drop"][i].ToString())))
                    {
                        MainPlayer.mainPlayer.accountInfo.itemAndCount[int.Parse(jsonObj["drop"][i].ToString())] += int.Parse(jsonObj["drop"][i + 1].ToString());
                    }
                    else
                    {
                        MainPlayer.mainPlayer.accountInfo.itemAndCount.Add(int.Parse(jsonObj["drop"][i].ToString()), int.Parse(jsonObj["drop"][i + 1].ToString()));
                    }
                }
            }
        }
        // Sent whatever the result, with the result string attached, so the controller can handle
        // failure as well.
        gameObject.SendMessage("RequestAccountResultCompleteController", jsonObj["result"].ToString());
    }



    //--------------------冒险--------------------------------------
    private void AdventureOpenModel()
    {
        // Asks the server for the adventure state. As in every request in this file, char_id and
        // sku_number (loginMark) identify the player.
        serverUrl = Globe.serverIP + "index.php/home/index/openVenture";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, AdventureOpenComplete);
    }

    private void AdventureOpenComplete(WWW www, object _obj)
    {
        JsonData jsonObj = JsonMapper.ToObject(www.text);
        // This reply is positional: index 0 holds the result and index 1 holds the adventure
        // record.
        if (jsonObj[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // The server's map_id sets both currentMapId and currentSelectMapId, so the map
            // selection starts on the player's current map, next to the current node.
            MainPlayer.mainPlayer.currentSceneNodeId = int.Parse(jsonObj[1]["venture_node"].ToString());
            MainPlayer.mainPlayer.currentMapId = int.Parse(jsonObj[1]["map_id"].ToString());
            MainPlayer.mainPlayer.currentSelectMapId = int.Parse(jsonObj[1]["map_id"].ToString());
        }
        gameObject.SendMessage("AdventureOpenCompleteController", jsonObj[0].ToString());
    }

    /// <summary>
    /// Sweeps the selected scene. Only a time of 1 or 10 selects a callback. For any other value
    /// the form is built but no request is sent.
    /// </summary>
    private void SweepingBattleModel(int time)
    {
        serverUrl = Globe.serverIP + "index.php/home/index/mopVenture";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        form.AddField("time", time);
        form.AddField("scene_id", MainPlayer.mainPlayer.currentSelectSceneId);
        if (time == 1)
        {
            Connect(serverUrl, form, SweepingBattleCompleteModel);
        }
        else if (time == 10)
        {
            Connect(serverUrl, form, SweepingBattleTenCountCompleteModel);
        }
    }

    /// <summary>
    /// Applies a single sweep. It syncs gold, pets, bag, stats and power, then rebuilds
    /// sweepingAcountInfo with exactly one AccountInfo and recounts sweepingBonusReward.
    /// </summary>
    private void SweepingBattleCompleteModel(WWW www, object _obj)
    {
        JsonData jsonObj = JsonMapper.ToObject(www.text);
        if (jsonObj[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            try
            {
                PublicStaticFunction.SyncCharGold(jsonObj["char"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncPet(jsonObj["pet"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncBag(jsonObj["bag"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncState(jsonObj["stats"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncCharPower(jsonObj["char"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }

            MainPlayer.mainPlayer.charSparCount = int.Parse(jsonObj["char"]["cha_spar"].ToString());
            MainPlayer.mainPlayer.ventureTaskCount++;        // 冒险战斗任务统计
            MainPlayer.mainPlayer.ifTaskViewNeedRefresh = true;

            // Both sweep result collections are emptied before refilling, so they hold only this
            // sweep's results.
            MainPlayer.mainPlayer.sweepingAcountInfo.Clear();
            MainPlayer.mainPlayer.sweepingBonusReward.Clear();
            // A higher char_lv notifies MainPanel. Unlike battle settlement, this path sets no
            // isLevelUp flag.
            if (MainPlayer.mainPlayer.charLevle < int.Parse(jsonObj["char"]["char_lv"].ToString()))
            {
                MainPlayer.mainPlayer.charLevle = int.Parse(jsonObj["char"]["char_lv"].ToString());
                Globe.MainPanel.SendMessage("CharLevleUp");
            }
            MainPlayer.mainPlayer.charExp = int.Parse(jsonObj["char"]["charexp"].ToString());

            AccountInfo ac = new AccountInfo();
            // Gold per sweep is the scene's configured golden value, not a figure from the server.
            ac.goldAdd = BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].golden;

            ac.charAddExp = int.Parse(jsonObj["char"]["char_add"].ToString());
            // drop[0] is a flat list holding this sweep's drops. Every element is checked, and
            // only a value above 10000 is taken as an item id, with the next element as its count.
            // So [10023, 2, 10023, 1] gives {10023: 3}, because 2 and 1 fail the test.
            if (jsonObj["drop"][0].ToString() != "false")
            {
                for (int j = 0; j < jsonObj["drop"][0].Count; j++)
                {
                    if (int.Parse(jsonObj["drop"][0][j].ToString()) > 10000)
                    {
                        if (ac.itemAndCount.ContainsKey(int.Parse(jsonObj["drop"][0][j].ToString())))
                        {
                            ac.itemAndCount[int.Parse(jsonObj["drop"][0][j].ToString())] += int.Parse(jsonObj["drop"][0][j + 1].ToString());
                        }
                        else
                        {
                            ac.itemAndCount.Add(int.Parse(jsonObj["drop"][0][j].ToString()), int.Parse(jsonObj["drop"][0][j + 1].ToString()));
                        }
                    }
                }
            }
            MainPlayer.mainPlayer.sweepingAcountInfo.Add(ac);
            // Each bonus entry is an id, and the dictionary counts how often each id appears, so
            // [5, 5, 7] gives {5: 2, 7: 1}. The false check reads only bonus[0], so a leading
            // false skips the whole list.
            if (jsonObj["bonus"][0].ToString() != "false")
            {
                for (int j = 0; j < jsonObj["bonus"].Count; j++)
                {
                    if (MainPlayer.mainPlayer.sweepingBonusReward.ContainsKey(int.Parse(jsonObj["bonus"][j].ToString())))
                    {
                        MainPlayer.mainPlayer.sweepingBonusReward[int.Parse(jsonObj["bonus"][j].ToString())]++;
                    }
                    else
                    {
                        MainPlayer.mainPlayer.sweepingBonusReward.Add(int.Parse(jsonObj["bonus"][j].ToString()), 1);
                    }
                }
            }
            // Star soul progress is refreshed the same way as in battle settlement, again with
            // four entries.
            MainPlayer.mainPlayer.currentStudySoulExp = int.Parse(jsonObj["star_soul_cz_char"]["need_exp"].ToString());
            MainPlayer.mainPlayer.currentHaveStudySoul.Clear();
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.currentHaveStudySoul.Add(int.Parse(jsonObj["star_soul_cz_char"]["star" + (i + 1).ToString()].ToString()));
            }
        }
        gameObject.SendMessage("SweepingBattleCompleteController", jsonObj[0].ToString());
    }

    /// <summary>
    /// Follows the same flow as the single sweep, but the reply carries one drop array per sweep,
    /// and the adventure task counter rises by 10.
    /// </summary>
    private void SweepingBattleTenCountCompleteModel(WWW www, object _obj)
    {
        JsonData jsonObj = JsonMapper.ToObject(www.text);
        if (jsonObj[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {

            try
            {
                PublicStaticFunction.SyncCharGold(jsonObj["char"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncPet(jsonObj["pet"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncBag(jsonObj["bag"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncState(jsonObj["stats"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncCharPower(jsonObj["char"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            MainPlayer.mainPlayer.charSparCount = int.Parse(jsonObj["char"]["cha_spar"].ToString());
            MainPlayer.mainPlayer.ventureTaskCount += 10;        // 冒险战斗任务统计
            MainPlayer.mainPlayer.ifTaskViewNeedRefresh = true;

            MainPlayer.mainPlayer.sweepingAcountInfo.Clear();
            MainPlayer.mainPlayer.sweepingBonusReward.Clear();
            if (MainPlayer.mainPlayer.charLevle < int.Parse(jsonObj["char"]["char_lv"].ToString()))
            {
                MainPlayer.mainPlayer.charLevle = int.Parse(jsonObj["char"]["char_lv"].ToString());
                Globe.MainPanel.SendMessage("CharLevleUp");
            }
            MainPlayer.mainPlayer.charExp = int.Parse(jsonObj["char"]["charexp"].ToString());

            //分数组， 充分数据[account_info1, account_info2...]
            for (int i = 0; i < jsonObj["drop"].Count; i++)
            {
                // One AccountInfo is built for each element of drop, and each gets the scene's
                // configured gold.
                AccountInfo ac = new AccountInfo();
                ac.goldAdd = BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].golden;

                // The reply's experience covers all ten sweeps, so each entry shows a tenth of it,
                // using integer division: a char_add of 255 gives 25 per entry.
                ac.charAddExp = int.Parse(jsonObj["char"]["char_add"].ToString()) / 10;
                // A sweep whose drop element is false still gets an entry with gold and
                // experience, but its item table stays empty.
                if (jsonObj["drop"][i].ToString() != "false")
                {
                    for (int j = 0; j < jsonObj["drop"][i].Count; j++)
                    {
                        if (int.Parse(jsonObj["drop"][i][j].ToString()) > 10000)
                        {
                            if (ac.itemAndCount.ContainsKey(int.Parse(jsonObj["drop"][i][j].ToString())))
                            {
                                ac.itemAndCount[int.Parse(jsonObj["drop"][i][j].ToString())] += int.Parse(jsonObj["drop"][i][j + 1].ToString());
                            }
                            else
                            {
                                ac.itemAndCount.Add(int.Parse(jsonObj["drop"][i][j].ToString()), int.Parse(jsonObj["drop"][i][j + 1].ToString()));
                            }
                        }
                    }
                }
                MainPlayer.mainPlayer.sweepingAcountInfo.Add(ac);
            }
            // Unlike the single sweep, each bonus element is checked for false on its own, so
            // false entries are skipped and the rest are still counted.
            for (int i = 0; i < jsonObj["bonus"].Count; i++)
            {
                if (jsonObj["bonus"][i].ToString() != "false")
                {
                    if (MainPlayer.mainPlayer.sweepingBonusReward.ContainsKey(int.Parse(jsonObj["bonus"][i].ToString())))
                    {
                        MainPlayer.mainPlayer.sweepingBonusReward[int.Parse(jsonObj["bonus"][i].ToString())]++;
                    }
                    else
                    {
                        MainPlayer.mainPlayer.sweepingBonusReward.Add(int.Parse(jsonObj["bonus"][i].ToString()), 1);
                    }
                }
            }
            MainPlayer.mainPlayer.currentStudySoulExp = int.Parse(jsonObj["star_soul_cz_char"]["need_exp"].ToString());
            MainPlayer.mainPlayer.currentHaveStudySoul.Clear();
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.currentHaveStudySoul.Add(int.Parse(jsonObj["star_soul_cz_char"]["star" + (i + 1).ToString()].ToString()));
            }
        }
        gameObject.SendMessage("SweepingBattleTenCountCompleteController", jsonObj[0].ToString());
    }

    //-------------悬赏-------------------------------------------
    private void RewardOpenModel()
    {
        // Opens the reward board. RewardOpenComplete parses the reply.
        serverUrl = Globe.serverIP + "index.php/home/index/openReward";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, RewardOpenComplete);
    }
    private void RewardOpenComplete(WWW www, object _obj)
    {
        JsonData jsonObj = JsonMapper.ToObject(www.text);
        if (jsonObj[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // rewardMatchId and rewardMatchIcon are filled together, so they are cleared together,
            // with the check on one list standing for both.
            if (MainPlayer.mainPlayer.rewardMatchId.Count != 0)
            {
                MainPlayer.mainPlayer.rewardMatchId.Clear();
                MainPlayer.mainPlayer.rewardMatchIcon.Clear();
            }
            // Each open or refresh yields exactly four candidates, read from reward1 to reward4
            // and icon1 to icon4 at matching indices.
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.rewardMatchId.Add(int.Parse(jsonObj[1]["reward" + (i + 1).ToString()].ToString()));
                MainPlayer.mainPlayer.rewardMatchIcon.Add(jsonObj[1]["icon" + (i + 1).ToString()].ToString());
            }
            // isreward is stored as its raw string. time, currentnum and buy_num are parsed as
            // integers.
            MainPlayer.mainPlayer.rewardCanBattle = jsonObj[1]["isreward"].ToString();
            MainPlayer.mainPlayer.rewardColdTime = int.Parse(jsonObj[1]["time"].ToString());
            MainPlayer.mainPlayer.rewardCurrentCount = int.Parse(jsonObj[1]["currentnum"].ToString());
            MainPlayer.mainPlayer.addRewardCount = int.Parse(jsonObj[1]["buy_num"].ToString());
        }
        gameObject.SendMessage("RewardOpenCompleteController", jsonObj[0].ToString());
    }

    private void RewardRefreshModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/updateRewardPet";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        // A refresh reuses RewardOpenComplete, so its reply is parsed the same way and reported to
        // RewardOpenCompleteController.
        Connect(serverUrl, form, RewardOpenComplete);
    }



    private void RefreshRewardColdTimeModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/updateTimeReward";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, RefreshRewardColdTimeComplete);
    }

    private void RefreshRewardColdTimeComplete(WWW www, object _obj)
    {
        JsonData jsonObj = JsonMapper.ToObject(www.text);
        if (jsonObj[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // On success the cooldown is set to zero locally.
            MainPlayer.mainPlayer.rewardColdTime = 0;
            // The spend is the local coupon count minus the server's count, taken before the next
            // line overwrites the local count. For example, 500 before and 480 after reports a
            // spend of 20.
            PublicStaticFunction.OnCouponPurchase("悬赏刷新", "2000", MainPlayer.mainPlayer.charCouponCount - int.Parse(jsonObj["char"]["cha_coupon"].ToString()));
            MainPlayer.mainPlayer.charCouponCount = int.Parse(jsonObj["char"]["cha_coupon"].ToString());
        }
        gameObject.SendMessage("RefreshRewardColdTimeCompleteController", jsonObj[0].ToString());
    }


    //--------------宝箱--------------------------------------
    private void BoxOpenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/openBox";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, BoxOpenComplete);
    }
    private void BoxOpenComplete(WWW www, object _obj)
    {
        JsonData jsonObj = JsonMapper.ToObject(www.text);
        if (jsonObj[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Stores the free open count and the free time limit from the reply, both read by key.
            MainPlayer.mainPlayer.boxFreeCount = int.Parse(jsonObj["freecount"].ToString());
            MainPlayer.mainPlayer.boxFreeTimeLimit = int.Parse(jsonObj["freetime"].ToString());
        }
        gameObject.SendMessage("BoxOpenCompleteController", jsonObj[0].ToString());
    }

    private void DoOpenBoxModel()
    {
        // boxOpenOnceOrNo selects the single or the ten-open endpoint. Both modes send the same
        // form and share DoOpenBoxComplete.
        if (MainPlayer.mainPlayer.boxOpenOnceOrNo == BoxIsOnce.Once)
        {
            serverUrl = Globe.serverIP + "index.php/home/index/onceTimeBox";
        }
        else if (MainPlayer.mainPlayer.boxOpenOnceOrNo == BoxIsOnce.Ten)
        {
            serverUrl = Globe.serverIP + "index.php/home/index/tenTimeBox";
        }
        
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, DoOpenBoxComplete);
    }

    private void DoOpenBoxComplete(WWW www, object _obj)
    {
        JsonData jsonObj = JsonMapper.ToObject(www.text);

        if (jsonObj["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {

            // Applies a box opening. It updates the task counter by open mode, syncs bag, stats
            // and pets, rebuilds the opened-item lists and reports the coupon spend.
            MainPlayer.mainPlayer.ifTaskViewNeedRefresh = true;                     // 战斗胜利后需要刷新TaskView
            if (MainPlayer.mainPlayer.boxOpenOnceOrNo == BoxIsOnce.Once)
            {
                // Only a single open refreshes freetime here and freecount at the end. A ten open
                // leaves both values unchanged.
                MainPlayer.mainPlayer.boxFreeTimeLimit = int.Parse(jsonObj["freetime"].ToString());
                MainPlayer.mainPlayer.openBoxTaskCount++;       // 开宝箱任务计数器
            }
            else if (MainPlayer.mainPlayer.boxOpenOnceOrNo == BoxIsOnce.Ten)
            {
                MainPlayer.mainPlayer.openBoxTaskCount += 10;    // 开宝箱任务计数器
            }
            try
            {
                PublicStaticFunction.SyncBag(jsonObj["bag"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                PublicStaticFunction.SyncState(jsonObj["stats"]);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            try
            {
                // Pet data is synced only when the reply's pet value is non-null.
                if(jsonObj["pet"] != null)
                {
                    PublicStaticFunction.SyncPet(jsonObj["pet"]);
                }
                
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
            // boxItemType, boxItemId, boxPetTypeList and boxItemCount are cleared together, with
            // the check on boxItemType standing for all four.
            if (MainPlayer.mainPlayer.boxItemType.Count != 0)
            {
                MainPlayer.mainPlayer.boxItemType.Clear();
                MainPlayer.mainPlayer.boxItemId.Clear();
                MainPlayer.mainPlayer.boxPetTypeList.Clear();
                MainPlayer.mainPlayer.boxItemCount.Clear();
            }
            // Each item appends its type, count and id at the same index, so those three lists
            // stay parallel. boxPetTypeList receives only ids whose text is four characters long,
            // so it can be shorter than the others.
            for (int i = 0; i < jsonObj["item"].Count; i++)
            {
                MainPlayer.mainPlayer.boxItemType.Add(int.Parse(jsonObj["item"][i]["item_type"].ToString()));
                MainPlayer.mainPlayer.boxItemCount.Add(int.Parse(jsonObj["item"][i]["item_count"].ToString()));
                MainPlayer.mainPlayer.boxItemId.Add(int.Parse(jsonObj["item"][i]["item_id"].ToString()));
                if (jsonObj["item"][i]["item_id"].ToString().Length == 4)
                {
                    MainPlayer.mainPlayer.boxPetTypeList.Add(int.Parse(jsonObj["item"][i]["item_id"].ToString()));
                }
                //判断当前是否为宠物类型， 如目前开启的是宠物， 增加宠物的总数
                if (jsonObj["item"][i]["item_type"].ToString() == "2000")
                {
                    MainPlayer.mainPlayer.petCount++;
                }
            }

            // Coupons spent are the local count minus the server's count, taken before the local
            // count is overwritten below. Only differences of 200, 1800 and 0 are reported through
            // OnCouponPurchase; any other difference is stored without a report.
            int purchaseNum = MainPlayer.mainPlayer.charCouponCount - int.Parse(jsonObj["char"]["cha_coupon"].ToString());
            if (purchaseNum == 200)
            {
                PublicStaticFunction.OnCouponPurchase("单次开宝箱", "3000", purchaseNum);
            }
            else if (purchaseNum == 1800)
            {
                PublicStaticFunction.OnCouponPurchase("十次开宝箱", "12000", purchaseNum);
            }
            else if (purchaseNum == 0)
            {
                PublicStaticFunction.OnCouponPurchase("免费开宝箱", "14000", purchaseNum);
            }

            MainPlayer.mainPlayer.charCouponCount = int.Parse(jsonObj["char"]["cha_coupon"].ToString());
            if (MainPlayer.mainPlayer.boxOpenOnceOrNo == BoxIsOnce.Once)
            {
                MainPlayer.mainPlayer.boxFreeCount = int.Parse(jsonObj["freecount"].ToString());
            }
        }
        // dataTime is stamped on every reply, whether it succeeded or not.
        dataTime = DateTime.Now;
        gameObject.SendMessage("DoOpenBoxCompleteController", jsonObj["result"].ToString());
    }


    //--------------任务--------------------------------------

    private void TaskOpenModel()
    {
        // Loads task progress. TaskOpenComplete parses the reply.
        serverUrl = Globe.serverIP + "index.php/home/index/opentask";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, TaskOpenComplete);
    }
    private void TaskOpenComplete(WWW www, object _obj)
    {
        JsonData jsonObj = JsonMapper.ToObject(www.text);
        if (jsonObj[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // allTaskNode is rebuilt from jsonObj[1], starting at index 1 and skipping the values
            // "0" and "1". For example, [9, 12, 0, 15, 1] leaves [12, 15].
            if (MainPlayer.mainPlayer.allTaskNode.Count != 0)
            {
                MainPlayer.mainPlayer.allTaskNode.Clear();
            }
            for (int i = 1; i < jsonObj[1].Count; i++)
            {
                if (jsonObj[1][i].ToString() != "0" && jsonObj[1][i].ToString() != "1")
                {
                    MainPlayer.mainPlayer.allTaskNode.Add(int.Parse(jsonObj[1][i].ToString()));
                }
            }
            // The task counters are replaced with the server's values, which overwrites the local
            // increments made by the battle, sweep and box callbacks.
            MainPlayer.mainPlayer.ventureTaskCount = int.Parse(jsonObj[2]["venturecount"].ToString());
            MainPlayer.mainPlayer.arenaTaskCount = int.Parse(jsonObj[2]["arenacount"].ToString());
            MainPlayer.mainPlayer.rewardTaskCount = int.Parse(jsonObj[2]["rewardcount"].ToString());
            MainPlayer.mainPlayer.openBoxTaskCount = int.Parse(jsonObj[2]["openboxcount"].ToString());
            MainPlayer.mainPlayer.sectionTestTaskCount = int.Parse(jsonObj[2]["sectiontest_count"].ToString());
            MainPlayer.mainPlayer.arenaMaxRank = int.Parse(jsonObj[2]["arenamax"].ToString());
            MainPlayer.mainPlayer.diggingsTaskCount = int.Parse(jsonObj[2]["diggingscount"].ToString());
            MainPlayer.mainPlayer.plunderTaskCount = int.Parse(jsonObj[2]["attack_num"].ToString());

            // The pet maximums only ever rise: a server value at or below the local one is
            // ignored.
            if (int.Parse(jsonObj[2]["petlv"].ToString()) > MainPlayer.mainPlayer.petMaxLv)				// 所有宠物的最大等级 目前只服务于日常任务
            {
                MainPlayer.mainPlayer.petMaxLv = int.Parse(jsonObj[2]["petlv"].ToString());
            }
            if (int.Parse(jsonObj[2]["petquality"].ToString()) > MainPlayer.mainPlayer.petMaxQuality)				// 所有宠物的最大品质 目前只服务于日常任务
            {
                MainPlayer.mainPlayer.petMaxQuality = int.Parse(jsonObj[2]["petquality"].ToString());
            }
            if (int.Parse(jsonObj[2]["petgrade"].ToString()) > MainPlayer.mainPlayer.petMaxGrade)				// 所有宠物的最大阶级 目前只服务于日常任务
            {
                MainPlayer.mainPlayer.petMaxGrade = int.Parse(jsonObj[2]["petgrade"].ToString());
            }
            // Unlike the maximums, petCount is overwritten outright.
            MainPlayer.mainPlayer.petCount = int.Parse(jsonObj[2]["petcount"].ToString());				// 用户拥有的宠物数量	只服务于日常任务
        }
        gameObject.SendMessage("TaskOpenCompleteController", jsonObj[0].ToString());
    }

    private void TaskSubmitModel()
    {
        // Submits completeTaskId for the player. TaskSubmitComplete handles the reply.
        serverUrl = Globe.serverIP + "index.php/home/index/gettask";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("task_completeid", MainPlayer.mainPlayer.completeTaskId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, TaskSubmitComplete);
    }
}
