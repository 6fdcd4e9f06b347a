using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, with the example's scene layouts.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        SceneManager.sceneLoaded += Scenes.Layout;
    }

    /// <summary>Loads a scene, as from the title, with the State object kept from before.</summary>
    protected static void Load(string scene)
    {
        if (scene != "Title" && GameObject.FindGameObjectWithTag("State") == null) Scenes.State();
        SceneManager.LoadScene(scene);
        Engine.Step(2);
    }

    protected static void Tap(KeyCode key)
    {
        Engine.Press(key);
        Engine.Step();
        Engine.Release(key);
        Engine.Step();
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>Reads a private field, as the inspector shows it.</summary>
    protected static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
