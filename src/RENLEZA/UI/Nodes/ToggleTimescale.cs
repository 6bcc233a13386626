/*
 * Enabling sets the time scale to 1 and disabling sets it to 0, pausing scaled time.
 */
namespace RENLEZA.UI.Nodes
{

    using UnityEngine;

    public class ToggleTimescale : NodeEventsToggle
    {
        protected override void ToggleImpl(bool value)
        {
            Time.timeScale = value ? 1 : 0;
        }
    }
}
