/*
 * Loads flag textures from one asset bundle and caches them by texture name. LoadFlagAssets reads
 * a row count from union-flag row 101 and builds four resource names per row. It passes them to
 * AssetsMgr.Instance.GetAsset with onLoadFlagRes as the callback, and that callback fills
 * Dic_TexTure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResourceMgr : MonoBehaviour {
    public Dictionary<string, Texture2D> Dic_TexTure = new Dictionary<string, Texture2D>();
	private static ResourceMgr m_Instance;
    public static ResourceMgr Instance
    { 
        get { return m_Instance; }
    }
    void Awake()
    {
        m_Instance = this;

    }
     public void LoadFlagAssets()
    {
         int tempNo = int.Parse(FGetTableValue.Get_Union_Flag_string(101, "num"));
        // Each row gives four names, res_1 to res_4. For example, a count of 3 reads rows 101, 102
        // and 103 and gives 12 names. int.Parse throws if the num value is not numeric.
        string[] resArray = new string[tempNo * 4];
         string res = "";
         int tempvalue = 0;
         for (int i = 0; i < tempNo; i++)
         {
             res = FGetTableValue.Get_Union_Flag_string(101 + i, "res");
             for (int j = 1; j < 5; j++)
             {
                 resArray[tempvalue] = string.Format("{0}_{1}",res,j);
                 tempvalue ++;
             }
         }
           AssetsMgr.Instance.GetAsset(onLoadFlagRes, "TextureA.ab", resArray);
    }

     void onLoadFlagRes(List<Texture2D> gos)
    {
        // An empty result list leaves the cache unchanged.
        if (gos.Count < 1)
        {
            return;
        }
        for (int i = 0; i < gos.Count; i++)
        {
            // Dictionary.Add throws if a texture with the same name is already cached, so a second
            // load of the same set fails here.
            Dic_TexTure.Add(gos[i].name, gos[i]);
        }
    }
	void Start () 
	{

	}
}
