/*
 * Spins a pickup in place every frame and removes it once liveTime seconds have passed. Near the
 * end of that time it toggles its renderers on and off so the pickup flickers before it vanishes.
 * Catch removes it at once, and the value field is left for other code to set and read.
 */
using UnityEngine;

namespace RENLEZA.Game
{
    public class DropController : MonoBehaviour
    {
        public enum DropType 
        {
            Gold,
            Health
        }

        public DropType dropType;

        public float speed;
        public float liveTime;

        public float blinkDuration;
        public int blinkCount;

        public int value;

        private float blinkTime;
        private float blinkTimer;

        private float timer;

        public Renderer[] renderers;

        Transform tform;

        void Start()
        {
            tform = transform;
            // Blinking starts this many seconds after spawn: with liveTime 10, blinkDuration 0.5
            // and blinkCount 3, blinkTime is 10 - 0.5 * 8 = 6.
            blinkTime = liveTime - blinkDuration * (blinkCount * 2 + 2);
        }

        void Update()
        {
            if (timer > blinkTime)
            {
                if (blinkTimer > blinkDuration)
                {
                    blinkTimer = 0;

                    foreach (var renderer in renderers)
                    {
                        renderer.enabled = !renderer.enabled;
                    }
                }
                else
                {
                    blinkTimer += Time.deltaTime;
                }
            }

            tform.Rotate(Vector3.up, speed * Time.deltaTime, Space.Self);

            if (timer > liveTime)
            {
                Destroy(this.gameObject);
            }
            else
            {
                timer += Time.deltaTime;
            }
        }

        public void Catch()
        {
            Destroy(this.gameObject);
        }
    }
}
