/*
 * Buff whose stat pass adds 15 percent damage and 15 critical chance on top of the base stat pass.
 */
using GameDataEditor;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;

namespace Roland
{
    public class B_Roland_7_S : Buff 
    {
        public override void BuffStat()
        {
            base.BuffStat();
            PlusPerStat.Damage += 15;
            PlusStat.cri += 15f;
        }
    }
}
