/*
 * Maps each InputStateType to a newly built state bound to the one InputATM, and passes itself to
 * the two unit selection states. It also builds the AiService used both for AI processing and for
 * AI testing.
 */
using System;
using System.Collections.Generic;
using Warlord.AI;
using Warlord.Cells;
using UnityEngine;

namespace Warlord.Control {
    /// <summary>
    /// Builds a fresh state for every change, so no state keeps clicks from an earlier selection.
    /// </summary>
    public class InputStateFactory {
        private InputATM inputATM;

        public InputStateFactory(InputATM inputATM) {
            this.inputATM = inputATM;
        }

        /// <summary>
        /// Any value outside the enum's eight members throws ArgumentOutOfRangeException.
        /// </summary>
        public IInputState GetState(InputStateType inputStateType) {
            switch (inputStateType) {
                case InputStateType.OnEmptySelection:
                    return new OnEmptySelection(inputATM);
                case InputStateType.OnUnitSelection:
                    // OnUnitSelection receives this factory as well as the InputATM.
                    return new OnUnitSelection(inputATM, this);
                case InputStateType.OnUnitMoveSelection:
                    return new OnUnitMoveSelection(inputATM, this);
                case InputStateType.OnBuyUnitBuildingSelection:
                    return new OnBuyUnitBuildingSelection(inputATM);
                case InputStateType.OnMenuSelection:
                    return new OnMenuSelection(inputATM);
                case InputStateType.OnNextTurn:
                    // OnNextTurn gets a new list of the board's cells, taken at this moment.
                    return new OnNextTurn(inputATM.GetCells(), inputATM);
                case InputStateType.OnAiProcessing:
                    return new OnAiProcessing(inputATM, GetAiService());
                case InputStateType.OnGameFinish:
                    return new OnGameFinish(inputATM);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Unlike GetState, this state carries the cells offered, a color and the callback that
        /// receives the chosen cell.
        /// </summary>
        public IInputState GetOnChooseCellState(List<Cell> cells, Color color, Action<Cell> callback) {
            return new OnChooseCell(cells, color, callback);
        }

        /// <summary>
        /// The AI reads the day when it is built, so a new one is made for every turn.
        /// </summary>
        public AiService GetAiService() {
            // GetTeams leaves out the neutral slot, so the AI sees only the playing teams.
            return new AiService(inputATM.GetCells(), inputATM.GetTeams(), inputATM.GetCurrentDayNumber(), inputATM.GetWeather());
        }
    }
}
