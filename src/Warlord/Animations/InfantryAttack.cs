/*
 * Infantry attack animation. KickOff starts the shoot-burst clip with a GunshotFlicker flash on
 * the attacker. Through a StageManager coroutine, one second later it returns the attacker to its
 * idle clip and calls onUpdateUiAndDestroyUnits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Animations;
using Warlord.Animations;
using Warlord.Cells;
using Warlord.Stage;
using UnityEngine;
using Warlord.Units;
using Object = UnityEngine.Object;

namespace Warlord.Animations
{
    public class InfantryAttack : IAttackAnimation
    {
        private readonly Unit attackerUnit;
        private readonly Action onUpdateUiAndDestroyUnits;

        public InfantryAttack(Unit attackerUnit, Unit defenderUnit, Action onUpdateUiAndDestroyUnits)
        {
            this.attackerUnit = attackerUnit;
            this.onUpdateUiAndDestroyUnits = onUpdateUiAndDestroyUnits;
        }

   

        public void KickOff()
        {
            // The one-second delay outlasts the 0.5 s flash, so the flash is gone before the
            // callback runs.
            StageManager.Instance.StartCoroutine(UpdateUiAndUnits(1f));
            GameObject go = new GameObject("GunShotAttack");
            // The parent is set first so the flicker's Awake places its light relative to the
            // attacker.
            go.transform.SetParent(attackerUnit.transform);
            go.AddComponent<GunshotFlicker>();

            Animation anim = attackerUnit.gameObject.GetComponentInChildren<Animation>();
            anim.Play("infantry_combat_shoot_burst");
        }

        private IEnumerator UpdateUiAndUnits(float time)
        {
            yield return new WaitForSeconds(time);
            Animation animation = attackerUnit.gameObject.GetComponentInChildren<Animation>();
            animation.Play("infantry_guard_idle");
            onUpdateUiAndDestroyUnits();
        }
    }
}
