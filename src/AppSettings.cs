/*
 * Reads the AppSettings text resource once, in the static constructor, parses it as XML and caches
 * three build values behind read-only static properties. The lookup runs from body to Build to
 * each setting's own node list. The language read there is kept only if it matches the device's
 * system language; otherwise English is used.
 */
using UnityEngine;
using System.Collections.Generic;


public class AppSettings
{

	#region Vars


	private static bool banner;
	private static string boundle;
	private static SystemLanguage language;


	#endregion


	#region Init


	static AppSettings()
	{
		string path = "AppSettings";
		// Resources.Load returns null for a missing resource, so ToString throws here, the static
		// constructor fails, and every later access to the class fails with it.
		string text = Resources.Load(path).ToString();

		XMLParser parser = new XMLParser();
		XMLNode xmlNodes = parser.Parse(text);

		XMLNodeList body = (XMLNodeList)xmlNodes["body"];


		// Build
		XMLNodeList build = FindNode(body, "Build");

		XMLNodeList bannerNode = FindNode(build, "Banner");
		// bool.Parse ignores case, so True and false both parse; an empty value, which GetValue
		// returns when nothing matches, makes it throw.
		banner = bool.Parse(GetValue(bannerNode, "Banner"));

		XMLNodeList boundleNode = FindNode(build, "BundleIdentifier");
		boundle = GetValue(boundleNode, "BundleIdentifier");

		XMLNodeList langNode = FindNode(build, "Language");
		List<string> langs = new List<string>();
		langs.Add(GetValue(langNode, "Language"));

		language = GetLanguage(langs);
	}


	#endregion


	#region Properties


	public static bool Banner
	{
		get { return banner; }
	}

	public static string Boundle
	{
		get { return boundle; }
	}

	public static SystemLanguage Language
	{
		get { return language; }
	}

	
	#endregion


	#region Methods


	/// <summary>
	/// Returns the key's list from the last child of source that contains the key, or null when
	/// none does; a null result makes the next FindNode or GetValue call throw in its foreach.
	/// </summary>
	static XMLNodeList FindNode(XMLNodeList source, object key)
	{
		XMLNodeList node = null;
		foreach (XMLNode nodes in source)
		{
			if (nodes.ContainsKey(key))
			{
				node = (XMLNodeList)nodes[key];
			}
		}
		return node;
	}

	/// <summary>
	/// Returns the _text of the last node whose _name equals key, or string.Empty when none
	/// matches.
	/// </summary>
	static string GetValue(XMLNodeList source, object key)
	{
		string value = string.Empty;
		foreach (XMLNode node in source)
		{
			if (node["_name"].ToString() == key.ToString())
			{
				value = (node["_text"].ToString());
			}
		}
		return value;
	}

	static SystemLanguage GetLanguage(List<string> langs)
	{
		SystemLanguage language = SystemLanguage.Unknown;
		foreach (string lang in langs)
		{
			// Enum.Parse throws on a name that is not a SystemLanguage member; for example, a list
			// holding only Russian on a German device falls through to English.
			SystemLanguage enumLang = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), lang);
			if (Application.systemLanguage == enumLang)
			{
				language = enumLang;
			}
		}
		if (language != SystemLanguage.Unknown)
		{
			return language;
		}
		else
		{
			return SystemLanguage.English;
		}
	}


	#endregion
}
