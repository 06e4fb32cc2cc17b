using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]	// the game's state is static

// each test plays in a folder of its own, with the log captured and the game's servers pointed at a loopback port
public class Game : IDisposable
{
	protected StringWriter log = new StringWriter ();
	protected GameServers servers;
	readonly string folder = Directory.CreateTempSubdirectory ().FullName;
	readonly int port;

	public Game ()
	{
		Console.SetOut (log);
		Directory.SetCurrentDirectory (folder);
		TcpListener free = new TcpListener (IPAddress.Loopback, 0);
		free.Start ();
		port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop ();
		Environment.SetEnvironmentVariable ("GAME_SERVER", "http://127.0.0.1:" + port);
	}

	protected static long now {
		get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds (); }
	}

	// starts the player on the stored PlayerPrefs given, one key=value a line
	protected Player play (string prefs = "")
	{
		File.WriteAllText ("PlayerPrefs.txt", prefs);
		return new Player ();
	}

	protected Player open (string scene, string prefs = "")
	{
		Player player = play (prefs);
		SceneManager.LoadScene (scene);
		player.runFrames ();
		return player;
	}

	protected GameServers serve ()
	{
		return servers = new GameServers (port);
	}

	public void Dispose ()
	{
		if (servers != null)
			servers.Stop ();
		GameManager.enableMASiap = false;
		Directory.SetCurrentDirectory (Path.GetTempPath ());
		Directory.Delete (folder, true);
	}
}
