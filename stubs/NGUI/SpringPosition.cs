// Stand-in for NGUI's SpringPosition: src/ only holds a reference to one (written from its callers in src/).
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
}
