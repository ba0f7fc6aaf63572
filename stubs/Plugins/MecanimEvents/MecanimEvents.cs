// Stand-in for the Mecanim Events plugin: MecanimEvents, the component that raises baked animation events (written from its callers in src/).
using System;
using UnityEngine;

public class MecanimEvents : MonoBehaviour
{
    /// <summary>One baked animation event.</summary>
    [Serializable]
    public class Event
    {
    }
}
