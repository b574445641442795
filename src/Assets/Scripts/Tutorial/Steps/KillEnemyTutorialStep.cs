/*
 * Tutorial step that spawns an enemy infantry unit and asks the player to attack it; it completes
 * on the first KillEnemy action and ignores every other action.
 */
using System;
using Warlord.Stage;

namespace Assets.Scripts.Tutorial.Steps
{
    public class KillEnemyTutorialStep : ITutorialStep
    {
        public KillEnemyTutorialStep()
        {
        }

        public string GetText()
        {
            // GetText has a side effect: each call creates an enemy infantry unit. TutorialManager
            // calls GetText once, when this step becomes current, so one enemy appears.
            StageManager.Instance.CreateEnemyInfantryForTutorial();
            return @"Do you see the blue enemy infantry? Let's attack it.

Keep in mind that when you attack, the enemy is going to do a counter attack right after.

By the way: attacks are influenced by the terrain and the weather. If your unit attacks from the top of a mountain, it's attack will be stronger. If your unit is in a forrest, it will be slightly better protected against attacks.

To attack an enemy, you have to move your unit right next to it. Left click your infantry, then left click on a field right next to the blue infantry, choose ATTACK, then left click on the enemy.

Please attack until the enemy dies. You can of course buy more units if you want to.
";
        }

        public void HandleUserAction(TutorialManager.TutorialUserAction tutorialUserAction, Action onCompletion)
        {
            // Only KillEnemy calls onCompletion; other actions are dropped, so the step stays
            // current until the enemy dies.
            switch (tutorialUserAction) {
                case TutorialManager.TutorialUserAction.KillEnemy:
                    onCompletion();
                    break;
                default: break;
            }
        }
    }
}
