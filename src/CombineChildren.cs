using UnityEngine;
using System.Collections;

// Attach this script as a parent to a bunch of children with mesh filters.
// This script will then combine the meshes at start, 
// thus dramatically optimizing performance.
[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
    /// This option has a far longer preprocessing time at startup but leads to better runtime performance.
    public bool generateTriangleStrips = true;
    void Start()
    {
        // This includes a MeshFilter on this object itself.
        Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
        // World-to-local times child local-to-world puts each child's vertices into this object's
        // local space.
        Matrix4x4 myTransform = transform.worldToLocalMatrix;
        Hashtable materialToMesh = new Hashtable();
        for (int i = 0; i < filters.Length; i++)
        {
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer = filters[i].GetComponent<Renderer>();
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
            // Disabled renderers and empty filters are skipped, so they stay exactly as they are.
            if (curRenderer != null && curRenderer.enabled && instance.mesh != null)
            {
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
                Material[] materials = curRenderer.sharedMaterials;
                for (int m = 0; m < materials.Length; m++)
                {
					// Extra materials reuse the last submesh. With 3 materials and 2 submeshes,
					// material 2 draws submesh 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
					
					// Instances are grouped by shared material, and an unseen material gets a new
					// list.
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					
                    if (objects != null)
                    {
						objects.Add(instance);
                    }
                    else
                    {
						objects = new ArrayList();
                        objects.Add(instance);
						materialToMesh.Add(materials[m], objects);

                    }
                }
				// The source renderer is hidden so the geometry is not drawn twice. Its GameObject
				// stays.
				curRenderer.enabled = false;
            }
        }
		
		foreach (DictionaryEntry de in materialToMesh)
        {
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

			// With one material the combined mesh goes on this object. Otherwise one child is made
			// per material.
			if (materialToMesh.Count == 1)
            {
				// We have only one material, so we can destroy all the other renderers.
				if (this.GetComponent(typeof(MeshFilter)) == null)
                    gameObject.AddComponent(typeof(MeshFilter));
				
				if (!(bool)(this.GetComponent("MeshRenderer")))
                    gameObject.AddComponent("MeshRenderer");

				MeshFilter filter =  (MeshFilter)this.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				GetComponent<Renderer>().material = (Material)de.Key;
                GetComponent<Renderer>().enabled = true;
            }
            else
            {
				// We have multiple materials to take care of, build one mesh / gameobject for each material
                // and parent it to this object

                GameObject go = new GameObject("Combined mesh");
                // An identity local transform keeps the combined vertices, which are already
                // local, where the originals were.
                go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
				go.GetComponent<Renderer>().material = (Material)de.Key;
				
                MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
            }
			

        }
    }
}
