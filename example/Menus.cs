using UnityEngine;

public static partial class Scenes
{
    static void Menu() { }
    static void Instruction() { }
    static void Sample(string name) { }
}
