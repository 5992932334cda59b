// The start: does the Unity player's part. It registers the scenes (Scenes), loads MainMenu, runs
// the frames, and reads a player's taps as typed commands, one a line, until the end of input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    const string Usage = "usage: dotnet run --project player -- [--save FOLDER] [--editor] [--packages NAME,NAME]\n"
        + "commands: type NAME TEXT | click NAME | wait SECONDS | axis NAME VALUE | show | show NAME";

    /// <summary>
    /// Arguments are read left to right, and --packages may repeat, its comma-separated names
    /// adding up. An unknown argument, or --save or --packages with nothing after it, prints the
    /// usage and returns before anything is launched: "--save" alone fails its guard and falls to
    /// default.
    /// </summary>
    public static void Main(string[] args)
    {
        // The save folder defaults to RowingRace under the local application data folder, and
        // --save replaces it.
        string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RowingRace");
        bool editor = false;
        var packages = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--save" when i + 1 < args.Length: save = args[++i]; break;
                case "--editor": editor = true; break;
                case "--packages" when i + 1 < args.Length: packages.AddRange(args[++i].Split(',')); break;
                default: Console.WriteLine(Usage); return;
            }
        }
        Launch(save, editor, packages.ToArray());
        // Only the commands line of Usage is printed, then the first scene is listed as a plain
        // "show" would list it.
        Console.WriteLine(Usage.Split('\n')[1]);
        Execute("show");
        // One command is read a line until ReadLine gives null at the end of input.
        for (string line; (line = Console.ReadLine()) != null;) Execute(line);
    }

    /// <summary>Starts the game as the device would: its settings, then the first scene.</summary>
    public static void Launch(string saveFolder, bool editor = false, params string[] installedPackages)
    {
        // The settings go in first, then Register fills PlayerLoop.scenes, so the name MainMenu
        // handed to PlayerLoop.Launch is among them.
        Application.persistentDataPath = saveFolder;
        Application.isEditor = editor;
        Application.version = "1.0";
        AndroidJavaObject.installedPackages = installedPackages.ToList();
        Scenes.Register();
        PlayerLoop.Launch("MainMenu");
    }

    public static void Execute(string line)
    {
        // The line is cut into at most three words, so TEXT keeps its spaces: "type NameInput Ann
        // Lee" gives type, NameInput and "Ann Lee". Empty entries are dropped, so extra spaces
        // between the first words don't count.
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                // A blank or all-space line gives no words and does nothing.
                case null: break;
                // A type command with no TEXT empties the field.
                case "type": Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : ""; break;
                case "click": Click(Find(words[1])); break;
                // Numbers are read in the invariant culture, so 0.5 is written with a point
                // whatever the machine's locale.
                case "wait": PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "axis": Input.axes[words[1]] = float.Parse(words[2], CultureInfo.InvariantCulture); break;
                // The guarded case must stay above the plain show, which catches show with no
                // name.
                case "show" when words.Length > 1: Show(Find(words[1])); break;
                case "show": ShowScene(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is NullReferenceException)
        {
            // Only these failures are reported, and the loop goes on: a missing word
            // (IndexOutOfRange), a bad number (Format), a name Find doesn't know (Argument), or an
            // object without the needed component (NullReference, as in type on a button). Any
            // other exception ends the run.
            Console.WriteLine("cannot: " + line + " (" + e.Message + ")");
        }
    }

    /// <summary>The object of that name, an active one first.</summary>
    public static GameObject Find(string name) =>
        PlayerLoop.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault()
        ?? throw new ArgumentException("no object named " + name);

    /// <summary>A tap: the pointer is put on the button, which runs its listeners when it is
    /// interactable and active. The tap takes one frame, and a scene it loads shows after its first.</summary>
    static void Click(GameObject target)
    {
        // The active scene is taken before the tap and compared after the tap's frame, and a
        // second frame runs only when it changed.
        Scene before = SceneManager.GetActiveScene();
        PlayerLoop.Frame(() => Tap(target));
        if (!SceneManager.GetActiveScene().Equals(before)) PlayerLoop.Frame();
    }

    static void Tap(GameObject target)
    {
        Button button = target.GetComponent<Button>();
        // A tap that can't happen is only printed, not thrown, so Execute shows no "cannot" for
        // it.
        if (button == null || !button.interactable || !target.activeInHierarchy) Console.WriteLine(target.name + " can't be tapped now");
        else
        {
            // The pointer is placed before the listeners run, so any that read Input.mousePosition
            // see the button's position.
            Input.mousePosition = target.transform.position;
            button.onClick.Invoke();
        }
    }

    static void ShowScene()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // FindObjectsOfType returns only components of objects active in the hierarchy, so the
        // labels of hidden screens are left out.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine(text.name + ": " + text.text);
        Console.WriteLine("buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.name)));
    }

    /// <summary>The object's state, then its direct children's.</summary>
    static void Show(GameObject target, string indent = "")
    {
        Transform t = target.transform;
        Console.WriteLine($"{indent}{target.name}: active {target.activeInHierarchy}, position {t.position}, rotation {t.localEulerAngles}, scale {t.localScale}");
        foreach (Component c in target.GetComponents<Component>())
        {
            // The first matching case wins, and a component of any other type gives null and
            // prints nothing.
            string state = c switch
            {
                RectTransform r => "size " + r.sizeDelta,
                Image i => $"sprite {Describe(i.sprite)}, enabled {i.enabled}, color {i.color}, fill {i.fillAmount}",
                SpriteRenderer r => "sprite " + Describe(r.sprite),
                Animator a => "speed " + a.speed + string.Concat(a.parameters.Select(p => $", {p.Key} {p.Value}")),
                Slider s => "value " + s.value,
                AudioSource a => $"clip {a.clip?.name}, volume {a.volume}, mute {a.mute}",
                Text x => "text " + x.text,
                InputField x => "text " + x.text,
                Button b => "interactable " + b.interactable,
                _ => null
            };
            if (state != null) Console.WriteLine($"{indent}  {c.GetType().Name}: {state}");
        }
        // Only the top call recurses: children are shown with indent "  ", so their own children
        // are skipped.
        if (indent == "") foreach (Transform child in t) Show(child.gameObject, "  ");
    }

    static string Describe(Sprite sprite) => sprite == null ? "none" : $"{sprite.name} {sprite.texture.width}x{sprite.texture.height}";
}
