// Stand-in for the Unity engine (UnityEngine): Camera, an orthographic 2D camera that draws nothing.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Depth = 3
    }

    public class Camera : Behaviour
    {
        // The game's cameras are all 2D; only the orthographic projection is modelled.
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public int cullingMask = -1;
        public Color backgroundColor = new Color(0.192156866f, 0.3019608f, 0.4745098f, 0f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera cam in FindObjectsOfType<Camera>())
                {
                    if (cam.enabled && cam.gameObject.tag == "MainCamera")
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>Pixels from the bottom-left corner to world; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 view = new Vector3(
                (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                (position.y / Screen.height * 2f - 1f) * orthographicSize,
                position.z);
            return transform.position + transform.rotation * view;
        }

        /// <summary>World to pixels from the bottom-left corner; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (view.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
                (view.y / orthographicSize + 1f) * 0.5f * Screen.height,
                view.z);
        }

        // Nothing is drawn.
        public void Render()
        {
        }
    }
}
