using UnityEngine;

namespace RENLEZA.Tools
{
    /// <summary>
    /// PlayerPrefs under the same keys, saved at once on every set.
    /// </summary>
    public static class PlayerPrefsPlus
    {
        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }
}
