using Warlord.Control;

namespace Warlord.ActionSelections
{
    public interface IActionSelection
    {
        /// <summary>
        /// Whether this choice can be offered for the current selection.
        /// </summary>
        bool CanBeExecuted();

        void Execute(InputATM inputAtm);

        /// <summary>
        /// The text shown for this choice in the action menu.
        /// </summary>
        string GetUiName();
    }
}
