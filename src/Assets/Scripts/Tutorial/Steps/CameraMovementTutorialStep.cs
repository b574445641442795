/*
 * A welcome step that explains zooming, rotating and shifting the camera, and completes only after
 * the player has used all three. Each call records the camera action it receives in one of three
 * flags. The flags persist between calls and are then checked together, so the actions may come in
 * any order and over any number of calls.
 */
using System;
using Assets.Scripts.Tutorial.Steps;

namespace Assets.Scripts.Tutorial.Steps
{
	public class CameraMovementTutorialStep : ITutorialStep
	{
		/// <summary>
		/// Set by MouseWheelZoom. Like the other two flags, it is never cleared.
		/// </summary>
		private bool MouseWheelUsed;
		private bool MouseWheelClicked;
		private bool RightMouseButtonClicked;
		public string GetText()
		{
			return @"
Welcome to this tutorial.

Scroll the mouse wheel to zoom in and out to where the mouse cursor is located.

Press and hold the mouse wheel while moving the mouse to rotate and tilt the camera.

Press and hold the right mouse button while moving the mouse to shift the camera.
";
		}

		public void HandleUserAction(TutorialManager.TutorialUserAction tutorialUserAction, Action onCompletion)
		{
			switch (tutorialUserAction)
			{
				case TutorialManager.TutorialUserAction.MouseWheelClick:
					MouseWheelClicked = true;
					break;
				case TutorialManager.TutorialUserAction.MouseWheelZoom:
					MouseWheelUsed = true;
					break;
				case TutorialManager.TutorialUserAction.RightMouseButton:
					RightMouseButtonClicked = true;
					break;
				case TutorialManager.TutorialUserAction.MoveUnit:
					break;
				case TutorialManager.TutorialUserAction.NextRound:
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

			// Once all three flags are true, this call and every later call invoke onCompletion,
			// whatever action arrived.
			if (MouseWheelUsed && MouseWheelClicked && RightMouseButtonClicked)
			{
				onCompletion();
			}
		}
	}
}
