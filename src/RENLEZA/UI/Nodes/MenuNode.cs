/*
 * Tracks one menu node's state in two steps: setting state records it as nextState, raises the
 * matching OnNext event at once and enables the component, then LateUpdate applies it, raises the
 * matching OnCurrent event and disables itself again. Parents listen to their childNodes' OnNext
 * events, so a change travels up the tree within the same call. NodeEvents components attach to
 * the OnCurrent events.
 */
namespace RENLEZA.UI.Nodes
{

    using UnityEngine;

    public class MenuNode : MonoBehaviour
    {

        public NodeState currentState;
        public NodeState nextState;

        public MenuNode backNode;

        public MenuNode[] childNodes;

        protected virtual void Awake()
        {
            // A child heading to Active or ChildActive turns this node ChildActive and a child
            // heading to Inactive turns it Inactive, and that assignment repeats the step for its
            // own parent.
            foreach (var item in childNodes)
            {
                item.OnNext_A += OnChildNext_A;
                item.OnNext_CA += OnChildNext_CA;
                item.OnNext_I += OnChildNext_I;
            }
        }

        protected virtual void Start()
        {

        }


        public delegate void OnNewState();
        public event OnNewState OnCurrent_A;
        public event OnNewState OnCurrent_I;
        public event OnNewState OnCurrent_CA;

        public event OnNewState OnNext_A;
        public event OnNewState OnNext_I;
        public event OnNewState OnNext_CA;

        protected void LateUpdate()
        {
            // Only a real change raises an event. Example: when Menu moves between two siblings,
            // the shared parent is first set Inactive and then ChildActive; if it was ChildActive
            // already, nextState equals currentState and nothing fires.
            if (currentState != nextState)
            {
                currentState = nextState;
                switch (currentState)
                {

                    case NodeState.Active:
                        Execute(OnCurrent_A);
                        break;
                    case NodeState.ChildActive:
                        Execute(OnCurrent_CA);
                        break;
                    case NodeState.Inactive:
                        Execute(OnCurrent_I);
                        break;
                    default:
                        break;
                }
            }
            // Stays disabled until the state setter enables it again, so LateUpdate runs only
            // after a state change.
            enabled = false;
        }

        private void Execute(OnNewState onNewState)
        {
            if (onNewState != null)
            {
                onNewState();
            }
        }

        public NodeState state
        {
            get
            {
                return currentState;
            }

            set
            {
                nextState = value;
                enabled = true; // wait for update
                switch (value)
                {

                    case NodeState.Active:
                        Execute(OnNext_A);
                        break;
                    case NodeState.ChildActive:
                        Execute(OnNext_CA);
                        break;
                    case NodeState.Inactive:
                        Execute(OnNext_I);
                        break;
                    default:
                        break;
                }
            }
        }

        protected virtual void OnChildNext_A()
        {
            state = NodeState.ChildActive;
        }
        protected virtual void OnChildNext_CA()
        {
            state = NodeState.ChildActive;
        }
        protected virtual void OnChildNext_I()
        {
            state = NodeState.Inactive;
        }
        public delegate void StateChange(NodeState from, NodeState to);

        public virtual void Activate()
        {
            state = NodeState.Active;
        }

        public virtual void Deactivate()
        {
            state = NodeState.Inactive;
        }
    }
}
