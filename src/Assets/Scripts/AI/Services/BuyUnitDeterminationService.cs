/*
 * Chooses which unit type an AI team should buy at a given production building by scoring every
 * type the team's own buildings can produce. The constructor takes a one-time snapshot of the
 * team's daily income, the buildable types and the cells holding enemy units. GetUnitTypeToBuy
 * then counts the team's units, scores each buildable type with type-specific rules, and sorts the
 * scores in descending order. Scores above a threshold mark must-have types: the method buys one
 * of them when it can, and otherwise returns null so the money is saved. Team money is read live
 * on each call, so purchases made between calls change the outcome.
 */
namespace Assets.Scripts.AI.Services
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Assets.Scripts.Services;
    using Warlord.Cells;
    using Warlord.Teams;
    using Warlord.Units;

    public class BuyUnitDeterminationService
    {
        private readonly List<Cell> cells;
        private readonly Team team;
        /// <summary>
        /// Fixed at construction, so the artillery and rockets income checks do not change between
        /// calls.
        /// </summary>
        private readonly float amountOfMoneyPerDay;
        /// <summary>
        /// The distinct set of types that any of the team's own buildings can produce; only these
        /// types are scored.
        /// </summary>
        private readonly List<IUnitType> allUnitTypesThatCanBeBuilt;
        /// <summary>
        /// Captured once at construction; enemy units that move or die afterwards are still counted
        /// by the Mech, Tank and AntiAirTank scores.
        /// </summary>
        private readonly List<Cell> cellsWithEnemies;

        // I set it high because else it will mess up the comparions of unit values for cheap units like Infantry and Mech
        private static readonly float EXTREMELY_IMPORTANT_THRESHOLD = 0.5f;

        public BuyUnitDeterminationService(List<Cell> cells, Team team)
        {
            this.cells = cells;
            this.team = team;

            var service = new MoneyPerDayCalculationService();
            this.amountOfMoneyPerDay = service.GetMoneyPerDay(cells, team);

            var ownBuildingsForUnits = cells
                .Where(c => c.HasBuilding() && c.GetBuilding().GetTeam() == team && c.GetBuilding().GetBuildingType().GetBuildableUnitTypes().Any())
                .ToList();

            this.allUnitTypesThatCanBeBuilt = ownBuildingsForUnits
                .SelectMany(c => c.GetBuilding().GetBuildingType().GetBuildableUnitTypes())
                .Distinct()
                .ToList();

            this.cellsWithEnemies = cells.Where(c => c.HasUnit() && c.GetUnit().GetTeam() != team).ToList();
        }

        /// <summary>
        /// Returns null in two cases: an affordable important type exists but this building cannot
        /// produce it, or important types exist but none is affordable.
        /// </summary>
        public IUnitType GetUnitTypeToBuy(Cell cellWithBuilding)
        {
            var buildableUnitTypes = cellWithBuilding.GetBuilding().GetBuildingType().GetBuildableUnitTypes();
            var orderedImportanceByUnitType = this.GetOrderedImportanceByUnitType();
            // Only scores strictly above 0.5 count as important; for example, a Tank at 0.65
            // qualifies but Artillery at exactly 0.5 does not.
            var importantUnitTypes = orderedImportanceByUnitType
                .Where(d => d.Value > EXTREMELY_IMPORTANT_THRESHOLD)
                .ToDictionary(d => d.Key, d => d.Value);

            var unitTypesIBuild = importantUnitTypes
                .Where(d => d.Key.GetPrice() <= this.team.GetMoney())
                .Select(d => d.Key)
                .ToList();

            if (unitTypesIBuild.Any())
            {
                // Of the important units if I can build the best or a worse one build.
                var unitTypesICanBuild = unitTypesIBuild.Where(ut => buildableUnitTypes.Contains(ut)).ToList();

                if (unitTypesICanBuild.Any())
                {
                    // Takes the earliest entry in the order the importance dictionary enumerates,
                    // and that dictionary was filled from the descending sort.
                    return unitTypesICanBuild.First();
                }
                else
                {
                    // I need the best but it is not buildable here.
                    return null;
                }
            }

            // At least one type is important but none is affordable, so this building buys nothing
            // and the money carries over.
            if (importantUnitTypes.Any())
            {
                // I need it so I wait until I can get it.
                return null;
            }
            // Build other.
            return orderedImportanceByUnitType
                .Where(d => d.Key.GetPrice() <= this.team.GetMoney() && buildableUnitTypes.Contains(d.Key))
                .Select(d => d.Key)
                .FirstOrDefault();
        }

        private Dictionary<IUnitType, float> GetOrderedImportanceByUnitType()
        {
            var numberOfUnitsByUnitType = this.GetNumberOfUnitsByUnitType();

            var importanceByUnitType = this.allUnitTypesThatCanBeBuilt.ToDictionary(ut => ut, ut => this.GetImportance(numberOfUnitsByUnitType, ut));

            // Copying the sorted pairs into a new dictionary is what later callers use as the
            // ranking order.
            var order = importanceByUnitType.OrderByDescending(d => d.Value)
                        .ToDictionary(d => d.Key, d => d.Value);

            return order;
        }

        private Dictionary<IUnitType, int> GetNumberOfUnitsByUnitType()
        {
            var unitTypeList = UnitTypeFactory.GetAllUnitTypesByName().Values.ToList();
            var cellUnitList = this.cells.Where(c => c.HasUnit() && c.GetUnit().GetTeam() == this.team).ToList();

            // Every type from the factory starts at zero, so the increments below need no key
            // check.
            var numberOfUnitsByUnitType = unitTypeList.ToDictionary(ut => ut, ut => 0);
            cellUnitList.ForEach(c => numberOfUnitsByUnitType[c.GetUnit().GetUnitType()]++);

            // Each passenger is counted once for the carrier that holds it, in addition to the
            // carrier itself.
            var transportedUnits = this.cells.Where(c => c.HasUnit() && c.GetUnit().GetTeam() == this.team && c.GetUnit().HasPassenger()).Select(c => c.GetUnit().GetPassenger().GetUnitType()).ToList();
            transportedUnits.ForEach(ut => numberOfUnitsByUnitType[ut]++);

            return numberOfUnitsByUnitType;
        }

        /// <summary>
        /// Scores are chosen by the runtime class of the unit type, checked in a fixed order. Most
        /// rules compare a count of relevant units against how many the team already owns.
        /// </summary>
        private float GetImportance(Dictionary<IUnitType, int> numberOfUnitsByUnitType, IUnitType unitType)
        {
            var type = unitType.GetType();
            var numberOfUnits = numberOfUnitsByUnitType[unitType];

            if (type == typeof(Infantry))
            {
                // Fewer than four Infantry always scores 0.7, which is above the threshold.
                if (numberOfUnits < 4)
                {
                    return 0.7f;
                }

                // Counts buildings that are neutral and which give money per turn.
                var neutralIncomeBuildings = this.cells.Where(c => c.HasBuilding() && c.GetBuilding().GetTeam().GetTeamTypeId() == TeamTypeId.Neutral && c.GetBuilding().GetBuildingType().GetAmountOfMoneyPerTurn() != 0).Count();
                var enemyBuildings = this.cells.Where(c => c.HasBuilding() && c.GetBuilding().GetTeam().GetTeamTypeId() != TeamTypeId.Neutral && c.HasBuilding() && c.GetBuilding().GetTeam() != this.team).Count();
                var desirableInfantries = (neutralIncomeBuildings * 0.15f) + (enemyBuildings * 0.05f);

                // Example: 10 neutral income buildings and 4 enemy buildings give 1.5 + 0.2 = 1.7
                // desired; with 5 Infantry the score is (1.7 - 5) / 5 = -0.66.
                return (desirableInfantries - numberOfUnits) / 5;
            }

            if (type == typeof(Mech))
            {
                var enemyTypes = new[] { typeof(Mech), typeof(Tank), typeof(Artillery) };

                var unitsInDanger = this.cellsWithEnemies.Where(c => enemyTypes.Contains(c.GetUnit().GetUnitType().GetType())).Count();
                // Example: 6 threatening enemies and 2 Mechs give 4 × 0.05 = 0.2; the score only
                // passes 0.5 when threats outnumber Mechs by more than 10.
                return (unitsInDanger - numberOfUnits) * 0.05f;
            }

            if (type == typeof(Tank))
            {
                // Having no Tank makes one important, at 0.65.
                if (numberOfUnits < 1)
                {
                    return 0.65f;
                }

                var enemyTypes = new[] { typeof(Mech), typeof(AntiAirTank), typeof(Tank), typeof(Rockets) };
                var unitsInDanger = this.cellsWithEnemies.Where(c => enemyTypes.Contains(c.GetUnit().GetUnitType().GetType())).Count();
                // Example: 4 threatening enemies and 1 Tank give 3 × 0.2 = 0.6, which is above the
                // threshold.
                return (unitsInDanger - numberOfUnits) * 0.2f;
            }

            if (type == typeof(AntiAirTank))
            {
                var enemyTypes = new[] { typeof(Infantry), typeof(TransportHelicopter), typeof(Bomber), typeof(Fighter) };

                var unitsInDanger = this.cellsWithEnemies.Where(c => enemyTypes.Contains(c.GetUnit().GetUnitType().GetType())).Count();
                // The score passes 0.5 only when the listed enemy types outnumber the team's
                // AntiAirTanks by more than 5.
                return (unitsInDanger - numberOfUnits) * 0.1f;
            }

            if (type == typeof(Artillery))
            {
                // The first Artillery scores exactly 0.5, which does not pass the strict
                // threshold; it ranks high but is not important.
                if (numberOfUnits == 0 && this.amountOfMoneyPerDay > 5000)
                {
                    return 0.5f;
                }

                // The total includes units of every type and their passengers; 30 units give 0.3.
                var totalUnitCount = numberOfUnitsByUnitType.Sum(d => d.Value);
                return totalUnitCount * 0.01f;
            }

            if (type == typeof(Rockets))
            {
                // The first Rockets unit scores 0.6 when income is above 6000, which makes it
                // important.
                if (numberOfUnits == 0 && this.amountOfMoneyPerDay > 6000)
                {
                    return 0.6f;
                }

                var totalUnitCount = numberOfUnitsByUnitType.Sum(d => d.Value);
                return totalUnitCount * 0.01f;
            }

            if (unitType.GetUnitTypesThatCanBeTransported().Any())
            {
                // Counts only units standing on cells whose class this transport can carry;
                // passengers already loaded are not counted here.
                var mobileUnitsToCarry = this.cells.Where(c => c.HasUnit() && c.GetUnit().GetTeam() == this.team && unitType.GetUnitTypesThatCanBeTransported().Contains(c.GetUnit().GetUnitType().GetType())).Count();
                var helicopterBonus = type == typeof(TransportHelicopter) ? 0.03f : 0.02f;
                return (mobileUnitsToCarry - numberOfUnits) * helicopterBonus;
            }

            // Any other type scores 0.25 while the team has none, and 0 after that.
            var mediumImportance = numberOfUnits == 0 ? 0.25f : 0;
            return mediumImportance;
        }
    }
}
