/*
 * Base for components that react to the MenuNode on the same GameObject. Awake subscribes
 * On_Active, On_ChildActive and On_Inactive to the node's OnCurrent events, which fire in the
 * node's LateUpdate after a state change, and OnDestroy removes them. Subclasses override the
 * handlers.
 */
namespace RENLEZA.UI.Nodes
{
    using UnityEngine;

    public abstract class NodeEvents : MonoBehaviour
    {

        public Usage UseWithGameMode = Usage.Any;
        protected MenuNode MyNode { get; private set; }
        protected bool UsedWithCurrentGameMode { get; private set; }

        protected virtual void Awake()
        {
            // The mode is fixed to offline, so components set to Any or Offline subscribe and
            // those set to Online never do, leaving their handlers silent.
            bool isOfflineMode = true;
            UsedWithCurrentGameMode = UseWithGameMode == Usage.Any
                                      || (isOfflineMode && UseWithGameMode == Usage.Offline)
                                      || (!isOfflineMode && UseWithGameMode == Usage.Online);

            if (UsedWithCurrentGameMode)
            {
                MyNode = GetComponent<MenuNode>();
                if (MyNode != null)
                {
                    MyNode.OnCurrent_I += On_Inactive;
                    MyNode.OnCurrent_A += On_Active;
                    MyNode.OnCurrent_CA += On_ChildActive;
                }
            }
        }

        protected virtual void OnDestroy()
        {
            if (MyNode != null)
            {
                MyNode.OnCurrent_A -= On_Active;
                MyNode.OnCurrent_CA -= On_ChildActive;
                MyNode.OnCurrent_I -= On_Inactive;
            }
        }

        protected virtual void OnEnable()
        {

        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void On_Inactive() { }
        protected virtual void On_Active() { }
        protected virtual void On_ChildActive() { }
    }
}
