// Stands in for the game server: its view of the config tables (the same cfg_data.json that the client loads).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

static class Cfg
{
    public static JsonElement Root;

    public static void Load(string json)
    {
        Root = JsonDocument.Parse(json).RootElement;
    }

    public static IEnumerable<JsonElement> Rows(string table)
    {
        return Root.GetProperty("Items").GetProperty(table).EnumerateArray();
    }

    /// <summary>
    /// The first row of the table whose column key equals id, or null.
    /// </summary>
    public static JsonElement? Row(string table, string key, long id)
    {
        foreach (JsonElement r in Rows(table))
        {
            if (Long(r, key) == id)
            {
                return r;
            }
        }
        return null;
    }

    public static long Long(this JsonElement r, string col)
    {
        JsonElement v = r.GetProperty(col);
        return v.ValueKind == JsonValueKind.Number ? v.GetInt64() : long.Parse(v.GetString());
    }

    public static int Int(this JsonElement r, string col)
    {
        return (int)Long(r, col);
    }

    public static string Str(this JsonElement r, string col)
    {
        return r.GetProperty(col).ToString();
    }

    /// <summary>
    /// A reward text "itemId:num|itemId:num" as pairs.
    /// </summary>
    public static List<(int id, long num)> Pairs(string text)
    {
        return text.Split('|', System.StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(':'))
            .Select(p => (int.Parse(p[0]), long.Parse(p[1]))).ToList();
    }

    public static string Err(int id)
    {
        return Row("Cfg_Err", "Id", id)?.Str("MSG") ?? "";
    }

    public static string Notice(string path)
    {
        int i = path.IndexOf("type=");
        string type = i < 0 ? "1" : new string(path.Substring(i + 5).TakeWhile(char.IsDigit).ToArray());
        return Root.GetProperty("Notices").TryGetProperty(type, out JsonElement n) ? n.GetString() : "";
    }
}

/// <summary>
/// Error and notice ids of the data file's Cfg_Err table that the server answers with.
/// </summary>
static class E
{
    public const int Fcm = 20401;
    public const int Login = 20001, Taken = 20002, NoSdk = 20003, Lack = 20004, NoGoods = 20005, Claimed = 20006, NotYet = 20007,
        NoRoom = 20008, Cannon = 20009, Vip = 20010, Gold = 20011, NoUser = 20012, Code = 20013, NoMail = 20014, CantUse = 20015,
        CantGive = 20016, Pwd = 20017, Full = 20018, NeedPay = 20019, CodeSent = 20020, Given = 20021, Done = 20022, Bound = 20023, IdCard = 20024, NoCode = 20025, Got = 20026, Elsewhere = 20027, Sent = 20028, Waiting = 20029, Cancelled = 20030, Diamond = 20031, Bought = 20032, NoItem = 20040;
}
