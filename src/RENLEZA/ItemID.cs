/*
 * Attaches a public string id to its GameObject.
 */
namespace RENLEZA
{
    using UnityEngine;

    public class ItemID : MonoBehaviour
    {
        public string id;
    }
}
