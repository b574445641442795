using Warlord.Cells;

namespace Warlord.AI.Validations
{
    public interface IAiValidation
    {
        /// <summary>
        /// Checks what the AI would do with the unit on the given cell.
        /// </summary>
        ValidationResult Process(Cell cellWithUnit);
    }
}
