using UnityEngine;

namespace Warlord.Hex
{
    /// <summary>
    /// Sizes of a hex cell. Hexes point up along z; each has a solid inner hexagon at its own
    /// height, and the band around it is bridged to the neighbors.
    /// </summary>
    public static class HexMetrics
    {
        public const float OuterRadius = 10f;

        public const float InnerRadius = OuterRadius * 0.866025404f;

        public const float SolidFactor = 0.8f;

        public const float BlendFactor = 1f - SolidFactor;

        // Corner i sits between direction i - 1 and direction i; the first is repeated at the end.
        private static readonly Vector3[] corners =
        {
            new Vector3(0f, 0f, OuterRadius),
            new Vector3(InnerRadius, 0f, 0.5f * OuterRadius),
            new Vector3(InnerRadius, 0f, -0.5f * OuterRadius),
            new Vector3(0f, 0f, -OuterRadius),
            new Vector3(-InnerRadius, 0f, -0.5f * OuterRadius),
            new Vector3(-InnerRadius, 0f, 0.5f * OuterRadius),
            new Vector3(0f, 0f, OuterRadius)
        };

        public static Vector3 GetFirstSolidCorner(HexDirection direction)
        {
            return corners[(int)direction] * SolidFactor;
        }

        public static Vector3 GetSecondSolidCorner(HexDirection direction)
        {
            return corners[(int)direction + 1] * SolidFactor;
        }

        /// <summary>
        /// From the solid edge toward direction to the facing solid edge of the neighbor.
        /// </summary>
        public static Vector3 GetBridge(HexDirection direction)
        {
            return (corners[(int)direction] + corners[(int)direction + 1]) * BlendFactor;
        }

        /// <summary>
        /// Where a street toward direction leaves the centre: solid corner distance / sqrt(3) from
        /// the centre, as the street UVs lay it out.
        /// </summary>
        public static Vector3 GetStreetMiddleCorner(HexDirection direction)
        {
            return (corners[(int)direction] + corners[(int)direction + 1]) * (SolidFactor / 3f);
        }
    }
}
