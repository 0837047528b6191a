using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays Unity's part: loads build scene 0, then reads lines from standard input:
//   N [Horizontal=v] [Vertical=v] [Jump] [Submit]  runs N frames with those axes held, the buttons pressed on the first
//   Object Method [number]                         sends that message to the active object of that name
// and prints the screen as text after each line.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Engine.Start(Scenes.Build);
Print();

string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine($"> {line}");

    if (int.TryParse(words[0], out var frames))
    {
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        foreach (var word in words.Skip(1))
        {
            var axis = word.Split('=');
            if (axis.Length == 2) Input.SetAxis(axis[0], float.Parse(axis[1]));
            else Input.Press(word);
        }
        for (var i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
    }
    else if (words.Length > 1 && GameObject.Find(words[0]) is GameObject target)
    {
        target.SendMessage(words[1], words.Length > 2 ? int.Parse(words[2]) : null);
        Engine.Frame();
    }
    else
    {
        Console.WriteLine($"No active object {words[0]}, or no method given.");
        continue;
    }
    Print();
}

static void Print()
{
    Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}");
    foreach (var obj in Engine.Objects.Where(o => o.activeInHierarchy))
    {
        var position = obj.transform.position;
        var rotation = obj.transform.rotation;
        var screen = $"  {obj.name} ({position.x:0.00}, {position.y:0.00})";
        if (rotation.w != 1) screen += $" rotation ({rotation.x:0.00}, {rotation.y:0.00}, {rotation.z:0.00}, {rotation.w:0.00})";
        if (obj.GetComponent<Text>() is Text text) screen += $" \"{text.text}\"";
        if (obj.GetComponent<Animator>() is Animator animator)
            screen += string.Concat(animator.Parameters.Select(p => $" {p.Key}={p.Value}"));
        if (obj.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) screen += $" flipX={sprite.flipX}";
        Console.WriteLine(screen);
    }
}
