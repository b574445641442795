/*
 * Input state for inspecting AI decisions. A click on a new cell with a unit asks the UI to pick
 * one of the AI validations for that unit's type and team, and the picked validation is visualized
 * on that cell. A second click on the same cell runs the best action the AI service finds for it,
 * if that action can be executed.
 */
using System.Collections.Generic;
using Warlord.AI;
using Warlord.AI.Validations;
using Warlord.Cells;
using UnityEngine;

namespace Warlord.Control {
    public class OnAiTesting : IInputState {
        private AiService aiService;
        Cell currentCell;

        public OnAiTesting(InputATM inputATM, AiService aiService) {
            this.aiService = aiService;
        }

        public void ProcessCellClick(Cell cell) {
            if (cell != currentCell) {
                if (cell.HasUnit()) {
                    List<IAiValidation> possibleValidations = aiService.GetValidations(cell.GetUnit().GetUnitType(), cell.GetUnit().GetTeam());
                    CallbackManager.Instance.OnChooseAiValidationRequest(possibleValidations,
                        v => { aiService.VisualizeValidation(cell, v); });
                }
            }
            else {
                var bestActionOrNull = aiService.GetBestActionOrNull(cell);
                if (bestActionOrNull == null) {
                    Debug.LogError("No action found");
                }
                else if (bestActionOrNull.CanBeExecuted()) {
                    bestActionOrNull.Execute();
                }
                else {
                    Debug.LogError("Action can not be executed");
                }
            }
            // This is stored after every click, so the next click on the same cell counts as a
            // repeat and triggers execution instead of validation.
            currentCell = cell;
        }

        public void Activate() { }

        public void CleanUp() { }

        public void OnCellHover(Cell cell) { }
    }
}
