using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game through the player, with a save folder of its own, and reads
/// what the game prints.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string save = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest() => Console.SetOut(output);

    protected void Launch(bool editor = false, params string[] packages) => Player.Launch(save, editor, packages);

    /// <summary>Saves a player named Ana with these race times, as past races would have.</summary>
    protected void Saved(params float[] times)
    {
        Application.persistentDataPath = save;
        LocalDatabase.LoadPlayerData();
        LocalDatabase.SavePlayerData(new PlayerData { username = "Ana", numberOfRaces = times.Length, raceTimes = times.ToList() });
    }

    /// <summary>Runs the player's commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Player.Execute(command);
        return output.ToString().Substring(from);
    }

    /// <summary>Opens the race from the menu and waits for GO (1.5 s, then 3 s of countdown).</summary>
    protected void StartRace(params float[] savedTimes)
    {
        Saved(savedTimes);
        Launch();
        Run("click Race", "wait 4.5");
    }

    /// <summary>Rows as a player would: the front pad at the top of the gauge, the back pad at its bottom.</summary>
    protected void Row(float seconds)
    {
        var gauge = Get<Slider>("StrengthGauge");
        bool front = true;
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            bool tap = front ? gauge.value >= 0.95f : gauge.value <= 0.05f;
            Run(!tap ? "wait 0.017" : front ? "click FrontPad" : "click BackPad");
            if (tap) front = !front;
        }
    }

    /// <summary>Waits for a drop of that colour on the screen and taps it.</summary>
    protected void TapDrop(bool yellow)
    {
        ItemDrop drop;
        while ((drop = UnityEngine.Object.FindObjectsOfType<ItemDrop>().FirstOrDefault(d => d.isBad != yellow && d.transform.position.y < 1900)) == null) Run("wait 0.1");
        Run("click " + drop.name);
    }

    protected static T Get<T>(string name) => Player.Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;

    protected static bool Active(string name) => Player.Find(name).activeInHierarchy;

    protected static string Scene => SceneManager.GetActiveScene().name;

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(save, true);
    }
}
