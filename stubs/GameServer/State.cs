// Stands in for the game server: the in-memory state (accounts, items, mail, rooms).
using System.Collections.Generic;
using System.Linq;
using Msg;

class Account
{
    static readonly List<Account> accounts = new List<Account>();
    static ulong sessionSeq;

    public int Id;
    public ulong SessionId;
    public string Name, Password, Nick, Phone = "", Email = "";
    public int Vip, AvatarId = 1, TitleId, ShiMingRenZheng, CurMultiple = 1, CurCannon = 200, WingId;
    public long Exp, DepRmb;
    public bool Minor;
    /// <summary>
    /// Item id to count; ids 1 to 4 are the currencies Money1 (gold) to Money4.
    /// </summary>
    public readonly Dictionary<int, long> Items = new Dictionary<int, long>();
    public readonly List<Mail> Mails = new List<Mail>();
    /// <summary>
    /// The shipwreck board of the play in progress: box type per position (1 gold, 2 silver, 3 bomb), opened positions, hearts left.
    /// </summary>
    public int[] Wreck;
    public List<int> WreckOpened = new List<int>();
    public int WreckHp;
    public readonly List<DuiHuanLog> Exchanges = new List<DuiHuanLog>();
    public readonly Dictionary<long, string> Refunds = new Dictionary<long, string>();
    public readonly HashSet<int> Friends = new HashSet<int>(), Applies = new HashSet<int>(), Black = new HashSet<int>();
    public readonly List<(string text, string time)> ServiceChat = new List<(string, string)>();
    /// <summary>
    /// Progress counters ("fire", "catch", ...) and claimed rewards ("task:3", "sign:5", ...).
    /// </summary>
    public readonly Dictionary<string, long> Counts = new Dictionary<string, long>();
    public readonly HashSet<string> Claimed = new HashSet<string>();
    public Room Room;
    public System.Random Rng;
    public readonly System.DateTime RegDay = System.DateTime.Today;

    public long this[int item]
    {
        get { return Items.TryGetValue(item, out long n) ? n : 0; }
        set { Items[item] = value; }
    }

    public static IEnumerable<Account> All
    {
        get { return accounts; }
    }

    public static Account Find(string name)
    {
        return accounts.FirstOrDefault(a => a.Name == name || a.Nick == name || (a.Phone != "" && a.Phone == name));
    }

    public static Account ById(int id)
    {
        return accounts.FirstOrDefault(a => a.Id == id);
    }

    public static Account BySession(int id, ulong session)
    {
        return accounts.FirstOrDefault(a => a.Id == id && a.SessionId == session);
    }

    /// <summary>
    /// A new account holds the new-player rewards of the config and a welcome mail.
    /// </summary>
    public static Account Create(string name, string password, string nick)
    {
        Account a = new Account { Id = 100001 + accounts.Count, Name = name, Password = password, Nick = nick };
        a.Rng = new System.Random(a.Id);
        foreach (var r in Cfg.Pairs(Cfg.Rows("Cfg_NewPlayerReward").First().Str("ClientShowRewards")))
        {
            a[r.id] += r.num;
        }
        foreach (System.Text.Json.JsonElement m in Cfg.Root.GetProperty("Mails").EnumerateArray())
        {
            a.Mails.Add(new Mail { Id = a.Mails.Count + 1, Title = m.Str("Title"), Content = m.Str("Content"), Attachment = m.Str("Attachment") });
        }
        accounts.Add(a);
        return a;
    }

    public void NewSession()
    {
        SessionId = ++sessionSeq;
    }

    public void Add(string rewards, long times = 1)
    {
        foreach (var r in Cfg.Pairs(rewards))
        {
            this[r.id] += r.num * times;
        }
    }

    public static string Day()
    {
        return System.DateTime.Today.ToString("yyyyMMdd");
    }

    public static string Week()
    {
        return System.Globalization.ISOWeek.GetYear(System.DateTime.Today) + "w" + System.Globalization.ISOWeek.GetWeekOfYear(System.DateTime.Today);
    }

    /// <summary>
    /// Counts key in all, for today ("d" + day + key) and for this week ("w" + week + key).
    /// </summary>
    public void Count(string key, long n = 1)
    {
        foreach (string k in new[] { key, "d" + Day() + key, "w" + Week() + key })
        {
            Counts[k] = Counted(k) + n;
        }
    }

    public long Counted(string key)
    {
        return Counts.TryGetValue(key, out long v) ? v : 0;
    }
}

class Mail
{
    public int Id;
    public string Title, Content, Attachment;
    public bool Read, Received;
    public long Time = System.DateTimeOffset.Now.ToUnixTimeSeconds();
}

class Room
{
    public int SceneId, TableId, Shots;
    public string Name = "", Pwd = "";
    public readonly Session[] Seats = new Session[4];
    public readonly Dictionary<int, int> Fish = new Dictionary<int, int>();
    /// <summary>
    /// Each fish's path and the server clock (ms) at which it set off on it.
    /// </summary>
    public readonly Dictionary<int, (int path, long at)> Swim = new Dictionary<int, (int, long)>();
    public readonly Dictionary<(int, long), int> Bullets = new Dictionary<(int, long), int>();
    public readonly System.Random Rng;
    /// <summary>
    /// Fish ids are unique over all rooms: after a change of table the old table's fish still swim on the client.
    /// </summary>
    public static int NextFishId = 1;

    public Room(int sceneId, int tableId)
    {
        SceneId = sceneId;
        TableId = tableId;
        Rng = new System.Random(sceneId * 1000 + tableId);
    }
}
