/*
 * Picks the attack animation by the exact runtime type of the attacker's unit type, so subclasses
 * do not match. Checks run in order: Infantry, Mech, AntiAirTank, then any type with a wide shot
 * gets rockets and every remaining type gets the gunshot. Every animation receives the callback
 * that updates UI and removes units.
 */
using System;
using Assets.Scripts.Animations;
using Warlord.Cells;
using Warlord.Units;

namespace Warlord.Animations
{
    public class AttackAnimationFactory
    {
        public IAttackAnimation GetAttackAnimation(Action onUpdateUiAndDestroyUnits, Cell attackerCell, Cell defenderCell, 
            Unit attackerUnit, Unit defenderUnit)
        {
            IUnitType unitType = attackerUnit.GetUnitType();
            if (unitType.GetType() == typeof(Infantry))
            {
                return new InfantryAttack(attackerUnit, defenderUnit, onUpdateUiAndDestroyUnits);
            }
            if (unitType.GetType() == typeof(Mech))
            {
                return new MechAttack(attackerUnit, defenderCell, onUpdateUiAndDestroyUnits);
            }
            if (unitType.GetType() == typeof(AntiAirTank))
            {
                return new FlakAttack(attackerUnit, defenderUnit, onUpdateUiAndDestroyUnits);
            }
            
            if (unitType.GetWideShot() != null)
            {
                return new RocketsAttack(attackerCell, defenderCell, onUpdateUiAndDestroyUnits);
            }
            return new GunShotAttack(attackerUnit, defenderUnit, onUpdateUiAndDestroyUnits);
        }
    }
}
