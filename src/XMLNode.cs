/*
 * Treats a hashtable as an XML element whose keys map to child nodes, node lists or strings, and
 * resolves paths through it. A path is split on '>' and walked one step at a time; a key that
 * yields a list makes the next step a numeric index into that list. The typed getters cast the
 * result with as, so they return null when it has another type.
 */
using UnityEngine;
using System.Collections;

public class XMLNode: Hashtable {
	public XMLNodeList GetNodeList(string path)
	{
		return GetObject(path) as XMLNodeList;
	}

	public XMLNode GetNode(string path)
	{
		return GetObject(path) as XMLNode;
	}

	public string GetValue(string path)
	{
		return (GetObject(path) as string);
	}

	private object GetObject(string path)
	{
		string[] xpath = path.Split('>');
		XMLNode currentNode = this;
		XMLNodeList currentNodeList = null;
		bool isList = false;

		for(int i = 0; i < xpath.Length; i ++)
		{
			if(isList)
			{
				// Example: "items>2>name" takes the items list, then its element 2, then that
				// node's name entry. A non-numeric step here throws FormatException.
				currentNode = (XMLNode)currentNodeList[int.Parse(xpath[i])];
				isList = false;
				continue;
			}

			object item = currentNode[xpath[i]];
			if(item is ArrayList)
			{
				currentNodeList = (XMLNodeList)item;
				isList = true;
				continue;
			}

			if(item is XMLNode)
			{
				currentNode = (XMLNode)item;
				continue;
			}

			// A string, or null for a missing key, ends the walk early even if path steps remain.
			return item;
		}

		// A path ending on a list key returns the list itself.
		if(isList)
			return currentNodeList;
		
		return currentNode;
	}
}
