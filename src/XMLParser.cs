using System.Xml;

/// <summary>
/// Reads XML into XMLNodes: "_name", "_text", "@attribute" and, per child tag, an XMLNodeList.
/// The root node holds the document element under its tag.
/// </summary>
public class XMLParser
{
    public XMLNode Parse(string text)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text);
        XMLNode root = new XMLNode();
        AddElement(root, doc.DocumentElement);
        return root;
    }

    void AddElement(XMLNode parent, XmlElement element)
    {
        XMLNode node = new XMLNode();
        node["_name"] = element.Name;
        node["_text"] = element.InnerText.Trim();
        foreach (XmlAttribute attribute in element.Attributes)
        {
            node["@" + attribute.Name] = attribute.Value;
        }
        foreach (XmlNode child in element.ChildNodes)
        {
            if (child is XmlElement) AddElement(node, (XmlElement)child);
        }

        XMLNodeList list = parent[element.Name] as XMLNodeList;
        if (list == null)
        {
            list = new XMLNodeList();
            parent[element.Name] = list;
        }
        list.Push(node);
    }
}
