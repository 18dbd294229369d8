// Plays Unity's part: starts GameMain, runs frames and reads the player's input from standard input.
using System;
using System.Globalization;
using Game.Main;
using UnityEngine;
using UnityEngine.UI;

// Creates the GameMain object and runs one frame of Engine, then reads commands from standard
// input until it ends. Each line becomes a click, typed text, a touch, a wait or a show or pause
// call on Engine, and an unknown command prints the command list.
Console.WriteLine("persistentDataPath: " + Application.persistentDataPath);
new GameObject("GameMain").AddComponent<GameMain>();
Engine.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    // The split keeps at most three parts, so typed text keeps its spaces: "type Name hello world"
    // gives the text "hello world".
    string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line.Trim());
    switch (words[0])
    {
        case "click":
            Engine.Click(words[1]);
            break;
        case "type":
            // When Find gives null, the ?. skips both GetComponent and the assignment.
            Engine.Find(words[1])?.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
            break;
        case "touch":
            // The line is split again without a limit, because the three-part split would leave
            // "began 1.5 2" as a single word.
            string[] touch = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Engine.Touch(int.Parse(touch[1]), Enum.Parse<TouchPhase>(touch[2], true), float.Parse(touch[3], CultureInfo.InvariantCulture), float.Parse(touch[4], CultureInfo.InvariantCulture));
            break;
        case "wait":
            Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            break;
        case "show":
            Engine.Show();
            break;
        case "pause":
            Engine.Pause();
            break;
        default:
            Console.WriteLine("commands: click <path>, type <path> <text>, touch <finger> <began|moved|ended> <x> <y>, wait <seconds>, show, pause");
            break;
    }
}
// Reached once standard input ends.
Engine.Pause();
