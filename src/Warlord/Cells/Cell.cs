/*
 * Represents one hex cell of the map as a scene component: its terrain type, up to six neighbour
 * links, an optional street, an optional building and at most one unit. Setting the cell type also
 * moves the cell to that type's height. Adding a unit makes the building see-through, and removing
 * it makes the building opaque again and resets capture resistance when the leaving unit is an
 * enemy. CellsCalculationService walks the neighbour links to collect every cell reachable within
 * a given number of steps.
 */
using System;
using Warlord.Buildings;
using Warlord.Hex;
using Warlord.Units;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Warlord.Teams;

namespace Warlord.Cells
{
    public class Cell : MonoBehaviour
    {
        public HexCoordinates HexCoordinates;
        
        private ICellType cellType;
        public ICellType CellType {
            get { return cellType ; }
            set {
                cellType = value;
                // Only the height changes while x and z stay, so Meadow puts the cell at 0, Hill
                // at 6 and Water at -6.
                transform.localPosition = new Vector3(transform.localPosition.x, cellType.GetHeight(), transform.localPosition.z);
            }
        }

        [SerializeField]
        public Cell[] Neighbors;

        private bool hasStreet;
        private Building building;
        private Unit unit;

        private void Awake ()
        {
            // Six slots indexed by HexDirection; a direction never set stays null.
            Neighbors = new Cell[6];
            this.hasStreet = false;
        }

        public void Instantiate(ICellType newCellType, bool hasStreet)
        {
            CellType = newCellType;
            this.hasStreet = hasStreet;
        }

        public Cell GetNeighbor(HexDirection direction) {
            // Returns null for a direction with no neighbour.
            return Neighbors[(int)direction];
        }

        public List<Cell> GetNeighbors()
        {
            // Skips empty slots, so the list can hold fewer than six cells.
            return Neighbors.Where(c => c != null).ToList();
        }

        public List<Cell> GetCellsWithinDistance(int distance)
        {
            CellsCalculationService cellsCalculationService = new CellsCalculationService();
            return cellsCalculationService.GetCellsWithinDistance(this, distance);
        }
        
        public void SetNeighbor(HexDirection direction, Cell cell)
        {
            Neighbors[(int)direction] = cell;
        }

        public void SetBuilding(IBuildingType buildingType, Team team)
        {
            // Any existing building is removed first, so a null type simply clears the cell.
            RemoveBuilding();
            if (buildingType == null)
            {
                return;
            }

            // The building gets its own game object under the cell, named after the type's class.
            var buildingObject = new GameObject(buildingType.GetType().Name);
            buildingObject.transform.SetParent(transform, false);
            building = buildingObject.AddComponent<Building>();
            building.Instantiate(transform, buildingType, team);
        }

        public void RemoveBuilding()
        {
            if (building != null)
            {
                // Destroys only the model, then drops the reference to the building component.
                building.DestroyModel();
                building = null;
            }
        }

        public Building GetBuilding()
        {
            return building;
        }

        public bool HasBuilding()
        {
            return building != null;
        }

        public void RemoveUnit()
        {
            // When the leaving unit is an enemy and the building is capturable, resistance returns
            // to 200 and the label is refreshed, so leaving the cell undoes partial capture
            // progress.
            if (HasBuilding() && GetBuilding().CanBeCaptured(GetUnit()))
            {
                GetBuilding().ResetCapture(true);
            }
            if (HasBuilding())
            {
                // With no unit on it, the building is drawn opaque again.
                building.SetAlpha(false);
            }
            unit = null;
        }
        
        public void AddUnit(Unit unit)
        {
            if (HasUnit())
            {
                // A cell holds one unit, so RemoveUnit must run before another unit is added.
                throw new Exception("unit slot already occupied");
            }
            this.unit = unit;
            // worldPositionStays is true, so the unit keeps its world position while it becomes a
            // child of the cell.
            this.unit.transform.SetParent(transform, true);
            if (HasBuilding())
            {
                // While a unit stands here, the building is drawn at alpha 0.7.
                building.SetAlpha(true);
            }
        }

        public Unit GetUnit()
        {
            return unit;
        }

        public bool HasUnit()
        {
            return unit != null;
        }

        public float DistanceTo(Cell cell)
        {
            HexCoordinates thisCoordinates = HexCoordinates;
            HexCoordinates cellCoordinates = cell.HexCoordinates;
            // Gives the straight-line distance between the two cells' offset coordinates rather
            // than a count of hex steps.
            return Vector2.Distance(
                HexCoordinates.ToOffsetCoordinates(thisCoordinates.X, thisCoordinates.Z),
                HexCoordinates.ToOffsetCoordinates(cellCoordinates.X, cellCoordinates.Z)
            );
        }

        public bool HasStreet()
        {
            return hasStreet;
        }

        public void ToggleStreet()
        {
            this.hasStreet = !this.hasStreet;
        }
    }

    public class CellsCalculationService
    {
        public CellsCalculationService()
        {
        }

        /// <summary>
        /// The dictionary records, for each reached cell, the largest step budget left when it was
        /// reached. Its keys are the result, which includes the start cell, in no guaranteed order.
        /// </summary>
        public List<Cell> GetCellsWithinDistance(Cell cell, int distance)
        {
            Dictionary<Cell, int> distanceByCell = new Dictionary<Cell, int>();
            AddCellsWithinDistance(distanceByCell, cell, distance);
            return distanceByCell.Keys.ToList();
        }

        void AddCellsWithinDistance(Dictionary<Cell, int> distanceByCell, Cell cell, int distance)
        {
            // A value of -1 means the budget is spent; at distance 0 the cell itself is still
            // added, but its neighbours are called with -1 and stop.
            if (distance == -1)
            {
                return;
            }

            if (distanceByCell.ContainsKey(cell))
            {
                // A cell already reached with an equal or larger budget is skipped, while a larger
                // budget re-expands it. For example, distance 2 from A stores A=2, each neighbour
                // B=1 and B's other neighbours at 0, and A is skipped from B because 0 <= 2.
                if (distance <= distanceByCell[cell])
                {
                    return;
                }
                distanceByCell[cell] = distance;
            }
            else
            {
                distanceByCell.Add(cell, distance);
            }

            foreach (Cell c in cell.GetNeighbors())
            {
                AddCellsWithinDistance(distanceByCell, c, distance - 1);
            }
        }
    }
}
