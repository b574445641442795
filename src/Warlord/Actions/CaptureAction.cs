/*
 * Moves a unit onto a capturable building if needed and advances or completes the capture. The
 * constructor reads the unit and building and plans a path while both are still in their starting
 * cells. ExecuteLogic changes the game state, and ExecuteAnimation plays the move and then the
 * capture effect. ExecuteAnimation reads isCaptured, which only ExecuteLogic sets, so Execute runs
 * the logic first. When animations are disabled, ExecuteLogic rebuilds the building and plays the
 * sound itself, and ExecuteAnimation returns at once.
 */
using UnityEngine;
using System.Collections.Generic;
using Warlord.Cells;
using Warlord.Units;
using Warlord.Combat;
using Warlord.Animations;
using Warlord.Utils;
using Warlord.Buildings;
using Warlord.Stage;
using System;
using Assets.Scripts.Tutorial;

namespace Warlord.Actions {
    public class CaptureAction : IAction {
        private Cell cellWithUnit;
        private Cell cellToMakeTheAction;

        private Unit unit;
        private Warlord.Buildings.Building building;

        private MoveAction moveAction;

        private System.Action onUpdateHud;

        private bool isCaptured;

        public CaptureAction(Weather weather, Cell cellWithUnit, Cell cellToMakeTheAction, System.Action onUpdateHud) {
            this.cellWithUnit = cellWithUnit;
            this.cellToMakeTheAction = cellToMakeTheAction;
            this.onUpdateHud = onUpdateHud;

            this.unit = cellWithUnit.GetUnit();
            this.building = cellToMakeTheAction.GetBuilding();

            // A capture from the unit's current cell needs no path, and moveAction stays null.
            if (cellWithUnit != cellToMakeTheAction) {
                PathFinderMap moveActionMap = new PathFinderMap(weather, cellWithUnit);
                PathFinderService pathFinder = new PathFinderService();
                List<Cell> path = pathFinder.GetPath(cellWithUnit, cellToMakeTheAction, moveActionMap);

                moveAction = new MoveAction(path);
            }
        }

        public void Execute() {
            ExecuteLogic();
            ExecuteAnimation (null);
        }

        public void ExecuteLogic () {
            // The check runs before the move, while the unit is still on cellWithUnit.
            // CanBeExecuted reads the unit from that cell.
            if (!CanBeExecuted()) {
                Debug.LogError("this action can not be executed");
                return;
            }

            if (moveAction != null) moveAction.ExecuteLogic();
            
            // Capture returns whether this turn finished the capture. A false result means
            // capturing is still in progress, and it gets the plain "Capture" sound and the
            // BuildingCapturing tutorial event.
            isCaptured = building.Capture(unit);
            unit.Deactivate();

            if (isCaptured) {
                if (onUpdateHud != null) onUpdateHud();
                CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.BuildingCaptured);
            } else {
                CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.BuildingCapturing);
            }

            if (GlobalSettings.Instance.DisabledAnimations) {
                if (isCaptured) {
                    building.RecreateBuilding(true);
                    // The sound is picked by the capturing unit's team, so a building taken by the
                    // AI plays the losing sound for the player.
                    if (unit.GetTeam().IsAi()) CallbackManager.Instance.PlaySound("CaptureLost", unit.transform);
                    else CallbackManager.Instance.PlaySound("CaptureWin", unit.transform);
                }
                else {
                    CallbackManager.Instance.PlaySound("Capture", unit.transform);
                }
            }
        }

        public void ExecuteAnimation (System.Action onFinish) {
            if (GlobalSettings.Instance.DisabledAnimations) return;

            // When there is a move, the capture animation is passed in as the move's finish
            // callback, so it starts only after the unit arrives.
            Action animationOrder = () => {
                CaptureAnimation.Create(unit, building, isCaptured, onFinish);
            };

            if (moveAction != null) {
                moveAction.ExecuteAnimation (animationOrder);
            } else {
                animationOrder();
            }
        }

        public bool CanBeExecuted () {
            // The target cell must be empty, or hold the capturing unit itself when it captures in
            // place.
            return cellToMakeTheAction.HasBuilding()
                    && cellToMakeTheAction.GetBuilding().GetBuildingType().CanBeCaptured()
                    && cellToMakeTheAction.GetBuilding().CanBeCaptured (cellWithUnit.GetUnit())
                    && (!cellToMakeTheAction.HasUnit() || cellToMakeTheAction == cellWithUnit)
                    && cellWithUnit.GetUnit().GetUnitType().CanCaptureBuilding ();
        }
    }
}
