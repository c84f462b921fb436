using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game as the host plays it, with its own PlayerPrefs file and the console captured. Every
/// game starts as a fresh process would: the game's statics, events included, are set back to
/// their initial values.
/// </summary>
public sealed class Game : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "basketball-test-" + Guid.NewGuid() + ".txt");

    public Host Host { get; private set; }

    static Dictionary<FieldInfo, object> initial;

    /// <summary>
    /// Keeps the initial value of every static field of the game before any test runs.
    /// </summary>
    [ModuleInitializer]
    internal static void KeepInitialStatics()
    {
        initial = new Dictionary<FieldInfo, object>();
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters)
            {
                continue;
            }
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    initial[field] = Copy(field.GetValue(null));
                }
            }
        }
    }

    static object Copy(object value)
    {
        Array array = value as Array;
        return array != null ? array.Clone() : value;
    }

    public Game()
    {
        PlayerPrefs.FilePath = prefs;
        Console.SetOut(output);
        Start();
    }

    void Start()
    {
        foreach (KeyValuePair<FieldInfo, object> field in initial)
        {
            field.Key.SetValue(null, Copy(field.Value));
        }
        Host = new Host();
    }

    /// <summary>
    /// Everything printed since the last call.
    /// </summary>
    public string Output()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public string Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
        return Output();
    }

    public string Show()
    {
        return Host.Show();
    }

    /// <summary>
    /// Quits the way the app does (PlayerPrefs written) and starts again.
    /// </summary>
    public void Restart()
    {
        PlayerPrefs.Save();
        Unload();
        PlayerPrefs.FilePath = prefs;
        Start();
    }

    void Unload()
    {
        Engine.Unload();
        GameManager.instance = null;
    }

    public void Dispose()
    {
        Unload();
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
