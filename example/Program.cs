// The start: does Unity's part for the menu scene and reads commands, one a line, from standard
// input until its end or until the game quits.
// Usage: dotnet run --project example [-- [--prefs FILE] [--device MODEL]]
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
            {
                Engine.PlayerPrefsPath = args[i + 1];
            }
            else if (args[i] == "--device")
            {
                Engine.DeviceModel = args[i + 1];
            }
        }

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
