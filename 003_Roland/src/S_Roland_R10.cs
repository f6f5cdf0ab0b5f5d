/*
 * S_Roland_R10 and B_Roland_Rare_S work as a charge system. At battle start, if the team deck
 * holds an S_Roland_R10, the first living ally whose KeyData is Roland gets B_Roland_Rare_S. The
 * buff tags every listed normal skill in the team's skills with Roland_Rare_Icon until that key is
 * used; each first use of a key adds the buff again, and a rare skill use clears the used list.
 * Using S_Roland_R10 spends the stacks above one, queuing one Damage coroutine per stack, and each
 * coroutine fires a random particle skill whose damage rises by 15 per hit.
 */
using GameDataEditor;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;

namespace Roland
{
    public class S_Roland_R10 : Skill_Extended
    {
        public override void Init()
        {
            base.Init();
            PlusSkillStat.Penetration = 50f;
        }
        public override void BattleStartDeck(List<Skill> Skills_Deck)
        {
            // Scans the deck held by BChar.MyTeam, not the Skills_Deck parameter.
            List<Skill> copiesInDeck = new List<Skill>();
            foreach (Skill skill in BChar.MyTeam.Skills_Deck)
            {
                if (skill.MySkill.KeyID == "S_Roland_R10")
                {
                    copiesInDeck.Add(skill);
                }
            }
            // If no copy is found, the else branch clears this effect's TargetBuff.
            if (copiesInDeck.Count != 0)
            {
                foreach (BattleChar battleChar in BattleSystem.instance.AllyTeam.AliveChars)
                {
                    if (battleChar.Info.KeyData == "Roland")
                    {
                        // Only the first living Roland receives the buff, with this skill's owner
                        // as its source.
                        battleChar.BuffAdd("B_Roland_Rare_S", BChar, false, 0, false, -1, false);
                        break;
                    }
                }
            }
            else TargetBuff.Clear();

        }
        public override void SkillUseSingle(Skill SkillD, List<BattleChar> Targets)
        {
            base.SkillUseSingle(SkillD, Targets);
            // Each pass queues one hit and removes one stack, so 4 stacks give 3 hits and leave 1.
            while (BChar.BuffReturn("B_Roland_Rare_S", false).StackNum > 1)
            {
                BattleSystem.DelayInput(Damage(Targets[0]));
                BChar.BuffReturn("B_Roland_Rare_S", false).SelfStackDestroy();
            }
            // Each coroutine reads rampStep only after its first wait, so the queued hits see this
            // reset to 1 rather than the value left by an earlier use.
            rampStep = 1;
        }
        /// <summary>
        /// Keeps its value between uses; it rises by one after each hit that fires.
        /// </summary>
        private int rampStep = 0;
        public IEnumerator Damage(BattleChar Target)
        {
            List<string> Skill_Roland_Particle = new List<string>() 
            {
            "S_Roland_R10_Plus_1", "S_Roland_R10_Plus_2","S_Roland_R10_Plus_3", 
            "S_Roland_R10_Plus_4", "S_Roland_R10_Plus_5","S_Roland_R10_Plus_6", 
            "S_Roland_R10_Plus_6_1", "S_Roland_R10_Plus_7","S_Roland_R10_Plus_8",
            "S_Roland_R10_Plus_9"
            };
            // If no enemies are left, the hit is skipped and rampStep does not advance.
            if (this.BChar.BattleInfo.EnemyList.Count != 0)
            {
                yield return new WaitForSecondsRealtime(0.2f);
                string item = Skill_Roland_Particle.Random<string>();
                Skill Tempskill = Skill.TempSkill(item, this.BChar, this.BChar.MyTeam);
                Skill_Extended Temp = new Skill_Extended();
                // The bonus grows with each hit: rampStep values 1, 2 and 3 pass 15, 30 and 45 to
                // Misc.PerToNum along with the particle skill's DMG_Per.
                Temp.PlusSkillPerStat.Damage = (int)Misc.PerToNum(Tempskill.MySkill.Effect_Target.DMG_Per, 15f * rampStep);
                Tempskill.FreeUse = true;
                Tempskill.PlusHit = true;
                Temp.PlusSkillStat.Penetration = 50f;
                Tempskill.ExtendedAdd(Temp);
                // If the original target has died, the hit is redirected to a random remaining
                // enemy.
                if (Target.IsDead)
                {
                    this.BChar.ParticleOut(this.MySkill, Tempskill, this.BChar.BattleInfo.EnemyList.Random());
                }
                else
                {
                    this.BChar.ParticleOut(this.MySkill, Tempskill, Target);
                }
                rampStep++;
            }



        }
    }
    public class B_Roland_Rare_S : Buff, IP_SkillUse_User
    {
        /// <summary>
        /// The normal skill keys that earn a stack on their first use and that carry the icon tag
        /// until then.
        /// </summary>
        private List<string> Skill_Roland_Normal = new List<string>()
        {
            "S_Roland_1", "S_Roland_2", "S_Roland_3", "S_Roland_4", "S_Roland_5", "S_Roland_6", "S_Roland_7", "S_Roland_8", "S_Roland_9"
        };
        /// <summary>
        /// Using any of these keys resets the used list.
        /// </summary>
        private List<string> Skill_Roland_Rare = new List<string>()
        {
            "S_Roland_R10", "S_Roland_R11"
        };
        /// <summary>
        /// Normal keys already used since the last reset.
        /// </summary>
        private List<string> Skill_Roland_Used = new List<string>();
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            foreach (var skill in BChar.MyTeam.Skills)
            {
                // A listed key not yet used gets the tag if it lacks one, and a used key loses its
                // tag, so the tags mark the keys that can still earn a stack.
                if (Skill_Roland_Normal.Contains(skill.MySkill.KeyID) && !Skill_Roland_Used.Contains(skill.MySkill.KeyID) && skill.ExtendedFind_DataName("Roland_Rare_Icon") == null)
                {
                    skill.ExtendedAdd(Skill_Extended.DataToExtended("Roland_Rare_Icon"));
                }
                else if (Skill_Roland_Normal.Contains(skill.MySkill.KeyID) && Skill_Roland_Used.Contains(skill.MySkill.KeyID) && skill.ExtendedFind_DataName("Roland_Rare_Icon") != null)
                {
                    skill.ExtendedDelete("Roland_Rare_Icon");
                }
            }
        }
        public void SkillUse(Skill SkillD, List<BattleChar> Targets)
        {
            // 만약에 사용된 스킬이 레어 스킬이면
            if (Skill_Roland_Rare.Contains(SkillD.MySkill.KeyID))
            {
                // Skill_Roland_Used에 들어가서 내용물을 전부 지움
                for (int i = Skill_Roland_Used.Count - 1; i >= 0 ; i--)
                {
                    // Removes entries from the end until the list is empty, so every normal key
                    // can earn a stack again.
                    Skill_Roland_Used.Remove(Skill_Roland_Used[i]);
                }
            }
            else if (Skill_Roland_Normal.Contains(SkillD.MySkill.KeyID) && !Skill_Roland_Used.Contains(SkillD.MySkill.KeyID))
            {
                // A key that is already in the list adds nothing until the next rare use.
                Skill_Roland_Used.Add(SkillD.MySkill.KeyID);
                BChar.BuffAdd("B_Roland_Rare_S", BChar, false, 0, false, -1, false);
            }
        }

    }
    /// <summary>
    /// Marker effect that B_Roland_Rare_S adds and deletes by data name.
    /// </summary>
    public class Roland_Rare_Icon : Skill_Extended
    {
        public override void Init()
        {
            base.Init();
        }
    }
}
