/*
 * Tutorial step that guides the player to move the loaded APC and unload the infantry, finishing
 * on the UnitUnload action.
 */
using System;

namespace Assets.Scripts.Tutorial.Steps
{
    public class UnloadUnitTutorialStep : ITutorialStep
    {
        public UnloadUnitTutorialStep()
        {
        }

        public string GetText()
        {
            // This step follows LoadUnitTutorialStep in TutorialManager's order, so the text can
            // assume the infantry is already inside the APC.
            return @"Left click your APC, then select MOVE to move your APC to wherever you want, then select UNLOAD.

After selecting UNLOAD, green fields show possible unload locations. Left click on a green field to unload your infantry.";
        }

        public void HandleUserAction(TutorialManager.TutorialUserAction tutorialUserAction, Action onCompletion)
        {
            switch (tutorialUserAction) {
                case TutorialManager.TutorialUserAction.UnitUnload:
                    onCompletion();
                    break;
                default: break;
            }
        }
    }
}
