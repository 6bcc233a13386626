#pragma warning disable 693

namespace RENLEZA.UI.Nodes {

    /// <summary>
    /// Plain node type with no behaviour beyond MenuNode.
    /// </summary>
    public class MenuChild : MenuNode { }

}
#pragma warning restore 693
