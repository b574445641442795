/*
 * Computes how much movement power the unit on the from cell has left at every cell it can reach,
 * starting from 100 at its own cell. It uses queue-based relaxation: each dequeued cell offers its
 * power minus the PathPenalty step cost to each neighbour. A neighbour that improves is recorded
 * and queued again, so a cell can be processed several times until no value improves. Results go
 * into one static dictionary shared by all instances. The constructor resets its existing entries
 * to INITIAL_VALUE, then GetRemainingPowerByCell runs the search and returns that dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Cells;
using Warlord.Utils;

namespace Warlord.Units
{
    public class PathFinderMapFactory
    {
        /// <summary>
        /// Because this is static, keys from earlier searches persist with reset values, and every
        /// caller receives this same dictionary object.
        /// </summary>
        private static readonly Dictionary<Cell, float> remainingPowerByCell = new Dictionary<Cell, float>();

        private readonly Cell from;
        private readonly PathPenalty pathPenalty;
        private readonly Weather weather;
        private readonly bool stopAtZero;

        private readonly HashSet<Cell> queuedCells;
        private readonly Queue<Cell> queue;

        public PathFinderMapFactory(Weather weather, Cell from, bool stopAtZero)
        {
            this.weather = weather;
            this.from = from;
            // Reading the path penalty here requires from to hold a unit; these costs apply to
            // every step of the search.
            this.pathPenalty = from.GetUnit().GetUnitType().GetPathPenalty();
            this.stopAtZero = stopAtZero;

            queuedCells = new HashSet<Cell>();
            queue = new Queue<Cell>();

            Init();
        }

        private void Init()
        {
            // Values are reset but keys are kept; ToList copies the keys before the loop writes
            // new values.
            remainingPowerByCell.Keys.ToList().ForEach(k => remainingPowerByCell[k] = PathFinderMap.INITIAL_VALUE);
        }

        public Dictionary<Cell, float> GetRemainingPowerByCell()
        {
            // 100 is the full power for one turn, and each step's cost is subtracted from it. For
            // example, an Apc crossing four plain cells ends at 100 - 4 * 25 = 0, which still
            // counts as reachable this turn.
            SetCost(from, 100);

            // queuedCells mirrors the queue's contents, so membership checks avoid scanning the
            // queue.
            queuedCells.Add(from);
            queue.Enqueue(from);

            while (queue.Count != 0)
            {
                Cell cell = queue.Dequeue();
                // The cell is removed from the set on dequeue, so a later improvement can queue it
                // again.
                queuedCells.Remove(cell);
                RelaxNeighbors(cell);
            }

            return remainingPowerByCell;
        }

        private void RelaxNeighbors(Cell cell)
        {
            float remainingPower = GetRemainingPower(cell);

            // With stopAtZero, exhausted cells are not expanded, which limits the search to one
            // turn's reach plus the first cells beyond it.
            if (remainingPower <= 0 && stopAtZero)
            {
                return;
            }

            foreach (Cell cellNeighbor in cell.Neighbors.Where(n => n != null))
            {
                // null means the step is not allowed, for example because its cost reached 10000.
                float? pathPenaltyResult = pathPenalty.GetCost(weather, cell, cellNeighbor, from.GetUnit());

                if (pathPenaltyResult != null)
                {
                    float newRemainingPower = remainingPower - pathPenaltyResult.Value;
                    // The comparison is strictly greater, so equal power does not queue a cell
                    // again, which stops zero-cost moves from cycling. Example: power 70 and a
                    // step cost of 25 give 45; a neighbour holding 40 becomes 45 and is queued.
                    if (newRemainingPower > GetRemainingPower(cellNeighbor))
                    {
                        SetCost(cellNeighbor, newRemainingPower);
                        // The queued set mirrors the queue so a cell is never queued twice at once.
                        if (!queuedCells.Contains(cellNeighbor))
                        {
                            queuedCells.Add(cellNeighbor);
                            queue.Enqueue(cellNeighbor);
                        }
                    }
                }
            }
        }

        private void SetCost(Cell cell, float value)
        {
            // Add and overwrite are handled separately because Dictionary.Add throws on an
            // existing key.
            if (remainingPowerByCell.ContainsKey(cell))
            {
                remainingPowerByCell[cell] = value;
            }
            else
            {
                remainingPowerByCell.Add(cell, value);
            }
        }

        private float GetRemainingPower(Cell cell)
        {
            if (remainingPowerByCell.ContainsKey(cell))
            {
                return remainingPowerByCell[cell];
            }
            else
            {
                // Reading an unknown cell also inserts it with INITIAL_VALUE, so every neighbour
                // that is evaluated gets a key before SetCost runs.
                remainingPowerByCell.Add(cell, PathFinderMap.INITIAL_VALUE);
                return PathFinderMap.INITIAL_VALUE;
            }
        }
    }
}
