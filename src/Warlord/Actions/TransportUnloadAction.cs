/*
 * Unloads a transporter's passenger onto a cell, moving the transporter first when the unload is
 * made from another cell. The constructor captures both units and, when the cells differ, builds a
 * MoveAction along a found path. ExecuteLogic applies the state change at once, and
 * ExecuteAnimation replays it by chaining the passenger's short move after the transporter's move.
 * With animations disabled, ExecuteLogic reveals the passenger and updates labels itself, and
 * ExecuteAnimation does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Tutorial;
using UnityEngine;
using Warlord.Animations;
using Warlord.Cells;
using Warlord.Stage;
using Warlord.Units;
using Warlord.Utils;
using Object = UnityEngine.Object;

namespace Warlord.Actions
{
    public class TransportUnloadAction : IAction
    {
        private readonly Cell cellWithUnit;
        private readonly Cell cellToMakeTheAction;
        private readonly Cell cellToUnloadTo;
        private readonly Unit transporter;
        private readonly Unit passenger;

        private readonly MoveAction moveTransporterAction; // this can be null

        public TransportUnloadAction(Weather weather, Cell cellWithUnit,
            Cell cellToMakeTheAction, Cell cellToUnloadTo)
        {
            this.cellWithUnit = cellWithUnit;
            this.cellToMakeTheAction = cellToMakeTheAction;
            this.cellToUnloadTo = cellToUnloadTo;
            this.transporter = cellWithUnit.GetUnit();
            this.passenger = cellWithUnit.GetUnit().GetPassenger();

            // The transporter moves only when the unload is made from a different cell. With equal
            // cells, moveTransporterAction stays null and no path is searched.
            if (cellWithUnit != cellToMakeTheAction)
            {
                var pathFinderMap = new PathFinderMap(weather, cellWithUnit, false);
                PathFinderService finderService = new PathFinderService();
                List<Cell> path = finderService.GetPath(cellWithUnit, cellToMakeTheAction, pathFinderMap);
                moveTransporterAction = new MoveAction(path);
            }
        }

        public void Execute()
        {
            // Logic runs before animation, so the animations play over units already placed on
            // their final cells. Passing null means nothing is notified when the animation ends.
            CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.UnitUnload);
            ExecuteLogic();
            ExecuteAnimation(null);
        }

        public void ExecuteLogic()
        {
            if (!CanBeExecuted())
            {
                Debug.LogError("Invalid Action");
            }

            if (moveTransporterAction != null)
            {
                moveTransporterAction.ExecuteLogic();
            }

            transporter.UnloadPassenger(cellToUnloadTo);

            // Without animations nothing else reveals the passenger. This block does what
            // ExecutePassengerMoveAnimation does around a move: it enables renderers and
            // colliders, plays the sound and refreshes both labels.
            if (GlobalSettings.Instance.DisabledAnimations)
            {
                passenger.GetComponentsInChildren<MeshRenderer>().ToList()
                    .ForEach(mr => mr.enabled = true);
                passenger.GetComponentsInChildren<SkinnedMeshRenderer>().ToList()
                    .ForEach(mr => mr.enabled = true);
                passenger.GetComponentsInChildren<MeshCollider>().ToList()
                    .ForEach(mc => mc.enabled = true);

                passenger.transform.localPosition = Vector3.zero;
                CallbackManager.Instance.PlaySound("TransportPickup", passenger.transform);

                CallbackManager.Instance.CreateOrDestroyTransportLabel(transporter.transform, null);
                CallbackManager.Instance.CreateOrDestroyOrUpdateEnergyLabel(passenger.transform, passenger.GetEnergy());

            }
        }

        public void ExecuteAnimation(Action onFinish)
        {
            if (GlobalSettings.Instance.DisabledAnimations)
            {
                return;
            }

            if (moveTransporterAction != null)
            {
                // This is chained so the passenger starts moving only after the transporter has
                // arrived.
                moveTransporterAction.ExecuteAnimation(() => { ExecutePassengerMoveAnimation(onFinish); });
            }
            else
            {
                ExecutePassengerMoveAnimation(onFinish);
            }
        }

        private void ExecutePassengerMoveAnimation(Action onFinish)
        {
            // The unit is found through the destination cell, so this relies on ExecuteLogic
            // having already put the passenger there.
            cellToUnloadTo.GetUnit().GetComponentsInChildren<MeshRenderer>().ToList()
                .ForEach(mr => mr.enabled = true);
            passenger.GetComponentsInChildren<SkinnedMeshRenderer>().ToList()
                .ForEach(mr => mr.enabled = true);
            cellToUnloadTo.GetUnit().GetComponentsInChildren<MeshCollider>().ToList()
                .ForEach(mc => mc.enabled = true);

            CallbackManager.Instance.PlaySound("TransportPickup", passenger.transform);

            CallbackManager.Instance.CreateOrDestroyTransportLabel(transporter.transform, null);
            CallbackManager.Instance.CreateOrDestroyOrUpdateEnergyLabel(passenger.transform, passenger.GetEnergy());

            List<Cell> cellPath = new List<Cell>();
            cellPath.Add(cellToMakeTheAction);
            cellPath.Add(cellToUnloadTo);
            // Both points are in the unload cell's local space, which MoveOnTerrain treats as the
            // passenger's parent space. The second point is the cell's own origin, so the
            // passenger ends at Vector3.zero; the first is the action cell's offset from it.
            List<Vector3> path = cellPath.Select(c => cellToUnloadTo.transform.InverseTransformPoint(c.transform.position)).ToList();
            passenger.transform.localPosition = path.First();

            MoveOnTerrain.Create(passenger.gameObject, path, onFinish);
        }

        public bool CanBeExecuted()
        {
            // The action is valid when the transporter is on its start cell and a passenger is
            // aboard. The target must be empty or be that start cell, which the transporter leaves
            // when it moves. At least one non-water neighbor of the action cell must be free.
            return cellWithUnit.HasUnit() // transport must be there
                   && (!cellToUnloadTo.HasUnit() || cellToUnloadTo == cellWithUnit)
                   && cellWithUnit.GetUnit().HasPassenger()
                   && GetUnloadLocations().Any();
        }

        private List<Cell> GetUnloadLocations()
        {
            // Neighbors of the action cell that are empty (or the transporter's start cell) and
            // not water.
            var unload = cellToMakeTheAction.GetNeighbors().Where(c => (!c.HasUnit() || c == cellWithUnit) && !c.CellType.IsWater()).ToList();
            return unload;
        }
    }
}
