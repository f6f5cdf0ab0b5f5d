// Plays the game's part: loads part 003 (then each part named, e.g. 004_Roland), makes a battle,
// calls the battle-start hooks, then uses each skill key given on the first enemy.
string[] parts = args.Where(a => a.EndsWith("_Roland")).ToArray();
Game.Load(new[] { "003_Roland" }.Concat(parts).ToArray());
BattleSystem battle = Game.MakeBattle();
BattleAlly roland = battle.AllyList[0];
Game.BattleStart(battle);
Show("Battle start");
foreach (string key in args.Except(parts))
{
    Game.Use(Skill.TempSkill(key, roland, roland.MyTeam), battle.EnemyList[0]);
    Game.RunQueue();
    List<Skill> offered = battle.Offer;
    if (offered != null) Game.Pick(0);
    Show("After " + key, offered);
}

string Name(Skill s) => s.MySkill.Key + (s.NotCount ? " (NotCount)" : "");

void Show(string title, List<Skill> offered = null)
{
    Console.WriteLine($"== {title}");
    foreach (BattleChar ch in battle.AllyList.Concat<BattleChar>(battle.EnemyList))
        Console.WriteLine($"{ch.Info.KeyData}: {string.Join(", ", ch.Buffs.Select(b => $"{b.Key} x{b.StackNum}"))}");
    Console.WriteLine("Hand: " + string.Join(", ", battle.AllyTeam.Skills.Select(Name)));
    Console.WriteLine("Basic: " + string.Join(", ", battle.AllyTeam.Skills_Basic.Select(s => $"{s.Master.Info.KeyData} {s.MySkill.Key} (AP {s.AP})")));
    Console.WriteLine("Actions: " + string.Join(", ", battle.Actions.Select(a => $"{a.Skill.MySkill.Key} at {a.Target.Info.KeyData}")));
    battle.Actions.Clear();
    if (offered != null) Console.WriteLine("Offered (the first picked): " + string.Join(", ", offered.Select(Name)));
}
