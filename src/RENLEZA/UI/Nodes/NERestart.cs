/*
 * When its node becomes active, calls Restart on LevelLoadingController's shared instance.
 */
namespace RENLEZA.UI.Nodes {
    using UnityEngine;

    public class NERestart : NodeEvents {
        protected override void On_Active() {
            base.On_Active();
            LevelLoadingController.instance.Restart();
        }
    }
}
