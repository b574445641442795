using Warlord.Cells;

namespace Warlord.Control {
    /// <summary>
    /// One step of the input flow; InputATM hands every click and hover to the current state.
    /// </summary>
    public interface IInputState {
        void ProcessCellClick(Cell cell);

        void Activate();

        void CleanUp();

        void OnCellHover(Cell cell);
    }
}
