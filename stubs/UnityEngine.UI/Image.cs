// Stand-in for Unity's Image (UnityEngine.UI): sprite and fill amount are held; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField]
        private Sprite _sprite;
        [SerializeField]
        private float _fillAmount = 1f;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }

        // Unity sizes the rect to the sprite's pixels; the stand-in's sprites are blank placeholders without a size.
        public void SetNativeSize()
        {
        }
    }
}
