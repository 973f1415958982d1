/*
 * Main wires Start to Run over standard input. Start registers the scene builders, requests the
 * init scene and steps frames until no scene load is pending, so a load requested during those
 * frames also completes before the first command. Run echoes each line, parses it into words,
 * dispatches it through Command and then advances exactly one frame. An exception from either step
 * is printed, and reading continues. Every command except show first resolves its object through
 * Find, which matches by name and prefers active objects.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: starts at the init scene, runs the frame loop and reads the
/// player's commands (click, wait, send, show) from standard input, one frame after each.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        Run(Console.In);
    }

    public static void Start()
    {
        Screen.SetResolution(1080, 1920, true);
        Scenes.Register();
        SceneManager.LoadScene("init");
        // Step only loads a pending scene at its end, so the loop runs at least one frame. If a
        // Start run during a load calls LoadScene again, pending is set again and the loop keeps
        // going.
        do { Engine.Step(); } while (SceneManager.pending != null);
    }

    public static void Run(TextReader _input)
    {
        string line;
        while ((line = _input.ReadLine()) != null)
        {
            // The echo puts each command in the output ahead of whatever its handling prints.
            Console.WriteLine("> " + line);
            try
            {
                // RemoveEmptyEntries makes runs of spaces act as one separator. A blank line gives
                // an empty array, which Command ignores, but the frame below still runs.
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                // This frame runs even after an unknown command. It is skipped only when Command
                // throws.
                Engine.Step();
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    private static void Command(string[] _words)
    {
        switch (_words.FirstOrDefault())
        {
            case null:
                break;
            case "click" when _words.Length == 2:
                Click(Find(_words[1]));
                break;
            case "wait" when _words.Length == 2:
                // The invariant culture means "0.5" parses the same on every system locale. Text
                // that is not a number throws, and Run prints it as an error.
                float end = Time.time + float.Parse(_words[1], CultureInfo.InvariantCulture);
                while (Time.time + Engine.frameTime / 2 < end) Engine.Step();
                break;
            case "send" when _words.Length >= 3:
                // The words after the method name become its arguments, one word per parameter.
                Send(Find(_words[1]), _words[2], _words.Skip(3).ToArray());
                break;
            case "show" when _words.Length == 1:
                Show();
                break;
            default:
                Console.WriteLine("unknown command: use click NAME, wait SECONDS, send NAME METHOD [ARG...] or show");
                break;
        }
    }

    private static GameObject Find(string _name)
    {
        // OrderBy is stable, so active objects sort first and same-named objects keep their order
        // in Engine.objects. An inactive object is returned only when no active one has the name.
        GameObject obj = Engine.objects.Where(o => o.name == _name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        if (obj == null) throw new ArgumentException("no object named " + _name);
        return obj;
    }

    // A tap reaches only an active, enabled and interactable button.
    private static void Click(GameObject _obj)
    {
        Button button = _obj.GetComponent<Button>();
        if (button == null || !_obj.activeInHierarchy || !button.enabled || !button.interactable)
        {
            Console.WriteLine("cannot click " + _obj.name);
            return;
        }
        // Listeners run at once, inside this command, before Run steps the frame.
        button.onClick.Invoke();
    }

    // Calls a public method of a component, as an inspector or animation event would.
    private static void Send(GameObject _obj, string _method, string[] _args)
    {
        foreach (Component c in _obj.GetComponents<Component>())
        {
            // Components are tried in their order on the object, and the first component with a
            // public method of this name and parameter count wins. Inherited and static methods
            // count too.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == _method && x.GetParameters().Length == _args.Length);
            if (m == null) continue;
            // Each word is converted to its parameter's type, for example "3" to int or "true" to
            // bool. A type that cannot be converted from a string throws, and Run prints the
            // error.
            object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(_args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // DoNotWrapExceptions lets the called method's own exception reach Run's error line
            // instead of a TargetInvocationException wrapper.
            object result = m.Invoke(m.IsStatic ? null : c, BindingFlags.DoNotWrapExceptions, null, values, null);
            if (m.ReturnType != typeof(void)) Console.WriteLine("= " + result);
            return;
        }
        Console.WriteLine("no method " + _method + " with " + _args.Length + " arguments on " + _obj.name);
    }

    private static void Show()
    {
        Console.WriteLine("scene " + SceneManager.current);
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Image image = o.GetComponent<Image>();
            SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
            Text text = o.GetComponent<Text>();
            Button button = o.GetComponent<Button>();
            // Only active objects with an image, sprite renderer, text or button are listed.
            if (image == null && renderer == null && text == null && button == null) continue;
            // An Image's sprite takes precedence over a SpriteRenderer's on the same object.
            Sprite sprite = image != null ? image.sprite : renderer?.sprite;
            // Newlines in text are escaped so each object stays on one output line. A button is
            // marked "off" when it is disabled or not interactable.
            Console.WriteLine(o.name
                + (sprite != null ? " " + sprite.name : "")
                + (text != null ? " \"" + text.text.Replace("\n", "\\n") + "\"" : "")
                + (button != null ? " button" + (button.enabled && button.interactable ? "" : " off") : ""));
        }
    }
}
