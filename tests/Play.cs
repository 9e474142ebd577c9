using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's scene and frame loop are static, as the engine's are: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's host on its scene, as a user types to it.</summary>
public class Play {
    public readonly StringWriter Output = new StringWriter();
    public readonly Host Host;

    public Play() => Host = new Host(Output);

    public SolarScene Scene => Host.Scene;

    public Play Run(params string[] commands) {
        foreach (string command in commands) {
            Host.Run(command);
        }
        return this;
    }

    /// <summary>A click where the object is seen on the screen.</summary>
    public Play ClickOn(Transform target) {
        Vector3 point = Camera.main.WorldToScreenPoint(target.position);
        return Run($"click {point.x} {point.y}");
    }

    public float Depth(Transform target) => Camera.main.WorldToScreenPoint(target.position).z;

    /// <summary>What the scripts log to the console while the commands run.</summary>
    public string Log(Action action) {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try {
            action();
        } finally {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static T Get<T>(object target, string field) => (T)SolarScene.Get(target, field);
}
