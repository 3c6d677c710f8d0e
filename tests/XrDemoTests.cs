/*
 * Checks the XR demo scene by feeding it scripted input, namely waits, head pitch, joystick axes,
 * accelerometer and compass field, and then reading shown text or object positions. Most tests
 * start with Load(4), but MagnetClickText registers scenes and sets the compass vector before
 * loading, so the scene starts with the high field.
 */
using UnityEngine;
using Xunit;

// The XR demo (build index 4).
public class XrDemoTests : Host
{
    static float Z(string name) { return EngineHost.Find(name).transform.position.z; }

    [Fact]
    public void ViewTogglesEvery5sWithDeviceName()
    {
        Load(4);
        Assert.Equal("on", Shows("xr view"));
        // Waiting 4.6 s and then 0.5 s puts the checks on either side of the 5 s toggle.
        Run("wait 4.6");
        Assert.Equal("on", Shows("xr view"));
        Run("wait 0.5");
        Assert.Equal("off", Shows("xr view"));
        Assert.Equal("cardboard", Seen("DeviceText"));
        Run("wait 5");
        Assert.Equal("on", Shows("xr view"));
    }

    // A phone whose resting field starts above the click threshold, then settles.
    [Fact]
    public void MagnetClickText()
    {
        Scenes.RegisterAll();
        EngineHost.SetCompassRawVector(new Vector3(0, 300, 0));
        EngineHost.LoadScene(4);
        Run("wait 1");
        Assert.Equal("Pull the magnet", Seen("MagnetText"));
        // Dropping to the rest field before the magnet pull lets the click register.
        EngineHost.SetCompassRawVector(Commands.RestField);
        Run("wait 0.1");
        Run("magnet");
        Assert.Equal("MagnetClick", Seen("MagnetText"));
    }

    [Theory]
    [InlineData(7, 1)]
    [InlineData(352, -1)]
    [InlineData(20, 0)]
    public void WalkByHeadPitch(float pitch, int way)
    {
        Load(4);
        Run("head 0 " + pitch, "wait 0.5");
        // Pitch 7 gives +5, 352 gives -5 and 20 gives 0, with precision 0 rounding the comparison
        // to whole units.
        Assert.Equal(way * 5f, Z("Walker"), 0);
        Assert.Equal(0f, Z("JoystickWalker"));
    }

    [Fact]
    public void WalkByJoystick()
    {
        Load(4);
        Run("axis Vertical 1", "wait 0.5", "axis Vertical 0", "axis Horizontal -0.5", "wait 0.5");
        Assert.Equal("(0.42, 0.00, 5.17)", Shows("joystick walker"));
        Assert.Equal(0f, Z("Walker"));
    }

    [Fact]
    public void AccelerometerReadout()
    {
        Load(4);
        Run("accel 1 -2 9.6");
        // The readout rounds 9.6 to 10 and pads each value to two digits.
        Assert.Equal(new[] { "01", "-02", "10" }, new[] { Seen("AccelX"), Seen("AccelY"), Seen("AccelZ") });
    }
}
