/// <summary>
/// 实例singleton
/// PART UnityPro
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class HKSingletonInst<T>
{
    private static T _instance;

    /// <summary>
    /// Nothing here ever assigns the instance, so this returns the type's default value.
    /// </summary>
    public static T GetInstance()
    {
        return _instance;
    }
}
