using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scene into an empty world, as the program does, and drives it.
static class World
{
    public static void Load()
    {
        Engine.Clear();
        // The game's static state lives as long as the process; a new scene starts from its defaults.
        typeof(MenuManager).GetField("_gm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        MenuManager.stringToEdit = "empty";
        GameManager.Points = GameManager.StartMass;
        PlaneController.White = true;
        PlaneController.ThemeColour = Color.white;
        Scene.Build();
        Engine.Step();
    }

    public static void Run(int frames = 1)
    {
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    // Types the nickname and presses Start, as the menu does, without running a frame.
    public static void Start(string name = "Bob")
    {
        MenuManager.I.Value.value = name;
        MenuManager.I.OnChange();
        MenuManager.I.StartGame();
    }

    public static List<BallController> Balls => Program.Find<BallController>(PlayerBodyControl.I.transform);

    // A ball of the player's of exactly this mass, the score in step, standing still at the origin.
    public static BallController Ball(int mass)
    {
        var ball = Balls[0];
        GameManager.Points += mass - ball.Mass;
        ball.Feed(mass - ball.Mass);
        ball.transform.localPosition = Vector3.zero;
        return ball;
    }

    public static BallController Bot => Program.Find<BallController>(BotCreator.I.transform)[0];

    // Holds the stick one frame in a direction, which the next split or shot follows, then lets go.
    public static void Face(float x, float y)
    {
        Scene.Stick.Hold(new Vector2(x, y));
        Run();
        Scene.Stick.Release();
    }

    public static string Output(Action action)
    {
        var was = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { action(); } finally { Console.SetOut(was); }
        return text.ToString();
    }
}
