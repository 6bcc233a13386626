/*
 * Turns on every MeshRenderer on this object and its active children when it starts, in edit mode
 * as well as in play.
 */
using UnityEngine;

namespace Utility
{
    [ExecuteInEditMode]
    public class EnableRenderers : MonoBehaviour
    {
        void Start()
        {
            MeshRenderer[] rends = GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer rend in rends)
            {
                rend.enabled = true;
            }
        }
    }

}
