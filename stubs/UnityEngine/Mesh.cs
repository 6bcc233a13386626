// Stand-in for the Unity engine (UnityEngine): Mesh, vertex data with triangles kept per sub-mesh.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        List<int[]> subMeshes = new List<int[]> { new int[0] };
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int vertexCount => vertices.Length;

        public int[] triangles
        {
            get => subMeshes.SelectMany(t => t).ToArray();
            set => subMeshes = new List<int[]> { value };
        }

        public int subMeshCount
        {
            get => subMeshes.Count;
            set
            {
                while (subMeshes.Count > value) subMeshes.RemoveAt(subMeshes.Count - 1);
                while (subMeshes.Count < value) subMeshes.Add(new int[0]);
            }
        }

        /// <summary>
        /// An out-of-range submesh throws here, where Unity logs an error and returns an empty
        /// array.
        /// </summary>
        public int[] GetTriangles(int submesh) => (int[])subMeshes[submesh].Clone();
        /// <summary>
        /// No check that indices are below vertexCount, which Unity makes.
        /// </summary>
        public void SetTriangles(int[] tris, int submesh) => subMeshes[submesh] = (int[])tris.Clone();

        // A unit cube (-0.5..0.5): four vertices per face, so each face has its own normals and uv.
        internal static Mesh Cube()
        {
            var v = new List<Vector3>(); var n = new List<Vector3>(); var uv = new List<Vector2>(); var t = new List<int>();
            foreach (Vector3 d in new[] { Vector3.right, -Vector3.right, Vector3.up, -Vector3.up, Vector3.forward, -Vector3.forward })
            {
                Vector3 b = (d.y != 0 ? Vector3.forward : Vector3.up) * 0.5f, a = Vector3.Cross(b, d), c = d * 0.5f;
                int i = v.Count;
                v.AddRange(new[] { c - a - b, c + a - b, c + a + b, c - a + b });
                n.AddRange(new[] { d, d, d, d });
                uv.AddRange(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) });
                t.AddRange(new[] { i, i + 1, i + 2, i, i + 2, i + 3 });
            }
            return new Mesh { name = "Cube", vertices = v.ToArray(), normals = n.ToArray(), uv = uv.ToArray(), triangles = t.ToArray() };
        }
    }
}
