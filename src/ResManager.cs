using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads assets from Resources/<kind>/<name> and keeps each one, so a second request is served from the list.
/// </summary>
public class ResManager
{
    private static List<AssetDataInfo> assetList = new List<AssetDataInfo>();

    public static T LoadResAsset<T>(string name, AssetEnum type) where T : Object
    {
        foreach (AssetDataInfo info in assetList)
        {
            if (info.assetName == name && info.assetType == type)
            {
                return info.assetObj as T;
            }
        }
        // The folder is the kind's name, as SoundManager's "Audio/" is. A missing asset is not kept.
        T asset = Resources.Load<T>(type + "/" + name);
        if (asset != null)
        {
            AssetDataInfo assetInfo = new AssetDataInfo();
            assetInfo.assetName = name;
            assetInfo.assetType = type;
            assetInfo.assetObj = asset;
            assetList.Add(assetInfo);
        }
        return asset;
    }
}
