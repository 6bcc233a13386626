/*
 * When its node becomes active, calls LoadMenu on LevelLoadingController's shared instance.
 */
namespace RENLEZA.UI.Nodes {

    using UnityEngine;

    public class NELoadMenu : NodeEvents {
        protected override void On_Active() {
            base.On_Active();
            LevelLoadingController.instance.LoadMenu();
        }
    }
}
