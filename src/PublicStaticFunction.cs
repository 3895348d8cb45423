/*
 * Static helpers that turn server JSON into the shared MainPlayer state and then tell the UI. The
 * sync methods parse each payload with LitJson and overwrite or merge fields on
 * MainPlayer.mainPlayer. They look up static config in BaseData, then either SendMessage to an
 * open panel held in Globe or raise one of the static events below. The battle builders return a
 * new 2x3 PetCard grid instead of storing it. The time helpers decide daily and shop refreshes
 * against the local clock, and the AnySDK region forwards level, task and purchase statistics to
 * the analytics plugin.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using LitJson;
using _BaseData;

public class PublicStaticFunction : MonoBehaviour {

    #region Object Funtion
    /// <summary>
    /// 全局静态事件
    /// </summary>

    public static event UpdateBag _upDateBag;
    /// <summary>
    /// Subscribers run synchronously inside the sync method that raises them, and every raise site
    /// in this class checks for null first, so raising with no listeners does nothing.
    /// </summary>
    public static event UpdatePet _upDatePet;
    /// <summary>
    /// _updateCharGold is shared by the gold, coupon and power syncs; its moneyType argument tells
    /// listeners which balance was overwritten.
    /// </summary>
    public static event UpdateCharGold _updateCharGold;
    public static event UpdateUnionData _updateUnionData;
    public static event FunctionRefresh _functionRefresh;
    public static event UnionActivityStart _unionActivityStart;
    /// <summary>
    /// _allTacticalChange is raised at the end of every SyncPet call, whether or not allTactical
    /// was changed.
    /// </summary>
    public static event AllTacticalChange _allTacticalChange;


    public delegate void AllTacticalChange();
    public delegate void FunctionRefresh();
    public delegate void UnionActivityStart();
    public delegate void UpdateBag();
    public delegate void UpdatePet();
    public delegate void UpdateCharGold(moneyType _moneyType);
    public delegate void UpdateUnionData();

	void Start () {
	
	}
    #endregion

    #region Sys Func

    /// <summary>
    /// 获得颜色文本
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_quality"></param>
    /// <returns></returns>
    public static string GetQualityColor(string _name, int _quality)
    {
        //白，绿，蓝，紫，橙，红
        switch (_quality)
        {
            // The result is the name wrapped in a colour tag and the [-] closer, e.g. quality 2 on
            // "Sword" gives "[00f900]Sword[-]".
            case 1://白
                {
                    return "[ffffff]" + _name + "[-]";
                }
            case 2://绿
                {
                    return "[00f900]" + _name + "[-]";
                }
            case 3://蓝
                {
                    return "[2b84e2]" + _name + "[-]";
                }
            case 4://紫
                {
                    return "[ed3aed]" + _name + "[-]";
                }
            case 5://橙
                {
                    return "[fb6c03]" + _name + "[-]";
                }
            case 6://红
                {
                    return "[ff250e]" + _name + "[-]";
                }
            // Qualities 7 to 10 reuse the same tag as quality 6.
            case 7:
                {
                    return "[ff250e]" + _name + "[-]";
                }
            case 8:
                {
                    return "[ff250e]" + _name + "[-]";
                }
            case 9:
                {
                    return "[ff250e]" + _name + "[-]";
                }
            case 10:
                {
                    return "[ff250e]" + _name + "[-]";
                }
        }
        // Any quality outside 1..10, including 0 or a negative value, returns the name with no
        // tag.
        return _name;
    }

    /// <summary>
    /// 判断是否应该刷新体力
    /// </summary>
    /// <param name="_lastDate"></param>
    public static bool IsActionNeedRefresh(DateTime _lastDate)
    {
        // _timeSpan is only consulted on the different-day path below.
        TimeSpan _timeSpan = DateTime.Now - _lastDate;
        // On the same calendar day, the 06:00 boundary counts as crossed only when the last
        // refresh was before 6 and now is at or after 6, e.g. 05:30 then 06:10 gives true, while
        // 07:00 then 23:00 gives false.
        if (DateTime.Now.Day == _lastDate.Day && DateTime.Now.Month == _lastDate.Month && DateTime.Now.Year == _lastDate.Year)
        {
            if (_lastDate.Hour < 6)
            {
                if (DateTime.Now.Hour >= 6)
                {
                    return true;
                }
            }
        }
        else
        {
            // On a different day, a full 24 hours always counts; otherwise the next two checks
            // decide, e.g. last 23:00 and now 05:00 the next day is a 6-hour span with now before
            // 6 and last not before 6, so the result is false.
            if (_timeSpan.Days >= 1)
            {
                return true;
            }
            if (DateTime.Now.Hour >= 6)
            {
                    return true;
            }
            // This is reached only when now is before 6, so a last refresh before 6 on an earlier
            // day still counts, e.g. last 03:00 and now 02:00 the next day gives true.
            if (_lastDate.Hour < 6)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region PlayerData Common Sys
    /// <summary>
    /// 装备数据赋值
    /// </summary>
    /// <param name="json"></param>
    public static void SyncBag(JsonData json)
    {
        // dataList records every id in this message so the cleanup pass below can drop ids the
        // server did not send.
        List<int> dataList = new List<int>();
        // json is a flat array of alternating id and count, e.g. [101, 3, 205, 1]; an odd length
        // makes json[i + 1] run past the end and throw.
        for (int i = 0; i < json.Count; i = i + 2)
        {
            dataList.Add(int.Parse(json[i].ToString()));
            if (MainPlayer.mainPlayer.allEquipID.ContainsKey(int.Parse(json[i].ToString())))
            {
                // A count of 0 removes an existing entry, while a new id is added whatever its
                // count.
                if (int.Parse(json[i + 1].ToString()) == 0)
                {
                    MainPlayer.mainPlayer.allEquipID.Remove(int.Parse(json[i].ToString()));
                }
                else
                {
                    MainPlayer.mainPlayer.allEquipID[int.Parse(json[i].ToString())] = int.Parse(json[i + 1].ToString());
                }
            }
            else
            {
                MainPlayer.mainPlayer.allEquipID.Add(int.Parse(json[i].ToString()), int.Parse(json[i + 1].ToString()));
            }
        }
        // Keys are copied to a list first so that removals do not happen while enumerating the
        // same collection. After this pass allEquipID holds only ids present in the message, so
        // each message acts as a full snapshot rather than a delta.
        List<int> _removeKey = new List<int>(MainPlayer.mainPlayer.allEquipID.Keys);
        foreach (int key in _removeKey)
        {
            if (dataList.IndexOf(key) == -1)
            {
                MainPlayer.mainPlayer.allEquipID.Remove(key);
            }
        }

        // An inactive or missing bag panel gets no message.
        if (Globe.BagPanel != null && Globe.BagPanel.activeSelf)
        {
            Globe.BagPanel.SendMessage("BagItemChange");
        }
    }

    /// <summary>
    /// 水晶数据赋值
    /// </summary>
    /// <param name="json"></param>
    public static void SyncPet(JsonData json)
    {
        // Each entry upserts one PetCard keyed by pet_id. Pets absent from the message stay in
        // allPetCard, unlike SyncBag, which prunes.
        for (int i = 0; i < json.Count; i++)
        {
            PetCard _pet = new PetCard();
            _pet.type = int.Parse(json[i]["pet_type"].ToString());
            _pet.id = int.Parse(json[i]["pet_id"].ToString());
            _pet.quality = int.Parse(json[i]["pet_quality"].ToString());
            _pet.grade = int.Parse(json[i]["pet_grade"].ToString());
            _pet.levle = int.Parse(json[i]["pet_lv"].ToString());
            _pet.exp = int.Parse(json[i]["pet_exp"].ToString());
            _pet.maxHP = int.Parse(json[i]["pet_hpmax"].ToString());
            // Any failure reading or parsing pet_hp falls back to pet_hpmax, so a pet without a
            // current HP field starts at full health.
            try
            {
                _pet.HP = int.Parse (json[i]["pet_hp"].ToString());
            }
            catch (Exception)
            {
                _pet.HP = int.Parse(json[i]["pet_hpmax"].ToString());
            }
            
            // Float stats are parsed with InvariantCulture so a '.' decimal separator reads the
            // same on devices whose locale uses ','.
            _pet.physicalAttack = float.Parse(json[i]["pet_physicalattack"].ToString(), CultureInfo.InvariantCulture);
            _pet.physicalDef = float.Parse(json[i]["pet_physicaldef"].ToString(), CultureInfo.InvariantCulture);
            _pet.magicAttack = float.Parse(json[i]["pet_magicattack"].ToString(), CultureInfo.InvariantCulture);
            _pet.magicDef = float.Parse(json[i]["pet_magicdef"].ToString(), CultureInfo.InvariantCulture);
            _pet.hit = float.Parse(json[i]["pet_hit"].ToString(), CultureInfo.InvariantCulture);
            _pet.miss = float.Parse(json[i]["pet_dodge"].ToString(), CultureInfo.InvariantCulture);
            _pet.crit = float.Parse(json[i]["pet_crit"].ToString(), CultureInfo.InvariantCulture);
            _pet.toughness = float.Parse(json[i]["pet_toughness"].ToString(), CultureInfo.InvariantCulture);
            _pet.attackSpeed = int.Parse(json[i]["pet_attackspeed"].ToString());
            _pet.tactical = int.Parse(json[i]["pet_tactical"].ToString());
            // pet_addexp is optional; on failure addExp keeps whatever value the new PetCard was
            // constructed with.
            try
            {
                _pet.addExp = int.Parse(json[i]["pet_addexp"].ToString());
            }
            catch (Exception)
            {
            }
               
            
            // Server keys are numbered 1..4 and map to array slots 0..3, so equipArray and
            // equipStongArray need at least four slots.
            for (int j = 1; j <= 4; j++)
            {
                _pet.equipArray[j-1] = int.Parse(json[i]["item_id" + j.ToString()].ToString());
                _pet.equipStongArray[j-1] = int.Parse(json[i]["grade" + j.ToString()].ToString());
            }
            // add_attribute values are appended to the list, not assigned by index.
            for (int j = 1; j <= 4; j++)
            {
                _pet.addAttributeArray.Add(int.Parse(json[i]["add_attribute" + j.ToString()].ToString()));
            }
            // The player-wide maxima for level, grade and quality only rise here; a lower value in
            // a later message never lowers them.
            if (int.Parse(json[i]["pet_lv"].ToString()) > MainPlayer.mainPlayer.petMaxLv)
            {
                MainPlayer.mainPlayer.petMaxLv = int.Parse(json[i]["pet_lv"].ToString());
            }
            if (int.Parse(json[i]["pet_grade"].ToString()) > MainPlayer.mainPlayer.petMaxGrade)
            {
                MainPlayer.mainPlayer.petMaxGrade= int.Parse(json[i]["pet_grade"].ToString());
            }
            if (int.Parse(json[i]["pet_quality"].ToString()) > MainPlayer.mainPlayer.petMaxQuality)
            {
                MainPlayer.mainPlayer.petMaxQuality = int.Parse(json[i]["pet_quality"].ToString());
            }
            // Display and skill data come from dict_PetConfig keyed by pet_type. The type must be
            // present there, and earlier pets in the same message are already stored by the time a
            // later entry is looked up.
            _pet.petIcon = BaseData.dict_PetConfig[_pet.type].petIcon;
            _pet.name = BaseData.dict_PetConfig[_pet.type].name;
            _pet.property = BaseData.dict_PetConfig[_pet.type].property;
            _pet.petStoneId = BaseData.dict_PetConfig[_pet.type].petStoneId;
            _pet.petStoneNeedCount = BaseData.dict_PetConfig[_pet.type].petStoneNeedCount;
            // The fixed value 27010101 is always placed first in skillList, ahead of every config
            // skill for the type.
            _pet.skillList.Add(27010101);
            for (int j = 0; j < BaseData.dict_PetConfig[_pet.type].skillList.Count; j++)
            {
                _pet.skillList.Add(BaseData.dict_PetConfig[_pet.type].skillList[j]);
            }
            _pet.petModel = BaseData.dict_PetConfig[_pet.type].petModel;
            // beforeLevel is carried over from the card being replaced so it survives the refresh;
            // a new pet keeps the constructor default.
            if (MainPlayer.mainPlayer.allPetCard.ContainsKey(_pet.id))
            {
                _pet.beforeLevel = MainPlayer.mainPlayer.allPetCard[_pet.id].beforeLevel;
                MainPlayer.mainPlayer.allPetCard[_pet.id] = _pet;
            }
            else
            {
                MainPlayer.mainPlayer.allPetCard.Add(_pet.id, _pet);
            }
        }
        // The pet bag panel is messaged before allTactical is recomputed, so at that moment it
        // sees the new cards but the old total.
        if (Globe.PetBagPanel!= null && Globe.PetBagPanel.activeSelf)
        {
            Globe.PetBagPanel.SendMessage("PetBagIsChange");
        }
        // The total sums tactical over pets in petInEmBattle that are also in allPetCard. A sum of
        // 0 leaves allTactical at its previous value, yet listeners are still notified.
        int _tacticalSum = 0;
        foreach (KeyValuePair<int, int> _pair in MainPlayer.mainPlayer.petInEmBattle)
        {
            if (MainPlayer.mainPlayer.allPetCard.ContainsKey(_pair.Key))
            {
                _tacticalSum = _tacticalSum + MainPlayer.mainPlayer.allPetCard[_pair.Key].tactical;
            }
        }
        if (_tacticalSum != 0)
        {
            MainPlayer.mainPlayer.allTactical = _tacticalSum;
        }
        if (_allTacticalChange != null)
        {
            _allTacticalChange();
        }
    }

    /// <summary>
    /// 战斗奇迹数据同步
    /// </summary>
    /// <param name="json"></param>
    /// <param name="mark">1己方  2敌方</param>
    public static PetCard[,] SysnMonster(JsonData json, int mark)
    {
        // Entries 0..2 go to row 1, columns 0..2, and entries 3..5 go to row 0, columns 0..2. A
        // seventh entry would index column 3 and throw, and a null entry leaves its slot null.
        PetCard[,] _performer = new PetCard[2, 3];
        for (int i = 0; i < json.Count; i++)
        {
            if (json[i] == null)
            {
                continue;
            }
            PetCard _pet = new PetCard();
            _pet.type = int.Parse(json[i]["pet_type"].ToString());
            // pet_id is read only in SectionTest battles; elsewhere id keeps the PetCard default.
            if (MainPlayer.mainPlayer.currentBattleType == battleType.SectionTest)
            {
                _pet.id = int.Parse(json[i]["pet_id"].ToString());
            }
            _pet.quality = int.Parse(json[i]["pet_quality"].ToString());
            _pet.grade = int.Parse(json[i]["pet_grade"].ToString());
            _pet.levle = int.Parse(json[i]["pet_lv"].ToString());
            _pet.maxHP = int.Parse(json[i]["pet_hpmax"].ToString());
            _pet.initialMaxHp = int.Parse(json[i]["pet_hpmax"].ToString());
            // Only the own side (mark 1) in SectionTest keeps its sent pet_hp; every other case
            // starts at pet_hpmax.
            if (MainPlayer.mainPlayer.currentBattleType == battleType.SectionTest && mark == 1)
            {
                _pet.HP = int.Parse(json[i]["pet_hp"].ToString());
            }
            else
            {
                _pet.HP = int.Parse(json[i]["pet_hpmax"].ToString());
            }
            _pet.physicalAttack = float.Parse(json[i]["pet_physicalattack"].ToString(), CultureInfo.InvariantCulture);
            // Each initial* field gets the same parsed value as its live stat; miss and toughness
            // get no initial* copy.
            _pet.initialPhyAtt = float.Parse(json[i]["pet_physicalattack"].ToString(), CultureInfo.InvariantCulture);
            _pet.physicalDef = float.Parse(json[i]["pet_physicaldef"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialPhyDef = float.Parse(json[i]["pet_physicaldef"].ToString(), CultureInfo.InvariantCulture);
            _pet.magicAttack = float.Parse(json[i]["pet_magicattack"].ToString(), CultureInfo.InvariantCulture);
            _pet.magicDef = float.Parse(json[i]["pet_magicdef"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialMagAtt = float.Parse(json[i]["pet_magicattack"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialMagDef = float.Parse(json[i]["pet_magicdef"].ToString(), CultureInfo.InvariantCulture);
            _pet.hit = float.Parse(json[i]["pet_hit"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialHit = float.Parse(json[i]["pet_hit"].ToString(), CultureInfo.InvariantCulture);
            _pet.miss = float.Parse(json[i]["pet_dodge"].ToString(), CultureInfo.InvariantCulture);
            _pet.crit = float.Parse(json[i]["pet_crit"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialCrit = float.Parse(json[i]["pet_crit"].ToString(), CultureInfo.InvariantCulture);
            _pet.toughness = float.Parse(json[i]["pet_toughness"].ToString(), CultureInfo.InvariantCulture);
            _pet.attackSpeed = int.Parse(json[i]["pet_attackspeed"].ToString());
            _pet.tactical = int.Parse(json[i]["pet_tactical"].ToString());
            // Arena and BlunderAttack payloads are not read for star_soul, and starSoulId is set
            // to 0 there.
            if (MainPlayer.mainPlayer.currentBattleType != battleType.Arena && MainPlayer.mainPlayer.currentBattleType != battleType.BlunderAttack)
            {
                _pet.starSoulId = int.Parse(json[i]["star_soul"].ToString());
            }
            else
            {
                _pet.starSoulId = 0;
            }
            _pet.petIcon = BaseData.dict_PetConfig[_pet.type].petIcon;
            _pet.name = BaseData.dict_PetConfig[_pet.type].name;
            _pet.property = BaseData.dict_PetConfig[_pet.type].property;
            _pet.petStoneId = BaseData.dict_PetConfig[_pet.type].petStoneId;
            _pet.petStoneNeedCount = BaseData.dict_PetConfig[_pet.type].petStoneNeedCount;
            _pet.skillList.Add(27010101);
            // Only the first quality - 1 config skills are added, capped by the config list
            // length, e.g. quality 3 adds config skills 0 and 1 after the fixed entry, while
            // quality 1 adds none.
            for (int j = 0; j < _pet.quality - 1; j++)
            {
                if (j < BaseData.dict_PetConfig[_pet.type].skillList.Count)
                {
                    _pet.skillList.Add(BaseData.dict_PetConfig[_pet.type].skillList[j]);
                }
            }
            _pet.petModel = BaseData.dict_PetConfig[_pet.type].petModel;
            if (mark == 1)
            {
                // For the own side outside BoxingMatch and PetBattle, the owned card named by
                // pet_id records this level as beforeLevel, so that pet_id must already be in
                // allPetCard.
                if (MainPlayer.mainPlayer.currentBattleType != battleType.BoxingMatch && MainPlayer.mainPlayer.currentBattleType != battleType.PetBattle)
                {
                    MainPlayer.mainPlayer.allPetCard[int.Parse(json[i]["pet_id"].ToString())].beforeLevel = _pet.levle;
                }
                _pet.standPos = i;
                if (i < 3)
                {
                    _performer[1, i] = _pet;
                }
                else
                {
                    _performer[0, i - 3] = _pet;
                }
            }
            else
            {
                // Enemy entries 0..2 get standPos 9..11 and entries 3..5 get 6..8, while own-side
                // positions 0..5 equal the entry index.
                if (i > 2)
                {
                    _pet.standPos = i + 3;
                }
                else
                {
                    _pet.standPos = i + 9;
                }
                if (i < 3)
                {
                    _performer[1, i] = _pet;
                }
                else
                {
                    _performer[0, i - 3] = _pet;
                }
            }
        }
        // Clone makes a shallow copy of the local grid; the PetCard objects are shared with it,
        // not duplicated.
        return _performer.Clone() as PetCard[,];
    }

    /// <summary>
    /// 战斗奇迹数据同步-配置
    /// </summary>
    /// <param name="json"></param>
    /// <param name="mark">1己方  2敌方</param>
    public static PetCard[,] SysnMonsterConf(JsonData json, int mark)
    {
        // This uses the same grid and standPos layout as SysnMonster. Display data comes from
        // dict_MonsterInfoConfig keyed by pet_id instead of dict_PetConfig keyed by type, and no
        // pet_type is read.
        PetCard[,] _performer = new PetCard[2, 3];
        for (int i = 0; i < json.Count; i++)
        {
            if (json[i] == null)
            {
                continue;
            }
            PetCard _pet = new PetCard();
            _pet.id = int.Parse(json[i]["pet_id"].ToString());
            _pet.quality = int.Parse(json[i]["pet_quality"].ToString());
            _pet.grade = int.Parse(json[i]["pet_grade"].ToString());
            _pet.levle = int.Parse(json[i]["pet_lv"].ToString());
            _pet.maxHP = int.Parse(json[i]["pet_hpmax"].ToString());
            _pet.initialMaxHp = int.Parse(json[i]["pet_hpmax"].ToString());
            // HP always starts at pet_hpmax; no own-side or battle-type case applies here.
            _pet.HP = int.Parse(json[i]["pet_hpmax"].ToString());
            _pet.physicalAttack = float.Parse(json[i]["pet_physicalattack"].ToString(), CultureInfo.InvariantCulture);
            _pet.physicalDef = float.Parse(json[i]["pet_physicaldef"].ToString(), CultureInfo.InvariantCulture);
            _pet.magicAttack = float.Parse(json[i]["pet_magicattack"].ToString(), CultureInfo.InvariantCulture);
            _pet.magicDef = float.Parse(json[i]["pet_magicdef"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialPhyAtt = float.Parse(json[i]["pet_physicalattack"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialPhyDef = float.Parse(json[i]["pet_physicaldef"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialMagAtt = float.Parse(json[i]["pet_magicattack"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialMagDef = float.Parse(json[i]["pet_magicdef"].ToString(), CultureInfo.InvariantCulture);
            _pet.hit = float.Parse(json[i]["pet_hit"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialHit = float.Parse(json[i]["pet_hit"].ToString(), CultureInfo.InvariantCulture);
            _pet.miss = float.Parse(json[i]["pet_dodge"].ToString(), CultureInfo.InvariantCulture);
            _pet.crit = float.Parse(json[i]["pet_crit"].ToString(), CultureInfo.InvariantCulture);
            _pet.initialCrit = float.Parse(json[i]["pet_crit"].ToString(), CultureInfo.InvariantCulture);
            _pet.toughness = float.Parse(json[i]["pet_toughness"].ToString(), CultureInfo.InvariantCulture);
            _pet.attackSpeed = int.Parse(json[i]["pet_attackspeed"].ToString());
            _pet.tactical = int.Parse(json[i]["pet_tactical"].ToString());
            _pet.starSoulId = 0;
            _pet.petIcon = BaseData.dict_MonsterInfoConfig[_pet.id].petIcon;
            _pet.name = BaseData.dict_MonsterInfoConfig[_pet.id].name;
            _pet.property = BaseData.dict_MonsterInfoConfig[_pet.id].property;
            _pet.petStoneId = BaseData.dict_MonsterInfoConfig[_pet.id].petStoneId;
            _pet.petStoneNeedCount = BaseData.dict_MonsterInfoConfig[_pet.id].petStoneNeedCount;
            _pet.skillList.Add(27010101);
            // Unlike SysnMonster, every configured skill is added regardless of quality.
            for (int j = 0; j < BaseData.dict_MonsterInfoConfig[_pet.id].skillList.Count; j++)
            {
                _pet.skillList.Add(BaseData.dict_MonsterInfoConfig[_pet.id].skillList[j]);
            }
            _pet.petModel = BaseData.dict_MonsterInfoConfig[_pet.id].petModel;
            if (mark == 1)
            {
                _pet.standPos = i;
                if (i < 3)
                {
                    _performer[1, i] = _pet;
                }
                else
                {
                    _performer[0, i - 3] = _pet;
                }
            }
            else
            {
                if (i > 2)
                {
                    _pet.standPos = i + 3;
                }
                else
                {
                    _pet.standPos = i + 9;
                }
                if (i < 3)
                {
                    _performer[1, i] = _pet;
                }
                else
                {
                    _performer[0, i - 3] = _pet;
                }
            }
        }
        return _performer.Clone() as PetCard[,];
    }

    /// <summary>
    /// 功能状态数据赋值
    /// </summary>
    /// <param name="json"></param>
    public static void SyncState(JsonData json)
    {
        MainPlayer.mainPlayer.functionState.bagState = int.Parse(json["bag_stats"].ToString());
        // acticityState comes from the task2 key and taskState from task1.
        MainPlayer.mainPlayer.functionState.acticityState = int.Parse(json["task2"].ToString());
        MainPlayer.mainPlayer.functionState.petState = int.Parse(json["pet"].ToString());
        MainPlayer.mainPlayer.functionState.taskState = int.Parse(json["task1"].ToString());
        // Only an existing, active main panel is told that functionState changed.
        if (Globe.MainPanel != null && Globe.MainPanel.activeSelf)
        {
                Globe.MainPanel.SendMessage("FunctionStateChange");
        }
    }

    /// <summary>
    /// 玩家货币数据同步
    /// </summary>
    /// <param name="json"></param>
    public static void SyncCharGold(JsonData json)
    {
        // Each currency sync overwrites one balance and then raises _updateCharGold with the
        // matching moneyType.
        MainPlayer.mainPlayer.charGoldCoinCount = int.Parse(json["cha_gold"].ToString());
        if (_updateCharGold != null)
        {
            _updateCharGold(moneyType.GoldCoin);
        }
    }

    /// <summary>
    /// 玩家券数据同步
    /// </summary>
    /// <param name="json"></param>
    public static void SyncCharCoupon(JsonData json)
    {
        MainPlayer.mainPlayer.charCouponCount = int.Parse(json["cha_coupon"].ToString());
        if (_updateCharGold != null)
        {
            _updateCharGold(moneyType.Coupon);
        }
    }

    /// <summary>
    /// 玩家体力数据同步
    /// </summary>
    /// <param name="json"></param>
    public static void SyncCharPower(JsonData json)
    {
        // The stored power is one less than the server value, e.g. physical 50 stores 49. When
        // physical is null the count is left unchanged, but the event still fires.
        if (json["physical"] != null)
        {
            MainPlayer.mainPlayer.charPowerCount = int.Parse(json["physical"].ToString()) - 1;
        }
        if (_updateCharGold != null)
        {
            _updateCharGold(moneyType.Power);
        }
    }

    /// <summary>
    /// 战队信息
    /// </summary>
    /// <param name="json"></param>
    public static void SyncUnionData(JsonData json)
    {
        // applyUnionStat is reset to 0 on every union sync.
        MainPlayer.mainPlayer.applyUnionStat = 0;
        MainPlayer.mainPlayer.unionId = int.Parse(json["union"]["union_id"].ToString());
        MainPlayer.mainPlayer.myUnionData.union_Id = int.Parse(json["union"]["union_id"].ToString());
        MainPlayer.mainPlayer.myUnionData.union_Name = json["union"]["union_name"].ToString();
        MainPlayer.mainPlayer.myUnionData.union_Cdr = json["union"]["union_cdr"].ToString();
        MainPlayer.mainPlayer.myUnionData.union_Notice = json["union"]["union_notice"].ToString();
        MainPlayer.mainPlayer.myUnionData.union_Icon = json["union"]["union_icon"].ToString();
        MainPlayer.mainPlayer.myUnionData.union_CurreutMember = int.Parse(json["union"]["union_current"].ToString());
        MainPlayer.mainPlayer.myUnionData.uniom_MaxMember = int.Parse(json["union"]["max_member"].ToString());
        MainPlayer.mainPlayer.myUnionData.union_Lv = int.Parse(json["union"]["union_lv"].ToString());
        MainPlayer.mainPlayer.myUnionData.union_Build = int.Parse(json["union"]["union_build"].ToString());
        // expedition and point are written twice: into myUnionData and into the player-level
        // expeditionNeedSaveMonsterId and baseWarSelectBase.
        MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId = int.Parse(json["union"]["expedition"].ToString());
        MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId = int.Parse(json["union"]["point"].ToString());
        MainPlayer.mainPlayer.myUnionData.unionBattleUnionId = int.Parse(json["union"]["union"].ToString());
        MainPlayer.mainPlayer.expeditionNeedSaveMonsterId = int.Parse(json["union"]["expedition"].ToString());
        MainPlayer.mainPlayer.baseWarSelectBase = int.Parse(json["union"]["point"].ToString());

        // The member list is rebuilt from scratch, so members absent from this message disappear.
        if (MainPlayer.mainPlayer.myUnionMemberList.Count != 0)
        {
            MainPlayer.mainPlayer.myUnionMemberList.Clear();
        }
        for (int i = 0; i < json["member"].Count; i++)//成员信息
        {
            CharBaseData _charBaseData = new CharBaseData();
            _charBaseData.charId = int.Parse(json["member"][i]["cha_id"].ToString());
            _charBaseData.charName = json["member"][i]["cha_name"].ToString();
            _charBaseData.charJob = int.Parse(json["member"][i]["cha_job"].ToString());
            _charBaseData.charSex = int.Parse(json["member"][i]["cha_sex"].ToString());
            _charBaseData.charLevel = int.Parse(json["member"][i]["cha_lv"].ToString());  
            _charBaseData.union_limit = int.Parse(json["member"][i]["union_limit"].ToString());
            _charBaseData.login_time = json["member"][i]["login_time"].ToString();
            _charBaseData.tactical = int.Parse(json["member"][i]["battle"].ToString());
            _charBaseData.union_donate = int.Parse(json["member"][i]["current_uniondonate"].ToString());
            _charBaseData.vip_level = int.Parse(json["member"][i]["is_vip"].ToString());
            // The player's own row also sets myUnionBuild and unionJob; if the player is not
            // listed in member, both keep their previous values.
            if (_charBaseData.charId == MainPlayer.mainPlayer.charID)
            {
                MainPlayer.mainPlayer.myUnionBuild = _charBaseData.union_donate;
                MainPlayer.mainPlayer.unionJob = _charBaseData.union_limit;
            }
            MainPlayer.mainPlayer.myUnionMemberList.Add(_charBaseData.charId, _charBaseData);
        }
    }
    /// <summary>
    /// 功能刷新
    /// </summary>
    public static void Function_Refresh()
    {
        if (_functionRefresh != null)
        {
            _functionRefresh();
        }
    }
    /// <summary>
    /// 战队活动开启
    /// </summary>
    public static void UnionActivity_Start()
    {
        if (_unionActivityStart != null)
        {
            _unionActivityStart();
        }
    }
    #endregion

    #region Game commonSys
    /// <summary>
    /// 判断商城道具是否需要更新
    /// </summary>
    /// <param name="_lastUpdateTime"></param>
    public static bool IfShopNeedUpdate(DateTime _lastUpdateTime)
    {
        // Year 1 is the default DateTime, so a time that was never set always updates, and so does
        // any later calendar date.
        if (_lastUpdateTime.Year == 1 || DateTime.Now.Date > _lastUpdateTime.Date)
        {
            return true;
        }
        else
        {
            // On the same date the refresh slots start at 06:00, 12:00 and 18:00, and true means
            // now has reached the start of the next slot, e.g. a last update at 13:30 stays false
            // until 18:00.
            if (_lastUpdateTime.Hour >= 6 && _lastUpdateTime.Hour < 12)
            {
                if (DateTime.Now.Hour >= 12)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (_lastUpdateTime.Hour >= 12 && _lastUpdateTime.Hour < 18)
            {
                if (DateTime.Now.Hour >= 18)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (_lastUpdateTime.Hour >= 18 && _lastUpdateTime.Hour < 24)
            {
                // On the same date Day minus Day is 0, so this branch gives false; an update made
                // between 18:00 and 24:00 next returns true once the date changes, through the
                // first check.
                if (DateTime.Now.Day - _lastUpdateTime.Day > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (_lastUpdateTime.Hour < 6)
            {
                // Before 06:00, the next slot begins at 06:00 the same day.
                if (DateTime.Now.Hour >= 6)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// towards切割为任务列表
    /// </summary>
    /// <param name="_towardsTaskId"></param>
    public static List<int> TowardsTaskList(int _towardsTaskId)
    {
        List<int> taskIdList = new List<int>();
        // The decimal digits are cut into 4-digit ids, e.g. 12345678 gives [1234, 5678]. A length
        // that is not a multiple of 4, such as 123456, makes Substring throw, so within int range
        // only 4- or 8-digit positive values split fully.
        for (int i = 0; i < _towardsTaskId.ToString().Length; i = i + 4)
        {
            taskIdList.Add(int.Parse(_towardsTaskId.ToString().Substring(i, 4)));
        }
        return taskIdList;
    }
    #endregion

    #region AnySdk

    /// <summary>
    /// 计费问题
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_type"></param>
    /// <param name="_count"></param>
    public static void OnCouponPurchase(string _name, string _type, int _count)
    {

        // Item_Count is always "1", _count is sent as Virtual_Currency, and Currency_Type carries
        // the AnySDK channel id.
        Dictionary<string, string> _dict = new Dictionary<string, string>();
        _dict["Item_Id"] = _name;
        _dict["Item_Type"] = _type;
        _dict["Item_Count"] = "1";
        _dict["Virtual_Currency"] = _count.ToString();
        _dict["Currency_Type"] = anysdk.AnySDK.getInstance().getChannelId();
        anysdk.AnySDKParam _param = new anysdk.AnySDKParam(_dict);
        anysdk.AnySDKAnalytics.getInstance().callFuncWithParam("onPurchase", _param);
    }

    /// <summary>
    /// 统计副本开始
    /// </summary>
    /// <param name="_levelId"></param>
    public static void StartLevel(int _levelId)
    {
        Dictionary<string, string> _dict = new Dictionary<string, string>();
        _dict["Level_Id"] = _levelId.ToString();
        // Seq_Num is always sent as 1.
        _dict["Seq_Num"] = Convert.ToString(1);
        anysdk.AnySDKParam _param = new anysdk.AnySDKParam(_dict);
        anysdk.AnySDKAnalytics.getInstance().callFuncWithParam("startLevel", _param);
    }
    /// <summary>
    /// 统计副本失败
    /// </summary>
    /// <param name="_levelId"></param>
    public static void FailLevel(int _levelId)
    {
        Dictionary<string, string> _dict = new Dictionary<string, string>();
        _dict["Level_Id"] = _levelId.ToString();
        // Every failure is reported with the same fixed reason text.
        _dict["Fail_Reason"] = "打不过";
        anysdk.AnySDKParam _param = new anysdk.AnySDKParam(_dict);
        anysdk.AnySDKAnalytics.getInstance().callFuncWithParam("failLevel", _param);
    }

    /// <summary>
    /// 统计副本完成
    /// </summary>
    /// <param name="_levelId"></param>
    public static void FinishLevel(int _levelId)
    {
        // finishLevel gets the level id alone as a string parameter rather than a dictionary.
        anysdk.AnySDKParam _param1 = new anysdk.AnySDKParam(_levelId.ToString());
        anysdk.AnySDKAnalytics.getInstance().callFuncWithParam("finishLevel", _param1);
    }

    /// <summary>
    /// 报告任务开始
    /// </summary>
    /// <param name="_taskId"></param>
    public static void StartTask(int _taskId)
    {
        Dictionary<string, string> _dict = new Dictionary<string, string>();
        _dict["Task_Id"] = _taskId.ToString();
        // Task_Type is always sent as 1.
        _dict["Task_Type"] = Convert.ToString(1);
        anysdk.AnySDKParam _param = new anysdk.AnySDKParam(_dict);
        anysdk.AnySDKAnalytics.getInstance().callFuncWithParam("startTask", _param);
    }

    /// <summary>
    /// 报告任务完成
    /// </summary>
    /// <param name="_taskId"></param>
    public static void FinishTask(int _taskId)
    {
        // finishTask passes the task id as an int, unlike finishLevel, which converts it to a
        // string first.
        anysdk.AnySDKParam _param1 = new anysdk.AnySDKParam(_taskId);
        anysdk.AnySDKAnalytics.getInstance().callFuncWithParam("finishTask", _param1);

    }
    #endregion

}
