/*
 * Builds a test game. It resets the engine, sends its output to Log, fixes the random seed and
 * points the save path at a new temp folder. It then starts the player and, unless toPet is false,
 * taps at (240, 400) and waits half a second. The lookup properties find live objects by name each
 * time they are read. Private reads and writes non-public instance fields through reflection.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the player's own scenes, with a fixed frame time and its own save folder.</summary>
public class Game
{
    public readonly Player Player = new Player { FrameTime = 0.05f };
    public readonly StringWriter Log = new StringWriter();

    public Game(string saveFolder = null, bool toPet = true)
    {
        Engine.Reset();
        Engine.Out = Log;
        UnityEngine.Random.seed = 7;
        Application.persistentDataPath = saveFolder ?? NewFolder();
        Player.Start();
        Player.Frame(new Touch[0]);
        if (!toPet) return;
        Player.TapAt(240, 400);
        Player.Wait(0.5f);
    }

    public bool WaitFor(Func<bool> done, float seconds)
    {
        // Steps 0.05 s at a time until done holds or the time runs out, then checks done once
        // more. The result tells whether the condition held at the end.
        for (float t = 0; t < seconds && !done(); t += 0.05f) Player.Wait(0.05f);
        return done();
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "qqpet-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public DataContraler Data { get { return GameObject.Find("DataContraler").GetComponent<DataContraler>(); } }
    public PetMotionContral Pet { get { return GameObject.Find("PetObject").GetComponent<PetMotionContral>(); } }
    public InputContral Input { get { return GameObject.Find("GameInput").GetComponent<InputContral>(); } }
    public static string Text(string name) { return GameObject.Find(name).GetComponent<SpriteText>().Text; }
    public static string Mesh(string tagOrName)
    {
        // Tries a tag first and then a name; both lookups skip inactive objects.
        GameObject go = GameObject.FindWithTag(tagOrName) ?? GameObject.Find(tagOrName);
        return go.GetComponent<TextMesh>().text;
    }
    public string Shown()
    {
        StringWriter o = new StringWriter();
        Player.Show(o);
        return o.ToString();
    }
}

public static class Private
{
    public static void Set(object target, string field, object value)
    {
        // GetField finds only non-public fields here, so a wrong or public field name gives null
        // and throws NullReferenceException.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }
    public static object Get(object target, string field)
    {
        return target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
    }
}
