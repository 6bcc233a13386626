/*
 * Holds the best star count per level for campaign and survival, cached in two static arrays and
 * persisted through PlayerPrefsPlus under keys of the form world_type_level. The static
 * constructor migrates old keys and fills the cache, so reads come from memory and SetLevelStats
 * writes through to storage. Listeners on OnLevelStatsUpdated hear about every SetLevelStats call,
 * even when the stored value did not change.
 */
using UnityEngine;
using RENLEZA.Tools;

namespace RENLEZA
{
    public static class LevelStats
    {
        public const int WORLDS_COUNT = 1;
        public const int LEVELS_COUNT = 50;

        /// <summary>
        /// Arrays are indexed [world - 1, level - 1], while the public methods take world and level
        /// numbers starting at 1.
        /// </summary>
        static int[,] campaignStats = new int[WORLDS_COUNT, LEVELS_COUNT];
        static int[,] survivalStats = new int[WORLDS_COUNT, LEVELS_COUNT];

        static bool isInited;

        public enum LevelType
        {
            Campaign,
            Survival
        }

        public delegate void levelStatsUpdated();
        public static event levelStatsUpdated OnLevelStatsUpdated;

        static LevelStats()
        {
            // Copies old "Level{i}" entries to the new campaign keys, so "Level0" goes to "1_1_1".
            // Only a positive Level0 triggers the copy, which then clears it so later starts keep
            // the new results.
            if (PlayerPrefsPlus.GetInt("Level0") > 0)
            {
                for (int i = 0; i < LEVELS_COUNT; i++)
                {
                    int stats = PlayerPrefsPlus.GetInt("Level" + i, 0);
                    PlayerPrefsPlus.SetInt(1 + "_" + 1 + "_" + (i + 1), stats);
                }
                PlayerPrefsPlus.SetInt("Level0", 0);
            }

            if (!isInited)
            {
                Init();
            }
        }

        static void Init()
        {
            for (int w = 0; w < WORLDS_COUNT; w++)
            {
                for (int i = 0; i < LEVELS_COUNT; i++)
                {
                    // Type 1 is campaign and type 2 is survival, and missing keys read as 0; for
                    // example, world 1, level 3 campaign reads key 1_1_3.
                    campaignStats[w, i] = PlayerPrefsPlus.GetInt((w + 1) + "_" + 1 + "_" + (i + 1), 0);
                    survivalStats[w, i] = PlayerPrefsPlus.GetInt((w + 1) + "_" + 2 + "_" + (i + 1), 0);
                }
            }

            isInited = true;
        }

        public static int GetLevelStats(int world, int level, LevelType levelType)
        {
            if (!isInited)
            {
                Init();
            }

            int result = 0;

            // Values above the counts return 0; world and level must be at least 1.
            if (world <= WORLDS_COUNT && level <= LEVELS_COUNT)
            {
                switch (levelType)
                {
                    case LevelType.Campaign:
                        result = campaignStats[world - 1, level - 1];
                        break;
                    case LevelType.Survival:
                        result = survivalStats[world - 1, level - 1];
                        break;
                }
            }

            return result;
        }

        public static void SetLevelStats(int world, int level, LevelType levelType, int stars)
        {
            // No Init check is needed here, because the static constructor runs Init before any
            // static member of the class is used.
            switch (levelType)
            {
                case LevelType.Campaign:
                    // Only a higher star count replaces the stored one, so replaying never lowers
                    // a record: a stored 2 with a new 1 stays 2.
                    if (campaignStats[world - 1, level - 1] < stars)
                    {
                        campaignStats[world - 1, level - 1] = stars;
                        PlayerPrefsPlus.SetInt(world + "_" + 1 + "_" + level, stars);
                    }
                    break;
                case LevelType.Survival:
                    if (survivalStats[world - 1, level - 1] < stars)
                    {
                        survivalStats[world - 1, level - 1] = stars;
                        PlayerPrefsPlus.SetInt(world + "_" + 2 + "_" + level, stars);
                    }
                    break;
            }

            if (OnLevelStatsUpdated != null)
            {
                OnLevelStatsUpdated();
            }
        }
    }
}
