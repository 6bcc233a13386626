using RENLEZA.Tools;

namespace CT.Ads
{
    /// <summary>
    /// Whether ads were removed, saved in PlayerPrefs.
    /// </summary>
    public static class AdsSettings
    {
        const string KEY = "AdsRemoved";

        public static bool adsRemoved
        {
            get { return PlayerPrefsPlus.GetInt(KEY, 0) == 1; }
            set { PlayerPrefsPlus.SetInt(KEY, value ? 1 : 0); }
        }
    }
}
