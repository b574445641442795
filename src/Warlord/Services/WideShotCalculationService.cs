/*
 * Computes ring-shaped ranges for wide-shot units. The unit type's wide-shot array is adjusted by
 * the weather; element 0 then gives an inner distance whose cells cannot be hit, and element 1 the
 * outer distance. Both methods keep the cells within the outer distance that are not within the
 * inner one. One centers on a planned attack position and keeps only enemy-occupied cells; the
 * other centers on the unit's own cell and keeps all of them.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Cells;
using Warlord.Combat;
using Warlord.Units;
using Warlord.Utils;

namespace Warlord.Services
{
    public class WideShotCalculationService
    {
        public WideShotCalculationService()
        {
        }
        
        public List<Cell> GetAttackableWideShotCellsWithEnemies(Weather weather, Cell cellWithUnit, Cell cellWhereUnitIsGoingToAttack)
        {
            int[] wideShot = cellWithUnit.GetUnit().GetUnitType().GetWideShot();
            int[] wideShotInfluencedByWeather = weather.GetWideShotInfluencedByWeather(wideShot);

            // Example: with adjusted values 1 and 3, a kept cell must be within distance 3 of the
            // attack position but not within distance 1.
            List<Cell> notAttackableNearestCells = cellWhereUnitIsGoingToAttack.GetCellsWithinDistance(wideShotInfluencedByWeather[0]).ToList();
            // Enemy status is judged against the team of the unit on cellWithUnit, not any unit at
            // the attack position.
            List<Cell> result = cellWhereUnitIsGoingToAttack.GetCellsWithinDistance(wideShotInfluencedByWeather[1])
                .Where(c => !notAttackableNearestCells.Contains(c) && c.HasUnit() && c.GetUnit().GetTeam() != cellWithUnit.GetUnit().GetTeam()).ToList();

            return result;
        }
        
        /// <summary>
        /// Attackable cells, which are no nearest cells.
        /// </summary>
        public List<Cell> GetAttackableWideShotCells(Weather weather, Cell cellWithUnit)
        {
            int[] wideShot = cellWithUnit.GetUnit().GetUnitType().GetWideShot();
            int[] wideShotInfluencedByWeather = weather.GetWideShotInfluencedByWeather(wideShot);

            // The inner cells go into a set, so each outer cell's exclusion test is a hash lookup.
            HashSet<Cell> notAttackableNearestCells = new HashSet<Cell>(cellWithUnit.GetCellsWithinDistance(wideShotInfluencedByWeather[0]).ToList());
            List<Cell> result = cellWithUnit.GetCellsWithinDistance(wideShotInfluencedByWeather[1])
                .Where(c => !notAttackableNearestCells.Contains(c)).ToList();

            return result;
        }
    }
}
