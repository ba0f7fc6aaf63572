// Stand-in for the EasyTouch plugin: VirtualScreen, the screen size that the joystick GUI is laid out in (written from its callers in src/).
using UnityEngine;

public static class VirtualScreen
{
    public static float width = 1024, height = 768;

    /// <summary>Takes the real screen's size as the virtual one.</summary>
    public static void ComputeVirtualScreen()
    {
        width = Screen.width;
        height = Screen.height;
    }
}
