/*
 * Holds one tank's level, stats per level and unlock rule, and keeps the level in PlayerPrefs
 * under the tank type's name followed by _level. Level 0 means locked. Upgrade raises the level up
 * to the last levelStats index, saves it and raises OnTankDataUpdated, which shop and UI
 * components listen to. While locked, the tank rechecks its unlock whenever LevelStats reports a
 * change.
 */
namespace RENLEZA
{
    using UnityEngine;
    using RENLEZA.Tools;

    public class TankData : MonoBehaviour
    {
        const string LEVEL = "_level";

        public TankType tankType;
        public string tankName;
        public GameObject tankPrefabTeam1;
        public GameObject tankPrefabTeam2;
        public int level { get; private set; }
        public int reqLevel;

        public TankLevelStats[] levelStats;
        public TankLevelStats currentStats
        {
            get
            {
                // A stored level past the table is clamped by Upgrade first; with three entries, a
                // saved level 5 becomes 2.
                if (level >= levelStats.Length)
                {
                    Upgrade();
                }
                return levelStats[level];
            }
        }

        #region Events

        public delegate void TankDataUpdated();

        public event TankDataUpdated OnTankDataUpdated;

        #endregion

        void Awake()
        {
            level = PlayerPrefs.GetInt(tankType + LEVEL, 0);

            if (level == 0)
            {
                CheckUnlock();
            }

            LevelStats.OnLevelStatsUpdated += LevelStats_OnLevelStatsUpdated;
        }

        void LevelStats_OnLevelStatsUpdated()
        {
            if (level == 0)
            {
                CheckUnlock();
            }
        }

        void Start()
        {
            // Raised here so that listeners which subscribed during Awake receive the loaded
            // state.
            if (OnTankDataUpdated != null)
                OnTankDataUpdated();
        }

        public void CheckUnlock()
        {
            // A reqLevel of 0 unlocks at once; otherwise campaign level reqLevel of the current
            // world must have a stat above 0.
            if (reqLevel == 0 || LevelStats.GetLevelStats(LevelLoadingController.CurrentWorld, reqLevel, LevelStats.LevelType.Campaign) > 0)
                Upgrade();
        }

        public void Upgrade()
        {
            // Caps at the last index: with four entries the level goes 0, 1, 2, 3 and then stays
            // 3.
            if (level < levelStats.Length - 1)
            {
                level++;
            }
            else
            {
                level = levelStats.Length - 1;
            }

            PlayerPrefsPlus.SetInt(tankType + LEVEL, level);
            if (OnTankDataUpdated != null)
                OnTankDataUpdated();
        }
        
        void OnDestroy()
        {
            LevelStats.OnLevelStatsUpdated -= LevelStats_OnLevelStatsUpdated;
        }
    }
}
