/*
 * Keeps a scene-wide singleton that swaps level panels. Each NextLevel call clears every child of
 * Canvas/uiPanel and instantiates the named UI prefab under it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager _instance;
    public static GameManager Instance { get { return _instance; } }
    Transform root = null;
    Transform uiPanel = null;
    private void Awake()    //在Start方法之前执行
    {
        _instance = this;
        root = GameObject.Find("Canvas").transform;
        uiPanel = GameObject.Find("Canvas/uiPanel").transform;
    }
    public void NextLevel(string name,bool show=true)
    {
        LoadPanel(name);
    }
    private void LoadPanel(string name)
    {
        // Destroy is deferred, so the old panel still exists until the end of this frame.
        GameUtil.RemoveAllChild(uiPanel.gameObject);
        Object levelObj=ResManager.LoadResAsset<Object>(name,AssetEnum.UIPrefab);
        GameObject levelPrefab = Instantiate(levelObj) as GameObject;
        // Passing false keeps the prefab's local position, rotation and scale rather than its
        // world placement.
        levelPrefab.transform.SetParent(uiPanel,false);

    }
 
}
