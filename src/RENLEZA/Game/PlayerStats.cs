/*
 * Counts the player's shots from its Attacker, hits as damage events on registered targets whose
 * attacker id equals BattleID.playerID, and kills credited to that id. At game over it turns these
 * into accuracy, remaining-health and kill statistics, each with a star for meeting its threshold.
 * On a victory in a numbered single-player level it saves the level's stars. It then raises
 * OnFinalStatsReady, so listeners read finished values.
 */
using UnityEngine;
using RENLEZA.Game.Attack;
using RENLEZA.Game.Attack.Targets;
using RENLEZA.Game.Destroy;

namespace RENLEZA.Game
{
    /// <summary>
    /// Counts the player's shots, hits and kills; at game over gives accuracy, health and kills
    /// with their stars, and on a win saves the level's stars.
    /// </summary>
    public class PlayerStats : MonoBehaviour
    {
        private static PlayerStats _instance;

        public static PlayerStats Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<PlayerStats>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Value is a percentage for accuracy and health and a count for kills; Star is whether
        /// Value reached its threshold.
        /// </summary>
        public class Statistic
        {
            public int Value;
            public bool Star;
        }

        public int accuracyForStar = 50;
        public int healthForStar = 50;
        public int killsForStar = 1;

        public Statistic AccuracyStatistic = new Statistic();
        public Statistic HealthStatistic = new Statistic();
        public Statistic KillsStatistic = new Statistic();

        public delegate void finalStatsReady();
        public event finalStatsReady OnFinalStatsReady;

        private int shots, hits, kills;
        private Destroyable player;

        void Awake()
        {
            if (_instance == null || _instance == this)
            {
                _instance = this;
                // All four sources must exist when this Awake runs, and events they raise earlier,
                // such as targets registered before it, are not counted.
                NetLevelSetup.Instance.OnInitCompleted += NetLevelSetup_OnInitCompleted;
                TargetManager.instance.OnBornRegistered += TargetManager_OnBornRegistered;
                TargetManager.instance.OnDeadRegistered += TargetManager_OnDeadRegistered;
                GameEvents.instance.OnGameOver += GameEvents_OnGameOver;
            }
            else
            {
                Destroy(this);
            }
        }

        void NetLevelSetup_OnInitCompleted(GameObject playerObject)
        {
            if (playerObject)
            {
                player = playerObject.GetComponent<Destroyable>();
                playerObject.GetComponent<Attacker>().OnShot += Player_OnShot;
            }
        }

        void Player_OnShot(GameObject bullet)
        {
            shots++;
        }

        void TargetManager_OnBornRegistered(Target target)
        {
            // Each registered target is expected to carry a Destroyable, and every damage event
            // from the player's id counts as one hit, whichever bullet caused it.
            target.GetComponent<Destroyable>().OnDamaged += Target_OnDamaged;
        }

        void Target_OnDamaged(int attacker)
        {
            if (attacker == BattleID.playerID) hits++;
        }

        void TargetManager_OnDeadRegistered(Target target, int killer)
        {
            if (killer == BattleID.playerID) kills++;
        }

        void GameEvents_OnGameOver(GameResult result)
        {
            // Integer division rounds down: 7 hits from 15 shots gives 700 / 15 = 46, short of the
            // default 50 for a star. With no shots the value is 0.
            SetStatistic(AccuracyStatistic, shots > 0 ? hits * 100 / shots : 0, accuracyForStar);
            // Remaining health as a percentage clamped to 0–100: HpCurrent 30 of HpMax 80 gives
            // 37. Without a player object the value is 0.
            SetStatistic(HealthStatistic, player != null ? Mathf.Clamp((int)(player.HpCurrent * 100 / player.HpMax), 0, 100) : 0, healthForStar);
            SetStatistic(KillsStatistic, kills, killsForStar);

            if (result == GameResult.Victory && LevelLoadingController.CurrentSingleLevel > 0)
            {
                int stars = 0;
                if (AccuracyStatistic.Star) stars++;
                if (HealthStatistic.Star) stars++;
                if (KillsStatistic.Star) stars++;

                LevelStats.LevelType levelType = LevelLoadingController.SingleGameType == SingleGameType.Survival
                    ? LevelStats.LevelType.Survival : LevelStats.LevelType.Campaign;
                // A win always saves at least one star, even if no threshold was met. The Survival
                // game type picks the survival table, and any other type picks the campaign one.
                LevelStats.SetLevelStats(LevelLoadingController.CurrentWorld, LevelLoadingController.CurrentSingleLevel, levelType, stars > 0 ? stars : 1);
            }

            if (OnFinalStatsReady != null) OnFinalStatsReady();
        }

        void SetStatistic(Statistic statistic, int value, int forStar)
        {
            statistic.Value = value;
            // Meeting the threshold exactly earns the star: with killsForStar 1, a single kill is
            // enough.
            statistic.Star = value >= forStar;
        }
    }
}
