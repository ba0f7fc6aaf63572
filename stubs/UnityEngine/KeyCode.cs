// Stand-in for Unity's engine: KeyCode (written from its callers in src/).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        Q = 113,
        R = 114,
        JoystickButton0 = 330,
        JoystickButton1 = 331,
        JoystickButton2 = 332,
        JoystickButton3 = 333,
        JoystickButton4 = 334
    }
}
