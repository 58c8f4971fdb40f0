/*
 * Drives a demo playback panel for a MediaPlayer. UI callbacks from buttons, toggles and sliders
 * call into the player's Control, and Update reads the player's Info each frame to fill the time,
 * timecode, frame, resolution, ratio and volume labels and to move the seek slider. Volume,
 * looping, field of view and the last path are kept in PlayerPrefs. Start reads them back after it
 * opens either the saved path at _videoTimeTracking or the next file from _videoFiles. The seek
 * and volume sliders share one pattern: code stores the value it is about to write in a
 * _set...SliderValue field, so the change handler can tell its own writes from the user's. The
 * slider down and up handlers set and clear _fpsController._isSliderDown.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

namespace RenderHeads.Media.AVProVideo.Demos
{
    /// <summary>
    /// Most handlers check only _mediaPlayer for null, so the other public references must be
    /// assigned in the scene.
    /// </summary>
    public class VCR : MonoBehaviour
    {
        public MediaPlayer _mediaPlayer;
        /// <summary>
        /// Only element 0 is used, and it must carry a Camera component, whose field of view the
        /// FOV slider sets and saves.
        /// </summary>
        public GameObject[] _camera;
        public FirstPersonController _fpsController;
        public Slider _videoSeekSlider;
        /// <summary>
        /// Last seek value written by code (Update and OpenVideoFileFromPathAtTime);
        /// OnVideoSeekSlider seeks only when the slider differs from it, so slider moves made by
        /// code do not seek.
        /// </summary>
        private float _setVideoSeekSliderValue;
        /// <summary>
        /// Whether the player was playing when the seek slider was pressed; OnVideoSliderUp resumes
        /// only when this is true, then clears it.
        /// </summary>
        private bool _wasPlayingOnScrub;
        public Slider _audioVolumeSlider;
        /// <summary>
        /// Volume value last written by code; OnAudioVolumeSlider skips SetVolume while the slider
        /// equals it, for example 0 right after muting.
        /// </summary>
        private float _setAudioVolumeSliderValue;
        /// <summary>
        /// Slider volume saved when muting and put back on unmute.
        /// </summary>
        private float _previousAudioVolumeSliderValue;
        public Toggle _AutoStartToggle;
        public Toggle _MuteToggle;
        public Text _AudioVolume;
        /// <summary>
        /// Index 0 is the muted icon and index 1 the unmuted one, as OnMuteChange assigns them.
        /// </summary>
        public Sprite[] _AudioImage;

        public Toggle _LoopToggle;
        public Text _VideoTime;
        public Text _VideoFrameTime;
        public Text _VideoTimeCode;
        public Text _VideoResolution;
        public Text _VideoRatio;
        public Text _VideoRate;
        public Text _VideoPlayingRate;
        float _videoLastPlayBackRateValue;
        public Text _VideoPath;
        public Text _VideoSpeedRate;

        public Slider _CameraFovSlider;
        public Text _CameraFOVValue;

        public Toggle _GuideToggle;
        public GameObject _Guide;

        /// <summary>
        /// Used only by OnOpenVideoUrl; the other open methods pass the streaming assets folder
        /// location instead.
        /// </summary>
        public MediaPlayer.FileLocation _location;

        /// <summary>
        /// Index into _videoFiles of the file the next OnOpenVideoFile call opens; OnOpenVideoFile
        /// and the OpenVideoFileFrom... methods all advance it modulo the array length.
        /// </summary>
        private int _VideoIndex;

        /// <summary>
        /// Prefix joined to each name in _videoFiles by Path.Combine, giving for example
        /// AVProVideoDemos/SampleSphere.mp4 relative to the streaming assets folder.
        /// </summary>
        public string _folder = "AVProVideoDemos/";
        public string[] _videoFiles = new string[]
        {
        "SampleSphere.mp4", "BigBuckBunny_720p30.mp4"
        };
        /// <summary>
        /// Resume position as a fraction of the duration; Start passes it to
        /// OpenVideoFileFromPathAtTime, which multiplies it by the duration in ms and also puts it
        /// on the seek slider.
        /// </summary>
        public float _videoTimeTracking;

        /// <summary>
        /// Stays 0 until Update has taken its time once from ResumeTime._timeMs while a
        /// "last_path" key exists. After that, time comes from the player.
        /// </summary>
        private int _lookVideoKey;
        /// <summary>
        /// Opens the file at _VideoIndex and then moves the index on, so repeated calls cycle: with
        /// two files, 0, 1, 0 and so on. Autoplay follows the auto start toggle.
        /// </summary>
        public void OnOpenVideoFile()
        {
            _mediaPlayer.m_VideoPath = Path.Combine(_folder, _videoFiles[_VideoIndex]);
            _VideoIndex = (_VideoIndex + 1) % _videoFiles.Length;

            // An empty path closes any open video and restarts the cycle at the first file.
            if (string.IsNullOrEmpty(_mediaPlayer.m_VideoPath))
            {
                _mediaPlayer.CloseVideo();
                _VideoIndex = 0;
            }
            else
            {
                _mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, _mediaPlayer.m_VideoPath, _AutoStartToggle.isOn);
            }
        }

        /// <summary>
        /// Opens the given path or URL from _location; a null or empty string closes the current
        /// video instead. The demo file index is left unchanged.
        /// </summary>
        public void OnOpenVideoUrl(string url)
        {
            _mediaPlayer.m_VideoPath = url;

            if (string.IsNullOrEmpty(_mediaPlayer.m_VideoPath))
            {
                _mediaPlayer.CloseVideo();
            }
            else
            {
                _mediaPlayer.OpenVideoFromFile(_location, _mediaPlayer.m_VideoPath, _AutoStartToggle.isOn);
            }
        }

        /// <summary>
        /// Copies the toggle to the player's auto start flag, ignoring calls while the toggle
        /// component is disabled or when nothing changes.
        /// </summary>
        public void OnAutoStartChange()
        {
            if (_mediaPlayer && _AutoStartToggle && _AutoStartToggle.enabled)
            {
                if (_mediaPlayer.m_AutoStart != _AutoStartToggle.isOn)
                {
                    _mediaPlayer.m_AutoStart = _AutoStartToggle.isOn;
                }
            }
        }

        /// <summary>
        /// Mutes through the player and mirrors the state on the slider. Muting saves the slider
        /// value and sets _setAudioVolumeSliderValue to 0 before moving the slider to 0, so the
        /// volume handler leaves the player volume alone; it also stores 0 as the saved Volume.
        /// Unmuting restores the saved slider value and stores it.
        /// </summary>
        public void OnMuteChange()
        {
            if (_mediaPlayer)
            {
                _mediaPlayer.Control.MuteAudio(_MuteToggle.isOn);
                if (_MuteToggle.isOn)
                {
                    _previousAudioVolumeSliderValue = _audioVolumeSlider.value;
                    _setAudioVolumeSliderValue = 0;
                    _audioVolumeSlider.value = _setAudioVolumeSliderValue;
                    PlayerPrefs.SetFloat("Volume", 0.0f);
                    _MuteToggle.GetComponentInChildren<Image>().sprite = _AudioImage[0];
                }
                else
                {
                    _setAudioVolumeSliderValue = _previousAudioVolumeSliderValue;
                    _audioVolumeSlider.value = _previousAudioVolumeSliderValue;
                    PlayerPrefs.SetFloat("Volume", _audioVolumeSlider.value);
                    _MuteToggle.GetComponentInChildren<Image>().sprite = _AudioImage[1];
                }
            }
        }

        /// <summary>
        /// Applies looping and stores it as 1 or 0 under VideoLoop, which Start reads back.
        /// </summary>
        public void OnLoopChange()
        {
            if (_mediaPlayer)
            {
                _mediaPlayer.Control.SetLooping(_LoopToggle.isOn);
                if (_LoopToggle.isOn)
                    PlayerPrefs.SetInt("VideoLoop", 1);
                else
                    PlayerPrefs.SetInt("VideoLoop", 0);

            }

        }
        /// <summary>
        /// Shows or hides the guide object to match the toggle; nothing happens when no player is
        /// assigned.
        /// </summary>
        public void OnGuideChange()
        {
            if (_mediaPlayer)
            {
                if (_GuideToggle.isOn)
                    _Guide.SetActive(true);
                else
                    _Guide.SetActive(false);

            }
        }

        public void OnPlayButton()
        {
            if (_mediaPlayer)
            {
                _mediaPlayer.Control.Play();
            }
        }

        public void OnPauseButton()
        {
            if (_mediaPlayer)
            {
                _mediaPlayer.Control.Pause();
            }
        }

        /// <summary>
        /// Seeks to the slider value times the duration; for example, 0.25 of a 120000 ms video
        /// seeks to 30000 ms. A value equal to the one Update last wrote is ignored, which keeps
        /// the per-frame slider updates from seeking.
        /// </summary>
        public void OnVideoSeekSlider()
        {
            if (_mediaPlayer && _videoSeekSlider)
            {
                if (_videoSeekSlider.value != _setVideoSeekSliderValue)
                {
                    _mediaPlayer.Control.Seek(_videoSeekSlider.value * _mediaPlayer.Info.GetDurationMs());
                }
            }
        }

        /// <summary>
        /// Pauses during a drag only if the video was playing, and only then sets the controller's
        /// slider flag; it then seeks at once to the pressed position.
        /// </summary>
        public void OnVideoSliderDown()
        {
            if (_mediaPlayer)
            {
                _wasPlayingOnScrub = _mediaPlayer.Control.IsPlaying();
                if (_wasPlayingOnScrub == true)
                {
                    _mediaPlayer.Control.Pause();
                    _fpsController._isSliderDown = true;
                }
                OnVideoSeekSlider();
            }
        }

        /// <summary>
        /// Resumes playback and clears the flag only for a drag that began during playback.
        /// </summary>
        public void OnVideoSliderUp()
        {
            if (_mediaPlayer)
            {
                if (_wasPlayingOnScrub == true)
                {
                    _mediaPlayer.Control.Play();
                    _wasPlayingOnScrub = false;
                    _fpsController._isSliderDown = false;
                }
            }
        }

        /// <summary>
        /// Sets the player volume from the slider unless the slider holds the value code last
        /// wrote.
        /// </summary>
        public void OnAudioVolumeSlider()
        {
            if (_mediaPlayer && _audioVolumeSlider)
            {
                if (_audioVolumeSlider.value != _setAudioVolumeSliderValue)
                {
                    _mediaPlayer.Control.SetVolume(_audioVolumeSlider.value);
                }
            }
        }

        public void OnAudioSliderDown()
        {
            _fpsController._isSliderDown = true;
        }

        /// <summary>
        /// Persists the volume when the drag ends.
        /// </summary>
        public void OnAudioSliderUp()
        {
            _fpsController._isSliderDown = false;
            PlayerPrefs.SetFloat("Volume", _audioVolumeSlider.value);
        }

        public void OnRewindButton()
        {
            if (_mediaPlayer)
            {
                _mediaPlayer.Control.Rewind();
            }
        }

        /// <summary>
        /// Blanks the info labels, which Update fills once a duration is known, and sets fixed path
        /// and speed text.
        /// </summary>
        private void InitPlayerUI()
        {
            _VideoTime.text = string.Empty;
            _VideoFrameTime.text = string.Empty;
            _VideoTimeCode.text = string.Empty;
            _VideoResolution.text = string.Empty;
            _VideoRatio.text = string.Empty;
            _VideoRate.text = string.Empty;
            _VideoPlayingRate.text = string.Empty;

            _VideoPath.text = "demo.mp4";
            _VideoSpeedRate.text = "Speed Rate : 1.0x";
        }

        /// <summary>
        /// Adds the event listener before any video opens and starts the slider at the player's
        /// volume. With last_path saved, it reopens that path at _videoTimeTracking and shows its
        /// file name; otherwise it opens the next demo file. The saved Volume and VideoLoop are
        /// applied after the open, so they replace the values set earlier.
        /// </summary>
        void Start()
        {
            InitPlayerUI();
            if (_mediaPlayer)
            {
                // Handle some events

                _mediaPlayer.Events.AddListener(OnVideoEvent);

                if (_audioVolumeSlider)
                {
                    // All three volume fields start equal, so the volume handler ignores this
                    // first write and unmuting without an earlier mute restores this value.
                    float volume = _mediaPlayer.Control.GetVolume();
                    _setAudioVolumeSliderValue = volume;
                    _audioVolumeSlider.value = volume;
                    _previousAudioVolumeSliderValue = volume;
                    _videoLastPlayBackRateValue = _mediaPlayer.Control.GetPlaybackRate();
                    _VideoSpeedRate.text = "Speed Rate : " + _mediaPlayer.Control.GetPlaybackRate().ToString() + "x";
                }

                _AutoStartToggle.isOn = _mediaPlayer.m_AutoStart;
                if (PlayerPrefs.HasKey("last_path"))
                {
                    var videoSavedPath = PlayerPrefs.GetString("last_path");
                    OpenVideoFileFromPathAtTime(videoSavedPath, _videoTimeTracking);
                    _VideoPath.text = Path.GetFileName(videoSavedPath);
                }
                else
                {
                    OnOpenVideoFile();
                }
                
                if (PlayerPrefs.HasKey("Volume"))
                {
                    var value = PlayerPrefs.GetFloat("Volume");
                    _audioVolumeSlider.value = value;
                    _mediaPlayer.Control.SetVolume(value);
                }

                if (PlayerPrefs.HasKey("VideoLoop"))
                {
                    // 0 turns looping off; any other stored value turns it on. The toggle shows
                    // the same state.
                    _LoopToggle.isOn = PlayerPrefs.GetInt("VideoLoop") != 0;
                    if (PlayerPrefs.GetInt("VideoLoop") == 0)
                        _mediaPlayer.Control.SetLooping(false);
                    else
                        _mediaPlayer.Control.SetLooping(true);
                }
            }
        }

        /// <summary>
        /// Refreshes only once the player reports a positive duration, which also keeps timeMs /
        /// duration from dividing by zero.
        /// </summary>
        void Update()
        {
            if (_mediaPlayer)
            {
                if (_mediaPlayer.Info != null)
                {
                    float duration = _mediaPlayer.Info.GetDurationMs();
                    if (duration > 0.0f)
                    {

                        float timeMs;
                        // With "last_path" set, the first refresh takes its time from
                        // ResumeTime._timeMs, and _lookVideoKey then stays non-zero. Without
                        // the key it remains 0, and the player's time is used every frame.
                        if (_lookVideoKey == 0)
                        {
                            if (PlayerPrefs.HasKey("last_path"))
                            {
                                timeMs = ResumeTime._timeMs;
                                _lookVideoKey++;
                            }
                            else
                            {
                                timeMs = _mediaPlayer.Control.GetCurrentTimeMs();
                            }
                        }
                        else
                        {
                            timeMs = _mediaPlayer.Control.GetCurrentTimeMs();
                        }

                        // Fraction for the slider; for example, 30000 ms of 120000 ms gives 0.25.
                        // It is stored in _setVideoSeekSliderValue before the slider moves, so
                        // OnVideoSeekSlider treats it as a write by code.
                        float time = timeMs / duration;
                        _setVideoSeekSliderValue = time;
                        _videoSeekSlider.value = time;
                        TimeSpan t = TimeSpan.FromMilliseconds(timeMs);
                        TimeSpan total = TimeSpan.FromMilliseconds(duration);

                        // Frame within the current second: the millisecond part is scaled to
                        // 0..frame rate and rounded down, so it stays below the frame rate. For
                        // example, 500 ms at 30 fps gives 15, so 65.5 s reads 00:01:05:15.
                        decimal roundvalue = Math.Floor(Convert.ToDecimal(map(t.Milliseconds, 0, 1000, 0, _mediaPlayer.Info.GetVideoFrameRate())));

                        // Pads single-digit frames to two digits, so 5 becomes 05.
                        string rvalue = roundvalue < 10 ? "0" + roundvalue.ToString() : roundvalue.ToString();

                        _VideoTime.text = "Time     : " + t.ToString(@"hh\:mm\:ss") + " / " + total.ToString(@"hh\:mm\:ss");
                        _VideoTimeCode.text = "Timecode : " + t.ToString(@"hh\:mm\:ss") + ":" + rvalue;
                        // Frame numbers are seconds times the frame rate, rounded by F0; for
                        // example, 65.5 s at 30 fps shows 1965.
                        _VideoFrameTime.text = "Frame : " + string.Format("{0:F0}", t.TotalSeconds * _mediaPlayer.Info.GetVideoFrameRate()) + " / " + string.Format("{0:F0}", total.TotalSeconds * _mediaPlayer.Info.GetVideoFrameRate());
                        _VideoResolution.text = "Resolution : " + _mediaPlayer.Info.GetVideoWidth() + " x " + _mediaPlayer.Info.GetVideoHeight();
                        // Width and height go through AspectRatio, so a 1920 x 1080 video shows
                        // 16:9.
                        _VideoRatio.text = "Ratio : " + AspectRatio(_mediaPlayer.Info.GetVideoWidth(), _mediaPlayer.Info.GetVideoHeight());
                        _VideoRate.text = string.Format("{0:F2}", _mediaPlayer.Info.GetVideoFrameRate()) + " FPS";
                        _VideoPlayingRate.text = string.Format("{0:F2}", _mediaPlayer.Info.GetVideoFrameRate()) + " FPS";

                        // Slider value as a percentage with one decimal, so 0.75 shows 75.0.
                        _AudioVolume.text = string.Format("{0:F1}", (_audioVolumeSlider.value * 100));

                    }
                }
            }
        }

        /// <summary>
        /// Logs every event the player raises; the switch takes no action for any case.
        /// </summary>
        public void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
        {
            switch (et)
            {
                case MediaPlayerEvent.EventType.ReadyToPlay:
                    break;
                case MediaPlayerEvent.EventType.Started:
                    break;
                case MediaPlayerEvent.EventType.FirstFrameReady:
                    break;
                case MediaPlayerEvent.EventType.FinishedPlaying:
                    break;
            }

            Debug.Log("Event: " + et.ToString());
        }

        /// <summary>
        /// Applies the slider value directly as the first camera's field of view, in degrees.
        /// </summary>
        public void OnCameraFOVSeekSlider()
        {
            _camera[0].GetComponent<Camera>().fieldOfView = _CameraFovSlider.value;
        }

        public void OnCameraFOVDown()
        {
            _fpsController._isSliderDown = true;
        }

        /// <summary>
        /// Saves the final field of view under FOV once the drag ends.
        /// </summary>
        public void OnCameraFOVUp()
        {
            _fpsController._isSliderDown = false;
            
            PlayerPrefs.SetFloat("FOV", _camera[0].GetComponent<Camera>().fieldOfView);
        }

        /// <summary>
        /// Sets the playback rate to 0.1, then plays and pauses within the same call; the speed
        /// label is not updated.
        /// </summary>
        public void NextFrame()
        {
            _mediaPlayer.Control.SetPlaybackRate(0.1f);
            _mediaPlayer.Control.Play();
            _mediaPlayer.Control.Pause();

        }

        /// <summary>
        /// Raises the rate by 0.1 while it is below 4.0. The check comes before the step, so 3.95
        /// becomes about 4.05.
        /// </summary>
        public void VideoSpeedRateAdd()
        {
            var playRateValue = _mediaPlayer.Control.GetPlaybackRate();
            if (playRateValue < 4.0f)
            {
                playRateValue = playRateValue + 0.1f;
                _mediaPlayer.Control.SetPlaybackRate(playRateValue);
                _VideoSpeedRate.text = "Speed Rate :" + playRateValue.ToString("F1") + "x";
            }
        }

        /// <summary>
        /// Lowers the rate by 0.1 while it is above -4.0, so negative rates are reachable. As with
        /// raising, the last step can pass the bound slightly.
        /// </summary>
        public void VideoSpeedRateMinus()
        {
            var playRateValue = _mediaPlayer.Control.GetPlaybackRate();
            if (playRateValue > -4.0f)
            {
                playRateValue = playRateValue - 0.1f;
                _mediaPlayer.Control.SetPlaybackRate(playRateValue);
                _VideoSpeedRate.text = "Speed Rate :" + playRateValue.ToString("F1") + "x";
            }
        }

        string SecondToFullTime(float time, float totalTime, float frameRate)
        {
            float seconds = time % 60 % 1;
            float minutes = Mathf.Floor(time / 60);
            int hours = (int)Mathf.Floor(time / 3600);

            return hours.ToString("D2") + ":" + ((int)minutes).ToString("D2") + ":" +
                ((int)(time)).ToString("D2") + ":" + ((int)(Mathf.Floor(frameRate * seconds))).ToString("D2");
        }

        string DurationToFullTime(float time, float totalTime, float frameRate)
        {
            float seconds = totalTime % 60 % 1;
            float minutes = Mathf.Floor((totalTime) / 60);
            int hours = (int)Mathf.Floor(totalTime / 3600);

            return hours.ToString("D2") + ":" + ((int)minutes).ToString("D2") + ":" +
                ((int)(totalTime)).ToString("D2") + ":" + ((int)(Mathf.Floor(frameRate * seconds))).ToString("D2");
        }

        string SecondToTime(float time)
        {
            float seconds = time;
            float minutes = time / 60;
            float hours = time / 3600;
            return ((int)Mathf.Round(hours)).ToString("D2") + ":" + ((int)Mathf.Round(minutes)).ToString("D2") +
                ":" + ((int)Mathf.Round(seconds)).ToString("D2");
        }

        /// <summary>
        /// Opens path from the streaming assets folder and shows filename in the path label; an
        /// empty path closes the video. It also advances the demo file index.
        /// </summary>
        public void OpenVideoFileFromPath(string path, string filename)
        {
            _mediaPlayer.m_VideoPath = path;
            _VideoIndex = (_VideoIndex + 1) % _videoFiles.Length;

            if (string.IsNullOrEmpty(_mediaPlayer.m_VideoPath))
            {
                _mediaPlayer.CloseVideo();
                _VideoIndex = 0;
            }
            else
            {
                _mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, _mediaPlayer.m_VideoPath, _AutoStartToggle.isOn);
            }

            _VideoPath.text = filename;
        }

        /// <summary>
        /// Works like OpenVideoFileFromPath but leaves the path label unchanged.
        /// </summary>
        public void OpenVideoFileFromOnePath(string path)
        {
            _mediaPlayer.m_VideoPath = path;
            _VideoIndex = (_VideoIndex + 1) % _videoFiles.Length;

            if (string.IsNullOrEmpty(_mediaPlayer.m_VideoPath))
            {
                _mediaPlayer.CloseVideo();
                _VideoIndex = 0;
            }
            else
            {
                _mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, _mediaPlayer.m_VideoPath, _AutoStartToggle.isOn);
            }
        }

        /// <summary>
        /// Opens path, then seeks to time as a fraction of the duration the player reports right
        /// then; for example, 0.5 of 60000 ms seeks to 30000 ms. An empty path closes the video and
        /// returns before seeking. The slider is set to _videoTimeTracking, not to time.
        /// </summary>
        public void OpenVideoFileFromPathAtTime(string path, float time)
        {
            _mediaPlayer.m_VideoPath = path;
            _VideoIndex = (_VideoIndex + 1) % _videoFiles.Length;

            if (string.IsNullOrEmpty(_mediaPlayer.m_VideoPath))
            {
                _mediaPlayer.CloseVideo();
                _VideoIndex = 0;
                return;
            }
            else
            {
                _mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, _mediaPlayer.m_VideoPath, _AutoStartToggle.isOn);
            }
            _mediaPlayer.Control.Seek(time * _mediaPlayer.Info.GetDurationMs());
            _setVideoSeekSliderValue = _videoTimeTracking;
            _videoSeekSlider.value = _videoTimeTracking;
        }

        /// <summary>
        /// Rounds width / height to two decimals and matches it against fixed ratios. For example,
        /// 1920 x 1080 gives 1.7777, rounded to 1.78, so 16:9; 1024 x 1024 gives 1.00, so
        /// Domemaster. A zero height returns an empty string before dividing, and any unlisted
        /// ratio returns Unknown format.
        /// </summary>
        public string AspectRatio(int Width, int Height)
        {
            if (Height == 0) { return ""; }
            float ratio = Mathf.Round(((float)Width / Height) * 100) / 100;

            string aspectRatio = "";

            if (ratio == 1.78f)
            {
                aspectRatio = "16:9";
            }
            else if (ratio == 1.33f)
            {
                aspectRatio = "4:3";
            }
            else if (ratio == 1.00f)
            {
                aspectRatio = "Domemaster";
            }
            else if (ratio == 2.00f)
            {
                aspectRatio = "2:1";
            }
            else if (ratio == 1.20f)
            {
                aspectRatio = "6:5";
            }
            else if (ratio == 1.25f)
            {
                aspectRatio = "5:4";
            }
            else if (ratio == 1.43f)
            {
                aspectRatio = "IMAX";
            }
            else if (ratio == 1.60f)
            {
                aspectRatio = "16:10";
            }
            else if (ratio == 1.67f)
            {
                aspectRatio = "5:3";
            }
            else if (ratio == 2.35f || ratio == 2.39f)
            {
                aspectRatio = "Widescreen cinema standard";
            }
            else if (ratio == 1.85f)
            {
                aspectRatio = "US Widescreen cinema standard";
            }
            else
            {
                aspectRatio = "Unknown format";
            }
            return aspectRatio;
        }


        /// <summary>
        /// Linear remap of v from from1..to1 to from2..to2. Update uses it to scale 0..1000 ms to
        /// 0..frame rate, so 250 ms at 24 fps gives 6. A from1 equal to to1 makes the divisor zero.
        /// </summary>
        private float map(float v, float from1, float to1, float from2, float to2)
        {
            return from2 + (v - from1) * (to2 - from2) / (to1 - from1);
        }

        /// <summary>
        /// Saves the slider volume on quit; while muted the slider is 0, so 0 is saved.
        /// </summary>
        private void OnApplicationQuit()
        {
            PlayerPrefs.SetFloat("Volume", _audioVolumeSlider.value);
        }
    }

}
