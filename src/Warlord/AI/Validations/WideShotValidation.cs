/*
 * Proposes wide-shot attacks on the target cells the repository lists. CombatCalculationService
 * rates each exchange in money, and only targets whose balance exceeds 300 get an AttackAction.
 */
using UnityEngine;
using Warlord.AI.Validations;
using Warlord.Actions;
using Warlord.Cells;
using Warlord.Services;
using Warlord.Units;

namespace Warlord.AI.Validations
{
    public class WideShotValidation : IAiValidation
    {
        private AiServiceRepository repository;

        public WideShotValidation(AiServiceRepository repository)
        {
            this.repository = repository;
        }

        public ValidationResult Process(Cell cellWithUnit)
        {
            ValidationResult validationResult = new ValidationResult();
            var cellsThatCanBeAttacked = repository.GetUnitsToWideShotAttack(cellWithUnit);
            var combatService = new CombatCalculationService();
            foreach (var cell in cellsThatCanBeAttacked)
            {
                var moneyBalance = combatService.GetCombatMoneyBalance(repository.GetWeather(), cellWithUnit, cellWithUnit.GetUnit(), cell, cell.GetUnit());
                if(moneyBalance > 300)
                {
                    var attackAction = new AttackAction(repository.GetWeather(), cellWithUnit, cell, cellWithUnit);
                    // The score is 2 percent of the money balance, so a balance of 500 gives 10. A
                    // balance of exactly 300 is rejected by the strict check above.
                    validationResult.Add(
                        cell,
                        attackAction,
                        moneyBalance * 0.02f
                    );
                }
            }
            return validationResult;
        }
    }
}
