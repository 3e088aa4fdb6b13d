// The start: builds a scene, turns the trace on, then reads commands from stdin, one a line, and
// prints what a player would read after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Usage = "usage: level CONTROLLER LEVEL GAME COINS NAME... | results WORLD LEVEL STARS POINTS | menu [LANGUAGE]";

    public static int Main(string[] args)
    {
        // The invariant culture makes float.Parse read "0.5" with a dot. It also makes the state
        // lines print times and fill amounts with dots, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Engine.Log prints only while the engine is running, so trace lines begin once the
        // scene's constructor has called Engine.Play.
        Engine.trace = true;
        Scene scene;
        try
        {
            scene = Build(args);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is TypeLoadException)
        {
            // A missing argument, an unparsable number, an unknown first word or an unknown
            // controller type all end here, with the usage text and exit code 2.
            Console.Error.WriteLine(Usage);
            return 2;
        }
        Console.WriteLine(scene.State());
        string line;
        // Reads until end of input. Blank lines are skipped silently; every other line is echoed,
        // then applied, then followed by a fresh state line.
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line);
            switch (words[0])
            {
                case "wait": scene.Wait(float.Parse(words[1])); break;
                case "key": scene.Key(Enum.Parse<KeyCode>(words[1])); break;
                case "send": scene.Send(words[1], words[2]); break;
                // tap matches only in a level scene; in a results or menu scene it falls through
                // to the help line.
                case "tap" when scene is LevelScene level: level.Tap(float.Parse(words[1]), float.Parse(words[2])); break;
                // continue skips the state line, so an unknown command prints only the help text.
                default: Console.WriteLine("commands: wait SECONDS | tap X Y | key NAME | send OBJECT METHOD"); continue;
            }
            Console.WriteLine(scene.State());
        }
        return 0;
    }

    static Scene Build(string[] args)
    {
        switch (args[0])
        {
            case "level":
                // Everything after the fourth argument becomes a hidden-object name; for example
                // "level Two 1 3 100 apple key" plays controller Two, level 1, game 3, with 100
                // coins and the names apple and key.
                return new LevelScene(args[1], int.Parse(args[2]), int.Parse(args[3]), int.Parse(args[4]), args.Skip(5).ToArray());
            case "results":
                return new ResultsScene(int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]), int.Parse(args[4]));
            case "menu":
                // Without a language argument, null keeps the "_eng" that the Scene constructor
                // sets.
                return new MenuScene(args.Length > 1 ? args[1] : null);
            default:
                // An unknown scene word throws FormatException, which Main reports as usage.
                throw new FormatException();
        }
    }
}
