using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the scenes, runs 60 frames per game second, delivers the taps,
/// swipes and waits typed on its input, and prints the screen.
/// </summary>
public static class Host {

    public static void Start() {
        Scenes.Register();
        Scenes.MakeAllTime();
        Load("HomeScene");
    }

    /// <summary>Opens a scene and runs its first frame.</summary>
    public static void Load(string scene) {
        Application.LoadLevel(scene);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>Runs the commands, one a line, until the input ends or the game quits.</summary>
    public static void Run(TextReader input, TextWriter output) {
        Engine.quit = false;
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string error = words.Length == 0 ? null : words[0] switch {
                "click" when words.Length == 2 => Click(words[1]),
                "drag" when words.Length == 5 && words.Skip(1).All(w => int.TryParse(w, out _)) =>
                    Drag(int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]), int.Parse(words[4])),
                "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) => Wait(seconds),
                "name" => Name(line.TrimStart().Length > 5 ? line.TrimStart().Substring(5) : ""),
                "show" when words.Length == 1 => Show(output),
                _ => "unknown command: " + line,
            };
            if (error != null) {
                output.WriteLine(error);
            }
        }
    }

    /// <summary>OnMouseDown, a frame, OnMouseUp and OnMouseUpAsButton, then frames for a new scene to start.</summary>
    static string Click(string name) {
        GameObject target = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (target == null) {
            return "nothing visible is named " + name;
        }
        target.SendMessage("OnMouseDown");
        Engine.Step();
        target.SendMessage("OnMouseUp");
        target.SendMessage("OnMouseUpAsButton");
        Engine.Step();
        Engine.Step();
        return null;
    }

    /// <summary>A finger on the marble in that cell moves by dx, dy screen pixels, at most 10 a frame.</summary>
    static string Drag(int column, int row, int dx, int dy) {
        Marble marble = Application.loadedLevelName != "MiniGame" ? null
            : MarblesCreator.getMarbles().FirstOrDefault(m => m.getTablePositionX() == column && m.getTablePositionY() == row);
        if (marble == null) {
            return "no marble at " + column + " " + row;
        }
        Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
        Touch(TouchPhase.Began, start);
        marble.gameObject.SendMessage("OnMouseDown");
        Engine.Step();
        int steps = (int)Math.Ceiling(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 10.0);
        Vector2 position = start;
        for (int i = 1; i <= steps; i++) {
            position = new Vector2(start.x + dx * i / (float)steps, start.y + dy * i / (float)steps);
            Touch(TouchPhase.Moved, position);
            Engine.Step();
        }
        Touch(TouchPhase.Ended, position);
        marble.gameObject.SendMessage("OnMouseUp");
        Engine.Step();
        Input.touches = new Touch[0];
        return null;
    }

    static void Touch(TouchPhase phase, Vector2 position) {
        Input.touches = new[] { new Touch { phase = phase, position = position } };
    }

    static string Wait(float seconds) {
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) {
            Engine.Step();
        }
        return null;
    }

    /// <summary>Types into the name field and ends the edit, as the scene's end-edit event would.</summary>
    static string Name(string text) {
        GameController controller = Engine.Objects.Select(o => o.GetComponent<GameController>()).FirstOrDefault(c => c != null);
        if (controller == null || !controller.input.enabled) {
            return "no name field to type in";
        }
        controller.input.text = text;
        controller.UsernameChanged();
        Engine.Step();
        return null;
    }

    /// <summary>The board as the camera shows it: row 0 at the top, column 4 at the left; lower case while dropping.</summary>
    public static string[] Board() {
        char[][] rows = Enumerable.Range(0, MarblesCreator.NUMBER_OF_ROWS).Select(_ => ".....".ToCharArray()).ToArray();
        foreach (Marble marble in MarblesCreator.getMarbles()) {
            char letter = marble.getMarbleColor().ToString()[0];
            rows[marble.getTablePositionY()][4 - marble.getTablePositionX()] = marble.getMarbleState() == Marble.MarbleState.DROP ? char.ToLower(letter) : letter;
        }
        return rows.Select(r => new string(r)).ToArray();
    }

    static string Show(TextWriter output) {
        output.WriteLine("== " + Application.loadedLevelName + " ==");
        if (Application.loadedLevelName == "MiniGame") {
            output.WriteLine(string.Join(Environment.NewLine, Board()));
        }
        foreach (GameObject o in Engine.Objects.Where(o => o.GetComponent<Marble>() == null)) {
            string text = o.GetComponent<TextMesh>()?.text ?? o.GetComponent<UnityEngine.UI.Text>()?.text ?? o.GetComponent<UnityEngine.UI.InputField>()?.text;
            Renderer renderer = o.GetComponent<Renderer>();
            if (text != null) {
                output.WriteLine(o.name + ": " + text);
            } else if (renderer != null) {
                output.WriteLine(o.name + " [" + renderer.sharedMaterial?.name + "]");
            }
        }
        foreach (string label in GUI.labels) {
            output.WriteLine(label);
        }
        return null;
    }
}

public static class Program {
    public static void Main() {
        Host.Start();
        Host.Run(Console.In, Console.Out);
    }
}
