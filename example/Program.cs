// The engine's part of starting the game: it registers the scenes built in code, loads the first one,
// then plays the console's commands (touches, keys, physics, time) and prints what happens.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Arguments are read left to right. "--platform" takes the next argument as the platform, and
    /// every other argument replaces the scene, so the last one wins. For example "--platform web
    /// Logo" gives platform "web" and scene "Logo", and with no arguments "mobile" and "Preloader"
    /// stay. A trailing "--platform" with nothing after it becomes the scene name.
    /// </summary>
    public static int Main(string[] args)
    {
        string platform = "mobile";
        string scene = "Preloader";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--platform" && i + 1 < args.Length)
                platform = args[++i];
            else
                scene = args[i];
        }
        // The platform is set before the scene builders are registered and the first scene is
        // loaded, so it is in place before any builder runs.
        Application.SetPlatform(platform);
        Scenes.register();
        Engine.LoadLevel(scene);

        string line;
        // ReadLine returns null at the end of input, which ends the loop just as a quit line does;
        // both paths reach Engine.Quit and return 0.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are dropped before the quit check and before
            // the echo, so they leave nothing in the output.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            if (line == "quit")
                break;
            // Each command is echoed before it runs, so whatever it prints appears under its own
            // line.
            Console.WriteLine("> " + line);
            // Any exception, such as a missing word, a bad number or a path that find cannot
            // resolve, becomes one printed line, and the loop goes on with the next command.
            try
            {
                runCommand(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("command failed: " + e.Message);
            }
        }
        Engine.Quit();
        return 0;
    }

    /// <summary>
    /// The first space splits the command from the rest. The rest is trimmed and split into words
    /// with empty entries removed, so "move  Car   1 2 3" gives command "move" and words Car, 1, 2,
    /// 3. Commands that name an object pass the whole rest to find, which returns the words after
    /// the path in tail.
    /// </summary>
    static void runCommand(string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        // Commands without an object path index words directly, so a missing word throws here and
        // Main reports it.
        string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string[] tail;
        GameObject target;
        switch (command)
        {
            case "wait":
                Engine.Run(number(words[0]));
                break;
            case "click":
                // Click, press and release go through report, which prints only when the UICamera
                // call returns false.
                report(UICamera.Click(find(rest, out tail)), "click");
                break;
            case "press":
                report(UICamera.Press(find(rest, out tail), true), "press");
                break;
            case "release":
                report(UICamera.Press(find(rest, out tail), false), "release");
                break;
            case "drag":
                report(UICamera.Drag(number(words[0]), number(words[1])), "drag");
                break;
            case "hover":
                // A bare hover with nothing after it passes null instead of an object.
                report(UICamera.Hover(rest.Length == 0 ? null : find(rest, out tail)), "hover");
                break;
            case "key":
                // Any state word other than "down", such as "up", releases the key.
                Input.SetKey(words[0], words[1] == "down");
                break;
            case "axis":
                Input.SetAxis(words[0], number(words[1]));
                break;
            case "tilt":
                Input.acceleration = new Vector3(number(words[0]), number(words[1]), number(words[2]));
                break;
            case "gui":
                GUI.Click(rest);
                break;
            case "move":
                target = find(rest, out tail);
                // Move needs three numbers after the path for the position. With a fourth number,
                // the rotation's y comes from tail[3]. Its x and z come from tail[4] and tail[5]
                // only when both are present, and otherwise both are 0, so "move A 1 2 3 90" gives
                // position (1, 2, 3) and angles (0, 90, 0).
                target.transform.position = new Vector3(number(tail[0]), number(tail[1]), number(tail[2]));
                if (tail.Length > 3)
                    target.transform.eulerAngles = new Vector3(tail.Length > 5 ? number(tail[4]) : 0, number(tail[3]), tail.Length > 5 ? number(tail[5]) : 0);
                break;
            case "speed":
                target = find(rest, out tail);
                // The Rigidbody must be on the object itself; a null from GetComponent throws and
                // is reported by Main.
                target.GetComponent<Rigidbody>().velocity = new Vector3(number(tail[0]), number(tail[1]), number(tail[2]));
                break;
            case "collide":
                target = find(rest, out tail);
                // The words after the first path are searched again for the second object, and
                // tail is replaced by what follows that second path. For "collide A B 3", A is the
                // target, B the other object, and 3 becomes the z of the vector passed to
                // Collision.
                GameObject other = find(string.Join(" ", tail), out tail);
                target.SendMessage("OnCollisionEnter", new Collision(target.GetComponentInChildren<Collider>(), other.GetComponentInChildren<Collider>(),
                    new Vector3(0, 0, number(tail[0]))), SendMessageOptions.DontRequireReceiver);
                break;
            case "send":
                target = find(rest, out tail);
                // With several words after the path, the first is the method and the rest are
                // rejoined with single spaces and parsed by argument. With exactly one word the
                // message goes without an argument, and with none, tail[0] throws.
                if (tail.Length > 1)
                    target.SendMessage(tail[0], argument(string.Join(" ", tail.Skip(1))));
                else
                    target.SendMessage(tail[0]);
                break;
            case "pause":
            case "resume":
                // One broadcast serves both commands: pause sends true and resume sends false.
                Engine.Broadcast("OnApplicationPause", command == "pause");
                break;
            case "show":
                if (rest.Length == 0)
                    showScreen();
                else
                    showObject(find(rest, out tail));
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    /// <summary>
    /// The command name in what labels the message, which is printed only for a dropped delivery.
    /// </summary>
    static void report(bool delivered, string what)
    {
        if (!delivered)
            Console.WriteLine(what + " dropped: touch input is off");
    }

    /// <summary>
    /// Invariant culture fixes the decimal point, so "0.5" parses as one half on any machine. Text
    /// that is not a number throws, and Main reports it.
    /// </summary>
    static float number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Tries int, then float, then bool, and otherwise keeps the text, so "3" becomes the int 3,
    /// "2.5" a float, "true" or "False" a bool, and "go now" a string. Because int is tried first,
    /// a whole number is never sent as a float.
    /// </summary>
    static object argument(string text)
    {
        int i;
        float f;
        bool b;
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            return f;
        if (bool.TryParse(text, out b))
            return b;
        return text;
    }

    // The longest run of words that names an object is its path; the words after it are returned in tail.
    static GameObject find(string text, out string[] tail)
    {
        // The count starts at all the words and shrinks by one, so for "a b c" the paths "a b c",
        // "a b" and "a" are tried in that order and the first hit wins. The words are rejoined
        // with single spaces, so extra spaces in the input never reach the path.
        string[] words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        for (int count = words.Length; count > 0; count--)
        {
            GameObject found = Engine.Find(string.Join(" ", words.Take(count)));
            if (found != null)
            {
                tail = words.Skip(count).ToArray();
                return found;
            }
        }
        // This is reached when not even the first word alone finds an object. Empty text also ends
        // here, because the loop then never runs.
        throw new ArgumentException("no object at " + text);
    }

    /// <summary>
    /// Builds the path from the root down by recursion: a root "UI Root" gives "/UI Root", and its
    /// child "Camera" gives "/UI Root/Camera".
    /// </summary>
    static string pathOf(Transform t)
    {
        return t.parent == null ? "/" + t.name : pathOf(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// Walks each root from Engine.Roots and every transform returned for it, printing enabled
    /// labels and sprites by path; disabled ones are left out. One line follows on ambient light,
    /// skybox and lightmaps.
    /// </summary>
    static void showScreen()
    {
        foreach (GameObject root in Engine.Roots())
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                UILabel label = t.GetComponent<UILabel>();
                if (label != null && label.enabled)
                    Console.WriteLine("label " + pathOf(t) + ": " + label.text);
                UISprite sprite = t.GetComponent<UISprite>();
                if (sprite != null && sprite.enabled)
                    Console.WriteLine("sprite " + pathOf(t) + ": " + sprite.spriteName);
            }
        // A null lightmap array prints "null". Otherwise each entry becomes "far/near" by texture
        // name, and the sequence goes through text as a list, such as "[a/b, c/d]".
        Console.WriteLine("lighting: ambient " + RenderSettings.ambientLight + ", skybox " + text(RenderSettings.skybox) + ", lightmaps " +
            text(LightmapSettings.lightmaps == null ? null : LightmapSettings.lightmaps.Select(d => text(d.lightmapFar) + "/" + text(d.lightmapNear))));
    }

    static void showObject(GameObject go)
    {
        Console.WriteLine(pathOf(go.transform) + " active=" + go.activeInHierarchy + " position=" + go.transform.position +
            " rotation=" + go.transform.eulerAngles + " scale=" + go.transform.localScale);
        foreach (Component c in go.GetComponents<Component>())
        {
            Console.WriteLine("  " + c.GetType().Name);
            // The values that the game's scripts set on the engine's components.
            if (c is Renderer)
                foreach (Material m in ((Renderer)c).sharedMaterials)
                    Console.WriteLine("    material = " + m.name + " color = " + m.color + " offset = " + m.GetTextureOffset("_MainTex"));
            if (c is LensFlare)
                Console.WriteLine("    brightness = " + text(((LensFlare)c).brightness));
            Type type = c.GetType();
            // Only public instance members declared outside the UnityEngine namespace are listed,
            // so members inherited from engine types are skipped. Types in the global namespace
            // have a null Namespace and still pass.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.DeclaringType.Namespace != "UnityEngine")
                    Console.WriteLine("    " + f.Name + " = " + text(f.GetValue(c)));
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.GetIndexParameters().Length == 0 && p.CanRead && p.DeclaringType.Namespace != "UnityEngine")
                {
                    string value;
                    // A getter that throws reaches here wrapped in TargetInvocationException. The
                    // line then shows the inner exception's type name in parentheses, and the
                    // listing goes on.
                    try { value = text(p.GetValue(c)); }
                    catch (TargetInvocationException e) { value = "(" + e.InnerException.GetType().Name + ")"; }
                    Console.WriteLine("    " + p.Name + " = " + value);
                }
        }
    }

    /// <summary>
    /// Turns any value into one line. Null, and engine objects equal to null, give "null"; other
    /// engine objects give their name. Non-string sequences become bracketed lists whose items pass
    /// through this method again, and anything else uses invariant formatting.
    /// </summary>
    static string text(object value)
    {
        // Casting to UnityEngine.Object before comparing lets that type's equality operator
        // decide, so an engine object it treats as null prints "null" instead of reaching name.
        if (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null))
            return "null";
        if (value is UnityEngine.Object)
            return ((UnityEngine.Object)value).name;
        // Strings are enumerable too; excluding them keeps a string from printing as a list of
        // characters.
        if (value is IEnumerable && !(value is string))
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(text)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
