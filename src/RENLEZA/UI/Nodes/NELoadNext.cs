/*
 * When its node becomes active, calls LoadNext on LevelLoadingController's shared instance.
 */
namespace RENLEZA.UI.Nodes
{
    using UnityEngine;

    public class NELoadNext : NodeEvents
    {

        protected override void On_Active()
        {
            base.On_Active();
            LevelLoadingController.instance.LoadNext();
        }

    }
}
