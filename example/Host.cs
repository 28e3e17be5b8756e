/*
 * Turns typed command lines into engine input. Each command changes the mouse state or clicks a
 * named button, then advances the engine one frame. The exceptions are wait, which advances a
 * given number of seconds in whole frames, and list and unknown words, which only print.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The host's part of the engine: runs the frames and passes typed input on, one frame after each input.</summary>
public static class Host
{
    public const float Frame = 1f / 60;

    public static void Run(string line)
    {
        // Runs of spaces are ignored, and an empty line falls to the default case and prints the
        // help.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "wait":
                // Seconds become whole frames: wait 0.5 gives Round(0.5 / (1/60)) = 30 steps, and
                // this case returns before the one extra step at the end.
                for (int i = (int)Math.Round(Number(words[1]) / Frame); i > 0; i--) Engine.Step(Frame);
                return;
            case "click":
                Click(words[1]);
                break;
            case "down":
            case "move":
                // down sets the button as held, while move leaves it as it was.
                Input.mouseHeld |= words[0] == "down";
                if (Camera.main != null) Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0));
                break;
            case "up":
                Input.mouseHeld = false;
                break;
            case "list":
                List();
                return;
            default:
                Console.WriteLine("commands: wait S, click NAME, down X Y, move X Y, up, list");
                return;
        }
        Engine.Step(Frame);
    }

    /// <summary>
    /// Invariant culture, so 1.5 parses with a dot in every locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Click(string name)
    {
        var button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null) Console.WriteLine("no button " + name + " is shown");
        else if (!button.interactable) Console.WriteLine(name + " is not interactable");
        else button.onClick.Invoke();
    }

    static void List()
    {
        var data = GameObject.Find("GameData")?.GetComponent<GameData>();
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + (data != null ? ", score " + data.score : ""));
        foreach (string tag in new[] { "OrangeShark", "BlueShark", "Octopus", "Spike" })
            foreach (var creature in GameObject.FindGameObjectsWithTag(tag))
                Console.WriteLine(FormattableString.Invariant($"  {creature.name} at ({creature.transform.position.x:0.0}, {creature.transform.position.y:0.0})"));
    }
}
