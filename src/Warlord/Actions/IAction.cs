namespace Warlord.Actions
{
    public interface IAction
    {
        void Execute();

        /// <summary>
        /// Whether Execute can run now.
        /// </summary>
        bool CanBeExecuted();
    }
}
