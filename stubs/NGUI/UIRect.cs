// Stand-in for NGUI's UIRect: the common base of widgets and panels, holding their alpha (written from its callers in src/).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}
