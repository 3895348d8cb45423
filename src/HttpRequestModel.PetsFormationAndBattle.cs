/*
 * Builds and sends the client's pet, formation, arena and battle requests to the game server, and
 * applies each reply to the shared MainPlayer.mainPlayer state. Each "Model" method fills the
 * shared serverUrl and form fields from MainPlayer.mainPlayer and hands them to Connect together
 * with its matching "Complete" handler. The handler parses the reply with LitJson and compares the
 * status entry to a fixed marker string; only on a match does it update player data. Every handler
 * then calls a "...Controller" method by name through SendMessage with the status string, so the
 * controller learns the outcome even on a mismatch.
 */
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

public partial class HttpRequestModel : MonoBehaviour
{
    private void ShopRefreshModel()
    {
        // The endpoint and mark depend on the current shop type; the reply goes to
        // ShopOpenComplete with the tag "refresh". Only the union shop also sends union_id. A shop
        // type not listed in the switch sends no mark at all.
        serverUrl = Globe.serverIP + "index.php/home/index/updateShopTime";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        switch (MainPlayer.mainPlayer.shop_Type)
        {
            case _BaseData.ShopType.NormalShop:
                form.AddField("mark", 1002);
                break;
            case _BaseData.ShopType.UnionShop:
                form.AddField("mark", 1001);
                form.AddField("union_id", MainPlayer.mainPlayer.unionId);
                break;
            case _BaseData.ShopType.SparShop:
                form.AddField("mark", 1003);
                break;
            default:
                break;
        }
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        // serverUrl and form are shared fields, so they must be fully set before this call and are
        // overwritten by the next Model method.
        Connect(serverUrl, form, ShopOpenComplete, "refresh");
    }

    private void PetBagOpenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/openpetbag";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, PetBagOpenComplete, null);
    }

    private void PetBagOpenComplete(WWW www, object _obj)
    {
        // In LitJson, indexing an object by position returns its first property in reply order, so
        // jsonData[0] is the status entry.
        var jsonData = JsonMapper.ToObject(www.text);
        if (jsonData[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Each sync has its own empty catch, so a missing or malformed "pet" entry does not
            // stop "stats" from being applied or the controller from being told.
            try
            {
                PublicStaticFunction.SyncPet(jsonData["pet"]);
            }
            catch (System.Exception)
            {
            }
            try
            {
                PublicStaticFunction.SyncState(jsonData["stats"]);
            }
            catch (System.Exception)
            {
            }
        }
        // Sent on success and failure alike; the controller receives the raw status string and
        // decides what to show.
        gameObject.SendMessage("PteBagOpenCompleteController", jsonData[0].ToString());
    }

    private void CallPetModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/callpet";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        // petBagCurrentSelectPet holds a pet type here; CallPetComplete replaces it with the new
        // pet's id from the reply.
        form.AddField("pet_type", MainPlayer.mainPlayer.petBagCurrentSelectPet);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, CallPetComplete, null);
    }

    private void CallPetComplete(WWW www, object _obj)
    {
        var jsonData = JsonMapper.ToObject(www.text);
        if (jsonData["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            try
            {
                // Bag, pet and stats syncs run one after another, each guarded by its own catch,
                // so one failing does not block the others.
                PublicStaticFunction.SyncBag(jsonData["bag"]);
            }
            catch (System.Exception)
            {
            }
            try
            {
                PublicStaticFunction.SyncPet(jsonData["pet"]);
            }
            catch (System.Exception)
            {
            }
            try
            {
                PublicStaticFunction.SyncState(jsonData["stats"]);
            }
            catch (System.Exception)
            {
            }
            // From here the code reads jsonData["pet"][0] outside any try, so a reply without a
            // pet array throws before the controller is notified.
            MainPlayer.mainPlayer.petBagCurrentSelectPet = int.Parse(jsonData["pet"][0]["pet_id"].ToString());
            MainPlayer.mainPlayer.petCount++;
            MainPlayer.mainPlayer.ifTaskViewNeedRefresh = true;
            // petMaxGrade only rises: with a max of 5, a new pet of grade 3 leaves it at 5, while
            // grade 7 sets it to 7.
            if (MainPlayer.mainPlayer.petMaxGrade < int.Parse(jsonData["pet"][0]["pet_grade"].ToString()))
            {
                MainPlayer.mainPlayer.petMaxGrade = int.Parse(jsonData["pet"][0]["pet_grade"].ToString());
            }
        }
        gameObject.SendMessage("CallOrAddGradeCompleteController", jsonData[0].ToString());
    }

    private void AddPetGradeModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/addgrade";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        // petBagCurrentSelectPet is now a pet id, the same key AddPetGradeComplete uses to index
        // allPetCard.
        form.AddField("pet_id", MainPlayer.mainPlayer.petBagCurrentSelectPet);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, AddPetGradeComplete, null);
    }

    private void AddPetGradeComplete(WWW www, object _obj)
    {
        var jsonData = JsonMapper.ToObject(www.text);
        // The status is read positionally here, while CallPetComplete reads the "result" field;
        // both go to the same controller method.
        if (jsonData[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Copies the selected pet's stats field by field into a new PetCard before the sync
            // calls below run, so petBagcurrentpetOri holds allPetCard as it was before this
            // reply's pet data is applied.
            var tempPetCard = new _BaseData.PetCard();
            tempPetCard.grade = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].grade;
            tempPetCard.maxHP = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].maxHP;
            tempPetCard.physicalAttack =
                MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].physicalAttack;
            tempPetCard.physicalDef =
                MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].physicalDef;
            tempPetCard.magicAttack =
                MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].magicAttack;
            tempPetCard.magicDef = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].magicDef;
            tempPetCard.hit = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].hit;
            tempPetCard.miss = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].miss;
            tempPetCard.crit = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].crit;
            tempPetCard.toughness = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].toughness;
            tempPetCard.attackSpeed = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].attackSpeed;

            // The controller can compare this pre-upgrade snapshot with the synced pet to show
            // what changed.
            MainPlayer.mainPlayer.petBagcurrentpetOri = tempPetCard;
            MainPlayer.mainPlayer.ifTaskViewNeedRefresh = true;
            // As in CallPetComplete, petMaxGrade is raised only when the returned grade is higher.
            if (int.Parse(jsonData["pet"][0]["pet_grade"].ToString()) > MainPlayer.mainPlayer.petMaxGrade)
            {
                MainPlayer.mainPlayer.petMaxGrade = int.Parse(jsonData["pet"][0]["pet_grade"].ToString());
            }
                
            try
            {
                PublicStaticFunction.SyncBag(jsonData["bag"]);
            }
            catch (System.Exception)
            {
            }
            try
            {
                PublicStaticFunction.SyncPet(jsonData["pet"]);
            }
            catch (System.Exception)
            {
            }
            try
            {
                PublicStaticFunction.SyncState(jsonData["stats"]);
            }
            catch (System.Exception)
            {
            }
        }
        gameObject.SendMessage("CallOrAddGradeCompleteController", jsonData[0].ToString());
    }

    private void ArenaOpenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/openArena";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);

        // The URL starts as openArena and is replaced for the two refresh states; any other state
        // keeps openArena. The form is the same in all three cases.
        if (MainPlayer.mainPlayer.arenaOpenState == _BaseData.ArenaIsOpenOrRefresh.RefreshMatch)
        {
            serverUrl = Globe.serverIP + "index.php/home/index/updateCharArena";
        }
        else if (MainPlayer.mainPlayer.arenaOpenState == _BaseData.ArenaIsOpenOrRefresh.RefreshColdTime)
        {
            serverUrl = Globe.serverIP + "index.php/home/index/updateTimeArena";
        }
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, ArenaOpenComplete, null);
    }

    private void ArenaOpenComplete(WWW www, object _obj)
    {
        var jsonData = JsonMapper.ToObject(www.text);
        if (jsonData["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // The branch is chosen from arenaOpenState at reply time, so the state must not change
            // between the request and this handler.
            if (MainPlayer.mainPlayer.arenaOpenState == _BaseData.ArenaIsOpenOrRefresh.RefreshColdTime)
            {
                MainPlayer.mainPlayer.arenaColdTime = 0;
                PublicStaticFunction.OnCouponPurchase("竞技场刷新", "1000",
                    MainPlayer.mainPlayer.charCouponCount - int.Parse(jsonData["char"]["cha_coupon"].ToString()));
                MainPlayer.mainPlayer.charCouponCount = int.Parse(jsonData["char"]["cha_coupon"].ToString());
            }
            else if (MainPlayer.mainPlayer.arenaOpenState == _BaseData.ArenaIsOpenOrRefresh.RefreshMatch)
            {
                // A lower number is treated as the better rank: at rank 15 with a best of 20,
                // arenaMaxRank becomes 15.
                MainPlayer.mainPlayer.myArenaRank = int.Parse(jsonData["char"]["cha_rank"].ToString());
                if (MainPlayer.mainPlayer.myArenaRank < MainPlayer.mainPlayer.arenaMaxRank)
                {
                    MainPlayer.mainPlayer.arenaMaxRank = MainPlayer.mainPlayer.myArenaRank;
                }
                // Both lists are cleared and rebuilt from the reply rather than merged, so they
                // hold only this reply's entries.
                if (MainPlayer.mainPlayer.arenaRankName.Count != 0)
                {
                    MainPlayer.mainPlayer.arenaRankName.Clear();
                }
                for (int i = 0; i < jsonData["rank"].Count; i++)
                {
                    MainPlayer.mainPlayer.arenaRankName.Add(jsonData["rank"][i]["cha_name"].ToString());
                }

                if (MainPlayer.mainPlayer.arenaMatchEnemyInfo.Count != 0)
                {
                    MainPlayer.mainPlayer.arenaMatchEnemyInfo.Clear();
                }
                // Null entries in "he" are skipped, so arenaMatchEnemyInfo can end up shorter than
                // the "he" array.
                for (int i = 0; i < jsonData["he"].Count; i++)
                {
                    if (jsonData["he"][i] != null)
                    {
                        var tempCharBaseData = new _BaseData.CharBaseData();
                        tempCharBaseData.charName = jsonData["he"][i]["cha_name"].ToString();
                        tempCharBaseData.charId = int.Parse(jsonData["he"][i]["cha_id"].ToString());
                        tempCharBaseData.charJob = int.Parse(jsonData["he"][i]["cha_job"].ToString());
                        tempCharBaseData.charLevel = int.Parse(jsonData["he"][i]["cha_lv"].ToString());
                        tempCharBaseData.rank = int.Parse(jsonData["he"][i]["cha_rank"].ToString());
                        tempCharBaseData.tactical = int.Parse(jsonData["he"][i]["battle"].ToString());
                        tempCharBaseData.charSex = int.Parse(jsonData["he"][i]["cha_sex"].ToString());
                        tempCharBaseData.arenaWinCount = int.Parse(jsonData["he"][i]["cha_wincount"].ToString());
                        MainPlayer.mainPlayer.arenaMatchEnemyInfo.Add(tempCharBaseData);
                    }
                }
            }
            else
            {
                // The first open also loads the remaining count, cold time and coupons on top of
                // the rank and opponent data the match refresh loads.
                MainPlayer.mainPlayer.myArenaRank = int.Parse(jsonData["char"]["cha_rank"].ToString());
                if (MainPlayer.mainPlayer.myArenaRank < MainPlayer.mainPlayer.arenaMaxRank)
                {
                    MainPlayer.mainPlayer.arenaMaxRank = MainPlayer.mainPlayer.myArenaRank;
                }
                // When the fifth entry of the reply's second element is null, the remaining count
                // is set to 20; otherwise it is read from "num".
                if (jsonData[1][4] == null)
                {
                    MainPlayer.mainPlayer.arenaCurrentCount = 20;
                }
                else
                {
                    MainPlayer.mainPlayer.arenaCurrentCount = int.Parse(jsonData["num"].ToString());
                }
                MainPlayer.mainPlayer.arenaColdTime = int.Parse(jsonData["time"].ToString());
                MainPlayer.mainPlayer.charCouponCount = int.Parse(jsonData["char"]["cha_coupon"].ToString());
                if (MainPlayer.mainPlayer.arenaRankName.Count != 0)
                {
                    MainPlayer.mainPlayer.arenaRankName.Clear();
                }
                for (int i = 0; i < jsonData["rank"].Count; i++)
                {
                    MainPlayer.mainPlayer.arenaRankName.Add(jsonData["rank"][i]["cha_name"].ToString());
                }

                if (MainPlayer.mainPlayer.arenaMatchEnemyInfo.Count != 0)
                {
                    MainPlayer.mainPlayer.arenaMatchEnemyInfo.Clear();
                }
                for (int i = 0; i < jsonData["he"].Count; i++)
                {
                    if (jsonData["he"][i] != null)
                    {
                        var tempCharBaseData = new _BaseData.CharBaseData();
                        tempCharBaseData.charName = jsonData["he"][i]["cha_name"].ToString();
                        tempCharBaseData.charId = int.Parse(jsonData["he"][i]["cha_id"].ToString());
                        tempCharBaseData.charJob = int.Parse(jsonData["he"][i]["cha_job"].ToString());
                        tempCharBaseData.charLevel = int.Parse(jsonData["he"][i]["cha_lv"].ToString());
                        tempCharBaseData.rank = int.Parse(jsonData["he"][i]["cha_rank"].ToString());
                        tempCharBaseData.tactical = int.Parse(jsonData["he"][i]["battle"].ToString());
                        tempCharBaseData.charSex = int.Parse(jsonData["he"][i]["cha_sex"].ToString());
                        tempCharBaseData.arenaWinCount = int.Parse(jsonData["he"][i]["cha_wincount"].ToString());
                        MainPlayer.mainPlayer.arenaMatchEnemyInfo.Add(tempCharBaseData);
                    }
                }
            }
        }
        gameObject.SendMessage("ArenaOpenCompleteController", jsonData["result"].ToString());
    }

    private void EmBattlePanelOPenModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/lineup";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        // For a section test the character id is sent again as "sectiontest", and the reply fills
        // a separate lineup dictionary.
        if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.SectionTest)
        {
            form.AddField("sectiontest", MainPlayer.mainPlayer.charID);
        }
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, EmBattleOpenConplete, null);
    }

    private void EmBattleOpenConplete(WWW www, object _obj)
    {
        var jsonData = JsonMapper.ToObject(www.text);
        if (jsonData[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            try
            {
                PublicStaticFunction.SyncPet(jsonData["pet"]);
            }
            catch (System.Exception)
            {
            }
            // Each position k in the "char" array becomes formation slot k + 1. "0" marks an empty
            // slot, and a pet id seen again keeps its first slot. For example ["12","0","12","7"]
            // gives {12:1, 7:4}.
            if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.SectionTest)
            {
                MainPlayer.mainPlayer.sectiontestPetInEmBattle.Clear();
                for (int k = 0; k < jsonData["char"].Count; k++)
                {
                    if (jsonData["char"][k].ToString() != "0"&& 
                        !MainPlayer.mainPlayer.sectiontestPetInEmBattle.ContainsKey(int.Parse(jsonData["char"][k].ToString())))
                    {
                        MainPlayer.mainPlayer.sectiontestPetInEmBattle.Add(int.Parse(jsonData["char"][k].ToString()), k + 1);
                    }
                }
            }
            else
            {
                // The normal lineup dictionary is rebuilt here, so section-test lineups never
                // overwrite it.
                MainPlayer.mainPlayer.petInEmBattle.Clear();
                for (int k = 0; k < jsonData["char"].Count; k++)
                {
                    if (jsonData["char"][k].ToString() != "0" &&
                        !MainPlayer.mainPlayer.petInEmBattle.ContainsKey(int.Parse(jsonData["char"][k].ToString())))
                    {
                        MainPlayer.mainPlayer.petInEmBattle.Add(int.Parse(jsonData["char"][k].ToString()), k + 1);
                    }
                }
            }
            
            // These values are read outside any try, so a reply without star_soul_cz_char throws
            // before the controller is notified.
            MainPlayer.mainPlayer.currentStudySoulExp = int.Parse(jsonData["star_soul_cz_char"]["need_exp"].ToString());
            MainPlayer.mainPlayer.currentHaveStudySoul.Clear();
            // Reads exactly four values, star1 to star4, into a list cleared just before.
            for (int i = 0; i < 4; i++)
            {
                MainPlayer.mainPlayer.currentHaveStudySoul.Add(
                    int.Parse(jsonData["star_soul_cz_char"]["star" + (i + 1).ToString()].ToString()));
            }
        }
        gameObject.SendMessage("EmBattleOpenCompleteController", jsonData[0].ToString());
    }

    private void SaveEmBattleToServerModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/saveCzPet";
        form = new WWWForm();
        // The lineup maps pet id to slot, in the same shape EmBattleOpenConplete builds, with one
        // dictionary per battle type.
        Dictionary<int, int> currentDic;
        if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.SectionTest)
        {
            form.AddField("sectiontest", MainPlayer.mainPlayer.charID);
            currentDic = MainPlayer.mainPlayer.sectiontestPetInEmBattle;
        }
        else
        {
            currentDic = MainPlayer.mainPlayer.petInEmBattle;

        }
        StringBuilder s = new StringBuilder();
        JsonWriter writer = new JsonWriter(s);
        writer.WriteArrayStart();
        // Always writes six one-property objects, czpet1 to czpet6, holding the pet id for that
        // slot as a string, or "0" when no pet has it. For example {12:1, 7:4} gives
        // [{"czpet1":"12"},{"czpet2":"0"},{"czpet3":"0"},{"czpet4":"7"},{"czpet5":"0"},{"czpet6":"0"}].
        for (int i = 0; i < 6; i++)
        {
            if (currentDic.ContainsValue(i + 1))
            {
                writer.WriteObjectStart();
                writer.WritePropertyName("czpet" + (i + 1).ToString());
                // ContainsValue only tells whether the slot is used; this loop finds which key
                // holds that slot.
                foreach (var kvp in currentDic)
                {
                    if (kvp.Value == i + 1)
                    {
                        writer.Write(kvp.Key.ToString());
                    }
                }
                writer.WriteObjectEnd();
            }
            else
            {
                writer.WriteObjectStart();
                writer.WritePropertyName("czpet" + (i + 1).ToString());
                writer.Write("0");
                writer.WriteObjectEnd();
            }
        }
        writer.WriteArrayEnd();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        // The JSON text is sent as a single form field rather than as separate fields.
        form.AddField("pet", s.ToString());
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);

        Connect(serverUrl, form, SaveEmBattleToServerComplete, null);

    }

    private void SaveEmBattleToServerComplete(WWW www, object _obj)
    {
        var jsonData = JsonMapper.ToObject(www.text);
        if (jsonData[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            try
            {
                PublicStaticFunction.SyncPet(jsonData["pet"]);
            }
            catch (System.Exception)
            {
            }
        }
        gameObject.SendMessage("SaveEmBattleToServerCompleteController", jsonData[0].ToString());
    }

    private void RequestBattleDataModel()
    {
        // One endpoint per battle type. All successful requests share RequestBattleDataComplete. A
        // battle type not listed here sends no request, and so no controller message follows.
        if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Arena)
        {
            serverUrl = Globe.serverIP + "index.php/home/index/getArena";
            form = new WWWForm();
            form.AddField("char_id", MainPlayer.mainPlayer.charID);
            form.AddField("hechar_id", MainPlayer.mainPlayer.arenaHeId);
            form.AddField("mychar_id", MainPlayer.mainPlayer.charID);
            form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
            Connect(serverUrl, form, RequestBattleDataComplete, null);
        }
        else if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure)
        {
            serverUrl = Globe.serverIP + "index.php/home/index/getVenturnPetAll";
            form = new WWWForm();
            form.AddField("char_id", MainPlayer.mainPlayer.charID);
            form.AddField("scene_id", MainPlayer.mainPlayer.currentSelectSceneId);
            // dict_SceneInfo_AdventureConfig is indexed directly, so the selected scene id must be
            // present in it.
            form.AddField("map_id", _BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].map_id);
            form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
            StringBuilder s = new StringBuilder();
            JsonWriter writer = new JsonWriter(s);
            writer.WriteArrayStart();
            // Slots 1 to 6 of inBattleSoul are written as czpet1 to czpet6 objects, with "0" for a
            // missing slot, the same layout SaveEmBattleToServerModel uses.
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
            form.AddField("czpet", s.ToString());
            Connect(serverUrl, form, RequestBattleDataComplete, null);
        }
        else if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Reward)
        {
            serverUrl = Globe.serverIP + "index.php/home/index/getRewardPet";
            form = new WWWForm();
            form.AddField("char_id", MainPlayer.mainPlayer.charID);
            // The reward target id is sent in the scene_id field.
            form.AddField("scene_id", MainPlayer.mainPlayer.rewardBattleHeId);
            form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
            StringBuilder s = new StringBuilder();
            JsonWriter writer = new JsonWriter(s);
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
            form.AddField("czpet", s.ToString());
            Connect(serverUrl, form, RequestBattleDataComplete, null);
        }
        else if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.SectionTest)
        {
            serverUrl = Globe.serverIP + "index.php/home/index/getSectionTestPetAll";
            form = new WWWForm();
            form.AddField("char_id", MainPlayer.mainPlayer.charID);
            // sectionTestMark is sent as the scene id for section tests, both here and in
            // RequestAccountResultModel.
            form.AddField("scene_id", MainPlayer.mainPlayer.sectionTestMark);
            form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
            StringBuilder s = new StringBuilder();
            JsonWriter writer = new JsonWriter(s);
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
            form.AddField("czpet", s.ToString());
            Connect(serverUrl, form, RequestBattleDataComplete, null);
        }
        else if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.BlunderAttack)
        {
            // Plunder sends attacker and defender ids and no lineup, like the arena request.
            serverUrl = Globe.serverIP + "index.php/home/index/getAllCharPet";
            form = new WWWForm();
            form.AddField("attack_char", MainPlayer.mainPlayer.charID);
            form.AddField("defend_char", MainPlayer.mainPlayer.plunderData.char_id);
            form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
            Connect(serverUrl, form, RequestBattleDataComplete, null);
        }
    }

    private void RequestBattleDataComplete(WWW www, object _obj)
    {
        var jsonData = JsonMapper.ToObject(www.text);
        if (jsonData["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure)
            {
                // Calls StartLevel only when the selected scene is the current scene node. Power
                // is then taken from the reply.
                if (MainPlayer.mainPlayer.currentSelectSceneId == MainPlayer.mainPlayer.currentSceneNodeId)
                {
                    PublicStaticFunction.StartLevel(MainPlayer.mainPlayer.currentSceneNodeId);
                }
                MainPlayer.mainPlayer.charPowerCount = int.Parse(jsonData["currphysical"].ToString());
            }
            if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure)
            {
                // Adventure enemies are built with SysnMonsterConf, other modes with SysnMonster.
                // The player's own cards always use SysnMonster with flag 1, the enemy groups flag
                // 0.
                MainPlayer.mainPlayer.myBattlePetCard = PublicStaticFunction.SysnMonster(jsonData["pet"], 1);
                MainPlayer.mainPlayer.heBattlePetCard_Group1 = PublicStaticFunction.SysnMonsterConf(jsonData["he1"], 0);
                MainPlayer.mainPlayer.heBattlePetCard_Group2 = PublicStaticFunction.SysnMonsterConf(jsonData["he2"], 0);
                MainPlayer.mainPlayer.heBattlePetCard_Group3 = PublicStaticFunction.SysnMonsterConf(jsonData["he3"], 0);
            }
            else
            {
                MainPlayer.mainPlayer.myBattlePetCard = PublicStaticFunction.SysnMonster(jsonData["pet"], 1);
                MainPlayer.mainPlayer.heBattlePetCard_Group1 = PublicStaticFunction.SysnMonster(jsonData["he1"], 0);
                // If he2 fails, he3 is not attempted, and a group whose call throws keeps the
                // value it had from an earlier battle.
                try
                {
                    MainPlayer.mainPlayer.heBattlePetCard_Group2 = PublicStaticFunction.SysnMonster(jsonData["he2"], 0);
                    MainPlayer.mainPlayer.heBattlePetCard_Group3 = PublicStaticFunction.SysnMonster(jsonData["he3"], 0);
                }
                catch (System.Exception)
                {
                }

            }
        }
        gameObject.SendMessage("RequestBattleDataCompleteController", jsonData["result"].ToString());
    }

    private void RequestAccountResultModel()
    {
        // All battle types post to one endpoint and differ in fields and mark: arena 4, adventure
        // 2, reward 3, section test 1, plunder 0. For any other battle type the form stays empty
        // but is still sent.
        serverUrl = Globe.serverIP + "index.php/home/index/battleResult";
        form = new WWWForm();
        if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Arena)
        {
            form.AddField("char_id", MainPlayer.mainPlayer.charID);
            form.AddField("mychar_id", MainPlayer.mainPlayer.charID);
            form.AddField("hechar_id", MainPlayer.mainPlayer.arenaHeId);
            form.AddField("result", MainPlayer.mainPlayer.isBattleWinOrFail);
            form.AddField("arena", 1);
            form.AddField("mark", 4);
            form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        }
        else if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure)
        {
            form.AddField("scene_id", MainPlayer.mainPlayer.currentSelectSceneId);
            form.AddField("char_id", MainPlayer.mainPlayer.charID);
            form.AddField("result", MainPlayer.mainPlayer.isBattleWinOrFail);
            form.AddField("venture", 1);
            form.AddField("mark", 2);
            form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        }
        else if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Reward)
        {
            form.AddField("char_id", MainPlayer.mainPlayer.charID);
            form.AddField("result", MainPlayer.mainPlayer.isBattleWinOrFail);
            form.AddField("scene_id", MainPlayer.mainPlayer.rewardBattleHeId);
            form.AddField("position", MainPlayer.mainPlayer.rewardBattlePos);
            form.AddField("reward",1);
            form.AddField("mark",3);
            form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        }
        else if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.SectionTest)
        {
            // Writes one property per surviving card: pet id to remaining HP, with negative HP
            // sent as 0 (e.g. HP -30 becomes 0). Null cards are skipped.
            StringBuilder s = new StringBuilder();
            JsonWriter writer = new JsonWriter(s);
            writer.WriteObjectStart();
            foreach (var petCard in MainPlayer.mainPlayer.myBattlePetCard)
            {
                if (petCard!=null)
                {
                    writer.WritePropertyName(petCard.id.ToString());
                    writer.Write(petCard.HP>0?petCard.HP:0);
                }
            }
            writer.WriteObjectEnd();
            form.AddField("pet", s.ToString());
            form.AddField("char_id", MainPlayer.mainPlayer.charID);
            form.AddField("result", MainPlayer.mainPlayer.isBattleWinOrFail);
            form.AddField("scene_id", MainPlayer.mainPlayer.sectionTestMark);
            form.AddField("mark", 1);
            form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        }
        else if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.BlunderAttack)
        {
            form.AddField("attack_char", MainPlayer.mainPlayer.charID);
            form.AddField("result", MainPlayer.mainPlayer.isBattleWinOrFail);
            form.AddField("defend_char", MainPlayer.mainPlayer.plunderData.char_id);
            form.AddField("mark", 0);
            // unionAttackBack is sent as the "diggings" field for plunder results.
            form.AddField("diggings",MainPlayer.mainPlayer.unionAttackBack);
            form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        }

        Connect(serverUrl, form, RequestAccountResultComplete, null);
    }
}
