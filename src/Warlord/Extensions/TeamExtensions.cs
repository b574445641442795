/*
 * Team extension methods that search a cell list for a headquarters. One finds the team's own, one
 * finds the first held by any other team, and one measures a cell's distance to that enemy
 * headquarters.
 */
using Warlord.Buildings;
using Warlord.Cells;
using Warlord.Stage;
using System.Linq;
using Warlord.Teams;
using System.Collections.Generic;

namespace Warlord.Extensions {
    public static class TeamExtensions {
        public static Cell GetEnemyHeadquarterCell(this Team currentTeam, List<Cell> cells) {
            return cells.FirstOrDefault(c => c.HasBuilding() && c.GetBuilding().GetBuildingType().GetType() == typeof(Headquarter) && c.GetBuilding().GetTeam() != currentTeam);
        }

        public static Cell GetHeadquarterCell(this Team currentTeam, List<Cell> cells) {
            return cells.FirstOrDefault(c => c.HasBuilding() && c.GetBuilding().GetBuildingType().GetType() == typeof(Headquarter) && c.GetBuilding().GetTeam() == currentTeam);
        }

        public static float GetDistanceToEnemyHeadquarter(this Team currentTeam, List<Cell> cells, Cell cell) {
            Cell hqCell = currentTeam.GetEnemyHeadquarterCell(cells);
            if (hqCell != null) {
                return hqCell.DistanceTo(cell);
            }
            // When no enemy headquarters is found, the distance falls back to 1000.
            return 1000;
        }
    }
}
