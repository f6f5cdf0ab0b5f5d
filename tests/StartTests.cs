/*
 * Holds the shared test helpers and the battle-start, equipment, passive and S_Roland_P checks.
 * Setup.Battle reloads the parts and makes a fresh battle for each test. The helpers wrap
 * Skill.TempSkill, stack lookup, the offer-and-pick flow and hits on a buff holder. Game and
 * BattleSystem.instance are static, so the assembly attribute turns off parallel runs, which would
 * otherwise load parts and replace the battle under each other.
 */
using GameDataEditor;
using Xunit;
using static Setup;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Setup
{
    /// <summary>Loads part 003, then the given part over it, and makes the example's battle.</summary>
    public static BattleSystem Battle(string part = "003_Roland")
    {
        // Distinct drops the repeat when the part is 003 itself, so it loads once; a later part's
        // classes replace 003's by name.
        Game.Load(new[] { "003_Roland", part }.Distinct().ToArray());
        return Game.MakeBattle();
    }

    public static BattleAlly Roland(this BattleSystem b) => b.AllyList[0];
    public static Skill New(this BattleChar user, string key) => Skill.TempSkill(key, user, user.MyTeam);
    /// <summary>
    /// Gives 0 when the buff is absent.
    /// </summary>
    public static int Stacks(this BattleChar ch, string key) => ch.BuffReturn(key)?.StackNum ?? 0;

    /// <summary>Runs the queue; three of Roland's skills are offered, and the one picked goes to hand.</summary>
    public static void OffersThreeAndPicks(BattleSystem b, int autoDelete)
    {
        Game.RunQueue();
        Assert.Equal(3, b.Offer.Count);
        Assert.All(b.Offer, s => Assert.Equal(("Roland", true, autoDelete), (s.MySkill.User, s.isExcept, s.AutoDelete)));
        // Pick clears Offer before calling OfferPick, so the picked skill is read out first; the
        // OfferPick callback is expected to put it in hand.
        Skill picked = b.Offer[2];
        Game.Pick(2);
        Assert.Contains(picked, b.AllyTeam.Skills);
    }

    public static void Hit(BattleChar holder, BattleChar attacker)
    {
        // ToList copies the buffs first, since a hook that removes its own buff would otherwise
        // change the list mid-loop and make foreach throw.
        foreach (IP_Hit hook in holder.Buffs.OfType<IP_Hit>().ToList())
            hook.Hit(new SkillParticle { UseStatus = attacker }, 10, false);
    }
}

public class StartTests
{
    [Fact]
    public void Relic_gives_every_ally_its_buff_at_battle_start()
    {
        BattleSystem b = Battle();
        // Relic_Roland's battle-start hook is expected to give each ally 15 Damage, 15 Heal and 15
        // defense, and to leave the enemies unbuffed.
        Game.BattleStart(b);
        foreach (BattleAlly ally in b.AllyList)
        {
            Buff buff = ally.BuffReturn("B_Roland_Relic");
            Assert.Equal((15, 15, 15f), (buff.PlusPerStat.Damage, buff.PlusPerStat.Heal, buff.PlusStat.def));
        }
        Assert.Empty(b.EnemyList[0].Buffs);
    }

    [Theory]
    [InlineData("003_Roland")]
    [InlineData("001_Roland")]
    public void Equip_Roland_0_stacks_on_damaging_uses_while_equipped(string part)
    {
        // Part 001 replaces 003's Equip_Roland_0 class by name, and the stats must match under
        // both parts.
        BattleSystem b = Battle(part);
        BattleAlly roland = b.Roland();
        EquipBase equip = roland.Equips[0];
        Assert.Equal(part, equip.GetType().Assembly.GetName().Name);
        Assert.Equal((2f, 10f, 5f), (equip.PlusStat.atk, equip.PlusStat.cri, equip.PlusStat.hit));

        // S_Roland_4 adds no stack, while each S_Roland_1 adds one. FixedUpdate sets the bonuses
        // from the stack count: 20 Damage and 20 Heal at 2 stacks, Damage 0 at 3. A fourth use is
        // expected to yield a new buff instance at one stack.
        Game.Use(roland.New("S_Roland_4"), roland);
        Assert.Equal(0, roland.Stacks("B_Roland_Equip_0"));
        Game.Use(roland.New("S_Roland_1"), b.EnemyList[0]);
        Game.Use(roland.New("S_Roland_1"), b.EnemyList[0]);
        Buff buff = roland.BuffReturn("B_Roland_Equip_0");
        buff.FixedUpdate();
        Assert.Equal((2, 20, 20), (buff.StackNum, buff.PlusPerStat.Damage, buff.PlusPerStat.Heal));
        Game.Use(roland.New("S_Roland_1"), b.EnemyList[0]);
        buff.FixedUpdate();
        Assert.Equal((3, 0), (buff.StackNum, buff.PlusPerStat.Damage));
        Game.Use(roland.New("S_Roland_1"), b.EnemyList[0]);
        Assert.NotSame(buff, roland.BuffReturn("B_Roland_Equip_0"));
        Assert.Equal(1, roland.Stacks("B_Roland_Equip_0"));

        // Once MyChar is cleared, the equipment adds no further stack.
        equip.MyChar = null;
        Game.Use(roland.New("S_Roland_1"), b.EnemyList[0]);
        Assert.Equal(1, roland.Stacks("B_Roland_Equip_0"));
    }

    [Fact]
    public void Equip_Roland_1_gives_its_stats_and_draws_the_holders_skill()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland();
        Stat stat = roland.Equips[1].PlusStat;
        Assert.Equal((15f, 10f, 10f, 10f, -75f), (stat.dod, stat.RES_CC, stat.RES_DEBUFF, stat.RES_DOT, stat.AggroPer));
        // The ally's card is on top of the deck, so a hand holding only Roland's card shows that
        // battle start draws the holder's skill rather than the deck's first card.
        b.AllyTeam.Skills_Deck.Insert(0, b.AllyList[1].New("S_Basic"));
        Game.BattleStart(b);
        Assert.Equal(roland, Assert.Single(b.AllyTeam.Skills).Master);
    }

    [Fact]
    public void P_Roland_swaps_only_Rolands_basic_skill_and_it_costs_more_under_P_RES()
    {
        BattleSystem b = Battle();
        // P_Roland is expected to swap Roland's basic skill only once battle start has run.
        Game.BattleStart(b);
        Skill basic = b.Roland().MyBasicSkill.buttonData;
        Assert.Equal("S_Roland_P", basic.MySkill.Key);
        Assert.Equal("S_Basic", b.AllyList[1].MyBasicSkill.buttonData.MySkill.Key);

        // The stub never calls FixedUpdate, so it is called here after each change. AP reads 2
        // while B_Roland_P_RES is present and 1 once it is removed.
        b.Roland().BuffAdd("B_Roland_P_RES", b.Roland(), false, 0, false);
        basic.AllExtendeds[0].FixedUpdate();
        Assert.Equal(2, basic.AP);
        b.Roland().BuffRemove("B_Roland_P_RES");
        basic.AllExtendeds[0].FixedUpdate();
        Assert.Equal(1, basic.AP);
    }

    [Fact]
    public void S_Roland_P_on_Roland_offers_three_of_his_skills_and_the_pick_goes_to_hand()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland();
        Game.Use(roland.New("S_Roland_P"), roland);
        // The offered skills carry AutoDelete 1 here, unlike the 0 that SkillEn_Roland_0 gives.
        OffersThreeAndPicks(b, 1);
    }

    [Fact]
    public void S_Roland_P_offers_nine_under_LucyD_S_and_the_targets_own_skills_on_an_ally()
    {
        BattleSystem b = Battle();
        BattleAlly roland = b.Roland(), ally = b.AllyList[1];
        // Under B_Roland_LucyD_S the offer is expected to hold nine distinct skills, and the buff
        // is used up.
        roland.BuffAdd("B_Roland_LucyD_S", roland, false, 0, false);
        Game.Use(roland.New("S_Roland_P"), roland);
        Game.RunQueue();
        Assert.Equal(9, b.Offer.Select(s => s.MySkill.Key).Distinct().Count());
        Assert.False(roland.BuffFind("B_Roland_LucyD_S"));

        // The next Load clears ALLSKILLLIST, so this ally skill data does not leak into other
        // tests. Used on the ally, S_Roland_P offers that ally's single skill.
        PlayData.ALLSKILLLIST.Add(new GDESkillData { Key = "S_Ally_1", KeyID = "S_Ally_1", User = "Ally" });
        Game.Use(roland.New("S_Roland_P"), ally);
        Game.RunQueue();
        Assert.Equal(ally, Assert.Single(b.Offer).Master);
    }
}
