using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with a main camera at the origin.
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        Object.DontDestroyOnLoad(camera);
    }

    protected static GameObject At(string name, float x, float y, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    protected static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

    protected static bool Logged(string line) => Host.Log.Contains(line);
}
