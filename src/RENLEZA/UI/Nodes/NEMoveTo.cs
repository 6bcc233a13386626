/*
 * When its node becomes active, moves the menu straight on to nextNode, logging an error if none
 * is set.
 */
namespace RENLEZA.UI.Nodes
{

    using UnityEngine;

    public class NEMoveTo : NodeEvents
    {

        public MenuNode nextNode;

        protected override void On_Active()
        {
            base.On_Active();
            if (nextNode != null)
                Menu.instance.MoveTo(nextNode);
            else
                Debug.LogError("nextNode is null");
        }

    }
}
