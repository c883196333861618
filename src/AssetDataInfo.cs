/*
 * Plain record tying an asset name and category to its loaded Object.
 */
using UnityEngine;

public class AssetDataInfo
{
    public string assetName;  
    public AssetEnum assetType;
    public Object assetObj;
}
