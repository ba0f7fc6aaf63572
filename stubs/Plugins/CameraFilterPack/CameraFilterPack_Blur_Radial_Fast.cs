// Stand-in for Camera Filter Pack: CameraFilterPack_Blur_Radial_Fast, a radial blur screen filter (written from its callers in src/; it renders nothing).
using UnityEngine;

public class CameraFilterPack_Blur_Radial_Fast : MonoBehaviour
{
    public float Intensity;
}
