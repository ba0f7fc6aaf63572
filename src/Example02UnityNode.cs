using UnityEngine;

/// <summary>
/// ActivityExample02's node updated by Unity's own MonoBehaviour Update, the baseline the other
/// nodes are compared with. Each update turns Target a little.
/// </summary>
public class Example02UnityNode : MonoBehaviour
{
    public Transform Target;

    void Update()
    {
        if (this.Target == null) return;
        this.Target.localRotation *= Quaternion.AngleAxis(Time.deltaTime, Vector3.up);
    }
}
