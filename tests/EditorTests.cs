/*
 * Works the level editor of the development build through commands. It paints terrain with a
 * brush, places, replaces and removes buildings, toggles a street, and saves a named map. The
 * new-game menu then lists that map and loads it with the changes kept. CopyLevels first points
 * the levels folder at the test's data folder, so the saved file lands there.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;
using Xunit;

namespace Tests
{
	public class EditorTests : GameTest
	{
		[Fact]
		public void EditorPaintsTerrainPlacesBuildingsTogglesStreetsAndSavesAMap()
		{
			string levels = CopyLevels();
			StartLevel("Meadow Duel", true);

			// Counted before painting, so the later checks hold whatever number of hills the map
			// has; +7 also shows none of the seven cells was a hill.
			int hills = Hills();
			Run("press Pencil", "press Pencil 1", "press Terrain", "press Hill", "click 22 21");
			// The cell and its six neighbours.
			Cell[] painted = { CellAt(22, 21), CellAt(21, 21), CellAt(23, 21), CellAt(22, 20), CellAt(23, 20), CellAt(22, 22), CellAt(23, 22) };
			// A painted hill is both typed Hill and raised to height 6.
			Assert.All(painted, c => Assert.Equal(("Hill", 6f), (c.CellType.GetName(), c.transform.localPosition.y)));
			Assert.Equal(hills + 7, Hills());

			Run("press Team", "press Team Blue", "press Buildings", "press Factory", "click 22 27");
			Assert.Contains("(22, 27) Meadow: Factory Team Blue\n", Run("screen"));
			// Placing on an occupied cell replaces the building and its team.
			Run("press Team", "press Neutral", "press Buildings", "press City", "click 22 27");
			Assert.Contains("(22, 27) Meadow: City Neutral\n", Run("screen"));
			Run("press No Building", "click 22 27");
			Assert.False(CellAt(22, 27).HasBuilding());

			Run("press Terrain", "press Street", "click 20 28");
			Assert.True(CellAt(20, 28).HasStreet());
			// A second click with the street tool removes the street again.
			Run("click 20 28");
			Assert.False(CellAt(20, 28).HasStreet());

			// This third click puts the street back, so the saved map holds it.
			Run("click 20 28", "type Test Map", "press Save Map", "press Construction Off");
			Assert.True(File.Exists(Path.Combine(levels, "Test Map.level")));
			Run("click 25 40", "press Exit Map");
			Assert.Contains("[Test Map]", Run("press New Game", "press Small Size Maps", "screen"));
			string screen = Run("press Test Map", "screen");
			Assert.Contains("Test Map\n", screen);
			// Both the hills and the street survive the reload, so the file kept them.
			Assert.Equal(hills + 7, Hills());
			Assert.True(CellAt(20, 28).HasStreet());
		}

		private static int Hills()
		{
			return StageManager.Instance.hexGrid.GetCells().Count(c => c.CellType.GetName() == "Hill");
		}
	}
}
