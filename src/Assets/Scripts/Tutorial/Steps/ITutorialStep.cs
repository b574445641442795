using System;

namespace Assets.Scripts.Tutorial.Steps
{
    public interface ITutorialStep
    {
        string GetText();

        /// <summary>
        /// Calls onCompletion when the action is the one this step waits for.
        /// </summary>
        void HandleUserAction(TutorialManager.TutorialUserAction tutorialUserAction, Action onCompletion);
    }
}
