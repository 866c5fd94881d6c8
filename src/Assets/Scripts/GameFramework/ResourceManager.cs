/*
 * Loads assets from Unity's Resources folders. Each typed loader puts a fixed folder in front of
 * the asset name, calls the shared Load<T>, and on a missing asset logs an error and returns null.
 * StartLoad is a coroutine for asynchronous loads and always invokes its callback, passing null
 * when the load fails. UnloadAsset releases only assets recorded in _loadeds under the given path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public sealed partial class ResourceManager : MonoSingleton<ResourceManager> {

    /// <summary>
    /// Keyed by full resource path, so UnloadAsset needs that same path (such as "Sound/coin"), not
    /// the bare asset name.
    /// </summary>
    private Dictionary<string, Object> _loadeds = new Dictionary<string, Object>();
    private List<string> _loadings = new List<string>();

    public ResourceManager() {
    }

    /// <summary>
    /// Load UI
    /// </summary>
    public GameObject LoadUI(string assetName) {
        // Resources paths are relative to a Resources folder and carry no file extension.
        string path = "Prefabs/UI/" + assetName;

        GameObject obj = Load<GameObject>(path);
        if (obj == null) {
            Debug.LogError(path + " asset == null pls check the path");
            return null;
        }

        return obj;
    }

    public AudioClip LoadAudioClip(string assetName) {
        string path = "Sound/" + assetName;

        AudioClip audioClip = Load<AudioClip>(path);
        if (audioClip == null) {
            Debug.LogError(path + " asset == null pls check the path");
            return null;
        }

        return audioClip;
    }

    /// <summary>
    /// Load resources in the binary.
    /// </summary>
    public Sprite LoadSprite(string assetName) {
        // Sprites and textures share the Image folder, so the same name can be requested as either
        // type.
        string path = "Image/" +  assetName;

        Sprite sprite = Load<Sprite>(path);
        if (sprite == null) {
            Debug.LogError(path + " asset == null pls check the path");
            return null;
        }

        return sprite;
    }

    public Texture LoadTexture(string assetName) {
        string path = "Image/" + assetName;

        Texture tex = Load<Texture>(path);
        if (tex == null) {
            Debug.LogError(path + " asset == null pls check the path");
            return null;
        }

        return tex;
    }

    public TextAsset LoadBytes(string assetName) {
        string path = "Config/" + assetName;

        TextAsset bytesAsset = Load<TextAsset>(path);
        if (bytesAsset == null) {
            Debug.LogError(path + " asset == null pls check the path");
            return null;
        }

        return bytesAsset;
    }

    public GameObject LoadEffectObj(string assetName) {
        string path = "Effect/" + assetName;

        GameObject effectObj = Load<GameObject>(path);
        if (effectObj == null) {
            Debug.LogError(path + " asset == null pls check the path");
            return null;
        }

        return effectObj;
    }

    /// <summary>
    /// Load resources in the binary.
    /// </summary>
    public IEnumerator StartLoad<T>(string path, Action<T> endcall) where T : UnityEngine.Object {
        // Must be run through StartCoroutine; yielding the request waits until the load completes.
        ResourceRequest res = Resources.LoadAsync<T>(path);

        yield return res;
        if (res.asset != null) {
            endcall((T)res.asset);
            UnitLogger.Log("Load successfully : [" + path + "] .....");
        } else {
            // The callback still fires with null on failure, so callers must handle a missing
            // asset instead of waiting for a later call.
            endcall(default(T));
            UnitLogger.Error("Load Fail : [" + path + "] .....");
        }
    }

    /// <summary>
    /// Unloads the asset.
    /// </summary>
    public void UnloadAsset(string path) {
        if(_loadeds.ContainsKey(path)) {
            // Unity allows this only for assets that are not GameObjects or components. Removing
            // the entry makes a second unload of the same path do nothing.
            Resources.UnloadAsset(_loadeds[path]);
            _loadeds.Remove(path);
        }
    }


}
