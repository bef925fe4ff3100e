// Stand-in for the engine's scene loading: the host registers the code that builds each scene
// under its build index, in place of the engine's scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
    static int? pending;

    public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

    // During a frame the scene is loaded at its end; outside one, at once
    public static void LoadScene(int sceneBuildIndex)
    {
        pending = sceneBuildIndex;
        if (!PlayerLoop.running)
        {
            LoadPending();
        }
    }

    internal static void LoadPending()
    {
        if (pending is int index)
        {
            pending = null;
            Array.ForEach(GameObject.all.ToArray(), g => g.DestroyNow());
            scenes[index]();
        }
    }
}
