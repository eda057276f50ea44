using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, and the game's and the stand-ins' statics at their first
/// values, and fails if a script threw an exception that the test did not take off the engine's list.
/// </summary>
public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> firstValues;

    protected GameTest()
    {
        EngineHost.Reset();
        if (firstValues == null)
        {
            firstValues = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(firstLoadingScript).Assembly.GetTypes().Concat(typeof(EngineHost).Assembly.GetTypes()))
            {
                if (t.IsGenericTypeDefinition) continue;
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = Copy(f.GetValue(null));
            }
        }
        foreach (KeyValuePair<FieldInfo, object> first in firstValues) first.Key.SetValue(null, Copy(first.Value));
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>A copy of a collection, so that a test's changes stay in that test.</summary>
    static object Copy(object value)
    {
        if (value is Array array) return array.Clone();
        if (value is ICollection && !(value is string)) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    protected static GameObject Make(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }

    /// <summary>How many copies of prefabs whose path starts so are in the scene.</summary>
    protected static int Clones(string prefix)
    {
        return EngineHost.SceneObjects().Count(o => o.name.StartsWith(prefix) && o.name.EndsWith("(Clone)"));
    }

    /// <summary>Frames of 1/30 s until the given game time has passed.</summary>
    protected static void Run(float seconds) { EngineHost.Run(seconds); }
}
