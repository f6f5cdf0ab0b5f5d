// Stand-in for the host game's loader and for the game's part that both the example and the tests
// play: loading the parts with their data, making classes by key, making a battle, calling the
// battle-start and skill-use hooks, running the queued coroutines and picking an offered skill.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameDataEditor;

public static class Game
{
    public static readonly Dictionary<string, Type> Classes = new Dictionary<string, Type>();
    public static readonly Dictionary<string, string> Descriptions = new Dictionary<string, string>();

    /// <summary>Loads the parts in order; a class of a later part wins by key.</summary>
    public static void Load(params string[] parts)
    {
        Classes.Clear();
        Descriptions.Clear();
        PlayData.ALLSKILLLIST.Clear();
        foreach (string part in parts)
        {
            Assembly assembly = Assembly.Load(new AssemblyName(part));
            foreach (Type type in assembly.GetTypes())
                if (type.Namespace == "Roland" && !type.IsNested) Classes[type.Name] = type;
            foreach (string name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".tsv")))
                using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                    foreach (string line in reader.ReadToEnd().Split('\n').Skip(1).Where(l => l.Trim() != ""))
                        AddData(line.TrimEnd('\r').Split('\t'));
        }
    }

    // Columns: Kind, Key, User, AP, DMG_Per, HEAL_Per, Description.
    static void AddData(string[] f)
    {
        Descriptions[f[1]] = f[6];
        if (f[0] == "Skill")
            PlayData.ALLSKILLLIST.Add(new GDESkillData
            {
                Key = f[1], KeyID = f[1], User = f[2], UseAp = int.Parse(f[3]), Description = f[6],
                Effect_Target = new SkillEffect { DMG_Per = int.Parse(f[4]), HEAL_Per = int.Parse(f[5]) },
            });
    }

    /// <summary>The class of a loaded part that has this key, else the game's own plain T.</summary>
    public static T Make<T>(string key) where T : new()
    {
        if (Classes.TryGetValue(key, out Type type) && typeof(T).IsAssignableFrom(type)) return (T)Activator.CreateInstance(type);
        return new T();
    }

    /// <summary>Roland (passive, two equipments, his deck), one other ally, two enemies; the party holds Relic_Roland.</summary>
    public static BattleSystem MakeBattle()
    {
        BattleSystem battle = BattleSystem.instance = new BattleSystem();
        BattleTeam team = battle.AllyTeam;
        team.AP = 3;
        BattleAlly roland = Ally(battle, "Roland"), other = Ally(battle, "Ally");
        roland.MyPassive = Attach(Make<Passive_Char>("P_Roland"), roland);
        foreach (string key in new[] { "Equip_Roland_0", "Equip_Roland_1" })
            roland.Equips.Add(Attach(Make<EquipBase>(key), roland));
        foreach (EquipBase equip in roland.Equips) equip.MyChar = roland;
        team.Skills_Basic = new[] { Skill.TempSkill("S_Basic", roland, team), Skill.TempSkill("S_Basic", other, team) };
        foreach (GDESkillData data in PlayData.ALLSKILLLIST.Where(d => d.User == "Roland"))
            team.Skills_Deck.Add(Skill.TempSkill(data.Key, roland, team));
        for (int i = 1; i <= 2; i++)
            battle.EnemyList.Add(new BattleEnemy { Info = new CharInfo { KeyData = "Enemy" + i }, BattleInfo = battle });
        battle.Relics.Add(Attach(Make<PassiveItemBase>("Relic_Roland"), roland));
        return battle;
    }

    static BattleAlly Ally(BattleSystem battle, string key)
    {
        BattleAlly ally = new BattleAlly { Info = new CharInfo { Ally = true, KeyData = key }, MyTeam = battle.AllyTeam, BattleInfo = battle };
        battle.AllyTeam.Chars.Add(ally);
        return ally;
    }

    static T Attach<T>(T passive, BattleChar holder) where T : PassiveBase
    {
        passive.BChar = holder;
        passive.Init();
        return passive;
    }

    /// <summary>Each IP_BattleStart_Ones (passives, equipment, relics), then each deck skill's BattleStartDeck.</summary>
    public static void BattleStart(BattleSystem battle)
    {
        var holders = battle.AllyList.SelectMany(a => new PassiveBase[] { a.MyPassive }.Concat(a.Equips)).Concat(battle.Relics);
        foreach (IP_BattleStart_Ones hook in holders.OfType<IP_BattleStart_Ones>().ToList()) hook.BattleStart(battle);
        foreach (Skill skill in battle.AllyTeam.Skills_Deck.ToList())
            foreach (Skill_Extended ex in skill.AllExtendeds.ToList()) ex.BattleStartDeck(battle.AllyTeam.Skills_Deck);
    }

    /// <summary>Uses a skill as the game does: pays its AP, runs each extended's SkillUseSingle, then the user's IP_SkillUse_User and IP_SkillUse_User_After.</summary>
    public static void Use(Skill skill, params BattleChar[] targets)
    {
        List<BattleChar> list = targets.ToList();
        BattleChar user = skill.Master;
        if (!skill.FreeUse)
        {
            skill.UsedApNum = skill.AP;
            user.MyTeam.AP -= skill.AP;
        }
        user.MyTeam.Skills.Remove(skill);
        foreach (Skill_Extended ex in skill.AllExtendeds.ToList()) ex.SkillUseSingle(skill, list);
        IEnumerable<object> hooks = user.Buffs.Concat<object>((user as BattleAlly)?.Equips ?? new List<EquipBase>()).ToList();
        foreach (IP_SkillUse_User hook in hooks.OfType<IP_SkillUse_User>()) hook.SkillUse(skill, list);
        foreach (IP_SkillUse_User_After hook in hooks.OfType<IP_SkillUse_User_After>()) hook.SkillUseAfter(skill);
    }

    /// <summary>Runs the queued coroutines in order, stepping into nested ones and passing over waits.</summary>
    public static void RunQueue()
    {
        List<IEnumerator> queue = BattleSystem.instance.Queue;
        while (queue.Count > 0)
        {
            IEnumerator co = queue[0];
            queue.RemoveAt(0);
            Run(co);
        }
    }

    static void Run(IEnumerator co)
    {
        while (co.MoveNext())
            if (co.Current is IEnumerator inner) Run(inner);
    }

    /// <summary>The player picks the offered skill at this index.</summary>
    public static void Pick(int index)
    {
        BattleSystem battle = BattleSystem.instance;
        Skill picked = battle.Offer[index];
        battle.Offer = null;
        battle.OfferPick(new SkillButton { Myskill = picked });
    }
}
