using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with a main camera at the origin.
public abstract class GameTest
{
    protected GameTest()
    {
        // Host is static and shared by all tests, so it is reset here. The assembly attribute
        // above keeps the tests from running in parallel.
        Host.Reset();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // Kept across loads so Camera.main still finds it after every Load.
        Object.DontDestroyOnLoad(camera);
    }

    protected static GameObject At(string name, float x, float y, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        // Position is set before deactivating, so an inactive object already sits where the test
        // wants it.
        go.SetActive(active);
        return go;
    }

    // Buttons with colliders, side by side on the screen.
    protected static void Buttons(params string[] names)
    {
        // Eight to a row: x runs -7, -5, and so on up to 7. The ninth button (i 8) starts a new
        // row at (-7, -2).
        for (var i = 0; i < names.Length; i++) At(names[i], -7 + i % 8 * 2, -4 + i / 8 * 2).AddComponent<BoxCollider2D>();
    }

    // As the scene's inspector does: each empty TextMesh, GameObject or AudioClip field gets one of its name.
    protected static T Wire<T>(T script)
    {
        foreach (var f in typeof(T).GetFields())
            if (f.GetValue(script) is null)
            {
                if (f.FieldType == typeof(AudioClip)) f.SetValue(script, Clip(f.Name));
                if (f.FieldType == typeof(GameObject)) f.SetValue(script, new GameObject(f.Name));
                if (f.FieldType == typeof(TextMesh)) f.SetValue(script, new GameObject(f.Name).AddComponent<TextMesh>());
            }
        return script;
    }

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Host.Frame();
        Host.Frame();
    }

    // The objects every scene keeps, as the game's first scene makes them.
    protected static T Keep<T>() where T : MonoBehaviour, new()
    {
        var go = new GameObject(typeof(T).Name);
        Object.DontDestroyOnLoad(go);
        // Sounds plays through GetComponent<AudioSource>(), which throws without one.
        if (typeof(T) == typeof(Sounds)) go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    protected static IAPPersistentObject Store(string appstore)
    {
        PlayerPrefs.SetString("appstore", appstore);
        var iap = Keep<IAPPersistentObject>();
        // Both stores share one array; index 0 is "removeads", the product TryToPurchaseProduct 0
        // buys.
        iap.googleIABProductIDs = iap.amazonProductIDs = new[] { "removeads", "5000wrongwaydodge" };
        return iap;
    }

    /// <summary>
    /// Length 1 s: the AudioDestroy test expects the sound object alive at 0.6 s and gone by 1.1 s.
    /// </summary>
    protected static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    protected static bool Logged(params string[] lines) => lines.All(Host.Log.Contains);
}
