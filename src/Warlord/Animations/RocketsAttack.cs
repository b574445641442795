/*
 * Rocket attack animation for unit types with a wide shot. KickOff spawns a flying-rockets effect
 * at the attacker's cell and hands it to RocketsAttackParable. When that flight ends,
 * StartExplosion shows a large explosion on the defender's cell and calls
 * onUpdateUiAndDestroyUnits. The callback therefore waits on the flight length rather than a fixed
 * delay.
 */
using System;
using Assets.Scripts.Animations;
using Warlord.Animations;
using Warlord.Cells;
using Warlord.Extensions;
using Warlord.Stage;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Warlord.Animations
{
    public class RocketsAttack : IAttackAnimation
    {
        private readonly Cell attackerCell;
        private readonly Cell defenderCell;
        private readonly Action onUpdateUiAndDestroyUnits;

        public RocketsAttack(Cell attackerCell, Cell defenderCell, Action onUpdateUiAndDestroyUnits)
        {
            this.attackerCell = attackerCell;
            this.defenderCell = defenderCell;
            this.onUpdateUiAndDestroyUnits = onUpdateUiAndDestroyUnits;
        }

        public void KickOff()
        {
            GameObject ammo = Object.Instantiate(StageManager.Instance.AssetsParticles.AttackFlyingRockets);
            // The rockets have no parent, so the world position set next decides where they start.
            ammo.transform.localPosition = Vector3.zero;
            ammo.transform.position = attackerCell.transform.position;

            CallbackManager.Instance.PlaySound("RocketStart", ammo.transform);
            RocketsAttackParable.Create(ammo, attackerCell.transform.position, defenderCell.transform.position, 
                () => StartExplosion());
        }

        private void StartExplosion()
        {

            GameObject explosion = Object.Instantiate(StageManager.Instance.AssetsParticles.OneShotNuclear, defenderCell.transform);
            explosion.SetActive(true);
            // The explosion is parented to the defender's cell, so this lifts it 5 units above
            // that cell.
            explosion.transform.localPosition = new Vector3(0, 5, 0);
            explosion.ScaleParticleSystemsInChildren(5f, 0.8f);
            
            CallbackManager.Instance.PlaySound("ExplosionBig", defenderCell.transform);
            onUpdateUiAndDestroyUnits();
        }
    }

}
