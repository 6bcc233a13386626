/*
 * When its node becomes active, calls StartGame on LevelLoadingController's shared instance.
 */
namespace RENLEZA.UI.Nodes {
    using UnityEngine;

    public class NEStartGame : NodeEvents {
        protected override void On_Active() {
            base.On_Active();
            LevelLoadingController.instance.StartGame();
        }
    }
}
