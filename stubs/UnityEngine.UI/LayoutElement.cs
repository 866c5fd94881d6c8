// Stand-in for Unity's LayoutElement (UnityEngine.UI): the preferred height is held; no layout runs.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        [SerializeField]
        private float _preferredHeight = -1f;

        public virtual float preferredHeight
        {
            get { return _preferredHeight; }
            set { _preferredHeight = value; }
        }
    }
}
