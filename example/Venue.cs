// The venue scene (Dome180, Dome210, Planet180, the venue models, each also -spout and -ndi):
// player, camera, screens, lights, the side menu with its seven panels, the mode panels and the map.
using System;
using Klak.Ndi;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static partial class Scenes
{
    // A button for each call, named after the method it calls.
    static void Buttons(GameObject parent, params UnityAction[] calls)
    {
        // Each button takes its object name and label from the delegate's method name, so "click
        // LoadVideo" finds it.
        foreach (var c in calls) Btn(c.Method.Name, parent, c, c.Method.Name);
    }

    static void Venue(string name)
    {
        // The suffix picks the source: "Dome180-ndi" gives 2, "Dome180-spout" gives 1, and a bare
        // name gives 0.
        int mode = name.EndsWith("-ndi") ? 2 : name.EndsWith("-spout") ? 1 : 0;
        var fps = Add<FirstPersonController>("_fps");
        fps.transform.position = new Vector3(0, 1, 0);
        // The camera is a child of the player object.
        var cam = Obj("_camObj", fps.gameObject);
        cam.AddComponent<Camera>();
        var gl = cam.AddComponent<GLCamera>();
        Light[] lights = { Add<Light>("_light[0]"), Add<Light>("_light[1]") };
        (lights[0].intensity, lights[1].intensity) = (1.2f, 0.8f);

        var mats = new Material[3];
        var screens = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Materials are indexed like mode: 0 Video, 1 Spout, 2 NDI, each with a null shader.
            mats[i] = new Material((Shader)null) { name = new[] { "Video", "Spout", "NDI" }[i] };
            screens[i] = Obj($"_screen[{i}]");
        }
        // All three screens share the one material for the chosen mode. GLCamera still receives
        // all three.
        foreach (var s in screens) s.AddComponent<MeshRenderer>().sharedMaterial = mats[mode];
        gl._screen = mats;
        // Only the first screen gets MaterialOrientation.
        screens[0].AddComponent<MaterialOrientation>();
        Add<MeshRenderer>("PlaneFadeInOut").gameObject.AddComponent<PlaneFadeInOut>();
        var pos = Obj("_pos");

        var canvas = Obj("UICanvas");
        var (vcr, player, catalog) = Video(canvas, fps, cam);
        var menu = Add<MainMenuManager>("MainMenuManager", canvas);
        GameObject Panel(string n) => Obj(n, canvas);
        (menu._menuVenues, menu._menuModes, menu._menuFormats, menu._menuSettings, menu._menuAudio, menu._menuLicence, menu._menuHelp) =
            (Panel("_menuVenues"), Panel("_menuModes"), Panel("_menuFormats"), Panel("_menuSettings"), Panel("_menuAudio"), Panel("_menuLicence"), Panel("_menuHelp"));
        // Each side-menu button is named after its ShowHide method. Dropping the first eight
        // characters turns "ShowHideVenues" into the label "Venues".
        foreach (UnityAction a in new UnityAction[] { menu.ShowHideVenues, menu.ShowHideModes, menu.ShowHideFormats, menu.ShowHideSettings, menu.ShowHideAudio, menu.ShowHideLicence, menu.ShowHideHelp })
            pointer[Btn(a.Method.Name, menu.gameObject, a, a.Method.Name[8..]).gameObject] = (menu.OnButtonEnter, menu.OnButtonExit);
        // Each manager gets its own object under the canvas, named after its type, so commands can
        // find it by that name.
        T Mgr<T>() where T : Component => Add<T>(typeof(T).Name, canvas);

        var modes = Mgr<ModesUIManager>();
        (modes._screen, modes._mat, modes._catalog) = (screens, mats, catalog);
        var ndiPanel = Obj("_ui[2]", canvas);
        var ndir = Add<NdiReceiver>("_receiver[2]");
        // Index i in both arrays is one source, in the same order as mode and the materials.
        modes._ui = new[] { vcr, Obj("_ui[1]", canvas), ndiPanel };
        modes._receiver = new[] { player, Obj("_receiver[1]"), ndir.gameObject };
        // Only the chosen mode's panel and receiver stay active. With mode 1, the VCR panel and
        // MediaPlayer are switched off.
        for (int i = 0; i < 3; i++)
        {
            modes._ui[i].SetActive(i == mode);
            modes._receiver[i].SetActive(i == mode);
        }
        Buttons(menu._menuModes, modes.LoadVideo, modes.LoadSpout, modes.LoadNDI, modes.VideoMode, modes.SpoutMode, modes.NDIMode, modes.ShowCatalog);

        var ndi = ndiPanel.AddComponent<NDIUIManager>();
        ndi._ndir = ndir;
        ndi._dd = Drop("_dd", ndiPanel, ndi.SelectName);
        Buttons(ndiPanel, ndi.Refresh);
        ndi._stateImg = Add<Image>("_stateImg", ndiPanel);
        ndi._stateMsg = Label("_stateMsg", ndiPanel);

        var fmt = Mgr<FormatUIManager>();
        fmt._screen = screens;
        Buttons(menu._menuFormats, fmt.Domemaster, fmt.Pano169, fmt.Pano21);

        var lc = Mgr<LightControl>();
        (lc._light, lc._fpsController) = (lights, fps);
        // The light slider runs from 0 to 2. Pressing and releasing it call DimLightDown and
        // DimLightUp through Pointer.
        lc._lightSlider = Sld("_lightSlider", menu._menuSettings, lc.DimLight, lc.DimLightDown, lc.DimLightUp, 0, 2);
        lc._lightValue = Label("_lightValue", menu._menuSettings);

        var sp = Mgr<AudioSpeaker>();
        Buttons(menu._menuAudio, sp.Mono, sp.Stereo, sp.Quad, sp.Surround, sp.Mode51, sp.Mode71);
        var au = Mgr<AudioSetting>();
        var dd = au._ddSpeakerMode = Drop("_ddSpeakerMode", menu._menuAudio, au.SpeakerMode);
        // Options follow AudioSpeakerMode's names in the order Enum.GetNames returns them. The
        // caption shows the first.
        foreach (var m in Enum.GetNames<AudioSpeakerMode>()) dd.options.Add(new Dropdown.OptionData { text = m });
        dd.captionText.text = dd.options[0].text;

        var de = Mgr<DeactivateApp>();
        Buttons(menu._menuLicence, de.Deactivate, de.OpenActivation);

        var help = Mgr<HelpUIEvent>();
        help._fpc = fps;
        // This scrollbar's value change does nothing; pressing calls ScrollDown and releasing
        // calls ScrollUp.
        Sld("HelpScrollbar", menu._menuHelp, delegate { }, help.ScrollDown, help.ScrollUp);
        Buttons(menu._menuHelp, menu.CloseHelp);

        var ms = Mgr<MapSystem>();
        (ms._floorConfig, ms._floorAngleMin, ms._floorAngleMax) = (FloorType.Linear, 0, 1.5f);
        (ms._fps, ms._camObj, ms._pos) = (fps.gameObject, cam, pos);
        ms._camCone = Obj("_camCone", pos);
        ms._coord = Add<MapCoord>("_coord", ms.gameObject);
        // The map coordinate object is placed at (200, 150, 0).
        ms._coord.transform.position = new Vector3(200, 150, 0);
    }
}
