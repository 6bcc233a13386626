/*
 * Keeps at most one spawned tank: each Spawn destroys the previous instance and then creates the
 * new one at tankPosition's position and rotation.
 */
namespace RENLEZA.Shop
{
    using UnityEngine;

    public class TankSpawner : MonoBehaviour
    {
        public Transform tankPosition;
        GameObject spawnedTank;

        public void Spawn(GameObject tank)
        {
            if (spawnedTank != null)
            {
                Destroy(spawnedTank);

            }

            spawnedTank = Instantiate(tank, tankPosition.position, tankPosition.rotation) as GameObject;

        }

    }
}
