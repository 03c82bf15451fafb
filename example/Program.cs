/*
 * Feeds each line of standard input to the host until input ends or the game quits.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var host = new Host(Console.Out);
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            host.Run(line);
    }
}
