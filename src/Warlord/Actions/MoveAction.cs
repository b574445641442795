/*
 * Moves a unit along a path of cells. The path is either computed from a start and an end cell or
 * supplied by another action. Init takes the first and last cells of the path and the unit
 * standing on the first one. ExecuteLogic moves the unit between the cells, and ExecuteAnimation
 * walks its GameObject along the path. Other actions call these two methods separately so that
 * they can chain their own animation onto the move.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Tutorial;
using Warlord.Animations;
using Warlord.Cells;
using Warlord.Stage;
using Warlord.Units;
using Warlord.Utils;

namespace Warlord.Actions {
    public class MoveAction : IAction {
        private List<Cell> path;
        private Cell from;
        private Cell to;
        private Unit unit;
        
        public MoveAction (Weather weather, Cell from, Cell to) {
            if (from == to) Debug.LogError("invalid move action");
            PathFinderMap moveActionMap = new PathFinderMap(weather, from);
            PathFinderService pathFinder = new PathFinderService();
            List<Cell> path = pathFinder.GetPath(from, to, moveActionMap);

            this.Init(path);
        }

        public MoveAction (List<Cell> path) {
            this.Init(path);
        }

        private void Init (List<Cell> path) {
            this.path = path;
            // The path is expected to start on the unit's cell and end on the destination cell.
            from = path.First();
            to = path.Last();
            unit = from.GetUnit();

            if (!CanBeExecuted()) {
                Debug.LogError("Invalid Action");
            }
        }

        public void Execute () {
            CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.MoveUnit);

            ExecuteLogic();
            ExecuteAnimation (null);
        }

        public void ExecuteLogic () {
            if (!CanBeExecuted()) {
                Debug.LogError("Invalid Action");
            }
            
            from.GetUnit().Deactivate();
            from.RemoveUnit();
            to.AddUnit(unit);

            if (GlobalSettings.Instance.DisabledAnimations) {
                // Without an animation, the unit snaps to its new cell's local origin.
                unit.transform.localPosition = Vector3.zero;
            }
        }

        public void ExecuteAnimation (System.Action onFinish) {
            if (GlobalSettings.Instance.DisabledAnimations) return;
            // The points are in the destination cell's local space, the same space the zero
            // position above uses.
            List<Vector3> points = path.Select(c => to.transform.InverseTransformPoint(c.transform.position)).ToList();
            MoveOnTerrain.Create(unit.gameObject, points, onFinish);
        }

        public bool CanBeExecuted () {
            // A path needs at least two cells, an occupied start and an empty end. A single-cell
            // path, where the start equals the end, is rejected.
            if (this.path == null || this.path.Count < 2) return false;
            return this.path.First().HasUnit() && !this.path.Last().HasUnit();
        }
    }
}
