// The host program: starts the game at its ApplicationScene and reads the player's commands from
// standard input, one a line (see README.md).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".pin-puzzle"));
        }
        Host.Start();
        Host.Wait(Host.Frame);
        Console.WriteLine(Host.Status());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Host.Run(line));
        }
        if (!Engine.QuitRequested)
        {
            // The input's end closes the game, as a player quitting it does (the saved data is written).
            Application.Quit();
        }
    }
}
