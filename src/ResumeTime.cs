/// <summary>
/// Time in milliseconds that VCR shows on its first refresh of a resumed video.
/// </summary>
public class ResumeTime
{
    public static float _timeMs;
}
