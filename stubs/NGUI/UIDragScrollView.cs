// Stand-in for NGUI's UIDragScrollView: lets a drag on its object scroll a scroll view; src/ only finds it and switches it on and off (written from its callers in src/).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
