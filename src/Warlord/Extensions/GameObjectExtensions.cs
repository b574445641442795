/*
 * Extension helpers for Unity game objects: one destroys child objects, the other scales the
 * particle systems below an object.
 */
using System;
using Warlord.Stage;
using UnityEngine;

namespace Warlord.Extensions {
    public static class GameObjectExtensions {
        /// <summary>
        /// Every direct child except the given one is destroyed; with except left null, all
        /// children are destroyed.
        /// </summary>
        public static void DestroyAllChildren(this GameObject go, Transform except = null) {
            foreach (Transform child in go.transform) {
                if (child != except) {
                    UnityEngine.Object.Destroy(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Start size, start speed, shape angle and radius are multiplied by amount, and simulation
        /// speed by simulationSpeed. For example, amount 2 turns a start size of 0.5 into 1.
        /// </summary>
        public static void ScaleParticleSystemsInChildren(this GameObject go, float amount, float simulationSpeed) {
            var particleSystems = go.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem ps in particleSystems) {
                var main = ps.main;
                main.startSizeMultiplier *= amount;
                main.startSpeedMultiplier *= amount;

                var shape = ps.shape;
                shape.angle *= amount;
                shape.radius *= amount;

                main.simulationSpeed *= simulationSpeed;
            }
        }

    }
}
