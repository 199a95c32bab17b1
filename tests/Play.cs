using System;
using System.IO;
using UnityEngine;

// Shortcuts for the tests: reaching a scene the way a player does, and reading what the game prints.
static class Play
{
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // Fresh game, no saved progress, in the hub after its first frame.
    public static void ToHub()
    {
        Program.Boot();
        PlayerPrefs.DeleteAll();
        Program.Command("press Start");
        Program.Command("");
    }

    // The player walks from the hub's spawn point into Portal1.
    public static void ToLevel1()
    {
        ToHub();
        Program.Command("D 50");
    }

    public static string Output(Action action)
    {
        var output = new StringWriter();
        var standard = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(standard); }
        return output.ToString();
    }
}
