/*
 * Turns the tower about its vertical axis toward a ground point and spawns bulletPrefab at the
 * muzzle with the tower's rotation, so the bullet flies the way the tower faces. OnShot hands each
 * new bullet to listeners. UpdateTowerRotation follows PlayerControls' last aim point, once one
 * exists.
 */
using UnityEngine;

namespace RENLEZA.Game.Attack
{
    /// <summary>
    /// Turns toward a point on the horizontal plane and fires bullets from the muzzle.
    /// </summary>
    public class TankTower : MonoBehaviour
    {
        public GameObject bulletPrefab;
        public Transform muzzle;

        public delegate void shot(GameObject bullet);
        public event shot OnShot;

        public void Shot(Vector3 point)
        {
            TurnTo(point);
            GameObject bullet = Instantiate(bulletPrefab, muzzle.position, transform.rotation) as GameObject;
            if (OnShot != null) OnShot(bullet);
        }

        public void UpdateTowerRotation()
        {
            PlayerControls controls = PlayerControls.Instance;
            if (controls != null && controls.hasAim)
            {
                TurnTo(controls.aimPoint);
            }
        }

        void TurnTo(Vector3 point)
        {
            // Levelling the point to the tower's height keeps LookAt from tilting the tower. A
            // point straight above or below is skipped, because it gives LookAt no horizontal
            // direction.
            point.y = transform.position.y;
            if (point != transform.position)
            {
                transform.LookAt(point);
            }
        }
    }
}
