/*
 * Skill enhancement that, when used by an ally, attaches SkillEn_Roland_1_Ex to that ally's basic
 * skill; that effect lowers the skill's AP by 1 and sets NotCount until the basic skill's next
 * use, then removes itself.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;

namespace Roland
{
    public class SkillEn_Roland_1 : Skill_Extended
    {
        public override bool CanSkillEnforce(Skill MainSkill)
        {
            // Accepts any skill with 1 AP or more, and a 0-AP skill only if it is not already
            // NotCount; for example, a 0-AP NotCount skill is refused.
            return (MainSkill.AP == 0 && !MainSkill.NotCount) || (MainSkill.AP >= 1);
        }
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            // A user that is not a BattleAlly gets no basic-skill effect.
            if (this.BChar is BattleAlly) (this.BChar as BattleAlly).MyBasicSkill.buttonData.ExtendedAdd(new SkillEn_Roland_1_Ex());
        }
        public class SkillEn_Roland_1_Ex : Skill_Extended
        {
            public override void Init()
            {
                base.Init();
                APChange = -1;
                NotCount = true;
                BasicOption = true;
            }
            public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
            {
                base.SkillUseSingle(SkillD, Targets);
                // Being destroyed on first use keeps the AP cut and NotCount to a single
                // basic-skill use.
                this.SelfDestroy();
            }
        }
    }
}
