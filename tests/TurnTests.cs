/*
 * Covers the turn cycle. The tests buy at a factory, capture a city over two turns, and check what
 * ending a turn does to units and money. They also watch the computer play blue, and check defeat
 * once a team has no headquarter.
 */
using Warlord.Buildings;
using Warlord.Units;
using Xunit;

namespace Tests
{
	public class TurnTests : GameTest
	{
		[Fact]
		public void FactoryBuysAnAffordableUnitForItsPrice()
		{
			StartLevel("Meadow Duel");
			string panel = Run("click 19 23", "screen");
			// Red's 6000 covers the 6000 Artillery but not the 7000 Tank, which is shown disabled.
			Assert.Contains("[Artillery | 6000 $]\n", panel);
			Assert.Contains("[Tank | 7000 $] (disabled)\n", panel);
			Run("press Infantry");
			string screen = Run("screen");
			// The Infantry price is 6000 - 5000 = 1000.
			Assert.Contains("5000 $\n", screen);
			Assert.Contains("(19, 23) Meadow: Factory Team Red, unit Infantry Team Red 100\n", screen);
		}

		[Fact]
		public void InfantryCapturesACityOverTwoTurns()
		{
			Building city = StartCapturingACity();
			Assert.Equal(100f, city.GetCaptureResistance());
			Wait(3);
			Assert.Contains("\n10\n", Run("screen"));
			// A click on an empty cell opens the map menu with End Turn.
			Run("click 20 20", "press End Turn");
			Wait(8);
			// The second capture takes the remaining 100, so the city turns red and its resistance
			// is reset to 200.
			Run("click 22 25", "press Capture");
			Assert.Equal("Team Red", city.GetTeam().GetTeamType().GetName());
			Assert.Equal(200f, city.GetCaptureResistance());
		}

		[Fact]
		public void EndTurnHealsReactivatesAndPaysTheNextTeam()
		{
			StartLevel("Meadow Duel", dev: true);
			Run("press Team", "press Team Blue", "press Buildings", "press City", "click 29 25",
				"press Team", "press Team Red", "press Buildings", "press Factory", "click 28 25", "press Construction Off",
				"click 28 25", "press Infantry", "click 28 25", "press Attack", "click 29 25");
			Unit blue = CellAt(29, 25).GetUnit();
			Unit red = CellAt(21, 25).GetUnit();
			// The red infantry's attack took 55 off blue.
			Assert.Equal(45f, blue.GetEnergy(), 3);
			Run("click 20 20", "press End Turn");
			Wait(1);
			Assert.Contains("Team Blue - Day 0\n", Run("screen"));
			// Starting its turn on its own city heals blue by 20, from 45 to 65.
			Assert.Equal(65f, blue.GetEnergy(), 3);
			Assert.True(blue.IsActive());
			Assert.False(red.IsActive());
			Assert.Equal(6000f, blue.GetTeam().GetMoney());
			Wait(8);
			string screen = Run("screen");
			// Red is paid only when its own turn of day 1 starts, and red units become active
			// again then.
			Assert.Contains("Team Red\n6900 $\nDay 1\n", screen);
			Assert.True(red.IsActive());
		}

		[Fact]
		public void ComputerPlaysBlueAndHandsTheTurnBack()
		{
			StartLevel("Meadow Duel");
			Run("click 20 20", "press End Turn");
			Wait(8);
			string screen = Run("screen");
			Assert.Contains("Team Red\n7350 $\nDay 1\n", screen);
			// The blue infantry has left (29, 25) and the blue factory has bought an infantry.
			Assert.False(CellAt(29, 25).HasUnit());
			Assert.Contains("(31, 27) Meadow: Factory Team Blue, unit Infantry Team Blue 100\n", screen);
			Assert.Contains("(21, 25) Meadow, unit Infantry Team Red 100 active\n", screen);
		}

		[Fact]
		public void TeamWithoutHeadquarterLosesFromDayThreeAndAClickLeaves()
		{
			StartLevel("Meadow Duel", dev: true);
			Run("press Buildings", "press No Building", "click 32 25", "press Construction Off");
			// Three rounds bring red to day 3; blue's missing headquarter counts only from then.
			for (int day = 0; day < 3; day++)
			{
				Run("click 20 20", "press End Turn");
				Wait(8);
			}
			Assert.Contains("Day 3\n", Run("screen"));
			Run("click 20 20", "press End Turn");
			Wait(1);
			Assert.Contains("Team Red wins!\n", Run("screen"));
			// After the win line, a click leads back to the main menu.
			Run("click 20 20");
			Assert.Contains("[New Game]\n", Run("screen"));
		}
	}
}
