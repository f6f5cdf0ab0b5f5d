/*
 * Lowers the holder's damage (per-stat) and defense by 20 each, and drops a stack after the holder
 * uses a skill or is hit from the other side.
 */
using System.Collections;
using UnityEngine;
using Characters;
using System.Collections.Generic;

namespace Roland
{
    public class B_Roland_4_T : Buff, IP_SkillUse_User_After, IP_Hit
    {
        public override void Init()
        {
            base.Init();
            PlusPerStat.Damage = -20;
            PlusStat.def = -20;
        }
        
        public void SkillUseAfter(Skill SkillD)
        {
            // Stack removal is passed to BattleSystem.DelayInput as a coroutine instead of being
            // called here directly.
            BattleSystem.DelayInput(SkillUseAfter());
        }
        public IEnumerator SkillUseAfter()
        {
            SelfStackDestroy();
            yield return null;
        }
        public void Hit(SkillParticle SP, int Dmg, bool Cri)
        {
            // Hits from same-side users, whose Ally flag matches the holder's, keep the stack.
            if (SP.UseStatus.Info.Ally != BChar.Info.Ally)
            {
                SelfStackDestroy();
            }
        }
    }
}
