// The start: plays the engine's part. It loads the title scene, then reads a line at a time from
// standard input: a key name presses that key for a moment, "wait S" runs S seconds of game time.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register();
Engine.Out = Console.Out;
Engine.LoadScene("Title");

string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        Engine.Run(seconds);
    else if (Enum.TryParse(words[0], true, out KeyCode key) && !int.TryParse(words[0], out _))
        Engine.Press(key);
    else
        Console.WriteLine("? a key name (q, e, g, mouse0, ...) or wait S");
}
