/*
 * Exercises the menu scene's venue carousel, the hover and click flight to a venue, the start
 * menu, the instruction page, two tween samples, a sample info page and a wheel driven by the
 * arrow keys. Frames are advanced explicitly with "frames N" or Engine.Frame, so each check sits
 * at a set frame count after a load or click. Results are read from component state: the camera's
 * x, which venue colliders are enabled, button tints and the static fields
 * MouseOverObject.loadingScene and MenuStart.computerMode.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Venue model names in carousel order; Live reports, in this order, whether each one's
    /// collider is enabled.
    /// </summary>
    static readonly string[] Venues = { "planet180", "planet18015", "planet18025", "dome180", "dome18015", "dome210", "dome230", "geode18033" };
    static float CamX => GameObject.Find("cam").transform.position.x;
    static bool[] Live => Venues.Select(v => Find<Collider>(v).enabled).ToArray();
    static Color Tint(string button) => Find<Button>(button).colors.normalColor;

    [Fact]
    public void CarouselStartsOnPlanet180WrapsBothWaysAndSetsTheMode()
    {
        Load("DomePortMenu");
        // Right after load, loadingScene is set and no collider is enabled; 55 frames later only
        // the first venue's collider is live and planeBg is fully transparent.
        Assert.True(MouseOverObject.loadingScene);
        Assert.DoesNotContain(true, Live);
        Run("frames 55");
        Assert.False(MouseOverObject.loadingScene);
        Assert.Equal(new Color(0, 0, 0, 0), Find<Renderer>("planeBg").material.color);
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, Live);
        Run("frames 100");
        // Positions step by 10 per venue: 10 is the first, Prev wraps to 80 (the eighth), and two
        // Next clicks go 80, 10, 20.
        Assert.Equal(10, CamX, 3);
        Run("click PrevBt", "frames 55");
        Assert.Equal(80, CamX, 3);
        Assert.DoesNotContain(false, Live);
        Run("click NextBt");
        // While the camera is moving, every venue collider is disabled; once it settles, all are
        // enabled.
        Assert.DoesNotContain(true, Live);
        Run("frames 55", "click NextBt", "frames 55");
        Assert.Equal(20, CamX, 3);
        Assert.DoesNotContain(false, Live);

        Find<Button>("ViveBt").onClick.Invoke();
        Assert.Equal((0, Color.red, Color.white), (MenuStart.computerMode, Tint("ViveBt"), Tint("ScreenBt")));
        Run("click ScreenBt");
        Assert.Equal((1, Color.white, Color.red), (MenuStart.computerMode, Tint("ViveBt"), Tint("ScreenBt")));
        Assert.Contains("scene: DomePortInstruction", Run("click HelperBt"));
    }

    [Fact]
    public void HoverHighlightsAndClickFliesToTheTargetThenLoads()
    {
        Load("DomePortMenu");
        var model = Find<Renderer>("planet180");
        Run("frames 55", "hover planet180", "frames 30");
        // Hovering raises the model's red to 0.62 within 30 frames, and leaving brings it back to
        // 0.2.
        Assert.Equal(0.62f, model.material.color.r, 3);
        Run("leave planet180", "frames 30");
        Assert.Equal(0.2f, model.material.color.r, 3);
        Run("click planet180");
        Assert.True(MouseOverObject.loadingScene);
        // The click sets loadingScene; after 145 frames the camera has reached z of about -3 while
        // the menu is still loaded, and the venue scene loads within the next 10 frames.
        Run("frames 145");
        Assert.Equal(-3, GameObject.Find("cam").transform.position.z, 1);
        Assert.Equal("DomePortMenu", Engine.sceneName);
        Assert.Contains("scene: Planet180", Run("frames 10"));
    }

    [Fact]
    public void StartMenuLoadsPlanet180OrInstructionsAndForcesScreenMode()
    {
        Load("DomePortMenu");
        // The start menu resets computerMode to 1 by the next frame.
        MenuStart.computerMode = 0;
        Run("frames 1");
        Assert.Equal(1, MenuStart.computerMode);
        Assert.Contains("scene: DomePortInstruction", Run("click Instructions"));
        Load("DomePortMenu");
        Assert.Contains("scene: Planet180", Run("click Load Scene"));
    }

    [Fact]
    public void InstructionsBackButtonLoadsTheMenu()
    {
        Load("DomePortInstruction");
        Assert.Contains("scene: DomePortMenu", Run("click btBackTx"));
    }

    [Fact]
    public void SamplesPingPongAfterTheirDelaysAndInfoOpensTheLink()
    {
        foreach (var (scene, end, delay) in new[] { ("MoveSample", 2f, 5), ("RotateSample", 90f, 20) })
        {
            Load(scene);
            var t = GameObject.Find(scene).transform;
            // Records 240 frames of the x position (move sample, end 2) or the x Euler angle
            // (rotate sample, end 90).
            var xs = Enumerable.Range(0, 240).Select(_ => { Engine.Frame(); return end == 2 ? t.position.x : t.rotation.eulerAngles.x; }).ToList();
            // Nothing moves during the first delay-1 frames.
            Assert.All(xs.Take(delay - 1), x => Assert.Equal(0, x));
            // Each frame becomes 'e' at the end value, '0' at the start and '-' between;
            // collapsing runs turns, for example, "--ee--00" into "-e-0", so "-e-0-e-0-" means two
            // full out-and-back legs.
            var legs = string.Concat(xs.Skip(delay).Select(x => x == end ? 'e' : x == 0 ? '0' : '-'));
            Assert.Equal("-e-0-e-0-", Regex.Replace(legs, @"(.)\1+", "$1"));
        }
        Load("SampleInfo");
        Assert.Contains("gui: iTween works with C#, JavaScript and Boo", Run("show"));
        Assert.Contains("OpenURL: http://itween.pixelplacement.com", Run("click http://itween.pixelplacement.com"));
    }

    [Fact]
    public void WheelSpinsWithTheArrowKeysUpToItsCap()
    {
        Load("ExampleWheel");
        var body = Find<Rigidbody>("ExampleWheelController");
        float Amount() => Find<Renderer>("motionVectorRenderer").material.GetFloat(Shader.PropertyToID("_MotionAmount"));
        Run("key UpArrow");
        // Each UpArrow adds -10 to angular x and 0.1 to the amount, and DownArrow the reverse: one
        // up and three down give 20 and -0.2.
        Assert.Equal((-10, 0.1f), (body.angularVelocity.x, Amount()));
        Run("key DownArrow", "key DownArrow", "key DownArrow");
        Assert.Equal((20, -0.2f), (body.angularVelocity.x, Amount()));
        Run(Enumerable.Repeat("key UpArrow", 15).ToArray());
        // Fifteen more ups would reach -130 and 1.3, so velocity stops at its cap of -100 and the
        // amount separately at 0.25.
        Assert.Equal(-100, body.angularVelocity.x, 3);
        Assert.Equal(0.25f, Amount());
    }
}
