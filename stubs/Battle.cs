// Stand-in for the host game's battle classes that the Roland parts use (global namespace): it holds
// state and runs what the parts hand it; it computes no damage and runs no battle loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameDataEditor;

public class Stat
{
    public float atk, def, cri, hit, dod, RES_CC, RES_DEBUFF, RES_DOT, AggroPer, HIT_CC, HIT_DOT, PlusCriDmg, Penetration;
}

public class PerStat
{
    public int Damage, Heal;
}

public class PassiveBase
{
    public BattleChar BChar;
    public Stat PlusStat = new Stat();
    public PerStat PlusPerStat = new PerStat();
    public virtual void Init() { }
    public virtual void FixedUpdate() { }
}

public class Buff : PassiveBase
{
    public string Key;
    public int StackNum = 1, BarrierHP;
    public BattleChar Usestate_L, Usestate_F;
    public virtual void BuffStat() { }
    public virtual string DescExtended() => Game.Descriptions.TryGetValue(Key, out var d) ? d : "";
    public void SelfDestroy() => BChar.Buffs.Remove(this);
    public void SelfStackDestroy()
    {
        if (--StackNum <= 0) SelfDestroy();
    }
}

public class EquipBase : PassiveBase
{
    public BattleChar MyChar;
}

public class PassiveItemBase : PassiveBase { }

public class Passive_Char : PassiveBase { }

public class Skill_Extended : PassiveBase
{
    public string DataName;
    public Skill MySkill;
    public Stat PlusSkillStat = new Stat();
    public PerStat PlusSkillPerStat = new PerStat();
    public int APChange;
    public bool BasicOption, NotCount, ParticleOn;
    public string SkillParticleObject;
    public List<(string Key, int Chance)> TargetBuff = new List<(string Key, int Chance)>();
    public virtual void SkillUseSingle(Skill SkillD, List<BattleChar> Targets) { }
    public virtual void SkillKill(SkillParticle SP) { }
    public virtual void BattleStartDeck(List<Skill> Skills_Deck) { }
    public virtual bool CanSkillEnforce(Skill MainSkill) => true;
    public virtual string DescExtended(string desc) => desc;
    public virtual void AttackEffectSingle(BattleChar hit, SkillParticle SP, int DMG, int Heal) { }
    public void SkillParticleOn() => ParticleOn = true;
    public void SkillParticleOff() => ParticleOn = false;
    public void SkillBuffAdd(string key, bool user, int chance) => TargetBuff.Add((key, chance));
    public void SelfDestroy() => MySkill.AllExtendeds.Remove(this);

    public static Skill_Extended DataToExtended(string key)
    {
        Skill_Extended ex = Game.Make<Skill_Extended>(key);
        ex.DataName = key;
        return ex;
    }
}

public class Skill
{
    public GDESkillData MySkill;
    public BattleChar Master;
    public List<Skill_Extended> AllExtendeds = new List<Skill_Extended>();
    public bool isExcept, FreeUse, PlusHit;
    public int AutoDelete, UsedApNum;
    bool notCount;
    public bool NotCount { get => notCount || AllExtendeds.Any(e => e.NotCount); set => notCount = value; }
    public bool IsDamage => MySkill.Effect_Target.DMG_Per > 0;
    public bool IsHeal => MySkill.Effect_Target.HEAL_Per > 0;
    public int AP => MySkill.UseAp + AllExtendeds.Sum(e => e.APChange);

    public static Skill TempSkill(string key, BattleChar user, BattleTeam team)
    {
        Skill skill = new Skill { Master = user };
        skill.MySkill = PlayData.ALLSKILLLIST.Find(d => d.Key == key) ?? new GDESkillData { Key = key, KeyID = key };
        if (Game.Classes.TryGetValue(key, out Type type) && typeof(Skill_Extended).IsAssignableFrom(type))
            skill.ExtendedAdd(Skill_Extended.DataToExtended(key));
        return skill;
    }

    public void ExtendedAdd(Skill_Extended ex)
    {
        ex.MySkill = this;
        ex.BChar = Master;
        AllExtendeds.Add(ex);
        ex.Init();
    }

    public Skill_Extended ExtendedFind_DataName(string key) => AllExtendeds.Find(e => e.DataName == key);
    public void ExtendedDelete(string key) => AllExtendeds.RemoveAll(e => e.DataName == key);
}

public class CharInfo
{
    public bool Ally;
    public string KeyData;
}

public class BattleChar
{
    public CharInfo Info = new CharInfo();
    public BattleTeam MyTeam;
    public BattleSystem BattleInfo;
    public Stat GetStat = new Stat();
    public bool IsDead;
    public List<Buff> Buffs = new List<Buff>();

    public Buff BuffAdd(string key, BattleChar user, bool hide, int percentage, bool debuff, int remainTime = -1, bool stringHide = false)
    {
        Buff buff = BuffReturn(key);
        if (buff == null)
        {
            buff = Game.Make<Buff>(key);
            buff.Key = key;
            buff.BChar = this;
            buff.Usestate_F = user;
            Buffs.Add(buff);
        }
        else
        {
            buff.StackNum++;
            buff.PlusStat = new Stat();
            buff.PlusPerStat = new PerStat();
        }
        buff.Usestate_L = user;
        buff.Init();
        return buff;
    }

    public bool BuffFind(string key, bool any = false) => BuffReturn(key) != null;
    public Buff BuffReturn(string key, bool any = false) => Buffs.Find(b => b.Key == key);
    public void BuffRemove(string key, bool any = false) => Buffs.RemoveAll(b => b.Key == key);
    public void ParticleOut(Skill from, Skill skill, BattleChar target) => BattleInfo.Actions.Add((skill, target));
}

public class BasicSkill
{
    public Skill buttonData;
}

public class BattleAlly : BattleChar
{
    public Passive_Char MyPassive;
    public List<EquipBase> Equips = new List<EquipBase>();
    public BasicSkill MyBasicSkill => new BasicSkill { buttonData = MyTeam.Skills_Basic[MyTeam.Chars.IndexOf(this)] };
}

public class CastingSkill
{
    public int CastSpeed;
}

public class BattleEnemy : BattleChar
{
    public List<CastingSkill> SkillQueue = new List<CastingSkill>();
}

public class BattleTeam
{
    public List<BattleAlly> Chars = new List<BattleAlly>();
    public List<Skill> Skills = new List<Skill>(), Skills_Deck = new List<Skill>();
    public Skill[] Skills_Basic = new Skill[0];
    public int AP;
    public List<BattleAlly> AliveChars => Chars.FindAll(c => !c.IsDead);

    public void Draw(int count)
    {
        for (int i = 0; i < count && Skills_Deck.Count > 0; i++)
        {
            Skills.Add(Skills_Deck[0]);
            Skills_Deck.RemoveAt(0);
        }
    }

    public void CharacterDraw(BattleChar ch, object from)
    {
        Skill skill = Skills_Deck.Find(s => s.Master == ch);
        if (skill != null && Skills_Deck.Remove(skill)) Skills.Add(skill);
    }

    public void Add(Skill skill, bool draw) => Skills.Add(skill);
}

public class BattleSystem
{
    public static BattleSystem instance;
    public BattleTeam AllyTeam = new BattleTeam();
    public List<BattleAlly> AllyList => AllyTeam.Chars;
    public List<BattleEnemy> EnemyList = new List<BattleEnemy>();
    public List<PassiveItemBase> Relics = new List<PassiveItemBase>();
    // What the game would show: actions forced or fired, the coroutines queued, the skills offered.
    public List<(Skill Skill, BattleChar Target)> Actions = new List<(Skill Skill, BattleChar Target)>();
    public List<IEnumerator> Queue = new List<IEnumerator>();
    public List<Skill> Offer;
    public SkillButton.SkillClickDel OfferPick;

    public static void DelayInput(IEnumerator co) => instance.Queue.Add(co);

    public static IEnumerator I_OtherSkillSelect(List<Skill> skills, SkillButton.SkillClickDel pick, string title, bool a, bool b, bool c, bool d, bool e)
    {
        instance.Offer = skills;
        instance.OfferPick = pick;
        yield break;
    }

    public IEnumerator ForceAction(Skill skill, BattleChar target, bool noMove, bool noCost, bool noCounter, object from)
    {
        Actions.Add((skill, target));
        yield break;
    }
}

public class SkillParticle
{
    public BattleChar UseStatus;
    public List<BattleChar> ALLTARGET = new List<BattleChar>();
    public Skill SkillData;
}

public class SkillButton
{
    public delegate void SkillClickDel(SkillButton Mybutton);
    public Skill Myskill;
}

public static class PlayData
{
    public static List<GDESkillData> ALLSKILLLIST = new List<GDESkillData>();
}

public static class Misc
{
    public static float PerToNum(float num, float per) => num * per / 100f;
}

public static class ListRandom
{
    static readonly System.Random rng = new System.Random();
    public static T Random<T>(this List<T> list) => list[rng.Next(list.Count)];
    public static List<T> Random<T>(this List<T> list, int count) => list.OrderBy(_ => rng.Next()).Take(count).ToList();
}

public interface IP_SkillUse_User { void SkillUse(Skill SkillD, List<BattleChar> Targets); }
public interface IP_SkillUse_User_After { void SkillUseAfter(Skill SkillD); }
public interface IP_SkillUse_Target { void AttackEffect(BattleChar hit, SkillParticle SP, int DMG, bool Cri); }
public interface IP_Hit { void Hit(SkillParticle SP, int Dmg, bool Cri); }
public interface IP_Dodge { void Dodge(BattleChar Char, SkillParticle SP); }
public interface IP_DamageChange { int DamageChange(Skill SkillD, BattleChar Target, int Damage, ref bool Cri, bool View); }
public interface IP_BattleStart_Ones { void BattleStart(BattleSystem Ins); }
