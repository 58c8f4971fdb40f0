using UnityEngine;
using Xunit;

public class ActivationTests : SceneTest
{
    [Fact]
    public void FirstLaunchStartsTheTrial()
    {
        Host.Start();
        Assert.Equal(1, PlayerPrefs.GetInt("Demo"));
        Assert.Equal("Trial mode : You have 7 days left", Find<UnityEngine.UI.Text>("_demoMsg").text);
    }
}
