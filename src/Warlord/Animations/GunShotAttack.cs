/*
 * Machine-gun attack animation. KickOff schedules onUpdateUiAndDestroyUnits after 0.5 s through a
 * StageManager coroutine. It also adds a GunshotFlicker child to the attacker, whose flash
 * likewise lasts 0.5 s.
 */
using System;
using System.Collections;
using Assets.Scripts.Animations;
using Warlord.Animations;
using Warlord.Cells;
using Warlord.Stage;
using Warlord.Units;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Warlord.Animations
{
    public class GunShotAttack : IAttackAnimation
    {
        private readonly Unit attackerUnit;
        private readonly Action onUpdateUiAndDestroyUnits;

        public GunShotAttack(Unit attackerUnit, Unit defenderUnit, Action onUpdateUiAndDestroyUnits)
        {
            this.attackerUnit = attackerUnit;
            this.onUpdateUiAndDestroyUnits = onUpdateUiAndDestroyUnits;
        }

   

        public void KickOff()
        {
            StageManager.Instance.StartCoroutine(UpdateUiAndUnits(0.5f));

            GameObject go = new GameObject("GunShotAttack");
            // The parent is set before adding GunshotFlicker because its Awake runs inside
            // AddComponent and positions the light in the attacker's local space.
            go.transform.SetParent(attackerUnit.transform);
            go.AddComponent<GunshotFlicker>();
        }

        private IEnumerator UpdateUiAndUnits(float time)
        {
            yield return new WaitForSeconds(time);
            onUpdateUiAndDestroyUnits();
        }
    }
}
