/*
 * The final tutorial text, on win conditions and on leaving the map. Its handler is empty and
 * never calls onCompletion, so no user action ends this step.
 */
using System;
using Assets.Scripts.Tutorial.Steps;

namespace Assets.Scripts.Tutorial.Steps
{
	public class FinishTutorialStep : ITutorialStep
	{
		public string GetText()
		{
			return @"Well done!

To win the game, you have two options: kill all enemy units or capture the enemy headquarter (which is the building with the big sphere on the top).

This is the end of the tutorial. To leave this tutorial or any other map you are playing, click on any empty field, then choose EXIT MAP.

Good luck and have fun!
";
		}

		public void HandleUserAction(TutorialManager.TutorialUserAction tutorialUserAction, Action onCompletion)
		{
		}
	}
}
