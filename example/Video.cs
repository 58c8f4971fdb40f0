/*
 * Builds the video part of a venue scene. A root MediaPlayer is created, then the VCR panel under
 * the canvas, whose sliders, toggles, labels and buttons are wired to VCR's methods. A hidden
 * catalogue panel gets a CatalogGenerator holding a template button and the VCR panel. Venue puts
 * the first two returned objects in ModesUIManager's mode-0 slots.
 */
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;
using RenderHeads.Media.AVProVideo.Demos;
using UnityStandardAssets.Characters.FirstPerson;

public static partial class Scenes
{
    // The VCR panel with its MediaPlayer, and the catalogue panel at UICanvas/CatalogPanel.
    static (GameObject vcrPanel, GameObject mediaPlayer, GameObject catalog) Video(GameObject canvas, FirstPersonController fpc, GameObject camera)
    {
        // The MediaPlayer is a root object, outside the VCR panel.
        var mp = Add<MediaPlayer>("MediaPlayer");
        var vcr = Add<VCR>("VCR", canvas);
        var p = vcr.gameObject;
        Text T(string name) => Label(name, p);
        vcr._mediaPlayer = mp;
        vcr._camera = new[] { camera };
        vcr._fpsController = fpc;
        vcr._videoSeekSlider = Sld("_videoSeekSlider", p, vcr.OnVideoSeekSlider, vcr.OnVideoSliderDown, vcr.OnVideoSliderUp);
        vcr._audioVolumeSlider = Sld("_audioVolumeSlider", p, vcr.OnAudioVolumeSlider, vcr.OnAudioSliderDown, vcr.OnAudioSliderUp);
        // Only the field-of-view slider has its own range, 30 to 120; the others keep Sld's 0 to
        // 1.
        vcr._CameraFovSlider = Sld("_CameraFovSlider", p, vcr.OnCameraFOVSeekSlider, vcr.OnCameraFOVDown, vcr.OnCameraFOVUp, 30, 120);
        vcr._AutoStartToggle = Tgl("_AutoStartToggle", p, vcr.OnAutoStartChange);
        vcr._MuteToggle = Tgl("_MuteToggle", p, vcr.OnMuteChange);
        vcr._LoopToggle = Tgl("_LoopToggle", p, vcr.OnLoopChange);
        vcr._GuideToggle = Tgl("_GuideToggle", p, vcr.OnGuideChange);
        vcr._AudioImage = new[] { new Sprite { name = "_AudioImage[0]" }, new Sprite { name = "_AudioImage[1]" } };
        // The toggle carries no Image itself, so this finds its "Background" child. Mute starts
        // showing the second sprite.
        vcr._MuteToggle.GetComponentInChildren<Image>().sprite = vcr._AudioImage[1];
        vcr._Guide = Obj("_Guide", canvas, false);
        vcr._AudioVolume = T("_AudioVolume");
        vcr._VideoTime = T("_VideoTime");
        vcr._VideoFrameTime = T("_VideoFrameTime");
        vcr._VideoTimeCode = T("_VideoTimeCode");
        vcr._VideoResolution = T("_VideoResolution");
        vcr._VideoRatio = T("_VideoRatio");
        vcr._VideoRate = T("_VideoRate");
        vcr._VideoPlayingRate = T("_VideoPlayingRate");
        vcr._VideoPath = T("_VideoPath");
        vcr._VideoSpeedRate = T("_VideoSpeedRate");
        vcr._CameraFOVValue = T("_CameraFOVValue");
        Btn("OnPlayButton", p, vcr.OnPlayButton, "Play");
        Btn("OnPauseButton", p, vcr.OnPauseButton, "Pause");
        Btn("OnRewindButton", p, vcr.OnRewindButton, "Rewind");
        Btn("OnOpenVideoFile", p, vcr.OnOpenVideoFile, "Open");
        Btn("NextFrame", p, vcr.NextFrame, "Next frame");
        Btn("VideoSpeedRateAdd", p, vcr.VideoSpeedRateAdd, "+");
        Btn("VideoSpeedRateMinus", p, vcr.VideoSpeedRateMinus, "-");
        // The slider starts at the camera's current field of view, set after its listener is
        // attached.
        vcr._CameraFovSlider.value = camera.GetComponent<Camera>().fieldOfView;

        var cat = Obj("CatalogPanel", canvas, false);
        var gen = cat.AddComponent<CatalogGenerator>();
        // The template button sits at CatalogPanel/Scroll View/Viewport/Content/_btn.
        gen._btn = Add<Button>("_btn", Obj("Content", Obj("Viewport", Obj("Scroll View", cat))));
        gen._btn.gameObject.AddComponent<Image>();
        Label("Text", gen._btn.gameObject);
        gen._msg = Label("_msg", cat);
        gen._VCR = p;
        gen._fpc = fpc;
        // As with the help scrollbar, a value change does nothing; pressing and releasing call
        // ScrollDown and ScrollUp.
        Sld("CatalogScrollbar", cat, delegate { }, gen.ScrollDown, gen.ScrollUp);
        return (p, mp.gameObject, cat);
    }
}
