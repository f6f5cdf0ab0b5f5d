/*
 * Skill effect that, whenever this skill kills, returns to the ally team the AP that was spent on
 * it (UsedApNum).
 */
using GameDataEditor;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;

namespace Roland
{
    public class S_Roland_5 : Skill_Extended
    {
        public override void SkillKill(SkillParticle SP)
        {
            base.SkillKill(SP);
            BattleSystem.instance.AllyTeam.AP += MySkill.UsedApNum;
        }
    }
}
