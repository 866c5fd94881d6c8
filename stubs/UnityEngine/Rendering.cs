// Stand-in for Unity's Camera, renderers, Animator and CanvasGroup (UnityEngine): they hold what the code sets;
// nothing is drawn. The camera is orthographic and maps the 1080x1920 screen (pixel y up) onto the world.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField]
        private float _orthographicSize = 5f;

        // No object is tagged here: the first enabled camera of an active object.
        public static Camera main
        {
            get
            {
                foreach (Component component in EngineHost.SceneComponents(typeof(Camera)))
                {
                    if (((Camera)component).enabled)
                    {
                        return (Camera)component;
                    }
                }
                return null;
            }
        }

        public float orthographicSize
        {
            get { return _orthographicSize; }
            set { _orthographicSize = value; }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // Pixel (x, y) to the world; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float halfHeight = _orthographicSize;
            float halfWidth = halfHeight * aspect;
            float x = eye.x + (position.x / Screen.width * 2f - 1f) * halfWidth;
            float y = eye.y + (position.y / Screen.height * 2f - 1f) * halfHeight;
            return new Vector3(x, y, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float halfHeight = _orthographicSize;
            float halfWidth = halfHeight * aspect;
            float x = ((position.x - eye.x) / halfWidth + 1f) / 2f * Screen.width;
            float y = ((position.y - eye.y) / halfHeight + 1f) / 2f * Screen.height;
            return new Vector3(x, y, position.z - eye.z);
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        private bool _enabled = true;
        [SerializeField]
        private string _sortingLayerName = "Default";
        [SerializeField]
        private int _sortingOrder;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public string sortingLayerName
        {
            get { return _sortingLayerName; }
            set { _sortingLayerName = value; }
        }

        public int sortingOrder
        {
            get { return _sortingOrder; }
            set { _sortingOrder = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite _sprite;
        [SerializeField]
        private Color _color = Color.white;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        // The scene's renderer had a sprite: a blank one.
        internal override System.Collections.Generic.Dictionary<System.Reflection.FieldInfo, GameObject> MadeOnPlaceholder()
        {
            if (_sprite == null)
            {
                _sprite = new Sprite();
            }
            return base.MadeOnPlaceholder();
        }

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    // No animation runs.
    public sealed class Animator : Behaviour
    {
        public void Play(string stateName)
        {
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float _alpha = 1f;

        public float alpha
        {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }
    }
}
