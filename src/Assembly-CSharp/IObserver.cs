/*
 * Observer contract: register and remove hooks, subscribed message IDs, and an ID-plus-payload
 * handler.
 */
using System.Collections.Generic;

public interface IObserver
{
    void OnRegister();

    void OnRemove();

    List<uint> NotificationRegister();

    void NotificationHandle(uint msgID, params object[] content);
}
