// Stand-in for Unity's assets (UnityEngine): TextAsset (a config file's text), ScriptableObject, and the art that is
// missing here (Sprite, Texture, AudioClip): blank objects named after the asset.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset()
            : this(new byte[0])
        {
        }

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text
        {
            get
            {
                string text = Encoding.UTF8.GetString(_bytes);
                return text.Length > 0 && text[0] == '\uFEFF' ? text.Substring(1) : text;
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture : Object
    {
    }

    public sealed class Sprite : Object
    {
    }

    // A sound that is not here: it lasts no time.
    public sealed class AudioClip : Object
    {
        public float length
        {
            get { return 0f; }
        }
    }
}
