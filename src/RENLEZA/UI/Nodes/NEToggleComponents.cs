/*
 * Enables or disables every listed component according to the ToggleAction chosen for the node's
 * current state.
 */
namespace RENLEZA.UI.Nodes
{

    using UnityEngine;

    public class NEToggleComponents : NodeEventsToggle
    {

        public MonoBehaviour[] components;

        protected override void ToggleImpl(bool value)
        {
            for (int i = 0; i < components.Length; i++)
            {
                components[i].enabled = value;
            }
        }

    }
}
