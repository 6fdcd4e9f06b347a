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
        if (scene != "Title" && GameObject.FindGameObjectWithTag("State") == null)
        {
            Scenes.State();
            Engine.Step();
        }
        SceneManager.LoadScene(scene);
        Engine.Step(2);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static GameObject Player
    {
        get { return GameObject.FindGameObjectWithTag("Player"); }
    }

    protected static CharacterState State
    {
        get { return GameObject.FindGameObjectWithTag("State").GetComponent<CharacterState>(); }
    }

    /// <summary>A copy of the player's shot prefab, as PlayerAction makes it.</summary>
    protected static GameObject Shot(float x = 1)
    {
        return Object.Instantiate(Get<GameObject>(Player.GetComponent<PlayerAction>(), "baster"), new Vector3(x, 0), Quaternion.identity);
    }

    /// <summary>A contact as Unity's physics sends it.</summary>
    protected static void Hit(GameObject target, GameObject other)
    {
        target.SendMessage("OnCollisionEnter", new Collision(other));
    }

    /// <summary>A trigger entry as Unity's physics sends it.</summary>
    protected static void Enter(GameObject target, GameObject other)
    {
        target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    /// <summary>Reads a private field, as the inspector shows it.</summary>
    protected static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
