using System;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene; Run steps the frame loop at 50 frames a second.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Clear();
        GlobalValue.VideoAppear = 0;
        Screen.width = 1024;
    }

    protected static GameManager Game => PersistentSingleton<GameManager>.Instance;

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
            Host.Step(0.02f);
    }

    /// <summary>A panel shows its content, its first child.</summary>
    protected static bool Shown(GameObject panel) => panel.transform.GetChild(0).gameObject.activeSelf;
}
