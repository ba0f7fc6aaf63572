// Stand-in for Unity's engine: Mesh (written from its callers in src/). Keeps vertices, second UVs and submesh triangles.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        private List<int[]> _subMeshes = new List<int[]>();

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public int subMeshCount { get { return _subMeshes.Count; } }

        // Setting them makes one submesh.
        public int[] triangles
        {
            set { _subMeshes.Clear(); _subMeshes.Add(value == null ? new int[0] : (int[])value.Clone()); }
        }

        public void Clear()
        {
            vertices = new Vector3[0];
            uv2 = new Vector2[0];
            _subMeshes.Clear();
        }

        // Nothing reads the bounds.
        public void RecalculateBounds()
        {
        }

        // Appends each instance's submesh as its own submesh. Matrices are not applied.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<Vector2> uvs2 = new List<Vector2>();
            List<int[]> subs = new List<int[]>();
            foreach (CombineInstance c in combine)
            {
                if (c.mesh == null) continue;
                int offset = verts.Count;
                verts.AddRange(c.mesh.vertices);
                uvs2.AddRange(c.mesh.uv2.Length == c.mesh.vertices.Length ? c.mesh.uv2 : new Vector2[c.mesh.vertices.Length]);
                int[] tris = c.subMeshIndex < c.mesh._subMeshes.Count ? c.mesh._subMeshes[c.subMeshIndex] : new int[0];
                subs.Add(tris.Select(i => i + offset).ToArray());
            }
            vertices = verts.ToArray();
            uv2 = uvs2.ToArray();
            _subMeshes = subs;
        }
    }
}
