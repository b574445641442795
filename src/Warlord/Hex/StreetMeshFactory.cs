/*
 * Builds one Unity mesh of street surfaces for a list of hex cells. A single MeshFactory acts as a
 * buffer: Init clears it and GetMesh turns its contents into the result. For each cell it walks
 * the six directions. Each direction first adds a bridge quad toward the neighbor if both cells
 * have streets. For street cells, it then fans triangles from the cell center, shaped by which
 * neighbors in that direction and the directions beside it have streets. Every triangle or quad is
 * followed at once by its color call, which keeps vertices and colors paired.
 */
using System.Collections.Generic;
using Warlord.Cells;
using UnityEngine;

namespace Warlord.Hex
{
    public class StreetMeshFactory
    {
        /// <summary>
        /// One buffer is reused by every CreateMesh call and reset by Init at the start of each
        /// build, so two builds must not run at once on the same factory.
        /// </summary>
        private MeshFactory meshFactory;
        /// <summary>
        /// Every triangle and quad added by this class is tinted with this single color.
        /// </summary>
        private static readonly Color streetColor = Color.blue;

        public StreetMeshFactory()
        {
            meshFactory = new MeshFactory();
        }

        public Mesh CreateMesh(List<Cell> hexCells)
        {
            return Triangulate(hexCells);
        }

        private Mesh Triangulate(List<Cell> hexCells)
        {
            meshFactory.Init();

            foreach (Cell cell in hexCells)
            {
                Triangulate(cell);
            }

            Mesh mesh = meshFactory.GetMesh();

            return mesh;
        }

        private void Triangulate(Cell hexCell)
        {
            // Vertices are built from the cell's local position, so the mesh lines up with the
            // cells only in their parent's space.
            Vector3 center = hexCell.transform.localPosition;

            for (int i = 0; i < 6; i++)
            {
                HexDirection direction = (HexDirection)i;

                // v1 and v2 are the solid edge corners facing this direction. The bridge quad and
                // the outer street triangles both start from them.
                Vector3 v1 = center + HexMetrics.GetFirstSolidCorner(direction);
                Vector3 v2 = center + HexMetrics.GetSecondSolidCorner(direction);
                // The bridge toward the neighbor is added before this direction's street
                // triangles, for every cell, street or not; the connection method does its own
                // street checks.
                TriangulateConnection(hexCell, direction, v1, v2);

                #region streetTriangles
                
                if (hexCell.HasStreet())
                {
                    // These named UV points are reused by the triangles below. Each triangle maps
                    // its three vertices onto three of them or onto their midpoints.
                    float h = 0.57735026f;
                    Vector2 left = new Vector2(0.5f, 0f);
                    Vector2 leftTop = new Vector2(0.5f, h);
                    Vector2 rightMiddle = new Vector2(1f, h * 0.5f);
                    Vector2 leftMiddle = new Vector2(0f, h * 0.5f);
                    Vector2 leftBottom = new Vector2(0f, h + h * 0.5f);
                    Vector2 rightBottom = new Vector2(1f, h + h * 0.5f);

                    // Neighbors entries are dereferenced here without a null check, so a street
                    // cell needs a neighbor object in every direction.
                    if (hexCell.Neighbors[(int)direction].HasStreet())
                    {
                        // With a street toward direction but not toward Next, a full wedge is
                        // drawn from the center to the middle corners of direction and Next. If
                        // Next.Next also has no street, a second triangle reaches the midpoint
                        // between Next and Next.Next. Example: street only toward direction,
                        // giving two triangles on this side.
                        if (!hexCell.Neighbors[(int)direction.Next()].HasStreet()) // only has street to the one side
                        {
                            meshFactory.AddUvTriangle(
                                center, center + HexMetrics.GetStreetMiddleCorner(direction), center + HexMetrics.GetStreetMiddleCorner(direction.Next()),
                                left, leftTop, rightMiddle);
                            meshFactory.AddTriangleColor(streetColor);
                            if (!hexCell.Neighbors[(int)direction.Next().Next()].HasStreet())
                            {
                                meshFactory.AddUvTriangle(
                                    center, center + HexMetrics.GetStreetMiddleCorner(direction.Next()), center + (HexMetrics.GetStreetMiddleCorner(direction.Next()) +
                                        HexMetrics.GetStreetMiddleCorner(direction.Next().Next())) * 0.5f,
                                    left, rightMiddle, new Vector2(1f, 0f));
                                meshFactory.AddTriangleColor(streetColor);
                            }
                        }
                        else
                        {
                            // With streets toward both direction and Next, only the half wedge up
                            // to the midpoint of their middle corners is drawn here. When Next's
                            // own pass runs, its Previous is this direction, so the branch at the
                            // mirrored else draws the other half.
                            meshFactory.AddUvTriangle(
                                center, center + HexMetrics.GetStreetMiddleCorner(direction), center + (HexMetrics.GetStreetMiddleCorner(direction) +
                                    HexMetrics.GetStreetMiddleCorner(direction.Next())) * 0.5f,
                                left, leftTop, leftTop + (rightMiddle - leftTop) * 0.5f);
                            meshFactory.AddTriangleColor(streetColor);
                        }

                        // Mirror of the Next-side logic on the Previous side, with the same
                        // full-wedge or half-wedge choice.
                        if (!hexCell.Neighbors[(int)direction.Previous()].HasStreet())
                        {
                            meshFactory.AddUvTriangle(
                                center, center + HexMetrics.GetStreetMiddleCorner(direction.Previous()), center + HexMetrics.GetStreetMiddleCorner(direction),
                                left, leftMiddle, leftTop);
                            meshFactory.AddTriangleColor(streetColor);

                            if (!hexCell.Neighbors[(int)direction.Previous().Previous()].HasStreet())
                            {
                                meshFactory.AddUvTriangle(
                                    center, center + (HexMetrics.GetStreetMiddleCorner(direction.Previous()) + HexMetrics.GetStreetMiddleCorner(direction.Previous().Previous()))
                                        * 0.5f, center + HexMetrics.GetStreetMiddleCorner(direction.Previous()),
                                    left, new Vector2(0f, 0f), leftMiddle);
                                meshFactory.AddTriangleColor(streetColor);
                            }
                        }
                        else
                        {
                            // This half wedge pairs with the half drawn in the previous
                            // direction's pass, when that pass also saw streets on both sides.
                            meshFactory.AddUvTriangle(
                                center, center + (HexMetrics.GetStreetMiddleCorner(direction) + HexMetrics.GetStreetMiddleCorner(direction.Previous())) * 0.5f,
                                center + HexMetrics.GetStreetMiddleCorner(direction),
                                left, leftTop + (rightMiddle - leftTop) * 0.5f, leftTop);
                            meshFactory.AddTriangleColor(streetColor);
                        }
                    }


                    // When direction, Next and Next.Next all lack streets, this fills the area
                    // between the midpoints of the edge pairs around Next. Example: a street cell
                    // with no street neighbors gets this triangle in all six passes. Together
                    // these triangles fan around the center and close a hexagon of midpoints.
                    if (!hexCell.Neighbors[(int)direction].HasStreet() && !hexCell.Neighbors[(int)direction.Next()].HasStreet()
                                                                       && !hexCell.Neighbors[(int)direction.Next().Next()].HasStreet())
                    {
                        meshFactory.AddUvTriangle(
                            center, center + (HexMetrics.GetStreetMiddleCorner(direction) + HexMetrics.GetStreetMiddleCorner(direction.Next())) * 0.5f,
                            center + (HexMetrics.GetStreetMiddleCorner(direction.Next()) + HexMetrics.GetStreetMiddleCorner(direction.Next().Next())) * 0.5f,
                            left, new Vector2(1f, 0f), rightMiddle);
                        meshFactory.AddTriangleColor(streetColor);
                    }

                    // first street tile
                    if (hexCell.Neighbors[(int)direction].HasStreet())
                    {
                        // Outer triangle from the solid edge v1–v2 inward to this direction's
                        // middle corner. It carries the street out to the edge that faces the
                        // street neighbor.
                        meshFactory.AddUvTriangle(
                            v1, v2, center + HexMetrics.GetStreetMiddleCorner(direction),
                            leftBottom, rightBottom, leftTop);
                        meshFactory.AddTriangleColor(streetColor);

                        // Fills the gap on the v2 side. It reaches the next middle corner when
                        // Next has no street, and only the midpoint toward it when Next does,
                        // matching the inner wedge choice above.
                        if (!hexCell.Neighbors[(int)direction.Next()].HasStreet())
                        {
                            meshFactory.AddUvTriangle(
                                v2, center + HexMetrics.GetStreetMiddleCorner(direction.Next()), center + HexMetrics.GetStreetMiddleCorner(direction),
                                new Vector2(1f, h + h * 0.5f), rightMiddle, leftTop);
                            meshFactory.AddTriangleColor(streetColor);
                        }
                        else
                        {
                            meshFactory.AddUvTriangle(
                                v2, center + (HexMetrics.GetStreetMiddleCorner(direction) + HexMetrics.GetStreetMiddleCorner(direction.Next())) * 0.5f,
                                center + HexMetrics.GetStreetMiddleCorner(direction), new Vector2(1f, h + h * 0.5f), leftTop + (rightMiddle - leftTop) * 0.5f, leftTop);
                            meshFactory.AddTriangleColor(streetColor);
                        }

                        // Same gap fill on the v1 side, chosen by whether Previous has a street.
                        if (!hexCell.Neighbors[(int)direction.Previous()].HasStreet())
                        {
                            meshFactory.AddUvTriangle(
                                v1, center + HexMetrics.GetStreetMiddleCorner(direction), center + HexMetrics.GetStreetMiddleCorner(direction.Previous()),
                                new Vector2(0f, h + h * 0.5f), leftTop, leftMiddle);
                            meshFactory.AddTriangleColor(streetColor);
                        }
                        else
                        {
                            meshFactory.AddUvTriangle(
                                v1, center + HexMetrics.GetStreetMiddleCorner(direction), center + (HexMetrics.GetStreetMiddleCorner(direction) +
                                                                                                  HexMetrics.GetStreetMiddleCorner(direction.Previous())) * 0.5f,
                                new Vector2(1f, h + h * 0.5f), leftTop, leftTop + (rightMiddle - leftTop) * 0.5f);
                            meshFactory.AddTriangleColor(streetColor);
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Adds a street quad bridging this cell's edge to the neighbor's. Directions after SE in
        /// the enum order, and missing neighbors, get nothing here.
        /// </summary>
        private void TriangulateConnection(Cell hexCell, HexDirection direction, Vector3 v1, Vector3 v2)
        {
            Vector3 bridge = HexMetrics.GetBridge(direction);
            Cell neighbor = hexCell.GetNeighbor(direction);

            if (direction <= HexDirection.SE && neighbor != null)
            {
                // v3 and v4 are moved by the bridge vector, then set to the neighbor cell type's
                // height. The quad therefore slopes from this cell's edge height to the
                // neighbor's.
                Vector3 heightOffset = new Vector3(0f, neighbor.CellType.GetHeight() - v1.y, 0f);
                Vector3 v3 = v1 + bridge + heightOffset;
                Vector3 v4 = v2 + bridge + heightOffset;

                #region StreetPart
                if (hexCell.HasStreet())
                {
                    if (neighbor.HasStreet())
                    {
                        // A bridge quad is only added when both cells have streets; the v
                        // coordinates span 1.3 to 2 across it.
                        meshFactory.AddUvQuad(
                            v1, v2, v3, v4,
                            new Vector2(0f, 1.3f), new Vector2(1f, 1.3f), new Vector2(0f, 2f), new Vector2(1f, 2f));
                        meshFactory.AddQuadColor(streetColor, streetColor);
                    }
                }
                #endregion
            }
        }
    }
}
