using System;
using System.IO;
using UnityEngine;

// The engine's state is static: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game on a temporary prefs file and types commands into the host, as a player would.
/// </summary>
sealed class Game : IDisposable
{
	public readonly string Prefs = Path.GetTempFileName();

	public Game(int seed = 4)
	{
		UnityEngine.Random.seed = seed;
		Start();
	}

	public string Start() { return Capture(() => Host.Start(Prefs)); }

	public string Do(params string[] commands) { return Capture(() => { foreach (string c in commands) Host.Command(c); }); }

	// From the menu into play: Play fades for a second, then Ingame loads.
	public string Play() { return Do("wait 0.1", "click Play", "wait 1.04"); }

	public init Init { get { return GameObject.Find("init").GetComponent<init>(); } }
	public NinjaMovementScript Ninja { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<NinjaMovementScript>(); } }
	public MainEventsLog Events { get { return GameObject.FindGameObjectWithTag("MainEventLog").GetComponent<MainEventsLog>(); } }

	static string Capture(Action act)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { act(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	public void Dispose() { File.Delete(Prefs); }
}
