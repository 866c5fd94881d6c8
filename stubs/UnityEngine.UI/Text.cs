// Stand-in for Unity's Text (UnityEngine.UI): the string and font size are held (the width is estimated); nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string _text = string.Empty;
        [SerializeField]
        private int _fontSize = 14;

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        // A plain estimate of the width the text takes on one line (its widest line): half the font size per
        // narrow character, the whole font size per wide (CJK) one.
        public virtual float preferredWidth
        {
            get
            {
                float widest = 0f;
                foreach (string line in _text.Split('\n'))
                {
                    float width = 0f;
                    foreach (char c in line)
                    {
                        // Everything from U+1100 up counts as wide, curly quotes and dashes too.
                        width += c >= '\u1100' ? _fontSize : _fontSize * 0.5f;
                    }
                    widest = Mathf.Max(widest, width);
                }
                return widest;
            }
        }
    }
}
