/*
 * Map-editor input state that toggles a street on each clicked cell and then asks for the street
 * mesh to be rebuilt for that cell.
 */
using Warlord.Stage;
using Warlord.Buildings;
using Warlord.Cells;
using Warlord.Control;
using Warlord.Hex;
using Warlord.Units;

namespace Warlord.Control {
    public class OnEditStreet : IInputState {
        private HexGrid hexGrid;

        public OnEditStreet(HexGrid hexGrid) {
            this.hexGrid = hexGrid;
        }

        public void ProcessCellClick(Cell cell) {
            hexGrid.ToggleStreet(cell.HexCoordinates);
            // This runs after the toggle, so the rebuild sees the new street state.
            CallbackManager.Instance.RecreateStreetMesh(cell);
        }

        public void Activate() { }

        public void CleanUp() { }

        public void OnCellHover(Cell cell) { }
    }
}
