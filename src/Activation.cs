/*
 * Activates the app through a form posted with the legacy WWW API. Start caches a wide set of
 * SystemInfo and Environment values. It goes straight to the menu scene when a non-empty
 * "SerialKey" preference exists. ActivationBt reads the email and serial from input fields and
 * posts them with part of the device data. WaitForRequest strips all whitespace from the reply and
 * compares the result with "codecomplete" or "alreadyactivate". Only "codecomplete" stores the
 * serial under "SerialKey" and loads the menu scene, and later launches then skip activation in
 * Start.
 */
using System.Text;
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Activation : MonoBehaviour {

    public string Serial = "";
    public string userMail = "";
    public uint[] MyBaseKeys = { 8, 16, 32, 64 };

    //Unity Object
    public GameObject emailField;
    public GameObject serialField;
    public GameObject msgTxt;

    //devicePower
    public bool ValidProduct = false;
    public bool DemoMode = false;

    private string activationMsg;
    private string emailMsg;
    private bool showGUI = false;
    public byte CheckKey = 0;

    /// <summary>
    /// Holds the raw reply body. contentClean is its whitespace-free copy, built one character at a
    /// time.
    /// </summary>
    string contentReceive;

    //DEVICE FIELD
    string deviceModel;
    string deviceName;
    string deviceType;
    string deviceUniqueIdentifier;
    string graphicsDeviceID;
    string graphicsDeviceName;
    string graphicsDeviceVendor;
    string graphicsDeviceVendorID;
    string graphicsDeviceVersion;
    string graphicsMemorySize;
    string systemMemorySize;
    string graphicsPixelFillrate;
    string graphicsShaderLevel;
    string npotSupport;
    string operatingSystem;
    string processorCount;
    string processorType;
    string supportedRenderTargetCount;
    string supports3DTextures;
    string supportsComputeShaders;
    string supportsImageEffects;
    string supportsInstancing;
    string supportsLocationService;
    string supportsRenderTextures;
    string supportsRenderToCubemap;
    string supportsShadows;
    string supportsStencil;
    string userName;
    string machineName;
    string OSVersion;
    string userDomainName;
    string version;
    string screenResolution;
    

    char[] str;
    /// <summary>
    /// It is reset to "" after each reply so that the next reply does not append to the previous
    /// text.
    /// </summary>
    string contentClean;
	// Use this for initialization
	void Start () {
        deviceModel = SystemInfo.deviceModel;
        deviceName = SystemInfo.deviceName;
        deviceType = SystemInfo.deviceType.ToString();
        deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
        graphicsDeviceID = SystemInfo.graphicsDeviceID.ToString();
        graphicsDeviceName = SystemInfo.graphicsDeviceName;
        graphicsDeviceVendor = SystemInfo.graphicsDeviceVendor;
        graphicsDeviceVendorID = SystemInfo.graphicsDeviceVendorID.ToString();
        graphicsDeviceVersion = SystemInfo.graphicsDeviceVersion;
        graphicsMemorySize = SystemInfo.graphicsMemorySize.ToString();
        systemMemorySize = SystemInfo.systemMemorySize.ToString();
        graphicsPixelFillrate = SystemInfo.graphicsPixelFillrate.ToString();
        graphicsShaderLevel = SystemInfo.graphicsShaderLevel.ToString();
        npotSupport = SystemInfo.npotSupport.ToString();
        operatingSystem = SystemInfo.operatingSystem;
        processorCount = SystemInfo.processorCount.ToString();
        processorType = SystemInfo.processorType;
        supportedRenderTargetCount = SystemInfo.supportedRenderTargetCount.ToString();
        supports3DTextures = SystemInfo.supports3DTextures.ToString();
        supportsComputeShaders = SystemInfo.supportsComputeShaders.ToString();
        supportsImageEffects = SystemInfo.supportsImageEffects.ToString();
        supportsInstancing = SystemInfo.supportsInstancing.ToString();
        supportsLocationService = SystemInfo.supportsLocationService.ToString();
        supportsRenderTextures = SystemInfo.supportsRenderTextures.ToString();
        supportsRenderToCubemap = SystemInfo.supportsRenderToCubemap.ToString();
        supportsShadows = SystemInfo.supportsShadows.ToString();
        supportsStencil = SystemInfo.supportsStencil.ToString();
        userName = System.Environment.UserName;
        machineName = System.Environment.MachineName;
        OSVersion = System.Environment.OSVersion.ToString();
        version = System.Environment.Version.ToString();
        // The current screen resolution is formatted as width, "x", height, for example
        // "1920x1080".
        screenResolution = Screen.currentResolution.width.ToString() + "x" + Screen.currentResolution.height.ToString();

        contentReceive = "";
        contentClean = "";

        // PlayerPrefs.GetString returns an empty string for a missing key. Any stored non-empty
        // serial therefore counts as activated without contacting the server.
        if(PlayerPrefs.GetString("SerialKey")  != string.Empty)
        {
            ValidProduct = true;
            showGUI = false;
            // Application.LoadLevel is the older scene-loading call, and it loads the menu scene
            // by name.
            Application.LoadLevel("DomePortMenu");
        }
    }

    IEnumerator WaitForRequest(WWW www)
    {
        // Yielding the WWW object suspends the coroutine until the legacy request has finished.
        yield return www;

        if (www.error == null)
        {
            contentReceive = www.text;
            str = contentReceive.ToCharArray();

            // Drops every whitespace character, so a reply such as "codecomplete\r\n" becomes
            // "codecomplete" and still matches. Each character is printed for debugging.
            for (int i = 0; i < contentReceive.Length; i++)
            {
                print(str[i]);
                if (Char.IsWhiteSpace(str[i]))
                {
                    print("empty");
                    continue;
                }
                else
                {
                    contentClean = contentClean + str[i];
                }
                
            }

            print(contentClean);

            // There are three outcomes. Only "codecomplete" sets ValidProduct and saves the
            // serial.
            if (contentClean == "codecomplete")
            {
                ValidProduct = true;
                msgTxt.GetComponent<Text>().text = "Your application register succesfully";
                PlayerPrefs.SetString("SerialKey", Serial);
                
            }
            else if(contentClean == "alreadyactivate")
            {
                // "alreadyactivate" only shows a message. ValidProduct stays false and no serial
                // is stored, so the button can send again.
                msgTxt.GetComponent<Text>().text = "Already activated";
            }
            else
            {
                msgTxt.GetComponent<Text>().text = "Email or serial are not valid";
            }

            // This reset must happen after the comparisons and before the next request, because
            // contentClean is built by appending.
            contentClean = "";

            // ActivationBt sends only while ValidProduct is false, so a true value here comes from
            // this reply.
            if (ValidProduct)
            {
                Application.LoadLevel("DomePortMenu");
            }
           
        }
        else
        {
            // On a transport error only the log is written. The on-screen message keeps its
            // previous text.
            Debug.Log("WWW Error: " + www.error);
        }
        
    }

    public void ActivationBt(){
        // emailField and serialField must carry InputField components, because their text is read
        // from there.
        userMail = emailField.GetComponent<InputField>().text;
        Serial = serialField.GetComponent<InputField>().text;

        // Once the product is valid, further presses send no request.
        if (!ValidProduct)
        {
            string postURL = "https://store.example/paypal/php/active.php";

            WWWForm data = new WWWForm();
            data.AddField("userMail", userMail);
            data.AddField("userSerial", Serial);

            //device information
            data.AddField("userMachineName", deviceName);
            data.AddField("userMachineModel", deviceModel);
            data.AddField("userMachineType", deviceType);
            data.AddField("userMachineUniqueID", deviceUniqueIdentifier);
            data.AddField("userGraphicsDevicesName", graphicsDeviceName);
            data.AddField("userOSVersion", operatingSystem);
            data.AddField("userGraphicsMemorySize", graphicsMemorySize);
            data.AddField("userSystemMemorySize", systemMemorySize);
            data.AddField("userProcessorCount", processorCount);
            data.AddField("userProcessorType", processorType);
            data.AddField("userScreenResolution", screenResolution);

            // A WWW built with a form sends a POST. The reply is handled by the WaitForRequest
            // coroutine.
            WWW wwwReq = new WWW(postURL, data);
            StartCoroutine(WaitForRequest(wwwReq));
        }
    }
}
