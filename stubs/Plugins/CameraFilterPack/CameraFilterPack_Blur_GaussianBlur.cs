// Stand-in for Camera Filter Pack: CameraFilterPack_Blur_GaussianBlur, a gaussian blur screen filter (written from its callers in src/; it renders nothing).
using UnityEngine;

public class CameraFilterPack_Blur_GaussianBlur : MonoBehaviour
{
    public float Size = 10;
}
