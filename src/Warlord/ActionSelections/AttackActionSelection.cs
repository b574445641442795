/*
 * Offers an attack from the target cell, where the unit would stand to fire. It first checks that
 * enemies are in reach from there. When executed, it labels each target with predicted damage and
 * hands control to a cell-picking input state. When the player picks a cell, the attack runs if
 * that cell is still a valid target, and a game-over check follows. The damage labels are then
 * cleared before returning to the empty-selection or game-finish state.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Services;
using UnityEngine;
using Warlord.Actions;
using Warlord.Cells;
using Warlord.Combat;
using Warlord.Control;
using Warlord.Services;

namespace Warlord.ActionSelections
{
    public class AttackActionSelection : IActionSelection
    {
        private InputATM inputAtm;
        private InputStateFactory inputStateFactory;
        private Cell cellWithUnit;
        private Cell cellToMakeTheAction;

        public AttackActionSelection(InputATM inputAtm, InputStateFactory inputStateFactory, Cell cellWithUnit, Cell cellToMakeTheAction)
        {
            this.inputAtm = inputAtm;
            this.inputStateFactory = inputStateFactory;
            this.cellWithUnit = cellWithUnit;
            this.cellToMakeTheAction = cellToMakeTheAction;
        }

        public bool CanBeExecuted()
        {
            List<Cell> attackableCells = GetAttackableCells();
            // Allowed only for units with no wide shot and nothing they can transport, and only
            // when the target cell is empty or is the unit's own cell.
            bool canBeExecuted = attackableCells.Any() &&
                cellWithUnit.GetUnit().GetUnitType().GetWideShot() == null &&
                !cellWithUnit.GetUnit().GetUnitType().GetUnitTypesThatCanBeTransported().Any() &&
                (!cellToMakeTheAction.HasUnit() || cellWithUnit == cellToMakeTheAction);

            return canBeExecuted;
        }

        /// <summary>
        /// Recomputed on every call from the current weather, so the list checked when a cell is
        /// picked reflects the board at that moment.
        /// </summary>
        private List<Cell> GetAttackableCells()
        {
            UnitsAttackableCellsService unitsAttackableCellsService = new UnitsAttackableCellsService();
            List<Cell> attackableCells = unitsAttackableCellsService.GetAttackableEnemies(inputAtm.GetWeather(),
                cellWithUnit,
                cellToMakeTheAction);

            return attackableCells;
        }

        public void Execute(InputATM inputAtm)
        {
            List<Cell> attackableCells = GetAttackableCells();
            Dictionary<Transform, int> damageByTransform = new Dictionary<Transform, int>();
            foreach (Cell cell in attackableCells)
            {
                CombatResult combatResult = CombatCharacteristics.GetCombatResult(
                    inputAtm.GetWeather(),
                    cellToMakeTheAction, cellWithUnit.GetUnit(), cell, cell.GetUnit());
                // Damage is rounded to the nearest integer for the label, and Dictionary.Add would
                // throw if one cell's transform appeared twice.
                damageByTransform.Add(cell.transform, Mathf.RoundToInt(combatResult.DamageToDefendingUnit));
            }
            CallbackManager.Instance.SetDamageLabels(damageByTransform);

            // Valid targets are highlighted in red, and the player's choice comes back through
            // OnChooseCell.
            IInputState inputState = inputStateFactory.GetOnChooseCellState(attackableCells, Color.red, OnChooseCell);

            inputAtm.SetState(inputState);
        }

        private void OnChooseCell(Cell cell)
        {
            List<Cell> attackableCells = GetAttackableCells();

            // A pick outside the target list runs no attack and falls through to clearing the
            // labels and returning to empty selection.
            if (attackableCells.Contains(cell))
            {
                AttackAction attackAction = new AttackAction(inputAtm.GetWeather(), cellWithUnit, cell,
                    cellToMakeTheAction);

                attackAction.Execute();

                GameOverDeterminationService gameOverDeterminationService =
                    new GameOverDeterminationService(inputAtm.GetCells(), inputAtm.GetTeams());

                if (gameOverDeterminationService.GameIsOver(inputAtm.GetCurrentDayNumber()))
                {
                    // The labels are cleared here as well, because this branch returns before the
                    // clearing step below.
                    CallbackManager.Instance.SetDamageLabels(new Dictionary<Transform, int>());
                    inputAtm.SetState(InputStateType.OnGameFinish);
                    return;
                }
            }

            CallbackManager.Instance.SetDamageLabels(new Dictionary<Transform, int>());

            inputAtm.SetState(InputStateType.OnEmptySelection);
        }

        public string GetUiName()
        {
            return "Attack";
        }
    }
}
