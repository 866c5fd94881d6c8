/*
 * Shows hint messages on the top canvas, with at most five tracked at a time, and reuses HintItem
 * objects. ShowHint evicts the oldest item when the list is full. It then reuses a recycled item
 * or instantiates one from the template. RecoveryItem is passed to each item as its hide callback,
 * so an item goes back into the pool only after its exit animation ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class HintUI : HintUIBase {

    private const int MAX_HINT_COUNT = 5;

    public const string NAME = "HintUI";

    private List<HintItem> _hintItems = new List<HintItem>();

    private Queue<HintItem> _recoveryItems = new Queue<HintItem>();

    public override List<uint> NotificationRegister()
    {
        List<uint> list = new List<uint>();
        list.Add((uint)EUIMessageDefine.eUISend_SettlementUI_Success);
        return list;
    }

    public override void NotificationHandle(uint msgID, params object[] content)
    {
        switch(msgID)
        {
            case (uint)EUIMessageDefine.eUISend_SettlementUI_Success:
                // The hint text is expected as the message's first argument. Any other type
                // arrives as null.
                ShowHint(content[0] as string);
                break;
        }
    }

    public void ShowHint(string info)
    {
        // Items stay in _hintItems through their delay and shrink, so a burst of messages can
        // evict an item that is still fading out.
        if(_hintItems.Count >= MAX_HINT_COUNT)
        {
            HintItem record = _hintItems[0];
            _hintItems.RemoveAt(0);
            record.EndAnimation(RecoveryItem);
        }

        if(_recoveryItems.Count > 0 )
        {
            HintItem item = _recoveryItems.Dequeue();

            // Scale is set to zero before SetInfo, so the grow tween starts from nothing.
            item.transform.localScale = Vector3.zero;
            item.SetInfo(info, RecoveryItem);

            // Moving the item to the last sibling puts a reused item below the older hints in the
            // layout.
            item.transform.SetAsLastSibling();
            item.gameObject.SetActive(true);

            _hintItems.Add(item);
        }
        else
        {
            HintItem item = CommonFunction.InstantiateObject<HintItem>(Gobj_HintItem, Gobj_Content.transform);
            item.transform.localScale = Vector3.zero;

            item.SetInfo(info, RecoveryItem);

            item.gameObject.SetActive(true);
            _hintItems.Add(item);
        }
    }

    public void RecoveryItem(HintItem item)
    {
        // An evicted item was already removed in ShowHint. An item that expired on its own is
        // still in the list and is removed here.
        if(_hintItems.Contains(item))
        {
            _hintItems.Remove(item);
        }
        _recoveryItems.Enqueue(item);
    }
}
