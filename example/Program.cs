// The start: loads the Activation scene, then reads a command a line from standard input and runs
// a frame after each (see README). Scenes are built in code by Scenes.Build.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Commands are read until input ends or a quit runs. At end of input a quit is still run.
    /// After an explicit quit, Run returns false and Main returns without a second one.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Run(line)) return;
        Run("quit");
    }

    public static void Start()
    {
        Engine.Build = Scenes.Build;
        Engine.Load("Activation");
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on every machine; a comma is never taken as the
    /// decimal point.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // Runs one command, then a frame; false after quit.
    public static bool Run(string line)
    {
        // Removing empty entries lets repeated spaces pass. Object names that contain spaces are
        // rebuilt from the remaining words below.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        var rest = words.Skip(1).ToArray();
        // name is every word after the command, joined by single spaces. value is the last word,
        // or null when there is none. For "set _lightSlider 1.5", value is "1.5".
        string name = string.Join(" ", rest), value = rest.LastOrDefault();
        int frames = 1;
        switch (words[0])
        {
            // This case needs at least three words after "click", with the last two parsing as
            // numbers. For "click Scroll View 120 40", the object is "Scroll View" and x=120,
            // y=40. A plain name therefore falls to the next case.
            case "click" when rest.Length > 2 && float.TryParse(rest[^1], CultureInfo.InvariantCulture, out var y) && float.TryParse(rest[^2], CultureInfo.InvariantCulture, out var x):
                var target = GameObject.Find(string.Join(" ", rest[..^2]));
                // A missing object gives an empty array here, so no trigger runs and "no" plus the
                // whole argument text is printed.
                foreach (var t in target?.GetComponents<EventTrigger>() ?? new EventTrigger[0])
                    t.OnPointerClick(new PointerEventData { position = new Vector2(x, y) });
                Console.WriteLine(target ? $"clicked {target.name} at {x} {y}" : "no " + name);
                break;
            case "click": Click(name); break;
            case "hover": Mouse(name, "OnMouseEnter"); break;
            case "leave": Mouse(name, "OnMouseExit"); break;
            // The last word is the value; all words before it form the object name.
            case "set": Set(string.Join(" ", rest[..^1]), value); break;
            // The word must be an exact KeyCode member name; Enum.Parse is case-sensitive and
            // throws on anything else.
            case "key": Engine.keys.Add(Enum.Parse<KeyCode>(value)); Console.WriteLine("key " + value); break;
            // "frames N" runs N frames instead of the usual one; N=0 runs none.
            case "frames": frames = int.Parse(value); break;
            case "show": Show(name); break;
            case "quit": Engine.Quit(); Console.WriteLine("quit"); return false;
            // An unknown command returns before the frame loop, so no frame runs.
            default: Console.WriteLine("unknown command: " + words[0]); return true;
        }
        // Every known command, even one whose object was not found, is followed by its frames.
        for (int i = 0; i < frames; i++) Engine.Frame();
        return true;
    }

    /// <summary>
    /// The checks run in priority order. A usable Button is tried first. Next comes an enabled
    /// Collider, but only when the object has no Button at all. Last comes a name the GUI currently
    /// shows. A disabled or non-interactable Button therefore skips the collider check.
    /// </summary>
    static void Click(string name)
    {
        var go = GameObject.Find(name);
        var button = go?.GetComponent<Button>();
        if (button && button.isActiveAndEnabled && button.interactable)
        {
            Console.WriteLine("clicked " + name);
            button.onClick.Invoke();
        }
        else if (!button && go?.GetComponent<Collider>() is Collider c && c.enabled)
        {
            Console.WriteLine("clicked " + name);
            // Down then up imitates a full mouse press on the collider.
            go.SendMessage("OnMouseDown");
            go.SendMessage("OnMouseUp");
        }
        else if (Engine.guiShown.Contains(name))
        {
            Console.WriteLine("clicked " + name);
            // The name is only recorded in Engine.guiClick here; nothing is invoked directly.
            Engine.guiClick = name;
        }
        else Console.WriteLine(go ? name + " can't be clicked" : "no " + name);
    }

    /// <summary>
    /// An enabled Collider gets the mouse message directly. Otherwise the pointer actions Scenes
    /// registered for the object run, with OnMouseEnter choosing the on action.
    /// </summary>
    static void Mouse(string name, string message)
    {
        var go = GameObject.Find(name);
        bool received = go?.GetComponent<Collider>() is Collider c && c.enabled;
        if (received) go.SendMessage(message);
        else if (go) received = Scenes.Pointer(go, message == "OnMouseEnter");
        Console.WriteLine(!go ? "no " + name : received ? message + " " + name : name + " can't be hovered");
    }

    static void Set(string name, string value)
    {
        var go = GameObject.Find(name);
        if (!go) { Console.WriteLine("no " + name); return; }
        // Only the first matching component is set, in this order: InputField, Slider, Toggle,
        // Dropdown, Text.
        if (go.GetComponent<InputField>() is InputField f) f.text = value;
        else if (go.GetComponent<Slider>() is Slider s)
        {
            // Pointer down and up around the change let handlers that expect a drag, such as the
            // video seek slider's, run as they would for a real one.
            Scenes.Pointer(go, true);
            s.value = Number(value);
            Scenes.Pointer(go, false);
        }
        else if (go.GetComponent<Toggle>() is Toggle t) t.isOn = value is "on" or "true" or "1";
        else if (go.GetComponent<Dropdown>() is Dropdown d) d.value = int.Parse(value);
        else if (go.GetComponent<Text>() is Text x) x.text = value;
        // The confirmation is printed even when no settable component matched.
        Console.WriteLine($"set {name} {value}");
    }

    static void Show(string name)
    {
        if (name == "")
        {
            // With no name, the active tree under each root is printed, then the GUI names shown
            // this frame.
            foreach (var root in Engine.objects.Where(o => o.transform.parent == null)) Tree(root, "");
            foreach (var g in Engine.guiShown) Console.WriteLine("gui: " + g);
            return;
        }
        var go = GameObject.Find(name);
        if (!go) { Console.WriteLine("no " + name + " shown"); return; }
        Console.WriteLine($"{go.name} active={go.activeSelf} position={go.transform.position} scale={go.transform.localScale}");
        foreach (var c in go.GetComponents<Component>().Where(c => c is not Transform))
        {
            // Properties declared on Object and Component, and indexers, are skipped. Only values
            // Plain accepts are listed, so references and arrays never appear.
            var values = c.GetType().GetFields().Where(f => Plain(f.FieldType)).Select(f => f.Name + "=" + f.GetValue(c))
                .Concat(c.GetType().GetProperties().Where(p => Plain(p.PropertyType) && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(UnityEngine.Object) && p.DeclaringType != typeof(Component))
                    .Select(p => p.Name + "=" + p.GetValue(c)));
            if (c is Selectable sel) values = values.Append("color=" + sel.colors.normalColor);
            // Renderers also report their shared material's colour and the _MainTex offset, which
            // field listing would miss.
            if (c is Renderer r) values = values.Append("material=" + r.sharedMaterial.color + " offset=" + r.sharedMaterial.GetTextureOffset("_MainTex"));
            Console.WriteLine($"  {c.GetType().Name}: {string.Join(" ", values)}");
        }
    }

    /// <summary>
    /// These are the types whose ToString gives a readable value on one line.
    /// </summary>
    static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Color) || t == typeof(Vector2) || t == typeof(Vector3);

    static void Tree(GameObject go, string indent)
    {
        // An inactive object hides its whole subtree, because its children are never visited.
        if (!go.activeSelf) return;
        var text = go.GetComponent<Text>();
        Console.WriteLine(indent + go.name + (text ? $" \"{text.text}\"" : ""));
        for (int i = 0; i < go.transform.childCount; i++) Tree(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}
