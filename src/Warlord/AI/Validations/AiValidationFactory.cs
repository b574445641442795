/*
 * Chooses which AI validations apply to a unit type. Simple movement is always included, and
 * attack, wide-shot, transport and capture checks are added according to what the type can do.
 * Every validation receives the same repository.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Combat;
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

        public List<IAiValidation> GetValidations(IUnitType unitType)
        {
            List<IAiValidation> validations = new List<IAiValidation>();

            validations.Add(new SimpleMoveValidation(repository));

            // A unit with a wide shot gets the wide-shot validations instead of the ordinary
            // attack one, even if it could otherwise attack.
            bool canAttack = (unitType.GetWideShot() == null) && CombatCharacteristics.CanAttack(unitType);
            if (canAttack)
            {
                validations.Add(new AttackUnitValidation(repository));
            }

            if (unitType.GetWideShot() != null)
            {
                validations.Add(new WideShotValidation(repository));
                validations.Add(new WideShotPositioningValidation(repository));
            }

            if (unitType.GetUnitTypesThatCanBeTransported().Any())
            {
                validations.Add(new TransporterValidation(repository));
            }

            // This compares exact types, so subclasses of these two types get no capture or
            // passenger checks.
            if (unitType.GetType() == typeof(Infantry) || unitType.GetType() == typeof(Mech))
            {
                validations.Add(new CaptureBuildingValidation(repository));
                validations.Add(new TransporterPassengerValidation(repository));
            }

            return validations;
        }
    }
}
