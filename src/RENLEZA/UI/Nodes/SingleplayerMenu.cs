#pragma warning disable 693

namespace RENLEZA.UI.Nodes {

    /// <summary>
    /// Plain GameMenu subtype with no extra behaviour.
    /// </summary>
    public class SingleplayerMenu : GameMenu { }

}
#pragma warning restore 693
