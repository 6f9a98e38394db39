using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine (a new persistentDataPath, no objects, no Java calls) with
/// the example's levels registered and its web stand-in serving example/data.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter serverLog = new StringWriter();
	protected readonly Host host;

	protected GameTest()
	{
		Player.Reset();
		// GlobalVariables is a plain singleton that outlives the engine's reset.
		typeof(GlobalVariables).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		host = new Host(serverLog);
	}

	public virtual void Dispose() { host.Dispose(); }

	protected static void Run(float seconds) { Player.Run(seconds, Host.Frame); }

	/// <summary>The Java calls made so far, as "class.method(args)".</summary>
	protected static List<string> Calls() { return Player.JavaCalls.Select(c => c.ToString()).ToList(); }

	protected string ServerLog() { lock (serverLog) return serverLog.ToString(); }

	/// <summary>The engine logged no exception from the game's code.</summary>
	protected static void NoExceptions() { Assert.Empty(Player.Exceptions.Select(e => e.ToString())); }
}
