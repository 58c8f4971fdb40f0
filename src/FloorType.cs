/// <summary>
/// Three floor kinds with fixed values: Flat 0, Linear 1, Circular 2.
/// </summary>
public enum FloorType
{
    Flat = 0,
    Linear = 1,
    Circular = 2,
}
