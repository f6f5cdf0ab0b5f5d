/*
 * B_Roland_4_S adds a barrier derived from its source's attack. B_Roland_4_T lowers percent damage
 * and defence by 10, and loses a stack after each reported skill use or after a hit from the
 * opposing side.
 */
using GameDataEditor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;

namespace Roland
{
    public class B_Roland_4_S : Buff
    {
        public override void Init()
        {
            // The barrier is Misc.PerToNum of the source (Usestate_L) attack with 50, and it is
            // added to BarrierHP before base.Init runs.
            BarrierHP += (int)Misc.PerToNum(Usestate_L.GetStat.atk, 50f);
            base.Init();
        }
    }
    public class B_Roland_4_T : Buff, IP_SkillUse_User_After, IP_Hit
    {
        public override void Init()
        {
            base.Init();
            PlusPerStat.Damage -= 10;
            PlusStat.def -= 10;
        }
        public void SkillUseAfter(Skill SkillD)
        {
            // The stack loss is deferred through DelayInput instead of happening inside the
            // callback.
            BattleSystem.DelayInput(SkillUseAfter());
        }
        public IEnumerator SkillUseAfter()
        {
            SelfStackDestroy();
            yield return null;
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
