/*
 * Game-wide enums. Except in TaskType and moneyType, members take the default values 0, 1, 2 and
 * so on in declared order. Moving or inserting a member therefore changes the number of every
 * member after it.
 */
namespace _BaseData
{
    public enum AddGoldOrPowerType
    {
        gold,
        power,
        reward,
        diggings
    }

    public enum ArenaIsOpenOrRefresh
    {
        Open,
        RefreshColdTime,
        RefreshMatch
    }

    public enum BoxIsOnce
    {
        Once,
        Ten
    }
    public enum CallOrAddGradeState
    {
        Call,
        AddGrade
    }
    public enum FestivalActivityType
    {
        FestivalActivity,
        Achievements
    }

    /// <summary>
    /// Normal is 0, which is also the default value of this enum.
    /// </summary>
    public enum HttpConnectType
    {
        Normal,
        refreshShop,
        refreshArenaColdTime,
        refreshRewardColdTime,
        disConnection,
        changeUnionLimit,
        dissolveUnion,
        quitApp,
        powerItemUseConfirmed,
        betConfirm
    }

    public enum SaleType
    {
        GoldType,
        SparType
    }

    public enum ShopType
    {
        NormalShop,
        UnionShop,
        SparShop
    }

    public enum TaskOrAcitve
    {
        task,
        acitve
    }

    public enum TaskType
    {
        TaskChain = 1000 // assumed; task_type 3000 marks activities (TaskView.cs)
    }

    public enum battleType
    {
        Arena,
        Adventure,
        Reward,
        SectionTest,
        BlunderAttack,
        BoxingMatch,
        PetBattle
    }

    public enum moneyType
    {
        /// <summary>
        /// Fixed values, so reordering these members leaves their numbers as they are.
        /// </summary>
        Coupon = 0,
        GoldCoin = 1,
        Power = 2
    }
    public enum unionSaveMonsterType
    {
        BaseWar,
        Expedition
    }
}
