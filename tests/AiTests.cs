/*
 * Drives the game's AI through the command interface and its services. The tests cover the
 * development build's testing mode, which lists validation toggles, draws cell labels and runs a
 * unit's action. They also cover a continued game left to play itself as a fast AI fight, and the
 * purchase choice of a factory. Each test reads results from the printed screen or from the cells'
 * units and teams.
 */
using Assets.Scripts.AI.Services;
using Warlord.AI;
using Warlord.Cells;
using Warlord.Stage;
using Warlord.Teams;
using Warlord.Units;
using Xunit;

namespace Tests
{
	public class AiTests : GameTest
	{
		[Fact]
		public void AiTestingListsValidationsDrawsScoresAndRunsTheBestAction()
		{
			// Blue cities: (30, 25) in reach of the blue infantry this turn, (23, 25) days away.
			StartLevel("Meadow Duel", dev: true);
			// The team is chosen before the buildings, since a placed building takes the team
			// selected when its cell is clicked.
			Run("press Team", "press Team Blue", "press Buildings", "press City", "click 30 25", "click 23 25", "press Construction Off");
			// In AI testing mode, a click on the blue infantry prints the validation toggles
			// instead of selecting the unit.
			string screen = Run("press AI Testing", "click 29 25", "screen");
			Assert.Contains("[x] SimpleMoveValidation\n[ ] AttackUnitValidation\n[ ] CaptureBuildingValidation\n[ ] TransporterPassengerValidation\n", screen);
			// Ticking capture validation makes the mode draw its labels on the cell label canvas;
			// the next assert only checks that at least one Text is there.
			Run("press CaptureBuildingValidation");
			Assert.NotEmpty(StageManager.Instance.uiManager.CellLabelCanvas.GetComponentsInChildren<UnityEngine.UI.Text>());
			// Weakened, it heads for the near city.
			CellAt(29, 25).GetUnit().ReduceEnergy(60);
			// A second click runs the unit's chosen action. With 40 energy left (100 less 60), the
			// capture of the near city wins, so (29, 25) empties.
			Run("click 29 25");
			Assert.False(CellAt(29, 25).HasUnit());
			Assert.Equal("Team Blue", CellAt(30, 25).GetUnit().GetTeam().GetTeamType().GetName());
			// The unit that moved onto the city is spent for this turn.
			Assert.False(CellAt(30, 25).GetUnit().IsActive());
		}

		[Fact]
		public void FastAiFightPlaysItselfToAWinner()
		{
			// A map maker's set-up: blue without headquarter, saved by the autosave of red's day 1.
			StartLevel("Meadow Duel", dev: true);
			// Wait(8) is the time these tests give the computer's blue turn to play out and hand
			// the turn back to red.
			Run("press Buildings", "press No Building", "click 32 25", "press Construction Off", "click 20 20", "press End Turn");
			Wait(8);
			Run("click 20 20", "press Exit Map");
			// The flag is set after leaving the map and before Continue, so the continued game
			// plays out as a fast AI fight; ResetSettings clears it for the next test.
			LocalSettings.Instance.ShowFastAiFight = true;
			Run("press Continue");
			string screen = string.Empty;
			// Polls once a game second, at most 120 times, and stops at the first win line, so a
			// fight that never ends fails the assert instead of hanging.
			for (int second = 0; second < 120 && !screen.Contains(" wins!"); second++)
			{
				Wait(1);
				screen = Run("screen");
			}
			Assert.Contains("Team Red wins!\n", screen);
		}

		[Fact]
		public void ComputerBuysWhatItNeedsMostOrSavesForIt()
		{
			StartLevel("Meadow Duel");
			var cells = StageManager.Instance.hexGrid.GetCells();
			Cell factory = CellAt(31, 27);
			Team blue = factory.GetBuilding().GetTeam();
			// With its starting money and no units of its own beyond the first infantry, blue's
			// factory is told to buy Infantry.
			Assert.Equal("Infantry", new BuyUnitDeterminationService(cells, blue).GetUnitTypeToBuy(factory).GetName());
			// With four infantry a first tank matters most: without its price the money is saved.
			foreach (int x in new[] { 30, 31, 32 })
			{
				// Three new infantry in row 28, with the blue infantry already at (29, 25), make
				// the four of the comment above.
				Unit.Create(CellAt(x, 28), UnitTypeFactory.GetByName("Infantry"), blue);
			}
			// Null is the service's answer for saving the money instead of buying.
			Assert.Null(new BuyUnitDeterminationService(cells, blue).GetUnitTypeToBuy(factory));
			// A negative spend adds 1000. The tank is then bought and the money ends at exactly
			// zero, so the tank cost all that blue had.
			blue.SpendMoney(-1000);
			new BuyUnitsService().Process(cells, blue);
			Assert.Equal("Tank", factory.GetUnit().GetUnitType().GetName());
			Assert.Equal(0f, blue.GetMoney());
		}
	}
}
