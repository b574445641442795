/*
 * A tutorial step that explains capture resistance and healing, then waits until a capture
 * actually completes. It keeps no state. Only the BuildingCaptured action invokes the completion
 * callback.
 */
using System;
using Assets.Scripts.Tutorial.Steps;

namespace Assets.Scripts.Tutorial.Steps
{
	public class CapturingBuildingFinishedTutorialStep : ITutorialStep
	{
		public string GetText()
		{
			// The energy, resistance and healing numbers in this text are display only. Nothing
			// here reads them or checks them against the game rules.
			return @"
Well done, but the building is still grey. This is the case because builings have a resistance against being captured.
Units, if fully healed, have 10 energy points. Buildings have 20 resistance points. Each turn you capture a building, it's resistance is being reduced by the amound of energy points the unit has.
Because of this, you have to capture a building multiple times over at least 2 turns until it belongs to you. If you leave the building while capturing, you must start over.

By the way: if your unit has less than 10 energy points, move it onto a building that belongs to you and then the unit is going to be healed 2 points each turn.

Ok, now move on capturing the grey factory until it belongs to you.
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
				// BuildingCapturing does nothing here, so further capture turns before the
				// building changes owner leave this step active.
				case TutorialManager.TutorialUserAction.BuildingCapturing:
					break;
				case TutorialManager.TutorialUserAction.BuildingCaptured:
					onCompletion();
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
