// Plain stand-in of Pulsator's score server (not the real one): the two php endpoints, in memory.
// Run: dotnet run --project stubs/ScoreServer -- PORT, then reach it through http_proxy=http://127.0.0.1:PORT.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

public class ScoreServer
{
    public sealed class Entry
    {
        public string gameID;
        public float score;
        public string slot0;
        public string slot1;
        public string slot2;
        public string username;
    }

    const string Salt = "YOUR_HASH_SALT";

    readonly HttpListener listener = new HttpListener();

    public readonly Dictionary<string, Entry> best = new Dictionary<string, Entry>();

    public static void Main(string[] args)
    {
        if (args.Length != 1 || !int.TryParse(args[0], out int port))
        {
            Console.WriteLine("usage: ScoreServer PORT");
            return;
        }
        new ScoreServer().Start(port);
        Console.WriteLine("score server stand-in listening on port " + port);
        Task.Delay(-1).Wait();
    }

    public void Start(int port)
    {
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            Dictionary<string, string> form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .ToDictionary(pair => WebUtility.UrlDecode(pair[0]), pair => pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : "");
            int status;
            string answer;
            lock (best)
            {
                try
                {
                    (status, answer) = Answer(context.Request.Url.AbsolutePath, form);
                }
                catch (Exception e) when (e is KeyNotFoundException || e is FormatException)
                {
                    (status, answer) = (400, "missing or bad field");
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    (int, string) Answer(string path, Dictionary<string, string> form)
    {
        if (!form.TryGetValue("md5hashing", out string hash) || hash != Hash(Salt))
        {
            return (403, "wrong hash");
        }
        if (path == "/pulsator/app/uploadhighscores.php")
        {
            float score = float.Parse(form["score"], CultureInfo.InvariantCulture);
            string gameID = form["gameID"];
            if (!best.TryGetValue(gameID, out Entry entry) || score > entry.score)
            {
                best[gameID] = new Entry { gameID = gameID, score = score, slot0 = form["slot0"], slot1 = form["slot1"], slot2 = form["slot2"], username = form["username"] };
            }
            return (200, "ok");
        }
        if (path == "/pulsator/app/highscores.php")
        {
            IEnumerable<string> rows = best.Values.OrderByDescending(e => e.score).Take(18).Select((e, i) => string.Join("%",
                i + 1, e.score.ToString(CultureInfo.InvariantCulture), e.slot2, e.slot1, e.slot0, e.username, e.gameID == form["gameID"] ? "YES" : "NO"));
            return (200, string.Join("|", rows));
        }
        return (404, "not found");
    }

    static string Hash(string input)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
    }
}
