/*
 * Joins a unit into a friendly unit of the same type on another cell, adding its energy to that
 * unit and then destroying it. The constructor plans the path from the source cell, and
 * ExecuteLogic adds the energy and empties the source cell. The merging unit's GameObject is
 * destroyed either in ExecuteLogic when animations are disabled, or at the end of the walk
 * animation. The target unit keeps its cell throughout.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Warlord.Cells;
using Warlord.Combat;
using Warlord.Units;
using Warlord.Animations;
using Warlord.Utils;
using Warlord.Stage;
using System;

namespace Warlord.Actions {
    public class MergeAction : IAction {
        private Cell cellWithUnit;
        private Cell cellToMakeTheAction;

        private Unit unitToMerge;
        private Unit unitToMergeInto;
        
        private List<Cell> path;

        private bool isCaptured;

        public MergeAction(Weather weather, Cell cellWithUnit, Cell cellToMakeTheAction) {
            this.cellWithUnit = cellWithUnit;
            this.cellToMakeTheAction = cellToMakeTheAction;

            unitToMerge = cellWithUnit.GetUnit();
            unitToMergeInto = cellToMakeTheAction.GetUnit();
            
            // CanBeExecuted rejects equal cells, so any merge that passes validation has a path
            // for the animation.
            if (cellWithUnit != cellToMakeTheAction) {
                PathFinderMap moveActionMap = new PathFinderMap(weather, cellWithUnit);
                PathFinderService pathFinder = new PathFinderService();
                path = pathFinder.GetPath(cellWithUnit, cellToMakeTheAction, moveActionMap);
            }
        }

        public void Execute() {
            ExecuteLogic();
            ExecuteAnimation (null);
        }

        public void ExecuteLogic () {
            if (!CanBeExecuted()) {
                Debug.LogError("this action can not be executed");
                return;
            }
            
            // The merging unit's energy is passed to ReduceEnergy as a negative value. For
            // example, an energy of 4 is passed as -4. The energy is read before the source cell
            // is emptied on the next line.
            unitToMergeInto.ReduceEnergy(-1f * unitToMerge.GetEnergy());
            cellWithUnit.RemoveUnit();

            // With animations enabled, the sound, the label update and the GameObject destruction
            // all wait for the animation callback instead.
            if (GlobalSettings.Instance.DisabledAnimations) {
                CallbackManager.Instance.PlaySound("MergeUnits", unitToMergeInto.transform);
                CallbackManager.Instance.CreateOrDestroyOrUpdateEnergyLabel(unitToMergeInto.transform, unitToMergeInto.GetEnergy());
                MonoBehaviour.Destroy(unitToMerge.gameObject);
            }
        }

        public void ExecuteAnimation (Action onFinish) {
            if (GlobalSettings.Instance.DisabledAnimations) return;
            
            Action animOrder = () => {
                
                CallbackManager.Instance.PlaySound("MergeUnits", unitToMergeInto.transform);
                CallbackManager.Instance.CreateOrDestroyOrUpdateEnergyLabel(unitToMergeInto.transform, unitToMergeInto.GetEnergy());
                MonoBehaviour.Destroy(unitToMerge.gameObject);
                if (onFinish != null) onFinish();
            };

            if (path != null) {
                // The points are given in the source cell's local space. The merging unit walks
                // along the path and is then destroyed in animOrder.
                List<Vector3> points = path.Select(c => cellWithUnit.transform.InverseTransformPoint(c.transform.position)).ToList();
                MoveOnTerrain.Create(unitToMerge.gameObject, points, animOrder);
            } else {
                animOrder();
            }
        }

        public bool CanBeExecuted () {
            return this.cellWithUnit != this.cellToMakeTheAction
                    && this.cellToMakeTheAction.HasUnit()
                    && this.cellToMakeTheAction.GetUnit().GetTeam() == this.cellWithUnit.GetUnit().GetTeam()
                    && this.cellToMakeTheAction.GetUnit().GetUnitType() == this.cellWithUnit.GetUnit().GetUnitType();
        }
    }
}
