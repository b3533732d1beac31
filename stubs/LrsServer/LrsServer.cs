// Stands in for the LRS (xAPI learning record store) that StatementSender posts to: an HTTP server
// on 127.0.0.1 taking POST .../statements with {"version","anonym","statements"}; it keeps the
// statements in a file (one JSON statement a line) and answers as an LRS does: 200 with the JSON
// array of the stored statement ids, 400 for a malformed body or a missing
// X-Experience-API-Version header, 401 without Authorization.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LrsStandIn
{
    public class LrsServer : IDisposable
    {
        /// <summary>One accepted POST: where it went, its Authorization, envelope fields and the ids stored.</summary>
        public class Batch
        {
            public string Path, Authorization, Version;
            public bool Anonym;
            public List<string> Ids;
        }

        readonly List<JObject> statements = new List<JObject>();
        readonly List<Batch> batches = new List<Batch>();
        HttpListener listener;
        Thread loop;

        public LrsServer(int port, string filePath) { Port = port; FilePath = Path.GetFullPath(filePath); }

        public int Port { get; }
        public string FilePath { get; }
        public string Url => $"http://127.0.0.1:{Port}/";
        /// <summary>Writes a line to the console for each request.</summary>
        public bool Verbose { get; set; }

        /// <summary>Every statement kept (those the file held at Start, then those received).</summary>
        public IReadOnlyList<JObject> Statements { get { lock (statements) return statements.ToList(); } }
        public IReadOnlyList<Batch> Batches { get { lock (statements) return batches.ToList(); } }

        public void Start()
        {
            lock (statements)
            {
                statements.Clear();
                if (File.Exists(FilePath))
                    statements.AddRange(File.ReadAllLines(FilePath).Where(l => l.Trim().Length > 0).Select(JObject.Parse));
            }
            listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            loop = new Thread(Serve) { IsBackground = true, Name = "LRS stand-in" };
            loop.Start();
        }

        public void Stop()
        {
            listener?.Close();
            loop?.Join();
            listener = null;
        }

        public void Dispose() => Stop();

        /// <summary>A port nothing listens on now, for tests.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
                var request = context.Request;
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                var (status, answer) = Answer(request, body);
                if (Verbose) Console.WriteLine($"{request.HttpMethod} {request.Url.AbsolutePath} -> {status} {answer}");
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.AddHeader("X-Experience-API-Version", "1.0.3");
                try { context.Response.OutputStream.Write(bytes, 0, bytes.Length); context.Response.Close(); }
                catch (Exception e) when (e is HttpListenerException || e is IOException) { }
            }
        }

        (int, string) Answer(HttpListenerRequest request, string body)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/');
            if (!path.EndsWith("/statements")) return (404, Error("no such resource: " + path));
            // Only POST is served. An xAPI LRS also answers GET on its statements resource with a
            // query result, but here any GET gets 405.
            if (request.HttpMethod != "POST") return (405, Error("statements are posted"));
            string authorization = request.Headers["Authorization"];
            if (string.IsNullOrWhiteSpace(authorization)) return (401, Error("Authorization header missing"));
            if (string.IsNullOrEmpty(request.Headers["X-Experience-API-Version"])) return (400, Error("X-Experience-API-Version header missing"));
            JObject envelope;
            try { envelope = JObject.Parse(body); }
            catch (JsonException e) { return (400, Error("malformed JSON: " + e.Message)); }
            // Here the body must be an envelope object. The xAPI statements resource itself takes
            // a single statement or a bare array of statements.
            if (envelope["version"]?.Type != JTokenType.String || !(envelope["statements"] is JArray list))
                return (400, Error("expected {\"version\", \"anonym\", \"statements\": [...]}"));
            var received = new List<JObject>();
            foreach (var item in list)
            {
                if (!(item is JObject statement) || !(statement["actor"] is JObject) || !(statement["verb"] is JObject))
                    return (400, Error("a statement lacks its actor or verb"));
                if (statement["id"] != null && !Guid.TryParse((string)statement["id"], out _))
                    return (400, Error("a statement id is not a UUID"));
                // Only id and stored are added. An xAPI LRS also sets authority, and it does not
                // keep two statements with one id, whereas here an id that is already kept is
                // stored again.
                statement = (JObject)statement.DeepClone();
                if (statement["id"] == null) statement["id"] = Guid.NewGuid().ToString();
                statement["stored"] = DateTime.UtcNow.ToString("o");
                received.Add(statement);
            }
            var ids = received.Select(s => (string)s["id"]).ToList();
            lock (statements)
            {
                File.AppendAllLines(FilePath, received.Select(s => s.ToString(Formatting.None)));
                statements.AddRange(received);
                batches.Add(new Batch { Path = request.Url.AbsolutePath, Authorization = authorization, Version = (string)envelope["version"], Anonym = (bool?)envelope["anonym"] ?? false, Ids = ids });
            }
            return (200, JsonConvert.SerializeObject(ids));
        }

        static string Error(string message) => JsonConvert.SerializeObject(new { error = true, message });

        /// <summary>LrsServer [port] [file]: port from the argument, else LRS_PORT, else 8090; file from
        /// the argument, else LRS_FILE, else lrs-statements.jsonl in the current folder.</summary>
        static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("LRS_PORT") ?? "8090");
            string file = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("LRS_FILE") ?? "lrs-statements.jsonl";
            var server = new LrsServer(port, file) { Verbose = true };
            server.Start();
            Console.WriteLine($"LRS stand-in on {server.Url}, statements kept in {server.FilePath} ({server.Statements.Count} so far)");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }
}
