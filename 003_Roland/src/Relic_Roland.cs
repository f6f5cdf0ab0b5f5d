/*
 * Relic that, at battle start, adds the B_Roland_Relic buff to every ally in the battle's ally
 * list, with each ally as its own source.
 */
using GameDataEditor;
using UnityEngine;
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;

namespace Roland
{
    public class Relic_Roland : PassiveItemBase, IP_BattleStart_Ones
    {
        public void BattleStart(BattleSystem Ins)
        {
            foreach (BattleAlly battleAlly in BattleSystem.instance.AllyList)
            {
                battleAlly.BuffAdd("B_Roland_Relic", battleAlly, false, 0, false, -1, false);
            }
        }
    }
}
