using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new run of the game: empty PlayerPrefs, a fresh scene, its first frame run.
public abstract class SceneTest
{
    protected gameController gc;
    GameObject seenStack;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        NewStart();
    }

    // The game started again, as a new process would: what was saved stays.
    protected void NewStart()
    {
        Store.pays = false;
        foreach (var name in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(jumpIapPurcher).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameScene.Start();
        gc = GameScene.Get<gameController>();
    }

    protected static void Run(string script)
    {
        foreach (var line in script.Split('\n')) Commands.Run(line);
    }

    protected static string Output(string script)
    {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { Run(script); }
        finally { Console.SetOut(old); }
        return text.ToString();
    }

    protected void PlayEndless()
    {
        gc.isFirstTourialFinished = true;
        Run("click gameController.playGameBtn");
    }

    // Waits for the next layer, taps `after` frames after it came, and plays one second on.
    // At 50 the bear jumps over the layer and lands once it stopped; at 32 it lands on it moving.
    protected void Jump(int after)
    {
        while (gc.cakeStacks.Count == 0 || gc.cakeStacks[gc.cakeStacks.Count - 1] == seenStack) Engine.Frame();
        seenStack = gc.cakeStacks[gc.cakeStacks.Count - 1];
        for (int i = 0; i < after; i++) Engine.Frame();
        Run("tap\nwait 1");
    }
}
