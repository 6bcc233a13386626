/*
 * Plays a timed sequence when its node becomes active: each AnimationItem fires once when the
 * unscaled timer reaches its time, playing its clip and activating its content. When no item is
 * left waiting, the component disables itself and moves the menu to nextNode if one is set.
 */
namespace RENLEZA.UI.Nodes
{ 
using CT.Utility;
using UnityEngine;
using RENLEZA.UI.Nodes;

/// <summary>
/// Use this script for cutscene.
/// </summary>
public class AnimatedToggleContent : NodeEvents
{
    public MenuNode nextNode;
    #region Inner
    // Cutscene stuff
    [SerializeField]
    public AnimationItem[] AnimationItems;

    [System.Serializable]
    public class AnimationItem
    {
        public float time;
        public AudioClip AudioClip;
        public GameObject[] content;

        [HideInInspector]
        public bool HasRun;
    }

    #endregion
    private float timer;
    private bool playing;
    bool launched;
    #region Unity
	protected override void Awake () {
		base.Awake ();
	}

    protected override void On_Active()
    {
        base.On_Active();
        Play();
    }

    public void Play()
    {
            MusicPlayer.Instance.Stifle(4);
            // launched and HasRun are never reset, so the sequence plays at most once per
            // component; later Play calls only repeat the Stifle call.
            if (!launched)
            {
                playing = true;
                launched = true;
            }
    }

    void Finish()
    {
        playing = false;
        enabled = false;
        if(nextNode != null)
            Menu.instance.MoveTo(nextNode);
    }

    protected void Update()
    {
        if (!playing)
            return;

        bool stillPlaying = false;

        for (int i = 0; i < AnimationItems.Length; i++)
        {
            AnimationItem item = AnimationItems[i];
            if (item.HasRun)
                continue;

            if (timer >= item.time )
            {
                item.HasRun = true;

                if (item.AudioClip)
                    SoundPlayer.instance.Play(item.AudioClip);

                    CollectionTools.SetActive(item.content, true);
            }
            else
            {
                stillPlaying = true;
            }
        }

        // Finish runs in the same frame the last item fires; with items at 0 and 2 seconds it
        // finishes about 2 seconds in, and an empty array finishes on the first played frame.
        if (stillPlaying)
            timer += Time.unscaledDeltaTime;
        else
            Finish();
    }

    #endregion

}
}
