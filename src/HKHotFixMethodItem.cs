/// <summary>
/// Holds a hot-fix method's name, whether it is a base method, and its order value, all set once by
/// the constructor.
/// </summary>
public class HKHotFixMethodItem
{
    public string methodName;
    public bool isBaseMethod;
    public HKHotfixMethodOrder methodOrder;

    public HKHotFixMethodItem(string _methodName, bool _isBaseMethod, HKHotfixMethodOrder _methodOrder)
    {
        methodName = _methodName;
        isBaseMethod = _isBaseMethod;
        methodOrder = _methodOrder;
    }
}
