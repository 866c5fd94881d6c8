/*
 * Defines rows of a string table keyed by ID, together with their container.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Config;
using System;

[Serializable]
public class ConstStringData : ConfigDataBase
{
    public uint ID;

    public string Content;

    public override uint Key()
    {
        return ID;
    }

    /// <summary>
    /// Base handling runs first, and then ConfigParse rewrites the newline markers in Content.
    /// Content is ready for display only after this call.
    /// </summary>
    public override void DeserializeMember()
    {
        base.DeserializeMember();
        Content =  ConfigParse.ReplaceNewLineSymbol(Content);
    }
}

[Serializable]
public class ConstStringDataConfig : ConfigBase<ConstStringData>
{

}
