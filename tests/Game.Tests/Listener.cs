/*
 * Stores the content of each notification in Got, dropping its id. NotificationRegister reports
 * the ids given at construction, or null when null was passed.
 */
using System.Collections.Generic;

// A page that keeps what the message centre hands it.
public class Listener : IObserver
{
    public List<uint> Ids;
    public List<object[]> Got = new List<object[]>();

    public Listener(params uint[] ids)
    {
        Ids = ids == null ? null : new List<uint>(ids);
    }

    public void OnRegister()
    {
    }

    public void OnRemove()
    {
    }

    public List<uint> NotificationRegister()
    {
        return Ids;
    }

    public void NotificationHandle(uint msgID, params object[] content)
    {
        Got.Add(content);
    }
}
