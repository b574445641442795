/*
 * Offers the unit on the given cell a ride. For each transporter cell the repository returns for
 * this team, path map and unit type, it adds a TransportAction keyed by that cell. When there is
 * no such cell the result stays empty.
 */
using Warlord.Actions;
using Warlord.AI.Validations;
using Warlord.Cells;
using Warlord.Units;
namespace Warlord.AI.Validations
{
    public class TransporterPassengerValidation : IAiValidation
    {
        private AiServiceRepository repository;

        public TransporterPassengerValidation(AiServiceRepository repository)
        {
            this.repository = repository;
        }

        public ValidationResult Process(Cell cellWithUnit)
        {
            PathFinderMap pathFinderMap = new PathFinderMap(
                repository.GetWeather(),
                cellWithUnit,
                false
            );
            var cellsWithTransporters = repository.GetCellsWithTransportUnits(
                cellWithUnit.GetUnit().GetTeam(),
                pathFinderMap,
                cellWithUnit.GetUnit().GetUnitType()
            );
            ValidationResult validationResult = new ValidationResult();
            foreach (var cell in cellsWithTransporters)
            {
                TransportAction transportAction = new TransportAction(
                    repository.GetWeather(),
                    cellWithUnit,
                    cell
                );
                // The fixed score 34 ignores distance, so every listed transporter ranks equally.
                validationResult.Add(
                    cell,
                    transportAction,
                    34
                );
            }
            return validationResult;
        }
    }
}
