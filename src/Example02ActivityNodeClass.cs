using UnityEngine;

using jaldatec.system;

/// <summary>
/// ActivityExample02's node without a GameObject: a plain object that joins the IUpdateable list
/// of the ActivityController when it is made. Each update turns Target a little.
/// </summary>
public class Example02ActivityNodeClass : IUpdateable
{
    public Transform Target;

    public Example02ActivityNodeClass()
    {
        Activity.Add(this);
    }

    public void OnUpdate()
    {
        if (this.Target == null) return;
        this.Target.localRotation *= Quaternion.AngleAxis(Time.deltaTime, Vector3.up);
    }
}
