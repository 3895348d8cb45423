/*
 * Holds the client's player and session state in one shared MainPlayer object reached through the
 * static mainPlayer field. Members are public fields that request callbacks write and other code
 * reads. The object is created when the type is first used, and Init swaps in a fresh one with
 * every field back at its initializer. Collection fields start as empty instances rather than
 * null, and numeric fields start at 0 unless given a value here. In the shown code, the scene ids,
 * battle type, bet and report fields are read by AudioManager and HttpRequestModel to choose audio
 * clips and build request forms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main player.
/// 服务器发来有汉字的不使用
/// 如果出现负数,文本框前面要加&#45;
/// 数字转文本框,用tonum.text = num.ToString();
/// </summary>
public class MainPlayer
{
    public int screenWidth;
    public int screenHeight;
    public int allBattleCount;
    public int battleWinCount;
    public _BaseData.HttpConnectType httpConnectType;


    /// <summary>
    /// Private, so outside code cannot build a second copy; only Instance and Init create one.
    /// </summary>
    private MainPlayer() { }
    private static MainPlayer m_Instance = null;
    /// <summary>
    /// Static initializers run in declaration order, so m_Instance is already null when Instance()
    /// runs here.
    /// </summary>
    public static MainPlayer mainPlayer = Instance();


    /// <summary>
    /// 生成全局
    /// </summary>
    /// <returns></returns>
    private static MainPlayer Instance()
    {
        // Creates the object only on the first call; later calls return the same one.
        if (m_Instance == null)
        {
            m_Instance = new MainPlayer();
        }
        return m_Instance;
    }

    void Start()
    {
    }

    /// <summary>
    /// 初始数据
    /// </summary>
    public void Init()
    {
        // Replaces mainPlayer but not m_Instance, so code holding the old reference keeps the old
        // data. Every field in the new object is back at its default, for example
        // arenaCurrentCount at 5 and charLevle at 1.
        mainPlayer = new MainPlayer();
    }

    /************测试协议用***********/
    /// <summary>
    /// 登录用的数据.
    /// </summary>
    public string httpResult = string.Empty;

    /// <summary>
    /// 这次登录唯一的标记
    /// </summary>
    public string loginMark = string.Empty;

    /// <summary>
    /// 创建角色用的数据.点骑士或魔导士的时候计算
    /// </summary>
    public int charJobTemp = 1;

    /// <summary>
    /// 角色名称
    /// </summary>
    public string charNameTemp = "剑士";
    /// <summary>
    /// 创建角色的性别数据
    /// </summary>
    public int charSexTemp;
    /// <summary>
    /// Allocated up front, so playerData is non-null from construction, before any login data
    /// arrives.
    /// </summary>
    public _BaseData.CharBaseData playerData = new _BaseData.CharBaseData();

    /// <summary>
    /// 成功登陆后的玩家自己的数据.
    /// </summary>
    public string user_ID = "0";
    /// <summary>
    /// 角色名称
    /// </summary>
    public string charName = string.Empty;

    /// <summary>
    /// 角色ID
    /// </summary>
    public int charID;
    /// <summary>
    /// 角色等级
    /// </summary>
    public int charLevle = 1;
    /// <summary>
    /// VIP等级
    /// </summary>
    public int vip_level;

    /*******设置界面紧急联系方式********/
    /// <summary>
    /// 紧急联系的申请数量
    /// </summary>
    public int requestAddCount;




    /// <summary>
    /// Both int-to-int maps start empty; reading an absent id through the indexer throws
    /// KeyNotFoundException, while TryGetValue does not.
    /// </summary>
    public Dictionary<int, int> allEquipID = new Dictionary<int, int>();
    public Dictionary<int, int> itemUseGet = new Dictionary<int, int>();
    /// <summary>
    /// 领取金币的数量
    /// </summary>
    public int getGoldCount;
    /// <summary>
    /// 这次需要使用加成
    /// </summary>
    public _BaseData.AddGoldOrPowerType addType;
    /// <summary>
    /// 这次需要加多少金币
    /// </summary>
    public int addGoldCount;
    /// <summary>
    /// 这次需要加多少体力
    /// </summary>
    public int addPowerCount;
    /// <summary>
    /// 这次需要加多少掠夺次数
    /// </summary>
    public int addPlunderCount;
    /// <summary>
    /// 这次需要加多少悬赏次数
    /// </summary>
    public int addRewardCount;
    /// <summary>
    /// 副本的扫荡数据.
    /// </summary>
    public List<_BaseData.AccountInfo> sweepingAcountInfo = new List<_BaseData.AccountInfo>();
    public Dictionary<int, int> sweepingBonusReward = new Dictionary<int, int>();

    /// <summary>
    /// 累计消费的RMB
    /// </summary>
    public int cost_rmb;
    public int everyDayCostRmb;
    /// <summary>
    /// Starts false in each new instance, including the one Init creates.
    /// </summary>
    public bool firstPayTask = false;
    /// <summary>
    /// 角色性别
    /// </summary>
    public int charSex;
    /// <summary>
    /// 角色职业
    /// </summary>
    public int charJob;
    /// <summary>
    /// 当前玩家是否升级
    /// </summary>
    public bool isLevelUp;
    /// <summary>
    /// 升级对话框
    /// </summary>
    public int tipsLevel;
    /// <summary>
    /// 当前经验
    /// </summary>
    public int charExp;
    /// <summary>
    /// 角色绑定钻石
    /// </summary>
    public int charCouponCount;
    /// <summary>
    /// 角色金币
    /// </summary>
    public int charGoldCoinCount;
    /// <summary>
    /// 角色体力
    /// </summary>
    public int charPowerCount;
    /// <summary>
    /// 角色原力
    /// </summary>
    public int charSparCount;
    /// <summary>
    /// 角色积分
    /// </summary>
    public int charJusticeValue;
    /// <summary>
    /// 角色贡献度
    /// </summary>
    public int charUnionDonate;
    /// <summary>
    /// 战术值
    /// </summary>
    public int allTactical;
    /// <summary>
    /// 角色的竞技场排名
    /// </summary>
    public int myArenaRank;
    /// <summary>
    /// An unset DateTime holds DateTime.MinValue, so subtracting it from the current time gives a
    /// very large span until a real value is stored.
    /// </summary>
    public DateTime functionLastRefreshTime;
    /// <summary>
    /// 角色的工会建设度
    /// </summary>
    public int myUnionBuild;
    /// <summary>
    /// 倒计时数组
    /// </summary>
    public _BaseData.FunctionState functionState = new _BaseData.FunctionState();

    public int soulCurrentType;      //需要从DB读取
    public int soulCurrentPot;
    public int soulSelectType;      //需要从DB读取
    public int soulSelectPot;
    public int soulCurrentPotExp;

    public int soulLevelUpCount;       //灵魂波升级判定

    public bool soulCurrentTypeChange;

    public int beforeSoulPotId;

    public int soulGetExp;
    public string soulCheckTemp;

    /// <summary>
    /// 当前学习的灵魂经验，登录时取回，协议：getMyExp,发送 msg，返回value:exp
    /// </summary>
    public int currentStudySoulExp;
    public int starSoulStudyCount;

    /// <summary>
    /// 当前选中要出售或者使用的道具
    /// </summary>
    public int currentSelectItemId;
    /// <summary>
    /// 当前选中要出售的道具数量
    /// </summary>
    public int itemSaleCount;
    /// <summary>
    /// 当前选中要使用的道具数量
    /// </summary>
    public int itemUseCount;
    public int itemUsePetId;
    public string itemUsePetIsLvUp;
    ////服务器标记关闭商店按钮
    public _BaseData.ShopType shop_Type;
    public _BaseData.SaleType _saleType;
    public DateTime lastRefreshTime;
    /// <summary>
    /// 角色商店物品购买信息
    /// </summary>
    public string isBuy;
    /// <summary>
    /// 当前购买物品的ID
    /// </summary>
    public int buyItemID;
    /// <summary>
    /// 当前购买物品的位置
    /// </summary>
    public int buyItemPos;
    /// <summary>
    /// The plain, union and spar shops each keep the same set: refresh time, bought-state string,
    /// item id, item position and an item table keyed by int.
    /// </summary>
    public Dictionary<int, _BaseData.ShopConf> shopItemInfo = new Dictionary<int, _BaseData.ShopConf>();

    public DateTime unionShopLastRefreshTime;
    /// <summary>
    /// 工会商店购买物品的信息
    /// </summary>
    public string unionShopIsBuy;
    /// <summary>
    /// 当前购买物品的ID
    /// </summary>
    public int unionShopBuyItemID;
    /// <summary>
    /// 当前购买物品的位置
    /// </summary>
    public int unionShopBuyItemPos;
    public Dictionary<int, _BaseData.ShopConf> unionShopItemInfo = new Dictionary<int, _BaseData.ShopConf>();

    public DateTime sparShopLastRefreshTime;
    /// <summary>
    /// Stored as strings starting at "0", not as bools or ints.
    /// </summary>
    public string sparIsAppear = "0";
    public string sparCanAppear = "0";
    /// <summary>
    /// 原力商店购买物品的信息
    /// </summary>
    public string sparShopIsBuy;
    /// <summary>
    /// 当前购买物品的ID
    /// </summary>
    public int sparShopBuyItemID;
    /// <summary>
    /// 当前购买物品的位置
    /// </summary>
    public int sparShopBuyItemPos;
    public Dictionary<int, _BaseData.ShopConf> sparShopItemInfo = new Dictionary<int, _BaseData.ShopConf>();




    public Dictionary<int, _BaseData.PetCard> allPetCard = new Dictionary<int, _BaseData.PetCard>();
    public _BaseData.PetCard petBagcurrentpetOri;
    public bool petBagNeedAutoOpen;
    public int petBagCurrentSelectPet;

    public _BaseData.CallOrAddGradeState callOrGradeState;

    /// <summary>
    /// This default of 5 comes back whenever Init rebuilds the object.
    /// </summary>
    public int arenaCurrentCount = 5;
    public _BaseData.ArenaIsOpenOrRefresh arenaOpenState;
    public int arenaColdTime;
    public int arenaHeId;
    public List<string> arenaRankName = new List<string>();
    public List<_BaseData.CharBaseData> arenaMatchEnemyInfo = new List<_BaseData.CharBaseData>();

    /// <summary>
    /// Separate maps, so the normal and section-test line-ups are stored independently of each
    /// other.
    /// </summary>
    public Dictionary<int, int> petInEmBattle = new Dictionary<int, int>();
    public Dictionary<int, int> sectiontestPetInEmBattle = new Dictionary<int, int>();
    public string EmBattleCheckTemp;
    public bool emBattleNeedSave;
    //竞技场用的,和怪物
    public _BaseData.PetCard[,] myBattlePetCard = new _BaseData.PetCard[2, 3];
    /// <summary>
    /// Each group is a 2 by 3 grid, 6 PetCard slots indexed [row, column]; ShowPetBattleComplete
    /// replaces Group1 with the array SysnMonster returns.
    /// </summary>
    public _BaseData.PetCard[,] heBattlePetCard_Group1 = new _BaseData.PetCard[2, 3];
    public _BaseData.PetCard[,] heBattlePetCard_Group2 = new _BaseData.PetCard[2, 3];
    public _BaseData.PetCard[,] heBattlePetCard_Group3 = new _BaseData.PetCard[2, 3];
    /// <summary>
    /// ShowPetBattleComplete clears this and refills it keyed by report step index, starting at 0.
    /// </summary>
    public Dictionary<int, BattleInfo> allBattleInfo = new Dictionary<int, BattleInfo>();
    /// <summary>
    /// Starts at 1, not 0.
    /// </summary>
    public int isBattleWinOrFail = 1;

    //战斗中心必要的数据
    public _BaseData.battleType currentBattleType;
    public int currentSceneNodeId;
    public int currentMapId;
    /// <summary>
    /// AudioToBattle uses this as the key into dict_SceneInfo_AdventureConfig when
    /// currentBattleType is Adventure.
    /// </summary>
    public int currentSelectSceneId;
    public int currentSelectMapId;
    public int deadCount;

    public _BaseData.AccountInfo accountInfo = new _BaseData.AccountInfo();

    public int rewardColdTime;
    public List<int> rewardMatchId = new List<int>();
    public List<string> rewardMatchIcon = new List<string>();
    /// <summary>
    /// AudioToBattle uses this as the key into dict_SceneInfo_RewardConfig during Reward battles.
    /// </summary>
    public int rewardBattleHeId;
    public int rewardBattlePos;
    public int rewardCurrentCount;
    public int boxFreeTimeLimit;
    /// <summary>
    /// Starts at 5, like arenaCurrentCount.
    /// </summary>
    public int boxFreeCount = 5;
    public List<int> boxItemId = new List<int>();
    public List<int> boxPetTypeList = new List<int>();
    public List<int> boxItemCount = new List<int>();
    public List<int> boxItemType = new List<int>();
    public List<int> allTaskNode = new List<int>();
    public List<int> currentTaskNode = new List<int>();
    /// <summary>
    /// Holds the enum's zero value until assigned.
    /// </summary>
    public _BaseData.BoxIsOnce boxOpenOnceOrNo;
    
    /// <summary>
    /// 可以进入的战斗(用于判断赏金关卡是否可以进行)
    /// </summary>
    public string rewardCanBattle = string.Empty;
    public bool ifTaskViewNeedRefresh;
    public int completeTaskId;
    /// <summary>
    /// 竞技场任务(PVP_Duel)
    /// </summary>
    public int arenaTaskCount;
    /// <summary>
    /// 冒险任务(PVE_Normal)
    /// </summary>
    public int ventureTaskCount;
    /// <summary>
    /// 赏金(PVE_Reward)
    /// </summary>
    public int rewardTaskCount;
    /// <summary>
    /// 开宝箱任务(Open_Take_Ragular_Treasure)
    /// </summary>
    public int openBoxTaskCount;
    /// <summary>
    /// 挑战(PVE_Elite)
    /// </summary>
    public int sectionTestTaskCount;
    /// <summary>
    /// 竞技场里面的历史最高排名(Dual_Rank)
    /// </summary>
    public int arenaMaxRank;
    /// <summary>
    /// 成功救回宠物数量(Recover_Pet)
    /// </summary>
    public int petCount;
    /// <summary>
    /// 使用体力卡任务(Use_Power_Card)
    /// </summary>
    public int taskAddPowerCount;
    /// <summary>
    /// 挖矿任务(Collect_Mining)
    /// </summary>
    public int diggingsTaskCount;
    /// <summary>
    /// 掠夺任务(Rob_Gold)
    /// </summary>
    public int plunderTaskCount;
    /// <summary>
    /// 掠夺任务(Rob_Gold_Success)
    /// </summary>
    public int plunderSucceedTaskCount;
    public int makeEquipId;
    public int makeEquipPrice;
    public _BaseData.TaskOrAcitve taskOrAcitve;

    public Dictionary<int, int> equipMakeRecipe = new Dictionary<int, int>();
    /// <summary>
    /// Starts at 1, as do petMaxLv, petMaxGrade and petMaxQuality below.
    /// </summary>
    public int makeEquipPos = 1;

    //宠物成长副本
    public int petMaxLv = 1;
    public int petMaxGrade = 1;
    public int petMaxQuality = 1;

    public int unionId;
    public int unionJob;
    public int applyUnionStat;
    public int joinUnionId;


    public string findUnionId;
    /// <summary>
    /// Creation strings start as string.Empty rather than null, so length checks work without a
    /// null test.
    /// </summary>
    public string creatUnionName = string.Empty;
    public string creatUnionIcon = string.Empty;
    public string creatUnionNotice = string.Empty;


    public bool isUnionActivityStart;
    public int unionActivityCurrentId;
    public int expeditionNeedSaveMonsterId;
    public int baseWarSelectBase;
    public int salaryBuildOutPutGold;
    public int salaryAttackOutPutGold;
    public int salaryLoseGold;
    public int salaryMyGetGoldGold;
    public int salaryPointOutPutGold;
    public int salaryUnionGoldGold;
    public int unionAllTactical;

    
    public int unionBattleAttackWinCount;
    public int unionBattleAttackFailCount;
    public int unionBattleAttackGetGold;
    public int unionBattleDefenderWinCount;
    public int unionBattleDefenderFailCount;
    public int unionBattleDefenderLoseGold;
    public int isCurrentDefender;
    public string unionBattleResultUnionName;
    public int unionBattleResultId;
    public int unionBattleResultCount;

    
    /// <summary>
    /// myUnionData and findUnionResult are allocated here, so their members can be set before any
    /// server reply arrives.
    /// </summary>
    public _BaseData.UnionConf myUnionData = new _BaseData.UnionConf();
    public Dictionary<int, _BaseData.CharBaseData> myUnionMemberList = new Dictionary<int, _BaseData.CharBaseData>();
    public _BaseData.UnionConf findUnionResult = new _BaseData.UnionConf();
    public List<int> joinActivityUnionCharId = new List<int>();
    public List<_BaseData.UnionConf> joinActivityUnionData = new List<_BaseData.UnionConf>();

    public int isHaveUnionCheck;
    public int isHaveNewEmail;
    public int isHaveNewOrder;
    public int isHaveNewDiggingPlunder;
    public bool isHaveNewPlunderRecord;
    public int unionManagerCharID;
    public int changeLimitLevel;
    public int unionCheckCharId;
    public int allowOrNotJoin;
    public int currentoOperationEmailId;

    
    /// <summary>
    /// AudioToBattle uses this as the key into dict_Sceneinfo_SectionTestConfig during SectionTest
    /// battles.
    /// </summary>
    public int sectionTestMark;
    public int sectionTestMapId;
    public int sectionTestBoxPos;
    public string sectionTestBoxMark = string.Empty;
    public Dictionary<int, int> sectionTestBoxResult = new Dictionary<int, int>();

    public Dictionary<int, _BaseData.CharBaseData> sectionTestCharDate = new Dictionary<int, _BaseData.CharBaseData>();

    
    public int myMineDiggingsId;
    public int diggingsSurplusTime;
    public int diggingsCanGetGold;
    public int diggingsMyMineGold;
    public int diggingsLoseGold;
    public int diggingsBoxCount;
    public int diggingsGetMark;

    public int diggings_size;
    public int diggings_type;
    public int requestDiggingsId;

    public int attackOtherDiggingsCount;
    public int todayPlunderWinCount;
    public int todayPlunderFailCount;
    public int todayPlunderGetGold;
    public int todayDefenderWinCount;
    public int todayDefenderFailCount;
    public int todayDefenderLossGold;
    /// <summary>
    /// Fixed at three slots: indexes 0 to 2 are valid and any other index throws
    /// IndexOutOfRangeException.
    /// </summary>
    public int[] myDefenderId = new int[3];  
    /// <summary>
    /// plunderData and plunderCharBase are allocated here, so reads before the first plunder reply
    /// see default member values rather than null.
    /// </summary>
    public _BaseData.PlunderCharInfo plunderData = new _BaseData.PlunderCharInfo();
    public List<_BaseData.DefendLogInfo> defenderLogInfoList = new List<_BaseData.DefendLogInfo>();
    public List<_BaseData.DefendLogInfo> unionDiggingDefenderLog = new List<_BaseData.DefendLogInfo>();
    public _BaseData.CharBaseData plunderCharBase = new _BaseData.CharBaseData();
    public List<_BaseData.PetCard> plunderPetData = new List<_BaseData.PetCard>();

    public _BaseData.UnionBuildingLvConf currentRequestUnionBuildingData = new _BaseData.UnionBuildingLvConf();
    public _BaseData.UnionBuildingLvConf currentRequestUnionSkillPetData = new _BaseData.UnionBuildingLvConf();

    public Dictionary<int, int> unionPetAndLv = new Dictionary<int, int>();
    public Dictionary<int, int> unionSkillAndLv = new Dictionary<int, int>();

    public int attackBackCharId;
    public int unionAttackBack;

    public List<_BaseData.UnionBattleRecordConf> unionBattleAttackRecord = new List<_BaseData.UnionBattleRecordConf>();
    public List<_BaseData.UnionBattleRecordConf> unionBattleDefenderRecord = new List<_BaseData.UnionBattleRecordConf>();
    /// <summary>
    /// allUnionDict and allUnion are two separate maps of the same type; filling one does not fill
    /// the other.
    /// </summary>
    public Dictionary<int, _BaseData.UnionConf> allUnionDict = new Dictionary<int, _BaseData.UnionConf>();
    public Dictionary<int, _BaseData.UnionConf> allUnion = new Dictionary<int, _BaseData.UnionConf>();
    public string againstUnionName = string.Empty;
    public List<string> unionBattleResultList = new List<string>();
    public Dictionary<int, int> unionBattleJoinID = new Dictionary<int, int>();
    public Dictionary<int, _BaseData.CharBaseData> needCheckCharData = new Dictionary<int, _BaseData.CharBaseData>();
    public Dictionary<int, _BaseData.EmailConf> myAllEmail = new Dictionary<int, _BaseData.EmailConf>();
    public _BaseData.EmailConf currentoOperationEmail = new _BaseData.EmailConf();
    public string unionNewIcon = string.Empty;
    public string unionNewName = string.Empty;
    public string unionNewNotice = string.Empty;
    public int smritiFirstPet;
    public int smritiSecondPet;
    public int smritiBeforeLv;
    public int smritiBeforeQuality;
    public int smritiBeforeGrade;





    /// <summary>
    /// Also starts at DateTime.MinValue until a time is stored.
    /// </summary>
    public DateTime hornLastTime;
    public string hornContext;
    public string exChangeNumber;


    //新手引导
    public int guideStepCount;

    //签到活动数据
    public int SignCount;
    /// <summary>
    /// False until set, and false again after Init.
    /// </summary>
    public bool HaveSigned;
    public _BaseData.SignInfo todaySignInfo;
    public DateTime lastSignDateTime;

    //节日活动类型
    public _BaseData.FestivalActivityType _festivalActivityType;
    //是否激活节日活动
    public int festivalActivitySubmit;
    //充值的优惠活动list
    public Dictionary<int, List<int>> festivalActivitys = new Dictionary<int, List<int>>();
    public Dictionary<int, List<int>> achievementsctivitys = new Dictionary<int, List<int>>();
    //跑马灯需要滚动次数
    public List<string> scrollStrList = new List<string>();
    /// <summary>
    /// Keyed by string, so each distinct text has one counter; Add on an existing string throws,
    /// while indexer assignment overwrites it.
    /// </summary>
    public Dictionary<string, int> needScrollStrDict = new Dictionary<string, int>();

    //斗兽场
    public string boxingMatchType;
    public bool boxingMatchStart;
    public Dictionary<int, int> boxingMatchCount = new Dictionary<int, int>();
    /// <summary>
    /// Sent as "uid" by ShowPetBattleModel to pick which battle report the server returns.
    /// </summary>
    public int petBattleShowId;
    public string boxingMatchCharName = string.Empty;
    public string boxingMatchCharUnionName = string.Empty;
    /// <summary>
    /// ShowPetBattleComplete sets the left name from the reply's char1 and the right name from
    /// char2.
    /// </summary>
    public string boxingMatchLeftName = string.Empty;
    public string boxingMatchRightName = string.Empty;

    //灵魂
    public List<int> currentHaveStudySoul = new List<int>();
    public Dictionary<int, int> inBattleSoul = new Dictionary<int, int>();
    public List<int> isStarSoulCanRefresh = new List<int>();

    //冲浪节
    public int excitationAllCoupon;
    /// <summary>
    /// Posted as char_bet by BetModel, then used by BetComplete as the key into excitationData, so
    /// it must match an existing entry.
    /// </summary>
    public int excitationBetChar;
    /// <summary>
    /// BetComplete overwrites this with the reply's all_num.
    /// </summary>
    public int excitationBetCount;
    public Dictionary<int, _BaseData.ExcitationConf> excitationData = new Dictionary<int, _BaseData.ExcitationConf>();
    /// <summary>
    /// Keyed by the char_name of an excitationData entry; BetComplete stores bet_num here.
    /// </summary>
    public Dictionary<string, int> myExcitationCount = new Dictionary<string, int>();

    /// <summary>
    /// Keyed by uid; ShowExcitationBattleComplete fills it only while it is empty, so later replies
    /// leave it unchanged unless it is emptied first.
    /// </summary>
    public Dictionary<int, _BaseData.PetBattleConf> petBatteData = new Dictionary<int, _BaseData.PetBattleConf>();

    public Dictionary<int, int> firstCanGet = new Dictionary<int, int>();

}
