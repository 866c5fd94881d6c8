// Stand-in for Unity's InputField (UnityEngine.UI): the typed text (set by EngineHost.Type).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField]
        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }
}
