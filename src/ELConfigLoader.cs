using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Gets the text of a config file for ELXmlConfig, ELTxtConfig and ELLanguageConfig. The bundled
/// Resources asset is used unless deploymentSettings.downloadConfigs asks for url + name + extension;
/// a download is cached in persistentDataPath, and a failed one falls back to that cache, else to
/// Resources. The text is always handed on exactly once.
/// </summary>
public static class ELConfigLoader
{
	public static void Load(MonoBehaviour aOwner, string aName, string aExtension, string aUrl, Action<string> aLoaded)
	{
		if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.downloadConfigs)
		{
			string fileUrl = aUrl + aName + aExtension;
			DebugWindow.StaticLog("Downloading: " + fileUrl);
			aOwner.StartCoroutine(WaitForLoad(new WWW(fileUrl), aName, aExtension, aLoaded));
		}
		else
		{
			aLoaded(LoadLocal(aName, aExtension));
		}
	}

	private static IEnumerator WaitForLoad(WWW www, string aName, string aExtension, Action<string> aLoaded)
	{
		yield return www;
		string cachePath = Application.persistentDataPath + "/" + aName + aExtension;
		if (www.error == null)
		{
			DebugWindow.StaticLog("Downloading completed", 15f, 0x00FF00FFu);
			string text = www.text;
			// Cached after the callback, like the level loader, so a failing write cannot stop
			// the loading chain.
			aLoaded(text);
			File.WriteAllText(cachePath, text);
		}
		else
		{
			DebugWindow.StaticLog(www.error, 15f, 0xFF0000FFu);
			if (File.Exists(cachePath))
			{
				DebugWindow.StaticLog("Using cached: " + aName + aExtension);
				aLoaded(File.ReadAllText(cachePath));
			}
			else
			{
				aLoaded(LoadLocal(aName, aExtension));
			}
		}
	}

	/// <summary>
	/// The bundled asset; an empty text (logged) when there is none, so the chain still goes on.
	/// </summary>
	private static string LoadLocal(string aName, string aExtension)
	{
		DebugWindow.StaticLog("Using local: " + aName + aExtension);
		TextAsset textAsset = Resources.Load<TextAsset>(aName);
		if (textAsset == null)
		{
			Debug.LogError("Missing resource: " + aName);
			return string.Empty;
		}
		return textAsset.text;
	}
}
