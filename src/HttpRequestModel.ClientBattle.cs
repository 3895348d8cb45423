/*
 * Simulates a battle on the client and records every action as a BattleInfo in the player's
 * allBattleInfo, then sends WaitForBattleResultCompleteController. WaitForBattleResult puts my
 * pets in slots 0-5, loads each enemy group into slots 6-11 in turn, and runs up to 20 rounds per
 * group in which living pets act in attack-speed order. Attack resolves one action, lowering or
 * raising HP on the shared slot cards directly, so damage carries over between rounds and from one
 * group to the next. Alive lists the living slot indices of one side and decides both targets and
 * when a fight ends.
 */
using System.Collections.Generic;
using UnityEngine;
using _BaseData;
using _BaseConfig;

public partial class HttpRequestModel : MonoBehaviour
{
    /// <summary>
    /// 客户端计算战斗: slots as PlayBattleMagicView.BattleMagicStart lays them out (0-5 mine, 6-11 the enemy group),
    /// each round every living pet acts by attack speed, adventure groups follow one another.
    /// </summary>
    void WaitForBattleResult()
    {
        MainPlayer player = MainPlayer.mainPlayer;
        // Group1 is always fought; only an adventure battle adds groups 2 and 3.
        List<PetCard[,]> groups = new List<PetCard[,]> { player.heBattlePetCard_Group1 };
        if (player.currentBattleType == battleType.Adventure)
        {
            groups.Add(player.heBattlePetCard_Group2);
            groups.Add(player.heBattlePetCard_Group3);
        }
        PetCard[] slots = new PetCard[12];
        int[] actions = new int[12];
        for (int i = 0; i < 3; i++)
        {
            // Row 1 of my formation fills slots 0-2 and row 0 fills slots 3-5.
            slots[i] = player.myBattlePetCard[1, i];
            slots[i + 3] = player.myBattlePetCard[0, i];
        }
        player.allBattleInfo.Clear();
        BattleInfo info = null;
        foreach (PetCard[,] group in groups)
        {
            // Before each group after the first, the fight stops if the previous group still has a
            // living pet (it was not beaten within 20 rounds) or if my side is wiped out. On the
            // first pass the enemy slots are still null, so Alive(slots, 6) is empty.
            if (Alive(slots, 6).Count > 0 || Alive(slots, 0).Count == 0)
            {
                break;
            }
            for (int i = 0; i < 3; i++)
            {
                slots[i + 6] = group[0, i];
                slots[i + 9] = group[1, i];
                // Only the new enemies' action counters restart, so each of them opens with its
                // first skill, while my pets keep rotating skills from where the last group left
                // off.
                actions[i + 6] = actions[i + 9] = 0;
            }
            for (int round = 1; round <= 20 && Alive(slots, 0).Count > 0 && Alive(slots, 6).Count > 0; round++)
            {
                List<int> order = Alive(slots, 0);
                order.AddRange(Alive(slots, 6));
                // Higher attackSpeed acts first and ties go to the lower slot index: with speeds
                // slot 2 = 5, slot 7 = 5 and slot 0 = 3, the order is 2, 7, 0.
                order.Sort((a, b) => slots[a].attackSpeed != slots[b].attackSpeed ? slots[b].attackSpeed - slots[a].attackSpeed : a - b);
                foreach (int attacker in order)
                {
                    // The order is fixed at the start of the round, so a pet killed earlier in it
                    // is skipped here, and the round ends early once a side is empty.
                    if (slots[attacker].HP > 0 && Alive(slots, 0).Count > 0 && Alive(slots, 6).Count > 0)
                    {
                        // The counter is read and then incremented, so a pet's first action uses
                        // skill index 0.
                        info = Attack(slots, attacker, actions[attacker]++);
                        info.roundCount = round;
                        // Keys run 0, 1, 2, ... in the order actions happen, across all groups.
                        player.allBattleInfo.Add(player.allBattleInfo.Count, info);
                    }
                }
            }
            // info is still null if no action has been recorded yet.
            if (info != null)
            {
                info.nodeIsOver = 1;
            }
        }
        // A win needs my side alive and the enemy side empty; running out of 20 rounds with both
        // sides alive counts as a loss.
        player.isBattleWinOrFail = Alive(slots, 0).Count > 0 && Alive(slots, 6).Count == 0 ? 1 : 0;
        if (info != null)
        {
            info.isOver = 1;
            info.win = player.isBattleWinOrFail;
        }
        gameObject.SendMessage("WaitForBattleResultCompleteController");
    }

    /// <summary>
    /// side is 0 for my slots or 6 for the enemy's; the six slots from there are scanned in index
    /// order, and empty slots are skipped.
    /// </summary>
    static List<int> Alive(PetCard[] slots, int side)
    {
        List<int> alive = new List<int>();
        for (int i = side; i < side + 6; i++)
        {
            if (slots[i] != null && slots[i].HP > 0)
            {
                alive.Add(i);
            }
        }
        return alive;
    }

    /// <summary>
    /// One action: the pet's skills in turn (27010101 普通攻击 first), targets by the skill's usage and shape,
    /// hit vs dodge, crit vs toughness, damage = attack - defence (physical for 普通攻击, magic otherwise).
    /// </summary>
    static BattleInfo Attack(PetCard[] slots, int attacker, int count)
    {
        PetCard pet = slots[attacker];
        BattleInfo info = new BattleInfo();
        info.attack_Pos = attacker;
        // Skills rotate by action count: with skillList [a, b, c], count 4 picks index 1, so b.
        info.skill_ID = pet.skillList.Count > 0 ? pet.skillList[count % pet.skillList.Count] : 27010101;
        MwSkillTemplate skill = GameData.DictSkillTemplate.ContainsKey(info.skill_ID) ? GameData.DictSkillTemplate[info.skill_ID] : null;
        // A skill id missing from DictSkillTemplate leaves skill null, which makes the action
        // harmful and single-target.
        bool beneficial = skill != null && (skill.UsageType == eUsageType.RangeBeneficial || skill.UsageType == eUsageType.SingleBeneficial);
        bool all = skill != null && (skill.TargetParam is MwEffectTargetCircle || skill.UsageType == eUsageType.RangeBeneficial);
        bool fan = skill != null && skill.TargetParam is MwEffectTargetFan;
        bool arrow = skill != null && skill.TargetParam is MwEffectTargetArrow;
        // A beneficial skill targets the attacker's own side and a harmful one the other side:
        // attacker 8 with a harmful skill gives (false == false), so side 0.
        List<int> side = Alive(slots, (attacker < 6) == beneficial ? 0 : 6);
        foreach (int target in side)
        {
            // side[0] is the lowest living index; fan also hits its column (index % 3) and arrow
            // its row (index / 3). With side[0] = 7, fan hits 7 and 10 and arrow hits 6, 7 and 8.
            if (!(all || target == side[0] || fan && target % 3 == side[0] % 3 || arrow && target / 3 == side[0] / 3))
            {
                continue;
            }
            PetCard defender = slots[target];
            // Hit chance is hit / (hit + miss): hit 80 and miss 20 give 80%. If both are 0 the
            // product is 0 and the hit always lands.
            bool hit = beneficial || Random.value * (pet.hit + defender.miss) <= pet.hit;
            bool crit = hit && !beneficial && Random.value * (pet.crit + defender.toughness) < pet.crit;
            // Healing is capped at the missing HP. Damage is attack minus defence, floored at 0
            // and doubled on a crit: 50 - 30 = 20, or -40 on a crit.
            int change = beneficial ? Mathf.Min((int)pet.magicAttack, defender.maxHP - defender.HP)
                : !hit ? 0
                : -(int)Mathf.Max(0, info.skill_ID == 27010101 ? pet.physicalAttack - defender.physicalDef : pet.magicAttack - defender.magicDef) * (crit ? 2 : 1);
            defender.HP = Mathf.Max(0, defender.HP + change);
            info.defender_Pos.Add(target);
            info.hurt_HP.Add(change);
            info.isHit.Add(hit ? 1 : 0);
            info.isCrit.Add(crit ? 1 : 0);
            info.dead.Add(defender.HP == 0 ? 1 : 0);
            info.currentHP.Add(defender.HP);
        }
        // Read after the targets are resolved, so it includes a heal the attacker gave itself.
        info.attackCurrentHp = pet.HP;
        return info;
    }
}
