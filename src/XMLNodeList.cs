using System.Collections;

public class XMLNodeList : ArrayList
{
	/// <summary>
	/// Removes and returns the last node, and throws when the list is empty.
	/// </summary>
	public XMLNode Pop()
	{
		XMLNode XMLNode = null;
		XMLNode = (XMLNode)this[base.Count - 1];
		base.Remove(XMLNode);
		return XMLNode;
	}
	public int Push(XMLNode item)
	{
		base.Add(item);
		// Returns the new count, not the index of the added node.
		return base.Count;
	}
}
