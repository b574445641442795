/*
 * Tracks the selected map cell and moves a slowly spinning marker over it. MoveToCell records the
 * cell and positions the marker; Move turns a stick direction, corrected by the main camera's yaw,
 * into the nearest hex direction and steps to that neighbour if one exists; MoveCamera frames the
 * selection with the main camera.
 */
using System.Linq;
using Warlord.Cells;
using Warlord.Hex;

namespace Warlord.UserInterface
{
    using UnityEngine;

    public class SelectedCellVisualization : MonoBehaviour
    {
        private Cell currentSelectedCell;

        /// <summary>
        /// Returns false, and moves nothing, when given the current cell again.
        /// </summary>
        public bool MoveToCell(Cell cell)
        {
            if (cell != currentSelectedCell)
            {
                currentSelectedCell = cell;
                transform.localPosition = cell.transform.position + Vector3.up*0.11f;
                return true;
            }
            return false;
        }

        public Cell GetCell()
        {
            return currentSelectedCell;
        }

        public void MoveCamera()
        {
            if (currentSelectedCell == null)
                return;

            Camera.main.transform.localEulerAngles = new Vector3(50, 0, 0);
            Camera.main.transform.localPosition = currentSelectedCell.transform.position + new Vector3(0, 100, -100);
            Camera.main.transform.LookAt(currentSelectedCell.transform.position);
        }
		
		/// <summary>
		/// Flips each time the input lies near the middle of two directions, so repeated moves
		/// alternate between them.
		/// </summary>
		bool zigzag;
		public Vector3 Move(InControl.TwoAxisInputControl direction)
		{
			// Vector2.Angle gives 0 to 180 only; on the left half (X < 0) the clockwise angle is 360 minus it.
			float angle = Vector2.Angle(Vector2.up, direction);
            if (direction.X < 0)
                angle = 360 - angle;

			float camAngle = Camera.main.transform.localEulerAngles.y;
			// Adding 720 keeps the sum positive before the modulo; e.g. left input gives 270, and
			// with camera yaw 30 that is 300.
			float adjustedAngle = (angle + camAngle + 720) % 360;
			
			var deltaAngleByDirection = HexDirectionExtensions.GetAllDirections().ToDictionary(d => d, d => GetDeltaAngle(d.GetAngle(), adjustedAngle)).OrderBy(d => d.Value).ToDictionary(d => d.Key, d => d.Value);
			
			var first = deltaAngleByDirection.First();
			var second = deltaAngleByDirection.Skip(1).First();
			
			// Within 30 degrees the two nearest directions count as a tie, e.g. deltas 30 and 30
			// for input halfway between them.
			if (second.Value - first.Value < 30)
			{
				zigzag = !zigzag;
				if (zigzag)
				{
                    first = second;
				}
			}
			
			Vector3 move = new Vector3();
			var cell = currentSelectedCell.GetNeighbor(first.Key);
			if (cell != null)
			{
				move = cell.transform.position - currentSelectedCell.transform.position;
			    MoveToCell(cell);
			}

			return move;
		}

		private float GetDeltaAngle(float a1, float a2)
		{ 
			while(a1 < -180) a1+=360;
			while(a1 > 180) a1-=360;
			while(a2 < -180) a2+=360;
			while(a2 > 180) a2-=360;		
			
			float a = a1 - a2;
			a = (a > 180) ? a - 360 : a;
			a = (a < -180) ? a + 360 : a;
			return Mathf.Abs(a);
		}
        
        void Update()
        {
            transform.Rotate(0, 0, -2*Time.deltaTime);
        }
    }
}
