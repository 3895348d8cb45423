/*
 * Classes shaped for XmlSerializer that hold skill, magic and effect configuration. Each ArrayOf
 * type is a root that wraps one list. The three static dictionaries in GameData hold loaded
 * entries under an int key, are shared by the whole process and start empty. XmlInclude marks let
 * the serializer read a subclass wherever the declared type is object or a base class, picked by
 * the element's xsi:type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace _BaseConfig
{
    /// <summary>
    /// 技能、魔法、效果配置表（由 XmlSerializer 读入）
    /// </summary>
    public class GameData
    {
        public static Dictionary<int, MwSkillTemplate> DictSkillTemplate = new Dictionary<int, MwSkillTemplate>();
        public static Dictionary<int, MagicData> Dict_MagicID = new Dictionary<int, MagicData>();
        public static Dictionary<int, MwEffectTemplate> DictEffectTemplate = new Dictionary<int, MwEffectTemplate>();
    }

    /// <summary> 0 (left out of the XML) is any other usage, e.g. a harmful skill </summary>
    public enum eUsageType
    {
        RangeBeneficial = 1,
        SingleBeneficial = 2
    }

    public class ArrayOfMwSkillTemplate
    {
        /// <summary>
        /// XmlSerializer maps this list to an element named MwSkillTemplateArray, with one
        /// MwSkillTemplate element per item.
        /// </summary>
        public List<MwSkillTemplate> MwSkillTemplateArray = new List<MwSkillTemplate>();
    }
    [XmlInclude(typeof(MwEffectTargetCircle)), XmlInclude(typeof(MwEffectTargetFan)), XmlInclude(typeof(MwEffectTargetArrow))]
    public class MwSkillTemplate
    {
        public int SkillId;
        public string Icon1;
        public string SkillName;
        public string SkillDescription;
        public int MagicID;
        public eUsageType UsageType;
        /// <summary>
        /// Declared as object, so the XML picks one of the three target classes named in XmlInclude
        /// through xsi:type.
        /// </summary>
        public object TargetParam;
    }
    public class MwEffectTargetCircle { }
    public class MwEffectTargetFan { }
    public class MwEffectTargetArrow { }

    public class ArrayOfMagicData
    {
        public List<MagicData> MagicDataArray = new List<MagicData>();
    }
    public class MagicData
    {
        public int MagicID;
        /// <summary>
        /// Set here so that a magic whose XML leaves out an animator still has an empty one rather
        /// than null.
        /// </summary>
        public MagicAnimator ConjureAnimator = new MagicAnimator();
        public MagicAnimator DoomAnimator = new MagicAnimator();
        public MagicAnimator DamageAnimator = new MagicAnimator();
    }
    public class MagicAnimator
    {
        public List<MagicEffect> Effects = new List<MagicEffect>();
    }
    [XmlInclude(typeof(MagicEffect_Target)), XmlInclude(typeof(MagicEffect_Linearity)), XmlInclude(typeof(MagicEffect_Attach))]
    public class MagicEffect
    {
        public float DelayTime;
        public string FileName;
        public float LifeTime;
    }
    public class MagicEffect_Target : MagicEffect { }
    public class MagicEffect_Linearity : MagicEffect { }
    public class MagicEffect_Attach : MagicEffect { }

    public class ArrayOfMwEffectTemplate
    {
        public List<MwEffectTemplate> MwEffectTemplateArray = new List<MwEffectTemplate>();
    }
    public class MwEffectTemplate
    {
        public int EffectId;
        public string EffectIcon;
    }
}
