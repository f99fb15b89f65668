using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Plays the game through the example's host: in this process, started once on a new data folder,
/// or as the example program itself, started as a player starts it.
/// </summary>
static class Game {

    static string proxy;

    static Game() {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        NewServer();
        Host.Start();
    }

    /// <summary>A new, empty leaderboard server on this machine, which the game reaches from now on.</summary>
    public static void NewServer() {
        DreamloServer server = new DreamloServer(0, new[] {
            Highscores.PRIVATE_CODE + "=" + Highscores.PUBLIC_CODE, Highlevels.PRIVATE_CODE + "=" + Highlevels.PUBLIC_CODE });
        server.Start();
        proxy = "http://127.0.0.1:" + server.Port;
        HttpClient.DefaultProxy = new WebProxy(proxy);
    }

    /// <summary>A request to the leaderboard server, as a game would make it.</summary>
    public static HttpResponseMessage Get(string path) => new HttpClient().GetAsync(Highscores.WEB_URL + path).Result;

    public static string Leaderboard(string publicCode) => Get(publicCode + "/pipe/").Content.ReadAsStringAsync().Result;

    /// <summary>Runs typed commands; returns what was printed, the engine's lines too.</summary>
    public static string Run(params string[] commands) {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try {
            Host.Run(new StringReader(string.Join("\n", commands)), output);
        } finally {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// A new game whose board holds only the given rows, from firstRow on, written as the screen
    /// shows them: column 4 first, upper case resting in its cell, lower case dropping in.
    /// </summary>
    public static void Board(int firstRow, params string[] rows) {
        GameSummary.resetSummary();
        Host.Load("MiniGame");
        foreach (Marble marble in MarblesCreator.getMarbles()) {
            UnityEngine.Object.Destroy(marble.gameObject);
        }
        MarblesCreator.clearMarbles();
        for (int y = 0; y < rows.Length; y++) {
            for (int i = 0; i < 5; i++) {
                char c = rows[y][i];
                if (c != '.') {
                    Marble marble = MarblesCreator.singleton.addNewMarble(4 - i, firstRow + y, (Marble.MarbleColor)"RGBY".IndexOf(char.ToUpper(c)));
                    if (char.IsUpper(c)) {
                        marble.setMarbleState(Marble.MarbleState.HOLD);
                        marble.forceUpdateTablePosition();
                    }
                }
            }
        }
    }

    public static Marble MarbleAt(int column, int row) =>
        Array.Find(MarblesCreator.getMarbles(), m => m.getTablePositionX() == column && m.getTablePositionY() == row);

    public static string NewHome() => Directory.CreateTempSubdirectory().FullName;

    /// <summary>Saves boxes as the game does, in the data folder of that home.</summary>
    public static void SaveBoxes(string home, List<ScenarioBox> boxes) {
        Directory.CreateDirectory(home + "/.marbles");
        using FileStream file = File.Create(home + "/.marbles/playerBoxes.dat");
        new BinaryFormatter().Serialize(file, boxes);
    }

    /// <summary>The example program, with its data in that home and the commands typed on its input.</summary>
    public static string Start(string home, params string[] commands) {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location) {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        info.Environment["HOME"] = home;
        info.Environment["http_proxy"] = proxy;
        using Process process = Process.Start(info);
        process.StandardInput.Write(string.Join("\n", commands));
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }
}
