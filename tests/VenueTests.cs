/*
 * Checks the Dome180 venue scene and its NDI variant: the side menu and licence panel, format
 * screens, mode switching, NDI source listing, lighting, speaker layout, map teleporting, texture
 * offsets, the fade plane and the slider flag on the player. Choices kept in PlayerPrefs (Format,
 * LightIntensity, Audio) are checked again after a reload with Load. The tests reach into
 * component fields such as _screen, _ui and _receiver and drive the UI with Run commands or with
 * Scenes.Pointer for press and release.
 */
using System;
using System.Linq;
using Klak.Ndi;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class VenueTests : SceneTest
{
    /// <summary>
    /// FormatUIManager's screen objects, indexed like the Format key: 0 Domemaster, 1 Pano169, 2
    /// Pano21.
    /// </summary>
    static GameObject[] Screens => Find<FormatUIManager>("FormatUIManager")._screen;

    [Fact]
    public void DeactivateIsRefusedAndOpenActivationLoadsActivation()
    {
        PlayerPrefs.SetString("Email", "a@b.c");
        PlayerPrefs.SetString("Serial", "123");
        Load("Dome180");
        // With stored email and serial, Deactivate prints "Wrong information" after a frame and
        // leaves both keys as they were.
        Assert.Contains("Wrong information", Run("click ShowHideLicence", "click Deactivate", "frames 1"));
        Assert.Equal(("a@b.c", "123"), (PlayerPrefs.GetString("Email"), PlayerPrefs.GetString("Serial")));
        Assert.Contains("scene: Activation", Run("click OpenActivation"));
    }

    [Fact]
    public void SideMenuShowsOnePanelAtATime()
    {
        Load("Dome180");
        var menu = Find<MainMenuManager>("MainMenuManager");
        // The seven side-menu panels, all hidden after load.
        GameObject[] panels = { menu._menuVenues, menu._menuModes, menu._menuFormats, menu._menuSettings, menu._menuAudio, menu._menuLicence, menu._menuHelp };
        Assert.All(panels, p => Assert.False(p.activeSelf));
        foreach (var p in panels)
        {
            // Each button name is the panel name minus its first five characters, so "_menuVenues"
            // gives "ShowHideVenues"; opening any panel leaves it the only one active.
            Run("click ShowHide" + p.name[5..]);
            Assert.Equal(new[] { p }, panels.Where(q => q.activeSelf));
        }
        // Help is the last panel opened by the loop, so its button toggles it shut; opened again,
        // CloseHelp also closes it.
        Run("click ShowHideHelp");
        Assert.DoesNotContain(panels, q => q.activeSelf);
        Run("click ShowHideHelp", "click CloseHelp");
        Assert.DoesNotContain(panels, q => q.activeSelf);
        // Hovering a side-menu button sets _isButtonOver and leaving clears it.
        Run("hover ShowHideHelp");
        Assert.True(menu._isButtonOver);
        Run("leave ShowHideHelp");
        Assert.False(menu._isButtonOver);
    }

    [Fact]
    public void FormatShowsOneScreenAndIsRestored()
    {
        Load("Dome180");
        Assert.Equal(new[] { true, false, false }, Screens.Select(s => s.activeSelf));
        string[] buttons = { "Domemaster", "Pano169", "Pano21" };
        // Counting down makes the first click move away from the default screen 0; each click
        // shows only the chosen screen and stores its index, and a reload shows it again.
        for (int i = 2; i >= 0; i--)
        {
            Run("click ShowHideFormats", "click " + buttons[i]);
            Assert.Equal(Enumerable.Range(0, 3).Select(j => j == i), Screens.Select(s => s.activeSelf));
            Assert.Equal(i, PlayerPrefs.GetInt("Format"));
            Load("Dome180");
            Assert.True(Screens[i].activeSelf);
        }
    }

    [Fact]
    public void ModesSwapTheSceneOrTheReceiver()
    {
        Load("Dome180");
        // These buttons load whole scenes: NDI to Dome180-ndi, Spout to Dome180-spout and Video
        // back to Dome180.
        foreach (var (button, scene) in new[] { ("LoadNDI", "Dome180-ndi"), ("LoadSpout", "Dome180-spout"), ("LoadVideo", "Dome180") })
        {
            Run("click ShowHideModes", "click " + button);
            Assert.Equal(scene, Engine.sceneName);
        }
        var modes = Find<ModesUIManager>("ModesUIManager");
        Run("click ShowHideModes");
        // Within one scene the catalog's mode buttons switch instead: Video 0, Spout 1 and NDI 2
        // pick the one active _ui and _receiver, close the catalog and give every screen a
        // material named after _mat[i].
        foreach (var (button, i) in new[] { ("SpoutMode", 1), ("NDIMode", 2), ("VideoMode", 0) })
        {
            // Choosing a mode closes the catalog, so it is reopened before each button.
            Run("click ShowCatalog");
            Assert.True(modes._catalog.activeSelf);
            Run("click " + button);
            Assert.Equal(Enumerable.Range(0, 3).Select(j => j == i), modes._ui.Select(u => u.activeSelf));
            Assert.Equal(Enumerable.Range(0, 3).Select(j => j == i), modes._receiver.Select(u => u.activeSelf));
            Assert.False(modes._catalog.activeSelf);
            Assert.All(modes._screen, s => Assert.StartsWith(modes._mat[i].name, s.GetComponent<Renderer>().sharedMaterial.name));
        }
    }

    [Fact]
    public void NdiPanelListsSourcesAndShowsTheState()
    {
        // Sources come from NDI_SOURCES, separated by ';', and SceneTest clears it for every test.
        Environment.SetEnvironmentVariable("NDI_SOURCES", "CAM A;CAM B");
        Load("Dome180-ndi");
        var ndi = Find<NDIUIManager>("_ui[2]");
        Assert.Equal(new[] { "CAM A", "CAM B" }, ndi._dd.options.Select(o => o.text));
        // The first source is selected on load; the state goes red and blank, then yellow
        // "connecting..." after one frame and green after the next.
        Assert.Equal(("CAM A", "CAM A", true), (ndi._dd.captionText.text, ndi._ndir.sourceName, ndi._dd.interactable));
        Assert.Equal((Color.red, ""), (ndi._stateImg.color, ndi._stateMsg.text));
        Run("frames 1");
        Assert.Equal((Color.yellow, "connecting..."), (ndi._stateImg.color, ndi._stateMsg.text));
        Run("frames 1");
        Assert.Equal((Color.green, ""), (ndi._stateImg.color, ndi._stateMsg.text));
        Run("set _dd 1");
        Assert.Equal("CAM B", ndi._ndir._sourceName);
        // After Refresh rebuilds the list, choosing option 1 still selects CAM B.
        Run("click Refresh", "set _dd 1");
        Assert.Equal("CAM B", ndi._ndir._sourceName);

        Environment.SetEnvironmentVariable("NDI_SOURCES", null);
        Run("click Refresh");
        // With no sources, Refresh shows a placeholder caption, disables the dropdown, empties its
        // options and turns the state red.
        Assert.Equal(("No NDI source availables", false, 0), (ndi._dd.captionText.text, ndi._dd.interactable, ndi._dd.options.Count));
        Assert.Equal(Color.red, ndi._stateImg.color);

        Environment.SetEnvironmentVariable("NDI_SOURCES", "CAM C");
        // Leaving NDI mode and coming back rescans, so the new single source CAM C is selected.
        Run("click ShowHideModes", "click VideoMode", "click NDIMode");
        Assert.Equal(("CAM C", "CAM C"), (ndi._dd.captionText.text, ndi._ndir.sourceName));
    }

    [Fact]
    public void LightSliderDrivesEveryLight()
    {
        Load("Dome180");
        var lc = Find<LightControl>("LightControl");
        float first = lc._light[0].intensity;
        // The slider and the F2 label start from the first light's intensity.
        Assert.Equal((first.ToString("F2"), first), (lc._lightValue.text, lc._lightSlider.value));
        Run("click ShowHideSettings", "set _lightSlider 0.5");
        // The slider sets every light and stores LightIntensity; setting it from code also moves
        // the slider, and GetLightIntensity reports the same value.
        Assert.All(lc._light, l => Assert.Equal(0.5f, l.intensity));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("LightIntensity"));
        lc.SetLightIntensity(0.25f);
        Assert.All(lc._light, l => Assert.Equal(0.25f, l.intensity));
        Assert.Equal((0.25f, 0.25f), (lc._lightSlider.value, lc.GetLightIntensity()));
    }

    [Fact]
    public void SpeakerLayoutIsSetStoredAndRestored()
    {
        Load("Dome180");
        Run("click ShowHideAudio");
        // The stored Audio index follows button order, so Stereo is 5 although it comes before
        // Quad in the enum.
        foreach (var (button, mode, index) in new[] { ("Mono", AudioSpeakerMode.Mono, 0), ("Quad", AudioSpeakerMode.Quad, 1),
            ("Surround", AudioSpeakerMode.Surround, 2), ("Mode51", AudioSpeakerMode.Mode5point1, 3), ("Mode71", AudioSpeakerMode.Mode7point1, 4), ("Stereo", AudioSpeakerMode.Stereo, 5) })
        {
            Run("click " + button);
            Assert.Equal((mode, index), (AudioSettings.GetConfiguration().speakerMode, PlayerPrefs.GetInt("Audio")));
        }
        Run("click Quad");
        // With Quad stored and the live setting reset to Mono, the reload restores Quad from the
        // Audio key.
        AudioSettings.Reset(new AudioConfiguration { speakerMode = AudioSpeakerMode.Mono });
        Load("Dome180");
        Assert.Equal(AudioSpeakerMode.Quad, AudioSettings.speakerMode);
    }

    [Fact]
    public void SpeakerModeListFollowsTheSwitch()
    {
        Load("Dome180");
        Run("click ShowHideAudio");
        // Dropdown index v selects order[v], from 8 options; the loop ends on 0, so Raw is set
        // last, after a different mode.
        AudioSpeakerMode[] order = { AudioSpeakerMode.Raw, AudioSpeakerMode.Mono, AudioSpeakerMode.Stereo, AudioSpeakerMode.Quad,
            AudioSpeakerMode.Surround, AudioSpeakerMode.Mode5point1, AudioSpeakerMode.Mode7point1, AudioSpeakerMode.Prologic };
        Assert.Equal(8, Find<Dropdown>("_ddSpeakerMode").options.Count);
        foreach (var v in new[] { 1, 2, 3, 4, 5, 6, 7, 0 })
        {
            Run($"set _ddSpeakerMode {v}");
            Assert.Equal(order[v], AudioSettings.speakerMode);
        }
    }

    [Fact]
    public void MapClickTeleportsByFloorType()
    {
        Load("Dome180");
        var ms = Find<MapSystem>("MapSystem");
        var fps = ms._fps.transform;
        // h is the character height and min and max bound the floor angle that the floor types map
        // onto.
        float h = ms._fps.GetComponent<CharacterController>().height, min = ms._floorAngleMin, max = ms._floorAngleMax;
        // The implicit Vector2 conversion drops z, leaving the map point's screen x and y.
        Vector2 at = ms._coord.transform.position;
        // Maps v linearly from lo..hi onto min..max and adds h; for Linear with y 10, v is 40 on
        // 0..100, so the height is min + 0.4(max - min) + h.
        float Remap(float v, float lo, float hi) => min + (v - lo) * (max - min) / (hi - lo) + h;
        foreach (var (type, x, y) in new[] { (FloorType.Flat, 50f, -20f), (FloorType.Linear, 30f, 10f), (FloorType.Circular, -40f, 25f) })
        {
            ms._floorConfig = type;
            float before = fps.position.y;
            Run($"click _coord {at.x + x} {at.y + y}");
            // Flat keeps the height; Circular uses the smaller of |x| and |y|, so x -40 and y 25
            // give 25, which is 0.75 of the way along -50..50.
            float expected = type == FloorType.Flat ? before : type == FloorType.Linear ? Remap(-(y - 50), 0, 100) : Remap(Math.Min(Math.Abs(x), Math.Abs(y)), -50, 50);
            // Horizontal position is the click offset times 0.17, so x 50 and y -20 land at x 8.5
            // and z -3.4.
            Assert.Equal(new Vector3(x * 0.17f, expected, y * 0.17f), fps.position);
        }
        fps.position = Vector3.zero;
        // Repeats the last click's point, and the player, moved to zero, stays there.
        Run($"click _coord {at.x - 40} {at.y + 25}");
        Assert.Equal(Vector3.zero, fps.position);
        ms._camObj.GetComponent<Camera>().fieldOfView = 75;
        Run("frames 1");
        // With a field of view of 75, the cone scale becomes (750, 750, 250), x and y being ten
        // times the angle.
        Assert.Equal(new Vector3(750, 750, 250), ms._camCone.transform.localScale);
    }

    [Fact]
    public void DomeImageFollowsOrientationAndHorizon()
    {
        // Loads without a frame so that the offset set next is in place before the first frame; an
        // orientation of 0.5 then moves the offset from (0.3, 0.25) to (0, 0.75).
        Engine.Load("Dome180");
        var dome = Find<Renderer>("_screen[0]");
        dome.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.3f, 0.25f));
        Engine.Frame();
        Find<MaterialOrientation>("_screen[0]")._orientation = 0.5f;
        Run("frames 1");
        Assert.Equal(new Vector2(0, 0.75f), dome.sharedMaterial.GetTextureOffset("_MainTex"));

        var gl = Find<GLCamera>("_camObj");
        var xs = gl._screen.Select(m => m.GetTextureOffset("_MainTex").x).ToArray();
        // An _offsetY of 0.2 sets each screen's offset y to 0.2, keeps its x, and sets scale y to
        // 1 - 0.2 = 0.8.
        gl._offsetY = 0.2f;
        Run("frames 1");
        for (int i = 0; i < xs.Length; i++)
        {
            Assert.Equal(new Vector2(xs[i], 0.2f), gl._screen[i].GetTextureOffset("_MainTex"));
            Assert.Equal(new Vector2(1, 1 - 0.2f), gl._screen[i].GetTextureScale("_MainTex"));
        }
    }

    [Fact]
    public void FadePlaneEndsBlackAndTransparent()
    {
        Load("Dome180");
        var plane = Find<Renderer>("PlaneFadeInOut");
        // The fade plane starts nearly opaque and after 50 frames is black with alpha at most
        // 0.021.
        Assert.InRange(plane.material.color.a, 0.95f, 1f);
        Run("frames 50");
        var c = plane.material.color;
        Assert.Equal((0f, 0f, 0f), (c.r, c.g, c.b));
        Assert.InRange(c.a, 0f, 0.021f);
    }

    [Fact]
    public void HoldingASliderFlagsThePlayer()
    {
        Load("Dome180");
        var fpc = Find<FirstPersonController>("_fps");
        // Each panel is opened first, and for the third the catalog as well; pressing its slider
        // sets _isSliderDown on the player and releasing clears it.
        foreach (var (panel, slider) in new[] { ("ShowHideHelp", "HelpScrollbar"), ("ShowHideSettings", "_lightSlider"), ("ShowHideModes", "CatalogScrollbar") })
        {
            Run("click " + panel);
            if (panel == "ShowHideModes") Run("click ShowCatalog");
            Scenes.Pointer(GameObject.Find(slider), true);
            Assert.True(fpc._isSliderDown);
            Scenes.Pointer(GameObject.Find(slider), false);
            Assert.False(fpc._isSliderDown);
        }
    }
}
