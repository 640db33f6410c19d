// The engine player's part, and no more: creates the first scene object (ApplicationController),
// runs frames, and plays the lines typed on standard input:
//   <Object> <Method> [args]   a message by name (a scene button or a clip's event), e.g. MenuWindow PlayButton
//   click <Object>             a tap: pointer down, up and click on the object
//   drag <Object> <Object>...  press the first, move over the others, release on the last (the letter wheel)
//   show <Object>              print the texts the object and its active children display: path = text
//   <Object>#N                 in any line: the N-th (from 0) active object of that name or path
//   key <KeyCode>              a key press, e.g. key Escape
//   wait <seconds>             let the game run
//   pause | resume | quit      the application goes to the background, comes back, or quits
// It prints the game's log and, whenever they change, the windows and pop-ups that are open.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	private static string lastOpen = "";

	public static int Main(string[] args)
	{
		string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080";
		if (Environment.GetEnvironmentVariable("GAME_URL_MAP") == null)
		{
			Environment.SetEnvironmentVariable("GAME_URL_MAP", "https://od-api.oxforddictionaries.com:443=" + server + ";https://graph.facebook.com=" + server);
		}
		EngineHost.Reset();
		Boot(server);
		EngineHost.Run(3f);
		PrintOpen();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			if (!Play(words))
			{
				Console.WriteLine("? " + line.Trim());
			}
			EngineHost.Run(0.2f);
			PrintOpen();
		}
		EngineHost.Quit();
		EngineHost.Run(0.2f);
		return 0;
	}

	/// <summary>
	/// The scene: the controller, with the sync server's address and the build's debug flags
	/// (GAME_DEBUG=1) that the Inspector would hold.
	/// </summary>
	public static ApplicationController Boot(string aServer)
	{
		ApplicationController controller = new GameObject("ApplicationController").AddComponent<ApplicationController>();
		DeploymentSettings settings = ELSingleton<ApplicationSettings>.Instance.deploymentSettingsLive;
		settings.fbSync = aServer;
		settings.debug = settings.debugWindow = Environment.GetEnvironmentVariable("GAME_DEBUG") == "1";
		return controller;
	}

	public static bool Play(string[] words)
	{
		switch (words[0])
		{
		case "wait":
			EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			return true;
		case "key":
			EngineHost.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			return true;
		case "click":
			GameObject target = EngineHost.Find(words[1]);
			if (target == null)
			{
				return false;
			}
			EngineHost.PointerDown(target);
			EngineHost.PointerUp(target);
			EngineHost.PointerClick(target);
			return true;
		case "show":
			GameObject shown = EngineHost.Find(words[1]);
			if (shown == null)
			{
				return false;
			}
			foreach (UnityEngine.UI.Text text in shown.GetComponentsInChildren<UnityEngine.UI.Text>())
			{
				Console.WriteLine(EngineHost.Path(text.gameObject) + " = " + text.text);
			}
			return true;
		case "drag":
			List<GameObject> path = words.Skip(1).Select(EngineHost.Find).ToList();
			if (path.Count == 0 || path.Any(o => o == null))
			{
				return false;
			}
			EngineHost.PointerDown(path[0]);
			foreach (GameObject o in path.Skip(1))
			{
				EngineHost.Frame();
				EngineHost.PointerEnter(o);
			}
			EngineHost.Frame();
			EngineHost.PointerUp(path[path.Count - 1]);
			return true;
		case "pause":
			EngineHost.Pause(true);
			return true;
		case "resume":
			EngineHost.Pause(false);
			return true;
		case "quit":
			EngineHost.Quit();
			return true;
		default:
			return words.Length >= 2 && EngineHost.Send(words[0], words[1], words.Skip(2).Select(Argument).ToArray());
		}
	}

	private static object Argument(string aWord)
	{
		int i;
		float f;
		bool b;
		if (int.TryParse(aWord, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
		{
			return i;
		}
		if (float.TryParse(aWord, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
		{
			return f;
		}
		if (bool.TryParse(aWord, out b))
		{
			return b;
		}
		return aWord;
	}

	/// <summary>
	/// The windows and pop-ups open now: live objects whose component derives from ELWindow.
	/// </summary>
	public static List<string> OpenWindows()
	{
		return EngineHost.Objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.GetComponents<MonoBehaviour>())
			.Where(c => c != null && c.isActiveAndEnabled && IsWindow(c.GetType()))
			.Select(c => c.GetType().Name).Distinct().OrderBy(n => n).ToList();
	}

	private static bool IsWindow(Type aType)
	{
		for (Type t = aType; t != null; t = t.BaseType)
		{
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ELWindow<>))
			{
				return true;
			}
		}
		return false;
	}

	private static void PrintOpen()
	{
		string open = string.Join(", ", OpenWindows());
		if (open != lastOpen)
		{
			lastOpen = open;
			Console.WriteLine("[open] " + open);
		}
	}
}
