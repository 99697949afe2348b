// Stand-in for the game's online high-score server, which these machines lack: a small program
// that listens on the loopback address it is given, keeps the records in memory by game name and
// answers Database's POST with the ranks Database reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public static class ScoreServer
{
    class Record
    {
        public int Id { get; set; }
        public string Nick { get; set; }
        public int Score { get; set; }
        public int Ranking { get; set; }
        public DateTime Date { get; set; }
    }

    class Posted
    {
        public string Nick { get; set; }
        public int Score { get; set; }
        public string GameName { get; set; }
    }

    public static void Main(string[] args)
    {
        string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
        Start(prefix);
        Console.WriteLine("score server listening on " + prefix);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Listens on the prefix (such as http://127.0.0.1:5080/) until the listener is stopped.
    /// </summary>
    public static HttpListener Start(string prefix)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        var games = new Dictionary<string, List<Record>>();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                lock (games)
                    Answer(context, games);
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context, Dictionary<string, List<Record>> games)
    {
        string answer;
        try
        {
            Posted posted = JsonSerializer.Deserialize<Posted>(new StreamReader(context.Request.InputStream).ReadToEnd());
            if (!games.TryGetValue(posted.GameName ?? "", out List<Record> records))
                games[posted.GameName ?? ""] = records = new List<Record>();
            var current = new Record { Id = records.Count + 1, Nick = posted.Nick, Score = posted.Score, Date = DateTime.UtcNow };
            records.Add(current);
            // The highest score ranks first; an equal score ranks below the older one.
            List<Record> ranked = records.OrderByDescending(record => record.Score).ToList();
            for (int i = 0; i < ranked.Count; i++)
                ranked[i].Ranking = i + 1;
            int at = ranked.IndexOf(current);
            Func<int, Record> rank = i => i >= 0 && i < ranked.Count ? ranked[i] : null;
            answer = JsonSerializer.Serialize(new Dictionary<string, Record>
            {
                { "FirstRecord", rank(0) },
                { "SecondRecord", rank(1) },
                { "ThirdRecord", rank(2) },
                { "BeforeRecord", rank(at - 1) },
                { "CurrentRecord", current },
                { "AfterRecord", rank(at + 1) },
            });
        }
        catch (JsonException e)
        {
            context.Response.StatusCode = 400;
            answer = e.Message;
        }
        byte[] body = Encoding.UTF8.GetBytes(answer);
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
