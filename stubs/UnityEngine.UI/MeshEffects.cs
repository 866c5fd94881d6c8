// Stand-in for Unity's BaseMeshEffect, Shadow and Outline (UnityEngine.UI): the effect colour is held; no mesh is built.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        [SerializeField]
        private Color _effectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor
        {
            get { return _effectColor; }
            set { _effectColor = value; }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
        }
    }

    public class Outline : Shadow
    {
    }
}
