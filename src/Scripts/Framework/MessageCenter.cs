using System.Collections.Generic;

// Delivers a message to every registered observer whose NotificationRegister() holds its id.
public class MessageCenter : Singleton<MessageCenter>
{
    private List<IObserver> _observers = new List<IObserver>();

    public void RegisterObserver(IObserver observer)
    {
        if (_observers.Contains(observer))
        {
            return;
        }
        _observers.Add(observer);
        observer.OnRegister();
    }

    public void RemoveObserver(IObserver observer)
    {
        if (_observers.Remove(observer))
        {
            observer.OnRemove();
        }
    }

    public void SendNotification(uint msgID, params object[] content)
    {
        IObserver[] observers = _observers.ToArray();
        for (int i = 0; i < observers.Length; i++)
        {
            // a handler may close pages: skip the ones it removed
            if (!_observers.Contains(observers[i]))
            {
                continue;
            }
            List<uint> ids = observers[i].NotificationRegister();
            if (ids != null && ids.Contains(msgID))
            {
                observers[i].NotificationHandle(msgID, content);
            }
        }
    }
}
