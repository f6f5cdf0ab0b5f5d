/*
 * On a paid hit against an enemy whose next queued action has cast speed 0, 1 or at least 9,
 * S_Roland_9 applies B_Common_Rest at 150 and shows its particle. On any other paid enemy hit, it
 * clears its target buffs and hides the particle. B_Roland_9_S adds 33 defence and loses a stack
 * on each hit from the other side.
 */
using GameDataEditor;
using System;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;

namespace Roland
{
    public class S_Roland_9 : Skill_Extended
    {
        public override string DescExtended(string desc)
        {
            // &a shows the user's HIT_CC plus 150; for example, 20 gives 170.
            return base.DescExtended(desc).Replace("&a", (BChar.GetStat.HIT_CC + 150).ToString());
        }
		public override void AttackEffectSingle(BattleChar hit, SkillParticle SP, int DMG, int Heal)
		{
			if (!MySkill.FreeUse && hit is BattleEnemy) 
			{ 
				BattleEnemy BE = hit as BattleEnemy; 
				// Only the first queued action is checked; an empty queue goes to the else branch.
				if (BE.SkillQueue.Count != 0 && ((BE.SkillQueue[0].CastSpeed == 0 || BE.SkillQueue[0].CastSpeed == 1) || BE.SkillQueue[0].CastSpeed >= 9))
				{
					SkillBuffAdd("B_Common_Rest", true, 150);
					SkillParticleOn();
				}
				else
                {
					TargetBuff.Clear();
					SkillParticleOff();
				}
			 }
		}
	}
	public class B_Roland_9_S : Buff, IP_Hit
    {
		public override void Init()
		{
			base.Init();
			PlusStat.def += 33;
		}
		public void Hit(SkillParticle SP, int Dmg, bool Cri)
		{
			if (SP.UseStatus.Info.Ally != BChar.Info.Ally)
			{
				SelfStackDestroy();
			}
		}
	}
}
