/*
 * Map-editor input state that places a building of a fixed type and team on each clicked cell. It
 * calls the hex grid with the cell's hex coordinates.
 */
using Warlord.Stage;
using Warlord.Hex;
using Warlord.Cells;
using Warlord.Buildings;
using Warlord.Units;
using Warlord.Teams;

namespace Warlord.Control {
    public class OnEditBuilding : IInputState {
        private HexGrid hexGrid;
        private IBuildingType buildingType;
        private Team team;

        public OnEditBuilding(HexGrid hexGrid, IBuildingType buildingType, Team team) {
            this.hexGrid = hexGrid;
            this.buildingType = buildingType;
            this.team = team;
        }

        public void ProcessCellClick(Cell cell) {
            // No state is kept between clicks, so every click adds a building again.
            hexGrid.AddBuilding(cell.HexCoordinates, buildingType, team);
        }

        public void Activate() { }

        public void CleanUp() { }

        public void OnCellHover(Cell cell) { }
    }
}
