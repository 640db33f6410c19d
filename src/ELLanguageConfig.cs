using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;

/// <summary>
/// The string table, read from an XML file (".xml"):
/// &lt;language&gt;&lt;string id="100"&gt;text&lt;/string&gt;...&lt;/language&gt;.
/// </summary>
public class ELLanguageConfig<T> : ELSingleton<T> where T : MonoBehaviour
{
	/// <summary>
	/// Ids passed by name (LevelItem); the values are the string ids.
	/// </summary>
	public enum eString
	{
		STRING_100 = 100,
		STRING_101 = 101
	}

	private Dictionary<int, string> strings = new Dictionary<int, string>();

	private MonoBehaviour invokeTarget;
	private string invokeMethod;

	public void LoadSettings(MonoBehaviour invokeTarget, string invokeMethod, string name, string url)
	{
		this.invokeTarget = invokeTarget;
		this.invokeMethod = invokeMethod;

		ELConfigLoader.Load(this, name, ".xml", url, ParseSettings);
	}

	private void ParseSettings(string text)
	{
		strings.Clear();
		if (text.Length > 0)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(text);
			foreach (XmlNode node in document.SelectNodes("/language/string"))
			{
				strings[int.Parse(node.Attributes["id"].Value, CultureInfo.InvariantCulture)] = node.InnerText;
			}
		}
		LoadSettingsCompleted();
	}

	/// <summary>
	/// Notifies the caller on a later frame.
	/// </summary>
	public void LoadSettingsCompleted()
	{
		invokeTarget.Invoke(invokeMethod, 0f);
	}

	/// <summary>
	/// The text of that id, or "" when there is none (callers format it and test it against "").
	/// </summary>
	public string GetString(int id)
	{
		string text;
		return strings.TryGetValue(id, out text) ? text : string.Empty;
	}

	public string GetString(eString id)
	{
		return GetString((int)id);
	}

	/// <summary>
	/// Turns \uXXXX escapes (as the file stores emoji) into the characters.
	/// </summary>
	public string DecodeEncodedNonAsciiCharacters(string value)
	{
		return Regex.Replace(value, @"\\u(?<Value>[a-fA-F0-9]{4})", m => ((char)int.Parse(m.Groups["Value"].Value, NumberStyles.HexNumber)).ToString());
	}
}
