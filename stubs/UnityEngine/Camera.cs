// Stand-in for Unity's Camera (orthographic mapping), Screen and ScreenOrientation.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] bool m_Orthographic = true;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public Color backgroundColor
        {
            get { return m_BackgroundColor; }
            set { m_BackgroundColor = value; }
        }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam != null && cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The mapping is always orthographic, even when orthographic is false, unlike Unity, which
        /// projects with perspective then; with size 5 on a 1080×1920 screen, a point 5 above the
        /// camera maps to y = 5/5*960+960 = 1920.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float w = Screen.width;
            float h = Screen.height;
            Vector3 cam = transform.position;
            return new Vector3(
                (position.x - cam.x) / (m_OrthographicSize * w / h) * w / 2f + w / 2f,
                (position.y - cam.y) / m_OrthographicSize * h / 2f + h / 2f,
                position.z - cam.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float w = Screen.width;
            float h = Screen.height;
            Vector3 cam = transform.position;
            return new Vector3(
                (position.x - w / 2f) / (w / 2f) * (m_OrthographicSize * w / h) + cam.x,
                (position.y - h / 2f) / (h / 2f) * m_OrthographicSize + cam.y,
                position.z + cam.z);
        }
    }

    public static class Screen
    {
        public static int width => Engine.ScreenWidth;
        public static int height => Engine.ScreenHeight;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }
}
