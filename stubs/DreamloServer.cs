// Stand-in for the dreamlo leaderboard web service that Analytics counts its events on: a small
// working replacement, an HTTP server on 127.0.0.1 (a free port) with add/NAME/SCORE, which keeps
// the higher score, and pipe-get/NAME, which answers "NAME|SCORE|0||date|index" or nothing when the
// name is unknown. The path is URL-decoded before it is split; each private/public code pair has
// its own board.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class DreamloServer : IDisposable
{
    class Board
    {
        public readonly Dictionary<string, (int score, DateTime date)> entries = new Dictionary<string, (int, DateTime)>();
    }

    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly Dictionary<string, Board> byPrivate = new Dictionary<string, Board>(), byPublic = new Dictionary<string, Board>();

    /// <summary>Starts at once on a free loopback port.</summary>
    public DreamloServer()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    /// <summary>The base URL that Analytics' webURL takes: http://127.0.0.1:PORT/lb/</summary>
    public string Url => $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/lb/";

    public void AddBoard(string privateCode, string publicCode)
    {
        var board = new Board();
        lock (byPrivate)
        {
            byPrivate[privateCode] = board;
            byPublic[publicCode] = board;
        }
    }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; }
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                (int status, string body) = requestLine.Length > 1 ? Answer(requestLine[1]) : (400, "");
                byte[] content = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes(
                    $"HTTP/1.1 {status} {(status == 200 ? "OK" : "Error")}\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
            }
        }
    }

    (int, string) Answer(string rawPath)
    {
        string[] parts = Uri.UnescapeDataString(rawPath).Trim('/').Split('/');
        if (parts.Length < 4 || parts[0] != "lb") return (404, "");
        lock (byPrivate)
        {
            if (parts[2] == "add" && parts.Length >= 5 && byPrivate.TryGetValue(parts[1], out Board board) &&
                int.TryParse(parts[4], out int score))
            {
                string name = parts[3];
                if (!board.entries.TryGetValue(name, out var old) || old.score < score) board.entries[name] = (score, DateTime.Now);
                return (200, "OK");
            }
            if (parts[2] == "pipe-get" && byPublic.TryGetValue(parts[1], out board))
            {
                if (!board.entries.TryGetValue(parts[3], out var entry)) return (200, "");
                int index = board.entries.Values.Count(e => e.score > entry.score);
                string date = entry.date.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture);
                return (200, $"{parts[3]}|{entry.score}|0||{date}|{index}");
            }
        }
        return (404, "");
    }

    public void Dispose() => listener.Stop();
}
