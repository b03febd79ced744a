// The host's part: starts the game at scene 0 and plays it from commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Prints the first screen, then one screen per input line, until a script sets quit or
    /// standard input ends.
    /// </summary>
    public static void Main()
    {
        Console.Write(Start());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.Write(Run(line));
    }

    public static string Start()
    {
        // Reset empties the scene list, so the three scenes get indexes 0, 1 and 2, the numbers
        // that Fade(1), Fade(2) and the loaders use.
        Engine.Reset();
        Engine.AddScene("MainMenu", Scenes.MainMenu);
        Engine.AddScene("Level", Scenes.Level);
        Engine.AddScene("Report", Scenes.Report);
        Engine.LoadScene(0);
        return Screen();
    }

    // wait SECONDS [NAME[=VALUE] ...] | click BUTTON | slide SLIDER VALUE
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait" when words.Length > 1:
                var held = new List<string>();
                for (int i = 2; i < words.Length; i++)
                {
                    // An input named Mouse takes the next word too, so "Mouse 0=1" sets the input
                    // "Mouse 0" to 1; a name with no "=" gets 1.
                    string input = words[i] == "Mouse" && i + 1 < words.Length ? "Mouse " + words[++i] : words[i];
                    string[] pair = input.Split('=');
                    held.Add(pair[0]);
                    Input.Set(pair[0], pair.Length > 1 ? Number(pair[1]) : 1f);
                }
                // The frame count is the seconds divided by the 0.02 s frame, rounded, and at
                // least one: "wait 0.5" steps 25 times and "wait 0" steps once. The loop stops
                // early once the game quits.
                for (int frames = Math.Max(1, (int)Math.Round(Number(words[1]) / 0.02f)); frames > 0 && !Engine.quit; frames--)
                    Engine.Step();
                // Held inputs go back to 0 only after the whole wait.
                held.ForEach(name => Input.Set(name, 0f));
                break;
            // A name with no such button falls through to the unknown reply. The click runs inside
            // Engine.Call, so a thrown error is counted, and the Step lets the result and any
            // requested scene load take effect.
            case "click" when Find<Button>(words) is Button button:
                Engine.Call(button.onClick.Invoke);
                Engine.Step();
                break;
            case "slide" when words.Length == 3 && Find<Slider>(words) is Slider slider:
                Engine.Call(() => slider.value = Number(words[2]));
                Engine.Step();
                break;
            default:
                return "unknown: " + line + "\n";
        }
        return Screen();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine; text that is not a number
    /// throws out of Run.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Takes the first active object with that name that carries a T, and skips same-named objects
    /// without one.
    /// </summary>
    static T Find<T>(string[] words) where T : Component =>
        words.Length < 2 ? null : Engine.Objects.Where(g => g.name == words[1]).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    // The scene's name, each active UI object, the bus, what is playing and the sounds started.
    public static string Screen()
    {
        var screen = new StringBuilder("== " + Engine.sceneName + " ==\n");
        foreach (GameObject g in Engine.Objects)
        {
            // Text wins over Image, and Image over Slider. An object with none of them is not
            // listed, but its bus line and sounds still are.
            string shown = g.GetComponent<Text>() is Text t ? "\"" + t.text + "\" " + t.color
                : g.GetComponent<Image>() is Image i ? i.color.ToString()
                : g.GetComponent<Slider>() is Slider s ? s.value.ToString("0.##") : null;
            if (shown != null)
                screen.AppendLine(g.name + ": " + shown + (g.GetComponent<Button>() != null ? " [button]" : ""));
            if (g.tag == "Bus")
                screen.AppendLine("bus at " + g.transform.position + " heading " + g.transform.eulerAngles.y.ToString("0"));
            foreach (AudioSource a in g.GetComponents<AudioSource>().Where(a => a.isPlaying))
                screen.AppendLine("playing: " + a.clip.name + " at " + a.volume.ToString("0.##"));
        }
        foreach (string sound in Engine.TakeSounds())
            screen.AppendLine("sound: " + sound);
        return screen.ToString();
    }
}
