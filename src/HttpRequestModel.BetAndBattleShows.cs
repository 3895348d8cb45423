/*
 * Sends three requests to the game server and turns each JSON reply into MainPlayer state: a bet
 * on a pet character, the list of pet pairings, and one recorded battle report. Each Model method
 * builds a WWWForm with the character or report id plus MainPlayer.loginMark as sku_number, then
 * passes its Complete callback to Connect. Each callback parses the reply with LitJson and writes
 * MainPlayer only when "result" equals a fixed token. It then always sends the raw result string
 * to a controller method on the same GameObject, which decides how to react to a failed result.
 */
using System;
using UnityEngine;
using LitJson;

public partial class HttpRequestModel : MonoBehaviour
{
    /// <summary>
    /// Same shape as AudioManager's callback delegate, but a separate nested type of this class.
    /// </summary>
    public delegate void downFinishDelegate(WWW wwwObj, object customParam);

    void BetModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/coolPetBet";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("char_bet", MainPlayer.mainPlayer.excitationBetChar);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        // Reply handling continues in BetComplete once the download finishes.
        Connect(serverUrl, form, BetComplete);
    }

    void BetComplete(WWW www, object customParam)
    {
        JsonData jsonRoot = JsonMapper.ToObject(www.text);
        if (jsonRoot["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // A failed coupon sync is logged and does not stop the bet totals below from being
            // updated.
            try
            {
                PublicStaticFunction.SyncCharCoupon(jsonRoot["char"]);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
            MainPlayer.mainPlayer.excitationAllCoupon = int.Parse(jsonRoot["coolpetmoney"].ToString());
            // excitationBetChar must already be a key in excitationData, or the indexer throws
            // before the controller is notified.
            MainPlayer.mainPlayer.excitationData[MainPlayer.mainPlayer.excitationBetChar].myBetCount = int.Parse(jsonRoot["coolpetbet"]["bet1"].ToString());
            // The per-character count is keyed by that entry's char_name; assigning through the
            // indexer adds the key if it is new.
            MainPlayer.mainPlayer.myExcitationCount[MainPlayer.mainPlayer.excitationData[MainPlayer.mainPlayer.excitationBetChar].char_name] = int.Parse(jsonRoot["coolpetbet"]["bet_num"].ToString());
            MainPlayer.mainPlayer.excitationBetCount = int.Parse(jsonRoot["coolpetbet"]["all_num"].ToString());
        }
        // Sent whether or not the result matched; with default SendMessage options a missing
        // receiver is reported as an error.
        gameObject.SendMessage("BetCompleteController", jsonRoot["result"].ToString());
    }

    void ShowExcitationBattleModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getCoolPetChar";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, ShowExcitationBattleComplete);
    }

    void ShowExcitationBattleComplete(WWW www, object customParam)
    {
        JsonData jsonRoot = JsonMapper.ToObject(www.text);
        // Fills petBatteData only while it is empty, since Dictionary.Add would throw on a uid
        // already present; repeat calls keep the first list.
        if (jsonRoot["result"].ToString() == "f899139df5e1059396431415e770c6dd" && MainPlayer.mainPlayer.petBatteData.Count == 0)
        {
            for (int i = 0; i < jsonRoot["chardata"].Count; i++)
            {
                _BaseData.PetBattleConf temp = new _BaseData.PetBattleConf();
                temp.uid = int.Parse(jsonRoot["chardata"][i]["uid"].ToString());
                temp.char1 = int.Parse(jsonRoot["chardata"][i]["player1"].ToString());
                temp.char2 = int.Parse(jsonRoot["chardata"][i]["player2"].ToString());
                temp.name1 = jsonRoot["chardata"][i]["cha_name1"].ToString();
                temp.name2 = jsonRoot["chardata"][i]["cha_name2"].ToString();
                temp.rank1 = int.Parse(jsonRoot["chardata"][i]["rank1"].ToString());
                temp.rank2 = int.Parse(jsonRoot["chardata"][i]["rank2"].ToString());
                // Keyed by uid; two entries with the same uid in one reply would make Add throw
                // and skip the rest.
                MainPlayer.mainPlayer.petBatteData.Add(temp.uid, temp);
            }
        }
        gameObject.SendMessage("ShowExcitationBattleCompleteController", jsonRoot["result"].ToString());
    }


    void ShowPetBattleModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/getBattleReport";
        form = new WWWForm();
        // The report fetched is the one chosen by petBattleShowId.
        form.AddField("uid", MainPlayer.mainPlayer.petBattleShowId);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, ShowPetBattleComplete);
    }

    void ShowPetBattleComplete(WWW www, object customParam)
    {
        JsonData jsonRoot = JsonMapper.ToObject(www.text);
        if (jsonRoot["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            MainPlayer.mainPlayer.boxingMatchLeftName = jsonRoot["data"]["char1"]["cha_name"].ToString();
            MainPlayer.mainPlayer.boxingMatchRightName = jsonRoot["data"]["char2"]["cha_name"].ToString();


            // Cleared first so the report replaces the previous battle's steps instead of merging
            // with them.
            MainPlayer.mainPlayer.allBattleInfo.Clear();

            // "pet" goes to myBattlePetCard with flag 1 and "he1" to heBattlePetCard_Group1 with
            // flag 0; the returned arrays replace the old ones.
            MainPlayer.mainPlayer.myBattlePetCard = PublicStaticFunction.SysnMonster(jsonRoot["data"]["pet"], 1);
            MainPlayer.mainPlayer.heBattlePetCard_Group1 = PublicStaticFunction.SysnMonster(jsonRoot["data"]["he1"], 0);

            for (int i = 0; i < jsonRoot["battleinfo"].Count; i++)
            {
                BattleInfo tempBattleInfo = new BattleInfo();
                tempBattleInfo.attack_Pos = int.Parse(jsonRoot["battleinfo"][i]["attack_Pos"].ToString());
                // List-valued fields get a trailing ";" before Globe.GetIntList parses them;
                // scalar fields go straight to int.Parse.
                tempBattleInfo.defender_Pos = Globe.GetIntList(jsonRoot["battleinfo"][i]["defender_Pos"].ToString() + ";");
                tempBattleInfo.skill_ID = int.Parse(jsonRoot["battleinfo"][i]["skill_ID"].ToString());
                tempBattleInfo.hurt_HP = Globe.GetIntList(jsonRoot["battleinfo"][i]["hurt_HP"].ToString() + ";");
                tempBattleInfo.dead = Globe.GetIntList(jsonRoot["battleinfo"][i]["dead"].ToString() + ";");
                tempBattleInfo.isOver = int.Parse(jsonRoot["battleinfo"][i]["isOver"].ToString());
                tempBattleInfo.isHit = Globe.GetIntList(jsonRoot["battleinfo"][i]["isHit"].ToString() + ";");
                tempBattleInfo.isCrit = Globe.GetIntList(jsonRoot["battleinfo"][i]["isCrit"].ToString() + ";");
                tempBattleInfo.win = int.Parse(jsonRoot["battleinfo"][i]["win"].ToString());
                tempBattleInfo.currentHP = Globe.GetIntList(jsonRoot["battleinfo"][i]["currentHP"].ToString() + ";");
                tempBattleInfo.attackCurrentHp = int.Parse(jsonRoot["battleinfo"][i]["attackCurrentHp"].ToString());
                tempBattleInfo.effect_pos = Globe.GetIntList(jsonRoot["battleinfo"][i]["effect_pos"].ToString() + ";");
                tempBattleInfo.nodeIsOver = int.Parse(jsonRoot["battleinfo"][i]["nodeIsOver"].ToString());
                tempBattleInfo.roundCount = int.Parse(jsonRoot["battleinfo"][i]["roundCount"].ToString());
                tempBattleInfo.buff_hp = int.Parse(jsonRoot["battleinfo"][i]["buff_hp"].ToString());
                // This first instance is replaced at the top of each pass, so each defenderEffect
                // entry is a separate EffectList.
                _BaseData.EffectList temp = new _BaseData.EffectList();
                for (int j = 0; j < jsonRoot["battleinfo"][i]["defenderEffect"]["EffectList"].Count; j++)
                {
                    temp = new _BaseData.EffectList();
                    temp._list = Globe.GetIntList(jsonRoot["battleinfo"][i]["defenderEffect"]["EffectList"][j]["list"].ToString() + ";");
                    tempBattleInfo.defenderEffect.Add(temp);
                }
                // Keyed by step index, so entries run from 0 to Count-1 in reply order.
                MainPlayer.mainPlayer.allBattleInfo.Add(i, tempBattleInfo);
            }
        }
        // The controller name differs from the request's, but the result string is forwarded as in
        // the other callbacks.
        gameObject.SendMessage("RequestAccountResultCompleteController", jsonRoot["result"].ToString());
    }
}
