// A new run of the player for each test: the game's assemblies are loaded anew, so the scripts' statics start
// as in a new process; the player is started on its own PlayerPrefs file and what it prints is kept.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    public const string Weapons = "Canvas/Menu/ContentPanel/WeaponScrollView/Content/";
    public const string Levels = "Canvas/Menu/ContentPanel/LevelScrollView/Content/";
    public const string Unlocked = "SawbladeUnlocked=1\nBombUnlocked=1\nPistolUnlocked=1\nShotgunUnlocked=1\nAssaultRifleUnlocked=1\n" +
                                   "MachinegunUnlocked=1\nRocketLauncherUnlocked=1\nSwordUnlocked=1\nPistonUnlocked=1\nChainsawUnlocked=1\n";

    private StringWriter _out;
    public string Prefs;

    private class Fresh : AssemblyLoadContext
    {
        private static readonly string[] Loaded = { "UnityEngine", "Assembly-CSharp", "Player", "Tests" };

        protected override Assembly Load(AssemblyName name) =>
            Loaded.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
    }

    /// Runs the calling test, with its arguments, in a new run and returns true; inside that run returns false
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool NewRun(params object[] args)
    {
        if (AssemblyLoadContext.GetLoadContext(typeof(Game).Assembly) != AssemblyLoadContext.Default) return false;
        var test = new StackFrame(1).GetMethod();
        Call(test.DeclaringType, test.Name, args);
        return true;
    }

    /// What a new run of the player prints for these commands, on this PlayerPrefs file
    public static string Replay(string prefsFile, params string[] commands) => (string)Call(typeof(Game), nameof(Output), prefsFile, commands);

    public static string Output(string prefsFile, string[] commands)
    {
        var console = Console.Out;
        var game = Start(prefsFile: prefsFile);
        game.Do(commands);
        Console.SetOut(console);
        return game._out.ToString();
    }

    private static object Call(Type type, string method, params object[] args)
    {
        var copy = new Fresh().LoadFromAssemblyPath(type.Assembly.Location).GetType(type.FullName);
        var info = copy.GetMethod(method);
        try
        {
            return info.Invoke(info.IsStatic ? null : Activator.CreateInstance(copy), args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }

    /// Starts the player on a new PlayerPrefs file holding these lines, or on the given file
    public static Game Start(string prefs = "", string prefsFile = null)
    {
        var game = new Game { _out = new StringWriter(), Prefs = prefsFile ?? Path.GetTempFileName() };
        if (prefsFile == null) File.WriteAllText(game.Prefs, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", game.Prefs);
        Console.SetOut(game._out);
        Program.Start();
        return game;
    }

    /// Runs the player's commands and returns what they printed
    public string Do(params string[] commands)
    {
        var from = _out.ToString().Length;
        foreach (var command in commands) Program.Run(command);
        return _out.ToString().Substring(from);
    }

    public string Show() => Do("show");

    public string Printed => _out.ToString();

    public static T Get<T>(string path) => Program.Find(path).GetComponent<T>();

    public static GameObject Spawned(string name) => PlayerLoop.Roots.SingleOrDefault(o => o.name == name + "(Clone)");

    public static int Particles(string name) => Get<ParticleSystem>(name).particleCount;

    public static int Currency => int.Parse(Get<TMPro.TextMeshProUGUI>("Canvas/CurrencyView").text.Replace("<sprite=0>", ""));

    public static int Count(string text, string part) => text.Split('\n').Count(line => line.Contains(part));
}
