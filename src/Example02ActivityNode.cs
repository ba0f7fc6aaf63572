using UnityEngine;

using jaldatec.system;

/// <summary>
/// ActivityExample02's node on a GameObject, updated through the IUpdateable list of the
/// ActivityController instead of Unity's own Update. Each update turns Target a little.
/// </summary>
public class Example02ActivityNode : MonoBehaviour, IUpdateable
{
    public Transform Target;

    void OnEnable()
    {
        Activity.Add(this);
    }

    void OnDisable()
    {
        Activity.Remove(this);
    }

    public void OnUpdate()
    {
        if (this.Target == null) return;
        this.Target.localRotation *= Quaternion.AngleAxis(Time.deltaTime, Vector3.up);
    }
}
