// Stand-in for the Unity engine's built-in components the game touches: Camera, Canvas,
// CanvasGroup, ParticleSystem, AudioSource and the AudioClip asset. Nothing is drawn or heard;
// they keep the state the code sets.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private float m_Aspect = (float)Screen.width / Screen.height;

        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main
        {
            // Unity returns the first enabled camera tagged MainCamera, but this stub ignores tags
            // and returns the first enabled camera on an active object that it meets while walking
            // the engine's object list.
            get
            {
                lock (Engine.gate)
                    foreach (GameObject go in Engine.gameObjects)
                        foreach (Component c in go.components)
                            if (c is Camera cam && cam.isActiveAndEnabled) return cam;
                return null;
            }
        }

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public float aspect { get { return m_Aspect; } set { m_Aspect = value; } }
    }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] private int m_SortingOrder;
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp(value, 0f, 1f); } }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }
}
