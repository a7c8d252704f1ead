// STAND-IN for the feed host (prices.example) used by the RenneBex client.
// For local runs and tests only; it is not the real service.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace FeedServer
{
    public class FeedServer
    {
        readonly string data;
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, string> checksums = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        FeedServer(string dataDir) { data = Path.GetFullPath(dataDir); }

        public static FeedServer Start(string dataDir, int port)
        {
            var s = new FeedServer(dataDir);
            s.listener.Prefixes.Add("http://*:" + port + "/");
            s.listener.Start();
            new Thread(s.Loop) { IsBackground = true }.Start();
            return s;
        }

        public void Stop()
        {
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }

        static void Main(string[] args)
        {
            string dir = args.Length > 0 ? args[0] : "data";
            int port = args.Length > 1 ? int.Parse(args[1]) : 18080;
            Start(dir, port);
            Console.WriteLine("FeedServer (stand-in for prices.example) on 127.0.0.1:" + port + " serving " + Path.GetFullPath(dir));
            Thread.Sleep(Timeout.Infinite);
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            try
            {
                byte[] body = Route(ctx.Request);
                if (body == null) { ctx.Response.StatusCode = 404; body = Encoding.UTF8.GetBytes("Not found"); }
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                try { ctx.Response.StatusCode = 500; Write(ctx, e.Message); } catch (Exception) { }
            }
            finally { try { ctx.Response.Close(); } catch (Exception) { } }
        }

        static void Write(HttpListenerContext ctx, string text)
        {
            var b = Encoding.UTF8.GetBytes(text);
            ctx.Response.OutputStream.Write(b, 0, b.Length);
        }

        byte[] Route(HttpListenerRequest req)
        {
            string path = req.Url.AbsolutePath;
            string method = req.HttpMethod;
            if (method == "GET" && path.StartsWith("/feed/")) return FileIn("feed", path.Substring(6));
            if (method == "GET" && path.StartsWith("/eod/")) return FileIn("eod", path.Substring(5));
            if (method == "GET" && path.StartsWith("/zip/") && path.EndsWith(".zip"))
            {
                string name = path.Substring(5, path.Length - 9);
                return name == "eod" || name == "intraday" || name == "MetaStock" ? Zip(name) : null;
            }
            if (method == "POST" && path == "/intraday/login.php") return Text(Login(req));
            if (method == "GET" && path == "/intraday/check1person.php")
            {
                string email = Query(req, "email") ?? "";
                lock (checksums) return Text(checksums.TryGetValue(email, out var c) ? c : "");
            }
            if (method == "GET" && path == "/realtime/eod.php") return RealtimeEod(Query(req, "next"));
            if (method == "GET" && path == "/intraday/realtime.php") return RealtimeIntraday(Query(req, "time"));
            return null;
        }

        static byte[] Text(string s) { return Encoding.UTF8.GetBytes(s); }

        static string Query(HttpListenerRequest req, string key)
        {
            return ParseForm(req.Url.Query.TrimStart('?')).TryGetValue(key, out var v) ? v : null;
        }

        static Dictionary<string, string> ParseForm(string s)
        {
            var d = new Dictionary<string, string>();
            foreach (var part in s.Split('&'))
            {
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                string k = eq < 0 ? part : part.Substring(0, eq);
                string v = eq < 0 ? "" : part.Substring(eq + 1);
                d[Unescape(k)] = Unescape(v);
            }
            return d;
        }

        static string Unescape(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

        byte[] FileIn(string folder, string name)
        {
            name = Uri.UnescapeDataString(name);
            if (name.Length == 0 || name.Contains("..") || name.Contains("/") || name.Contains("\\")) return null;
            string file = Path.Combine(data, folder, name);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        byte[] Zip(string name)
        {
            string root = Path.Combine(data, name);
            if (!Directory.Exists(root)) return null;
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                foreach (var file in Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    string rel = file.Substring(root.Length).TrimStart('/', '\\').Replace('\\', '/');
                    using (var es = zip.CreateEntry(name + "/" + rel).Open())
                    {
                        var bytes = File.ReadAllBytes(file);
                        es.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            return ms.ToArray();
        }

        string Login(HttpListenerRequest req)
        {
            string body;
            using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            var form = ParseForm(body);
            form.TryGetValue("email", out var email);
            form.TryGetValue("password", out var password);
            foreach (var line in File.ReadAllLines(Path.Combine(data, "accounts.txt"), Encoding.UTF8))
            {
                var f = line.Trim().Split('|');
                if (f.Length < 4 || !string.Equals(f[0], email, StringComparison.OrdinalIgnoreCase) || f[1] != password) continue;
                string checksum = Guid.NewGuid().ToString("N").Substring(0, 16);
                lock (checksums) checksums[f[0]] = checksum;
                return new JObject { ["checksum"] = checksum, ["name"] = f[2], ["vip"] = f[3] }.ToString();
            }
            return new JObject { ["error"] = "Sai email hoặc mật khẩu" }.ToString();
        }

        byte[] RealtimeEod(string next)
        {
            string file = Path.Combine(data, "realtime_eod.json");
            if (!File.Exists(file)) return null;
            long stamp = File.GetLastWriteTimeUtc(file).Ticks;
            var json = JObject.Parse(File.ReadAllText(file, Encoding.UTF8));
            JToken rows = next == stamp.ToString() ? new JArray() : json["data"] ?? new JArray();
            return Text(new JObject { ["next"] = stamp, ["data"] = rows }.ToString());
        }

        byte[] RealtimeIntraday(string time)
        {
            string file = Path.Combine(data, "realtime_intraday.json");
            if (!File.Exists(file)) return null;
            int.TryParse(time, out int after);
            var json = JObject.Parse(File.ReadAllText(file, Encoding.UTF8));
            var result = new JObject();
            foreach (var p in json.Properties())
            {
                var rows = new JArray(p.Value.Select(v => (string)v).Where(r => int.TryParse(r.Split('-')[0], out int t) && t > after));
                if (rows.Count > 0) result[p.Name] = rows;
            }
            return Text(new JObject { ["date"] = DateTime.Now.ToString("yyyyMMdd"), ["data"] = result }.ToString());
        }
    }
}
