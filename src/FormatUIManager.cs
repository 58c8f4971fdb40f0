/*
 * Shows exactly one of the format screens and remembers its index in the "Format" PlayerPrefs key,
 * which Start restores. The three public handlers map to fixed indexes 0, 1 and 2 of _screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FormatUIManager : MonoBehaviour
{
    public GameObject[] _screen;
    int _activeFormat;

    public void Domemaster()
    {
        SwitchScreen(0);
    }

    public void Pano169()
    {
        SwitchScreen(1);
    }

    public void Pano21()
    {
        SwitchScreen(2);
    }

    private void Start()
    {
        if(PlayerPrefs.HasKey("Format")){
            SwitchScreen(PlayerPrefs.GetInt("Format"));
        }else{
            SwitchScreen(0);
        }
    }

    /// <summary>
    /// An index outside _screen turns every screen off and leaves both _activeFormat and the saved
    /// key unchanged.
    /// </summary>
    private void SwitchScreen(int index)
    {
        for (int i = 0; i < _screen.Length; i++)
        {
            if (i == index)
            {
                _screen[i].SetActive(true);
                _activeFormat = i;
                // The key is saved on each switch, so the save on quit writes the same value
                // again.
                PlayerPrefs.SetInt("Format", _activeFormat);
            }
            else
            {
                _screen[i].SetActive(false);
            }
        }
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("Format", _activeFormat);
    }
}
