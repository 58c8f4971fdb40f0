/*
 * Runs a trial period that is stored in PlayerPrefs. On first start it writes a "Demo" flag set to
 * 1 and an "Expire" date set _demoDaysPeriod days ahead, and shows _demoUI. On every start with
 * the flag at 1, it compares that date with today and either shows the days left or, once the date
 * has passed, hides the continue button. The date is written with DateTime.ToString and read back
 * with DateTime.Parse, and both use the current culture's format.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DemoPeriodApp : MonoBehaviour
{
	public Text _demoMsg;
    public GameObject _demoUI, _continueBt;
    
    /// <summary>
    /// The trial length in days, added to today's date when the "Expire" key is created.
    /// </summary>
    private int _demoDaysPeriod = 7;
    
    // Use this for initialization
    void Start()
    {
        // first use of the app, create Demo key
        if(!PlayerPrefs.HasKey("Demo")){
            // CreateDemoKey also sets "Demo" to 1, so the check below runs on the first start as
            // well. That first start shows "7 days left", because the expiry is today + 7.
            CreateDemoKey();
        }
        // Check if Demo key exists
		if(PlayerPrefs.HasKey("Demo"))
		{
            {
                //Check if is in demo mode
                if(PlayerPrefs.GetInt("Demo") == 1){
                    
                    //Get date values
                    DateTime today = DateTime.Today;
                    var getDate = PlayerPrefs.GetString("Expire");
                    // Parse throws if "Expire" is missing or was written under a different date
                    // format than the current culture's.
                    DateTime expireDate = DateTime.Parse(getDate);
                    //Calculate difference
                    TimeSpan dateDiff = expireDate.Subtract(today);
                    
                    // Days counts whole days only. On the expiry day itself the difference is 0,
                    // so the app is still allowed; the message appears from the next day, when it
                    // becomes -1.
                    if(dateDiff.Days < 0){
                        _demoMsg.text = "The trial period is over, if you want to\n continue to us the app, please purchase a license";
                        _continueBt.SetActive(false);
                    }
                    else{
                        _demoMsg.text = "Trial mode : You have " + dateDiff.Days.ToString() + " days left";
                    }

                }
                else{ //Activate demo mode
                    // Any stored flag other than 1 is set back to 1 without showing a message on
                    // this start.
                    PlayerPrefs.SetInt("Demo",1);
                }
            }
		}
        else{
            DateTime today = DateTime.Today;
            DateTime demoPeriod = today.AddDays(_demoDaysPeriod);
            var expireDate = demoPeriod.ToString();
            PlayerPrefs.SetInt("Demo", 1);
            PlayerPrefs.SetString("Expire", expireDate);
        }
    }
    private void Update()
    {
    }
    /// <summary>
    /// Only "Demo" is deleted, so the next Start calls CreateDemoKey, which overwrites "Expire"
    /// with a date counted from that day.
    /// </summary>
    void ResetDemo(){
        PlayerPrefs.DeleteKey("Demo");
    }
    private void CreateDemoKey(){
        DateTime today = DateTime.Today;
        DateTime demoPeriod = today.AddDays(_demoDaysPeriod);
        var expireDate = demoPeriod.ToString();
        PlayerPrefs.SetInt("Demo",1);
        PlayerPrefs.SetString("Expire", expireDate);
        // The demo panel is shown only on the start that creates the key.
        _demoUI.SetActive(true);
    }

    private string Cipher(){
        char[] cipherKey = {'X','X'};
        return "";
    }
}
