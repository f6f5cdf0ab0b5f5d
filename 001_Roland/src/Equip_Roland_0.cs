/*
 * Gear that raises attack, crit and hit, and adds a buff to its holder each time the holder uses a
 * healing or damaging skill. The buff gives 20 bonus damage and healing only while it holds
 * exactly two stacks, and removes itself on a skill use once it holds three.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Roland
{
    public class Equip_Roland_0 : EquipBase, IP_SkillUse_User
    {
        public override void Init()
        {
            base.Init();
            this.PlusStat.atk = 2;
            this.PlusStat.cri = 10;
            this.PlusStat.hit = 5;
        }
        public void SkillUse(Skill SkillD, List<BattleChar> Targets)
        {
            if (SkillD.IsHeal || SkillD.IsDamage)
            {
                if (this.MyChar != null)
                {
                    this.BChar.BuffAdd("B_Roland_Equip_0", this.BChar, false, 0, false);
                }
            }
        }
    }
    public class B_Roland_Equip_0 : Buff , IP_SkillUse_User
    {
        public void SkillUse(Skill SkillD, List<BattleChar> Targets)
        {
            if (this.StackNum == 3)
            {
                this.SelfDestroy();
            }
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // The bonuses are set again on every update, so at one or three stacks they drop back
            // to 0.
            if (this.StackNum == 2)
            {
                Debug.Log("Test_Roland");
                this.PlusPerStat.Damage = 20;
                this.PlusPerStat.Heal = 20;
            }
            else
            {
                this.PlusPerStat.Damage = 0;
                this.PlusPerStat.Heal = 0;
            }
        }
    }
}
