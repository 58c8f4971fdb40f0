// Builds each scene in code, as the scene would hold it: names, parents, components, the public
// references the scripts read, and each widget wired to the method it calls.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    // What a UI object's pointer triggers call: down and up for a slider, enter and exit for a button.
    static readonly Dictionary<GameObject, (UnityAction on, UnityAction off)> pointer = new();

    /// <summary>
    /// The result says whether the object has registered pointer actions, not whether one ran. A
    /// slider built with no down or up action still returns true.
    /// </summary>
    public static bool Pointer(GameObject go, bool on)
    {
        if (!pointer.TryGetValue(go, out var p)) return false;
        (on ? p.on : p.off)?.Invoke();
        return true;
    }

    public static void Build(string name)
    {
        // Entries belong to the previous scene's objects, so they are dropped before any new scene
        // is built.
        pointer.Clear();
        switch (name)
        {
            case "Activation": Activation(); break;
            case "DomePortMenu": Menu(); break;
            case "DomePortInstruction": Instruction(); break;
            case "MoveSample": case "RotateSample": case "SampleInfo": case "ExampleWheel": Sample(name); break;
            // Any other name is taken as a venue; Venue derives the source mode from the name's
            // suffix.
            default: Venue(name); break;
        }
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // Every object gets a RectTransform. A null parent leaves it at the root.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent?.transform);
        go.activeSelf = active;
        return go;
    }

    /// <summary>
    /// Each call makes a new object holding just this one component.
    /// </summary>
    public static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    public static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    // A button with its label as child 0.
    public static Button Btn(string name, GameObject parent, UnityAction click, string label = "")
    {
        var b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        // The label child is always named "Text", so two buttons under one parent each keep their
        // own label.
        Label("Text", b.gameObject, label);
        b.onClick.AddListener(click);
        return b;
    }

    /// <summary>
    /// The range is set before the listener is attached. down and up are stored for Pointer, not
    /// wired to the slider itself.
    /// </summary>
    public static Slider Sld(string name, GameObject parent, UnityAction change, UnityAction down = null, UnityAction up = null, float min = 0, float max = 1)
    {
        var s = Add<Slider>(name, parent);
        (s.minValue, s.maxValue) = (min, max);
        // The listener discards the new value, so change must read the slider itself.
        s.onValueChanged.AddListener(_ => change());
        pointer[s.gameObject] = (down, up);
        return s;
    }

    public static Toggle Tgl(string name, GameObject parent, UnityAction change, bool on = false)
    {
        var t = Add<Toggle>(name, parent);
        // The starting state is set before the listener exists, so building a toggle never calls
        // change.
        t.isOn = on;
        // This "Background" child is the only Image a toggle gets; Video relies on it for the mute
        // icon.
        Add<Image>("Background", t.gameObject);
        t.onValueChanged.AddListener(_ => change());
        return t;
    }

    public static Dropdown Drop(string name, GameObject parent, UnityAction change)
    {
        var d = Add<Dropdown>(name, parent);
        // The caption label is a child named "Label"; Venue sets its text from the first option.
        d.captionText = Label("Label", d.gameObject);
        d.onValueChanged.AddListener(_ => change());
        return d;
    }

    static void Activation()
    {
        var canvas = Obj("Canvas");
        var app = Add<ActivateApp>("ActivateApp", canvas);
        var demo = Add<DemoPeriodApp>("DemoPeriodApp", canvas);
        var buy = Add<BuyLicense>("BuyLicense", canvas);

        // ActivateApp, DemoPeriodApp and BuyLicense share these panels, and their buttons live
        // under _activateUI and _demoUI.
        app._activateUI = Obj("_activateUI", canvas);
        app._emailUI = Label("_emailUI", app._activateUI);
        app._serialUI = Label("_serialUI", app._activateUI);
        app._msg = Label("_msg", app._activateUI);
        Btn("Activate", app._activateUI, app.Activate, "Activate");
        Btn("ShowDemoPanel", app._activateUI, app.ShowDemoPanel, "Trial");
        Btn("BuyBt", app._activateUI, buy.BuyBt, "Buy a licence");

        // One object serves as both components' demo panel, and it starts inactive.
        app._demoUI = demo._demoUI = Obj("_demoUI", canvas, false);
        demo._demoMsg = Label("_demoMsg", app._demoUI);
        demo._continueBt = Btn("_continueBt", app._demoUI, app.Continue, "Continue").gameObject;
        Btn("ShowActivation", app._demoUI, app.ShowActivation, "Activate");

        // A second, separate activation form and trial button are built alongside, each under its
        // own component's object.
        var old = Add<Activation>("Activation", canvas);
        old.emailField = Add<InputField>("emailField", old.gameObject).gameObject;
        old.serialField = Add<InputField>("serialField", old.gameObject).gameObject;
        old.msgTxt = Label("msgTxt", old.gameObject).gameObject;
        Btn("ActivationBt", old.gameObject, old.ActivationBt, "Activate");

        var trial = Add<Demo>("Demo", canvas);
        trial.demoDuration = 7;
        trial.demoBt = Btn("demoBt", trial.gameObject, trial.DemoBt).gameObject;
    }
}
