using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

// The ball skins' Spine data by name, for the shop's ball preview (Prefabs/BallSkins/SkinAsset)
public class SkinConfigAsset : ScriptableObject
{
    public List<SkeletonDataAsset> SkinAssets = new List<SkeletonDataAsset>();

    public SkeletonDataAsset GetAsset(string name)
    {
        return SkinAssets.Find(a => a.name == name);
    }
}
