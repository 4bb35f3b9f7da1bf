using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the server stand-in on 127.0.0.1 and the player's scene "main", as the README's two
/// commands do, with the data folder in a temporary folder.
/// </summary>
public sealed class GameFixture : IDisposable
{
    public static readonly string Root = FindRoot();
    readonly Process server;

    public GameFixture()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
        Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", Path.Combine(Root, "data", "Resources"));
        Environment.SetEnvironmentVariable("GAME_LOG", "quiet");
        int http, tcp;
        do
        {
            http = FreePort();
            tcp = FreePort();
            var start = new ProcessStartInfo("dotnet", "run --no-build --project " + Path.Combine(Root, "stubs", "GameServer"))
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            start.Environment["GAME_SERVER_HTTP_PORT"] = http.ToString();
            start.Environment["GAME_SERVER_TCP_PORT"] = tcp.ToString();
            server = Process.Start(start);
            server.OutputDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
        }
        while (!Started(tcp) || !Started(http));
        Environment.SetEnvironmentVariable("GAME_HOST_MAP", $"gate-a.example=127.0.0.1:{http};gate-b.example=127.0.0.1:{http};gate-c.example=127.0.0.1:{http}");
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("main");
        Msg.MessageCenter.Instance.addObsever(Msg.PCK.GetSystemConfigRepId, d => configs++);
    }

    static int configs;

    /// <summary>
    /// Runs frames until no reply is on its way (a login's, and those that its replies ask for): the server answers a
    /// session's requests in turn, so a round trip that meets no other packet in the game's packet log comes last.
    /// </summary>
    public static void Settle()
    {
        var clock = Stopwatch.StartNew();
        int packets;
        do
        {
            Assert.True(clock.Elapsed.TotalSeconds < 60, "replies kept coming for 60 s");
            int n = configs;
            packets = SOLMEREN.GMPackage.count;
            SOLMEREN.SocketManager.Instance.SendMsg(Msg.PCK.GetSystemConfigReqId, new Msg.GetSystemConfigReq());
            Until(() => configs > n);
        }
        while (SOLMEREN.GMPackage.count != packets + 2);
    }

    /// <summary>
    /// Runs frames until no bundle release is pending: ABManager frees the current bundle 1 s (wall clock) after each load,
    /// so a release still pending from a game played before would free the next game's bundle.
    /// </summary>
    public static void Released()
    {
        Until(() => !SOLMEREN.Lib.GlobalTaskQueue.TaskQueue.Values.Any(t => t?.Method.DeclaringType.FullName.StartsWith("SOLMEREN.Lib.ABManager") == true));
    }

    /// <summary>Runs frames until the condition holds; the network gets real time between frames.</summary>
    public static void Until(Func<bool> condition, float seconds = 20f)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > seconds) throw new TimeoutException("condition not met in " + seconds + " s");
            Engine.Step();
            Thread.Sleep(1);
        }
    }

    /// <summary>
    /// Runs frames at the player's pace (30 a second of real time) until the condition holds: in a room the fish swim
    /// on the frame clock while the game's own timing (shots, bullets, server) reads the wall clock.
    /// </summary>
    public static void Play(Func<bool> condition, float seconds = 20f)
    {
        var clock = Stopwatch.StartNew();
        long frames = 0;
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "condition not met in " + seconds + " s");
            if (frames < clock.Elapsed.TotalSeconds / Engine.FrameTime)
            {
                Engine.Step();
                frames++;
            }
            else
            {
                Thread.Sleep(2);
            }
        }
    }

    /// <summary>The active object at a path, after frames run until it shows.</summary>
    public static GameObject Shown(string path)
    {
        Until(() => Engine.Find(path) != null);
        return Engine.Find(path);
    }

    /// <summary>The text of the label at a path, once it shows.</summary>
    public static string Text(string path)
    {
        return Shown(path).GetComponent<UILabel>().text;
    }

    /// <summary>Whether a message toast with that text shows (for a second or two of frames: wait for it apart from what later replies bring).</summary>
    public static bool Toast(string text)
    {
        return UnityEngine.Object.FindObjectsOfType<SOLMEREN.Common.View.MessageToast>().Any(t => t.labelContent.GetComponent<UILabel>().text.Contains(text));
    }

    /// <summary>Presses Space once MousePos may fire: at most 5 shots a second by the wall clock, counted from the room's start.</summary>
    public static void Space()
    {
        Thread.Sleep(250);
        Engine.PressKey(KeyCode.Space);
    }

    /// <summary>What the program printed on its error output while the steps ran.</summary>
    public static string ErrorsOf(Action steps)
    {
        return Printed(steps, Console.Error, Console.SetError);
    }

    /// <summary>What the player's tree command prints for a path.</summary>
    public static string Tree(string path)
    {
        float wait = 0;
        return Printed(() => Commands.Run("tree " + path, ref wait), Console.Out, Console.SetOut);
    }

    /// <summary>What the steps printed on an output (its writer and setter), which is given back after.</summary>
    static string Printed(Action steps, System.IO.TextWriter output, Action<System.IO.TextWriter> set)
    {
        System.IO.StringWriter printed = new System.IO.StringWriter();
        set(printed);
        try
        {
            steps();
        }
        finally
        {
            set(output);
        }
        return printed.ToString();
    }

    /// <summary>Clicks the object once it shows and a frame has drawn it (its Start has run).</summary>
    public static void Click(string path)
    {
        GameObject go = Shown(path);
        Engine.Step();
        Commands.Click(go);
    }

    /// <summary>Presses the pointer on the object at the screen point, once it shows and a frame has drawn it.</summary>
    public static void Press(string path, float x, float y)
    {
        GameObject go = Shown(path);
        Engine.Step();
        Commands.Press(go, x, y);
    }

    /// <summary>
    /// Back to the lobby with no other panel open: leaves a room (the leave request that the room
    /// menu's confirm sends), logs in as a guest when the login screen shows (the guest button's
    /// handler), waits out the replies on their way and the last game's bundle release, then closes every other pushed
    /// panel through UIManager and every message box.
    /// </summary>
    public static void Lobby()
    {
        const string lobby = "UI Root/Resolution/LobbyPanel", login = "UI Root/Resolution/FastLoginPanel";
        if (SOLMEREN.Lib.SceneManager.GetCurrentScene() != "main")
        {
            SOLMEREN.GameBuyu.GamePuTongController.Instance.SendLeaveTabel();
        }
        Until(() => Engine.Find(lobby) != null || (Engine.Find(login) != null && SOLMEREN.Lib.Define.IsGetNetGate
            && Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfg_SceneGuides_Sorted() != null));
        if (Engine.Find(lobby) == null)
        {
            Singleton<SOLMEREN.Login.LoginController>.Instance.DoGuestLogin(null);
            Shown(lobby);
        }
        Settle();
        Released();
        foreach (BasePanel panel in UnityEngine.Object.FindObjectsOfType<BasePanel>())
        {
            if (panel is SOLMEREN.Common.View.MessageBox)
            {
                UnityEngine.Object.Destroy(panel.gameObject);
            }
            else if (panel.panelType != UIPanelTypeEnum.LobbyPanel && panel.panelType != UIPanelTypeEnum.None)
            {
                SOLMEREN.UIManager.GetInstance.CloseWin(panel);
            }
        }
        Engine.Step();
    }

    public void Dispose()
    {
        server.Kill(true);
    }

    static string FindRoot()
    {
        return typeof(GameFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "Root").Value;
    }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>False when the server ended (another run took a port meanwhile).</summary>
    bool Started(int port)
    {
        var clock = Stopwatch.StartNew();
        while (!server.HasExited)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port)) return true;
            }
            catch (SocketException) when (clock.Elapsed.TotalSeconds < 20)
            {
                Thread.Sleep(50);
            }
        }
        return false;
    }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
