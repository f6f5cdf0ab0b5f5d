/*
 * S_Roland_8 queues one free follow-up S_Roland_8_Plus hit on a random enemy, with its damage
 * lowered by Misc.PerToNum of its own DMG_Per at 50. A single-target use queues it right away, and
 * a multi-target use queues it on the first kill. followUpQueued, reset on each use, keeps this to
 * one follow-up per use. The skill's particle shows while exactly one enemy remains, and
 * B_Roland_8_S grants 30 dodge until its first dodge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using DarkTonic.MasterAudio;
using Spine;

namespace Roland
{
    public class S_Roland_8 : Skill_Extended
    {
		/// <summary>
		/// Holds 0 while no follow-up is queued for the current use and 1 once one has been.
		/// </summary>
		private int followUpQueued;
		public override void Init()
		{
			base.Init();
			SkillParticleObject = new GDESkillExtendedData(GDEItemKeys.SkillExtended_Public_1_Ex).Particle_Path;
		}

		public override void FixedUpdate()
		{
			// The enemy count is read on every update, so the particle turns off as soon as the
			// count is anything other than one.
			if(this.BChar.BattleInfo.EnemyList.Count == 1)
			{
				SkillParticleOn();
			} else 
			SkillParticleOff();
		}

		public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
		{
		    base.SkillUseSingle(SkillD, Targets);
			// Reset before the branch, so a 1 left over from an earlier use cannot block this
			// use's kill trigger.
			followUpQueued = 0;
			if (Targets.Count == 1)
			{
				Skill skill = Skill.TempSkill("S_Roland_8_Plus", BChar, BChar.MyTeam);
				Skill_Extended skill_Extended = new Skill_Extended();
				// A negative percent damage is attached through a fresh Skill_Extended, based on
				// the follow-up skill's own DMG_Per.
				skill_Extended.PlusSkillPerStat.Damage = -(int)Misc.PerToNum(skill.MySkill.Effect_Target.DMG_Per, 50f);
				skill.ExtendedAdd(skill_Extended);
				skill.isExcept = true;
				skill.FreeUse = true;
				BattleSystem.DelayInput(PlusHit(skill));
				followUpQueued = 1;
			}
			else followUpQueued = 0;
		}
		/// <summary>
		/// On a multi-target use, the first kill queues the follow-up instead, and later kills
		/// queue none.
		/// </summary>
		public override void SkillKill(SkillParticle SP)
		{
			base.SkillKill(SP);
			// With a single target the flag is already 1, so a kill on that use adds no second
			// follow-up.
			if (followUpQueued == 0)
			{
				Skill skill = Skill.TempSkill("S_Roland_8_Plus", BChar, BChar.MyTeam);
				Skill_Extended skill_Extended = new Skill_Extended();
				skill_Extended.PlusSkillPerStat.Damage = -(int)Misc.PerToNum(skill.MySkill.Effect_Target.DMG_Per, 50f);
				skill.ExtendedAdd(skill_Extended);
				skill.isExcept = true;
				skill.FreeUse = true;
				BattleSystem.DelayInput(PlusHit(skill));
				followUpQueued = 1;
			}
		}
		public IEnumerator PlusHit(Skill AttackSkill)
		{
			yield return new WaitForSeconds(0.4f);
			yield return BattleSystem.instance.ForceAction(AttackSkill, BattleSystem.instance.EnemyList.Random(), false, false, true, null);//(s, 타겟, 이동없음, 소모없음, 반격없음, 발생자)
		}
	}
	public class B_Roland_8_S : Buff, IP_Dodge
	{
		public override void BuffStat()
		{
			base.BuffStat();
			PlusStat.dod += 30;
		}

		public void Dodge(BattleChar Char, SkillParticle SP)
        {
			// Any reported dodge removes the whole buff, not a single stack.
			SelfDestroy();
		}
	}
}
