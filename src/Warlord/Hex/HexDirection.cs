using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Warlord.Hex
{
    /// <summary>
    /// The six neighbors of a hex, clockwise from the upper right.
    /// </summary>
    public enum HexDirection
    {
        NE, E, SE, SW, W, NW
    }

    public static class HexDirectionExtensions
    {
        // Steps in HexCoordinates X (stored in x) and Z (stored in z), in HexDirection order.
        private static readonly Vector3[] deltaPositions =
        {
            new Vector3(0, 0, 1),
            new Vector3(1, 0, 0),
            new Vector3(1, 0, -1),
            new Vector3(0, 0, -1),
            new Vector3(-1, 0, 0),
            new Vector3(-1, 0, 1)
        };

        public static HexDirection Next(this HexDirection direction)
        {
            return direction == HexDirection.NW ? HexDirection.NE : direction + 1;
        }

        public static HexDirection Previous(this HexDirection direction)
        {
            return direction == HexDirection.NE ? HexDirection.NW : direction - 1;
        }

        public static Vector3 DeltaPosition(this HexDirection direction)
        {
            return deltaPositions[(int)direction];
        }

        /// <summary>
        /// Degrees clockwise from +z, seen from above: NE is 30, E is 90.
        /// </summary>
        public static float GetAngle(this HexDirection direction)
        {
            return 30f + (int)direction * 60f;
        }

        public static List<HexDirection> GetAllDirections()
        {
            return Enum.GetValues(typeof(HexDirection)).Cast<HexDirection>().ToList();
        }
    }
}
