using UnityEngine;
/// <summary>
/// 继承于MonoBehaviour 的单件
/// PART UnityPro
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class HKSingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Forwards to HKSingleton, so a manager is found or created on first access.
    /// </summary>
    public static T GetInstance()
    {
        return HKSingleton<T>.GetInstance();
    }
}
