/*
 * Holds only a display name for a menu entry that is not a real action. Asking it whether it can
 * run, or running it, throws NotSupportedException.
 */
using System;
using Warlord.Control;

namespace Warlord.ActionSelections
{
    public class EmptyActionSelection : IActionSelection
    {
        private string uiName;

        public EmptyActionSelection(string uiName)
        {
            this.uiName = uiName;
        }

        public bool CanBeExecuted()
        {
            throw new NotSupportedException();
        }

        public void Execute(InputATM inputAtm)
        {
            throw new NotSupportedException();
        }

        public string GetUiName()
        {
            return uiName;
        }
    }
}
