/*
 * P_Roland swaps one team basic-skill slot for a temporary S_Roland_P skill at battle start.
 * S_Roland_P costs 1 more AP while its user has B_Roland_P_RES, which carries no stats and only
 * acts as a flag. When used, it builds a pool of every skill whose User matches the first target's
 * KeyData and takes three from it at random, or nine if the user has B_Roland_LucyD_S. It turns
 * those picks into temporary skills owned by that target and offers them in a selection window,
 * and Skillbutton adds the chosen one to the ally team.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;


namespace Roland
{
    public class P_Roland : Passive_Char, IP_BattleStart_Ones
	{
        public void BattleStart(BattleSystem Ins)
        {
            for (int i = 0; i < this.BChar.MyTeam.Skills_Basic.Length; i++)
            {
                // Null slots are skipped, and the break means only the first slot owned by this
                // character is replaced.
                if (this.BChar.MyTeam.Skills_Basic[i] != null && this.BChar.MyTeam.Skills_Basic[i].Master == this.BChar)
                {
                    this.BChar.MyTeam.Skills_Basic[i] = Skill.TempSkill("S_Roland_P", this.BChar, this.BChar.MyTeam);
                    break;
                }
            }
        }
    }
    public class S_Roland_P : Skill_Extended
    {
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (this.BChar.BuffFind("B_Roland_P_RES", false))
            {
                // APChange is assigned on every update, not added to, so the extra cost is exactly
                // 1 while the flag buff is present and 0 once it is gone.
                this.APChange = 1;
            }
            else
            {
                this.APChange = 0;
            }
        }
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
			List<GDESkillData> pool = new List<GDESkillData>();
            foreach (GDESkillData gdeskillData in PlayData.ALLSKILLLIST)
            {
                // The pool is keyed on the first target's character, so targeting a different ally
                // offers that ally's skills.
                if (gdeskillData.User == Targets[0].Info.KeyData)
                {
                    pool.Add(gdeskillData);
                }
            }
			List <GDESkillData> picked = new List<GDESkillData>();
			int choiceCount = 3;
			if (this.BChar.BuffFind("B_Roland_LucyD_S", false))
			{
				choiceCount = 9;
				// The buff is destroyed as soon as it is read, so the nine-choice bonus covers a
				// single use.
				this.BChar.BuffReturn("B_Roland_LucyD_S", false).SelfDestroy();
			}
			picked.AddRange(pool.Random<GDESkillData>(choiceCount));
			List<Skill> choices = new List<Skill>();
            foreach(GDESkillData gdeskillData in picked)
            {
                // Each choice belongs to the first target and that target's team, not to the
                // caster.
                Skill skill = Skill.TempSkill(gdeskillData.Key, Targets[0], Targets[0].MyTeam);
                skill.isExcept = true;
                skill.AutoDelete = 1;
                choices.Add(skill);
            }
            BattleSystem.DelayInput(BattleSystem.I_OtherSkillSelect(choices, new SkillButton.SkillClickDel(Skillbutton), I2.Loc.ScriptLocalization.System_SkillSelect.CreateSkill, false, true, true, false, true));
        }
        public void Skillbutton(SkillButton mybutton)//스킬선택지에서 선택시 작동함.
        {
            BattleSystem.instance.AllyTeam.Add(mybutton.Myskill, true);
        }
    }
	public class B_Roland_P_RES : Buff
	{
		public override void Init()
		{
			base.Init();
		}
	}
}
