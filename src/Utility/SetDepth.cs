/*
 * Assigns widget depths from the hierarchy when enabled, also in edit mode. A widget on this
 * object gets depth, and each descendant gets depth plus the number of levels it sits below this
 * object.
 */
using UnityEngine;

namespace Utility
{
    [ExecuteInEditMode]
    public class SetDepth : MonoBehaviour
    {
        /// <summary>
        /// The default of -1 leaves all depths untouched.
        /// </summary>
        public int depth = -1;


        void OnEnable()
        {
            if (depth >= 0)
            {
                // Passing true includes inactive children, so hidden widgets are numbered too.
                UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);

                foreach (UIWidget w in widgets)
                {
                    if (w.transform == transform)
                    {
                        w.depth = depth;
                    }
                    else
                    {
                        int currentDepth = 0;
                        Transform parent = w.transform.parent;
                        // This counts the first level up front; for example, with depth 10 a child
                        // gets 11 and a grandchild passes the loop once and gets 12.
                        currentDepth++;
                        while (parent != transform)
                        {
                            parent = parent.parent;
                            currentDepth++;
                        }
                        w.depth = depth + currentDepth;
                    }
                }
            }
        }
    }

}
