// The start: plays the engine's part for the game's scenes and prints what happens.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.WriteLine("== Level: the ring chain");
        var level = new Level();
        EngineHost.Frame();
        foreach (var ring in level.ring)
        {
            level.Enter(ring);
            Console.WriteLine($"through {ring.name}: ring sound {(level.soundManager.ringSound.isPlaying ? "plays" : "silent")}, "
                + $"objectives {ObjectivesManager.objectiveCounter}, showing: {Showing(level.ring.Append(level.checkpoint))}");
        }
    }

    static string Showing(System.Collections.Generic.IEnumerable<GameObject> objects) =>
        string.Join(", ", objects.Where(o => o.activeSelf).Select(o => o.name).DefaultIfEmpty("none"));
}
