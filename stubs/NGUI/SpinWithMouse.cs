// Stand-in for NGUI's SpinWithMouse: its spin speed, which src/ sets; no input drags it here (written from its callers in src/).
using UnityEngine;

public class SpinWithMouse : MonoBehaviour
{
    public float speed = 1f;
}
