// The start: plays the engine's part for the game's scripts. It registers and loads the scenes,
// runs frames at 60 a second, and turns each line typed on standard input into the player's input.
// It ends at the end of input or when the game quits; it fails when a command or a script failed.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Application.LoadLevelAsync(0);
Host.Step(Commands.Frame);
int failed = 0;
string line;
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        Commands.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("cannot " + line + ": " + e.Message);
        failed++;
    }
}
return failed + Host.Errors.Count > 0 ? 1 : 0;
