/// <summary>
/// Time in milliseconds that VCR shows on its first refresh of a resumed video.
/// </summary>
public class generic_example
{
    public static float _timev;
}
