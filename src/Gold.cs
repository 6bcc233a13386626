using UnityEngine;
using RENLEZA.Tools;

/// <summary>
/// The player's gold, saved in PlayerPrefs.
/// </summary>
public static class Gold
{
    const string KEY = "Gold";

    public delegate void goldChanged(int gold);
    public static event goldChanged OnGoldChanged;

    public static int gold
    {
        get { return PlayerPrefs.GetInt(KEY, 0); }
        private set
        {
            PlayerPrefsPlus.SetInt(KEY, value);
            if (OnGoldChanged != null) OnGoldChanged(value);
        }
    }

    public static void Make(int value)
    {
        gold += value;
    }

    /// <summary>
    /// Spends nothing and returns false when the gold is short.
    /// </summary>
    public static bool Spend(int value)
    {
        if (gold < value) return false;
        gold -= value;
        return true;
    }
}
