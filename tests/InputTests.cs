using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils;
using UnityEngine;
using Warlord.Cells;
using Warlord.Stage;
using Xunit;

namespace Tests
{
	public class InputTests : GameTest
	{
		/// <summary>
		/// Points the mouse at a cell without clicking, and the cells the overlay colours then.
		/// </summary>
		private static List<Cell> Hover(int x, int z)
		{
			Host.PointerOverUi = false;
			Host.MousePosition = Camera.main.WorldToScreenPoint(CellAt(x, z).transform.position);
			Run("wait 0.1");
			Mesh overlay = StageManager.Instance.GetComponentInChildren<CellVisualization>().GetComponent<MeshFilter>().mesh;
			Assert.All(overlay.colors, c => Assert.Equal(Color.red, c));
			// Each coloured cell is six triangles around its centre.
			return overlay.vertices.Where((v, i) => i % 18 == 0)
				.Select(v => StageManager.Instance.hexGrid.GetCells().Single(c => Mathf.Abs(c.transform.localPosition.x - v.x) < 0.1f && Mathf.Abs(c.transform.localPosition.z - v.z) < 0.1f))
				.ToList();
		}

		[Fact]
		public void HoveringAUnitShowsTheCellsItCanAttackInRed()
		{
			StartLevel("Meadow Duel");
			List<Cell> attackable = Hover(21, 25);
			// (24, 25) is the farthest reach this turn; the hill next to it can be attacked from there.
			Assert.Contains(CellAt(25, 25), attackable);
			Assert.DoesNotContain(CellAt(26, 25), attackable);
			Assert.Empty(Hover(22, 22));
		}

		[Fact]
		public void ScrollZoomsRightDragPansMiddleDragOrbits()
		{
			StartLevel("Meadow Duel");
			Transform camera = Camera.main.transform;
			Vector3 start = camera.position;
			Run("scroll 0.1");
			Assert.True(camera.position.y < start.y);
			Assert.True(Vector3.Distance(start, camera.position) > 10);

			Vector3 zoomed = camera.position;
			Run("drag right 1 0");
			Assert.Equal(zoomed.y, camera.position.y, 3);
			Assert.Equal(25f, Vector3.Distance(zoomed, camera.position), 1);

			float yaw = camera.eulerAngles.y;
			Run("drag middle 1 0");
			Assert.Equal(5f, (camera.eulerAngles.y - yaw + 360) % 360, 1);

			// Panned off the map, the screen centre meets nothing: a tilt keeps the view, not turns to the origin.
			Run("drag right 60 0");
			Host.MousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			Vector3 forward = camera.forward;
			Run("drag middle 0 1");
			Assert.True(Vector3.Dot(forward, camera.forward) > 0.98f);
		}

		[Fact]
		public void StickMovesTheMarkerAndThePadClicksIt()
		{
			StartLevel("Meadow Duel");
			// Two pushes in a row step twice, then up-left leads to the row above.
			Run("click 21 25", "stick 1 0", "stick 1 0", "stick -0.5 0.866", "pad");
			Assert.True(CellAt(23, 26).HasUnit());
			Assert.False(CellAt(21, 25).HasUnit());
		}
	}
}
