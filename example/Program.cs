// The start: does the host's part, loads the boot scene, then plays typed commands, one a line, printing the
// game's state after each.
using System;
using UnityEngine;

Scenes.Install();
Application.LoadLevel(0);
Engine.Frame(0.02f);
Console.WriteLine(Scenes.Status());
string command;
while ((command = Console.ReadLine()) != null)
{
	Scenes.Run(command);
	Console.WriteLine(Scenes.Status());
}
