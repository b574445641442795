using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TutorialTests : GameTest
	{
		private const string EndTurn = "click 25 20|press End Turn|wait 5";

		/// <summary>
		/// Plays the lines (an end of turn written as EndTurn) and returns the screen after them.
		/// </summary>
		private static string Play(params string[] lines)
		{
			return Run(string.Join("|", lines).Split('|')) + Run("screen");
		}

		[Fact]
		public void TutorialTextAdvancesAsEachStepIsDone()
		{
			// With animations on, as the game starts.
			Assert.Contains("TUTORIAL\n", Play("press Tutorial"));
			Assert.Contains("Welcome to this tutorial.", Play("scroll 0.1", "drag middle 1 1"));
			Assert.Contains("You are the red team", Play("drag right 1 1"));
			Assert.Contains("Units can only be moved once per turn.", Play("click 22 25", "click 22 24", "wait 2"));
			Assert.Contains("Now let's capture a building.", Play(EndTurn));
			Assert.Contains("the building is still grey", Play("click 22 24", "click 23 25", "press Capture", "wait 3"));
			// No saving in the tutorial, even after day 0.
			Assert.Contains("[Exit Map]\n[Load]\n[End Turn]\n", Play("click 25 20"));
			Run("click 25 20");
			string captured = Play(EndTurn, "click 23 25", "press Capture", "wait 3");
			Assert.Contains("Now let's buy a new unit.", captured);
			Assert.Contains("(23, 25) Meadow: Factory Team Red, unit Infantry Team Red 100\n", captured);
			Assert.Contains("An APC can transport humanoid units.", Play(EndTurn, "click 23 25", "click 24 25", "wait 2", "click 23 25", "press Apc"));
			Assert.Contains("then select UNLOAD", Play(EndTurn, "click 24 25", "click 23 25", "press Transport", "wait 2"));
			string enemy = Play("click 23 25", "press Move", "click 27 25", "press Unload", "wait 3", "click 28 25", "wait 2");
			Assert.Contains("Do you see the blue enemy infantry?", enemy);
			// No autosave either.
			Assert.Empty(Directory.GetFiles(Host.PersistentDataPath, "*.dat"));
			// KillEnemyTutorialStep puts it on the last headquarter, the blue one.
			Assert.Contains("(27, 25) Meadow, unit Apc Team Red 100\n(28, 25) Meadow, unit Infantry Team Red 100\n(31, 25) Meadow: Headquarter Team Blue, unit Infantry Team Blue 100\n", enemy);
		}
	}
}
