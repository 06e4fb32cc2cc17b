// Starts the stand-in for the game's web servers beside the player, then plays the game from standard input.
using System;
using UnityEngine;

GameServers servers = new GameServers (new Uri (WWW.server).Port);
Player player = new Player ();
player.show ();
string command;
while (!Application.quit && (command = Console.ReadLine ()) != null)
	player.run (command);
Application.Quit ();	// the end of input quits as Unity's quit does
servers.Stop ();
