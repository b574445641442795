/*
 * Collects evaluation scores for candidate actions, keyed both by action and by the cell each
 * action targets, where each cell keeps the highest score among the actions aimed at it.
 */
using System.Collections.Generic;
using UnityEngine;
using Warlord.Actions;
using Warlord.Cells;

namespace Warlord.AI.Validations
{
    public class ValidationResult
    {
        public readonly Dictionary<Cell, float> EvaluationByCell;
        public readonly Dictionary<IAction, float> EvaluationByAction;

        public ValidationResult()
        {
            EvaluationByAction = new Dictionary<IAction, float>();
            EvaluationByCell = new Dictionary<Cell, float>();
        }

        public void Add(Cell cell, IAction action, float value)
        {
            // Dictionary.Add throws ArgumentException if the same action is added twice.
            EvaluationByAction.Add(action, value);
            // A cell reached by several actions keeps the best score: adding 0.4 and then 0.9 for
            // one cell leaves 0.9.
            if (EvaluationByCell.ContainsKey(cell))
            {
                EvaluationByCell[cell] = Mathf.Max(EvaluationByCell[cell], value);
            }
            else
            {
                EvaluationByCell.Add(cell, value);
            }
        } 
    }
}
