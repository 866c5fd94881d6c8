using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

// The ball skins' Spine data by name, for the shop's ball preview (Prefabs/BallSkins/SkinAsset)
public class SkinConfigAsset : ScriptableObject
{
    public List<SkeletonDataAsset> SkinAssets;

    public SkeletonDataAsset GetAsset(string name)
    {
        if (SkinAssets == null)
        {
            SkinAssets = new List<SkeletonDataAsset>();
        }
        SkeletonDataAsset asset = SkinAssets.Find(a => a.name == name);
        if (asset == null)
        {
            // art missing: a blank asset of that name
            asset = new SkeletonDataAsset();
            asset.name = name;
            SkinAssets.Add(asset);
        }
        return asset;
    }
}
