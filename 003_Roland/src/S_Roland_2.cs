/*
 * B_Roland_2_S reacts to an attack effect that has a single target, is neither an extra nor a free
 * hit, crosses sides and deals at least 1 damage. It queues a free extra S_Roland_2_Plus hit on a
 * random enemy and drops one stack. S_Roland_3 calls CharacterDraw for its user and flips every
 * enemy's taunt. B_Roland_3_T lowers dodge and three resistances according to its stack count.
 */
using GameDataEditor;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;

namespace Roland
{
    public class B_Roland_2_S : Buff, IP_SkillUse_Target
	{
		public override string DescExtended()
		{
			// &a becomes 30 percent of the bearer's attack, truncated (47 attack gives 14), and &b
			// becomes the source's HIT_DOT plus 90.
			return base.DescExtended().Replace("&a", ((int)(BChar.GetStat.atk * 0.3f)).ToString()).Replace("&b", (base.Usestate_F.GetStat.HIT_DOT + 90).ToString());
		}
		public void AttackEffect(BattleChar hit, SkillParticle SP, int DMG, bool Cri)
		{
			// The extra hit sets both PlusHit and FreeUse, so this check keeps it from triggering
			// yet another extra hit.
			if (SP.ALLTARGET.Count == 1 && !SP.SkillData.PlusHit && DMG >= 1 && !SP.SkillData.FreeUse  && SP.UseStatus.Info.Ally != hit.Info.Ally)
			{
				Skill skill = Skill.TempSkill("S_Roland_2_Plus", Usestate_L, BChar.MyTeam);
				skill.PlusHit = true;
				skill.FreeUse = true;
				BattleSystem.DelayInput(PlusHit(skill));
				SelfStackDestroy();
			}
		}
		public IEnumerator PlusHit(Skill AttackSkill)
		{
				yield return new WaitForSeconds(0.06f);
				yield return BattleSystem.instance.ForceAction(AttackSkill, BattleSystem.instance.EnemyList.Random(), false, false, true, null);
		}
	}
	public class S_Roland_3 : Skill_Extended
	{
		public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
		{
			BattleSystem.instance.AllyTeam.CharacterDraw(BChar, null);
			foreach (BattleEnemy BE in BattleSystem.instance.EnemyList)
			{
				// Enemies that have taunt lose it and enemies without it gain it.
				if (BE.BuffFind(GDEItemKeys.Buff_B_EnemyTaunt, false))
				{
					BE.BuffRemove(GDEItemKeys.Buff_B_EnemyTaunt, false);
				}
				else
				{
					BE.BuffAdd(GDEItemKeys.Buff_B_EnemyTaunt, BE, false, 0, false, -1, false);
				}
			}
		}
	}
	public class B_Roland_3_T : Buff
	{
		public override void Init()
		{
			base.Init();
			// Uses StackNum as it stands at Init; with 2 stacks, dodge and each resistance drop by
			// 20.
			PlusStat.dod -= (10 * StackNum);
			PlusStat.RES_CC -= (10 * StackNum);
			PlusStat.RES_DEBUFF -= (10 * StackNum);
			PlusStat.RES_DOT -= (10 * StackNum);
		}
	}
}
