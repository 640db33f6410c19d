// Stand-in for UnityEngine's Time, Input, KeyCode, Application, PlayerPrefs, Debug, Resources,
// JsonUtility and Screen (Unity cannot be had here). Time is simulated by EngineHost; the data
// folder and PlayerPrefs come from the GAME_DATA_PATH setting; Resources reads Resources/<name>.*
// beside the build output; Debug writes to standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static double s_UnscaledTime;
		internal static float s_TimeScale = 1f;
		internal static int s_FrameCount;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return EngineHost.FrameTime * s_TimeScale; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Reset()
		{
			s_Time = 0;
			s_UnscaledTime = 0;
			s_TimeScale = 1f;
			s_FrameCount = 0;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return s_Down.Contains(key);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		English = 10
	}

	public static class Application
	{
		internal static string s_DataPath;

		public static string persistentDataPath
		{
			get
			{
				EngineSettings.EnsureLoaded();
				Directory.CreateDirectory(s_DataPath);
				return s_DataPath;
			}
		}

		/// <summary>
		/// Fixed values in this stub; Unity takes version and identifier from the player settings
		/// and platform from the device it runs on.
		/// </summary>
		public static string version { get { return "1.0.0"; } }

		public static string identifier { get { return "com.example.wordgame"; } }

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static bool isEditor { get { return false; } }

		public static bool isMobilePlatform { get { return true; } }

		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url)
		{
			// Only logs the URL here; Unity opens it.
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			EngineHost.QuitRequested = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size and dpi in this stub; Unity reports the real screen.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static float dpi { get { return 440f; } }
	}

	/// <summary>
	/// Kept as "key TAB kind TAB value" lines in playerprefs.txt in persistentDataPath.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> s_Values;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		internal static void Reset()
		{
			s_Values = null;
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, object>();
					string path = FilePath;
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3)
							{
								continue;
							}
							string key = Unescape(parts[0]);
							string value = Unescape(parts[2]);
							if (parts[1] == "i")
							{
								s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
							}
							else if (parts[1] == "f")
							{
								s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
							}
							else
							{
								s_Values[key] = value;
							}
						}
					}
				}
				return s_Values;
			}
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(kv.Key)).Append('\t').Append(kind).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Rewrites the whole file on every set in this stub; Unity keeps changes in memory
			// until Save is called or the application quits.
			Save();
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
			Save();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			Save();
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		/// <summary>
		/// The context object is ignored here; Unity uses it to select that object in the editor.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Log(string.Format(format, args));
		}
	}

	public static class Resources
	{
		private static readonly string[] s_TextExtensions = { ".txt", ".xml", ".csv", ".json", ".bytes", ".html", ".htm", ".yaml", ".md" };

		private static string FindFile(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string full = Path.Combine(dir, path.Replace('/', Path.DirectorySeparatorChar));
			string folder = Path.GetDirectoryName(full);
			string stem = Path.GetFileName(full);
			if (!Directory.Exists(folder))
			{
				return null;
			}
			string fallback = null;
			foreach (string file in Directory.GetFiles(folder, stem + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) != stem)
				{
					continue;
				}
				if (Array.IndexOf(s_TextExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
				{
					return file;
				}
				fallback = fallback ?? file;
			}
			return fallback;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object))
			{
				string file = FindFile(path);
				if (file == null)
				{
					return null;
				}
				byte[] bytes = File.ReadAllBytes(file);
				TextAsset asset = new TextAsset(bytes);
				asset.name = Path.GetFileName(path);
				return asset;
			}
			if (systemTypeInstance == typeof(GameObject))
			{
				GameObject go = EngineScene.NewAsset(Path.GetFileName(path));
				return go;
			}
			// Component types give null in this stub; Unity returns that component from the root
			// of the loaded prefab.
			if (typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				return null;
			}
			Object blank = EngineScene.NewBlankAsset(systemTypeInstance, Path.GetFileName(path));
			return blank;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		/// <summary>
		/// Every live scene object of the type, inactive ones included (prefab stand-ins excluded).
		/// </summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in EngineScene.FindAll(typeof(T), true))
			{
				list.Add((T)o);
			}
			return list.ToArray();
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class JsonUtility
	{
		/// <summary>
		/// System.Text.Json with IncludeFields reads and writes public fields and public
		/// properties, while Unity's JsonUtility takes public and SerializeField fields and no
		/// properties.
		/// </summary>
		private static readonly System.Text.Json.JsonSerializerOptions s_Options = new System.Text.Json.JsonSerializerOptions
		{
			IncludeFields = true
		};

		public static T FromJson<T>(string json)
		{
			return System.Text.Json.JsonSerializer.Deserialize<T>(json, s_Options);
		}

		public static string ToJson(object obj)
		{
			return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
		}
	}
}
