/*
 * Builds the menu, instruction and sample scenes for Scenes.Build. Each method creates objects
 * with Add and Obj, fills the public fields their scripts read, and wires buttons with Btn. Menu
 * lays out eight clickable venue models and hands them, along with the camera and background
 * plane, to MenuNavigation.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Venue models in MenuNavigation's order, built before it so its Start runs after theirs.
    static void Menu()
    {
        var cam = Add<Camera>("cam").gameObject;
        cam.transform.position = new Vector3(0, 0, -10);
        var bg = Add<MeshRenderer>("planeBg").gameObject;
        var names = new[] { "planet180", "planet18015", "planet18025", "dome180", "dome18015", "dome210", "dome230", "geode18033" };
        var models = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            var m = models[i] = Obj(names[i]);
            // Models sit 10 units apart along x, from x=10 for the first to x=80 for the eighth.
            // Each model's target child is placed 3 units nearer the camera, at z=-3.
            m.transform.position = new Vector3(10 * i + 10, 0, 0);
            m.AddComponent<BoxCollider>();
            m.AddComponent<MeshRenderer>().sharedMaterial.color = new Color(0.2f, 0.2f, 0.2f);
            var o = m.AddComponent<MouseOverObject>();
            o.cam = cam;
            o.target = Obj("target", m).transform;
            o.target.position = new Vector3(10 * i + 10, 0, -3);
            // Only the first letter is capitalised, so "dome18015" gives "Dome18015".
            o.levelName = char.ToUpper(names[i][0]) + names[i][1..];
        }
        var nav = Add<MenuNavigation>("MenuNavigation");
        (nav.cam, nav.planeBg, nav.transitionTime) = (cam, bg, 1);
        // Each model goes into the public MenuNavigation field named exactly like it. If a name
        // has no such field, GetField returns null and SetValue throws.
        foreach (var m in models) typeof(MenuNavigation).GetField(m.name).SetValue(nav, m);
        var canvas = Obj("Canvas");
        nav.ScreenBt = Btn("ScreenBt", canvas, nav.ScreenMode, "Screen");
        nav.ViveBt = Btn("ViveBt", canvas, nav.HTCMode, "HTC Vive");
        nav.HelperBt = Btn("HelperBt", canvas, nav.Help, "Help");
        Btn("PrevBt", canvas, nav.PrevBt, "<");
        Btn("NextBt", canvas, nav.NextBt, ">");
        Add<MenuStart>("MenuStart").guiFont = new Font { name = "guiFont" };
    }

    static void Instruction() => Add<MenuInstruction>("MenuInstruction").btBackTx = new Texture { name = "btBackTx" };

    static void Sample(string name)
    {
        switch (name)
        {
            case "MoveSample": Add<MoveSample>(name); break;
            case "RotateSample": Add<RotateSample>(name); break;
            case "SampleInfo": Add<SampleInfo>(name); break;
            // This case is reached for "ExampleWheel", the fourth name Build routes here. Its
            // object is named ExampleWheelController, not after the scene.
            default:
                var wheel = Add<ExampleWheelController>("ExampleWheelController");
                wheel.acceleration = 10;
                wheel.motionVectorRenderer = Add<MeshRenderer>("motionVectorRenderer");
                break;
        }
    }
}
