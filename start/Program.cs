// The program's start, playing the Unity player's part: it builds what the first scene holds, runs the player loop,
// prints the screen (what is under the UI root) once the game is up, then takes commands on standard input: screen [path], click <path>,
// type <path> <text>, call <path> <Method> [arg], slide <path> <value>, swipe left|right, tap [path], drag <path> <dx> <dy>, wait <seconds>, quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    private const float StartTimeLimit = 60f;
    // Where the finger goes down on the screen for a tap or a drag, and the frames a move takes.
    private static readonly Vector2 FingerStart = new Vector2(Screen.width / 2f, 400f);
    private const int MoveFrames = 10;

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
            {
                GameObject target = rest.Length == 0 ? null : FindByPath(rest);
                if (rest.Length > 0 && target == null) { Console.WriteLine("screen: no active object at " + rest); break; }
                PrintScreen(target);
                break;
            }
            case "wait":
                float seconds;
                if (!Number(rest, out seconds))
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
                Press(target, true);
                Press(target, false);
                UICamera.Notify(target, "OnClick", null);
                Player.Frame();
                break;
            }
            case "type":
            {
                string text;
                GameObject target = FindByPathPrefix(rest, out text);
                UIInput input = target == null ? null : target.GetComponents<UIInput>().FirstOrDefault();
                if (input == null) { Console.WriteLine("type: no input at " + rest); break; }
                input.value = text;
                Player.Frame();
                break;
            }
            case "call":
                Call(rest);
                break;
            case "slide":
            {
                string text;
                float value;
                GameObject target = FindByPathPrefix(rest, out text);
                UISlider slider = target == null ? null : target.GetComponents<UISlider>().FirstOrDefault();
                if (slider == null || !Number(text, out value)) { Console.WriteLine("slide: a slider's path and a value from 0 to 1 expected"); break; }
                Press(target, true);
                Player.Frame();
                slider.value = value;
                Player.Frame();
                Press(target, false);
                Player.Frame();
                break;
            }
            case "swipe":
            {
                if (rest != "left" && rest != "right") { Console.WriteLine("swipe: left or right expected"); break; }
                // A swipe to the left moves the finger from the right side of the screen to the left one.
                float sign = rest == "left" ? -1f : 1f;
                Vector2 from = new Vector2(Screen.width * (0.5f - 0.3f * sign), FingerStart.y);
                Gesture(null, from, new Vector2(Screen.width * 0.6f * sign, 0f));
                break;
            }
            case "tap":
            {
                GameObject target = rest.Length == 0 ? null : FindByPath(rest);
                if (rest.Length > 0 && target == null) { Console.WriteLine("tap: no active object at " + rest); break; }
                Gesture(target, FingerStart, Vector2.zero);
                break;
            }
            case "drag":
            {
                string text;
                GameObject target = FindByPathPrefix(rest, out text);
                string[] d = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                float dx = 0f, dy = 0f;
                if (target == null || d.Length != 2 || !Number(d[0], out dx) || !Number(d[1], out dy))
                {
                    Console.WriteLine("drag: an object's path and a move in screen pixels <dx> <dy> expected");
                    break;
                }
                Gesture(target, FingerStart, new Vector2(dx, dy));
                break;
            }
            default:
                Console.WriteLine("commands: screen [path] | click <path> | type <path> <text> | call <path> <Method> [arg] | slide <path> <value>"
                    + " | swipe left|right | tap [path] | drag <path> <dx> <dy> | wait <seconds> | quit");
                break;
        }
        return true;
    }

    private static bool Number(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // A press or release on a UI object as NGUI's camera delivers it; a press selects the object.
    private static void Press(GameObject target, bool pressed)
    {
        UICamera.Notify(target, "OnPress", pressed);
        if (pressed) UICamera.selectedObject = target;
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

    // Calls a method on the object's components as Unity's SendMessage does (public or not), with the argument converted to its parameter
    // (an object's path to the object).
    private static void Call(string words)
    {
        string text;
        GameObject target = FindByPathPrefix(words, out text);
        if (target == null) { Console.WriteLine("call: no active object at " + words); return; }
        string method = text.Split(' ')[0];
        string argument = text.Substring(method.Length).Trim();
        MethodInfo[] receivers = target.GetComponents<MonoBehaviour>()
            .Select(c => Receiver(c.GetType(), method)).Where(m => m != null).ToArray();
        if (receivers.Length == 0) { Console.WriteLine("call: no method " + method + " on an active object at " + words); return; }

        object value = null;
        ParameterInfo parameter = receivers.SelectMany(m => m.GetParameters()).FirstOrDefault();
        if (argument.Length > 0 && parameter != null)
        {
            Type type = parameter.ParameterType;
            // An object's path stands for the object (the child that a center-on-child centers on once a finger stops scrolling).
            GameObject named = type == typeof(GameObject) || type == typeof(Transform) ? FindByPath(argument) : null;
            if (named != null) value = type == typeof(GameObject) ? named : (object)named.transform;
            else try { value = type.IsEnum ? Enum.Parse(type, argument, true) : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException)
            {
                Console.WriteLine("call: " + method + " takes a " + type.Name);
                return;
            }
        }
        target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        Player.Frame();
    }

    private static MethodInfo Receiver(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.ContainsGenericParameters);
            if (m != null) return m;
        }
        return null;
    }

    // The finger goes down on the object (none: on the screen), moves by the offset over a few frames and is lifted.
    // A press outside the UI clears NGUI's selection.
    private static void Gesture(GameObject on, Vector2 from, Vector2 offset)
    {
        UICamera.selectedObject = null;
        Finger.Down(from, on);
        Player.Frame();
        for (int i = 1; offset != Vector2.zero && i <= MoveFrames; i++)
        {
            Finger.MoveTo(from + offset * i / MoveFrames);
            Player.Frame();
        }
        Finger.Up();
        Player.Frame();
    }

    // A path goes through the real names of active objects, so a name may hold '/'; name[n] is the n-th (from 1) of the active
    // siblings that share the name, and a name alone the first of them.
    private static GameObject FindByPath(string path)
    {
        return Find(Roots(), path.Trim());
    }

    private static GameObject Find(IList<Transform> siblings, string path)
    {
        foreach (Transform t in siblings)
        {
            string written = Written(t, siblings);
            foreach (string name in written == t.name + "[1]" ? new[] { written, t.name } : new[] { written })
            {
                if (path == name) return t.gameObject;
                if (!path.StartsWith(name + "/")) continue;
                GameObject found = Find(Children(t), path.Substring(name.Length + 1));
                if (found != null) return found;
            }
        }
        return null;
    }

    // The name as a path writes it: with [n] where active siblings share it.
    private static string Written(Transform t, IList<Transform> siblings)
    {
        Transform[] same = siblings.Where(s => s.name == t.name).ToArray();
        return same.Length < 2 ? t.name : t.name + "[" + (Array.IndexOf(same, t) + 1) + "]";
    }

    private static IList<Transform> Children(Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeInHierarchy).ToList();
    }

    private static IList<Transform> Roots()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.gameObject.activeInHierarchy).ToList();
    }

    private static string PathOf(Transform t)
    {
        IList<Transform> siblings = t.parent == null ? Roots() : Children(t.parent);
        return (t.parent == null ? "" : PathOf(t.parent) + "/") + Written(t, siblings);
    }

    // Prints the object at a path, or else every UI root, with what is under it.
    private static void PrintScreen(GameObject at = null)
    {
        var sb = new StringBuilder("--- screen ---\n");
        foreach (Transform root in at != null ? new[] { at.transform } : Roots().Where(r => r.GetComponents<UIRoot>().Length > 0))
            Print(root, PathOf(root), sb);
        Console.Write(sb.ToString());
        Console.Out.Flush();
    }

    private static void Print(Transform t, string path, StringBuilder sb)
    {
        sb.Append(path);
        foreach (UILabel label in t.GetComponents<UILabel>())
        {
            if (label.enabled && !string.IsNullOrEmpty(label.text)) sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        }
        sb.Append('\n');
        IList<Transform> children = Children(t);
        foreach (Transform child in children) Print(child, path + "/" + Written(child, children), sb);
    }
}
