/*
 * Shows the linked menu node's next and current states as labels on every GUI pass, and opens an
 * Android message titled Active whenever the node raises OnCurrent_A.
 */
using UnityEngine;
using RENLEZA.UI.Nodes;

namespace Utility
{
    public class Dbug : MonoBehaviour
    {
        public GameObject[] objects;
        public MenuNode node;
        public GUIStyle style;

        void Awake()
        {
            // node must be assigned before Awake runs, or this subscription throws.
            node.OnCurrent_A += node_OnCurrent_A;
        }

        void node_OnCurrent_A()
        {
            AndroidMessage.Create("Active", string.Empty);
        }

        void OnGUI()
        {
            GUILayout.Label("Next State: " + node.nextState.ToString(), style);
            GUILayout.Label("Current State: " + node.currentState.ToString(), style);
        }
    }

}
