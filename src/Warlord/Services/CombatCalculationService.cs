/*
 * Rates an attack in money: the defender's price times the damage it takes, minus the attacker's
 * price times the damage it takes, each scaled by 0.01. Example: price 7000 and damage 50 against
 * price 6000 and damage 20 gives 3500 − 1200 = 2300.
 */
using Warlord.Cells;
using Warlord.Combat;
using Warlord.Units;
using Warlord.Utils;

namespace Warlord.Services
{
    public class CombatCalculationService
    {
        public CombatCalculationService()
        {
        }

        public float GetCombatMoneyBalance(Weather weather, Cell cellWhereUnitAttacks, Unit attacker, Cell cellWhereUnitDefends, Unit defender)
        {
            CombatResult combatResult = CombatCharacteristics.GetCombatResult(weather, cellWhereUnitAttacks, attacker, cellWhereUnitDefends, defender);
            
            float result = defender.GetUnitType().GetPrice() * combatResult.DamageToDefendingUnit * 0.01f
                - attacker.GetUnitType().GetPrice() * combatResult.DamageToAttackingUnit * 0.01f;
            return result;
        }
    }
}
