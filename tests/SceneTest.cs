using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty world, as a fresh game would, builds its scene's objects in code
/// and runs frames of 0.02 s on the stand-in. loads records every scene that is loaded.
/// </summary>
public abstract class SceneTest
{
    protected readonly List<int> loads = new List<int>();

    protected SceneTest()
    {
        PlayerLoop.Reset();
        foreach (Type type in new[] { typeof(DifficultyMenu), typeof(inGameTime) })
        {
            type.GetField("difficulty", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        }
        SceneManager.sceneLoaded += (scene, mode) => loads.Add(scene.buildIndex);
    }

    protected static GameObject Make(string name, float x = 0f, float y = 0f, float z = 0f, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    protected static GameObject Hidden(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// Gives each named GameObject or Transform field of the script an object of that name, the
    /// n-th at x = spacing * n.
    /// </summary>
    protected static void Wire(MonoBehaviour script, float spacing, params string[] fields)
    {
        for (int i = 0; i < fields.Length; i++)
        {
            FieldInfo field = script.GetType().GetField(fields[i]);
            GameObject gameObject = Make(fields[i], spacing * i);
            field.SetValue(script, field.FieldType == typeof(Transform) ? gameObject.transform : gameObject);
        }
    }

    protected static T Add<T>(string name = "Object") where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// A cube of the given size on a layer; zones are triggers, walls and player boxes are not.
    /// </summary>
    protected static GameObject Box(float x, float y, float z, float size, int layer = 0, string tag = "Untagged", bool trigger = false, Transform parent = null)
    {
        GameObject gameObject = Make(tag, x, y, z, parent);
        gameObject.layer = layer;
        gameObject.tag = tag;
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = trigger;
        return gameObject;
    }

    /// <summary>
    /// What the run writes to standard output, Debug.Log included.
    /// </summary>
    protected static string Output(Action run)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static void RunUntil(Func<bool> done, float seconds = 120f)
    {
        float end = Time.time + seconds;
        while (!done())
        {
            Assert.True(Time.time < end, "not reached in time");
            PlayerLoop.Frame(0.02f);
        }
    }

    /// <summary>
    /// A catch: the jumpscare camera on, the Animator's bool set, and scene 0 after 8 s.
    /// </summary>
    protected void AssertCaught(GameObject camera, Animator animator, string jumpscare)
    {
        Assert.True(camera.activeSelf);
        Assert.True(animator.GetBool(jumpscare));
        PlayerLoop.Run(7.9f);
        Assert.Empty(loads);
        PlayerLoop.Run(0.2f);
        Assert.Equal(new[] { 0 }, loads);
    }
}
