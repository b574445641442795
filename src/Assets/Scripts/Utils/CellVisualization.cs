/*
 * Builds one mesh that lays a coloured hexagon over each given cell, slightly above it. Create
 * makes a child GameObject and fills the private fields, so it has to be used instead of adding
 * the component by hand. VisualizeCells then calls Init on the factory, fans six triangles per
 * cell from the centre to the solid corners and assigns the factory's mesh to the filter.
 */
using System.Collections.Generic;
using Warlord.Cells;
using Warlord.Hex;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// This class is used to create visual representations of cells
    /// and enlighten/darken them by a given color.
    /// </summary>
    [RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
    public class CellVisualization : MonoBehaviour
    {
        private MeshFilter meshFilter;
        private MeshRenderer meshRenderer;
        private MeshFactory meshFactory;
        /// <summary>
        /// Each instance gets its own Material built from the shader, so colouring one
        /// visualization never touches another.
        /// </summary>
        public static CellVisualization Create(Transform parent, Shader simpleColorShader)
        {
            GameObject go = new GameObject("Cell Visualization");
            go.transform.SetParent(parent);

            CellVisualization cellVisualization = go.AddComponent<CellVisualization>();
            cellVisualization.meshFactory = new MeshFactory();
            cellVisualization.meshFilter = cellVisualization.GetComponent<MeshFilter>();
            cellVisualization.meshRenderer = cellVisualization.GetComponent<MeshRenderer>();

            cellVisualization.meshRenderer.material = new Material(simpleColorShader);

            return cellVisualization;
        }
        /// <summary>
        /// Each dictionary entry adds six triangles. With an empty dictionary, the mesh is whatever
        /// GetMesh returns after Init with nothing added.
        /// </summary>
        public void VisualizeCells(Dictionary<Cell, Color> colorByCell)
        {
            this.meshFactory.Init();

            foreach (KeyValuePair<Cell, Color> kv in colorByCell)
            {
                Cell cell = kv.Key;
                Color color = kv.Value;
                this.Triangulate(cell, color, 0.01f);
            }

            this.meshFilter.mesh = this.meshFactory.GetMesh();
        }
        /// <summary>
        /// The triangles run centre, first solid corner, second solid corner. They use the cell's
        /// local position, so the overlay only lines up if it shares the cells' parent space.
        /// </summary>
        private void Triangulate(Cell hexCell, Color color, float height)
        {
            Vector3 center = hexCell.transform.localPosition;
            // The lift is applied once to the centre and once to each corner, so with 0.01 the
            // overlay lies flat 0.01 above the cell.
            center += Vector3.up * height;
            // The casts i = 0..5 to HexDirection give one triangle per side. Each triangle gets
            // its own colour entry, so the colours stay paired with the triangles.
            for (int i = 0; i < 6; i++)
            {
                HexDirection direction = (HexDirection)i;
                Vector3 newVertex1 = hexCell.transform.localPosition + HexMetrics.GetFirstSolidCorner(direction);
                newVertex1 += Vector3.up * height;
                Vector3 newVertex2 = hexCell.transform.localPosition + HexMetrics.GetSecondSolidCorner(direction);
                newVertex2 += Vector3.up * height;
                this.meshFactory.AddTriangle(center, newVertex1, newVertex2);
                this.meshFactory.AddTriangleColor(color);
            }
        }
    }
}
