/*
 * Input state that highlights a given list of cells in one colour when activated. It passes each
 * clicked cell to a callback and sends an empty highlight map on cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Warlord.Cells;
using Warlord.Control;
using UnityEngine;

namespace Warlord.Control {
    public class OnChooseCell : IInputState {
        List<Cell> cells;
        Color color;
        Action<Cell> callback;

        public OnChooseCell(List<Cell> cells, Color color, Action<Cell> callback) {
            this.cells = cells;
            this.color = color;
            this.callback = callback;
        }

        public void ProcessCellClick(Cell cell) {
            // Any clicked cell is passed on, not only the highlighted ones, so the callback must
            // do its own filtering.
            callback(cell);
        }

        public void Activate() {
            CallbackManager.Instance.Visualize(cells.ToDictionary(c => c, c => color));
        }

        public void CleanUp() {
            CallbackManager.Instance.Visualize(new Dictionary<Cell, Color>());
        }

        public void OnCellHover(Cell cell) { }
    }
}
