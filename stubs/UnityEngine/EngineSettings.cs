// Stand-in for the Unity player's configuration (Unity cannot be had here): the settings read from
// the environment: GAME_DATA_PATH (Application.persistentDataPath, default <working dir>/save),
// GAME_URL_MAP (";"-separated "prefix=replacement" pairs applied to every WWW/UnityWebRequest URL,
// longest prefix wins) and GAME_HTTP_TIMEOUT (seconds, default 10).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	internal static class EngineSettings
	{
		private static bool s_Loaded;
		private static readonly List<KeyValuePair<string, string>> s_UrlMap = new List<KeyValuePair<string, string>>();
		internal static int HttpTimeoutSeconds = 10;

		internal static void EnsureLoaded()
		{
			if (!s_Loaded)
			{
				Load();
			}
		}

		internal static void Load()
		{
			s_Loaded = true;
			string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
			if (string.IsNullOrEmpty(path))
			{
				path = Path.Combine(Directory.GetCurrentDirectory(), "save");
			}
			Application.s_DataPath = Path.GetFullPath(path);
			s_UrlMap.Clear();
			string map = Environment.GetEnvironmentVariable("GAME_URL_MAP");
			if (!string.IsNullOrEmpty(map))
			{
				foreach (string pair in map.Split(';'))
				{
					int eq = pair.IndexOf('=');
					if (eq > 0)
					{
						s_UrlMap.Add(new KeyValuePair<string, string>(pair.Substring(0, eq).Trim(), pair.Substring(eq + 1).Trim()));
					}
				}
			}
			string timeout = Environment.GetEnvironmentVariable("GAME_HTTP_TIMEOUT");
			HttpTimeoutSeconds = int.TryParse(timeout, out int seconds) && seconds > 0 ? seconds : 10;
		}

		internal static string MapUrl(string url)
		{
			EnsureLoaded();
			string bestPrefix = null;
			string bestReplacement = null;
			foreach (KeyValuePair<string, string> kv in s_UrlMap)
			{
				if (url.StartsWith(kv.Key, StringComparison.Ordinal) && (bestPrefix == null || kv.Key.Length > bestPrefix.Length))
				{
					bestPrefix = kv.Key;
					bestReplacement = kv.Value;
				}
			}
			return bestPrefix == null ? url : bestReplacement + url.Substring(bestPrefix.Length);
		}
	}
}
