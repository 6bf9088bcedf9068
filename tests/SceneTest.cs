using System;
using InfiniteRunner.Game;
using UnityEngine;
using Xunit;

// The tests share the engine's static state: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as the game does: its statics new, empty PlayerPrefs, a fresh scene that has run its first frame.
public abstract class SceneTest
{
    protected Scene scene;

    protected SceneTest()
    {
        // Statics survive between tests, so they go back to their start values here.
        DataManager.numberForTriggerInShop = 0;
        GameManager.yesButtonForRevive = false;
        PlayerPrefs.DeleteAll();
        LoadScene();
    }

    protected void LoadScene()
    {
        scene = new Scene();
        Run(0.1f);
    }

    protected static void Run(float seconds)
    {
        // Rounding keeps float error in seconds / 0.1 from adding or losing a frame.
        for (int i = 0; i < Math.Round(seconds / 0.1f); i++)
        {
            Engine.Frame(0.1f);
        }
    }
}
