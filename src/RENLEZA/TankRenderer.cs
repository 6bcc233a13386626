/*
 * Hides all child renderers on Awake, then turns them back on one per frame in hierarchy order,
 * and disables itself once all are on. Show skips the sequence and turns them all on at once.
 */
using UnityEngine;

namespace RENLEZA
{
    public class TankRenderer : MonoBehaviour
    {
        public float rendTime;

        private int currentRend;
        private Renderer[] renderers;

        private void Awake()
        {
            this.renderers = GetComponentsInChildren<Renderer>();
            foreach(Renderer rend in renderers)
            {
                rend.enabled = false;
            }
        }

        public void Show()
        {
            foreach (Renderer rend in renderers)
            {
                rend.enabled = true;
            }
            // Disabling the component stops Update, so the one-per-frame reveal does not continue.
            this.enabled = false;
        }

        void Update()
        {
            renderers[currentRend].enabled = true;
            currentRend ++;
            if (currentRend >= renderers.Length)
            {
                this.enabled = false;
            }

        }
    }
}
