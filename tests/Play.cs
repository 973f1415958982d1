using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host from the init scene with a player's commands and returns what it printed.
/// </summary>
public static class Play
{
    public const string NewGame = "click newGameBtn\nclick ngYesBtn\nwait 1\n";

    // keepSave: start the program again on the save the last run left.
    public static string Run(string _commands, bool _keepSave = false)
    {
        return Capture(() =>
        {
            if (!_keepSave) File.Delete(PlayerPrefs.path);
            Engine.Reset();
            Host.Start();
            Host.Run(new StringReader(_commands));
        });
    }

    // More commands in the game that is running.
    public static string Then(string _commands)
    {
        return Capture(() => Host.Run(new StringReader(_commands)));
    }

    private static string Capture(Action _run)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            _run();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // Runs under another culture, as on a machine set to it.
    public static string InCulture(string _name, Func<string> _run)
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(_name);
        try
        {
            return _run();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    // What the last show printed.
    public static string LastShow(string _output)
    {
        return _output.Substring(_output.LastIndexOf("> show"));
    }

    public static int Flag(int _no)
    {
        return FlagController.Instance.flagNo[_no];
    }

    public static string SetFlags(params int[] _pairs)
    {
        return string.Concat(Enumerable.Range(0, _pairs.Length / 2).Select(i => "send FlagController saveFlag " + _pairs[2 * i] + " " + _pairs[2 * i + 1] + "\n"));
    }
}
