// Stand-in for Unity's Slider (UnityEngine.UI): the value, held within the default range 0..1.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField]
        private float _value;

        public virtual float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp01(value); }
        }
    }
}
