/*
 * Sets the transform's local scale to a pressed scale on press, and back on release to the scale
 * captured in Awake.
 */
using UnityEngine;

public class ButtonEventControl : MonoBehaviour
{
    /// <summary>
    /// Set this in the inspector; left at its default of zero, the object shrinks to nothing while
    /// pressed.
    /// </summary>
    public Vector3 pressedScale;
    private Vector3 startScale;

    void Awake()
    {
        // Captured only once, so scale changes made after Awake are undone by the next release.
        startScale = transform.localScale;
    }

    public void OnPress()
    {
        transform.localScale = pressedScale;
    }

    public void OnRelease()
    {
        transform.localScale = startScale;
    }
}
