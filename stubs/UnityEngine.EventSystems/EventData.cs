// Stand-in for Unity's event data classes (UnityEngine.EventSystems): the code only passes them along.
namespace UnityEngine.EventSystems
{
    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }
}
