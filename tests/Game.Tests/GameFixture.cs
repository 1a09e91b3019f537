using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// A fresh game for a test, started as example/Play starts it: the engine and the game's static
// state (pools, tables, counters, saved-data dictionaries) forgotten, the saved data in a file of
// the test's own folder, a fixed random seed, the scene built and its first frames run.
public sealed class Game : IDisposable
{
    /// <summary>
    /// A folder of its own for each Game, so parallel or earlier tests never share a save file.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "MegaDeadPixel-" + Guid.NewGuid().ToString("N"));

    public Game()
    {
        Directory.CreateDirectory(folder);
    }

    public string Prefs
    {
        get { return Path.Combine(folder, "game.prefs"); }
    }

    // A launch of the app; a second call is the next launch, with what the first one saved.
    public void Start()
    {
        // The game's assembly and Language's are both reset, so no static survives from the
        // previous launch.
        ResetStatics(typeof(GridManager).Assembly);
        ResetStatics(typeof(Language).Assembly);
        // A fixed seed, so each start deals the same shapes and the tests' numbers hold.
        UnityEngine.Random.seed = 1;
        Host.Start(Prefs);
    }

    // A first launch into its first run: the consent given, the tutorial skipped, GO tapped; the run falls.
    public void StartFirstRun()
    {
        Start();
        Host.Tap("Camera/consent/checkButton");
        Host.Tap("Camera/consent/okButton");
        Host.Tap("GridManager/skipButton");
        Host.Tap("Camera/dialog/okButton");
        Host.Wait(5);
        Assert.Null(Host.Tap("GridManager/goButton"));
        Host.Wait(3);
        Assert.True(Scene.grid.alive);
    }

    // A launch after one where the consent was given and the tutorial seen (as the end of the first run
    // saves it), with what setUp changed saved too: the main menu.
    public void StartPastTheTutorial(Action setUp = null)
    {
        Start();
        Host.Tap("Camera/consent/checkButton");
        Host.Tap("Camera/consent/okButton");
        Scene.stats.showTutorial = true;
        if (setUp != null) setUp();
        // The setup is saved, then the app quits and starts again, so the main menu is built from
        // the saved data, as a real launch would.
        Scene.stats.savePrefs(true);
        Host.Quit();
        Start();
        Assert.Equal(MenuManager.menus.mainMenu, Scene.menu.activeMenu);
    }

    public void Dispose()
    {
        // The engine is reset before its save folder is deleted.
        EngineHost.Reset();
        Directory.Delete(folder, true);
    }

    // Every static field back to its first value: every type initialized once by the runtime, then
    // each field default (a read-only collection emptied) and the initializers run again, those that
    // read another type's fields after that type's.
    static void ResetStatics(Assembly assembly)
    {
        List<Type> types = new List<Type>();
        foreach (Type type in assembly.GetTypes())
        {
            // Generic definitions cannot be initialized, and names starting with "<" are
            // compiler-generated types.
            if (type.IsGenericTypeDefinition || type.Name.StartsWith("<")) continue;
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            types.Add(type);
        }
        foreach (Type type in types)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral) continue;
                // A read-only field cannot be set, so its collection is emptied in place; other
                // read-only values are left as they are.
                if (!f.IsInitOnly) f.SetValue(null, null);
                else if (f.GetValue(null) is IList) ((IList)f.GetValue(null)).Clear();
                else if (f.GetValue(null) is IDictionary) ((IDictionary)f.GetValue(null)).Clear();
            }
        }
        List<Type> left = types.FindAll(t => t.TypeInitializer != null);
        // Up to five rounds: an initializer that throws because another type's fields are still
        // null is tried again after that type's has run.
        for (int round = 0; left.Count > 0 && round < 5; round++)
        {
            left = left.FindAll(t =>
            {
                try
                {
                    Rerun(t.TypeInitializer);
                    return false;
                }
                catch (Exception)
                {
                    return true;
                }
            });
        }
    }

    // Runs a type initializer again (reflection's Invoke leaves one that has run alone).
    static void Rerun(ConstructorInfo initializer)
    {
        // The last argument skips visibility checks, so the private type initializer can be
        // called.
        DynamicMethod call = new DynamicMethod("rerun", null, Type.EmptyTypes, initializer.DeclaringType.Module, true);
        ILGenerator il = call.GetILGenerator();
        il.Emit(OpCodes.Call, initializer);
        il.Emit(OpCodes.Ret);
        ((Action)call.CreateDelegate(typeof(Action)))();
    }
}
