/*
 * Buff that, on initialisation, sets its percent damage, defence and percent healing bonuses each
 * to 15.
 */
using UnityEngine;
using GameDataEditor;
using DarkTonic.MasterAudio;
using Spine;

namespace Roland
{
    public class B_Roland_Relic : Buff
	{
		public override void Init()
		{
			base.Init();
			PlusPerStat.Damage = 15;
			PlusStat.def = 15;
			PlusPerStat.Heal = 15;
		}
	}
}
