using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests load the example's scenes and type the example's commands at them.
/// </summary>
public abstract class SceneTest
{
    protected static readonly Color White = new Color(1, 1, 1);
    protected static readonly Color Gold = new Color(1, 0.8f, 0);

    protected static void Load(string scene, params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        Scenes.RestartPrefs = false;
        Scenes.Money = 0;
        Input.mouseButtons[0] = false;
        Host.Load(scene);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    protected static GameObject Object(string name)
    {
        return GameObject.scene.Single(go => go.name == name);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Object(name).GetComponent<T>();
    }
}
