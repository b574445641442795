/*
 * A tutorial step that shows the text on buying a unit and reports completion once the player buys
 * an APC. The handler keeps no state. It reacts only to the BuyApc action and ignores every other
 * action.
 */
using System;
using Assets.Scripts.Tutorial.Steps;

namespace Assets.Scripts.Tutorial.Steps
{
	public class BuyUnitTutorialStep : ITutorialStep
	{
		public string GetText()
		{
			// The verbatim string keeps the line breaks around the text, so the text starts and
			// ends with a newline.
			return @"
Now let's buy a new unit. Units can be produced in factories (as well as in airports or harbors) that belong to you.
To do so, move your infantry away from the factory you just captured. Then left click on the factory and buy an APC (armoured personnel carrier).
";
		}

		/// <summary>
		/// Calls onCompletion on each BuyApc it receives, with no check for repeats. The callback
		/// must not be null when that action arrives.
		/// </summary>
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
				case TutorialManager.TutorialUserAction.BuildingCaptured:
					break;
				case TutorialManager.TutorialUserAction.BuyApc:
					onCompletion();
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
