// Stand-in for Unity's UIBehaviour (UnityEngine.EventSystems): base of the UI components; the engine calls its
// messages by name, so a protected override in a subclass is what runs.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unlike Unity's, it has no virtual Start.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
