// Stand-in for UnityEngine.Camera (Unity engine): a full-screen pinhole perspective camera placed by its transform; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        private float m_Aspect;
        private bool m_IsAspectSet;

        /// <summary>Width over height: Screen.width / Screen.height unless set.</summary>
        public float aspect
        {
            get { return m_IsAspectSet ? m_Aspect : (float)Screen.width / Screen.height; }
            set { m_Aspect = value; m_IsAspectSet = true; }
        }

        /// <summary>The first enabled camera on an active scene object tagged "MainCamera", else the first enabled camera, else null.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (!camera.enabled)
                        continue;
                    if (camera.gameObject.tag == "MainCamera")
                        return camera;
                    if (first == null)
                        first = camera;
                }
                return first;
            }
        }

        /// <summary>World point to screen pixels (origin bottom-left); z is the depth along the camera's forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight = local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * aspect;
            return new Vector3(
                (local.x / halfWidth + 1f) * 0.5f * Screen.width,
                (local.y / halfHeight + 1f) * 0.5f * Screen.height,
                local.z);
        }

        /// <summary>Screen pixels (origin bottom-left) and z = depth along the camera's forward, to a world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float halfHeight = position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3(
                (position.x / Screen.width * 2f - 1f) * halfWidth,
                (position.y / Screen.height * 2f - 1f) * halfHeight,
                position.z);
            return t.position + t.rotation * local;
        }
    }
}
