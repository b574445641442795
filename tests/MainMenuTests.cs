/*
 * Checks the main menu and what it starts. This covers a listed small map with its header and its
 * building and unit lines, and the fallback island built when a level file cannot be read. It also
 * checks that settings survive every object being destroyed and the menu scene being loaded again.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Warlord.Stage;
using Xunit;

namespace Tests
{
	public class MainMenuTests : GameTest
	{
		[Fact]
		public void MainMenuOffersNewGame()
		{
			Assert.Contains("New Game", Run("screen"));
		}

		[Fact]
		public void NewGameStartsMeadowDuelWithItsBuildingsAndUnits()
		{
			Assert.Contains("[Meadow Duel]", Run("press New Game", "press Small Size Maps", "screen"));
			string screen = Run("press Meadow Duel", "screen");
			// The header is map, team to move, money, day and income; 6000 plus 1350 gives the
			// 7350 seen at red's day 1 in other tests.
			Assert.StartsWith("Meadow Duel\nTeam Red\n6000 $\nDay 0\n1350 $ / day\n", screen);
			// Lines come in row order z and then column x within a row, as the four cells of row
			// 25 show: 18, 21, 29, 32.
			Assert.EndsWith(
				"(25, 21) Meadow: City Neutral\n" +
				"(19, 23) Meadow: Factory Team Red\n" +
				"(24, 24) Meadow: Trees Neutral\n" +
				"(18, 25) Meadow: Headquarter Team Red\n" +
				"(21, 25) Meadow, unit Infantry Team Red 100 active\n" +
				"(29, 25) Meadow, unit Infantry Team Blue 100 active\n" +
				"(32, 25) Meadow: Headquarter Team Blue\n" +
				"(26, 26) Meadow: Trees Neutral\n" +
				"(31, 27) Meadow: Factory Team Blue\n" +
				"(25, 29) Meadow: City Neutral\n", screen);
			// Hills carry no building or unit, so they print no line and are checked on the cells.
			Assert.Equal("Hill", CellAt(25, 25).CellType.GetName());
			Assert.Equal("Hill", CellAt(25, 24).CellType.GetName());
		}

		[Fact]
		public void UnreadableLevelGivesTheDefaultIsland()
		{
			// Text that is not a level makes the menu fall back to the default island.
			File.WriteAllText(Path.Combine(CopyLevels(), "Broken.level"), "no level");
			string screen = Run("press New Game", "press Small Size Maps", "press Broken", "screen");
			// The fallback prints no map name, 50000 money and no income.
			Assert.Equal("Team Red\n50000 $\nDay 0\n0 $ / day\n", screen);
			var cells = StageManager.Instance.hexGrid.GetCells();
			Assert.Equal(2500, cells.Count);
			for (int x = 0; x < 50; x++)
			{
				for (int z = 0; z < 50; z++)
				{
					// Offset cells closer than 22 to (25, 25) are meadow and the rest water; for
					// example (25, 3) is exactly 22 away and so water.
					bool inside = Math.Sqrt((x - 25) * (x - 25) + (z - 25) * (z - 25)) < 22;
					Assert.Equal(inside ? "Meadow" : "Water", CellAt(x, z).CellType.GetName());
				}
			}
		}

		[Fact]
		public void SettingsAreKeptAcrossARestart()
		{
			Run("press Settings", "press Disable Animations", "slide MusicVolume 0.3", "press Back");
			// A restart: every object goes, the kept settings objects too, and the menu starts again.
			foreach (GameObject go in Host.RootObjects.ToList())
			{
				UnityEngine.Object.DestroyImmediate(go);
			}
			Host.LoadScene("mainmenu");
			Commands.Frames(Commands.FramesAfterCommand);
			// The flag is read back from the settings the menu saved, since the old objects were
			// destroyed.
			Assert.True(GlobalSettings.Instance.DisabledAnimations);
			string screen = Run("press Settings", "screen");
			Assert.Contains("[x] Disable Animations\nMusicVolume: 0.3\nSfxVolume: 1\n", screen);
		}
	}
}
