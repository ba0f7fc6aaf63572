// Stand-in for the Camera Path plugin: CameraPath, the path a camera flies along (written from its callers in src/).
using UnityEngine;

public class CameraPath : MonoBehaviour
{
    public int numberOfPoints;
}
