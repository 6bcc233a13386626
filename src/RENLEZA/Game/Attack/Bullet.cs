/*
 * Each frame the bullet casts a ray exactly as far as it is about to move (speed times frame
 * time), so a fast bullet cannot skip past a thin collider between frames. The first hit damages a
 * Destroyable on the hit object's root, credits ownerID, and removes the bullet whether or not
 * anything was damaged.
 */
using UnityEngine;
using RENLEZA.Game.Destroy;

namespace RENLEZA.Game.Attack
{
    /// <summary>
    /// Flies forward; the first thing hit stops it, and a Destroyable takes its damage.
    /// </summary>
    public class Bullet : MonoBehaviour
    {
        public int ownerID;
        public float speed;
        public float damage;
        public float lifeTime;

        private float timer;

        void Update()
        {
            float step = speed * Time.deltaTime;
            RaycastHit hit;

            if (Physics.Raycast(transform.position, transform.forward, out hit, step))
            {
                // Going through root lets a collider on any child of a tank still reach the
                // Destroyable on its top object.
                Destroyable destroyable = hit.transform.root.GetComponent<Destroyable>();
                if (destroyable != null)
                {
                    destroyable.TakeDamage(damage, ownerID);
                }
                Destroy(gameObject);
                return;
            }

            transform.position += transform.forward * step;

            timer += Time.deltaTime;
            // lifeTime is in seconds of flight, and the bullet still moves on the frame it
            // expires.
            if (timer > lifeTime)
            {
                Destroy(gameObject);
            }
        }
    }
}
