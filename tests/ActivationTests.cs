/*
 * Drives the activation scene's trial, activation and purchase flows and checks the shown texts,
 * the stored PlayerPrefs keys and the scene that ends up loaded. Every test first calls
 * Host.Start, then edits PlayerPrefs and calls Load to re-enter the scene, so the checks cover
 * what the scene reads when it starts. Two sets of controls are covered: _demoMsg, _msg and
 * Activate with the keys Demo and Expire, and emailField, serialField and demoBt with the keys
 * SerialKey, DemoLaunch and DemoExpireDate.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActivationTests : SceneTest
{
    [Fact]
    public void TrialStartsCountsDownAndEnds()
    {
        Host.Start();
        Assert.Equal(1, PlayerPrefs.GetInt("Demo"));
        // The trial end is stored as text that the current culture's DateTime.Parse reads back,
        // seven days after today.
        Assert.Equal(DateTime.Today.AddDays(7), DateTime.Parse(PlayerPrefs.GetString("Expire")));
        Assert.Equal("Trial mode : You have 7 days left", Text("_demoMsg"));

        // Rewriting Expire and reloading shows that the days left are recomputed from the stored
        // date on each load, so three days ahead gives "3 days left".
        PlayerPrefs.SetString("Expire", DateTime.Today.AddDays(3).ToString());
        Load("Activation");
        Assert.Equal("Trial mode : You have 3 days left", Text("_demoMsg"));

        PlayerPrefs.SetString("Expire", DateTime.Today.AddDays(-1).ToString());
        // Runs twice so that the expiry check holds on every launch, not only the first: the
        // continue click finds no _continueBt and the scene stays Activation.
        for (int launch = 0; launch < 2; launch++)
        {
            Load("Activation");
            Assert.StartsWith("The trial period is over", Text("_demoMsg"));
            Assert.Contains("no _continueBt", Run("click _continueBt"));
            Assert.Equal("Activation", Engine.sceneName);
        }
    }

    [Fact]
    public void ActivationNeedsBothFieldsAndTheServerRefuses()
    {
        Host.Start();
        // With only the email filled, the first message appears; once the serial is added too, the
        // server's refusal is shown instead and no Activate key is stored.
        Run("set _emailUI someone@example.org", "click Activate");
        Assert.Equal("You need to enter your email and serial.", Text("_msg"));
        Run("set _serialUI ABCD-1234", "click Activate");
        Assert.Equal("The information you enter is incorrect.", Text("_msg"));
        Assert.False(PlayerPrefs.HasKey("Activate"));
        // SceneTest sets UNITY_WEB_ROOT for each test, so clearing it here leaves the request
        // without a server.
        Environment.SetEnvironmentVariable("UNITY_WEB_ROOT", null);
        Run("click Activate");
        Assert.Equal("Can't connect to the server.", Text("_msg"));
    }

    [Fact]
    public void PanelsSwapAndContinueLoadsTheVenue()
    {
        Host.Start();
        Run("click ShowActivation");
        Assert.True(GameObject.Find("_activateUI") && !GameObject.Find("_demoUI"));
        Run("click ShowDemoPanel", "click _continueBt");
        // With no last_scene stored, continue goes to Dome180.
        Assert.Equal("Dome180", Engine.sceneName);

        // Demo at 0 makes the scene open on the demo panel, and continue then loads the stored
        // last_scene.
        PlayerPrefs.SetString("last_scene", "Planet180-ndi");
        PlayerPrefs.SetInt("Demo", 0);
        Load("Activation");
        Assert.True(!GameObject.Find("_activateUI") && GameObject.Find("_demoUI"));
        Run("click _continueBt");
        Assert.Equal("Planet180-ndi", Engine.sceneName);
    }

    [Fact]
    public void BuyOpensTheShop()
    {
        Host.Start();
        Assert.Contains("OpenURL: https://vendor.example/domeport/", Run("click BuyBt"));
    }

    [Fact]
    public void OlderActivationIsRefusedAndAStoredSerialGoesToTheMenu()
    {
        Host.Start();
        Run("set emailField someone@example.org", "set serialField ABCD-1234", "click ActivationBt");
        Assert.Equal("Email or serial are not valid", Text("msgTxt"));
        Assert.False(PlayerPrefs.HasKey("SerialKey"));

        // A stored SerialKey makes loading Activation move straight on to DomePortMenu.
        PlayerPrefs.SetString("SerialKey", "ABCD-1234");
        Load("Activation");
        Assert.Equal("DomePortMenu", Engine.sceneName);
    }

    [Fact]
    public void OlderTrialButtonStartsCountsAndExpires()
    {
        Host.Start();
        var label = GameObject.Find("demoBt").transform.GetChild(0).GetComponent<Text>();
        Assert.Equal("7 day trial", label.text);
        Run("click demoBt");
        Assert.Equal(1, PlayerPrefs.GetInt("DemoLaunch"));
        // The expiry date is stored as dd/MM/yyyy in the invariant culture, seven days after
        // today.
        var expire = DateTime.ParseExact(PlayerPrefs.GetString("DemoExpireDate"), "dd/MM/yyyy", CultureInfo.InvariantCulture);
        Assert.Equal(DateTime.Today.AddDays(7), expire);

        Load("Activation");
        label = GameObject.Find("demoBt").transform.GetChild(0).GetComponent<Text>();
        // Days left is (expire - DateTime.Now).Days, which truncates: with expiry at midnight
        // seven days on and the time now 10:00, 6 days 14 hours gives "6 day trial left".
        Assert.Equal((expire - DateTime.Now).Days + " day trial left", label.text);

        // An expiry of today counts as expired, so the label changes and the button is disabled.
        PlayerPrefs.SetString("DemoExpireDate", DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
        Load("Activation");
        Assert.Equal("Trial as expire", GameObject.Find("demoBt").transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(Find<Button>("demoBt").interactable);
    }
}
