namespace RENLEZA.Game
{
    /// <summary>
    /// A is the player's side.
    /// </summary>
    public enum Team { Team1, Team2, A = Team1, B = Team2 }
}
