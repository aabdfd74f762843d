// Each test starts from a fresh world: the engine stand-in reset, the game's static fields back to the
// values they had before the first test, PlayerPrefs in memory, and the start's scenes registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World
{
    static Dictionary<FieldInfo, object> initial;

    /// <summary>What the game and the stand-ins wrote to standard output during this test.</summary>
    protected readonly StringWriter Log = new StringWriter();

    protected World()
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        if (initial == null)
        {
            initial = typeof(Player).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Copy(f.GetValue(null)));
        }
        foreach (KeyValuePair<FieldInfo, object> field in initial)
        {
            field.Key.SetValue(null, Copy(field.Value));
        }
        Console.SetOut(Log);
        Session.Start(null);
    }

    static object Copy(object value)
    {
        if (value is Array array)
        {
            return array.Clone();
        }
        if (value is IList list && value.GetType().IsGenericType)
        {
            return Activator.CreateInstance(value.GetType(), list);
        }
        return value;
    }

    /// <summary>Does input lines as the start reads them.</summary>
    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Session.Do(line);
        }
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", was " + actual);
    }

    protected static Player Ship => Obj("Player").GetComponent<Player>();

    /// <summary>Arrives at the Map (as Home's play button does) and taps level n.</summary>
    protected static void Open(int n)
    {
        PlayerPrefs.SetInt("unlock" + n, 1);
        ManagerGame.SCENE_NAME = "Map";
        Do("wait 0.1", "tap Open" + n, "wait 0.2");
    }

    /// <summary>... then presses start and waits for the fly-in.</summary>
    protected static void Play(int n)
    {
        Open(n);
        Do("click btnStart", "wait 1.5");
    }

    protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
    protected static bool Shown(string name) => Obj(name).activeInHierarchy;

    protected static LevelData Data => Obj("Levelmanager").GetComponent<LevelData>();

    protected static List<GameObject> Tagged(string tag)
    {
        return Host.Objects.Where(o => o.activeInHierarchy && o.CompareTag(tag)).ToList();
    }

    /// <summary>The active clones of the prefab of that name.</summary>
    protected static List<GameObject> Active(string prefab)
    {
        return Host.Objects.Where(o => o.activeInHierarchy && o.name == prefab + "(Clone)").ToList();
    }

    /// <summary>The first object of that name in the scene, active or not.</summary>
    protected static GameObject Obj(string name)
    {
        return Host.Objects.First(o => o.name == name);
    }
}
