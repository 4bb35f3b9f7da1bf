// Stands in for the game server: start-up, settings and the HTTP side (gate, config bundle, notices).
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
    static int httpPort, tcpPort;
    static byte[] cfgZip, emptyZip;
    static readonly string[] bundles = { "pata", "newpata", "baoshimicheng", "danaolonggong", "shenhaixunbao", "baiguiyexing", "jijiasho", "julongchaoxue" };

    static void Main()
    {
        httpPort = Setting("GAME_SERVER_HTTP_PORT", 18080);
        tcpPort = Setting("GAME_SERVER_TCP_PORT", 18081);
        string cfgText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cfg_data.json"));
        Cfg.Load(cfgText);
        MemoryStream ms = new MemoryStream();
        using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        using (StreamWriter w = new StreamWriter(zip.CreateEntry("cfg_data").Open()))
        {
            w.Write(cfgText);
        }
        cfgZip = ms.ToArray();
        ms = new MemoryStream();
        new ZipArchive(ms, ZipArchiveMode.Create, true).Dispose();
        emptyZip = ms.ToArray();
        Listen(tcpPort, c => new Session(c).Run());
        Console.WriteLine("game server stand-in: http 127.0.0.1:" + httpPort + ", tcp 127.0.0.1:" + tcpPort);
        Listen(httpPort, Http).Join();
    }

    static int Setting(string name, int dflt)
    {
        string v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? dflt : int.Parse(v);
    }

    static Thread Listen(int port, Action<TcpClient> serve)
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        Thread t = new Thread(() =>
        {
            while (true)
            {
                TcpClient c = l.AcceptTcpClient();
                new Thread(() =>
                {
                    try
                    {
                        serve(c);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }) { IsBackground = true }.Start();
            }
        });
        t.Start();
        return t;
    }

    /// <summary>
    /// The mini-game bundles that the gate lists (Name, AssetName, DownloadUrl, Version): empty bundles, whose assets are blank.
    /// </summary>
    static string SmallGames(string self)
    {
        return "[" + string.Join(",", Array.ConvertAll(bundles, n => "{\"Name\":\"" + n + "\",\"AssetName\":\"" + n + "\",\"DownloadUrl\":\"" + self + "/ab/" + n + "\",\"Version\":\"1\"}")) + "]";
    }

    /// <summary>
    /// Minimal HTTP/1.1: one request per connection, answered by path.
    /// </summary>
    static void Http(TcpClient c)
    {
        using (c)
        {
            NetworkStream s = c.GetStream();
            StreamReader r = new StreamReader(s, Encoding.ASCII);
            string line = r.ReadLine() ?? "";
            string[] parts = line.Split(' ');
            string path = parts.Length > 1 ? parts[1] : "/";
            while (!string.IsNullOrEmpty(r.ReadLine()))
            {
            }
            string self = "http://127.0.0.1:" + httpPort;
            string type = "application/json; charset=utf-8";
            byte[] body;
            if (path.StartsWith("/gate/config"))
            {
                body = Encoding.UTF8.GetBytes("{\"Res\":1,\"Data\":{\"Status\":0,\"Address\":\"127.0.0.1\",\"Port\":" + tcpPort +
                    ",\"WebService\":\"" + self + "\",\"ChannelAddress\":\"" + self + "\",\"LoginAddress\":\"" + self +
                    "\",\"version\":1,\"CfgAbUrl\":\"" + self + "/cfg_data.ab\",\"IsShiMing\":0,\"WxRealName\":0,\"RealIp\":\"127.0.0.1\"," +
                    "\"SmallGame\":" + SmallGames(self) + ",\"IsNickLogin\":\"1\",\"IsOpenGW\":\"0\",\"WxLogin\":\"0\",\"IsOpenZx\":\"1\",\"IsOpenYsxy\":\"0\"}}");
            }
            else if (path.StartsWith("/gate/small_game"))
            {
                body = Encoding.UTF8.GetBytes("{\"Res\":1,\"Data\":" + SmallGames(self) + "}");
            }
            else if (path.StartsWith("/ab/"))
            {
                body = emptyZip;
                type = "application/octet-stream";
            }
            else if (path.StartsWith("/cfg_data.ab"))
            {
                body = cfgZip;
                type = "application/octet-stream";
            }
            else if (path.StartsWith("/activity/"))
            {
                body = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
                type = "image/png";
            }
            else if (path.StartsWith("/extend/notice"))
            {
                body = Encoding.UTF8.GetBytes(Cfg.Notice(path));
                type = "text/plain; charset=utf-8";
            }
            else
            {
                body = Encoding.UTF8.GetBytes("{\"Res\":0}");
            }
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            s.Write(head, 0, head.Length);
            s.Write(body, 0, body.Length);
        }
    }
}
