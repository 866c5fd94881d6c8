/*
 * Fills the gold shop page: Init loads the gold list from config and hands UIDynamic the row count
 * plus a callback binding each row to its record.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopUI_GoldPage {
    protected GameObject ObjRoot;
    protected UIDynamic UIDynamic_Content;

    public List<StoreGoldData> GoldList;

    public ShopUI_GoldPage(GameObject go)
    {
        ObjRoot = go;
        var trans = go.transform;
        UIDynamic_Content = trans.Find("ScrollView/Viewport/Content").GetComponent<UIDynamic>();
    }

    public void Init()
    {
        GoldList = Singleton<ConfigManager>.Instance.StoreGoldData.GetDataList();

        // The callback is assigned before Init so it is already in place when rows are built.
        UIDynamic_Content.UpdateItem = UpdateItem;
        UIDynamic_Content.Init(GoldList.Count);
    }

    void UpdateItem(GameObject item, int index)
    {
        item.GetComponent<ShopUI_GoldItem>().InitItem(this, GoldList[index]);
    }
}
