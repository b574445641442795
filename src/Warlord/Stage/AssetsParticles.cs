/*
 * Holds inspector-assigned prefab references for particle effects such as explosions, dust, smoke
 * and unit highlights. It has no logic of its own.
 */
using UnityEngine;

namespace Warlord.Stage
{
    public class AssetsParticles : MonoBehaviour
    {
        public GameObject OneShotNuclear;
        public GameObject AttackFlyingRockets;
        public GameObject EnergyIncrease;
        public GameObject VehicleMoveDust;
        public GameObject AirplaneMoveDust;
        public GameObject UnitCanBeMovedEffect;
        public GameObject MediumExplosion;
        public GameObject BazookaSmokeEffect;
    }
}
