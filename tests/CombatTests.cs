using Warlord.Combat;
using Warlord.Services;
using Warlord.Stage;
using Warlord.Units;
using Warlord.Utils;
using Xunit;

namespace Tests
{
	public class CombatTests : GameTest
	{
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void MeleeAttackIsStruckBackAndDestroysABeatenDefender(bool animationsOff)
		{
			if (animationsOff)
			{
				Run("press Settings", "press Disable Animations", "press Back");
			}
			StartLevel("Meadow Duel", dev: true);
			Run("press Team", "press Team Red", "press Buildings", "press Factory", "click 28 25", "press Construction Off",
				"click 28 25", "press Mech");
			Unit defender = CellAt(29, 25).GetUnit();
			Run("click 28 25", "press Attack", "click 29 25");
			Assert.Equal(35f, defender.GetEnergy(), 3);
			Assert.Equal(84.25f, CellAt(28, 25).GetUnit().GetEnergy(), 3);
			// Without animations the energy labels show at once, else when the shots have played.
			bool labelsShow() => Run("screen").Contains("\n3\n") && Run("screen").Contains("\n8\n");
			Assert.Equal(animationsOff, labelsShow());
			Wait(4);
			Assert.True(labelsShow());
			// The development build lets the spent mech attack again: this time the defender falls.
			Run("click 28 25", "press Attack", "click 29 25");
			Assert.False(CellAt(29, 25).HasUnit());
			Assert.Equal(84.25f, CellAt(28, 25).GetUnit().GetEnergy(), 3);
			Wait(4);
			Assert.True(defender == null);
		}

		[Fact]
		public void ArtilleryShootsInItsRangeWithoutMovingAndIsNotStruckBack()
		{
			StartLevel("Meadow Duel", dev: true);
			Run("press Team", "press Team Red", "press Buildings", "press Factory", "click 27 25", "press Construction Off",
				"click 27 25", "press Artillery");
			var range = new WideShotCalculationService().GetAttackableWideShotCells(StageManager.Instance.GetComponent<Weather>(), CellAt(27, 25));
			Assert.DoesNotContain(CellAt(28, 25), range);
			Assert.Contains(CellAt(29, 25), range);
			Assert.Contains(CellAt(30, 25), range);
			Assert.DoesNotContain(CellAt(31, 25), range);

			Run("click 27 25", "press Wide Shot", "click 29 25");
			Assert.Equal(20f, CellAt(29, 25).GetUnit().GetEnergy(), 3);
			Assert.Equal(100f, CellAt(27, 25).GetUnit().GetEnergy(), 3);
			Wait(4);
			// After a move no shot is offered, so the move to a cell in range runs at once.
			Run("click 27 25", "press Move", "click 26 25");
			Assert.True(CellAt(26, 25).HasUnit());
			Assert.Equal(20f, CellAt(29, 25).GetUnit().GetEnergy(), 3);
		}

		[Fact]
		public void HillsStrengthenTreesProtectAndOnlyAdjacentDirectDefendersStrikeBack()
		{
			StartLevel("Meadow Duel", dev: true);
			Run("click 19 23", "press Artillery");
			Unit red = CellAt(21, 25).GetUnit();
			Unit blue = CellAt(29, 25).GetUnit();
			Weather weather = StageManager.Instance.GetComponent<Weather>();
			void Fight(int ax, int az, Unit attacker, int dx, int dz, Unit defender, float damage, float strikeBack)
			{
				CombatResult result = CombatCharacteristics.GetCombatResult(weather, CellAt(ax, az), attacker, CellAt(dx, dz), defender);
				Assert.Equal(damage, result.DamageToDefendingUnit, 3);
				Assert.Equal(strikeBack, result.DamageToAttackingUnit, 3);
			}
			Fight(22, 25, red, 23, 25, blue, 55f, 24.75f);
			// From the hill (25, 24) a fifth more; the defender strikes back from the meadow.
			Fight(25, 24, red, 26, 24, blue, 66f, 18.7f);
			// Among the trees (24, 24) a fifth less.
			Fight(23, 24, red, 24, 24, blue, 44f, 30.8f);
			Fight(21, 25, red, 29, 25, blue, 55f, 0f);
			Fight(20, 23, red, 19, 23, CellAt(19, 23).GetUnit(), 15f, 0f);
		}
	}
}
