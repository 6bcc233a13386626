/*
 * The three end-of-game statistics, matching PlayerStats' accuracy, health and kills.
 */
namespace RENLEZA.Game.UI
{
    public enum GameStat { Accuracy, Health, Kills }
}
