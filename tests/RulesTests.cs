/*
 * Checks movement costs and capture rules. Terrain, trees and an enemy are built around the red
 * infantry with the editor and fed to a PathFinderMap. A second test checks that a city's capture
 * resistance is reset when the capturing unit walks off.
 */
using Warlord.Buildings;
using Warlord.Stage;
using Warlord.Units;
using Warlord.Utils;
using Xunit;

namespace Tests
{
	public class RulesTests : GameTest
	{
		[Fact]
		public void PathCostsFollowTerrainStreetsTreesAndEnemies()
		{
			StartLevel("Meadow Duel", dev: true);
			Run("press Terrain", "press Hill", "click 22 25", "press Water", "click 21 24", "press Street", "click 20 25",
				"press Buildings", "press Trees", "click 22 24",
				"press Team", "press Team Blue", "press Buildings", "press Factory", "click 21 26", "press Construction Off",
				"click 21 26", "press Infantry");
			// Infantry: 30 a cell, 25 more a hill climb, 20 more into trees, 10 less on a street.
			var map = new PathFinderMap(StageManager.Instance.GetComponent<Weather>(), CellAt(21, 25));
			// Start power 100: a meadow step leaves 100 - 30 = 70.
			Assert.Equal(70f, map.GetRemainingPower(CellAt(22, 26)));
			// Hill: 100 - 30 - 25 = 45.
			Assert.Equal(45f, map.GetRemainingPower(CellAt(22, 25)));
			// Street: 100 - 30 + 10 = 80.
			Assert.Equal(80f, map.GetRemainingPower(CellAt(20, 25)));
			// Trees: 100 - 30 - 20 = 50.
			Assert.Equal(50f, map.GetRemainingPower(CellAt(22, 24)));
			// Water and the cell of the blue infantry are never reached and keep the initial
			// value.
			Assert.Equal(PathFinderMap.INITIAL_VALUE, map.GetRemainingPower(CellAt(21, 24)));
			Assert.Equal(PathFinderMap.INITIAL_VALUE, map.GetRemainingPower(CellAt(21, 26)));
		}

		[Fact]
		public void CaptureStartsAgainWhenTheUnitLeaves()
		{
			Building city = StartCapturingACity();
			// Full-energy infantry halves the city's 200 to 100 in one capture.
			Assert.Equal(100f, city.GetCaptureResistance());
			Wait(3);
			Run("click 22 25", "press Move", "click 23 25");
			// Leaving restores the full 200, and the capture label is gone as well.
			Assert.Equal(200f, city.GetCaptureResistance());
			Wait(3);
			Assert.DoesNotContain("\n10\n", Run("screen"));
		}
	}
}
