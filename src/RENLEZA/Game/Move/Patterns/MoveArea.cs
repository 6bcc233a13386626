using UnityEngine;

namespace RENLEZA.Game.Move.Patterns
{
    /// <summary>
    /// A rectangle on the XZ plane, registered with MAController.
    /// </summary>
    public class MoveArea : MonoBehaviour
    {
        public float minX, maxX, minZ, maxZ;

        void Awake()
        {
            MAController.instance.AddMoveArea(this);
        }
    }
}
