// Stands in for the Unity player: the typed commands (tree, click, type, press, key, wait, quit).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
    /// <summary>Runs one command line; false ends the player.</summary>
    public static bool Run(string line, ref float waitLeft)
    {
        line = line.Trim();
        if (line.Length == 0) return true;
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "tree":
                if (rest.Length == 0)
                {
                    foreach (GameObject root in Engine.Roots().Where(r => r.activeSelf)) Print(root.transform, 0);
                }
                else
                {
                    Print(Find(rest).transform, 0);
                }
                break;
            case "click":
                Click(Find(rest));
                break;
            case "type":
                string path = Split(rest, out string text);
                UIInput input = Find(path).GetComponent<UIInput>();
                if (input == null) throw new InvalidOperationException(path + " has no UIInput");
                input.value = text;
                break;
            case "press":
                int y = rest.LastIndexOf(' '), x = rest.LastIndexOf(' ', y - 1);
                Press(Find(rest.Substring(0, x).Trim('"')), float.Parse(rest.Substring(x + 1, y - x - 1), CultureInfo.InvariantCulture), float.Parse(rest.Substring(y + 1), CultureInfo.InvariantCulture));
                break;
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                break;
            case "wait":
                waitLeft = float.Parse(rest, CultureInfo.InvariantCulture);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: tree [path] | click path | type path text | press path x y | key KeyCode | wait seconds | quit");
                break;
        }
        return true;
    }

    /// <summary>Raises NGUI's click on the object: its OnClick receivers (UIEventListener, UIToggle, the game's own).</summary>
    public static void Click(GameObject go)
    {
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Presses the pointer on the object at the screen point (x, y): Input.mousePosition, mouse button 0 and NGUI's
    /// OnPress(true) in this frame, OnPress(false) and the button's release in the next.
    /// </summary>
    public static void Press(GameObject go, float x, float y)
    {
        Engine.PressPointer(new Vector3(x, y, 0f));
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Engine.Post(() => go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver));
    }

    public static GameObject Find(string path)
    {
        GameObject go = Engine.Find(path);
        if (go == null) throw new InvalidOperationException("no active object at " + path);
        return go;
    }

    /// <summary>"path text" (the longest leading part that names an active object) or "\"path\" text".</summary>
    static string Split(string rest, out string tail)
    {
        if (rest.StartsWith("\""))
        {
            int end = rest.IndexOf('"', 1);
            tail = rest.Substring(end + 1).Trim();
            return rest.Substring(1, end - 1);
        }
        int cut = rest.Length;
        while (cut > 0 && Engine.Find(rest.Substring(0, cut)) == null) cut = rest.LastIndexOf(' ', cut - 1);
        if (cut > 0)
        {
            tail = rest.Substring(cut).Trim();
            return rest.Substring(0, cut);
        }
        int space = rest.IndexOf(' ');
        tail = space < 0 ? string.Empty : rest.Substring(space + 1);
        return space < 0 ? rest : rest.Substring(0, space);
    }

    /// <summary>An object's line, its name numbered from the second of same-named siblings on ("name#2").</summary>
    static void Print(Transform t, int depth)
    {
        int number = Engine.Number(t);
        string line = new string(' ', depth * 2) + t.name + (number > 1 ? "#" + number : "");
        foreach (UILabel label in t.gameObject.GetComponents<UILabel>()) line += " \"" + label.text + "\"";
        foreach (UnityEngine.UI.Text text in t.gameObject.GetComponents<UnityEngine.UI.Text>()) line += " \"" + text.text + "\"";
        Console.WriteLine(line);
        foreach (Transform child in Engine.Children(t))
        {
            if (child.gameObject.activeInHierarchy) Print(child, depth + 1);
        }
    }
}
