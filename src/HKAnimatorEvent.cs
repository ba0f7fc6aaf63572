/// <summary>
/// Holds one animator event's type, normalized trigger time, fired flag and transition flag.
/// </summary>
public class HKAnimatorEvent
{
    public AnimatorEvent eventType;
    /// <summary>
    /// 指的是normalTime
    /// </summary>
    public float eventTime;

    public bool isDone;

    public bool isTransitionEvent;

    public void Reset()
    {
        isDone = false;
    }
}
