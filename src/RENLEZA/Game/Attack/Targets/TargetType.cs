/*
 * Kinds of target and the two target-switching choices.
 */
namespace RENLEZA.Game.Attack.Targets
{
    public enum TargetType { Tank, Base }

    public enum ChangeTarget { KeepCurrent, ChangeToBetter }
}
