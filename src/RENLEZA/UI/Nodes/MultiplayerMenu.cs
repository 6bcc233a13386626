/*
 * A GameMenu subtype that adds no members of its own.
 */
namespace RENLEZA.UI.Nodes {

    public class MultiplayerMenu : GameMenu { }

}
