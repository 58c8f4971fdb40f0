/*
 * Releases the activation on the server and clears the local activation state. Deactivate starts a
 * coroutine that posts the stored Email and Serial. Only a reply of exactly "1" deletes
 * "Activate", "Email" and "Serial", sets "Demo" to 0 and loads the Activation scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Networking;

public class DeactivateApp : MonoBehaviour {

    IEnumerator Deactivated()
    {
        var wwwForm = new WWWForm();
        // GetString returns an empty string for a missing key, so on an unactivated install empty
        // fields are posted.
        string email = PlayerPrefs.GetString("Email");
        string serial = PlayerPrefs.GetString("Serial");

        wwwForm.AddField("email", email);
        wwwForm.AddField("serial", serial);

        UnityWebRequest www = UnityWebRequest.Post("https://vendor.example/domeport/php/deactivate.php", wwwForm);
        yield return www.SendWebRequest();

        // On failure only the log is written. The local activation stays in place.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log("Form upload complete!");
            string content = www.downloadHandler.text;
            Debug.Log(content);

            if(content == "1")
            {
                PlayerPrefs.DeleteKey("Activate");
                PlayerPrefs.DeleteKey("Email");
                PlayerPrefs.DeleteKey("Serial");
                // Demo = 0 makes ActivateApp.Start show only the demo panel on the next load of
                // the activation scene.
                PlayerPrefs.SetInt("Demo", 0);
                Debug.Log("your app is now deactivate");
                // load scene activation here
                SceneManager.LoadScene("Scenes/Activation");
            }
            else
            {
                Debug.Log("Wrong information");
            }
        }
    }

    public void Deactivate()
    {
        StartCoroutine(Deactivated());
    }

    /// <summary>
    /// Goes to the activation scene without touching any stored state.
    /// </summary>
    public void OpenActivation()
    {
        SceneManager.LoadScene("Scenes/Activation");
    }
}
