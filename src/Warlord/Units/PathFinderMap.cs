/*
 * Wraps the remaining-power map that PathFinderMapFactory computes for the unit on the from cell
 * and answers movement questions from it. Each cell holds the power left after the best route from
 * a starting 100. A value of 0 or more is reachable this turn, a negative value only over several
 * turns, and INITIAL_VALUE means not reached. GetCellsThatCanBeMovedTo filters the map for this
 * turn's destinations, and GetAttackableSurroundingCells builds on that to find enemies next to
 * them. The from cell must hold a unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Warlord.Cells;
using Warlord.Utils;

namespace Warlord.Units
{
    public class PathFinderMap
    {
        /// <summary>
        /// float.MinValue marks cells the search did not reach; any power the search records is
        /// larger.
        /// </summary>
        public static readonly float INITIAL_VALUE = float.MinValue;

        /// <summary>
        /// The factory returns its static dictionary, so every PathFinderMap holds the same object.
        /// Building a new map resets and overwrites the values seen through older maps.
        /// </summary>
        public readonly Dictionary<Cell, float> remainingPowerByCell;

        private readonly Cell from;
        private readonly bool stopAtZero;

        /// <summary>
        /// Built without stopAtZero, so GetPath can also ask CanBeReachedInMultipleTurns.
        /// </summary>
        public PathFinderMap(Weather weather, Cell from) : this(weather, from, false)
        {
        }

        /// <summary>
        /// The search runs here, so the map reflects the board only as it was at construction.
        /// </summary>
        public PathFinderMap(Weather weather, Cell from, bool stopAtZero)
        {
            this.from = from;
            this.stopAtZero = stopAtZero;

            remainingPowerByCell = new Dictionary<Cell, float>();
            PathFinderMapFactory pathFinderMapFactory = new PathFinderMapFactory(weather, from, stopAtZero);

            remainingPowerByCell = pathFinderMapFactory.GetRemainingPowerByCell();
        }

        public Dictionary<Cell, string> GetCellsThatCanBeMovedTo()
        {
            // A destination needs power of 0 or more. It must also be empty, be the unit's own
            // cell, or hold a same-team unit whose GetUnitType equals the mover's. The last option
            // is a unit of either team whose type accepts the mover's type class and has no
            // passenger.
            return remainingPowerByCell
                .Where(rpbc =>
                {
                    //this rpbc can't be reached
                    if (rpbc.Value < 0)
                    {
                        return false;
                    }

                    //this rpbc has a unit, and can't be moved on
                    if ((rpbc.Key.HasUnit() && rpbc.Key != from) &&
                        (rpbc.Key.GetUnit().GetTeam() != from.GetUnit().GetTeam() || rpbc.Key.GetUnit().GetUnitType() != from.GetUnit().GetUnitType()) &&
                        !(rpbc.Key.HasUnit() && rpbc.Key.GetUnit().GetUnitType().GetUnitTypesThatCanBeTransported().Contains(from.GetUnit().GetUnitType().GetType()) && !rpbc.Key.GetUnit().HasPassenger()))
                    {
                        return false;
                    }

                    return true;
                })
                .ToDictionary(rpbc => rpbc.Key, rpbc => rpbc.Value.ToString());
        }

        public List<Cell> GetAttackableSurroundingCells()
        {
            var cellsThatCanBeReached = GetCellsThatCanBeMovedTo().Keys.ToList();
            // Distinct removes neighbours shared by several reachable cells. Neighbors may contain
            // null, which the filter below drops.
            var cellsThatCanBeReachedNeighbors = cellsThatCanBeReached.SelectMany(c => c.Neighbors).Distinct();

            // A cell qualifies only if it is not a key of the power map and holds a unit of
            // another team. PathPenalty's 10000 enemy surcharge normally makes GetCost return null
            // for enemy cells before their power is read, so the search does not add them.
            return cellsThatCanBeReachedNeighbors.Where(c => c != null && !remainingPowerByCell.ContainsKey(c) && c.HasUnit() && !(c.GetUnit().GetTeam() == from.GetUnit().GetTeam())).ToList();
        }

        public float GetRemainingPower(Cell cell)
        {
            if (remainingPowerByCell.ContainsKey(cell))
            {
                return remainingPowerByCell[cell];
            }

            // Cells with no entry report INITIAL_VALUE, the same value as entries that were reset
            // but not reached.
            return INITIAL_VALUE;
        }

        public bool CanBeReachedInMultipleTurns(Cell cell)
        {
            // With stopAtZero, the search does not expand cells at 0 or below, so farther cells
            // stay unrecorded. The error is only logged and an answer is still returned.
            if (stopAtZero)
            {
                UnityEngine.Debug.LogError("this can not be determed, because pathMap stopped at zero");
            }

            // Any recorded value, even a very negative one, counts as reachable over several
            // turns.
            return GetRemainingPower(cell) != INITIAL_VALUE;
        }

        public bool CanBeReachedInOneTurn(Cell cell)
        {
            // Occupied cells other than the start fail here, unlike GetCellsThatCanBeMovedTo,
            // which admits same-type friendly cells and free transporters.
            return GetRemainingPower(cell) >= 0 && (!cell.HasUnit() || cell == from);
        }
    }
}
