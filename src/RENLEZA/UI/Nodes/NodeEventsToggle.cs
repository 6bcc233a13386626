/*
 * Maps each node state to a ToggleAction chosen in the inspector: Enable calls ToggleImpl with
 * true, Disable calls it with false, and Ignore does nothing. The handlers are sealed, so
 * subclasses only supply ToggleImpl. Example: OnActive set to Enable and OnInactive set to Disable
 * make the toggled thing follow whether the node is active.
 */
namespace RENLEZA.UI.Nodes
{
    public abstract class NodeEventsToggle : NodeEvents
    {

        public ToggleAction OnActive;
        public ToggleAction OnChildActive;
        public ToggleAction OnInactive;

        protected abstract void ToggleImpl(bool value);

        protected sealed override void On_Active()
        {
            ToggleSwitch(OnActive);
        }

        protected sealed override void On_ChildActive()
        {
            ToggleSwitch(OnChildActive);
        }

        protected sealed override void On_Inactive()
        {
            ToggleSwitch(OnInactive);
        }

        private void ToggleSwitch(ToggleAction action)
        {
            switch (action)
            {
                case ToggleAction.Ignore:
                    break;
                case ToggleAction.Enable:
                    ToggleImpl(true);
                    break;
                case ToggleAction.Disable:
                    ToggleImpl(false);
                    break;
                default:
                    break;
            }
        }

    }
}
