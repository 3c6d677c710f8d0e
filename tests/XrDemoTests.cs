using UnityEngine;
using Xunit;

// The XR demo's jobs (build index 4).
public class XrDemoTests : Host
{
    static float Z(string name) { return EngineHost.Find(name).transform.position.z; }

    [Fact]
    public void ViewTogglesEvery5sWithDeviceName()
    {
        Load(4);
        Assert.Equal("cardboard", Seen("DeviceText"));
        Run("wait 4.6");
        Assert.Equal("cardboard", Seen("DeviceText"));
        Run("wait 0.5");
        Assert.Equal("", Seen("DeviceText"));
        Run("wait 5");
        Assert.Equal("cardboard", Seen("DeviceText"));
    }

    [Fact]
    public void MagnetClickText()
    {
        Load(4);
        Assert.Equal("Pull the magnet", Seen("MagnetText"));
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
        Assert.Equal(way * 5f, Z("Walker"), 0);
        Assert.Equal(0f, Z("JoystickWalker"));
    }

    [Fact]
    public void WalkByJoystick()
    {
        Load(4);
        Run("axis Vertical 1", "wait 0.5", "axis Vertical 0", "axis Horizontal -0.5", "wait 0.5");
        Vector3 p = EngineHost.Find("JoystickWalker").transform.position;
        Assert.InRange(p.z, 5f, 5.2f);
        Assert.InRange(p.x, 3f - 2.6f, 3f - 2.5f);
        Assert.Equal(0f, Z("Walker"));
    }

    [Fact]
    public void AccelerometerReadout()
    {
        Load(4);
        Run("accel 1 -2 9.6");
        Assert.Equal(new[] { "01", "-02", "10" }, new[] { Seen("AccelX"), Seen("AccelY"), Seen("AccelZ") });
    }
}
