/*
 * Loads a passenger unit into a friendly transporter on a neighbouring or reachable cell. The
 * constructor stores both units and plans the passenger's path to the transporter's cell.
 * ExecuteLogic records the passenger on the transporter, parents its transform under the
 * transporter and empties its old cell. The passenger is then hidden, and a sound and transport
 * label are shown: straight away when animations are disabled, otherwise after it walks along the
 * path.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Tutorial;
using Warlord.Cells;
using Warlord.Combat;
using Warlord.Units;
using Warlord.Animations;
using Warlord.Utils;
using Warlord.Stage;

namespace Warlord.Actions {
    public class TransportAction : IAction {
        private Cell from;
        private Cell to;
        private Unit passenger;
        private Unit transporter;
        private List<Cell> path;

        public TransportAction(Weather weather, Cell from, Cell to) {
            this.from = from;
            this.to = to;

            passenger = from.GetUnit();
            transporter = to.GetUnit();

            PathFinderMap moveActionMap = new PathFinderMap(weather, from);
            PathFinderService pathFinder = new PathFinderService();
            path = pathFinder.GetPath(from, to, moveActionMap);
        }

        public void Execute() {
            CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.UnitLoad);

            ExecuteLogic();
            ExecuteAnimation (null);
        }

        public void ExecuteLogic () {
            if (!CanBeExecuted()) {
                Debug.LogError("Invalid Action");
            }
            
            from.GetUnit().Deactivate();
            // All the reads of from.GetUnit() come before RemoveUnit, while the passenger is still
            // on its starting cell.
            to.GetUnit().SetPassenger(from.GetUnit());
            from.GetUnit().transform.SetParent(to.GetUnit().transform);
            from.RemoveUnit();

            if (GlobalSettings.Instance.DisabledAnimations) {
                // The passenger stays in the scene as a child of the transporter. Turning off its
                // renderers and colliders hides it and stops it from being clicked.
                passenger.GetComponentsInChildren<MeshRenderer>().ToList().ForEach(mr => mr.enabled = false);
                passenger.GetComponentsInChildren<SkinnedMeshRenderer>().ToList().ForEach(mr => mr.enabled = false);
                passenger.GetComponentsInChildren<MeshCollider>().ToList().ForEach(mc => mc.enabled = false);
                CallbackManager.Instance.PlaySound("TransportPickup", passenger.transform);
                CallbackManager.Instance.CreateOrDestroyTransportLabel(transporter.transform, passenger);
            }
        }

        public void ExecuteAnimation (System.Action onFinish) {
            if (GlobalSettings.Instance.DisabledAnimations) return;
            
            System.Action animationOrder = () => {
                passenger.GetComponentsInChildren<MeshRenderer>().ToList().ForEach(mr => mr.enabled = false);
                passenger.GetComponentsInChildren<SkinnedMeshRenderer>().ToList().ForEach(mr => mr.enabled = false);
                passenger.GetComponentsInChildren<MeshCollider>().ToList().ForEach(mc => mc.enabled = false);
                CallbackManager.Instance.PlaySound("TransportPickup", passenger.transform);
                CallbackManager.Instance.CreateOrDestroyTransportLabel(transporter.transform, passenger);
                if (onFinish != null) onFinish();
            };
            // The passenger is already parented under the transporter by ExecuteLogic, so the path
            // points are converted into the transporter's local space.
            List<Vector3> points = path.Select(c => to.GetUnit().transform.InverseTransformPoint(c.transform.position)).ToList();
            MoveOnTerrain.Create(passenger.gameObject, points, animationOrder);
        }

        public bool CanBeExecuted () {
            // A unit can be transported only if its unit type's runtime class appears in the
            // transporter type's list of transportable types, and only if both units are on the
            // same team.
            return this.from.HasUnit() 
                    && this.to.HasUnit()
                    && this.from.GetUnit().GetTeam() == this.to.GetUnit().GetTeam()
                    && this.to.GetUnit().GetUnitType().GetUnitTypesThatCanBeTransported().Contains(this.from.GetUnit().GetUnitType().GetType());
        }
    }
}
