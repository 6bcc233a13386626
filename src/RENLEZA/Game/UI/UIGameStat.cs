/*
 * Shows one end-of-game statistic, chosen by gameStat. When PlayerStats signals that final stats
 * are ready, it reads the matching value and star flag and writes them to a label and a star
 * widget.
 */
using UnityEngine;

namespace RENLEZA.Game.UI
{
    public class UIGameStat : MonoBehaviour 
    {
        public GameStat gameStat;

        private PlayerStats ps;

        public UILabel valueLabel;
        public UIWidget starWidget;

        void Start()
        {
            ps = PlayerStats.Instance;
            // PlayerStats.Instance must exist by the time Start runs.
            ps.OnFinalStatsReady += PlayerStats_OnFinalStatsReady;
        }

        void PlayerStats_OnFinalStatsReady()
        {
            int value = 0;
            bool showStar = false;

            // A gameStat other than Accuracy, Health or Kills leaves the value at 0 and hides the
            // star.
            switch (gameStat)
            {
                case GameStat.Accuracy:
                    value = ps.AccuracyStatistic.Value;
                    showStar = ps.AccuracyStatistic.Star;
                    break;                     
                case GameStat.Health:
                    value = ps.HealthStatistic.Value;
                    showStar = ps.HealthStatistic.Star;
                    break;                     
                case GameStat.Kills:
                    value = ps.KillsStatistic.Value;
                    showStar = ps.KillsStatistic.Star;
                    break;                     
            }

            valueLabel.text = value.ToString();
            starWidget.gameObject.SetActive(showStar);
        }
    }
}
