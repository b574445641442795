/*
 * Tutorial step that introduces the two teams and unit selection, completing when a MoveUnit
 * action arrives.
 */
using System;

namespace Assets.Scripts.Tutorial.Steps
{
    public class UnitMovementTutorialStep : ITutorialStep
    {
        public UnitMovementTutorialStep()
        {
        }

        public string GetText()
        {
            return @"Well Done!
You are the red team and you play against the blue team.

Now select your red infantry with the left mouse button.
The green fields show where the unit can move to.
Click with the left mouse button on a green field to move your unit.
";
        }

        public void HandleUserAction(TutorialManager.TutorialUserAction tutorialUserAction, Action onCompletion)
        {
            // Every action other than MoveUnit falls to the empty default, so clicks, zooms or
            // other moves cannot skip this step.
            switch (tutorialUserAction) {
                case TutorialManager.TutorialUserAction.MoveUnit:
                    onCompletion();
                    break;
                default: break;
            }
        }
    }
}
