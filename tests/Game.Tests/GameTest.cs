// Test base: each test starts the program afresh (engine, tweens, the game's singletons, a new
// persistent-data folder) and can restart it over the same saved data.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly System.Collections.Generic.Dictionary<FieldInfo, object> s_initialValues = new System.Collections.Generic.Dictionary<FieldInfo, object>();

    readonly string m_dataDir = Path.Combine(Path.GetTempPath(), "dug1001-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", m_dataDir);
        Restart();
    }

    /// <summary>Ends the program and starts it again: saved PlayerPrefs stay, everything in memory goes.</summary>
    protected static void Restart()
    {
        EngineLoop.Reset();
        DOTween.Clear();
        UnityEngine.Random.InitState(1);
        foreach (Type type in typeof(GameData).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsLiteral || f.IsInitOnly) continue;
                object value = f.GetValue(null);
                if (f.FieldType.IsValueType || f.FieldType == typeof(string))
                {
                    object initial;
                    if (s_initialValues.TryGetValue(f, out initial)) f.SetValue(null, initial);
                    else s_initialValues[f] = value;
                }
                else if (f.FieldType == type || value is UnityEngine.Object || value is Delegate) f.SetValue(null, null);
                else if (value is IDictionary dict) dict.Clear();
            }
        }
    }

    public void Dispose()
    {
        Restart();
        if (Directory.Exists(m_dataDir)) Directory.Delete(m_dataDir, true);
    }

    protected static void Run(float seconds) { EngineLoop.Run(seconds); }

    protected static string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    /// <summary>No exception reached the engine while the job ran.</summary>
    protected static void AssertNoErrors()
    {
        Assert.True(EngineLoop.LoggedExceptions.Count == 0, string.Join("\n", EngineLoop.LoggedExceptions));
    }
}
