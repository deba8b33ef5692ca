// The start: plays Unity's part. Loads the scene, runs frames and turns typed commands into taps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    private const float FrameTime = 1f / 60;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// Loads the scene and shows its first frame
    public static void Start()
    {
        PlayerLoop.Start(Scene.Build);
        PlayerLoop.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        switch (words[0])
        {
            case "tap" when words.Length == 2:
                Tap(words[1]);
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                for (var i = 0; i < Math.Round(seconds / FrameTime); i++) PlayerLoop.Frame(FrameTime);
                break;
            case "show":
                foreach (var root in PlayerLoop.Roots.ToList()) Show(root, 0);
                Console.WriteLine($"time scale: {Time.timeScale}");
                break;
            case "":
                break;
            default:
                Console.WriteLine($"error: unknown command '{line.Trim()}' (tap PATH, wait SECONDS, show)");
                break;
        }
    }

    /// The active object that PATH names: names from a scene root down, or a child's index
    public static GameObject Find(string path)
    {
        GameObject found = null;
        IEnumerable<GameObject> level = PlayerLoop.Roots;
        foreach (var part in path.Split('/'))
        {
            var objects = level.ToList();
            found = int.TryParse(part, out var index)
                ? index >= 0 && index < objects.Count ? objects[index] : null
                : objects.FirstOrDefault(o => o.name == part && o.activeSelf);
            if (found == null || !found.activeSelf) return null;
            level = Enumerable.Range(0, found.transform.childCount).Select(i => found.transform.GetChild(i).gameObject);
        }
        return found;
    }

    // As a finger: the topmost graphic there takes the tap, and the first button or toggle from it up answers
    private static void Tap(string path)
    {
        var target = Find(path);
        if (target == null)
        {
            Console.WriteLine($"error: no active object at '{path}'");
            return;
        }
        var hit = Drawn(target).LastOrDefault(o => o.GetComponent<Image>() || o.GetComponent<TextMeshProUGUI>()) ?? target;
        for (var t = hit.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<Button>() is { } button)
            {
                button.onClick.Invoke();
                TapFrame();
                return;
            }
            if (t.GetComponent<Toggle>() is { } toggle)
            {
                toggle.isOn = !toggle.isOn;
                toggle.onValueChanged.Invoke();
                TapFrame();
                return;
            }
        }
        Console.WriteLine($"error: nothing to tap at '{path}'");
    }

    // The frame of the tap; where it loaded the scene, the new scene's first frame too
    private static void TapFrame()
    {
        if (PlayerLoop.Frame(FrameTime)) PlayerLoop.Frame(FrameTime);
    }

    // The object and its active descendants in the order they are drawn
    private static IEnumerable<GameObject> Drawn(GameObject go) =>
        new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject)
            .Where(child => child.activeSelf).SelectMany(Drawn));

    private static void Show(GameObject go, int depth)
    {
        if (!go.activeSelf) return;
        var line = new string(' ', depth * 2) + go.name;
        if (go.GetComponent<TextMeshProUGUI>() is { } text) line += $" \"{text.text}\"";
        if (go.GetComponent<Image>() is { sprite: not null } image) line += $" [{image.sprite.name}]";
        if (go.GetComponent<Toggle>() is { } toggle) line += toggle.isOn ? " on" : " off";
        if (go.GetComponent<Animator>() is { } animator) line += string.Concat(animator.trueBools.Select(b => $" ({b})"));
        Console.WriteLine(line);
        for (var i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
