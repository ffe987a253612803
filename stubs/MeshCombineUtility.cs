// Replacement for the MeshCombineUtility script: joins mesh instances, each moved by its matrix, into one new mesh.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
	// A struct, as CombineChildren adds one instance per material and changes subMeshIndex in between.
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	/// <summary>generateStrips is not used: the triangles stay a plain list.</summary>
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		List<Vector3> vertices = new List<Vector3>(), normals = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		bool hasNormals = false, hasUv = false;
		foreach (MeshInstance c in combines)
		{
			int offset = vertices.Count;
			Vector3[] v = c.mesh.vertices, n = c.mesh.normals;
			Vector2[] u = c.mesh.uv;
			hasNormals |= n.Length > 0;
			hasUv |= u.Length > 0;
			for (int i = 0; i < v.Length; i++)
			{
				vertices.Add(c.transform.MultiplyPoint(v[i]));
				normals.Add(i < n.Length ? c.transform.MultiplyVector(n[i]) : new Vector3());
				uv.Add(i < u.Length ? u[i] : new Vector2());
			}
			foreach (int t in c.mesh.GetTriangles(c.subMeshIndex))
				triangles.Add(t + offset);
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		if (hasNormals)
			mesh.normals = normals.ToArray();
		if (hasUv)
			mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
