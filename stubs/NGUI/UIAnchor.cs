// Stand-in for NGUI's UIAnchor: anchors a widget to a screen side; src/ only finds it and switches it on and off (written from its callers in src/).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
