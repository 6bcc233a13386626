/*
 * Binds the sound and music volume sliders to UserSettings. Start loads the saved volumes into the
 * sliders, hooks the change handlers, then runs both handlers once. Each handler shows the enabled
 * or disabled icon depending on whether its slider is at zero, then writes the value back; the
 * music handler also has MusicPlayer apply the new volume.
 */
using UnityEngine;

namespace RENLEZA.UI
{
    public class Settings : MonoBehaviour
    {
        public GameObject soundEnabled;
        public GameObject soundDisabled;
        public UISlider soundSlider;

        public GameObject musicEnabled;
        public GameObject musicDisabled;
        public UISlider musicSlider;

        EventDelegate soundSlider_ValueChange;
        EventDelegate musicSlider_ValueChange;

        void Start()
        {
            soundSlider.value = UserSettings.SoundVolume;
            musicSlider.value = UserSettings.MusicVolume;

            soundSlider_ValueChange = new EventDelegate(OnSoundSlider_ValueChange);
            musicSlider_ValueChange = new EventDelegate(OnMusicSlider_ValueChange);

            soundSlider.onChange.Add(soundSlider_ValueChange);
            musicSlider.onChange.Add(musicSlider_ValueChange);

            // Running the handlers here sets the icons to match the loaded values before the user
            // changes anything.
            OnSoundSlider_ValueChange();
            OnMusicSlider_ValueChange();
        }

        public void OnSoundSlider_ValueChange()
        {
            if (soundSlider.value == 0)
            {
                SetActive(soundDisabled, true);
                SetActive(soundEnabled, false);
            }
            else
            {
                SetActive(soundEnabled, true);
                SetActive(soundDisabled, false);
            }

            UserSettings.SetSoundVolume(soundSlider.value);
        }

        public void OnMusicSlider_ValueChange()
        {
            if (musicSlider.value == 0)
            {
                SetActive(musicDisabled, true);
                SetActive(musicEnabled, false);
            }
            else
            {
                SetActive(musicEnabled, true);
                SetActive(musicDisabled, false);
            }

            UserSettings.SetMusicVolume(musicSlider.value);

            MusicPlayer.Instance.VolumeToSettings();
        }

        /// <summary>
        /// Skips unassigned icon objects, so either icon may be left empty in the Inspector.
        /// </summary>
        void SetActive(GameObject go, bool active)
        {
            if (go)
            {
                go.SetActive(active);
            }
        }
    }
}
