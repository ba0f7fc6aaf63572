using Xunit;

/// <summary>
/// The core part: HKEventSystem.broadcastEvent hands an event to the handler its table wires.
/// </summary>
public class EventTests
{
    [Fact]
    public void ClosingTheLastModalWindowBringsBackTheJoystick()
    {
        var joystick = HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance();
        joystick.Hide();
        Assert.False(joystick.isOpen());
        Assert.False(HKJoystickListener.joystickEnable);

        // What HKTaskListWindow broadcasts when it closes.
        HKEventSystem.getInstance().broadcastEvent(1128, null);

        Assert.True(joystick.isOpen());
        Assert.True(HKJoystickListener.joystickEnable);
        Assert.True(HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().showCityMainPar);
    }
}
