// Boots the game the way example/Program.cs does (the same Boot and the same typed lines), on a
// save folder of its own, with the stand-in servers on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameDriver : IDisposable
{
	private static Servers.StandInServer server;
	private readonly StringWriter log = new StringWriter();
	private readonly TextWriter console = Console.Out;

	public string DataPath { get; private set; }

	public static Servers.StandInServer Server
	{
		get
		{
			if (server == null)
			{
				server = new Servers.StandInServer();
				server.Start(0);
			}
			return server;
		}
	}

	public GameDriver(string aDataPath = null)
	{
		DataPath = aDataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Console.SetOut(log);
		Start();
	}

	/// <summary>
	/// A new start of the program on the same save folder: the engine, the process-wide state of the
	/// game and of the SDK stand-ins begin anew.
	/// </summary>
	public void Start()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable("GAME_URL_MAP", "https://od-api.oxforddictionaries.com:443=" + Server.BaseUrl + ";https://graph.facebook.com=" + Server.BaseUrl);
		EngineHost.Reset();
		foreach (string name in new[] { "m_StoreController", "m_StoreExtensionProvider" })
		{
			typeof(IapManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
		FB.LogOut();
		StandInStore.PaysPurchases = false;
		Program.Boot(Server.BaseUrl);
		EngineHost.Run(3f);
	}

	public string Log
	{
		get { return log.ToString(); }
	}

	/// <summary>
	/// Plays typed lines as the example reads them, each followed by 0.2 s of game time.
	/// </summary>
	public void Do(params string[] aLines)
	{
		foreach (string line in aLines)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (!Program.Play(words))
			{
				throw new InvalidOperationException("not played: " + line);
			}
			EngineHost.Run(0.2f);
		}
	}

	/// <summary>
	/// Spells the word on the wheel: a drag over its letters, each wheel letter used once.
	/// </summary>
	public void Spell(string aWord)
	{
		StumpLetter[] letters = GameWindow.Instance.stump.GetComponentsInChildren<StumpLetter>();
		List<string> path = new List<string>();
		foreach (char c in aWord.ToUpperInvariant())
		{
			path.Add(EngineHost.Path(letters.First(l => l.Letter == c.ToString() && !path.Contains(EngineHost.Path(l.gameObject))).gameObject));
		}
		Do("drag " + string.Join(" ", path));
	}

	/// <summary>
	/// The transition clip's two events: the curtain has covered the screen, then it has gone.
	/// </summary>
	public void Transition()
	{
		Do("TransitionWindow ShowWindowAction", "TransitionWindow HideWindowAction");
	}

	public void Wait(float aSeconds)
	{
		EngineHost.Run(aSeconds);
	}

	/// <summary>
	/// The coins a window's counter shows.
	/// </summary>
	public static string Counter(ScoreButton aCounter)
	{
		return aCounter.text.GetComponent<UnityEngine.UI.Text>().text;
	}

	public List<string> Open
	{
		get { return Program.OpenWindows(); }
	}

	public void Dispose()
	{
		Console.SetOut(console);
		EngineHost.Reset();
		try
		{
			Directory.Delete(DataPath, true);
		}
		catch (IOException)
		{
		}
	}
}
