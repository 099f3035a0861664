// The program's start, playing the Unity player's part: it builds what the first scene holds, runs the player loop,
// prints the screen (what is under the UI root) once the game is up, then takes commands on standard input: screen, click <path>, type <path> <text>, wait <seconds>, quit.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    private const float StartTimeLimit = 60f;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        FirstScene.Create();
        Player.RunUntil(FirstScene.IsUp, StartTimeLimit);
        PrintScreen();

        var commands = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();

        while (!commands.IsCompleted)
        {
            string command;
            if (!commands.TryTake(out command, 15))
            {
                Player.Frame();
                continue;
            }
            if (!Execute(command.Trim())) break;
        }
        FirstScene.Stop();
        return 0;
    }

    private static bool Execute(string command)
    {
        if (command.Length == 0) return true;
        string verb = command.Split(' ')[0];
        string rest = command.Substring(verb.Length).Trim();
        switch (verb)
        {
            case "quit":
                return false;
            case "screen":
                PrintScreen();
                break;
            case "wait":
                float seconds;
                if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                {
                    Console.WriteLine("wait: seconds expected");
                    break;
                }
                float until = Time.realtimeSinceStartup + seconds;
                Player.RunUntil(() => Time.realtimeSinceStartup >= until, seconds + 1);
                break;
            case "click":
            {
                GameObject target = FindByPath(rest);
                if (target == null) { Console.WriteLine("click: no active object at " + rest); break; }
                UICamera.Notify(target, "OnClick", null);
                Player.Frame();
                break;
            }
            case "type":
            {
                string text;
                GameObject target = FindByPathPrefix(rest, out text);
                UIInput input = target == null ? null : target.GetComponent<UIInput>();
                if (input == null) { Console.WriteLine("type: no input at " + rest); break; }
                input.value = text;
                Player.Frame();
                break;
            }
            default:
                Console.WriteLine("commands: screen | click <path> | type <path> <text> | wait <seconds> | quit");
                break;
        }
        return true;
    }

    // The longest leading part of the words that names an active object is the path; the rest is the text.
    private static GameObject FindByPathPrefix(string words, out string rest)
    {
        for (int i = words.Length; i > 0; i--)
        {
            if (i < words.Length && words[i] != ' ') continue;
            GameObject go = FindByPath(words.Substring(0, i));
            if (go != null)
            {
                rest = words.Substring(i).Trim();
                return go;
            }
        }
        rest = "";
        return null;
    }

    private static GameObject FindByPath(string path)
    {
        path = path.Trim().Trim('/');
        foreach (Transform root in Roots())
        {
            if (path == root.name) return root.gameObject;
            if (!path.StartsWith(root.name + "/")) continue;
            Transform found = root.Find(path.Substring(root.name.Length + 1));
            if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
        }
        return null;
    }

    private static Transform[] Roots()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToArray();
    }

    private static void PrintScreen()
    {
        var sb = new StringBuilder("--- screen ---\n");
        foreach (Transform root in Roots())
        {
            if (root.GetComponents<UIRoot>().Length > 0) Print(root, root.name, sb);
        }
        Console.Write(sb.ToString());
        Console.Out.Flush();
    }

    private static void Print(Transform t, string path, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        sb.Append(path);
        foreach (UILabel label in t.GetComponents<UILabel>())
        {
            if (label.enabled && !string.IsNullOrEmpty(label.text)) sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        }
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            Print(child, path + "/" + child.name, sb);
        }
    }
}
