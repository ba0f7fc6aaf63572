// Stand-in for the EasyTouch plugin: Gesture, what a touch gesture event reports (written from its callers in src/).
public class Gesture
{
}
