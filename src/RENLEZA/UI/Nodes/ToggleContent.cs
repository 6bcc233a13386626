/*
 * Activates or deactivates the Content GameObjects according to the ToggleAction chosen for each
 * state of the required MenuNode.
 */
namespace RENLEZA.UI.Nodes {

    using UnityEngine;
    using CT.Utility;

    [RequireComponent(typeof(MenuNode))]
    public class ToggleContent : NodeEventsToggle {

        public GameObject[] Content;

        protected override void ToggleImpl(bool value)
        {
            CollectionTools.SetActive(Content, value);
        }
    }
}
