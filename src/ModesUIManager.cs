/*
 * Switches the input between video, Spout and NDI in two ways. LoadMode loads a scene named after
 * the active one with a "-spout" or "-ndi" suffix. SetMode instead toggles the matching receiver
 * and UI objects in place and gives every screen the matching material. Index 0, 1 and 2 must mean
 * the same mode in _ui, _receiver and _mat.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModesUIManager : MonoBehaviour
{
    public GameObject[] _screen, _ui, _receiver;
    public Material[] _mat;
    public GameObject _catalog;
    Scene _scene;
    string _sceneName;

    public void LoadVideo()
    {
        LoadMode();
    }

    public void LoadSpout()
    {
        LoadMode("-spout");
    }

    public void LoadNDI()
    {
        LoadMode("-ndi");
    }

    private void LoadMode(string mode = "")
    {
        // Get the base name of the active scene
        _scene = SceneManager.GetActiveScene();
        string sceneName = _scene.name;
        // Both suffixes are stripped first, so from "X-ndi", LoadSpout gives "X-spout" and
        // LoadVideo gives "X". The resulting name must be a scene in the build.
        sceneName = sceneName.Replace("-spout", "");
        sceneName = sceneName.Replace("-ndi", "");
        
        // Get new scene
        _sceneName = sceneName + mode;
        Debug.Log(_sceneName);

        SceneManager.LoadScene(_sceneName);
    }

    public void VideoMode()
    {
        SetMode(0);
    }

    public void SpoutMode()
    {
        SetMode(1);
    }

    public void NDIMode()
    {
        SetMode(2);
    }

    public void ShowCatalog()
    {
        Catalog();
    }

    // show all 360 catalog
    private void Catalog()
    {
        _catalog.SetActive(true);
    }

    private void SetMode(int index)
    {
        // The loop runs over _ui's length and uses the same index into _receiver, so _receiver
        // must be at least as long.
        for (int i = 0; i < _ui.Length; i++)
        {
            if (i == index)
            {
                _receiver[i].SetActive(true);
                _ui[i].SetActive(true);
            }
            else
            {
                _receiver[i].SetActive(false);
                _ui[i].SetActive(false);
            }
        }

        // Switching mode hides the catalog; ShowCatalog opens it again.
        _catalog.SetActive(false);

        foreach (GameObject g in _screen)
        {
            g.GetComponent<Renderer>().material = _mat[index];
        }
    }
}
