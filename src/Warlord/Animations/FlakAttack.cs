/*
 * Flak attack animation. Two coroutines hosted on StageManager run side by side. One calls
 * onUpdateUiAndDestroyUnits after 1.5 s, and the other plays five flak shots 0.3 s apart, which
 * also spans 1.5 s.
 */
using System;
using System.Collections;
using Assets.Scripts.Animations;
using UnityEngine;
using Warlord.Stage;
using Warlord.Units;
using Object = UnityEngine.Object;

namespace Warlord.Animations
{
    public class FlakAttack : IAttackAnimation
    {
        private readonly Unit attackerUnit;
        private readonly Action onUpdateUiAndDestroyUnits;

        public FlakAttack(Unit attackerUnit, Unit defenderUnit, Action onUpdateUiAndDestroyUnits)
        {
            this.attackerUnit = attackerUnit;
            this.onUpdateUiAndDestroyUnits = onUpdateUiAndDestroyUnits;
        }

        public void KickOff()
        {
            StageManager.Instance.StartCoroutine(UpdateUiAndUnits(1.5f));
            StageManager.Instance.StartCoroutine(RepeatFlakSound());
        }

        private IEnumerator RepeatFlakSound()
        {
            for(int i = 0; i < 5; i++)
            {
                // Unity's overloaded comparison treats a destroyed attacker as null too. In that
                // case the shot and its wait are both skipped, so the loop ends at once.
                if (attackerUnit != null)
                {
                    CallbackManager.Instance.PlaySound("FlakShot", attackerUnit.transform);
                    yield return new WaitForSeconds(0.3f);
                }
            }
        }

        private IEnumerator UpdateUiAndUnits(float time)
        {
            yield return new WaitForSeconds(time);
            onUpdateUiAndDestroyUnits();
        }
    }
}
