/*
 * Checks Roland's earlier skills and their buffs in the stub battle. Skills are made with New and
 * used through Game.Use, or their hook interfaces are called directly; the tests then read stacks,
 * the hand, the queue, Actions and stat fields. A buff added twice reaches StackNum 2, because a
 * second BuffAdd raises the stack, resets both stat blocks and calls Init again.
 */
using Xunit;
using static Setup;

public class SkillTests
{
    [Fact]
    public void S_Roland_1_marks_one_other_damaging_skill_in_hand_NotCount()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland();
        // These three cards are placed in hand directly. The S_Roland_1 that is used is a fresh
        // one, not the one in hand.
        Skill same = roland.New("S_Roland_1"), barrier = roland.New("S_Roland_4"), strike = roland.New("S_Roland_2");
        b.AllyTeam.Skills.AddRange(new[] { same, barrier, strike });
        Game.Use(roland.New("S_Roland_1"), b.EnemyList[0]);
        // Only strike is marked; the other S_Roland_1 and the S_Roland_4 card are passed over.
        Assert.Equal((false, false, true), (same.NotCount, barrier.NotCount, strike.NotCount));
        // The second use finds no other eligible card, so the first two cards stay unmarked.
        Game.Use(roland.New("S_Roland_1"), b.EnemyList[0]);
        Assert.Equal((false, false), (same.NotCount, barrier.NotCount));
    }

    [Fact]
    public void B_Roland_2_S_follows_up_only_a_plain_single_target_hit_and_fills_its_description()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland();
        BattleEnemy enemy = b.EnemyList[0];
        roland.GetStat.atk = 41;
        roland.GetStat.HIT_DOT = 10;
        roland.BuffAdd("B_Roland_2_S", roland, false, 0, false);
        var buff = (IP_SkillUse_Target)roland.BuffAdd("B_Roland_2_S", roland, false, 0, false);
        Assert.Equal("A single-target hit adds a follow-up of 12 damage; bleed chance 100%.", ((Buff)buff).DescExtended());

        // Builds a particle that Roland uses against the given number of copies of the enemy, with
        // the chosen PlusHit and FreeUse set on its skill.
        SkillParticle Particle(int targets, bool plusHit = false, bool free = false) => new SkillParticle
        {
            UseStatus = roland, SkillData = new Skill { PlusHit = plusHit, FreeUse = free },
            ALLTARGET = Enumerable.Repeat<BattleChar>(enemy, targets).ToList(),
        };
        // Each of these five hits fails one condition: two targets, a PlusHit skill, a free skill,
        // Roland as the one hit, or zero damage. So no stack is spent and nothing is queued.
        buff.AttackEffect(enemy, Particle(2), 5, false);
        buff.AttackEffect(enemy, Particle(1, plusHit: true), 5, false);
        buff.AttackEffect(enemy, Particle(1, free: true), 5, false);
        buff.AttackEffect(roland, Particle(1), 5, false);
        buff.AttackEffect(enemy, Particle(1), 0, false);
        Assert.Equal((2, 0), (roland.Stacks("B_Roland_2_S"), b.Queue.Count));

        // A plain single-target hit with damage spends one stack. Once the queue runs, it forces
        // one S_Roland_2_Plus with PlusHit and FreeUse set.
        buff.AttackEffect(enemy, Particle(1), 5, false);
        Game.RunQueue();
        Assert.Equal(1, roland.Stacks("B_Roland_2_S"));
        Skill follow = Assert.Single(b.Actions).Skill;
        Assert.Equal(("S_Roland_2_Plus", true, true), (follow.MySkill.Key, follow.PlusHit, follow.FreeUse));
    }

    [Fact]
    public void S_Roland_3_draws_Rolands_skill_and_flips_the_taunt_and_B_Roland_3_T_scales_with_stacks()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland();
        // The ally's card goes on top of the deck, so drawing Roland's card must pass over it;
        // Draw(1) would have taken the ally's card.
        b.AllyTeam.Skills_Deck.Insert(0, b.AllyList[1].New("S_Basic"));
        b.EnemyList[0].BuffAdd("B_EnemyTaunt", b.EnemyList[0], false, 0, false);
        Game.Use(roland.New("S_Roland_3"), b.EnemyList[0]);
        Assert.Equal(roland, Assert.Single(b.AllyTeam.Skills).Master);
        // The taunt is expected to move from the first enemy to the second.
        Assert.Equal((false, true), (b.EnemyList[0].BuffFind("B_EnemyTaunt"), b.EnemyList[1].BuffFind("B_EnemyTaunt")));

        roland.BuffAdd("B_Roland_3_T", roland, false, 0, false);
        Stat stat = roland.BuffAdd("B_Roland_3_T", roland, false, 0, false).PlusStat;
        // At two stacks, each of these four stats is -20.
        Assert.Equal((-20f, -20f, -20f, -20f), (stat.dod, stat.RES_CC, stat.RES_DEBUFF, stat.RES_DOT));
    }

    [Theory]
    [InlineData("003_Roland", -10)]
    [InlineData("002_Roland", -20)]
    public void B_Roland_4_barrier_and_T_debuff_lose_stacks_after_use_and_enemy_hits(string part, int malus)
    {
        // Part 002 replaces 003's B_Roland_4_T class and gives -20 instead of -10 at two stacks.
        // With atk 41, the barrier is 20 under either part.
        BattleSystem b = Battle(part);
        BattleAlly roland = b.Roland(), ally = b.AllyList[1];
        roland.GetStat.atk = 41;
        Assert.Equal(20, ally.BuffAdd("B_Roland_4_S", roland, false, 0, false).BarrierHP);

        roland.BuffAdd("B_Roland_4_T", roland, false, 0, false);
        Buff debuff = roland.BuffAdd("B_Roland_4_T", roland, false, 0, false);
        Assert.Equal((malus, (float)malus), (debuff.PlusPerStat.Damage, debuff.PlusStat.def));
        // The stack stays at 2 until the queue runs, so the loss after use comes from a queued
        // coroutine.
        Game.Use(roland.New("S_Roland_4"), ally);
        Assert.Equal(2, debuff.StackNum);
        Game.RunQueue();
        Assert.Equal(1, debuff.StackNum);
        // A hit from the ally costs no stack. A hit from an enemy at one stack removes the buff.
        Hit(roland, ally);
        Assert.Equal(1, debuff.StackNum);
        Hit(roland, b.EnemyList[0]);
        Assert.False(roland.BuffFind("B_Roland_4_T"));
    }

    [Fact]
    public void S_Roland_5_kill_refunds_the_AP_paid()
    {
        BattleSystem b = Battle();
        Skill skill = b.Roland().New("S_Roland_5");
        // Team AP starts at 3 in MakeBattle. Reading 1 means Use paid 2 and stored that in
        // UsedApNum, and the kill is expected to give those 2 back.
        Game.Use(skill, b.EnemyList[0]);
        Assert.Equal(1, b.AllyTeam.AP);
        skill.AllExtendeds[0].SkillKill(new SkillParticle());
        Assert.Equal(3, b.AllyTeam.AP);
    }

    [Fact]
    public void S_Roland_6_chain_adds_its_next_link_and_boosts_against_marked_targets()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland();
        BattleEnemy plain = b.EnemyList[0], marked = b.EnemyList[1];
        marked.BuffAdd("B_Roland_6_T", roland, false, 0, false);
        Skill skill = roland.New("S_Roland_6");
        // The links run in order: the skill itself, then Plus_0, then Plus_1. Each use should put
        // the next link last in hand; the final link adds none, so LastOrDefault gives null.
        foreach (var (next, damage) in new[] { ("S_Roland_6_Plus_0", 25), ("S_Roland_6_Plus_1", 25), (null, 15) })
        {
            Skill_Extended ex = skill.AllExtendeds[0];
            // Only the last link carries 50 Penetration.
            Assert.Equal(next == null ? 50f : 0f, ex.PlusSkillStat.Penetration);
            bool cri = false;
            ((IP_DamageChange)ex).DamageChange(skill, plain, 100, ref cri, false);
            Assert.Equal((0f, 0f, 0), (ex.PlusSkillStat.cri, ex.PlusSkillStat.PlusCriDmg, ex.PlusPerStat.Damage));
            ((IP_DamageChange)ex).DamageChange(skill, marked, 100, ref cri, false);
            Assert.Equal((10f, 25f, damage), (ex.PlusSkillStat.cri, ex.PlusSkillStat.PlusCriDmg, ex.PlusPerStat.Damage));
            ((IP_DamageChange)ex).DamageChange(skill, plain, 100, ref cri, false);
            Assert.Equal((0f, 0f, 0), (ex.PlusSkillStat.cri, ex.PlusSkillStat.PlusCriDmg, ex.PlusPerStat.Damage));
            Game.Use(skill, plain);
            Assert.Equal(next, b.AllyTeam.Skills.LastOrDefault()?.MySkill.Key);
            skill = b.AllyTeam.Skills.LastOrDefault();
        }
    }
}
