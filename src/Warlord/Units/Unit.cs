using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;
using Warlord.Teams;

namespace Warlord.Units
{
    /// <summary>
    /// A unit on the board: its type, team, energy (100 is full health) and whether it may still
    /// act this turn; a transporter holds at most one passenger as its child.
    /// </summary>
    public class Unit : MonoBehaviour
    {
        private IUnitType unitType;
        private Team team;
        private float energy;
        private bool isActive;
        private Unit passenger;
        private GameObject canBeMovedEffect;

        public static Unit Create(Cell cell, IUnitType unitType, Team team, bool isActive = false, float energy = 100)
        {
            Unit unit = CreateUnit(unitType, team, isActive, energy);
            cell.AddUnit(unit);
            unit.transform.localPosition = Vector3.zero;
            return unit;
        }

        /// <summary>
        /// The passenger sits under its transporter and on no cell until it is unloaded.
        /// </summary>
        public static Unit CreateTransportedUnit(Unit transporter, IUnitType unitType, Team team, bool isActive, float energy)
        {
            Unit unit = CreateUnit(unitType, team, isActive, energy);
            unit.transform.SetParent(transporter.transform, false);
            transporter.SetPassenger(unit);
            return unit;
        }

        private static Unit CreateUnit(IUnitType unitType, Team team, bool isActive, float energy)
        {
            GameObject unitObject = new GameObject(unitType.GetName());
            Unit unit = unitObject.AddComponent<Unit>();
            unit.unitType = unitType;
            unit.team = team;
            unit.energy = energy;

            GameObject model = unitType.ConstructModel(unitObject.transform);
            model.SetActive(true);
            new UnitsColorizationService().Colorize(model, team.teamType);

            if (isActive)
            {
                unit.Reactivate();
            }
            return unit;
        }

        public IUnitType GetUnitType()
        {
            return unitType;
        }

        public Team GetTeam()
        {
            return team;
        }

        public float GetEnergy()
        {
            return energy;
        }

        /// <summary>
        /// A negative damage adds energy (merging), up to the full 100.
        /// </summary>
        public void ReduceEnergy(float damage)
        {
            energy = Mathf.Min(100, energy - damage);
        }

        public void Heal(float amount)
        {
            energy = Mathf.Min(100, energy + amount);
        }

        public bool IsDead()
        {
            return energy <= 0;
        }

        public bool IsActive()
        {
            return isActive;
        }

        public void Deactivate()
        {
            isActive = false;
            if (canBeMovedEffect != null)
            {
                Destroy(canBeMovedEffect);
                canBeMovedEffect = null;
            }
        }

        /// <summary>
        /// An active unit shows the "can be moved" effect until it is deactivated.
        /// </summary>
        public void Reactivate()
        {
            isActive = true;
            if (canBeMovedEffect == null)
            {
                canBeMovedEffect = Instantiate(StageManager.Instance.AssetsParticles.UnitCanBeMovedEffect, transform);
                canBeMovedEffect.transform.localPosition = Vector3.zero;
                canBeMovedEffect.SetActive(true);
            }
        }

        public bool HasPassenger()
        {
            return passenger != null;
        }

        public Unit GetPassenger()
        {
            return passenger;
        }

        public void SetPassenger(Unit unit)
        {
            passenger = unit;
        }

        public void UnloadPassenger(Cell cell)
        {
            Unit unloadedUnit = passenger;
            passenger = null;
            cell.AddUnit(unloadedUnit);
        }
    }
}
