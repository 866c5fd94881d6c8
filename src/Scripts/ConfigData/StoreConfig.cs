/*
 * Defines gold store rows, keyed by ID, that give store and product IDs, the gold granted, an
 * icon, two float prices and the product type, name and description. The file also declares their
 * container. No row needs processing after loading.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Config;
using System;

[Serializable]
public class StoreGoldData : ConfigDataBase
{
    public uint ID;

    public string StoreID;

    public int GoldNum;

    public string Icon;

    public float Price0;

    public float Price1;

    public string ProductId;

    public string productType;

    public string productName;

    public string productDesc;

    public override uint Key()
    {
        return ID;
    }

    public override void DeserializeMember()
    {

    }
}

[Serializable]
public class StoreGoldDataConfig : ConfigBase<StoreGoldData>
{

}
