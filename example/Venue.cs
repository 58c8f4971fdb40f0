using UnityEngine;

public static partial class Scenes
{
    static void Venue(string name) { }
}
