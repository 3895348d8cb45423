using System.Collections.Generic;
using UnityEngine;

namespace _BaseData
{
    /// <summary>
    /// 通用基础数据结构
    /// </summary>
    public class BaseData
    {
        /// <summary>
        /// 物品数据表
        /// </summary>
        public static Dictionary<int, ItemDataConfig> dict_ItemData = new Dictionary<int, ItemDataConfig>();
        /// <summary>
        /// 消耗品数据表
        /// </summary>
        public static Dictionary<int, ConsumablesConf> dict_ConsumablesConf = new Dictionary<int, ConsumablesConf>();

        public static Dictionary<int, int> dict_petUpLevelExp = new Dictionary<int, int>();
        public static Dictionary<int, int> dict_charUpLevelExp = new Dictionary<int, int>();
        /// <summary>
        /// 宠物配置表
        /// </summary>
        public static Dictionary<int, PetCard> dict_PetConfig = new Dictionary<int, PetCard>();
        /// <summary>
        /// 升级宝石需求
        /// </summary>
        public static Dictionary<int, int> dict_UpGradeStoneCount = new Dictionary<int, int>();
        public static Dictionary<int, MapInfoConfig> dict_MapInfoConfig = new Dictionary<int, MapInfoConfig>();

        
        public static Dictionary<int, MonsterGroupConfig> dict_MonsterGroupConfig = new Dictionary<int, MonsterGroupConfig>();
        public static Dictionary<int, SceneInfoConfig> dict_SceneInfo_AdventureConfig = new Dictionary<int, SceneInfoConfig>();
        
        public static Dictionary<int, PetCard> dict_MonsterInfoConfig = new Dictionary<int, PetCard>();
        public static Dictionary<int, SceneInfoConfig> dict_SceneInfo_RewardConfig = new Dictionary<int, SceneInfoConfig>();

        /// <summary>
        /// 任务表
        /// </summary>
        public static Dictionary<int, TaskConfig> dict_TaskConfig = new Dictionary<int, TaskConfig>();

        public static Dictionary<int, EquipItemConfig> dict_EquipItemConfig = new Dictionary<int, EquipItemConfig>();

        public static Dictionary<int, QualityDemand> dict_QualityDemandConfig = new Dictionary<int, QualityDemand>();
        //使用道具掉落表
        public static Dictionary<int, DropConfig> dict_DropConfig = new Dictionary<int, DropConfig>();

        public static Dictionary<int, AddPetAttributeConf> dict_AddPetAttributeConfig = new Dictionary<int, AddPetAttributeConf>();

        public static Dictionary<int, SectionTest_MapInfoConf> dict_SectionTest_MapInfoConfig = new Dictionary<int, SectionTest_MapInfoConf>();

        public static Dictionary<int, Sceneinfo_SectionTestConf> dict_Sceneinfo_SectionTestConfig = new Dictionary<int, Sceneinfo_SectionTestConf>();

        public static Dictionary<int, DiggingsConf> dict_DiggingsConfig = new Dictionary<int, DiggingsConf>();

        public static Dictionary<int, DiggingsScerchGoldConf> dict_diggingsScerchGoldConfig = new Dictionary<int, DiggingsScerchGoldConf>();

        public static Dictionary<int, ItemStrongConf> dict_ietmStrongConfig = new Dictionary<int, ItemStrongConf>();

        public static Dictionary<int, VipPrivilegeConf> dict_vipPrivilegeConfig = new Dictionary<int, VipPrivilegeConf>();

        public static Dictionary<int, VipItemBagConf> dict_vipItemBagConfig = new Dictionary<int, VipItemBagConf>();

        public static Dictionary<int, SignInfo> dict_SignConfig = new Dictionary<int, SignInfo>();

        public static Dictionary<int, MallConf> dict_MallConfig = new Dictionary<int, MallConf>();

        public static List<string> dict_familyname = new List<string>();

        public static List<string> dict_lastname = new List<string>();

        public static List<string> dict_badword = new List<string>();

        public static Dictionary<int, AddGoldPowerConf> dict_AddGoldPowerConfig = new Dictionary<int, AddGoldPowerConf>();

        public static Dictionary<int, ServerListData> dict_ServerListDate = new Dictionary<int, ServerListData>();

        public static Dictionary<int, ShopConf> dict_ShopConfig = new Dictionary<int, ShopConf>();

        public static Dictionary<int, UnionActivityMonsterConf> dict_UnionExpeditionMonsterConfig = new Dictionary<int, UnionActivityMonsterConf>();

        public static Dictionary<int, UnionActivityMonsterConf> dict_UnionStrongPointMonsterConfig = new Dictionary<int, UnionActivityMonsterConf>();

        public static Dictionary<int, UnionActivityStartTimeConf> dict_UnionActivityTimeConfig = new Dictionary<int, UnionActivityStartTimeConf>();

        public static Dictionary<int, string> dict_LevelTipsConfig = new Dictionary<int, string>();

        public static Dictionary<int, UnionDropConf> dict_UnionDropConfig = new Dictionary<int, UnionDropConf>();

        public static Dictionary<int, UnionActivityReport> dict_UnionActivityReport = new Dictionary<int, UnionActivityReport>();

        public static List<string> dict_UnionIconConf = new List<string>();

        public static Dictionary<int, UnionBaseWarConf> dict_UnionBaseWarConfig = new Dictionary<int, UnionBaseWarConf>();

        public static List<string> dict_ArenaRuleConfig = new List<string>();

        public static List<string> dict_RewardRuleConfig = new List<string>();

        public static List<string> dict_DiggingRuleConfig = new List<string>();

        public static List<string> dict_SectiontestRuleConfig = new List<string>();

        public static List<string> dict_UnionActivityRuleConfig = new List<string>();

        public static List<string> dict_ExcitationRuleConfig = new List<string>();

        public static List<string> dict_BoxingMatchRuleConfig = new List<string>();

        public static Dictionary<int, UnionBuildingConf> dict_UnionBuildConfig = new Dictionary<int, UnionBuildingConf>();
        public static Dictionary<int, UnionBuildingLvConf> dict_UnionBuildLvConfig = new Dictionary<int, UnionBuildingLvConf>();
        public static Dictionary<int, UnionBuildingConf> dict_UnionSkillConfig = new Dictionary<int, UnionBuildingConf>();
        public static Dictionary<int, UnionBuildingConf> dict_UnionPetConfig = new Dictionary<int, UnionBuildingConf>();

        public static Dictionary<int, BoxingMatchConf> dict_BoxingMatchConfig = new Dictionary<int, BoxingMatchConf>();

        public static Dictionary<int, StarSoulConf> dict_StarSoulConfig = new Dictionary<int, StarSoulConf>();
        public static Dictionary<int, StarSoulPotConf> dict_StarSoulPotConfig = new Dictionary<int, StarSoulPotConf>();
        public static Dictionary<int, StarSoulStudyConf> dict_StarSoulStudyConfig = new Dictionary<int, StarSoulStudyConf>();

        public static Dictionary<int, GuideConf> dict_GuideConfig = new Dictionary<int, GuideConf>();

        public static Dictionary<int, FestivalActivityConf> dict_FestivalActivityConfig = new Dictionary<int, FestivalActivityConf>();

        public static Dictionary<int, ActivityGuideConf> dict_ActivityGuideConfig = new Dictionary<int, ActivityGuideConf>();

        public static Dictionary<int, ActivityNoticeConf> dict_ActicityNoticeConfig = new Dictionary<int, ActivityNoticeConf>();
    }

    public class MapInfoConfig
    {
        public int map_id;
        public string map_name;
        public int map_lv;
        public string map_introduce;
        public string map_bg;
        //值为敌方怪物组的group_id
        public int point1;
        public int point2;
        public int point3;
        public int point4;
        public int point5;
        public List<int> points = new List<int>();
    }
    public class MonsterGroupConfig
    {
        public int monsterGroup_id;
        public List<int> monsterids = new List<int>();
    }
    public class SceneInfoConfig
    {
        public int scene_id;
        public string scnen_name;
        public string scene_introduce;
        public int scene_type;
        public int map_id;
        public int scene_code;
        public int scene_counter;
        public int scene_power;
        public string scene_audio;
        public int scene_key; /*战斗场景序号*/
        public int scene_model1;
        public int scene_model2;
        public int scene_model3;
        public int monster_group1;
        public int monster_group2;
        public int monster_group3;
        public int drop1;
        /*怪物形象*/
        public string monster_icon;
        /*怪物等级*/
        public int monster_lv;
        /*怪物星级*/
        public int monster_quality;
        /*战术分*/
        public int tactical;
        /*金币数量*/
        public int golden;
        /*道具编号*/
        public int item_number;

        public List<int> monster_groups = new List<int>();
    }
    public class ItemDataConfig
    {
        /*道具编号*/
        public int itemID;
        /*道具名称*/
        public string itemName;
        /*道具类型 1.装备 2.技能 3.额外 4.消耗品 5决斗符 6.宝石 7星魂碎片 */
        public int itemType;
        /*等级*/
        public int itemLv;
        /*道具品质*/
        public int itemQuality;
        /*售卖价格*/
        public int ietmSale;

        public int itemPrice;
        /*道具价值*/
        public int ietmSuperior;
        /*基本道具价值*/
        public int itemBaseSuperior;
        /*道具Icon*/
        public string itemIcon;
        /*道具描述*/
        public string itemDes;
        /*道具能否堆叠*/
        public int itemMaxCount;
        /*实际数量*/
        public int itemCurrentCount;
        //购买花费类型  0金币  1优惠券
        public int buyPriceType;
        public int add_hpmax;
        public int add_physicalAttack;
        public int add_magicAttack;
        public int add_physicalDef;
        public int add_magicDef;
        public int add_hit;
        public int add_dodge;
        public int add_crit;
        public int add_toughness;
        public int add_attackspeed;
        public List<int> get_adv = new List<int>();
        public int is_refining;
    }

    public class ConsumablesConf
    {
        public int itemId;
        /*体力*/
        public int attribute1;
        /*经验*/
        public int attribute2;
        /*金币*/
        public int attribute3;
        /*宠物精元*/
        public int attribute4;
        /*宝石*/
        public int attribute5;
        /*星魂碎片*/
        public int attribute6;
        /*灵力*/
        public int attribute7;
    }

    public class PetCard
    {
        public int id;
        public int levle;
        public int beforeLevel;
        public int exp;
        public string name = string.Empty;
        public int maxHP;
        public int HP;
        public int maxMP;
        public int MP;
        public float physicalAttack = 1000;
        public float magicAttack = 200;
        public float physicalDef = 700;
        public float magicDef = 400;
        public List<int> skillList = new List<int>();

        public GameObject petCard;

        /// <summary>装备 
        /// 1手 2护 3靴 4宝器 </summary>
        public int[] equipArray = new int[4];
        /// <summary> 道具强化情况 与equipArray对应 </summary>
        public int[] equipStongArray = new int[4];

        //战斗力属性
        public float hit = 1;   //命中
        public float miss = 1;  //闪避
        public float crit = 1;  //暴击
        public float toughness = 1;  //韧性
        public int attackSpeed; //出手速度
        public int attackNum;//攻击目标
        public int standPos;//出生点位


        public string petIcon = string.Empty;//头像
        public string petModel = string.Empty;//模型

        /// <summary> 属性lv3克制调 </summary>
        public int quality;
        /// <summary> 属性类型 </summary>
        public int property;
        /// <summary> 使宠物升阶的道具ID </summary>
        public int grade;
        /// <summary> 进化宝石id </summary>
        public int petStoneId;
        public int petStoneNeedCount;
        /// <summary> 宠物战术值 </summary>
        public int tactical;
        /// <summary> 宠物类型 1战斗系 2补助系 </summary>
        public int type;
        /// <summary> 该宠物经验 </summary>
        public int addExp;
        /// <summary> 宠物描述 </summary>
        public string describe;

        public int initialMaxHp;
        public int shieldHp;
        public float initialPhyAtt;
        public float initialMagAtt;
        public float initialPhyDef;
        public float initialMagDef;
        public float initialHit;
        public float initialCrit;

        public List<int> addAttributeArray = new List<int>();

        public Dictionary<int, float> addEffect = new Dictionary<int, float>();

        public int starSoulId;
    }

    /// <summary>角色基础数据</summary>
    public class CharBaseData
    {
        public int user_id;
        /// <summary>角色名称 </summary>
        public string charName;
        public int charId;
        public int charLevel;
        public int charExp;
        public int charCouponCount;
        public int charGoldCoinCount;
        public int charPowerCount;
        public int charJob;
        public int charSex;
        //角色排名
        public int rank;
        //角色战术值
        public int tactical;
        //战斗胜利次数
        public int arenaWinCount;
        public int union_limit;
        //登录时间
        public string login_time;
        //VIP等级
        public int vip_level;
        //工会贡献度
        public int union_donate;

        //战力加成
        public int allUnionDonate;

        //工会建设点数
        public int unionBuild;
        /// <summary>
        /// 正义值
        /// </summary>
        public int justice_value;

        public string unionname;
    }
    public class AccountInfo
    {
        public Dictionary<int, int> itemAndCount = new Dictionary<int, int>();

        public int petAddExp;
        public int charAddExp;
        public int goldAdd;
        public int couponAdd;
    }

    public class TaskConfig
    {
        public int taskId;
        public int taskType;

        /// <summary> 强制下一步开启任务 </summary>
        public int forwardTaskId;
        public string taskDes;
        public int taskCharExp;
        public int taskGold;
        public int taskCoupon;
        public int taskPower;
        //任务需求开启等级
        public int taskNeedLv = 1;

        /// <summary> 任务奖励装备道具表 </summary>
        public Dictionary<int, int> equipReward = new Dictionary<int, int>();

        /// <summary>
        /// 达成的条件类型
        /// </summary>
        public int condition_type = 1000;
        /// <summary>
        /// 达成的条件需求
        /// </summary>
        public int condition_need;
        /// <summary>
        /// 达成的条件为多个时，计数该条件
        /// </summary>
        public int condition_count;

        public string taskName;
        public List<int> towardTaskId = new List<int>();
    }

    /// <summary>
    /// 道具模块id对应所需物品以及数量
    /// </summary>
    public class EquipItemConfig
    {
        public int equipItemId;
        public Dictionary<int, int> equipItemNeed = new Dictionary<int, int>();

        public int price;
    }

    /// <summary>
    /// 宠物品质需求
    /// </summary>
    public class QualityDemand
    {
        public int petType;
        public string petName;
        public List<int> qualityList1 = new List<int>();
        public List<int> qualityList2 = new List<int>();
        public List<int> qualityList3 = new List<int>();
        public List<int> qualityList4 = new List<int>();
        public List<int> qualityList5 = new List<int>();
        public List<int> qualityList6 = new List<int>();
        public List<int> qualityList7 = new List<int>();
        public List<int> qualityList9 = new List<int>();
        public List<int> qualityList8 = new List<int>();
        public List<int> qualityList10 = new List<int>();
    }

    /// <summary>
    /// 掉落配置
    /// </summary>
    public class DropConfig
    {
        public int drop_id;
        public int number;
        public Dictionary<int, int> drop_item = new Dictionary<int, int>();
    }

    /// <summary>
    /// 工会
    /// </summary>
    public class UnionConf
    {
        //工会id
        public int union_Id;
        //工会名称
        public string union_Name;
        //会长名称
        public string union_Cdr;
        //工会概要
        public string union_Notice;
        //工会Icon
        public string union_Icon;
        //当前成员
        public int union_CurreutMember;
        //最大成员
        public int uniom_MaxMember;
        //工会等级
        public int union_Lv;
        //工会建设点数
        public int union_Build;

        //工会探险怪物ID
        public int unionExpeditionMonsterId;
        //工会基地战怪物Id
        public int unionBaseWarBaseId;
        //工会战斗与之战斗Id
        public int unionBattleUnionId;
        //工会战斗与之战斗名称
        public string unionBattleUnionName = "0";
    }

    /// <summary>
    /// 邮件数据
    /// </summary>
    public class EmailConf
    {
        /// <summary>
        /// 邮件id
        /// </summary>
        public int email_Id;
        /// <summary>
        /// 邮件名称
        /// </summary>
        public string email_Name = string.Empty;
        /// <summary>
        /// 邮件内容
        /// </summary>
        public string email_Content =string.Empty;
        /// <summary>
        /// 邮件附加物品
        /// </summary>
        public Dictionary<int, int> email_Item = new Dictionary<int, int>();
        /// <summary>
        /// 邮件发送者ID
        /// </summary>
        public int send_CharId;
        /// <summary>
        /// 邮件发送者名称
        /// </summary>
        public string send_CharName = string.Empty;
        /// <summary>
        /// 邮件包含的贝里
        /// </summary>
        public int gold_Count;
        /// <summary>
        /// 邮件包含的魔仙
        /// </summary>
        public int coupon_Count;
        /// <summary>
        /// 邮件发送时间
        /// </summary>
        public string send_Time;
    }

    /// <summary>
    /// 属性相克配置表
    /// </summary>
    public class AddPetAttributeConf
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int add_id;
        /// <summary>
        /// 属性克制等级
        /// </summary>
        public string add_name;
        /// <summary>
        /// add_id...属性克制
        /// </summary>
        public int add_quality;
        /// <summary>
        /// 描述
        /// </summary>
        public string add_describe;
        /// <summary>
        /// 克制类型1
        /// </summary>
        public int main_pettype;
        /// <summary>
        /// 被克制类型2
        /// </summary>
        public int pet2_type;
        /// <summary>
        /// 被克制类型3
        /// </summary>
        public int pet1_type;
        /// <summary>
        /// 加成类型(1为战斗系被克制,2为补助系)
        /// </summary>
        public int add_type;
        /// <summary>
        /// 最大生命加成
        /// </summary>
        public float add_maxHp;
        /// <summary>
        /// 物理攻击加成
        /// </summary>
        public float add_physicalAttack;
        /// <summary>
        /// 魔法攻击加成
        /// </summary>
        public float add_magicAttack;
        /// <summary>
        /// 物理防御加成
        /// </summary>
        public float add_physicalDef;
        /// <summary>
        /// 魔法防御加成
        /// </summary>
        public float add_magicDef;
        /// <summary>
        /// 最大灵力
        /// </summary>
        public float add_maxMp;
        /// <summary>
        /// 命中
        /// </summary>
        public float add_hit;
        /// <summary>
        /// 格挡
        /// </summary>
        public float add_dodge;
        /// <summary>
        /// 暴击
        /// </summary>
        public float add_crit;
        /// <summary>
        /// 韧性
        /// </summary>
        public float add_toughness;
        /// <summary>
        /// 出手速度
        /// </summary>
        public float add_attackSpeed;
    }

    /// <summary>
    /// 过关斩将场景信息
    /// </summary>
    public class Sceneinfo_SectionTestConf
    {
        //场景id
        public int scene_id;
        //场景名字
        public string scene_name;
        //场景介绍
        public string scene_introduce;
        //场景类型
        public int scene_type;
        //地图id
        public int map_id;
        //角色经验
        public int char_exp;
        //宠物经验
        public int pet_exp;
        //金币数量
        public int golden;
        //战斗场景序号
        public int scene_code;
        //讨伐次数
        public int scene_counter;
        //起始行动结点
        public int scene_act;
        //场景钥匙
        public int scene_key;
        //场景音乐
        public string scene_audio;
        //道具编号
        public int item_number;
        //场景模型编号
        public int scene_model1;
        public int scene_model2;
        public int scene_model3;
            
        public List<int> monster_groups = new List<int>();
        public List<int> scene_models = new List<int>();
    }


    public class SectionTest_MapInfoConf
    {
        //地图编号
        public int map_id;
        //需求等级
        public int need_lv;
        //地图名称
        public string name;
        //地图描述
        public string describe;
        //地图背景名称
        public string background;

        public List<int> points = new List<int>();
        public List<int> boxs = new List<int>();
    }

    /// <summary>
    /// 挖矿场配置
    /// </summary>
    public class DiggingsConf
    {
        /// <summary>
        /// 矿场编号
        /// </summary>
        public int diggings_id;
        /// <summary>
        /// 矿场大小
        /// </summary>
        public int diggings_size;
        /// <summary>
        /// 矿产类型（铜 银 金）
        /// </summary>
        public int diggings_type;
        /// <summary>
        /// 矿场等级需求
        /// </summary>
        public int diggings_charlv;
        /// <summary>
        /// 矿场可采储量
        /// </summary>
        public int max_resource;
        /// <summary>
        /// 储量产出效率
        /// </summary>
        public int resource_output;
    }

    public class DiggingsScerchGoldConf
    {
        /// <summary>
        /// 重置次数
        /// </summary>
        public int scerch_id;
        /// <summary>
        /// 可掠夺次数
        /// </summary>
        public int plunder_count;
        /// <summary>
        /// 搜寻花费
        /// </summary>
        public int scerch_cost;
    }
    /// <summary>
    /// 掠夺角色信息
    /// </summary>
    public class PlunderCharInfo
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public int char_id;
        /// <summary>
        /// 玩家可以被掠夺的金币数量
        /// </summary>
        public int canGetGold;
        /// <summary>
        /// 掠夺玩家对玩家所在帮派贡献贡献度
        /// </summary>
        public int againstUnion;
        /// <summary>
        /// 掠夺玩家被掠夺玩家采矿场对自身的贡献
        /// </summary>
        public int againstChar;
        /// <summary>
        /// 掠夺玩家能获得的魔仙
        /// </summary>
        public int getSpar;
        /// <summary>
        /// 掠夺玩家能获得的帮派贡献度
        /// </summary>
        public int getUnionDonate;
        /// <summary>
        /// 玩家出战宠物ID
        /// </summary>
        public int[] defenders = new int[3];
    }

    /// <summary>
    /// 掠位攻防日志
    /// </summary>
    public class DefendLogInfo
    {
        /// <summary>
        /// 记录ID
        /// </summary>
        public int record_id;
        /// <summary>
        /// 发动者
        /// </summary>
        public int attack_char;

        public int attack_lv;
        /// <summary>
        /// 发动者名称
        /// </summary>
        public string attack_name;
        /// <summary>
        /// 防御者
        /// </summary>
        public int defend_char;
        /// <summary>
        /// 防御者名称
        /// </summary>
        public string defend_name;
        /// <summary>
        /// 发动时间
        /// </summary>
        public string attack_time;
        /// <summary>
        /// 发动结果
        /// </summary>
        public int attack_result;
        /// <summary>
        /// 发动者捞到的金币
        /// </summary>
        public int attack_getGold;
        /// <summary>
        /// 发动者捞到的魔仙值
        /// </summary>
        public int attack_getSpar;
        /// <summary>
        /// 发动者捞到的帮派贡献值
        /// </summary>
        public int attack_getDonate;
        /// <summary>
        /// 所在地掠位Id
        /// </summary>
        public int diggingId;

        public string attack_union_name = string.Empty;
    }

    /// <summary>
    /// 强化消耗倍率
    /// </summary>
    public class ItemStrongConf
    {
        public int strong_grade;
        //成功概率
        public float strong_prob;
        public float cost_rate;
        public float add_rate;
    }

    /// <summary>
    /// vip特权表
    /// </summary>
    public class VipPrivilegeConf
    {
        public int vip_lv;
        public int need_rmb;
        public int sweep_coupon;
        public int powerCount;
        public int goldCount;
        public int freeGoldCount;
        public int freePowerCount;
        public int item_bag;
        public int add_rewardCount;
        public int add_arenaCount;
        public int add_diggingsCount;
        public int add_coolpetnum;
        public int insurance;
        public List<int> add_boxing = new List<int>();
    }

    /// <summary>
    /// VIP礼包物品
    /// </summary>
    public class VipItemBagConf
    {
        /// <summary>
        /// 可获得VIP等级
        /// </summary>
        public int item_id;
        public int accessory1;
        public int accessory2;
        /// <summary>
        /// 道具编号
        /// </summary>
        public Dictionary<int, int> itemAndCount = new Dictionary<int, int>();
    }

    public class SignInfo
    {
        public int mon_id;
        public int item_id;
        public int item_num;
        public int is_vip;
        public int cost;
    }
    /// <summary>
    /// 商城数据
    /// </summary>
    public class MallConf
    {
        public int mall_id;
        public string mall_name;
        public string icon;
        public int isrecommend;
        public int need_rmb;
        public string describe;
        public int coupon;
        public int gift;

    }

    /// <summary>
    /// 获得贝里与灵力
    /// </summary>
    public class AddGoldPowerConf
    {
        /// <summary>
        /// 购买次数
        /// </summary>
        public int addCount;
        /// <summary>
        /// 购买灵力所需的魔仙
        /// </summary>
        public int addPowerNeedCoupon;
        /// <summary>
        /// 购买贝里所需魔仙
        /// </summary>
        public int addGoldNeedCoupon;
        /// <summary>
        /// 购买获得金币
        /// </summary>
        public int getGold;
        /// <summary>
        /// 购买获得灵力
        /// </summary>
        public int getPower;
    }

    /// <summary>
    /// 服务器配置
    /// </summary>
    public class ServerListData
    {
        /// <summary>
        /// 服务器id
        /// </summary>
        public int serverId;
        /// <summary>
        /// 服务器名称
        /// </summary>
        public string serverName;
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string serverIp;
        /// <summary>
        /// 区服端口
        /// </summary>
        public int serverPort;
        /// <summary>
        /// 服务器连接状态 0维护 1火爆 2流畅
        /// </summary>
        public int serverState;
        /// <summary>
        /// 服务器类型
        /// </summary>
        public int serverNum;
        /// <summary>
        /// 服务器实际连接数
        /// </summary>
        public int serverRealNum;
        /// <summary>
        /// 客户端版本号
        /// </summary>
        public int version;
    }

    /// <summary>
    /// 自动战斗指引
    /// </summary>
    public class GuideConf
    {
        /// <summary>
        /// 指引Id
        /// </summary>
        public int guideNum;
        /// <summary>
        /// 指引描述
        /// </summary>
        public string guideDescribe;
    }

    public class FunctionState
    {
        public int bagState;
        public int emailState;
        public int taskState;
        public int acticityState;
        public int petState;
        public int unionState;
        public int diggingState;
        public int shopState;
    }

    public class ShopConf
    {
        public int good_id;
        public int price_type;
        public int item_id;
        public int price;
        public int number; 
    }

    /// <summary>
    /// 工会活动怪物表
    /// </summary>
    public class UnionActivityMonsterConf
    {
        /// <summary>
        /// 怪物ID
        /// </summary>
        public int monsterId;
         /// <summary>
        /// 需求工会等级
        /// </summary>
        public int needUnionLv;
        /// <summary>
        /// 怪物类型 1探险 2据点战
        /// </summary>
        public int monsterType;
        /// <summary>
        /// 胜利掉落
        /// </summary>
        public int win_drop;
        /// <summary>
        /// 失败掉落
        /// </summary>
        public int defeat_drop;
    }

    /// <summary>
    /// 工会活动用时配置
    /// </summary>
    public class UnionActivityStartTimeConf
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public int activityId;
        /// <summary>
        /// 活动类型
        /// </summary>
        public int activityType;
        /// <summary>
        /// 活动时长分钟为单位
        /// </summary>
        public int activityTime;
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activityName;
        /// <summary>
        /// 活动描述
        /// </summary>
        public string activityDescribe;
    }

    /// <summary>
    /// 工会活动报告
    /// </summary>
    public class UnionActivityReport
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public int uid;
        /// <summary>
        /// 活动ID
        /// </summary>
        public int activityId;
        /// <summary>
        /// 是否胜利
        /// </summary>
        public int isWin;
        /// <summary>
        /// 战术分
        /// </summary>
        public int unionTactical;
        /// <summary>
        /// 怪物ID
        /// </summary>
        public int monsterId;
        /// <summary>
        /// 过关结点
        /// </summary>
        public int lastBlood;
        /// <summary>
        /// 点位Id
        /// </summary>
        public int pointId;

        /// <summary>
        /// 工会ID
        /// </summary>
        public int union_Id;

        public List<string> firstAttack = new List<string>();
        public List<string> loseBlood = new List<string>();
        public List<CharBaseData> unionCharList = new List<CharBaseData>();
    }

    /// <summary>
    /// 基地战信息
    /// </summary>
    public class UnionBaseWarConf
    {
        /// <summary>
        /// 基地ID
        /// </summary>
        public int uid;
        /// <summary>
        /// 基地名称
        /// </summary>
        public string baseWarName;
        /// <summary>
        /// 基地介绍
        /// </summary>
        public string baseWarDescribe;
        /// <summary>
        /// 基地Icon
        /// </summary>
        public string icon;
        /// <summary>
        /// 怪物ID
        /// </summary>
        public int monsterId;
        /// <summary>
        /// 所属工会名称
        /// </summary>
        public string ownUnionName = "0";
    }

    /// <summary>
    /// 工会基础设施
    /// </summary>
    public class UnionBuildingConf
    {
        public int buildType_id;
        public string buildName;
        public string buildDescribe;
        public string buildIcon;
        public int needLv;
    }

    /// <summary>
    /// 工会基础设施等级
    /// </summary>
    public class UnionBuildingLvConf
    {
        /// <summary>
        /// 据点ID
        /// </summary>
        public int buildUid;
        public int buildType_id;
        public int buildLv;
        /// <summary>
        /// 需求建设点数
        /// </summary>
        public int buildNeedExp;
        /// <summary>
        /// 当前建设点数
        /// </summary>
        public int buildCurrentExp;
        /// <summary>
        /// 刺激消费增益倍数
        /// </summary>
        public float buildEncourage;
        /// <summary>
        /// 资源仓库材料道具ID
        /// </summary>
        public List<int> buildNeedItemList = new List<int>();
        /// <summary>
        /// 资源仓库升级加成
        /// </summary>
        public List<int> buildNeedItemExpList = new List<int>();
        /// <summary>
        /// 金币围攻工会
        /// </summary>
        public int outPutGold;
        /// <summary>
        /// 优惠券围攻工会
        /// </summary>
        public int outPutCoupon;
        /// <summary>
        /// 公会驻地生成宠物加成属性
        /// </summary>
        public int hpMax;
        public int physicalAttack;
        public int magicAttack;
        public int physicalDef;
        public int magicDef;
        public int hit;
        public int toughness;
        public int attackSpeed;
        public int miss;
        public int crit;
        /// <summary>
        /// 据点战术分
        /// </summary>
        public int tactical;

        public int unionBuildingDefenderTactical;
        /// <summary>
        /// 返回话语 是否贡献
        /// </summary>
        public string isHaveDonate = "0";
    }

    /// <summary>
    /// 公会探险与据点掉落表
    /// </summary>
    public class UnionDropConf
    {
        /// <summary>
        /// 每个怪物掉落多少金币优惠券和贡献度
        /// </summary>
        public int scene_id;
        public int gold;
        public int coupon;
        public int donate;
        /// <summary>
        /// 每个怪物需求工会等级 用以下掉落概率与怪物数量的值应该为1
        /// </summary>
        public List<int> dropList = new List<int>();

    }

    /// <summary>
    /// 限时活动数据
    /// </summary>
    public class FestivalActivityConf
    {
        /// <summary>
        /// 活动编号
        /// </summary>
        public int activity_id;
        /// <summary>
        /// 活动名称
        /// </summary>
        public string activity_name;
        /// <summary>
        /// 活动标题
        /// </summary>
        public string activity_title;
        /// <summary>
        /// 活动类型
        /// </summary>
        public int activity_type;
        /// <summary>
        /// 活动描述
        /// </summary>
        public string introduce;
        /// <summary>
        /// 需求类型
        /// </summary>
        public int condition_type;
        /// <summary>
        /// 需求条件
        /// </summary>
        public int condition_count;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public string endTime;
        /// <summary>
        /// 类型 节期数据/每日/一次
        /// </summary>
        public string timeType;
        /// <summary>
        /// 连续天数
        /// </summary>
        public int buytime;
        /// <summary>
        /// 需求VIP等级
        /// </summary>
        public int vip_lv;
        /// <summary>
        /// 节期识别码 局部的雨露均沾还是全局的
        /// </summary>
        public int type;
        /// <summary>
        /// 道具编号
        /// </summary>
        public Dictionary<int, int> activityItemAndCount = new Dictionary<int, int>();
    }

    public class ActivityGuideConf
    {
        public int activity_id;
        public string activity_title;
        public string introduce;
        public string rewardIntroduce;
        public int openLv;
        public List<string> activity_type = new List<string>();
    }

    public class UnionBattleRecordConf
    {
        /// <summary>
        /// 工会记录编号
        /// </summary>
        public int id;
        /// <summary>
        /// 对方工会名称
        /// </summary>
        public string unionName;
        /// <summary>
        /// 金币数量
        /// </summary>
        public int gold;
        /// <summary>
        /// 胜利结果1   失败结果2
        /// </summary>
        public int result;
    }

    public class BoxingMatchConf
    {
        /// <summary>
        /// 竞技场分类
        /// </summary>
        public int type_id;
        /// <summary>
        /// 进入价格
        /// </summary>
        public int go_price;
        /// <summary>
        /// 进入支付类型1魔仙2贝里
        /// </summary>
        public int go_type;
        /// <summary>
        /// 获得的类型1魔仙2贝里
        /// </summary>
        public int earning_type;
        /// <summary>
        /// 获得的价格
        /// </summary>
        public int earning;
        /// <summary>
        /// 进入需求等级
        /// </summary>
        public int into_lv;
        /// <summary>
        /// 可进入参赛人数
        /// </summary>
        public int num;
    }

    /// <summary>
    /// 星魂配置
    /// </summary>
    public class StarSoulConf
    {
        /// <summary>
        /// 星魂编号
        /// </summary>
        public int soul_id;
        /// <summary>
        /// 星魂名称
        /// </summary>
        public string soul_name;
        /// <summary>
        /// 升级花费类型
        /// </summary>
        public int cost_type;
        /// <summary>
        /// 花费数量
        /// </summary>
        public int cost_num;
        /// <summary>
        /// 获得经验
        /// </summary>
        public int get_exp;
        /// <summary>
        /// 星魂等级
        /// </summary>
        public int soul_lv;

        public List<int> pots = new List<int>();
    }

    /// <summary>
    /// 星魂属性
    /// </summary>
    public class StarSoulPotConf
    {
        /// <summary>
        /// 星魂属性编号
        /// </summary>
        public int pot_id;
        /// <summary>
        /// 星魂属性名称
        /// </summary>
        public string pot_name;
        /// <summary>
        /// 星魂属性描述
        /// </summary>
        public string pot_intro;
        /// <summary>
        /// 升级需求经验
        /// </summary>
        public int need_exp;
        /// <summary>
        /// 属性最大血量增加
        /// </summary>
        public int add_hpmax;
        /// <summary>
        /// 属性物理攻击增加
        /// </summary>
        public int add_physicalAttack;
        /// <summary>
        /// 属性魔法攻击增加
        /// </summary>
        public int add_magicAttack;
        /// <summary>
        /// 属性物理防御增加
        /// </summary>
        public int add_physicalDef;
        /// <summary>
        /// 属性魔法防御增加
        /// </summary>
        public int add_magicDef;
        /// <summary>
        /// 属性命中增加
        /// </summary>
        public int add_hit;
        /// <summary>
        /// 属性闪避增加
        /// </summary>
        public int add_dodge;
        /// <summary>
        /// 属性暴击增加
        /// </summary>
        public int add_crit;
        /// <summary>
        /// 属性韧性增加
        /// </summary>
        public int add_toughness;
        /// <summary>
        /// 属性出手速度增加
        /// </summary>
        public int add_attackspeed;
    }

    /// <summary>
    /// 角色拥有的星魂
    /// </summary>
    public class StarSoulStudyConf
    {
        public int soul_id;
        public string soul_name;
        public int soul_lv;
        public int soul_property;
        public string soul_icon;
        public int need_exp;
        public int add_hpmax;
        public int add_physicalAttack;
        public int add_magicAttack;
        public int add_physicalDef;
        public int add_magicDef;
        public int add_hit;
        public int add_dodge;
        public int add_crit;
        public int add_toughness;
        public int add_attackspeed;
        public string magic_id;
    }

    /// <summary>
    /// 强者崛起
    /// </summary>
    public class ExcitationConf
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public int char_id;
        /// <summary>
        /// 玩家角色名称
        /// </summary>
        public string char_name;
        /// <summary>
        /// 玩家职业
        /// </summary>
        public int char_job;
        /// <summary>
        /// 玩家性别
        /// </summary>
        public int char_sex;
        /// <summary>
        /// 玩家Vip
        /// </summary>
        public int char_vip;
        /// <summary>
        /// 玩家等级
        /// </summary>
        public int char_level;
        /// <summary>
        /// 玩家战术分
        /// </summary>
        public int char_tactical;
        /// <summary>
        /// 玩家战绩
        /// </summary>
        public int char_battle_count;
        /// <summary>
        /// 竞猜数量
        /// </summary>
        public int char_count;
        /// <summary>
        /// 赔率
        /// </summary>
        public int char_odds;
        /// <summary>
        /// 下注数量
        /// </summary>
        public int char_bet_count;
        /// <summary>
        /// 玩家下注的数量
        /// </summary>
        public int myBetCount;
    }

    /// <summary>
    /// 宠物格斗场颁奖数据
    /// </summary>
    public class PetBattleConf
    {
        public int uid;
        public int char1;
        public int char2;
        public string name1;
        public string name2;
        public int rank1;
        public int rank2;
    }

    /// <summary>
    /// 通知
    /// </summary>
    public class ActivityNoticeConf
    {
        public int notice_id;
        public string title;
        public string describe;
        public string image_name;
    }

}
