using System;
using UnityEngine;

/// <summary>
/// Starts the game and plays the commands typed on standard input until it ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            host.Run(line);
        }
        PlayerPrefs.Save();
    }
}
