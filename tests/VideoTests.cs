/*
 * Tests the video side of Dome180, where a MediaPlayer is driven by the VCR component: opening
 * files and their readouts, transport and playback rate, volume, loop, autostart, guide and field
 * of view, resuming the last path, and the video catalogue. Settings go to PlayerPrefs (Volume,
 * FOV, VideoLoop, last_path) and are checked after a reload. The catalogue is read from files
 * under the folder that UNITY_WEB_ROOT names, which one test copies to a temporary folder so it
 * can edit catalog.php, and another clears to show the no-network message.
 */
using System;
using System.IO;
using System.Linq;
using RenderHeads.Media.AVProVideo;
using RenderHeads.Media.AVProVideo.Demos;
using uFileBrowser;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class VideoTests : SceneTest
{
    static MediaPlayer Player => Find<MediaPlayer>("MediaPlayer");
    static VCR Vcr => Find<VCR>("VCR");

    [Fact]
    public void OpeningCyclesTheFilesAndShowsTheReadouts()
    {
        Load("Dome180");
        // The default video is 256 x 128, shown as ratio 2:1.
        Assert.Equal("AVProVideoDemos/SampleSphere.mp4", Player.m_VideoPath);
        Assert.Equal("Ratio : 2:1", Text("_VideoRatio"));
        // OnOpenVideoFile alternates between two demo files; for the 3 s, 90-frame, 30 fps file,
        // frame 45 is 1.5 s, shown as 00:00:01 and timecode frame 15, and 1280 x 720 reduces to
        // 16:9.
        Run("click OnOpenVideoFile", "frames 74");
        Assert.Equal("AVProVideoDemos/BigBuckBunny_720p30.mp4", Player.m_VideoPath);
        Assert.Equal("Time     : 00:00:01 / 00:00:03", Text("_VideoTime"));
        Assert.Equal("Timecode : 00:00:01:15", Text("_VideoTimeCode"));
        Assert.Equal("Frame : 45 / 90", Text("_VideoFrameTime"));
        Assert.Equal("Resolution : 1280 x 720", Text("_VideoResolution"));
        Assert.Equal("Ratio : 16:9", Text("_VideoRatio"));
        Assert.Equal("30.00 FPS", Text("_VideoRate"));
        Run("click OnOpenVideoFile");
        Assert.Equal("AVProVideoDemos/SampleSphere.mp4", Player.m_VideoPath);

        // The second argument is the name shown in _VideoPath, not the path.
        Vcr.OpenVideoFileFromPath("AVProVideoDemos/BigBuckBunny_720p30.mp4", "Bunny.mp4");
        Run("frames 1");
        Assert.Equal("Bunny.mp4", Text("_VideoPath"));
        Assert.Equal("Resolution : 1280 x 720", Text("_VideoResolution"));
        // OpenVideoFileFromOnePath matches the FileBrowserCallback delegate and opens a single
        // path the same way.
        FileBrowserCallback picked = Vcr.OpenVideoFileFromOnePath;
        picked("AVProVideoDemos/SampleSphere.mp4");
        Run("frames 1");
        Assert.Equal("Resolution : 256 x 128", Text("_VideoResolution"));
    }

    [Fact]
    public void TransportPlaysPausesSeeksAndStepsTheRate()
    {
        Load("Dome180");
        Run("click OnPauseButton");
        // Paused, the time does not change over 5 frames.
        var t = Player.GetCurrentTimeMs();
        Run("frames 5");
        Assert.Equal(t, Player.GetCurrentTimeMs());
        Run("click OnPlayButton");
        Assert.True(Player.IsPlaying());

        var seek = GameObject.Find("_videoSeekSlider");
        // Pressing the seek slider pauses and flags the player controller; 0.5 seeks to half of
        // 3000 ms, and releasing resumes and clears the flag.
        Scenes.Pointer(seek, true);
        Assert.False(Player.IsPlaying());
        Assert.True(Find<FirstPersonController>("_fps")._isSliderDown);
        seek.GetComponent<Slider>().value = 0.5f;
        Assert.Equal(1500, Player.GetCurrentTimeMs(), 1);
        Scenes.Pointer(seek, false);
        Assert.True(Player.IsPlaying());
        Assert.False(Find<FirstPersonController>("_fps")._isSliderDown);

        Run("click OnRewindButton");
        // Rewind brings the time to 0, within about one frame's play.
        Assert.InRange(Player.GetCurrentTimeMs(), 0, 21);
        Run("click NextFrame");
        Assert.False(Player.IsPlaying());
        // NextFrame pauses and leaves the rate at 0.1.
        Assert.Equal(0.1f, Player.GetPlaybackRate());
        for (int i = 0; i < 50; i++) Run("click VideoSpeedRateAdd");
        // Fifty additions stop at about 4 and a hundred subtractions at about -4, and the label
        // shows the rate with one decimal.
        Assert.InRange(Player.GetPlaybackRate(), 4, 4.11f);
        Assert.Equal($"Speed Rate :{Player.GetPlaybackRate():F1}x", Text("_VideoSpeedRate"));
        for (int i = 0; i < 100; i++) Run("click VideoSpeedRateMinus");
        Assert.InRange(Player.GetPlaybackRate(), -4.11f, -4);
    }

    [Fact]
    public void VolumeIsSetMutedStoredAndRestored()
    {
        Load("Dome180");
        var slider = Find<Slider>("_audioVolumeSlider");
        Run("set _audioVolumeSlider 0.4");
        Assert.Equal(0.4f, Player.GetVolume());
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Volume"));
        // Muting sets the slider and the stored Volume to 0 and shows sprite _AudioImage[0];
        // unmuting restores 0.4 and shows _AudioImage[1].
        Run("set _MuteToggle on");
        Assert.Equal(0, slider.value);
        Assert.Equal(0, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal("_AudioImage[0]", Find<Image>("_MuteToggle/Background").sprite.name);
        Run("set _MuteToggle off");
        Assert.Equal(0.4f, slider.value);
        Assert.Equal("_AudioImage[1]", Find<Image>("_MuteToggle/Background").sprite.name);

        // Setting the value straight on the slider, then quitting, stores it, and the reload gives
        // it back to both the slider and the player.
        slider.value = 0.7f;
        Run("quit");
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("Volume"));
        Load("Dome180");
        Assert.Equal(0.7f, Find<Slider>("_audioVolumeSlider").value);
        Assert.Equal(0.7f, Player.GetVolume());
    }

    [Fact]
    public void OptionsSetLoopAutoStartGuideAndFov()
    {
        Load("Dome180");
        Run("set _GuideToggle on");
        Assert.NotNull(GameObject.Find("_Guide"));
        Run("set _GuideToggle off");
        // Switched off, the guide is no longer found.
        Assert.Null(GameObject.Find("_Guide"));
        Run("set _CameraFovSlider 90");
        Assert.Equal(90, Find<Camera>("_camObj").fieldOfView);
        Assert.Equal(90, PlayerPrefs.GetFloat("FOV"));
        // With autostart off, the next file opened does not play.
        Run("set _AutoStartToggle off", "click OnOpenVideoFile");
        Assert.False(Player.m_AutoStart);
        Assert.False(Player.IsPlaying());

        Run("set _LoopToggle on");
        Assert.Equal(1, PlayerPrefs.GetInt("VideoLoop"));
        Load("Dome180");
        // Loop is restored from VideoLoop after the reload: 10 ms before the end, two frames later
        // the video is still playing and back near 0.
        Player.Seek(Player.GetDurationMs() - 10);
        Run("frames 2");
        Assert.True(Player.IsPlaying());
        Assert.InRange(Player.GetCurrentTimeMs(), 0, 40);
    }

    [Fact]
    public void ResumeOpensTheLastPathAtTheTrackedTime()
    {
        PlayerPrefs.SetString("last_path", "AVProVideoDemos/BigBuckBunny_720p30.mp4");
        // Loads without a frame so that _videoTimeTracking is set before start; the stored path
        // then opens at half its 3000 ms, about 1500, with its file name shown.
        Engine.Load("Dome180");
        Vcr._videoTimeTracking = 0.5f;
        Engine.Frame();
        Assert.Equal("AVProVideoDemos/BigBuckBunny_720p30.mp4", Player.m_VideoPath);
        Assert.InRange(Player.GetCurrentTimeMs(), 1500, 1521);
        Assert.Equal("BigBuckBunny_720p30.mp4", Text("_VideoPath"));

        PlayerPrefs.SetString("last_path", "AVProVideoDemos/missing.mp4");
        Load("Dome180");
        // A stored path that does not exist shows up as an error event in the output.
        Assert.Contains("Event: Error", output.ToString());
    }

    [Fact]
    public void CatalogueListsTheStoreAndOpensItsVideos()
    {
        Load("Dome180");
        Run("click ShowHideModes", "click ShowCatalog", "frames 1");
        // One frame after opening, the message reads "3 of 3"; the items appear on the next frame.
        Assert.Equal("3 of 3", Text("CatalogPanel/_msg"));
        Run("frames 1");
        var content = GameObject.Find("UICanvas/CatalogPanel/Scroll View/Viewport/Content").transform;
        // Children 1 to 3 of Content, sorted by x, give the catalogue order.
        var order = Enumerable.Range(1, 3).Select(i => content.GetChild(i)).OrderBy(c => ((RectTransform)c).anchoredPosition.x).Select(c => c.name);
        Assert.Equal(new[] { "aurora.png", "lantern.png", "tidal.png" }, order);
        Assert.Equal("Lantern Canyon", Text("lantern.png/Text"));
        // Each item gets its title and its image, 16 pixels wide for lantern.png; clicking opens
        // that entry's video URL.
        Assert.Equal(16, Find<Image>("lantern.png").sprite.texture.width);
        Run("click lantern.png", "frames 1");
        Assert.Equal("http://www.vendor.example/catalogue/video/lantern_canyon.mp4", Player.m_VideoPath);
        Assert.Equal("Resolution : 256 x 128", Text("_VideoResolution"));

        Run("key RightArrow", "key RightArrow", "key LeftArrow");
        // Right, Right and Left leave _catIndex at 0 + 1 + 1 - 1 = 1; it is read by reflection
        // because the field is not public.
        Assert.Equal(1, typeof(CatalogGenerator).GetField("_catIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Find<CatalogGenerator>("CatalogPanel")));
    }

    [Fact]
    public void CatalogueReadsCrlfLinesAndOrdersWhenImagesAreMissing()
    {
        // Copies the web folder to a temporary folder so that catalog.php can be rewritten without
        // touching stubs/web.
        var web = Directory.CreateTempSubdirectory().FullName;
        foreach (var file in Directory.GetFiles(Web, "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(web, Path.GetRelativePath(Web, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        var catalog = Path.Combine(web, "store.example/paypal/php/catalog.php");
        // Switches the catalogue to CRLF line endings and adds one row whose image is absent and
        // one whose image field is empty; the message ends empty and tidal.png is still listed.
        File.WriteAllText(catalog, File.ReadAllText(catalog).Replace("\n", "\r\n") + "\r\n4,Gone,Polar,4096x4096,gone.png,gone.mp4,2021\r\n5,Blank,Polar,4096x4096,,blank.mp4,2022\r\n");
        Environment.SetEnvironmentVariable("UNITY_WEB_ROOT", web);
        Load("Dome180");
        Run("click ShowHideModes", "click ShowCatalog", "frames 2");
        Assert.Equal("", Text("CatalogPanel/_msg"));
        Assert.Contains("List : tidal.png", output.ToString());
        Directory.Delete(web, true);
    }

    [Fact]
    public void CatalogueWithoutNetworkSaysSo()
    {
        // Without a web root the catalogue shows the connection message.
        Environment.SetEnvironmentVariable("UNITY_WEB_ROOT", null);
        Load("Dome180");
        Run("click ShowHideModes", "click ShowCatalog");
        Assert.Equal("Can't connect to the server.", Text("CatalogPanel/_msg"));
    }
}
