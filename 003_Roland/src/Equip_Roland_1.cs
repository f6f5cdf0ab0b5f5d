/*
 * Equipment that raises dodge and three resistances and lowers aggro by 75 percent; at battle
 * start it calls CharacterDraw for its holder on the ally team.
 */
using GameDataEditor;

namespace Roland
{
    public class Equip_Roland_1 : EquipBase, IP_BattleStart_Ones
    {
        public override void Init()
        {
            base.Init();
            PlusStat.dod = 15;
			PlusStat.RES_CC = 10;
			PlusStat.RES_DEBUFF = 10;
			PlusStat.RES_DOT = 10;
			PlusStat.AggroPer = -75;
		}
		public void BattleStart(BattleSystem Ins)
		{
			BattleSystem.instance.AllyTeam.CharacterDraw(BChar, null);
		}
	}
}
