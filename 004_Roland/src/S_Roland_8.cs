/*
 * Grants a delayed extra hit from a temporary copy skill, and shows a particle while exactly one
 * enemy remains. A use with one target queues the hit at once; otherwise the first kill during
 * that use queues it. The followUpQueued field, reset on each use, keeps it to one extra hit per
 * use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace Roland
{
    public class S_Roland_8 : Skill_Extended
    {
        /// <summary>
        /// Zero means no extra hit queued for the current use; one means it has been queued.
        /// </summary>
        int followUpQueued;
        public override void Init()
        {
            base.Init();

            SkillParticleObject = new GameDataEditor.GDESkillExtendedData(GameDataEditor.GDEItemKeys.SkillExtended_Public_1_Ex).Particle;
        }
        public override void FixedUpdate()
        {
            // Checked every fixed step, so the particle follows the enemy count as enemies die or
            // appear.
            if (BChar.BattleInfo.EnemyList.Count == 1)
                SkillParticleOn();
            else
                SkillParticleOff();
        }
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            followUpQueued = 0;
            if (Targets.Count == 1)
            {
                Skill Plus = Skill.TempSkill("S_Roland_8_Plus", BChar, BChar.MyTeam);

                Skill_Extended SkillEx = new Skill_Extended();
                // Subtracts a value from Misc.PerToNum on the temp skill's own DMG_Per and 50,
                // lowering the extra hit's damage.
                SkillEx.PlusSkillPerStat.Damage = -(int)Misc.PerToNum(Plus.MySkill.Effect_Target.DMG_Per, 50);
                Plus.ExtendedAdd(SkillEx);

                Plus.isExcept = true;
                Plus.FreeUse = true;
                // DelayInput runs the coroutine later, so the extra hit follows the current skill.
                BattleSystem.DelayInput(PlusHit(Plus));
                followUpQueued = 1;
            }
            else
                followUpQueued = 0;
        }
        public override void SkillKill(SkillParticle SP)
        {
            base.SkillKill(SP);
            // A kill right after a single-target use finds followUpQueued set and queues nothing,
            // so one skill use never queues two extra hits.
            if (followUpQueued == 0)
            {
                Skill Plus = Skill.TempSkill("S_Roland_8_Plus", BChar, BChar.MyTeam);

                Skill_Extended SkillEx = new Skill_Extended();
                SkillEx.PlusSkillPerStat.Damage = -(int)Misc.PerToNum(Plus.MySkill.Effect_Target.DMG_Per, 50);
                Plus.ExtendedAdd(SkillEx);

                Plus.isExcept = true;
                Plus.FreeUse = true; BattleSystem.DelayInput(PlusHit(Plus));
                followUpQueued = 1;
            }
        }
        public IEnumerator PlusHit(Skill AttackSkill)
        {
            yield return new WaitForSeconds(0.4f);
            // The target is picked at random when the hit fires, not taken from the original
            // targets.
            yield return BattleSystem.instance.ForceAction(AttackSkill, BattleSystem.instance.EnemyList.Random(), false, false, true, null);
        }
    }
}
