/*
 * Checks the later Roland skills, buffs and skill enhancements against the stub battle. Each test
 * builds a fresh battle with Setup.Battle and makes skills with New. It drives them through
 * Game.Use, Game.RunQueue and direct hook calls, then reads the results from Actions, Queue,
 * Offer, the hand and the buff lists. Where a follow-up is expected, the test runs the queue
 * before reading Actions.
 */
using Xunit;
using static Setup;

public class LaterSkillTests
{
    [Fact]
    public void B_Roland_7_S_and_8_S_give_their_stats_and_8_S_goes_at_the_first_dodge()
    {
        BattleAlly roland = Battle().Roland();
        // BuffStat is called by hand because BuffAdd only calls Init, so the expected stat values
        // come from these calls alone.
        Buff seven = roland.BuffAdd("B_Roland_7_S", roland, false, 0, false), eight = roland.BuffAdd("B_Roland_8_S", roland, false, 0, false);
        seven.BuffStat();
        eight.BuffStat();
        Assert.Equal((15, 15f, 30f), (seven.PlusPerStat.Damage, seven.PlusStat.cri, eight.PlusStat.dod));
        ((IP_Dodge)eight).Dodge(roland, new SkillParticle());
        Assert.False(roland.BuffFind("B_Roland_8_S"));
    }

    [Theory]
    [InlineData("003_Roland")]
    [InlineData("004_Roland")]
    public void S_Roland_8_follows_up_a_single_target_use_or_the_first_kill(string part)
    {
        // Battle(part) loads 003 and then the given part, so with 004 the S_Roland_8 class is
        // replaced by name; the assembly check proves which class TempSkill attached.
        BattleSystem b = Battle(part);
        Skill skill = b.Roland().New("S_Roland_8");
        Skill_Extended ex = skill.AllExtendeds[0];
        Assert.Equal(part, ex.GetType().Assembly.GetName().Name);
        Game.Use(skill, b.EnemyList[0]);
        Game.RunQueue();
        // A single-target use is expected to queue exactly one follow-up: S_Roland_8_Plus with
        // isExcept and FreeUse set and a Damage bonus of -50.
        Skill plus = Assert.Single(b.Actions).Skill;
        Assert.Equal(("S_Roland_8_Plus", true, true, -50), (plus.MySkill.Key, plus.isExcept, plus.FreeUse, plus.AllExtendeds[0].PlusSkillPerStat.Damage));

        // With two targets nothing is queued, and a follow-up then comes only from a kill. Of two
        // kills only the first adds one, so Actions, which was never cleared, grows from 1 to 2.
        Game.Use(skill, b.EnemyList[0], b.EnemyList[1]);
        Assert.Empty(b.Queue);
        ex.SkillKill(new SkillParticle());
        ex.SkillKill(new SkillParticle());
        Game.RunQueue();
        Assert.Equal(2, b.Actions.Count);

        // The particle is expected off while two enemies remain and on once only one is left.
        ex.FixedUpdate();
        Assert.False(ex.ParticleOn);
        b.EnemyList.RemoveAt(1);
        ex.FixedUpdate();
        Assert.True(ex.ParticleOn);
    }

    [Fact]
    public void S_Roland_9_rests_an_enemy_by_its_cast_speed_and_B_Roland_9_S_goes_at_an_enemy_hit()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland();
        BattleEnemy enemy = b.EnemyList[0];
        roland.GetStat.HIT_CC = 10;
        Skill skill = roland.New("S_Roland_9");
        Skill_Extended ex = skill.AllExtendeds[0];
        Assert.Equal("Rest chance: 160%.", ex.DescExtended(skill.MySkill.Description));
        // Each pass resets the enemy's cast queue and TargetBuff to a single B_Other entry. Speeds
        // 9 and 1 are expected to add B_Common_Rest at 150, turn the particle on and leave two
        // entries. Speed 8 is expected to empty the list and turn off the particle that speed 9
        // turned on.
        foreach (var (speed, rest) in new[] { (9, true), (8, false), (1, true) })
        {
            enemy.SkillQueue = new List<CastingSkill> { new CastingSkill { CastSpeed = speed } };
            ex.TargetBuff = new List<(string Key, int Chance)> { ("B_Other", 100) };
            ex.AttackEffectSingle(enemy, new SkillParticle(), 10, 0);
            Assert.Equal((rest, rest, rest ? 2 : 0), (ex.TargetBuff.Contains(("B_Common_Rest", 150)), ex.ParticleOn, ex.TargetBuff.Count));
        }
        // With FreeUse set, and the cast speed still 1, the list keeps the two entries left from
        // the last pass.
        skill.FreeUse = true;
        ex.AttackEffectSingle(enemy, new SkillParticle(), 10, 0);
        Assert.Equal(2, ex.TargetBuff.Count);

        // B_Roland_9_S gives 33 defense. A hit from Roland's ally leaves it in place; a hit from
        // an enemy removes it.
        Assert.Equal(33f, roland.BuffAdd("B_Roland_9_S", roland, false, 0, false).PlusStat.def);
        Hit(roland, b.AllyList[1]);
        Assert.True(roland.BuffFind("B_Roland_9_S"));
        Hit(roland, enemy);
        Assert.False(roland.BuffFind("B_Roland_9_S"));
    }

    [Fact]
    public void S_Roland_LucyD_draws_two_and_marks_Roland_or_cheapens_an_allys_basic_once()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland(), ally = b.AllyList[1];
        Skill onRoland = roland.New("S_Roland_LucyD"), onAlly = roland.New("S_Roland_LucyD");
        // The hand starts empty and the used skill was never in it, so both cards found there come
        // from this use.
        Game.Use(onRoland, roland);
        Assert.Equal(2, b.AllyTeam.Skills.Count);
        Assert.Equal(("B_Roland_LucyD_S", 0), Assert.Single(onRoland.AllExtendeds[0].TargetBuff));

        Game.Use(onAlly, ally);
        Assert.Empty(onAlly.AllExtendeds[0].TargetBuff);
        // MyBasicSkill wraps the same Skills_Basic entry on each call, so changes to it persist.
        // Without BattleStart this is still S_Basic; it reads AP -1 while cheapened and 0 after
        // one use.
        Skill basic = ally.MyBasicSkill.buttonData;
        Assert.Equal(-1, basic.AP);
        Game.Use(basic, b.EnemyList[0]);
        Assert.Equal(0, basic.AP);
    }

    [Fact]
    public void B_Roland_Rare_S_counts_normal_skills_marks_the_hand_and_S_Roland_R10_spends_the_stacks()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland();
        BattleEnemy target = b.EnemyList[0];
        // BattleStart is expected to give Roland B_Roland_Rare_S and put one card in hand, which
        // FixedUpdate then marks with the Roland_Rare_Icon extended.
        Game.BattleStart(b);
        Buff rare = roland.BuffReturn("B_Roland_Rare_S");
        Skill inHand = Assert.Single(b.AllyTeam.Skills);
        rare.FixedUpdate();
        Assert.NotNull(inHand.ExtendedFind_DataName("Roland_Rare_Icon"));

        // Three normal uses are expected to raise the buff to three stacks, and FixedUpdate then
        // takes the icon off the hand card.
        foreach (string key in new[] { "S_Roland_1", "S_Roland_1", "S_Roland_2" }) Game.Use(roland.New(key), target);
        rare.FixedUpdate();
        Assert.Null(inHand.ExtendedFind_DataName("Roland_Rare_Icon"));
        Assert.Equal(3, rare.StackNum);

        // S_Roland_R10 spends two of the three stacks and queues two follow-ups, with Damage 4 and
        // then 9. Each is aimed at the used target, free, PlusHit and has 50 Penetration.
        Game.Use(roland.New("S_Roland_R10"), target);
        Assert.Equal(1, rare.StackNum);
        Game.RunQueue();
        Assert.Equal(new[] { 4, 9 }, b.Actions.Select(a => a.Skill.AllExtendeds[0].PlusSkillPerStat.Damage));
        Assert.All(b.Actions, a => Assert.Equal((target, true, true, 50f), (a.Target, a.Skill.FreeUse, a.Skill.PlusHit, a.Skill.AllExtendeds[0].PlusSkillStat.Penetration)));
        Assert.All(b.Actions, a => Assert.StartsWith("S_Roland_R10_Plus_", a.Skill.MySkill.Key));

        b.Actions.Clear();
        Game.Use(roland.New("S_Roland_1"), target);
        // Once the target is dead and off EnemyList, the single follow-up is expected to go to the
        // remaining enemy.
        target.IsDead = true;
        b.EnemyList.Remove(target);
        Game.Use(roland.New("S_Roland_R10"), target);
        Game.RunQueue();
        Assert.Equal(b.EnemyList[0], Assert.Single(b.Actions).Target);
    }

    [Fact]
    public void SkillEn_Roland_0_on_a_skill_of_two_AP_or_more_offers_three_of_the_users_skills()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland();
        // DataToExtended makes the class by key and sets DataName; MySkill and BChar stay unset
        // until ExtendedAdd attaches it.
        Skill_Extended en = Skill_Extended.DataToExtended("SkillEn_Roland_0");
        Assert.False(en.CanSkillEnforce(roland.New("S_Roland_2")));
        Skill skill = roland.New("S_Roland_8");
        Assert.True(en.CanSkillEnforce(skill));
        skill.ExtendedAdd(en);
        Game.Use(skill, b.EnemyList[0]);
        // The enforced S_Roland_8 is expected to offer three of Roland's skills with AutoDelete 0,
        // and the third one is picked.
        OffersThreeAndPicks(b, 0);
    }

    [Fact]
    public void SkillEn_Roland_1_gives_the_basic_skill_one_cheaper_NotCount_use()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland();
        Skill_Extended en = Skill_Extended.DataToExtended("SkillEn_Roland_1");
        Skill free = roland.New("S_Roland_3"), skill = roland.New("S_Roland_2");
        Assert.Equal((true, true), (en.CanSkillEnforce(skill), en.CanSkillEnforce(free)));
        // Once the skill is NotCount, it no longer qualifies for the enhancement.
        free.NotCount = true;
        Assert.False(en.CanSkillEnforce(free));

        skill.ExtendedAdd(en);
        Game.Use(skill, b.EnemyList[0]);
        // Roland's basic is still S_Basic because BattleStart was not run. It gets one use at AP
        // -1 with NotCount set, after which both values revert.
        Skill basic = roland.MyBasicSkill.buttonData;
        Assert.Equal((-1, true), (basic.AP, basic.NotCount));
        Game.Use(basic, b.EnemyList[0]);
        Assert.Equal((0, false), (basic.AP, basic.NotCount));
    }
}
