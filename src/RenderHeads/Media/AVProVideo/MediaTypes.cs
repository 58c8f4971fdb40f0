/*
 * Declares shared media types: packing and mapping enums for video layout, per-platform API and
 * library choices nested in the static Android and WebGL classes, error codes, stream formats and
 * a TimeRange struct. Three interfaces split a player into lifecycle calls (OnEnable, Update,
 * Render), texture output (count, index, frame count, timestamp, flip, YpCbCr matrix) and SRT
 * subtitles.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum AlphaPacking
    {
        None = 0,
        TopBottom = 1,
        LeftRight = 2,
    }

    public static class Android
    {
        public enum VideoApi
        {
            MediaPlayer = 1,
            ExoPlayer = 2,
        }
    }

    /// <summary>
    /// Codes are spaced by 100: 0 is none, 100 a load failure, 200 a decode failure;
    /// VCR.OnVideoEvent receives one with each event.
    /// </summary>
    public enum ErrorCode
    {
        None = 0,
        LoadFailed = 100,
        DecodeFailed = 200,
    }

    public enum FileFormat
    {
        Unknown = 0,
        HLS = 1,
        DASH = 2,
        SmoothStreaming = 3,
    }

    public interface IMediaPlayer
    {
        void OnEnable();
        void Update();
        void Render();
    }

    public interface IMediaProducer
    {
        int GetTextureCount();
        /// <summary>
        /// The index defaults to 0, so callers with a single texture may omit it.
        /// </summary>
        Texture GetTexture(int index = 0);
        int GetTextureFrameCount();
        bool SupportsTextureFrameCount();
        long GetTextureTimeStamp();
        bool RequiresVerticalFlip();
        Matrix4x4 GetYpCbCrTransform();
    }

    public interface IMediaSubtitles
    {
        bool LoadSubtitlesSRT(string data);
        int GetSubtitleIndex();
        string GetSubtitleText();
    }

    public enum Orientation
    {
        Landscape = 0,
        LandscapeFlipped = 1,
        Portrait = 2,
        PortraitFlipped = 3,
    }

    public enum StereoEye
    {
        Both = 0,
        Left = 1,
        Right = 2,
    }

    public enum StereoPacking
    {
        None = 0,
        TopBottom = 1,
        LeftRight = 2,
        CustomUV = 3,
    }

    public struct TimeRange
    {
        public float startTime;
        public float duration;
    }

    public enum VideoMapping
    {
        Unknown = 0,
        Normal = 1,
        EquiRectangular360 = 2,
        EquiRectangular180 = 3,
        CubeMap3x2 = 4,
    }

    public static class WebGL
    {
        public enum ExternalLibrary
        {
            None = 0,
            DashJs = 1,
            HlsJs = 2,
            Custom = 3,
        }
    }
}
