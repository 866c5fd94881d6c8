// Stand-in for Unity's VertexHelper (UnityEngine.UI): a triangle stream of UI vertices.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        private readonly List<UIVertex> _stream = new List<UIVertex>();

        public void Clear()
        {
            _stream.Clear();
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(_stream);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            _stream.AddRange(verts);
        }
    }
}
