/*
 * Fills one union skill row from a building config and its per-level config and returns the
 * level-up button. The button is named with the building type id so its click handler can tell
 * which skill to upgrade. The row shows the name and icon, the level next to the name, one
 * stat-bonus line and the experience needed.
 */
using UnityEngine;
using _BaseData;

public class InitUnionSkillPetView : MonoBehaviour {
    public UISprite quality;
    public UISprite icon;
    public UILabel lv;
    public UILabel name;
    public UILabel describe;
    public UILabel needExp;
    public UIButton levelUpButton;

    public UIButton InitSkillPet ( UnionBuildingLvConf skillLvInfo , UnionBuildingConf skillInfo , int skillLevel ) {

        name.text = skillInfo.buildName;
        icon.spriteName = skillInfo.buildIcon;
        lv.text = "Lv." + skillLvInfo.buildLv.ToString ();
        // Level 10 is treated as the cap. Only the skillLevel argument is checked here, not
        // skillLvInfo.buildLv, which supplies the displayed number.
        if ( skillLevel == 10 ) {
            lv.text += "    [ff3514](已满级)[-]";
        }
        // Puts the level label 15 units past the name label's right edge and forces z to 0.
        lv.transform.localPosition = new Vector3 ( name.transform.localPosition.x + name.width + 15 , lv.transform.localPosition.y , 0 );

        // Each check below assigns describe.text as the description prefix plus one stat written
        // "+value" and a newline. A zero stat is skipped, and if every stat is zero describe.text
        // keeps whatever text it had before.
        if ( skillLvInfo.physicalAttack != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "物理攻击 :[-][0cff00]+" + skillLvInfo.physicalAttack + "\n";
        }
        if ( skillLvInfo.physicalDef != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "物理防御 :[-][0cff00]+" + skillLvInfo.physicalDef + "\n";
        }
        if ( skillLvInfo.magicAttack != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "魔法攻击 :[-][0cff00]+" + skillLvInfo.magicAttack + "\n";
        }
        if ( skillLvInfo.magicDef != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "魔法防御 :[-][0cff00]+" + skillLvInfo.magicDef + "\n";
        }
        if ( skillLvInfo.hpMax != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "血量上限 :[-][0cff00]+" + skillLvInfo.hpMax + "\n";
        }
        if ( skillLvInfo.hit != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "命中 :[-][0cff00]+" + skillLvInfo.hit + "\n";
        }
        if ( skillLvInfo.miss != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "闪避 :[-][0cff00]+" + skillLvInfo.miss + "\n";
        }
        if ( skillLvInfo.crit != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "暴击 :[-][0cff00]+" + skillLvInfo.crit + "\n";
        }
        if ( skillLvInfo.toughness != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "韧性 :[-][0cff00]+" + skillLvInfo.toughness + "\n";
        }
        if ( skillLvInfo.tactical != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "战斗力 :[-][0cff00]+" + skillLvInfo.tactical + "\n";
        }
        if ( skillLvInfo.attackSpeed != 0 ) {
            describe.text = "[67350b]" + skillInfo.buildDescribe + "攻击速度 :[-][0cff00]+" + skillLvInfo.attackSpeed + "\n";
        }

        // The experience needed is taken straight from the level entry.
        needExp.text = skillLvInfo.buildNeedExp.ToString ();

        // The button name carries the building type id for whoever handles the click.
        levelUpButton.name = skillInfo.buildType_id.ToString ();

        return levelUpButton;
    }
}
