using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds each scene, runs frames and turns typed lines into button taps,
/// keys and tilt. Starts at SplashScreen or the scene named by the first argument.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "SplashScreen");
        Console.WriteLine("scene " + Engine.scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            string output = Host.Do(line.Trim());
            if (output.Length > 0) Console.WriteLine(output);
        }
    }
}
