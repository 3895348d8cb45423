using System.Collections.Generic;
using System;
using _BaseData;

[Serializable]
public class BattleInfo
{
    /// <summary>
    /// 技能ID
    /// </summary>
    public int skill_ID;
    /// <summary>
    /// 动作是否结束
    /// </summary>
    public int isOver;
    /// <summary>
    /// 胜利
    /// </summary>
    public int win;
    /// <summary>
    /// 攻击者当前血量
    /// </summary>
    public int attackCurrentHp;
    /// <summary>
    /// 节点状态
    /// </summary>
    public int nodeIsOver;
    /// <summary>
    /// 行动次数
    /// </summary>
    public int roundCount;
    /// <summary>
    /// buff计算血量
    /// </summary>
    public int buff_hp;
    /// <summary>
    /// 攻击者索引
    /// </summary>
    public int attack_Pos = -1;
    /// <summary>
    /// 防御者索引
    /// </summary>
    public List<int> defender_Pos = new List<int>();
    /// <summary>
    /// 掉血
    /// </summary>
    public List<int> hurt_HP = new List<int>();
    /// <summary>
    /// 死亡
    /// </summary>
    public List<int> dead = new List<int>();
    /// <summary>
    /// 命中
    /// </summary>
    public List<int> isHit = new List<int>();
    /// <summary>
    /// 暴击
    /// </summary>
    public List<int> isCrit = new List<int>();
    /// <summary>
    /// 防御者血量
    /// </summary>
    public List<int> currentHP = new List<int>();
    /// <summary>
    /// 受招效果
    /// </summary>
    public List<int> effect_pos = new List<int>();
    /// <summary>
    /// 防御者受招buff效果
    /// </summary>
    public List<EffectList> defenderEffect = new List<EffectList>();
}
