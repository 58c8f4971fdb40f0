/*
 * Checks a locally stored activation flag at startup and, when asked, sends the entered email and
 * serial with a hardware description to a remote activation endpoint. Start first caches
 * SystemInfo values as strings. It then reads the PlayerPrefs keys "Activate", "Demo" and
 * "last_scene" to decide whether to load a scene at once or to show the activation or demo panel.
 * A UI call to Activate runs the Activated coroutine. Only a reply body of exactly "1" stores
 * "Activate" = 1 with the email and serial and then loads a scene. ShowActivation, ShowDemoPanel
 * and Continue swap panels or leave this scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ActivateApp : MonoBehaviour {

    public Text _emailUI;
    public Text _serialUI;
    public Text _msg;
    public GameObject _activateUI;
    public GameObject _demoUI;
    bool _isActivated;

    /// <summary>
    /// These cached device strings are filled once in Start and read only by Activated. They start
    /// as string.Empty, so a form built before Start ran would carry empty values.
    /// </summary>
    string _deviceName = string.Empty;
    string _deviceType = string.Empty;
    string _osName = string.Empty;
    string _osFamily = string.Empty;
    string _graphicDeviceName = string.Empty;
    string _graphicDeviceType = string.Empty;
    string _graphicDeviceVendor = string.Empty;
    string _graphicDeviceVersion = string.Empty;
    string _graphicMemorySize = string.Empty;
    string _processorCount = string.Empty;
    string _processorFreq = string.Empty;
    string _processorType = string.Empty;

    private void Start()
    {
        _deviceName = SystemInfo.deviceName.ToString();
        _deviceType = SystemInfo.deviceType.ToString();
        _osName = SystemInfo.operatingSystem.ToString();
        _osFamily = SystemInfo.operatingSystemFamily.ToString();
        _graphicDeviceName = SystemInfo.graphicsDeviceName.ToString();
        _graphicDeviceType = SystemInfo.graphicsDeviceType.ToString();
        _graphicDeviceVendor = SystemInfo.graphicsDeviceVendor.ToString();
        _graphicDeviceVersion = SystemInfo.graphicsDeviceVersion.ToString();
        _graphicMemorySize = SystemInfo.graphicsMemorySize.ToString();
        _processorCount = SystemInfo.processorCount.ToString();
        _processorFreq = SystemInfo.processorFrequency.ToString();
        _processorType = SystemInfo.processorType.ToString();

        // An "Activate" key takes priority, and "Demo" is consulted only when no "Activate" key
        // exists at all. If "Activate" exists but is not 1, Start does nothing and both panels
        // stay as set up in the scene.
        if (PlayerPrefs.HasKey("Activate"))
        {
            if(PlayerPrefs.GetInt("Activate") == 1)
            {
                _activateUI.SetActive(false);
                if(PlayerPrefs.HasKey("last_scene"))
                {
                    // A stored last scene of "Activation" is mapped to Dome210, so an activated
                    // user is not sent back to the Activation scene.
                    if(PlayerPrefs.GetString("last_scene") == "Activation")
                    {
                        SceneManager.LoadScene("Scenes/Dome210");
                        return;
                    }
                    // The stored name is joined to the Scenes/ folder, so "Dome180" loads
                    // "Scenes/Dome180". The return stops the rest of Start from running after the
                    // load is requested.
                    SceneManager.LoadScene("Scenes/" + PlayerPrefs.GetString("last_scene"));
                    return;
                }
                SceneManager.LoadScene("Scenes/Dome210");
                return;
            }
        }
        else if(PlayerPrefs.HasKey("Demo"))
        {
            // A Demo value of 0, which DeactivateApp writes after a deactivation, hides the
            // activation panel and shows only the demo panel. Any other Demo value shows the demo
            // panel and leaves the activation panel as it is.
            if (PlayerPrefs.GetInt("Demo") == 0)
            {
                _activateUI.SetActive(false);
                _demoUI.SetActive(true);
                return;
            }
            _demoUI.SetActive(true);
        }
    }

    /// <summary>
    /// Validates the two input texts, posts them with the cached device fields, waits for the reply
    /// and then either saves the activation or reports the failure in _msg.
    /// </summary>
    IEnumerator Activated()
    {
        var wwwForm = new WWWForm();
        string email = _emailUI.text;
        string serial = _serialUI.text;

        // Both inputs must be non-empty before any request is made. Otherwise only the prompt
        // message is shown.
        if (email != string.Empty && serial != string.Empty)
        {
            _msg.text = "Connecting to server ...";
            wwwForm.AddField("email", email);
            wwwForm.AddField("serial", serial);
            wwwForm.AddField("deviceName", _deviceName);
            wwwForm.AddField("deviceType", _deviceType);
            wwwForm.AddField("osName", _osName);
            wwwForm.AddField("osFamily", _osFamily);
            wwwForm.AddField("graphicDeviceName", _graphicDeviceName);
            wwwForm.AddField("graphicDeviceType", _graphicDeviceType);
            wwwForm.AddField("graphicDeviceVendor", _graphicDeviceVendor);
            wwwForm.AddField("graphicDeviceVersion", _graphicDeviceVersion);
            wwwForm.AddField("graphicMemorySize", _graphicMemorySize);
            wwwForm.AddField("processorCount", _processorCount);
            wwwForm.AddField("processorFreq", _processorFreq);
            wwwForm.AddField("processorType", _processorType);
            
            UnityWebRequest www = UnityWebRequest.Post("https://vendor.example/domeport/php/active.php", wwwForm);
            // The coroutine is suspended here until the response arrives, so "Connecting to server
            // ..." stays visible while the request is in flight.
            yield return www.SendWebRequest();

            // On a network or HTTP error only the log and the message change. PlayerPrefs are
            // untouched, so the user can simply try again.
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
                _msg.text = "Can't connect to the server.";
            }
            else
            {
                Debug.Log("Form upload complete!");
                string content = www.downloadHandler.text;

                // The body must equal "1" exactly. Any extra whitespace or other content falls
                // into the rejection branch.
                if (content == "1")
                {
                    _activateUI.SetActive(false);
                    PlayerPrefs.SetInt("Activate", 1);
                    // The saved Email and Serial are what DeactivateApp later reads back and sends
                    // to the server.
                    PlayerPrefs.SetString("Email", email);
                    PlayerPrefs.SetString("Serial", serial);
                    _msg.text = "Domeport is now activate.";
                    // After a fresh activation the fallback scene is Dome180, not Dome210 as in
                    // Start. A last scene of "Activation" is not redirected here.
                    if (PlayerPrefs.HasKey("last_scene"))
                    {
                        SceneManager.LoadScene("Scenes/" + PlayerPrefs.GetString("last_scene"));
                    }
                    else
                    {
                        SceneManager.LoadScene("Scenes/Dome180");
                    }
                }
                else
                {
                    Debug.Log("Wrong information");
                    _msg.text = "The information you enter is incorrect.";
                }
            }
        }
        else
        {
            _msg.text = "You need to enter your email and serial.";
        }
    }

    /// <summary>
    /// Each call starts a new coroutine, so repeated clicks send repeated requests.
    /// </summary>
    public void Activate()
    {
        StartCoroutine(Activated());
    }

    public void ShowActivation() {
        _demoUI.SetActive(false);
        _activateUI.SetActive(true);
    }

    public void ShowDemoPanel()
    {
        _demoUI.SetActive(true);
        _activateUI.SetActive(false);
    }

    /// <summary>
    /// Loads the same scene that a successful activation would choose: the stored last scene, or
    /// Dome180.
    /// </summary>
    public void Continue()
    {
        if (PlayerPrefs.HasKey("last_scene"))
        {
            SceneManager.LoadScene("Scenes/" + PlayerPrefs.GetString("last_scene"));
        }
        else
        {
            SceneManager.LoadScene("Scenes/Dome180");
        }
    }
}
