/*
 * Merges the meshes of this object and its active children into one mesh per shared material when
 * the scene starts. Awake registers with CombineController when one exists. Start combines,
 * reports readiness to the controller and then removes this component, so the merge runs once.
 * Combine groups each enabled renderer's submeshes by material in a hashtable, maps them into this
 * object's local space, and hides or destroys the source renderers. A single material group goes
 * onto this object's own MeshFilter and MeshRenderer; with several groups, each gets a new child
 * object.
 */
using UnityEngine;
using System.Collections;

namespace RENLEZA.Game
{
    [AddComponentMenu("Mesh/Combine Children")]
    public class CombineChildren : MonoBehaviour
    {
        /// <summary>
        /// filters and renderers are parallel: renderers[j] belongs to filters[j]. When filters is
        /// filled in by hand, renderers must be at least as long or the loop throws.
        /// </summary>
        public MeshFilter[] filters;
        public Renderer[] renderers;
        public bool generateTriangleStrips = true;


        private void Awake()
        {
            // For objects loaded with the scene, every Awake runs before any Start, so the
            // controller has counted all combiners before the first one reports ready.
            if (CombineController.instance)
            {
                CombineController.instance.AddCombiner();
            }
        }

        private void Start()
        {
            this.Combine();
            if (CombineController.instance)
            {
                CombineController.instance.CombinerReady();
            }
            // Only this component is removed; the GameObject and the combined meshes stay.
            Destroy(this);
        }


        private void Combine()
        {
            this.generateTriangleStrips = false;
            if (this.filters == null)
            {
                this.filters = new MeshFilter[0];
            }
            if (this.renderers == null)
            {
                this.renderers = new Renderer[0];
            }
            if (this.filters.Length == 0)
            {
                // This object's own MeshFilter is included, and so are those of active children
                // only.
                this.filters = GetComponentsInChildren<MeshFilter>();
                this.renderers = new Renderer[this.filters.Length];
                for (int i = 0; i < this.renderers.Length; i++)
                {
                    // A filter without a Renderer leaves a null entry, which the loop below skips.
                    this.renderers[i] = this.filters[i].GetComponent<Renderer>();
                }
            }
            Matrix4x4 worldToLocalMatrix = transform.worldToLocalMatrix;
            Hashtable hashtable = new Hashtable();
            for (int j = 0; j < this.filters.Length; j++)
            {
                MeshFilter meshFilter = this.filters[j];
                Renderer renderer = this.renderers[j];
                MeshCombineUtility.MeshInstance meshInstance = new MeshCombineUtility.MeshInstance();
                meshInstance.mesh = meshFilter.sharedMesh;
                if ((renderer != null) && renderer.enabled && (meshInstance.mesh != null))
                {
                    // Child local space to world and then world to this object's local space, so
                    // the merged vertices line up when drawn at this object's transform.
                    meshInstance.transform = worldToLocalMatrix * meshFilter.transform.localToWorldMatrix;
                    Material[] sharedMaterials = renderer.sharedMaterials;
                    for (int k = 0; k < sharedMaterials.Length; k++)
                    {
                        // Extra materials reuse the last submesh: 3 materials on a 2-submesh mesh
                        // map to submeshes 0, 1, 1.
                        meshInstance.subMeshIndex = System.Math.Min(k, meshInstance.mesh.subMeshCount - 1);
                        // Groups are keyed by Material reference, so renderers sharing a material
                        // end up in one combined mesh.
                        ArrayList arrayList = (ArrayList)hashtable[sharedMaterials[k]];
                        if (arrayList != null)
                        {
                            arrayList.Add(meshInstance);
                            continue;
                        }
                        arrayList = new ArrayList();
                        arrayList.Add(meshInstance);
                        hashtable.Add(sharedMaterials[k], arrayList);
                    }
                    // In the editor the source renderer is only disabled; in a player it is
                    // destroyed, except this object's own, which may take the combined mesh.
                    if (Application.isEditor || renderer.gameObject == gameObject)
                    {
                        renderer.enabled = false;
                    }
                    else
                    {
                        Destroy(renderer);
                    }
                }
            }
            foreach (DictionaryEntry entry in hashtable)
            {
                ArrayList arrayList = (ArrayList)entry.Value;
                MeshCombineUtility.MeshInstance[] combines = (MeshCombineUtility.MeshInstance[])arrayList.ToArray(typeof(MeshCombineUtility.MeshInstance));
                // This count is the total number of groups, so it is the same for every entry.
                if (hashtable.Count == 1)
                {
                    MeshFilter filter = GetComponent<MeshFilter>();
                    if (!filter)
                    {
                        filter = gameObject.AddComponent<MeshFilter>();
                    }
                    MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
                    if (!meshRenderer)
                    {
                        meshRenderer = gameObject.AddComponent<MeshRenderer>();
                    }
                    // Replaces any mesh this object had; its own mesh was already merged if it was
                    // among the filters.
                    filter.mesh = MeshCombineUtility.Combine(combines, this.generateTriangleStrips);
                    meshRenderer.material = (Material)entry.Key;
                    // Re-enables this object's renderer, which was disabled above if it was one of
                    // the sources.
                    meshRenderer.enabled = true;
                }
                else
                {
                    GameObject go = new GameObject("Combined mesh");
                    go.transform.parent = transform;
                    // An identity local transform is needed because the combined vertices are
                    // already in this object's space.
                    go.transform.localScale = Vector3.one;
                    go.transform.localRotation = Quaternion.identity;
                    go.transform.localPosition = Vector3.zero;
                    MeshFilter meshFilter = go.AddComponent<MeshFilter>();
                    MeshRenderer meshRenderer = go.AddComponent<MeshRenderer>();
                    meshRenderer.material = (Material)entry.Key;
                    meshFilter.mesh = MeshCombineUtility.Combine(combines, this.generateTriangleStrips);
                }
            }
        }
    }
}
