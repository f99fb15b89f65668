// Stand-in for the dreamlo leaderboard web service that the game uploads to and reads from. It
// listens on 127.0.0.1 only and keeps its boards in memory while it runs. A request may name the
// whole URL (http://dreamlo.com/lb/...), as a proxy gets it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class DreamloServer {

    public const int DEFAULT_PORT = 8089;

    class Entry {
        public string name, text;
        public int score, seconds;
        public DateTime date;
    }

    readonly TcpListener listener;
    readonly Dictionary<string, string> publicCodes = new Dictionary<string, string>();
    readonly Dictionary<string, List<Entry>> boards = new Dictionary<string, List<Entry>>();

    /// <summary>Boards come as PRIVATE=PUBLIC code pairs.</summary>
    public DreamloServer(int port, IEnumerable<string> codePairs) {
        foreach (string[] pair in codePairs.Select(p => p.Split('='))) {
            publicCodes[pair[0]] = pair[1];
            boards[pair[1]] = new List<Entry>();
        }
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
    }

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    /// <summary>Answers requests in the background until the process ends.</summary>
    public void Start() => Task.Run(async () => {
        while (true) {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Serve(client));
        }
    });

    void Serve(TcpClient client) {
        using (client) {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) {
            }
            string target = request.Length > 1 ? request[1] : "";
            if (target.StartsWith("http://")) {
                target = target.Substring(target.IndexOf('/', "http://".Length));
            }
            string body = Answer(target.Split('/'));
            string head = body == null ? "404 Not Found" : "200 OK";
            byte[] content = Encoding.UTF8.GetBytes(body ?? "Not found");
            byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + head + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(header);
            stream.Write(content);
        }
    }

    /// <summary>/lb/PRIVATE/add/NAME/SCORE/SECONDS/TEXT or /lb/PUBLIC/pipe/; null for anything else.</summary>
    string Answer(string[] path) {
        // Only add and pipe are answered; other requests the dreamlo service knows, such as
        // delete, clear, json or xml, get a 404 here.
        if (path.Length < 4 || path[0] != "" || path[1] != "lb") {
            return null;
        }
        lock (boards) {
            if (path[3] == "add" && path.Length >= 7 && publicCodes.ContainsKey(path[2]) && int.TryParse(path[5], out int score)) {
                List<Entry> board = boards[publicCodes[path[2]]];
                string name = WebUtility.UrlDecode(path[4]);
                Entry entry = board.Find(e => e.name == name);
                if (entry == null) {
                    entry = new Entry { name = name, score = int.MinValue };
                    board.Add(entry);
                }
                if (score > entry.score) {
                    entry.score = score;
                    int.TryParse(path[6], out entry.seconds);
                }
                entry.text = path.Length > 7 ? WebUtility.UrlDecode(path[7]) : "";
                entry.date = DateTime.Now;
                return "OK";
            }
            if (path[3] == "pipe" && boards.TryGetValue(path[2], out List<Entry> entries)) {
                return string.Concat(entries.OrderByDescending(e => e.score).Select((e, i) =>
                    e.name + "|" + e.score + "|" + e.seconds + "|" + e.text + "|" + e.date.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture) + "|" + i + "\n"));
            }
        }
        return null;
    }

    /// <summary>Arguments: a port (default 8089) and PRIVATE=PUBLIC code pairs.</summary>
    public static void Main(string[] args) {
        int port = args.Where(a => !a.Contains('=')).Select(int.Parse).DefaultIfEmpty(DEFAULT_PORT).First();
        DreamloServer server = new DreamloServer(port, args.Where(a => a.Contains('=')));
        Console.WriteLine("Leaderboards on 127.0.0.1:" + server.Port);
        server.Start();
        Task.Delay(-1).Wait();
    }
}
