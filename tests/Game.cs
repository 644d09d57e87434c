using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: the engine is reset, the scenes built, and commands typed.
/// Everything the game prints is kept in Output.
/// </summary>
static class Game
{
    public static StringWriter Output;

    public static void Start(int seed = 1)
    {
        Output = new StringWriter();
        Console.SetOut(Output);
        UnityEngine.Random.InitState(seed);
        Program.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    public static string Look()
    {
        int from = Output.GetStringBuilder().Length;
        Program.Run("look");
        return Output.ToString().Substring(from);
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>Moves the pointer onto a world object, as seen by the main camera.</summary>
    public static void Point(string name)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
        Do($"mouse {p.x} {p.y}");
    }

    public static void NoErrors() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors.Select(e => e.ToString())));
}
