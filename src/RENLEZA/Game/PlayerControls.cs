/*
 * Takes a finished touch, or else a mouse press, casts a camera ray through that screen point and
 * meets it with the plane y = 0. The meeting point becomes aimPoint and is sent at once through
 * OnPlayerShot. TankTower reads aimPoint and hasAim to turn the tower.
 */
using UnityEngine;

namespace RENLEZA.Game
{
    /// <summary>
    /// Turns a tap on the battlefield into a point on the ground (y = 0) and a player shot.
    /// </summary>
    public class PlayerControls : MonoBehaviour
    {
        private static PlayerControls _instance;

        public static PlayerControls Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<PlayerControls>();
                }
                return _instance;
            }
        }

        public Camera cam;

        public delegate void playerShot(Vector3 point);
        public event playerShot OnPlayerShot;

        public Vector3 aimPoint { get; private set; }
        public bool hasAim { get; private set; }

        void Awake()
        {
            if (_instance == null || _instance == this)
            {
                _instance = this;
            }
            else
            {
                Destroy(this);
            }
        }

        void Update()
        {
            // In the same frame a touch takes priority over the mouse, and only the first touch
            // counts, only when it is lifted.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Aim(Input.GetTouch(0).position);
            }
            else if (Input.GetMouseButtonDown(0))
            {
                Aim(Input.mousePosition);
            }
        }

        void Aim(Vector3 screenPoint)
        {
            Ray ray = cam.ScreenPointToRay(screenPoint);
            // Only a ray going down meets the ground.
            if (ray.direction.y >= 0) return;

            // This moves along the ray until y reaches 0. For origin y 10 and direction y -0.5,
            // origin.y / direction.y is -20, so the point is origin plus 20 times the direction,
            // and its y is 10 - 10 = 0.
            aimPoint = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
            hasAim = true;
            Shot();
        }

        /// <summary>
        /// Public so a shot can repeat the last aim; before any aim it sends the zero vector.
        /// </summary>
        public void Shot()
        {
            if (OnPlayerShot != null) OnPlayerShot(aimPoint);
        }
    }
}
