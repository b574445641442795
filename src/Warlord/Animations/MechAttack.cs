/*
 * Bazooka attack animation for Mech units. KickOff plays the shoot clip, a launch sound and a
 * smoke effect at the attacker. After 1.5 s, a StageManager coroutine plays an explosion sound and
 * effect on the defender's cell. It then returns the attacker to idle and calls
 * onUpdateUiAndDestroyUnits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Animations;
using Warlord.Animations;
using Warlord.Cells;
using Warlord.Extensions;
using Warlord.Stage;
using UnityEngine;
using Warlord.Units;
using Object = UnityEngine.Object;

namespace Warlord.Animations
{
    public class MechAttack : IAttackAnimation
    {
        private readonly Unit attackerUnit;
        private readonly Cell defenderCell;
        private readonly Action onUpdateUiAndDestroyUnits;

        public MechAttack(Unit attackerUnit, Cell defenderCell, Action onUpdateUiAndDestroyUnits)
        {
            this.attackerUnit = attackerUnit;
            this.defenderCell = defenderCell;
            this.onUpdateUiAndDestroyUnits = onUpdateUiAndDestroyUnits;
        }

        public void KickOff()
        {
            StageManager.Instance.StartCoroutine(UpdateUiAndUnits(1.5f));
            Animation anim = attackerUnit.gameObject.GetComponentInChildren<Animation>();
            anim.Play("rocketlauncher_combat_shoot");
            CallbackManager.Instance.PlaySound("BazookaStart", attackerUnit.transform);

            GameObject fireEffect = Object.Instantiate(StageManager.Instance.AssetsParticles.BazookaSmokeEffect);
            // The effect has no parent, so the world position set next, 10 units above the
            // attacker, is the one that counts.
            fireEffect.transform.localPosition = Vector3.zero;
            fireEffect.transform.position = attackerUnit.transform.position + new Vector3(0,10,0);
            fireEffect.transform.localRotation = Quaternion.identity;

            // This copies the attacker's rotation and turns it 180 degrees about the vertical, so
            // the smoke points away from where the attacker faces.
            Vector3 rotation = attackerUnit.transform.rotation.eulerAngles;
            rotation.y += 180;
            fireEffect.transform.eulerAngles = rotation;
        }

        private IEnumerator UpdateUiAndUnits(float time)
        {
            yield return new WaitForSeconds(time);
            CallbackManager.Instance.PlaySound("BazookaExplosion", defenderCell.transform);
            // The explosion is parented to the defender's cell, so the local offset below lifts it
            // 9 units above that cell.
            GameObject explosion = Object.Instantiate(StageManager.Instance.AssetsParticles.MediumExplosion, defenderCell.transform);
            explosion.SetActive(true);
            explosion.transform.localPosition = new Vector3(0, 9, 0);
            explosion.ScaleParticleSystemsInChildren(10f, 0.8f);
            Animation animation = attackerUnit.gameObject.GetComponentInChildren<Animation>();
            animation.Play("infantry_guard_idle");
            onUpdateUiAndDestroyUnits();
        }
    }
}
