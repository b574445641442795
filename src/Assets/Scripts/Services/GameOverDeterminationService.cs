/*
 * Decides whether a match has ended and which team lost, by testing each team against the shared
 * cell list. A team has lost when no cell holds one of its units, or when its headquarter lookup
 * over the cells returns null. GameIsOver and GetLosingTeam run the same test in list order, so
 * the reported loser is the first team in the list that meets it.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord;
using Warlord.Cells;
using Warlord.Extensions;
using Warlord.Teams;

namespace Assets.Scripts.Services
{
    public class GameOverDeterminationService
    {
        private readonly List<Cell> cells;
        private readonly List<Team> teams;

        public GameOverDeterminationService(List<Cell> cells, List<Team> teams)
        {
            this.cells = cells;
            this.teams = teams;
        }

        public bool GameIsOver(int currentDay)
        {
            // While the tutorial is active, or before day 3, no team can lose, even one with no
            // units left. GetLosingTeam has no such guard.
            if (CallbackManager.Instance.IsTutorial() || currentDay < 3)
            {
                return false;
            }

            foreach(var team in teams)
            {
                if (TeamIsGameOver(team))
                {
                    return true;
                }
            }
            return false;
        }

        public Team GetLosingTeam()
        {
            foreach (var team in teams)
            {
                if (TeamIsGameOver(team))
                {
                    return team;
                }
            }
            return null;
        }

        private bool TeamIsGameOver(Team team)
        {
            // Any unit of the team on any cell counts here; the unit's state is not checked.
            bool noMovableUnit = !cells.Any(c => c.HasUnit() && c.GetUnit().GetTeam() == team);
            if (noMovableUnit)
            {
                return true;
            }

            bool noHqFound = team.GetHeadquarterCell(cells) == null;
            if (noHqFound)
            {
                return true;
            }

            return false;
        }
    }
}
