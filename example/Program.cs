// The start: does Unity's part for the menu scene and reads commands, one a line, from standard
// input until its end or until the game quits. Usage: dotnet run --project example [-- --prefs FILE]
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Engine.PlayerPrefsPath = args.Length > 1 && args[0] == "--prefs" ? args[1] : "PlayerPrefs.json";

        Host host = new Host();
        host.Start();
        Console.Write(host.Show());

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            host.Execute(line);
        }

        Engine.Quit();
        return 0;
    }
}
