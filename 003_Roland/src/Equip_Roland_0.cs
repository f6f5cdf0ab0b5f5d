/*
 * Equipment that grants flat attack, crit and hit, and adds a B_Roland_Equip_0 buff to its holder
 * whenever a healing or damaging skill use reaches it. That buff gives 20 percent damage and
 * healing only while it is at exactly two stacks, and it removes itself when a skill use arrives
 * while it is at three.
 */
using GameDataEditor;
using System.Collections.Generic;

namespace Roland
{
    public class Equip_Roland_0 : EquipBase, IP_SkillUse_User
    {
        public override void Init()
        {
            base.Init();
            PlusStat.atk = 2;
            PlusStat.cri = 10;
            PlusStat.hit = 5;
        }
        public void SkillUse(Skill SkillD, List<BattleChar> Targets)
        {
			if(SkillD.IsHeal || SkillD.IsDamage)
            {
				if (MyChar != null) 
                { 
					this.BChar.BuffAdd("B_Roland_Equip_0", this.BChar, false, 0, false, -1, false); 
				}
				
			}
		}
	}
	public class B_Roland_Equip_0 : Buff, IP_SkillUse_User
	{
		public void SkillUse(Skill SkillD, List<BattleChar> Targets)
		{
			if (base.StackNum == 3)
			{
				base.SelfDestroy();
			}
		}

		public override void FixedUpdate()
		{
			base.FixedUpdate();
			// Any other stack count, including one or three, resets the bonus to 0 on each update.
			if (base.StackNum == 2)
			{
				PlusPerStat.Damage = 20;
				PlusPerStat.Heal = 20;
			}
			else
			{
				PlusPerStat.Damage = 0;
				PlusPerStat.Heal = 0;
			}
		}
	}
}
