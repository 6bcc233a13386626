/*
 * An empty component that runs in edit mode and adds no behaviour of its own.
 */
using UnityEngine;

namespace Utility
{
    [ExecuteInEditMode]
    public class MakeBuildLevel : MonoBehaviour
    {
    }
}
