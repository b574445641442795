/*
 * Map-editor input state that paints one cell type over the clicked cell and every cell within the
 * current pencil size. It then rebuilds the hex mesh for exactly those cells.
 */
using Warlord.Stage;
using System.Collections.Generic;
using Warlord.Cells;
using Warlord.Control;
using Warlord.Units;

namespace Warlord.Control {
    public class OnEditTerrain : IInputState {
        private ICellType cellType;

        public OnEditTerrain(ICellType cellType) {
            this.cellType = cellType;
        }

        public void ProcessCellClick(Cell cell) {
            int pencilSize = CallbackManager.Instance.GetPencilSize();
            // The pencil size is read on every click, so a changed size applies to the next
            // stroke.
            List<Cell> cellsWithinDistance = cell.GetCellsWithinDistance(pencilSize);

            foreach (Cell c in cellsWithinDistance) {
                c.CellType = cellType;
            }
            CallbackManager.Instance.RecreateHexMesh(cellsWithinDistance, true);
        }

        public void Activate() { }

        public void CleanUp() { }

        public void OnCellHover(Cell cell) { }
    }
}
