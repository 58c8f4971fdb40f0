using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public static partial class Scenes
{
    // The VCR panel with its MediaPlayer, and the catalogue panel at UICanvas/CatalogPanel.
    static (GameObject vcrPanel, GameObject mediaPlayer, GameObject catalog) Video(GameObject canvas, FirstPersonController fpc, GameObject camera)
    {
        return (Obj("VCR", canvas), Obj("MediaPlayer"), Obj("CatalogPanel", canvas, false));
    }
}
