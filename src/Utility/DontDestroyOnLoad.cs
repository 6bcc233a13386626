/*
 * Keeps the GameObject this is attached to, along with its children, alive across scene loads.
 */
using UnityEngine;

namespace Utility
{
    public class DontDestroyOnLoad : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }	
}
