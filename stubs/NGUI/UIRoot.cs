// Stand-in for NGUI's UIRoot: marks the root of a UI hierarchy; src/ only looks it up (written from its callers in src/).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
