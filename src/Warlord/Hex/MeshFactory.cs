using System.Collections.Generic;
using UnityEngine;

namespace Warlord.Hex
{
    /// <summary>
    /// Collects triangles with their colors and UVs and turns them into a mesh. Init empties the
    /// buffers for the next mesh.
    /// </summary>
    public class MeshFactory
    {
        private List<Vector3> vertices = new List<Vector3>();
        private List<int> triangles = new List<int>();
        private List<Color> colors = new List<Color>();
        private List<Vector2> uvs = new List<Vector2>();

        public void Init()
        {
            vertices.Clear();
            triangles.Clear();
            colors.Clear();
            uvs.Clear();
        }

        public void AddTriangle(Vector3 v1, Vector3 v2, Vector3 v3)
        {
            int vertexIndex = vertices.Count;
            vertices.Add(v1);
            vertices.Add(v2);
            vertices.Add(v3);
            triangles.Add(vertexIndex);
            triangles.Add(vertexIndex + 1);
            triangles.Add(vertexIndex + 2);
        }

        public void AddTriangleColor(Color color)
        {
            AddTriangleColor(color, color, color);
        }

        public void AddTriangleColor(Color c1, Color c2, Color c3)
        {
            colors.Add(c1);
            colors.Add(c2);
            colors.Add(c3);
        }

        public void AddUvTriangle(Vector3 v1, Vector3 v2, Vector3 v3, Vector2 uv1, Vector2 uv2, Vector2 uv3)
        {
            AddTriangle(v1, v2, v3);
            uvs.Add(uv1);
            uvs.Add(uv2);
            uvs.Add(uv3);
        }

        /// <summary>
        /// v1, v2 is the near edge and v3, v4 the far edge, in the same order.
        /// </summary>
        public void AddQuad(Vector3 v1, Vector3 v2, Vector3 v3, Vector3 v4)
        {
            int vertexIndex = vertices.Count;
            vertices.Add(v1);
            vertices.Add(v2);
            vertices.Add(v3);
            vertices.Add(v4);
            triangles.Add(vertexIndex);
            triangles.Add(vertexIndex + 2);
            triangles.Add(vertexIndex + 1);
            triangles.Add(vertexIndex + 1);
            triangles.Add(vertexIndex + 2);
            triangles.Add(vertexIndex + 3);
        }

        public void AddUvQuad(Vector3 v1, Vector3 v2, Vector3 v3, Vector3 v4, Vector2 uv1, Vector2 uv2, Vector2 uv3, Vector2 uv4)
        {
            AddQuad(v1, v2, v3, v4);
            uvs.Add(uv1);
            uvs.Add(uv2);
            uvs.Add(uv3);
            uvs.Add(uv4);
        }

        /// <summary>
        /// c1 colors the near edge of the quad, c2 the far edge.
        /// </summary>
        public void AddQuadColor(Color c1, Color c2)
        {
            colors.Add(c1);
            colors.Add(c1);
            colors.Add(c2);
            colors.Add(c2);
        }

        public Mesh GetMesh()
        {
            Mesh mesh = new Mesh();
            mesh.vertices = vertices.ToArray();
            mesh.triangles = triangles.ToArray();
            mesh.colors = colors.ToArray();
            // Meshes built without UVs (the terrain) get none.
            if (uvs.Count > 0)
            {
                mesh.uv = uvs.ToArray();
            }
            mesh.RecalculateNormals();
            return mesh;
        }
    }
}
