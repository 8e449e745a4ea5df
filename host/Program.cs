// The start: registers the scenes, opens the first one and runs the command loop on standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Config.bundleVersion = typeof(Program).Assembly.GetName().Version.ToString(3);
        Scenes.Register();
        Engine.Loading += name => Console.WriteLine("[scene] " + name);
        Engine.LoadScene(Config.SCENSE_MENU_GAME);
        Engine.Step();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}
