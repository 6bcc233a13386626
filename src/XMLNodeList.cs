/*
 * An ArrayList of XMLNode used as a stack: Push appends and returns the new count, and Pop takes
 * off the last item.
 */
using System.Collections;

public class XMLNodeList : ArrayList
{
	public XMLNode Pop()
	{
		XMLNode node = (XMLNode)this[Count - 1];
		Remove(node);
		return node;
	}
	public int Push(XMLNode item)
	{
		Add(item);
		return Count;
	}
}
