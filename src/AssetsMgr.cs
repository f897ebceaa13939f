/*
 * Serves asset bundle content to callers through one queued loader that lives on a single
 * MonoBehaviour. Callers enqueue a LoadTask holding a bundle name, asset names and a typed
 * callback. Update starts one loadAssetTask coroutine at a time, guarded by isLoading. That
 * coroutine takes the bundle from mBundlesLoaded, or fetches it from the writable folder if a file
 * exists there and otherwise from the built-in folder through Unity's versioned cache, then passes
 * the assets to the callback through the matching typed load helper. The clear methods unload
 * cached bundles, and OnDestroy tears the cache down and drops the static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;


/// <summary>
/// Keeps the bundle cache and the task queue as instance state; callers reach it through the static
/// Instance, which is null until the first Awake and again after OnDestroy.
/// </summary>
public class AssetsMgr : MonoBehaviour
{
    /// <summary>
    /// Receives the finished WWW, the copied file name and whether the read succeeded; on failure
    /// the WWW still carries the error text.
    /// </summary>
    public delegate void HandleFinishCopy(WWW www, string fileName, bool isSucceed);

    /// <summary>
    /// Seconds between scheduled InvokeReleaseGC calls; Awake also uses it as the offset for
    /// nextGCTime.
    /// </summary>
    private static readonly int DURATION_FOR_GC = 30;

    /// <summary>
    /// True when PlayerPrefs has no "GameVersion" entry or holds an empty one, because GetString
    /// returns the given empty default for a missing key.
    /// </summary>
    public static bool firstRun
    {
        get
        {
            return string.IsNullOrEmpty(PlayerPrefs.GetString("GameVersion", string.Empty));
        }
    }

    static AssetsMgr m_Instance;
    /// <summary>
    /// Set only by the first component to run Awake; a later AssetsMgr does not replace it.
    /// </summary>
    public static AssetsMgr Instance
    {
        get{
            return m_Instance;
        }
    }

    /// <summary>
    /// Unloads every cached bundle together with its loaded objects before clearing Instance, so
    /// nothing reaches this component's cache after it is gone.
    /// </summary>
    public void OnDestroy(){
        ClearAssetsbundleAndAssets();
        m_Instance = null;
    }
    
    /// <summary>
    /// Cache of loaded bundles keyed by the bundle name exactly as callers pass it; an entry stays
    /// until a clear method or the load-all GameObject path removes it.
    /// </summary>
    Dictionary<string, BundleInstance> mBundlesLoaded = new Dictionary<string, BundleInstance>();
    /// <summary>
    /// FIFO list of pending requests; Update drains it one task at a time.
    /// </summary>
    readonly Queue<LoadTask> mTasks = new Queue<LoadTask>();

    /// <summary>
    /// True while a loadAssetTask coroutine is running; Update starts nothing new until the
    /// coroutine sets it back to false.
    /// </summary>
    bool isLoading;

    float nextGCTime;

    List<string> LocalResVersion;
    
    string copyFiles = VersionMgr.VERSION + "_copyFile.txt";


    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }

        // IsInvoking only sees invokes scheduled on this component, so the check keeps one object
        // from scheduling the repeat twice.
        if (!IsInvoking("InvokeReleaseGC"))
        {
            nextGCTime = Time.realtimeSinceStartup + AssetsMgr.DURATION_FOR_GC;
            // First call comes 1 second after Awake, then one every DURATION_FOR_GC seconds.
            InvokeRepeating("InvokeReleaseGC", 1, AssetsMgr.DURATION_FOR_GC);
        }

        // Counts launches: a missing key reads as 0, so the first run stores 1 and each later
        // Awake adds one.
        int startTimes = 0;
        startTimes = PlayerPrefs.GetInt("startGameTimes");
        startTimes += 1;
        PlayerPrefs.SetInt("startGameTimes", startTimes);
    }

    /// <summary>
    /// 从内置目录拷贝文件到文档目录
    /// </summary>
    IEnumerator CopyAssetBundleFromBuiltIn(string path, string fileName, HandleFinishCopy finishFun, bool writeFile = true)
    {

        // Reads path + fileName through WWW and, when writeFile is true, writes the bytes under
        // the writable folder with the same file name. The callback then gets the WWW in every
        // case, so a caller that passes writeFile false can still use the downloaded bytes.
        Log.DTag("version","从内置目录拷贝文件到用户目录文件名:{0}{1}", path, fileName);
        // The two parts are joined with no separator, so path must already end with one.
        WWW www = new WWW(path + fileName);
        yield return www;
        // www was just constructed, so success depends only on error being null.
        if (www != null && null == www.error)
        {

            string updatefilePath = FileMgr.GetWritablePath() + fileName;

            Log.DTag("version","从内置目录拷贝文件到用户目录 目标文件名:{0}", updatefilePath);

            if (writeFile)
            {
                // FileMode.Create truncates any file already at that path, so an older copy is
                // fully replaced.
                FileStream fs = new FileStream(updatefilePath, FileMode.Create);

                fs.Write(www.bytes, 0, www.bytes.Length);
                fs.Flush();
                fs.Close();

                Log.DTag("version", "从内置目录拷贝文件到用户目录 写入成功,filename:{1},Length:{0}", www.bytes.Length, fileName);
            }

            if (finishFun != null)
            {
                finishFun(www, fileName, true);
            }
        }
        else {
            // On failure the callback runs before the error is logged and receives the same WWW,
            // so it can read the error itself.
            if (finishFun != null)
            {
                finishFun(www, fileName, false);
            }
            Log.ETag("version", "从内置目录拷贝文件到用户目录发生错误:{0}", www.error);
        }
    }

    /// <summary>
    /// Queues an audio request; an empty or null assetName enqueues nothing, so that callback is
    /// never called.
    /// </summary>
    public void GetAudioAsset(string assetName, AudioClipLoadedCallback callback)
    {
        if (!string.IsNullOrEmpty(assetName))
        {
            // The format string has no placeholder, so every request targets the bundle "bgm.ab"
            // whatever assetName is.
            string bundleName = string.Format("bgm.ab", assetName);

            LoadTask loadTask = new LoadTask(bundleName, new string[] { assetName }, callback);
            mTasks.Enqueue(loadTask);
        }
    }


    /// <summary>
    /// With no assetNames the params array is empty, which loadAssetTask treats as a request to
    /// instantiate every GameObject in the bundle.
    /// </summary>
    public void GetAsset(GameObjectLoadedCallback callback, string bundleName, params string[] assetNames)
    {
        LoadTask loadTask = new LoadTask(bundleName, assetNames, callback);
        mTasks.Enqueue(loadTask);
    }

    public void GetAsset(TextureLoadedCallback callback, string bundleName, params string[] textures)
    {
        LoadTask loadTask = new LoadTask(bundleName, textures, callback);
        mTasks.Enqueue(loadTask);
    }

    public void GetAsset(AudioClipLoadedCallback callback, string bundleName, params string[] audioclips)
    {
        LoadTask loadTask = new LoadTask(bundleName, audioclips, callback);
        mTasks.Enqueue(loadTask);
    }

    public void GetAsset(FontLoadedCallback callback, string bundleName, params string[] fonts)
    {
        LoadTask loadTask = new LoadTask(bundleName, fonts, callback);
        mTasks.Enqueue(loadTask);
    }

    public void GetAsset(TextAssetLoadedCallback callback, string bundleName, params string[] texts)
    {
        LoadTask loadTask = new LoadTask(bundleName, texts, callback);
        mTasks.Enqueue(loadTask);
    }

    /// <summary>
    /// Takes no asset names, because the sprite path in loadAssetTask loads every Sprite in the
    /// bundle.
    /// </summary>
    public void GetAsset(SpriteLoadedCallback callback, string bundleName)
    {
        LoadTask loadTask = new LoadTask(bundleName, callback);
        mTasks.Enqueue(loadTask);
    }

    public void GetAsset(UIAtlasLoadedCallback callback, string bundleName, params string[] texts)
    {
        LoadTask loadTask = new LoadTask(bundleName, texts, callback);
        mTasks.Enqueue(loadTask);
    }

    /// <summary>
    /// Gets the bundle from the cache or loads and caches it, then calls the callback once with the
    /// typed list of assets, or with null when no bundle was obtained. It always sets isLoading
    /// back to false on the normal path, so Update can start the next queued task.
    /// </summary>
    IEnumerator loadAssetTask(string bundleName, string[] assetNames, Delegate callback)
    {
        BundleInstance bundleInstance = null;

        if (assetNames == null || assetNames.Length == 0)
        {
            Log.DTag("assets","Load all from {0}", bundleName);
        }
        else
        {
            Log.DTag("assets","Load assets from {0}:", bundleName);
        }

        // A cache hit skips all file access, so a bundle that has changed on disk is not reread
        // until its entry is cleared.
        if (!mBundlesLoaded.ContainsKey(bundleName))
        {
            Log.DTag("assets","{0}还没有缓存", bundleName);

            // resPath is the file-system form used for the existence check; bundlePath is the URL
            // form WWW needs, built from the writable WWW root.
            string resPath = FileMgr.GetWritablePath() + bundleName;
            string wwwpath = FileMgr.GetWritableWWWPath();
            string bundlePath = wwwpath + bundleName;

            WWW bundle = null;

            // A file in the writable folder takes priority over the built-in copy with the same
            // name.
            if (FileMgr.Exists(resPath))//优先读取用户目录
            {
                Log.DTag("assets", "从可读写路径加载资源:{0}", resPath);
                bundle = new WWW(bundlePath);
                yield return bundle;

                if (null == bundle.error)
                {
                    bundleInstance = new BundleInstance(bundle.assetBundle);
                    // Only one task runs at a time, so no other load can add this key between the
                    // ContainsKey check and this Add across the yield.
                    mBundlesLoaded.Add(bundleName, bundleInstance);
                    // The WWW is disposed once its assetBundle has been handed to the
                    // BundleInstance.
                    bundle.Dispose();
                    Log.DTag("assets", "{0}加载成功", bundleName);
                }
                else
                {
                    if(assetNames!=null && assetNames.Length >0)
                        Log.ETag("assets", "加载资源path:{0},assetNames:{1},失败:{2}", bundlePath, assetNames[0], bundle.error);
                    else
                        Log.ETag("assets", "加载资源path:{0},失败:{1}", bundlePath, bundle.error);
                    // A failed load leaves bundleInstance null: the callback gets null below.
                }
            }
            else//从内置加载
            {
                // bundlePath is rebuilt from the built-in root, replacing the writable-folder URL
                // made above.
                bundlePath = FileMgr.GetBuiltInWWWPath() + bundleName;
                Log.DTag("assets", "从内置路径加载资源:{0},版本:{1}", bundlePath, VersionMgr.ASSETS_VERSION);
                // Unity caches this download by URL and version, so raising ASSETS_VERSION makes
                // it fetch the bundle again instead of reusing the cached copy.
                bundle =  WWW.LoadFromCacheOrDownload(bundlePath, VersionMgr.ASSETS_VERSION);
                yield return bundle;

                if (bundle.error == null)
                {
                    bundleInstance = new BundleInstance(bundle.assetBundle);
                    mBundlesLoaded.Add(bundleName, bundleInstance);
                    bundle.Dispose();

                    if (assetNames != null && assetNames.Length > 0)
                        Log.DTag("assets", "加载当前{0}中的{1}", bundlePath, assetNames[0]);
                    else
                        Log.DTag("assets", "加载{0}", bundlePath);
                }
                else
                {
                    if (assetNames != null && assetNames.Length > 0)
                        Log.ETag("assets", "加载当前asset path:{0},assetNames:{1},失败:{2}", bundlePath, assetNames[0], bundle.error);
                    else
                        Log.ETag("assets", "加载当前asset path:{0},失败:{1}", bundlePath, bundle.error);
                }
            }
        }
        else
        {
            Log.DTag("assets","{0}有缓存", bundleName);
            bundleInstance = mBundlesLoaded[bundleName];
        }

        // This branch is reached when the load failed or a cached entry holds null. Each callback
        // type is invoked with a single null argument so the caller still gets an answer, and
        // isLoading is reset, so the queue keeps moving.
        if (bundleInstance == null)
        {
            // The type checks only decide whether to call at all: a callback of any delegate type
            // not listed here gets no call, yet isLoading is still reset.
            if (callback is GameObjectLoadedCallback)
            {
                // In case of pass null values :-(
                callback.DynamicInvoke(new object[] { null });
            }
            else if (callback is TextureLoadedCallback)
            {
                callback.DynamicInvoke(new object[] { null });
            }
            else if (callback is AudioClipLoadedCallback)
            {
                callback.DynamicInvoke(new object[] { null });
            }
            else if (callback is FontLoadedCallback)
            {
                callback.DynamicInvoke(new object[] { null });
            }
            else if (callback is TextAssetLoadedCallback)
            {
                callback.DynamicInvoke(new object[] { null });
            }
            else if (callback is SpriteLoadedCallback)
            {
                callback.DynamicInvoke(new object[] { null });
            }
            else if (callback is UIAtlasLoadedCallback)
            {
                callback.DynamicInvoke(new object[] { null });
            }
            isLoading = false;
        }
        else
        {

            // Stamped on every successful request, whether the bundle came from the cache or was
            // just loaded.
            bundleInstance.LastUsedTime = Time.realtimeSinceStartup;

            // The finally resets isLoading even when a helper or the callback throws; the
            // exception still ends this coroutine.
            try
            {
                if (callback is GameObjectLoadedCallback)
                {
                    GameObjectLoadedCallback gameObjCallback = callback as GameObjectLoadedCallback;
                    // An empty or null name list takes the load-all route, which instantiates
                    // every GameObject and then unloads and uncaches the bundle.
                    if (assetNames == null || assetNames.Length <= 0)
                    {
                        gameObjCallback(loadGameObjects(bundleInstance, bundleName));
                    }
                    else
                    {
                        gameObjCallback(loadGameObjects(bundleInstance, assetNames, bundleName));
                    }
                }
                else if (callback is TextureLoadedCallback)
                {
                    TextureLoadedCallback textureCallback = callback as TextureLoadedCallback;

                    // The texture, audio, font and atlas helpers loop over assetNames, so these
                    // branches need a non-null name array.
                    textureCallback(loadTextures(bundleInstance, assetNames, bundleName));
                }
                else if (callback is AudioClipLoadedCallback)
                {
                    AudioClipLoadedCallback audioCallback = callback as AudioClipLoadedCallback;

                    audioCallback(loadAudioClips(bundleInstance, assetNames, bundleName));
                }
                else if (callback is FontLoadedCallback)
                {
                    FontLoadedCallback fontCallback = callback as FontLoadedCallback;
                    fontCallback(loadFonts(bundleInstance, assetNames, bundleName));
                }
                else if (callback is TextAssetLoadedCallback)
                {
                    TextAssetLoadedCallback textAssetCallback = callback as TextAssetLoadedCallback;
                    // Text requests go through loadTextAssets2; with an empty name list it loads
                    // every object in the bundle.
                    textAssetCallback(loadTextAssets2(bundleInstance, assetNames, bundleName));
                }
                else if (callback is SpriteLoadedCallback)
                {
                    SpriteLoadedCallback spriteAssetCallback = callback as SpriteLoadedCallback;
                    // Sprites ignore assetNames and always come back as all Sprites in the bundle.
                    spriteAssetCallback(loadSpriteAssets(bundleInstance, bundleName));
                }
                else if (callback is UIAtlasLoadedCallback)
                {
                    UIAtlasLoadedCallback spriteAssetCallback = callback as UIAtlasLoadedCallback;
                    spriteAssetCallback(loadUIAtlasAssets(bundleInstance, assetNames, bundleName));
                }
                
            }
            finally
            {
                isLoading = false;
            }
        }
    }

    /// <summary>
    /// Instantiates prefabs by asset path instead of from a bundle; it is not called from the
    /// request path.
    /// </summary>
    List<GameObject> loadGameObjects(string[] assetNames, string assetPath)
    {
        List<GameObject> results = new List<GameObject>();

        foreach (string assetName in assetNames)
        {
            // For example, assetPath "Assets/Prefabs/" and name "Hero" give
            // "Assets/Prefabs/Hero.prefab".
            string assetsfullpath = assetPath + assetName + ".prefab";
            try
            {
                // A missing asset makes Instantiate throw on null; the catch logs it and the name
                // is skipped, so the result can be shorter than assetNames.
                GameObject gameObj = Instantiate(Resources.LoadAssetAtPath(assetsfullpath, typeof(GameObject))) as GameObject;
                gameObj.name = assetName;
                results.Add(gameObj);
            }
            catch
            {
                Log.E("[ loadGameObjects ] Failed. No asset {0} in assetPath:{1}.", assetName, assetsfullpath);
            }
        }

        return results;
    }

    /// <summary>
    /// Returns one instantiated clone for each name that loads, in request order; failures are
    /// logged and left out.
    /// </summary>
    List<GameObject> loadGameObjects(BundleInstance bundle, string[] assetNames, string bundleName)
    {
        List<GameObject> results = new List<GameObject>();

        foreach (string assetName in assetNames)
        {
            try
            {
                GameObject gameObj;
                if (bundle != null)
                {
                    // With a null bundle the same names are looked up through Resources.Load.
                    gameObj = Instantiate(bundle.Instance.Load(assetName)) as GameObject;
                }
                else
                {
                    gameObj = Instantiate(Resources.Load(assetName)) as GameObject;
                }
                // The clone is renamed to the requested name, replacing the name Unity gives a
                // copy.
                gameObj.name = assetName;
                results.Add(gameObj);
            }
            catch
            {
                Log.E("[ loadGameObjects ] Failed. No asset {0} in bundle:{1}.", assetName, bundleName);
            }
        }

        return results;
    }

    /// <summary>
    /// Instantiates every GameObject in the bundle and then evicts the bundle, so each load-all
    /// request reads it again.
    /// </summary>
    List<GameObject> loadGameObjects(BundleInstance bundle, string bundleName)
    {
        List<GameObject> results = new List<GameObject>();

        UnityEngine.Object[] objects = bundle.Instance.LoadAll();
        for (int i = 0; i < objects.Length; i++)
        {
            try
            {
                // Objects that are not GameObjects, such as textures or materials held in the
                // bundle, are passed over without a log.
                if (objects[i] is GameObject)
                {
                    GameObject gameObj = Instantiate(objects[i]) as GameObject;
                    gameObj.name = objects[i].name;
                    results.Add(gameObj);
                }
            }
            catch
            {
                Log.E("[ loadGameObjects ] Failed. No asset {0} in bundle:{1}.", name, bundleName);
            }
        }

        // Unload(false) frees the bundle data but keeps objects already loaded from it, so the
        // clones built above stay valid.
        bundle.Instance.Unload(false);
        mBundlesLoaded.Remove(bundleName);

        return results;
    }

    /// <summary>
    /// Unlike the other helpers it neither instantiates nor renames, and it adds whatever Load
    /// returns, including null, so the result stays aligned with assetNames.
    /// </summary>
    List<UnityEngine.Object> loadObjects(BundleInstance bundle, string[] assetNames, string bundleName)
    {
        List<UnityEngine.Object> results = new List<UnityEngine.Object>();

        foreach (string assetName in assetNames)
        {
            try
            {
                UnityEngine.Object gameObj;
                if (bundle != null)
                {
                    gameObj = bundle.Instance.Load(assetName);
                }
                else
                {
                    gameObj = null;
                }
                results.Add(gameObj);
            }
            catch
            {
                Log.E("[ loadGameObjects ] Failed. No asset {0} in bundle:{1}.", assetName, bundleName);
            }
        }

        return results;
    }

    /// <summary>
    /// Returns the textures themselves, not copies; no Instantiate happens, so setting name changes
    /// the loaded asset's own name.
    /// </summary>
    List<Texture2D> loadTextures(BundleInstance bundle, string[] assetNames, string bundleName)
    {
        List<Texture2D> results = new List<Texture2D>();
        foreach (string assetName in assetNames)
        {
            try
            {
                Texture2D texture;
                if (bundle != null)
                {
                    texture = bundle.Instance.Load(assetName) as Texture2D;
                }
                else
                {
                    texture = Resources.Load(assetName) as Texture2D;
                }
                // A missing name, or an asset of another type, yields null from the as cast;
                // setting name then throws, and the catch drops that entry with a debug log.
                texture.name = assetName;
                results.Add(texture);
            }
            catch
            {
                Log.D("[ loadTextures ] Failed. No asset {0} in bundle:{1}.", assetName, bundleName);
            }
        }

        return results;
    }

    /// <summary>
    /// Same steps as loadTextures for AudioClip, except failures are logged as errors.
    /// </summary>
    List<AudioClip> loadAudioClips(BundleInstance bundle, string[] assetNames, string bundleName)
    {
        List<AudioClip> results = new List<AudioClip>();

        foreach (string assetName in assetNames)
        {
            try
            {
                AudioClip audioClip;
                if (bundle != null)
                {
                    audioClip = bundle.Instance.Load(assetName) as AudioClip;
                }
                else
                {
                    audioClip = Resources.Load(assetName) as AudioClip;
                }
                // A null clip throws here and is dropped in the catch, so results holds only clips
                // that were found.
                audioClip.name = assetName;
                results.Add(audioClip);
            }
            catch
            {
                Log.E("[ loadAudioClips ] Failed. No asset {0} in bundle:{1}.", assetName, bundleName);
            }
        }

        return results;
    }

    /// <summary>
    /// Same steps as loadTextures for Font, with failures logged at debug level.
    /// </summary>
    List<Font> loadFonts(BundleInstance bundle, string[] assetNames, string bundleName)
    {
        List<Font> results = new List<Font>();

        foreach (string assetName in assetNames)
        {
            try
            {
                Font tmpFont;
                if (bundle != null)
                {
                    tmpFont = bundle.Instance.Load(assetName) as Font;
                }
                else
                {
                    tmpFont = Resources.Load(assetName) as Font;
                }
                tmpFont.name = assetName;
                results.Add(tmpFont);
            }
            catch
            {
                Log.D("[ loadFonts ] Failed. No asset {0} in bundle:{1}.", assetName, bundleName);
            }
        }

        return results;
    }

    /// <summary>
    /// Reads every .csv under assetPath when assetNames is empty; a non-empty list returns an empty
    /// result.
    /// </summary>
    List<TextAsset> loadTextAssets(string[] assetNames, string assetPath)
    {
        List<TextAsset> results = new List<TextAsset>();

        if (assetNames.Length==0)
        {
            string[] paths = Directory.GetFiles(assetPath, "*.csv");

            foreach (string path in paths)
            {
                // Drops the first 14 characters of the path and then the last 4, the ".csv"
                // extension: a remainder of "items.csv" gives the asset name "items".
                string temp = path.Substring(14);
                string assetName = temp.Substring(0, temp.Length - 4);
                try
                {
                    // Each file is loaded by its full path and a copy is instantiated, and that
                    // copy gets the short name.
                    TextAsset textGameObj = Instantiate(Resources.LoadAssetAtPath(path, typeof(TextAsset))) as TextAsset;
                    textGameObj.name = assetName;
                    results.Add(textGameObj);

                }
                catch
                {
                    Log.E("[ loadTextAssets ] Failed. No asset {0} in assetPath:{1}.", temp, assetPath);
                }
            }
        }

        return results;
    }

    /// <summary>
    /// With an empty name list it loads the whole bundle; with names it loads each one, falling
    /// back to Resources when bundle is null.
    /// </summary>
    List<TextAsset> loadTextAssets(BundleInstance bundle, string[] assetNames, string bundleName)
    {
        List<TextAsset> results = new List<TextAsset>();
        TextAsset textAsset;
        if (assetNames.Length == 0)
        {
            try
            {
                // With a null bundle, reading Instance throws; the catch logs it and an empty list
                // is returned.
                UnityEngine.Object[] objs = bundle.Instance.LoadAll();
                if (objs.Length > 0)
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        // Objects that are not TextAssets become null and are still added, so this
                        // list can hold nulls, one for each such object.
                        textAsset = objs[i] as TextAsset;
                        results.Add(textAsset);
                    }
                }
            }
            catch
            {
                Log.E("[ loadTextAssets ] Failed. No asset {0} in bundle:{1}.", name, bundleName.Length);
            }
        }
        else
        {
            foreach (string assetName in assetNames)
            {
                try
                {
                    if (bundle != null)
                    {
                        textAsset = bundle.Instance.Load(assetName) as TextAsset;
                    }
                    else
                    {
                        textAsset = Resources.Load(assetName) as TextAsset;
                    }
                    // A missing text makes this line throw on null, so the catch drops that name;
                    // unlike the load-all branch, this branch never adds null.
                    textAsset.name = assetName;
                    results.Add(textAsset);
                }
                catch
                {
                    Log.E("[ loadTextAssets ] Failed. No asset {0} in bundle:{1}.", assetName, bundleName);
                }
            }
        }
        return results;
    }




    /// <summary>
    /// Same steps as loadTextAssets with a bundle; this is the variant loadAssetTask calls for
    /// TextAssetLoadedCallback.
    /// </summary>
    List<TextAsset> loadTextAssets2(BundleInstance bundle, string[] assetNames, string bundleName)
    {
        List<TextAsset> results = new List<TextAsset>();
        TextAsset textAsset;
	    if (assetNames.Length == 0)
        {
            try
            {
                UnityEngine.Object[] objs = bundle.Instance.LoadAll();
                if (objs.Length>0)
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        textAsset = objs[i] as TextAsset;
                        results.Add(textAsset);
                    }
		        }
            }
            catch
            {
                Log.E("[ loadTextAssets ] Failed. No asset {0} in bundle:{1}.", name, bundleName.Length);
            }
        }
        else
        {
            foreach (string assetName in assetNames)
            {
                try
                {
                    if (bundle != null)
                    {
                        textAsset = bundle.Instance.Load(assetName) as TextAsset;
                    }
                    else
                    {
                        textAsset = Resources.Load(assetName) as TextAsset;
                    }
		            textAsset.name = assetName;
                    results.Add(textAsset);
                }
                catch
                {
                    Log.E("[ loadTextAssets ] Failed. No asset {0} in bundle:{1}.", assetName, bundleName);
                }
            }
        }
        
        return results;
    }


    /// <summary>
    /// Same steps as the path-based loadTextAssets: only an empty name list reads the .csv files.
    /// </summary>
    List<TextAsset> loadTextAssets3(string[] assetNames, string assetPath)
    {
        List<TextAsset> results = new List<TextAsset>();

        if (assetNames.Length == 0)
        {
            string[] paths = Directory.GetFiles(assetPath, "*.csv");

            foreach (string path in paths)
            {
                string temp = path.Substring(14);
                string assetName = temp.Substring(0, temp.Length - 4);
                try
                {
                    TextAsset textGameObj = Instantiate(Resources.LoadAssetAtPath(path, typeof(TextAsset))) as TextAsset;
                    textGameObj.name = assetName;
                    results.Add(textGameObj);

                }
                catch
                {
                    Log.E("[ loadTextAssets ] Failed. No asset {0} in assetPath:{1}.", temp, assetPath);
                }
            }
        }

        return results;
    }


    /// <summary>
    /// Collects every Sprite in the bundle in the order LoadAll returns them; a null bundle yields
    /// an empty list.
    /// </summary>
    List<Sprite> loadSpriteAssets(BundleInstance bundle, string bundleName)
    {
        List<Sprite> results = new List<Sprite>();
        try
        {
            if (bundle != null)
            {
                // Asking LoadAll for the Sprite type limits the result to sprites, so each as cast
                // gives a value.
                UnityEngine.Object[] objs = bundle.Instance.LoadAll(typeof(Sprite));

                foreach (var o in objs)
                {
                    Sprite spriteAsset = o as Sprite;
                    
                    results.Add(spriteAsset);
                }

            }
        }
        catch
        {
             Log.E("[ loadTextAssets ] Failed. No asset {0} in bundle:{1}.", name, bundleName);
        }
              
        return results;
    }

    /// <summary>
    /// Mirrors the bundle text loader, but filters by UIAtlas type, both when loading all and when
    /// loading by name.
    /// </summary>
    List<UIAtlas> loadUIAtlasAssets(BundleInstance bundle, string[] assetNames, string bundleName)
    {
        List<UIAtlas> results = new List<UIAtlas>();
        UIAtlas uiAtlas;
        if (assetNames.Length == 0)
        {
            try
            {
                UnityEngine.Object[] objs = bundle.Instance.LoadAll(typeof(UIAtlas));
                if (objs.Length > 0)
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        uiAtlas = objs[i] as UIAtlas;
                        results.Add(uiAtlas);
                    }
                }
            }
            catch
            {
                Log.E("[ loadAtlasAssets ] Failed. No asset {0} in bundle:{1}.", name, bundleName.Length);
            }
        }
        else
        {
            foreach (string assetName in assetNames)
            {
                try
                {
                    if (bundle != null)
                    {
                        // Passing the type makes Load return only an object of that type for the
                        // name; anything else gives null, which then throws on the name line and
                        // is dropped.
                        uiAtlas = bundle.Instance.Load(assetName, typeof(UIAtlas)) as UIAtlas;
                    }
                    else
                    {
                        uiAtlas = Resources.Load(assetName) as UIAtlas;
                    }
                    uiAtlas.name = assetName;
                    results.Add(uiAtlas);
                }
                catch
                {
                    Log.E("[ loadAtlasAssets ] Failed. No asset {0} in bundle:{1}.", assetName, bundleName);
                }
            }
        }
        return results;
    }

    void InvokeReleaseGC()
    {
    }

    /// <summary>
    /// Starts at most one task per frame and only when none is running, so bundle loads run
    /// strictly one after another in request order.
    /// </summary>
    void Update()
    {
        if (!isLoading && mTasks.Count > 0)
        {
            // Set before the coroutine starts; StartCoroutine runs the coroutine at once up to its
            // first yield, and a cache hit finishes within that same call.
            isLoading = true;
            LoadTask task = mTasks.Dequeue();
            StartCoroutine(loadAssetTask(task.BundleName, task.AssetNames, task.Callback));
        }
    }

    /// <summary>
    /// Calls Unload on every cached BundleInstance, then empties the cache.
    /// </summary>
    public void ClearAssetsbundle()
    {
        // The keys are copied first because removing entries from a Dictionary while enumerating
        // its Keys throws.
        List<string> Keys = new List<string>(mBundlesLoaded.Keys);
        for (int i = 0; i < Keys.Count; i++)
        {
            string key = Keys[i];
            mBundlesLoaded[key].Unload();
            mBundlesLoaded.Remove(key);
        }
        // The cache is left an empty dictionary, so later requests and clear calls on this
        // manager still work.
    }

    /// <summary>
    /// Unloads each bundle together with every object loaded from it, then sets the cache itself to
    /// null, so it can only serve as the last step of teardown, which is how OnDestroy uses it.
    /// </summary>
    public void ClearAssetsbundleAndAssets()
    {
        List<string> Keys = new List<string>(mBundlesLoaded.Keys);
        for (int i = 0; i < Keys.Count; i++)
        {
            string key = Keys[i];
            var temporary = mBundlesLoaded[key];

            // Unload(true) also destroys assets loaded from this bundle, so objects that still
            // point at them lose their textures, clips or other content.
            temporary.Instance.Unload(true);
            temporary.Instance = null;
            // Clears only the local variable; the entry is dropped from the cache by the Remove
            // below.
            temporary = null;

            mBundlesLoaded.Remove(key);
        }
        mBundlesLoaded = null;
    }

    /// <summary>
    /// Unloads one cached bundle with all its loaded objects; a name not in the cache does nothing,
    /// and the next request for that bundle reads it from disk again.
    /// </summary>
    public void ClearOneAssetsbundleAndAssets(string bundleName)
    {
        if (mBundlesLoaded.ContainsKey(bundleName))
        {
            var temporary = mBundlesLoaded[bundleName];

            temporary.Instance.Unload(true);
            temporary.Instance = null;
            temporary = null;

            mBundlesLoaded.Remove(bundleName);
        }

    }
}
