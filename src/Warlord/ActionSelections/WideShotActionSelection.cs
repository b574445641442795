/*
 * Lets a unit with a wide-shot weapon fire from where it stands, as one entry in the action menu.
 * CanBeExecuted offers the action only when the unit has a wide shot, is not asked to move and has
 * at least one enemy in range. Execute shows a predicted-damage label on each target and then
 * hands input over to a cell-choosing state that highlights those targets. The player's pick comes
 * back through OnChooseCell, which runs the attack and checks for game over. Every exit from
 * OnChooseCell clears the labels and sets a new input state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Services;
using Warlord.Actions;
using Warlord.Cells;
using Warlord.Combat;
using Warlord.Control;
using Warlord.Services;
using Warlord.Utils;

namespace Warlord.ActionSelections {
    public class WideShotActionSelection : IActionSelection {
        private InputATM inputAtm;
        private InputStateFactory inputStateFactory;

        private Cell cellWithUnit;
        private Cell cellToMakeTheAction;

        public WideShotActionSelection(InputATM inputAtm, InputStateFactory inputStateFactory, Cell cellWithUnit, Cell cellToMakeTheAction) {
            this.inputAtm = inputAtm;
            this.inputStateFactory = inputStateFactory;

            this.cellWithUnit = cellWithUnit;
            this.cellToMakeTheAction = cellToMakeTheAction;
        }

        /// <summary>
        /// All three conditions must hold. The second one requires the action cell to be the unit's
        /// own cell, so a wide-shot unit can never move and shoot in the same action.
        /// </summary>
        public bool CanBeExecuted () {
            if (cellWithUnit.GetUnit().GetUnitType().GetWideShot() == null) return false;

            if (cellWithUnit != cellToMakeTheAction) return false;

            List<Cell> attackableCells = GetAttackableCells();
            
            return attackableCells.Any();
        }

        private List<Cell> GetAttackableCells () {
            UnitsAttackableCellsService attackableCellsService = new UnitsAttackableCellsService();
            // The unit's own cell is passed as both the attacker cell and the firing cell, because
            // the shot is always made without moving.
            List<Cell> attackableCells = attackableCellsService.GetAttackableEnemies(inputAtm.GetWeather(), cellWithUnit, cellWithUnit);
            return attackableCells;
        }

        public void Execute (InputATM inputAtm) {
            List<Cell> attackableCells = GetAttackableCells();
            Dictionary<Transform, int> damageByTransform = new Dictionary<Transform, int>();
            foreach (Cell cell in attackableCells) {
                // This only predicts the damage for the labels and changes no energy. For example,
                // a predicted 7.6 damage is rounded to 8 on that target's label.
                CombatResult combatResult = CombatCharacteristics.GetCombatResult(inputAtm.GetWeather(), cellToMakeTheAction, cellWithUnit.GetUnit(), cell, cell.GetUnit());
                damageByTransform.Add(cell.transform, Mathf.RoundToInt(combatResult.DamageToDefendingUnit));
            }

            CallbackManager.Instance.SetDamageLabels(damageByTransform);
            
            // OnChooseCell is the only way back from this state, whichever cell the player picks.
            IInputState state = inputStateFactory.GetOnChooseCellState(attackableCells, Color.red, OnChooseCell);
            
            inputAtm.SetState(state);
        }

        private void OnChooseCell (Cell cell) {
            // The target list is built again, so a pick outside it falls through to the clean-up
            // below without attacking.
            List<Cell> attackableCells = GetAttackableCells();

            if (attackableCells.Contains(cell)) {
                AttackAction attackAction = new AttackAction(inputAtm.GetWeather(), cellWithUnit, cell, cellToMakeTheAction);
                attackAction.Execute();

                GameOverDeterminationService gameOverDeterminationService = new GameOverDeterminationService(inputAtm.GetCells(), inputAtm.GetTeams());
                if (gameOverDeterminationService.GameIsOver(inputAtm.GetCurrentDayNumber())) {
                    CallbackManager.Instance.SetDamageLabels(new Dictionary<Transform, int>());
                    inputAtm.SetState(InputStateType.OnGameFinish);
                    return;
                }
            }

            CallbackManager.Instance.SetDamageLabels(new Dictionary<Transform, int>());
            inputAtm.SetState(InputStateType.OnEmptySelection);
        }

        public string GetUiName () {
            return "Wide Shot";
        }
    }
}
