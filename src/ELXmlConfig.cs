using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// A config read from an XML file. The subclass reads its values in an override of
/// LoadSettingsCompleted with the XPathed readers, which give 0, 0f, false or "" for a missing node.
/// </summary>
public class ELXmlConfig<T> : ELSingleton<T> where T : MonoBehaviour
{
	protected XmlDocument config;

	private MonoBehaviour invokeTarget;
	private string invokeMethod;

	/// <summary>
	/// Loads name (".xml") and then calls LoadSettingsCompleted; the caller's invokeMethod follows
	/// from there.
	/// </summary>
	public void LoadSettings(MonoBehaviour invokeTarget, string invokeMethod, string name, string url)
	{
		this.invokeTarget = invokeTarget;
		this.invokeMethod = invokeMethod;

		ELConfigLoader.Load(this, name, ".xml", url, ParseSettings);
	}

	private void ParseSettings(string text)
	{
		config = new XmlDocument();
		if (text.Length > 0)
		{
			config.LoadXml(text);
		}
		LoadSettingsCompleted();
	}

	/// <summary>
	/// Notifies the caller on a later frame: an override calls this before it has read everything
	/// (ApplicationLiveXmlSettings reads the hints afterwards).
	/// </summary>
	public virtual void LoadSettingsCompleted()
	{
		invokeTarget.Invoke(invokeMethod, 0f);
	}

	public int ElementCount(string xPath)
	{
		return config.SelectNodes(xPath).Count;
	}

	public int IntXPathed(string xPath)
	{
		XmlNode node = config.SelectSingleNode(xPath);
		return node == null ? 0 : Convert.ToInt32(node.Value, CultureInfo.InvariantCulture);
	}

	public float FloatXPathed(string xPath)
	{
		XmlNode node = config.SelectSingleNode(xPath);
		return node == null ? 0f : Convert.ToSingle(node.Value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Only "true", case ignored, gives true.
	/// </summary>
	public bool BoolXPathed(string xPath)
	{
		XmlNode node = config.SelectSingleNode(xPath);
		return node != null && string.Equals(node.Value, "true", StringComparison.OrdinalIgnoreCase);
	}

	public string StringXPathed(string xPath)
	{
		XmlNode node = config.SelectSingleNode(xPath);
		return node == null ? string.Empty : node.Value;
	}
}
