/*
 * Tracks a fixed-length trial in PlayerPrefs. On the first press, DemoBt stores the expiry date as
 * a "dd/MM/yyyy" string and sets DemoLaunch to 1. Start then labels the button with the trial
 * length, the days left or an expired notice, and disables it once the trial has expired or when
 * "DemoExpire" is non-zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class Demo : MonoBehaviour {

    public int demoDuration;
    public GameObject demoBt;

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("DemoLaunch") == 0 && PlayerPrefs.GetInt("DemoExpire") == 0)
        {
            demoBt.transform.GetChild(0).GetComponent<Text>().text = demoDuration + " day trial";
        }

        if (PlayerPrefs.GetInt("DemoLaunch") == 1)
        {
            if (PlayerPrefs.GetInt("DemoExpire") == 0)
            {
                DateTime now = DateTime.Now;

                // Parses with the same format and invariant culture that DemoBt writes. Because
                // the time is dropped, the expiry falls at midnight at the start of that day.
                DateTime demoExpire = DateTime.ParseExact(PlayerPrefs.GetString("DemoExpireDate"), "dd/MM/yyyy", CultureInfo.InvariantCulture);
                TimeSpan t = demoExpire.Subtract(now);

                // t.Days truncates toward zero. A 7-day trial started on the 1st at 15:00 stores
                // the 8th, so the label shows 6 days at once. On the 7th at 10:00 only 14 hours
                // remain, which gives 0, and the trial counts as expired.
                int leftDays = t.Days;

                if (leftDays <= 0)
                {
                    demoBt.transform.GetChild(0).GetComponent<Text>().text = "Trial as expire";
                    demoBt.GetComponent<Button>().interactable = false;
                }
                else
                {
                    demoBt.transform.GetChild(0).GetComponent<Text>().text = leftDays + " day trial left";
                }
            }
            else
            {
                demoBt.transform.GetChild(0).GetComponent<Text>().text = "Trial as expire";
                demoBt.GetComponent<Button>().interactable = false;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DemoBt()
    {
        // Only the first press records a start. Later presses change nothing, so the expiry date
        // cannot be pushed back.
        if(PlayerPrefs.GetInt("DemoLaunch") == 0)
        {
            DateTime now = DateTime.Now;
            DateTime demoExpire = now.AddDays(demoDuration);

            string dayAdd = demoExpire.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            PlayerPrefs.SetInt("DemoLaunch", 1);
            PlayerPrefs.SetString("DemoExpireDate", dayAdd);
            Debug.Log("demo = 0");
        }
    }
}
