/*
 * Skill enhancement allowed only on skills costing at least 2 AP. On use, it collects every skill
 * whose User matches this character's KeyData, picks three at random, and makes them temporary
 * skills owned by this character with isExcept set. It shows them in a selection window, and
 * Skillbutton adds the chosen one to the ally team. Unlike S_Roland_P, it always offers three,
 * uses the caster's own key, and does not set AutoDelete.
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
    public class SkillEn_Roland_0 : Skill_Extended
    {
        public override bool CanSkillEnforce(Skill MainSkill)
        {
            // For example, a 1-AP skill cannot take this enhancement, while a 2-AP skill can.
            return MainSkill.AP >= 2;
        }
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
			List<GDESkillData> pool = new List<GDESkillData>();
            foreach (GDESkillData gdeskillData in PlayData.ALLSKILLLIST)
            {
                // The pool comes from the user's own KeyData rather than from a target, so the
                // offers are always this character's skills.
                if (gdeskillData.User == BChar.Info.KeyData)
                {
                    pool.Add(gdeskillData);
                }
            }
			List <GDESkillData> picked = new List<GDESkillData>();
			int choiceCount = 3;
			picked.AddRange(pool.Random<GDESkillData>(choiceCount));
			List<Skill> choices = new List<Skill>();
            foreach(GDESkillData gdeskillData in picked)
            {
                // The choices belong to the user and its team, and only isExcept is set on them.
                Skill skill = Skill.TempSkill(gdeskillData.Key, BChar, BChar.MyTeam);
                skill.isExcept = true;
                choices.Add(skill);
            }
            BattleSystem.DelayInput(BattleSystem.I_OtherSkillSelect(choices, new SkillButton.SkillClickDel(Skillbutton), I2.Loc.ScriptLocalization.System_SkillSelect.CreateSkill, false, true, true, false, true));
        }
        public void Skillbutton(SkillButton mybutton)//스킬선택지에서 선택시 작동함.
        {
            BattleSystem.instance.AllyTeam.Add(mybutton.Myskill, true);
        }
    }
}
