// Stand-in for Unity's engine: RuntimePlatform (written from its callers in src/).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }
}
