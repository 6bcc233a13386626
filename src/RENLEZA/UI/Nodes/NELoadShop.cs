/*
 * When its node becomes active, calls LoadShop on LevelLoadingController.
 */
namespace RENLEZA.UI.Nodes {

    public class NELoadShop : NodeEvents {

        protected override void On_Active() {
            base.On_Active();
            LevelLoadingController.instance.LoadShop();
        }

    }
}
