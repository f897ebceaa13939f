/*
 * On Awake, resets whichever of the asset, data, config and event managers exist, then empties the
 * asset bundle cache, unloads unused assets and loads the scene named game.
 */
using UnityEngine;

public class TurnScene: MonoBehaviour {

    public TurnScene()
    {
    }

	void Awake() {
		if(AssetsMgr.Instance!=null)
			AssetsMgr.Instance.ClearAssetsbundle();
		if(DataMgr.Instance != null)
			DataMgr.Instance.ResetData();
		if(ConfigMgr.Instance != null)
			ConfigMgr.Instance.ResetData();
		if(EventMgr.Instance != null)
			EventMgr.Instance.ResetData();
		
		Caching.CleanCache ();
		
		Object[] objects= Resources.FindObjectsOfTypeAll (typeof(Material));
		
		for (int i = 0; i < objects.Length; i++)
		{
			objects[i] = null;
		}
		objects= Resources.FindObjectsOfTypeAll (typeof(Texture));
		for (int i = 0; i < objects.Length; i++)
		{
			objects[i] = null;
		}
		
		Resources.UnloadUnusedAssets();
		Log.W("velnetro 开始切换到 game场景");
		Application.LoadLevel ("game");
		
		
	}

}
