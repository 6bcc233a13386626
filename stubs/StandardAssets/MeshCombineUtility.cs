// Replacement for the standard assets' MeshCombineUtility, used by RENLEZA/Game/CombineChildren.cs:
// merges mesh instances into one mesh with one sub-mesh, each moved by its matrix.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    // generateStrips is ignored: strips only speed up drawing.
    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        var vertices = new List<Vector3>(); var normals = new List<Vector3>(); var uv = new List<Vector2>(); var triangles = new List<int>();
        foreach (MeshInstance c in combines)
        {
            if (c.mesh == null) continue;
            int offset = vertices.Count;
            foreach (Vector3 v in c.mesh.vertices) vertices.Add(c.transform.MultiplyPoint(v));
            foreach (Vector3 n in c.mesh.normals) normals.Add(c.transform.MultiplyVector(n).normalized);
            uv.AddRange(c.mesh.uv);
            foreach (int i in c.mesh.GetTriangles(c.subMeshIndex)) triangles.Add(i + offset);
        }
        return new Mesh { name = "Combined Mesh", vertices = vertices.ToArray(), normals = normals.ToArray(), uv = uv.ToArray(), triangles = triangles.ToArray() };
    }
}
