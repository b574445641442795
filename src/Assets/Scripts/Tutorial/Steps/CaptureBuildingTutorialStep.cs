/*
 * A tutorial step that explains what building colours mean for ownership and asks the player to
 * start capturing the grey factory. It keeps no state. It completes on BuildingCapturing, which
 * marks the start of a capture, and not on BuildingCaptured, the action
 * CapturingBuildingFinishedTutorialStep waits for.
 */
using System;
using Assets.Scripts.Tutorial.Steps;

namespace Assets.Scripts.Tutorial.Steps
{
	public class CaptureBuildingTutorialStep : ITutorialStep
	{
		public string GetText()
		{
			return @"
Red buildings belong to you, blue buildings belong to the enemy and grey buildings do not belong to anybody.
The more buildings you own, the more money you earn each turn.
Now let's capture a building. Select your red infantry with the left mouse button, then left click on the grey factory building and finally choose CAPTURE.
";
		}

		public void HandleUserAction(TutorialManager.TutorialUserAction tutorialUserAction, Action onCompletion)
		{
			switch (tutorialUserAction)
			{
				case TutorialManager.TutorialUserAction.MouseWheelClick:
					break;
				case TutorialManager.TutorialUserAction.MouseWheelZoom:
					break;
				case TutorialManager.TutorialUserAction.RightMouseButton:
					break;
				case TutorialManager.TutorialUserAction.MoveUnit:
					break;
				case TutorialManager.TutorialUserAction.NextRound:
					break;
				// Any capture action counts. The handler gets no building or unit, so it cannot
				// check which factory or infantry was used.
				case TutorialManager.TutorialUserAction.BuildingCapturing:
					onCompletion();
					break;
				case TutorialManager.TutorialUserAction.BuildingCaptured:
					break;
				case TutorialManager.TutorialUserAction.BuyApc:
					break;
				case TutorialManager.TutorialUserAction.UnitLoad:
					break;
				case TutorialManager.TutorialUserAction.UnitUnload:
					break;
				case TutorialManager.TutorialUserAction.KillEnemy:
					break;
				default:
					break;
			}
		}
	}
}
