/*
 * Holds the bookkeeping for asset bundle loading. BundleInstance pairs a loaded AssetBundle with
 * the game time it was last used. LoadTask records a bundle name, optional asset names and a
 * callback to run.
 */
using UnityEngine;

#region Assets Manager

class BundleInstance
{
    private AssetBundle mInstance;
    public AssetBundle Instance
    {
        get { return mInstance; }
        set { mInstance = value; }
    }

    private float mLastUsedTime;
    public float LastUsedTime
    {
        get { return mLastUsedTime; }
        set { mLastUsedTime = value; }
    }

    public BundleInstance(AssetBundle bundle)
    {
        mInstance = bundle;
        // Time.time counts seconds since startup, so a new wrapper starts out as just used.
        mLastUsedTime = Time.time;
    }

    //强制释放
    public void Unload()
    {
        if (mInstance != null)
        {
            // Passing false frees the bundle but keeps any assets already loaded from it; clearing
            // the field makes later calls do nothing.
            mInstance.Unload(false);
            mInstance = null;
        }
    }
};

class LoadTask
{
    private System.Delegate mCallback;
    private string mBundleName;
    private string[] mAssetNames;
    private bool mbIsTempTask;

    public LoadTask(string bundleName, string[] assetNames, System.Delegate callback)
    {
        mBundleName = bundleName;
        mAssetNames = assetNames;
        mCallback = callback;
    }

    /// <summary>
    /// With this constructor AssetNames stays null, so readers must handle a task with no asset
    /// list.
    /// </summary>
    public LoadTask(string bundleName, System.Delegate callback)
    {
        mBundleName = bundleName;
        mCallback = callback;
    }


    public string BundleName
    {
        get { return mBundleName; }
    }

    public string[] AssetNames
    {
        get { return mAssetNames; }
    }

    public System.Delegate Callback
    {
        get { return mCallback; }
    }

    /// <summary>
    /// Defaults to false because neither constructor sets it.
    /// </summary>
    public bool IsTempTask
    {
        get { return mbIsTempTask; }
        set { mbIsTempTask = value; }
    }
};
#endregion //Assets Manager
