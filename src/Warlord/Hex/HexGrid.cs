using System.Collections.Generic;
using System.Linq;
using Warlord.Buildings;
using Warlord.Cells;
using Warlord.Teams;
using UnityEngine;

namespace Warlord.Hex
{
    /// <summary>
    /// The cells of the current stage by their coordinate string, and the map editor's changes to
    /// them.
    /// </summary>
    public class HexGrid : MonoBehaviour
    {
        private Dictionary<string, Cell> cellByCoordinate = new Dictionary<string, Cell>();

        public void SetCells(Dictionary<string, Cell> cellByCoordinate)
        {
            this.cellByCoordinate = cellByCoordinate;
        }

        public List<Cell> GetCells()
        {
            return cellByCoordinate.Values.ToList();
        }

        /// <summary>
        /// The cell under a world point, or null when the point is off the map.
        /// </summary>
        public Cell GetCell(Vector3 worldPoint)
        {
            if (cellByCoordinate.Count == 0)
            {
                return null;
            }

            // Cells are laid out in the local space of their container.
            Transform cellsContainer = cellByCoordinate.Values.First().transform.parent;
            HexCoordinates coordinates = HexCoordinates.FromPosition(cellsContainer.InverseTransformPoint(worldPoint));

            Cell cell;
            cellByCoordinate.TryGetValue(coordinates.ToString(), out cell);
            return cell;
        }

        /// <summary>
        /// Places a building, replacing the one there; a null building type only removes it.
        /// </summary>
        public void AddBuilding(HexCoordinates coordinates, IBuildingType buildingType, Team team)
        {
            Cell cell = cellByCoordinate[coordinates.ToString()];
            if (cell.HasBuilding())
            {
                // Removing a building destroys only its model, and trees hang on the building
                // object itself.
                Destroy(cell.GetBuilding().gameObject);
            }
            cell.SetBuilding(buildingType, team);
        }

        public void ToggleStreet(HexCoordinates coordinates)
        {
            Cell cell = cellByCoordinate[coordinates.ToString()];
            // The street mesh reads all six neighbors of a street cell, so the map's edge cells
            // get none.
            if (cell.GetNeighbors().Count == 6)
            {
                cell.ToggleStreet();
            }
        }
    }
}
