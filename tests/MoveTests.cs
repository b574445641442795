using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using Warlord.Units;
using Xunit;

namespace Tests
{
	public class MoveTests : GameTest
	{
		[Fact]
		public void ClickedUnitMovesAndIsSpentForTheTurn()
		{
			StartLevel("Meadow Duel");
			StringWriter errors = new StringWriter();
			TextWriter stderr = Console.Error;
			Console.SetError(errors);
			Run("click 21 25", "click 24 25");
			Console.SetError(stderr);
			Assert.DoesNotContain("Error:", errors.ToString());
			Assert.False(CellAt(21, 25).HasUnit());
			Assert.Contains("(24, 25) Meadow, unit Infantry Team Red 100\n", Run("screen"));
			// A spent unit is not selected again: the click opens the menu, the next closes it.
			Run("click 24 25", "click 24 25", "click 23 25");
			Assert.True(CellAt(24, 25).HasUnit());
		}

		[Fact]
		public async Task AirUnitCrossesHarboursAtNoCostAndLandsWithoutItsFlightEffect()
		{
			StartLevel("Meadow Duel", dev: true);
			Run("press Team", "press Team Red", "press Buildings", "press Airport", "click 22 26", "press Harbor", "click 23 26", "click 24 26",
				"press Construction Off", "click 22 26", "press TransportHelicopter");
			// Both harbours keep the full 100: the path back from the second must not swing between them.
			Task move = Task.Run(() => Run("click 22 26", "click 24 26"));
			Assert.Same(move, await Task.WhenAny(move, Task.Delay(TimeSpan.FromSeconds(30))));
			Unit helicopter = CellAt(24, 26).GetUnit();
			Assert.Single(helicopter.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("AirplaneMoveDust"));
			Wait(3);
			Assert.DoesNotContain(helicopter.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("AirplaneMoveDust"));
		}

		[Fact]
		public void MergedUnitsBecomeOneWithTheirEnergiesAdded()
		{
			// A red factory by the blue infantry; blue hits the bought infantry down to 45, which steps aside
			// for a second one bought there.
			StartLevel("Meadow Duel", dev: true);
			Run("press Team", "press Team Red", "press Buildings", "press Factory", "click 28 25", "press Construction Off",
				"click 28 25", "press Infantry", "click 29 25", "press Attack", "click 28 25");
			Wait(4);
			Run("click 28 25", "press Move", "click 27 25", "click 28 25", "press Infantry");
			Unit merged = CellAt(28, 25).GetUnit();
			Assert.Equal(45f, CellAt(27, 25).GetUnit().GetEnergy(), 3);
			Run("click 28 25", "press Move", "click 27 25", "press Merge");
			Assert.False(CellAt(28, 25).HasUnit());
			Assert.Equal(100f, CellAt(27, 25).GetUnit().GetEnergy(), 3);
			Wait(3);
			Assert.True(merged == null);
		}
	}
}
