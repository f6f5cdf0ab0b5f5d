// Stand-in for the host game's data classes and its engine's few types that the Roland parts use;
// the other namespaces they import are only placeholders, so that the imports resolve.
using System;

namespace GameDataEditor
{
    public class SkillEffect
    {
        public int DMG_Per, HEAL_Per;
    }

    public class GDESkillData
    {
        public string Key, KeyID, User, Description = "";
        public int UseAp;
        public SkillEffect Effect_Target = new SkillEffect();
    }

    public class GDESkillExtendedData
    {
        public string Particle, Particle_Path;
        public GDESkillExtendedData(string key) => Particle = Particle_Path = key + " (placeholder, no art)";
    }

    public static class GDEItemKeys
    {
        public const string SkillExtended_Public_1_Ex = "SkillExtended_Public_1_Ex", Buff_B_EnemyTaunt = "B_EnemyTaunt";
    }
}

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Writes to standard output here; Unity logs to its Console instead.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// Ignores the seconds; in Unity, yielding this pauses a coroutine for that scaled time.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }

    public class WaitForSecondsRealtime
    {
        public WaitForSecondsRealtime(float seconds) { }
    }
}

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        public static class System_SkillSelect
        {
            public static string CreateSkill => "Choose a skill";
        }
    }
}

namespace Spine { internal class Placeholder { } }
namespace Spine.Unity { internal class Placeholder { } }
namespace DarkTonic.MasterAudio { internal class Placeholder { } }
namespace SRDebugger.Services { internal class Placeholder { } }
namespace Characters { internal class Placeholder { } }
