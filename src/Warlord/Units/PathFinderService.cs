using System.Collections.Generic;
using Warlord.Cells;
using System.Linq;

namespace Warlord.Units
{
    public class PathFinderService
    {
        public PathFinderService()
        {
        }

        /// <summary>
        /// Drops cells with negative power and trailing occupied cells; an empty result falls back
        /// to the start cell alone.
        /// </summary>
        public List<Cell> CutCellsThatCantBeReachedInSingleTurn(List<Cell> path, PathFinderMap pathFinderMap)
        {
            Cell pathFrom = path.First();

            var newPath = path.Where(c => pathFinderMap.GetRemainingPower(c) >= 0).ToList();
            while (newPath.Any() && newPath.Last().HasUnit())
            {
                newPath.Remove(newPath.Last());
            }

            if (!newPath.Any())
            {
                newPath.Add(pathFrom);
            }

            return newPath;
        }

        /// <summary>
        /// Returns null for unreachable targets; otherwise walks back from the target along the
        /// neighbour with the most remaining power that is not on the path yet (a move that costs
        /// nothing leaves two neighbours with the same power).
        /// </summary>
        public List<Cell> GetPath(Cell from, Cell to, PathFinderMap pathFinderMap)
        {
            if (!pathFinderMap.CanBeReachedInMultipleTurns(to))
            {
                return null;
            }

            List<Cell> pathInReversedOrder = new List<Cell>();

            Cell pathCurrent = to;
            while (pathCurrent != from)
            {
                pathInReversedOrder.Add(pathCurrent);
                pathCurrent = pathCurrent.Neighbors.Where(c => c != null && !pathInReversedOrder.Contains(c)).OrderByDescending(c => pathFinderMap.GetRemainingPower(c)).First();
            }

            pathInReversedOrder.Add(from);

            pathInReversedOrder.Reverse();

            return pathInReversedOrder;
        }
    }
}
