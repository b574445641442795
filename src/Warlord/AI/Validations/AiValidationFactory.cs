using Warlord.Units;

namespace Warlord.AI.Validations
{
    public class AiValidationFactory
    {
        private AiServiceRepository repository;

        public AiValidationFactory(AiServiceRepository repository)
        {
            this.repository = repository;
        }

        public System.Collections.Generic.List<IAiValidation> GetValidations(IUnitType unitType)
        {
            System.Collections.Generic.List<IAiValidation> list = new System.Collections.Generic.List<IAiValidation>();

            // Every unit type gets the move check, so the returned list is never empty.
            list.Add(new AI.Validations.SimpleMoveValidation(repository));

            // Units with a wide shot never get the plain attack check; they rely on the two
            // wide-shot checks instead.
            bool canAttack = (unitType.GetWideShot() == null) && Combat.CombatCharacteristics.CanAttack(unitType);
            if (canAttack)
            {
                list.Add(new AI.Validations.AttackUnitValidation(repository));
            }

            if (unitType.GetWideShot() != null)
            {
                list.Add(new AI.Validations.WideShotValidation(repository));
                list.Add(new AI.Validations.WideShotPositioningValidation(repository));
            }

            if (System.Linq.Enumerable.Any(unitType.GetUnitTypesThatCanBeTransported()))
            {
                list.Add(new AI.Validations.TransporterValidation(repository));
            }

            // Exact type comparison, so subclasses of Infantry or Mech get neither the capture nor
            // the passenger check.
            if (unitType.GetType() == typeof(Units.Infantry) || unitType.GetType() == typeof(Units.Mech))
            {
                list.Add(new AI.Validations.CaptureBuildingValidation(repository));
                list.Add(new AI.Validations.TransporterPassengerValidation(repository));
            }

            return list;
        }
    }
}
