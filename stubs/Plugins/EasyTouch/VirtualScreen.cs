// Stand-in for the EasyTouch plugin: VirtualScreen, which sizes the joystick GUI (written from its callers in src/; no GUI is drawn).
public static class VirtualScreen
{
    public static void ComputeVirtualScreen()
    {
    }
}
