// Stand-in for Unity's engine: Camera (written from its callers in src/). Renders nothing; its projection maths is done for real
// from its transform and settings, over the whole screen (or its target texture).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float _aspect = -1f;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }

        public float fov
        {
            get { return fieldOfView; }
            set { fieldOfView = value; }
        }

        // The enabled cameras on active objects.
        public static Camera[] allCameras
        {
            get { return FindObjectsOfType<Camera>(); }
        }

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        private float pixelWidth
        {
            get { return targetTexture != null && targetTexture.width > 0 ? targetTexture.width : Screen.width; }
        }

        private float pixelHeight
        {
            get { return targetTexture != null && targetTexture.height > 0 ? targetTexture.height : Screen.height; }
        }

        // Width over height of what it draws into, unless set.
        public float aspect
        {
            get { return _aspect > 0f ? _aspect : pixelWidth / pixelHeight; }
            set { _aspect = value; }
        }

        // Half the view's height at distance 1 (perspective) or in world units (orthographic).
        private float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = HalfHeight(local.z);
            if (half == 0f) half = 1e-6f;
            return new Vector3(local.x / (half * aspect) * 0.5f + 0.5f, local.y / half * 0.5f + 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        // The point at distance position.z in front of the camera under the screen point.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = HalfHeight(position.z);
            Vector3 local = new Vector3((position.x / pixelWidth * 2f - 1f) * half * aspect, (position.y / pixelHeight * 2f - 1f) * half, position.z);
            return transform.position + transform.rotation * local;
        }

        // From the near plane through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }
}
