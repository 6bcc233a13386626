/*
 * The two match outcomes passed to OnGameOver listeners.
 */
namespace RENLEZA.Game
{
    public enum GameResult { Victory, Defeat }
}
