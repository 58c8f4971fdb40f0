// Stand-in for AVPro Video's MediaPlayer, MediaPlayerEvent, IMediaControl and IMediaInfo: a file's
// duration, size and frame rate come from FFMpegCore's FFProbe; playing advances the time in
// Update. No frame is decoded or drawn, no sound is played.
using System;
using System.IO;
using FFMpegCore;
using UnityEngine;
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo
{
    public class MediaPlayerEvent : UnityEvent<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode>
    {
        public enum EventType { ReadyToPlay, Started, FirstFrameReady, FinishedPlaying, Error }
    }

    public interface IMediaControl
    {
        void Play();
        void Pause();
        bool IsPlaying();
        void Seek(float timeMs);
        void Rewind();
        void SetLooping(bool looping);
        void SetVolume(float volume);
        float GetVolume();
        void MuteAudio(bool mute);
        void SetPlaybackRate(float rate);
        float GetPlaybackRate();
        float GetCurrentTimeMs();
    }

    public interface IMediaInfo
    {
        float GetDurationMs();
        int GetVideoWidth();
        int GetVideoHeight();
        float GetVideoFrameRate();
    }

    public class MediaPlayer : MonoBehaviour, IMediaControl, IMediaInfo
    {
        public enum FileLocation { AbsolutePathOrURL, RelativeToStreamingAssetsFolder }

        public string m_VideoPath;
        public bool m_AutoStart = true;
        public MediaPlayerEvent Events = new();
        public IMediaControl Control => this;
        public IMediaInfo Info => this;

        float _duration, _frameRate, _time, _volume = 1, _rate = 1;
        int _width, _height;
        bool _playing, _looping, _muted;

        // A URL is read through the web folder; a relative path from StreamingAssets.
        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            CloseVideo();
            var file = path.StartsWith("http") ? Engine.WebPath(path)
                : location == FileLocation.RelativeToStreamingAssetsFolder ? Path.Combine(Application.streamingAssetsPath, path) : path;
            try
            {
                var info = FFProbe.Analyse(file);
                _duration = (float)info.Duration.TotalMilliseconds;
                _width = info.PrimaryVideoStream?.Width ?? 0;
                _height = info.PrimaryVideoStream?.Height ?? 0;
                _frameRate = (float)(info.PrimaryVideoStream?.AverageFrameRate ?? 0);
            }
            catch (Exception)
            {
                Debug.Log("MediaPlayer: can't open " + path);
                Events.Invoke(this, MediaPlayerEvent.EventType.Error, ErrorCode.LoadFailed);
                return false;
            }
            // ReadyToPlay, and Started via Play, are raised inside this call, unlike AVPro Video,
            // which raises its events from the player's update once the media has loaded.
            Events.Invoke(this, MediaPlayerEvent.EventType.ReadyToPlay, ErrorCode.None);
            if (autoPlay) Play();
            return true;
        }

        public void CloseVideo()
        {
            _duration = _frameRate = _time = 0;
            _width = _height = 0;
            _playing = false;
        }

        void Update()
        {
            if (!_playing) return;
            _time += Time.deltaTime * 1000 * _rate;
            if (_time >= 0 && _time < _duration) return;
            if (_looping) { _time = (_time % _duration + _duration) % _duration; return; }
            _time = Math.Clamp(_time, 0, _duration);
            _playing = false;
            Events.Invoke(this, MediaPlayerEvent.EventType.FinishedPlaying, ErrorCode.None);
        }

        public void Play()
        {
            if (_duration <= 0) return;
            _playing = true;
            Events.Invoke(this, MediaPlayerEvent.EventType.Started, ErrorCode.None);
        }

        public void Pause() => _playing = false;
        public bool IsPlaying() => _playing;
        public void Seek(float timeMs) => _time = Math.Clamp(timeMs, 0, _duration);
        public void Rewind() => _time = 0;
        public void SetLooping(bool looping) => _looping = looping;
        public void SetVolume(float volume) => _volume = volume;
        public float GetVolume() => _volume;
        public void MuteAudio(bool mute) => _muted = mute;
        public void SetPlaybackRate(float rate) => _rate = rate;
        public float GetPlaybackRate() => _rate;
        public float GetCurrentTimeMs() => _time;
        public float GetDurationMs() => _duration;
        public int GetVideoWidth() => _width;
        public int GetVideoHeight() => _height;
        public float GetVideoFrameRate() => _frameRate;
    }
}
