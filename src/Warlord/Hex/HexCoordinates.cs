using System;
using UnityEngine;

namespace Warlord.Hex
{
    /// <summary>
    /// Cube coordinates of a hex cell; Y is derived from X and Z. Offset coordinates are the
    /// column and row of the grid as laid out by the StageFactory, odd rows shifted by one inner
    /// radius.
    /// </summary>
    public struct HexCoordinates
    {
        public readonly int X;
        public readonly int Z;

        public int Y
        {
            get { return -X - Z; }
        }

        public HexCoordinates(int x, int z)
        {
            X = x;
            Z = z;
        }

        public static HexCoordinates FromOffsetCoordinates(int x, int z)
        {
            // (z - |z| % 2) / 2 is z / 2 rounded down, also for negative rows.
            return new HexCoordinates(x - (z - Math.Abs(z) % 2) / 2, z);
        }

        public static Vector2 ToOffsetCoordinates(int x, int z)
        {
            return new Vector2(x + (z - Math.Abs(z) % 2) / 2, z);
        }

        /// <summary>
        /// The cell whose hexagon holds the position, given in the local space of the cells.
        /// </summary>
        public static HexCoordinates FromPosition(Vector3 position)
        {
            float offset = position.z / (HexMetrics.OuterRadius * 3f);
            float x = position.x / (HexMetrics.InnerRadius * 2f) - offset;
            float y = -position.x / (HexMetrics.InnerRadius * 2f) - offset;

            int iX = Mathf.RoundToInt(x);
            int iY = Mathf.RoundToInt(y);
            int iZ = Mathf.RoundToInt(-x - y);

            // Rounding can break X + Y + Z = 0; the coordinate rounded the most is then rebuilt
            // from the other two.
            if (iX + iY + iZ != 0)
            {
                float dX = Mathf.Abs(x - iX);
                float dY = Mathf.Abs(y - iY);
                float dZ = Mathf.Abs(-x - y - iZ);

                if (dX > dY && dX > dZ)
                {
                    iX = -iY - iZ;
                }
                else if (dZ > dY)
                {
                    iZ = -iX - iY;
                }
            }

            return new HexCoordinates(iX, iZ);
        }

        public override string ToString()
        {
            return "(" + X + ", " + Y + ", " + Z + ")";
        }
    }
}
