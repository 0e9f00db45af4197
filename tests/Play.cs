using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh folder for the player's files, the log captured, and commands typed
/// into the example host as a user would.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();
	protected readonly string dir = Directory.CreateTempSubdirectory().FullName;

	protected Play ()
	{
		Console.SetOut(log);
		Application.persistentDataPath = dir;
		Application.dataPath = dir + "/Data";
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	protected string Log { get { return log.ToString(); } }

	protected static void Type (params string[] lines)
	{
		foreach (string line in lines) Program.Command(line);
	}

	protected static T Find<T> (string name) { return GameObject.Find(name).GetComponent<T>(); }

	public void Dispose ()
	{
		Console.SetOut(console);
		Directory.Delete(dir, true);
	}
}
