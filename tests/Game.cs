using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example's host, as a player does from its start command.</summary>
static class Game
{
	public static string Folder;
	public static StringWriter Log;

	/// <summary>Starts the program afresh in a data folder, with what a new process starts with.</summary>
	public static string Launch(string folder = null, int seed = 1)
	{
		Movement.highscore = 0;
		MusicButtons.IsPlaying = false;
		Engine.QuitRequested = false;
		UnityEngine.Random.InitState(seed);
		Log = new StringWriter();
		System.Console.SetError(Log);
		Folder = folder ?? Directory.CreateTempSubdirectory().FullName;
		Host.Start(Folder);
		return Host.Status();
	}

	/// <summary>From the menu into the game, past the camera's fly-in.</summary>
	public static string Play(string folder = null, int seed = 1)
	{
		Launch(folder, seed);
		return Do("click start", "frames 250");
	}

	public static string Do(params string[] commands)
	{
		string screen = null;
		foreach (string command in commands) screen = Host.Run(command);
		return screen;
	}

	public static string Saved(string file)
	{
		return File.ReadAllText(Path.Combine(Folder, file));
	}

	public static GameObject[] Showing(string tag)
	{
		return Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}
}
