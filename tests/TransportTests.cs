/*
 * Buys an APC in the development build, boards the red infantry into it, and after the boarding
 * plays out, unloads it onto a neighbouring cell.
 */
using Warlord.Units;
using Xunit;

namespace Tests
{
	public class TransportTests : GameTest
	{
		[Fact]
		public void InfantryBoardsAnApcAndIsUnloadedNextToIt()
		{
			StartLevel("Meadow Duel", dev: true);
			Run("click 19 23", "press Apc", "click 21 25", "click 19 23", "press Transport");
			Unit apc = CellAt(19, 23).GetUnit();
			Assert.False(CellAt(21, 25).HasUnit());
			Assert.Equal("Infantry", apc.GetPassenger().GetUnitType().GetName());
			Wait(3);
			Run("click 19 23", "press Unload", "click 20 24");
			Assert.False(apc.HasPassenger());
			Assert.Contains("(20, 24) Meadow, unit Infantry Team Red 100\n", Run("screen"));
		}
	}
}
