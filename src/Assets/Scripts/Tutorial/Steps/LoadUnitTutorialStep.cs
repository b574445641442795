/*
 * Tutorial step that tells the player to load infantry into an APC, finishing when a UnitLoad
 * action arrives; any other action leaves the step active.
 */
using System;

namespace Assets.Scripts.Tutorial.Steps
{
    public class LoadUnitTutorialStep : ITutorialStep
    {
        public LoadUnitTutorialStep()
        {
        }

        public string GetText()
        {
            return @"An APC can transport humanoid units. There is also a transport boat and a transport helicopter available.

Now let's transport your infantry. Left click on your infantry and then move it to the APC by selecting TRANSPORT.
";
        }

        public void HandleUserAction(TutorialManager.TutorialUserAction tutorialUserAction, Action onCompletion)
        {
            // onCompletion is TutorialManager's advance callback, so calling it immediately moves
            // the tutorial to the next step and shows its text.
            switch (tutorialUserAction) {
                case TutorialManager.TutorialUserAction.UnitLoad:
                    onCompletion();
                    break;
                default: break;
            }
        }
    }
}
