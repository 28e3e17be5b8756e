using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program afresh in a scene, through the start's scenes, and drives it as the typed commands do.</summary>
static class Play
{
    static StringWriter Output;

    /// <summary>A fresh run: no saves; the stock (high score, hourglasses, sonars, hearts) is what the game finds.</summary>
    public static void Open(string scene, params int[] stock)
    {
        Engine.Reset();
        File.Delete("PlayerPrefs.txt");
        Array.Clear(CloudVariables.Variables);
        UnityEngine.Random.InitState(1);
        Console.SetOut(Output = new StringWriter());
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        Run("wait 0.05");
        stock.CopyTo(CloudVariables.Variables, 0);
        if (scene == "Splash") return;
        SceneManager.LoadScene(scene);
        Run("wait 0.05");
    }

    /// <summary>The game scene, after its countdown.</summary>
    public static void Game(params int[] stock)
    {
        Open("Game", stock);
        Run("wait 5.1");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    /// <summary>A creature of Spawner.shark[kind], as the spawner makes it, after its first frame.</summary>
    public static GameObject Spawn(int kind, float x, float y)
    {
        var creature = UnityEngine.Object.Instantiate(Spawner.shark[kind], new Vector3(x, y, 0), Quaternion.identity);
        Run("wait 0.02");
        return creature;
    }

    public static void Press(GameObject creature) =>
        Run(FormattableString.Invariant($"down {creature.transform.position.x} {creature.transform.position.y}"));

    public static void Drag(GameObject creature, float x, float y)
    {
        Press(creature);
        Run(FormattableString.Invariant($"move {x} {y}"), "up");
    }

    /// <summary>A stock as the game loads it back from the saves.</summary>
    public static int Saved(int index)
    {
        Array.Clear(CloudVariables.Variables);
        PlayGamesScript.Instance.LoadData();
        return CloudVariables.Variables[index];
    }

    public static GameData Data => GameData.instance;
    public static Spawner Spawner => GameObject.Find("Spawner").GetComponent<Spawner>();
    public static string Scene => SceneManager.GetActiveScene().name;
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static bool Gone(GameObject creature) => !GameObject.FindGameObjectsWithTag(creature.tag).Contains(creature);
    public static bool Printed(string line) => Output.ToString().Contains(line);
    public static AudioSource Sound(string name) => GameObject.Find(name).GetComponent<AudioSource>();
    public static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;
    public static bool Enabled(string name) => GameObject.Find(name).GetComponent<Button>().interactable;

    /// <summary>A private field of a script, for what no screen shows.</summary>
    public static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
}
