using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game in scene 1 (argument "mobile": the touch build) and runs the commands read from
/// standard input, one a line, printing the trace as it goes. PlayerPrefs are kept in a file in the home folder.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Engine.Trace = Console.Out;
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".forest-run-prefs");
        Host.Start(Array.IndexOf(args, "mobile") >= 0, prefs);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string answer = Host.Run(line);
            if (answer != null) Console.WriteLine(answer);
        }
    }
}
