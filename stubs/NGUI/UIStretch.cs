// Stand-in for NGUI's UIStretch: stretches a widget to the screen; src/ only finds it and switches it on and off (written from its callers in src/).
using UnityEngine;

public class UIStretch : MonoBehaviour
{
}
