/*
 * Tutorial step explaining that each unit moves once per turn; it completes on the NextRound
 * action and ignores all others.
 */
using System;

namespace Assets.Scripts.Tutorial.Steps
{
    public class NextRoundTutorialStep : ITutorialStep
    {
        public NextRoundTutorialStep()
        {
        }

        public string GetText()
        {
            // The verbatim string starts with a line break, so the shown text begins with an empty
            // line.
            return @"
Units can only be moved once per turn.
To be able to move the unit again, you have to end your turn.
To do so, click on any empty field, then choose END TURN.
";
        }

        public void HandleUserAction(TutorialManager.TutorialUserAction tutorialUserAction, Action onCompletion)
        {
            switch (tutorialUserAction) {
                case TutorialManager.TutorialUserAction.NextRound:
                    onCompletion();
                    break;
                default: break;
            }
        }
    }
}
