// Stand-in for NGUI's UIButtonScale: scales a button on hover and press, which never happen here (written from its callers in src/).
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
