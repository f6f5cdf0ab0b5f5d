/*
 * S_Roland_LucyD draws two for the ally team. If the target's KeyData is Roland, it adds
 * B_Roland_LucyD_S, which S_Roland_P consumes to offer nine choices. Otherwise it clears its
 * target buffs and attaches S_Roland_LucyD_0 to that ally's basic skill, lowering its AP by 1
 * until that skill is next used.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;
using SRDebugger.Services;

namespace Roland
{
    public class S_Roland_LucyD : Skill_Extended
    {
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            BattleSystem.instance.AllyTeam.Draw(2);
            if (Targets[0].Info.KeyData == "Roland")
            {
                SkillBuffAdd("B_Roland_LucyD_S", true, 0);
            }
            else
            {
                // Clearing TargetBuff here means a non-Roland target receives none of this
                // effect's target buffs.
                TargetBuff.Clear();
                (Targets[0] as BattleAlly).MyBasicSkill.buttonData.ExtendedAdd(new S_Roland_LucyD_0());
            }
        }
    }
    public class S_Roland_LucyD_0 : Skill_Extended
    {
        public override void Init()
        {
            base.Init();
            APChange = -1;
            BasicOption = true;
        }
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            // The effect removes itself after one use of the basic skill, so the AP discount works
            // once.
            this.SelfDestroy();
        }
    }
}
