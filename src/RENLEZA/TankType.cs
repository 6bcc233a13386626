/*
 * Tank classes plus game-mode choices for single-player and multiplayer play.
 */
namespace RENLEZA
{
    public enum TankType { Light, Medium, Heavy }

    public enum GameType { SinglePlayer, MultiPlayer }

    public enum SingleGameType { Campaign, Survival }

    public enum MultiGameType { Duel, Deathmatch }
}
