/*
 * Skill effect that, on use, collects the ally team's damaging skills that are neither copies of
 * S_Roland_1 nor already NotCount, and sets NotCount on one of them at random.
 */
using GameDataEditor;
using System;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;

namespace Roland
{
    public class S_Roland_1 : Skill_Extended
    {
		public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
		{
			base.SkillUseSingle(SkillD, Targets);
			List<Skill> candidates = new List<Skill>();
			foreach (Skill skill in BattleSystem.instance.AllyTeam.Skills)
			{
				if (skill.IsDamage && skill.MySkill.KeyID != "S_Roland_1" && !skill.NotCount)
				{
					candidates.Add(skill);
				}
			}
			// Skills that are already flagged are left out, so each use flags a new skill; if no
			// candidate exists, nothing changes.
			if (candidates.Count != 0)
			{
				candidates.Random<Skill>().NotCount = true;
			}
		}
	}
}
