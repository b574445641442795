/*
 * Groups cells into square chunks of offset coordinates and gives each chunk one terrain mesh,
 * used both for drawing and as its raycast collider, plus a child street mesh. CreateMesh fixes
 * the set of chunks and their cells. RecreateChunks and RecreateStreets later redraw only the
 * chunks around changed cells, so they need CreateMesh to have run first and work only within the
 * chunks it built. One MeshFactory is reused for every chunk and reset before each.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.Cells;
using Warlord.Extensions;
using Warlord.Stage;
using UnityEngine;

namespace Warlord.Hex
{
    /// <summary>
    /// Draws the terrain of all cells in chunks of ChunkSize by ChunkSize offset coordinates. Each
    /// chunk carries a collider for raycasts and a street mesh from the street prefab.
    /// </summary>
    public class HexMesh : MonoBehaviour
    {
        /// <summary>
        /// Offset column 23, row 7 falls in chunk (2, 0).
        /// </summary>
        private const int ChunkSize = 10;

        public Material TerrainMaterial;

        private MeshFactory meshFactory = new MeshFactory();
        private StreetMeshFactory streetMeshFactory = new StreetMeshFactory();

        private Dictionary<(int, int), List<Cell>> cellsByChunk = new Dictionary<(int, int), List<Cell>>();
        private Dictionary<(int, int), GameObject> chunkByKey = new Dictionary<(int, int), GameObject>();

        public void CreateMesh(List<Cell> cells)
        {
            gameObject.DestroyAllChildren();
            chunkByKey.Clear();
            // Each group's key comes from GetChunkKey, so the same function finds a cell's chunk
            // when redrawing.
            cellsByChunk = cells.GroupBy(GetChunkKey).ToDictionary(g => g.Key, g => g.ToList());

            foreach ((int, int) key in cellsByChunk.Keys)
            {
                // Created at the world origin like the cells' container, so both share one space.
                GameObject chunk = new GameObject("Chunk " + key, typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider));
                chunk.transform.SetParent(transform);
                chunk.GetComponent<MeshRenderer>().material = TerrainMaterial;

                // Named Streets because TriangulateStreets finds it by that name.
                GameObject street = Instantiate(StageManager.Instance.Assets.StreetPrefab, chunk.transform);
                street.name = "Streets";
                street.SetActive(true);

                // Registered before triangulating, because TriangulateChunk reads the chunk from
                // chunkByKey.
                chunkByKey.Add(key, chunk);
                TriangulateChunk(key);
                TriangulateStreets(key);
            }
        }

        /// <summary>
        /// A cell's neighbors draw the bridges to it, so their chunks are redrawn as well. Streets
        /// follow the new heights.
        /// </summary>
        public void RecreateChunks(List<Cell> cells)
        {
            foreach ((int, int) key in GetChunkKeysAround(cells))
            {
                TriangulateChunk(key);
                TriangulateStreets(key);
            }
        }

        public void RecreateStreets(Cell cell)
        {
            foreach ((int, int) key in GetChunkKeysAround(new List<Cell> { cell }))
            {
                TriangulateStreets(key);
            }
        }

        private List<(int, int)> GetChunkKeysAround(List<Cell> cells)
        {
            // Distinct keeps each chunk drawn once; a cell at offset column 9 with neighbors at
            // column 10 yields chunks 0 and 1 in x.
            return cells.SelectMany(c => c.GetNeighbors().Append(c)).Select(GetChunkKey).Distinct().ToList();
        }

        private (int, int) GetChunkKey(Cell cell)
        {
            Vector2 offsetCoordinates = HexCoordinates.ToOffsetCoordinates(cell.HexCoordinates.X, cell.HexCoordinates.Z);
            // Flooring keeps negative offsets right: column -3 gives -0.3, which floors to chunk
            // -1, not 0.
            return (Mathf.FloorToInt(offsetCoordinates.x / ChunkSize), Mathf.FloorToInt(offsetCoordinates.y / ChunkSize));
        }

        private void TriangulateChunk((int, int) key)
        {
            meshFactory.Init();
            foreach (Cell cell in cellsByChunk[key])
            {
                Triangulate(cell);
            }

            Mesh mesh = meshFactory.GetMesh();
            GameObject chunk = chunkByKey[key];
            chunk.GetComponent<MeshFilter>().mesh = mesh;
            // The collider shares the drawn mesh, so raycasts hit the surface the player sees,
            // bridges included.
            chunk.GetComponent<MeshCollider>().sharedMesh = mesh;
        }

        private void TriangulateStreets((int, int) key)
        {
            chunkByKey[key].transform.Find("Streets").GetComponent<MeshFilter>().mesh = streetMeshFactory.CreateMesh(cellsByChunk[key]);
        }

        private void Triangulate(Cell cell)
        {
            Vector3 center = cell.transform.localPosition;
            Color color = cell.CellType.GetTextureBlendWeights();

            for (int i = 0; i < 6; i++)
            {
                HexDirection direction = (HexDirection)i;
                Vector3 v1 = center + HexMetrics.GetFirstSolidCorner(direction);
                Vector3 v2 = center + HexMetrics.GetSecondSolidCorner(direction);
                meshFactory.AddTriangle(center, v1, v2);
                meshFactory.AddTriangleColor(color);

                // Each bridge and corner between cells is drawn once, from one side.
                if (direction <= HexDirection.SE)
                {
                    TriangulateConnection(cell, direction, v1, v2);
                }
            }
        }

        private void TriangulateConnection(Cell cell, HexDirection direction, Vector3 v1, Vector3 v2)
        {
            Cell neighbor = cell.GetNeighbor(direction);
            if (neighbor == null)
            {
                // Cells on the map's edge get no bridge on the missing side.
                return;
            }

            Vector3 bridge = HexMetrics.GetBridge(direction);
            Vector3 v3 = v1 + bridge;
            Vector3 v4 = v2 + bridge;
            // The far edge takes the neighbor's height, so the bridge slopes between the two
            // cells' levels.
            v3.y = v4.y = neighbor.CellType.GetHeight();
            meshFactory.AddQuad(v1, v2, v3, v4);
            meshFactory.AddQuadColor(cell.CellType.GetTextureBlendWeights(), neighbor.CellType.GetTextureBlendWeights());

            // The triangle between this cell, the neighbor and the next neighbor.
            Cell nextNeighbor = cell.GetNeighbor(direction.Next());
            // Each corner triangle touches three cells, and a cell has six corners, so drawing two
            // per cell, after NE and E, covers each corner once.
            if (direction <= HexDirection.E && nextNeighbor != null)
            {
                Vector3 v5 = v2 + HexMetrics.GetBridge(direction.Next());
                v5.y = nextNeighbor.CellType.GetHeight();
                meshFactory.AddTriangle(v2, v4, v5);
                // Three colors blend the three cells' texture weights across the corner.
                meshFactory.AddTriangleColor(cell.CellType.GetTextureBlendWeights(), neighbor.CellType.GetTextureBlendWeights(), nextNeighbor.CellType.GetTextureBlendWeights());
            }
        }
    }
}
