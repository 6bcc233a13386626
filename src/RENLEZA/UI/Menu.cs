/*
 * Drives the menu as a set of MenuNode states: one node is current, MoveTo deactivates it and
 * activates the next, and node event components react to those changes. One Menu is shared, found
 * on demand by instance or registered in Awake, which also activates startNode. Each frame Escape
 * is polled: a first press moves to the current node's backNode, and a second press within the
 * double-back window moves to exitNode instead, each followed by its event.
 */
namespace RENLEZA.UI
{
    using UnityEngine;
    using RENLEZA.UI.Nodes;

    public class Menu : MonoBehaviour
    {

        public MenuNode startNode;

        public MenuNode currentNode;

        public MenuNode exitNode;

        private static Menu _instance;

        public static Menu instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<Menu>();
                }
                return _instance;
            }
        }


        private float doubleBackTimer;
        private bool singleBack;

        protected virtual void Awake()
        {
            // The first Menu to wake becomes the shared instance; a later duplicate removes only
            // its Menu component and leaves its GameObject in place.
            if (_instance == null || _instance == this)
            {
                _instance = this;
                MoveTo(startNode);
            }
            else
            {
                Destroy(this);
            }
        }

        protected virtual void Start()
        {

        }

        protected virtual void Update()
        {
            CheckBack();
        }

        #region Manage nodes

        /// <summary>
        /// Move to the next node.
        /// </summary>
        public void MoveTo(MenuNode nextNode)
        {
            if (nextNode)
            {
                if (currentNode)
                {
                    currentNode.Deactivate();
                }

                currentNode = nextNode;
                currentNode.Activate();
            }
            else
            {
                Debug.LogError("Next node is null");
            }
        }
        #endregion


        #region Back Input

        public delegate void MenuEvent();
        public event MenuEvent OnBack;
        public event MenuEvent OnDoubleBack;

        /// <summary>
        /// Unscaled time keeps the window running while time scale is 0. Example: Escape at t=0
        /// goes back; another press before about 0.3 s exits, while after that the timer resets and
        /// the next press counts as a first press again.
        /// </summary>
        protected virtual void CheckBack()
        {
            if (singleBack)
            {
                if (doubleBackTimer > doubleBackTime)
                {
                    singleBack = false;
                    doubleBackTimer = 0;
                }
                else
                {
                    doubleBackTimer += Time.unscaledDeltaTime;
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!singleBack)
                {
                    singleBack = true;
                    MoveBack();
                }
                else
                {
                    singleBack = false;
                    doubleBackTimer = 0;
                    DoubleBack();
                }
            }
        }

        public virtual void MoveBack()
        {
            // Does nothing when no backNode is set or a node lists itself as its back node, so
            // OnBack fires only on a real move.
            if (currentNode.backNode && currentNode != currentNode.backNode)
            {
                MoveTo(currentNode.backNode);
                if (OnBack != null) OnBack();
            }
        }

        protected virtual void DoubleBack()
        {
            MoveTo(exitNode);
            if (OnDoubleBack != null) OnDoubleBack();
        }

        private float doubleBackTime = .3f;
        #endregion

        protected void Execute(MenuEvent menuEvent)
        {
            if (menuEvent != null) menuEvent();
        }


    }
}
