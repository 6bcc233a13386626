/*
 * Plays its clip through SoundPlayer each time its node becomes active, or only the first time
 * when onlyFirstTime is set.
 */
namespace RENLEZA.UI.Nodes {

    using UnityEngine;

    public class PlaySound : NodeEvents {

        public AudioClip clip;
        public bool onlyFirstTime;

        private bool firstTime = true;

        protected override void On_Active() {
            base.On_Active();
            if (firstTime || !onlyFirstTime) {
                firstTime = false;
                SoundPlayer.instance.Play(clip);
            }
        }

    }
}
