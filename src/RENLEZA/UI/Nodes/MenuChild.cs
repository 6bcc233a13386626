/*
 * A MenuNode subtype that adds no members of its own.
 */
namespace RENLEZA.UI.Nodes {

    public class MenuChild : MenuNode { }

}
