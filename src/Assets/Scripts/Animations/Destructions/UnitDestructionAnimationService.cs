/*
 * Plays a unit's death clip and removes its GameObject after a delay. The delay runs as a
 * coroutine on StageManager.Instance, because this class is not a MonoBehaviour and cannot host
 * coroutines itself.
 */
using System.Collections;
using Assets.Scripts.Animations;
using Warlord.Animations;
using Warlord.Stage;
using UnityEngine;
using Warlord.Units;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Animations.Destructions
{
    class UnitDestructionAnimationService
    {
        public void PlayAnimationAndDestroy(Unit unit)
        {
            // This compares exact runtime types, so subclasses of Infantry or Mech fall through to
            // the short destroy. The two matched types wait 1.5 s so their death clip can play.
            if (unit.GetUnitType().GetType() == typeof(Infantry))
            {
                Animation anim = unit.gameObject.GetComponentInChildren<Animation>();
                anim.Play("infantry_death_A");
                StageManager.Instance.StartCoroutine(Destroy(1.5f, unit));
            }
            else if (unit.GetUnitType().GetType() == typeof(Mech))
            {
                Animation anim = unit.gameObject.GetComponentInChildren<Animation>();
                anim.Play("rocketlauncher_death_A");
                StageManager.Instance.StartCoroutine(Destroy(1.5f, unit));
            }
            else
            {
                StageManager.Instance.StartCoroutine(Destroy(0.1f, unit));
            }
        }

        private IEnumerator Destroy(float time, Unit unit)
        {
            yield return new WaitForSeconds(time);
            Object.Destroy(unit.gameObject);
        }
    }
}
