/*
 * UI node states, toggle actions and the online or offline usage filter.
 */
namespace RENLEZA.UI.Nodes
{
    public enum NodeState { Inactive, Active, ChildActive }

    public enum ToggleAction { Ignore, Enable, Disable }

    public enum Usage { Any, Offline, Online }
}
