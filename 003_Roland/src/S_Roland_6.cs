/*
 * S_Roland_6 works as a three-step chain: using it adds a temporary S_Roland_6_Plus_0 to the ally
 * team, and using that adds S_Roland_6_Plus_1, which adds nothing further and carries 50
 * penetration. Each step's DamageChange looks for the B_Roland_6_T marker on the target. If the
 * marker is there, it sets 10 crit, 25 crit damage and percent damage of 25, or 15 on the last
 * step; otherwise it zeroes them. Damage itself is returned unchanged, so the bonuses act only
 * through the stat fields.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;

namespace Roland
{
    public class S_Roland_6 : Skill_Extended, IP_DamageChange
    {
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            // The next step is owned by this user and team, so the marker bonuses keep applying
            // through the chain.
            Skill skill = Skill.TempSkill("S_Roland_6_Plus_0", BChar, BChar.MyTeam);
            BattleSystem.instance.AllyTeam.Add(skill, true);
        }
        /// <summary>
        /// The bonus is assigned rather than added, so repeated calls do not stack it. An unmarked
        /// target sets it back to 0.
        /// </summary>
        public int DamageChange(Skill SkillD, BattleChar Target, int Damage, ref bool Cri, bool View)
        {
            // The marker is checked per target, so hitting an unmarked enemy after a marked one
            // drops the bonuses back to 0.
            if (Target.BuffFind("B_Roland_6_T"))
            {
                PlusSkillStat.cri = 10f;
                PlusSkillStat.PlusCriDmg = 25f;
                PlusPerStat.Damage = 25;
            }
            else
            {
                PlusSkillStat.cri = 0f;
                PlusSkillStat.PlusCriDmg = 0f;
                PlusPerStat.Damage = 0;
            }
            return Damage;
        }
    }
    public class S_Roland_6_Plus_0 : Skill_Extended, IP_DamageChange
    {
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            // This is the last link, because S_Roland_6_Plus_1 does not add another skill.
            Skill skill = Skill.TempSkill("S_Roland_6_Plus_1", BChar, BChar.MyTeam);
            BattleSystem.instance.AllyTeam.Add(skill, true);
        }
        public int DamageChange(Skill SkillD, BattleChar Target, int Damage, ref bool Cri, bool View)
        {
            // Follows the same assign-or-reset rule as S_Roland_6.DamageChange.
            if (Target.BuffFind("B_Roland_6_T"))
            {
                PlusSkillStat.cri = 10f;
                PlusSkillStat.PlusCriDmg = 25f;
                PlusPerStat.Damage = 25;
            }
            else
            {
                PlusSkillStat.cri = 0f;
                PlusSkillStat.PlusCriDmg = 0f;
                PlusPerStat.Damage = 0;
            }
            return Damage;
        }
    }
    public class S_Roland_6_Plus_1 : Skill_Extended, IP_DamageChange
    {
        public override void Init()
        {
            base.Init();
            // The penetration is set at Init, so it applies whether or not the target is marked.
            PlusSkillStat.Penetration = 50f;
        }
        public int DamageChange(Skill SkillD, BattleChar Target, int Damage, ref bool Cri, bool View)
        {
            if (Target.BuffFind("B_Roland_6_T"))
            {
                PlusSkillStat.cri = 10f;
                PlusSkillStat.PlusCriDmg = 25f;
                // The last step gives 15 percent damage instead of the 25 used by the earlier
                // steps.
                PlusPerStat.Damage = 15;
            }
            else
            {
                PlusSkillStat.cri = 0f;
                PlusSkillStat.PlusCriDmg = 0f;
                PlusPerStat.Damage = 0;
            }
            return Damage;
        }
    }
    /// <summary>
    /// Has no members; the chain steps test for it by name only.
    /// </summary>
    public class B_Roland_6_T : Buff 
    {

    }
}
