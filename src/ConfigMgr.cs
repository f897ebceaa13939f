/*
 * Loads comma-separated config tables from text assets and serves them as nested dictionaries:
 * table name, then row id, then field name to cell text. InitConfig must run first, because it
 * creates the dictionaries, clears the ready flag and picks the language suffix. InitAssetConfig
 * then fetches "config.ab". Its callback keeps the asset list, parses only the language keyword
 * table, marks the manager ready and starts dependent managers. Every other table is parsed on
 * first request through getTable and AddTable, and the row and value getters all go through
 * getTable, giving null or empty until the ready flag is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ConfigMgr
{
    private static ConfigMgr m_Instance;

    /// <summary>
    /// Set false by InitConfig and true only at the end of OnCallBack; every getter checks it
    /// before touching the dictionaries.
    /// </summary>
    private bool Initdone;

    private int linestart = 3;
    /// <summary>
    /// Index of the first cell mapped to a field; cell 0 of each line is the row id.
    /// </summary>
    private int rowstart = 1;

    /// <summary>
    /// Only its first character is used as the cell separator.
    /// </summary>
    private string splitword = ",";

    public Dictionary<string, Dictionary<string, Dictionary<string, string>>> ConfigDictionary;
    /// <summary>
    /// Per-table row count as computed by getData, read by getTableLength.
    /// </summary>
    public Dictionary<string, int> ConfigLongthDictionary;

    /// <summary>
    /// Assets delivered by the config bundle; AddTable searches it by asset name when a table is
    /// first requested.
    /// </summary>
    private List<TextAsset> txtAsset;

    /// <summary>
    /// Language suffix appended to table names, for example "app_keywords" plus "_en"; it is static
    /// so I18N can build table names from it.
    /// </summary>
    public static string CurLangKey = "_cn";

    /// <summary>
    /// Never returns null: the first access, or the first after Release, creates a new instance.
    /// </summary>
    public static ConfigMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ConfigMgr();
            }
            return m_Instance;
        }
    }

    public static void Release()
    {
        m_Instance = null;
    }

    public void DelayLoadConfig()
    {

    }


    /// <summary>
    /// Checks every listed field for presence and a non-empty value, logging each failure rather
    /// than stopping at the first; any failure makes the result null, and with no keys the row is
    /// returned as found.
    /// </summary>
    public Dictionary<string,string> CheckLine(int id, string tableName, params string[] keys)
    {
        Dictionary<string, string> content = getLine(id, tableName);
        if (content == null)
        {
            Log.ETag(this.GetType().Name, "超找不到记录,表名:{1},Id:{0}", id, tableName);
            return null;
        }

        bool isRight = true;
        int length = keys.Length;
        for (int index = 0; index < length; index++)
        {
            if (!content.ContainsKey(keys[index]))
            {
                Log.ETag(this.GetType().Name, "找不到相应的字段:{0},表名:{1},Id:{2}", keys[index], tableName, id);
                isRight = false;
            }
            else if (string.IsNullOrEmpty(content[keys[index]]))
            {
                Log.ETag(this.GetType().Name, "内容为空,字段:{0},表名:{1},ID:{2}", keys[index], tableName, id);
                isRight = false;
            }
        }
        if (isRight)
        {
            return content;
        }
        else
        {
            return null;
        }
    }

	/// <summary>
	/// Calls InitConfig first, which replaces both dictionaries and clears Initdone, so tables
	/// parsed earlier are dropped and the getters return null until OnCallBack runs again.
	/// </summary>
	public void LoadHotUpdateConfig()
	{
		InitConfig();
		List<TextAsset> list = new List<TextAsset>();
		string name = "hotupdate_keywords";
		TextAsset item = Resources.Load(name, typeof(TextAsset)) as TextAsset;
		// The name is set before parsing because getData and this callback key the dictionaries by
		// the asset name.
		item.name = name;
		list.Add(item);
		OnLoadHotUpdateConfigCallBack(list);
	}

    public void InitConfig()
    {
        Initdone = false;

        // New dictionaries, so calling this again discards every parsed table and every recorded
        // length.
        ConfigDictionary = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
        ConfigLongthDictionary = new Dictionary<string, int>();

        // Only Chinese (generic, simplified or traditional) selects "_cn". Every other system language uses the "_en" tables.
        SystemLanguage lang = Application.systemLanguage;
        if (lang == SystemLanguage.Chinese || lang == SystemLanguage.ChineseSimplified || lang == SystemLanguage.ChineseTraditional)
        {
            CurLangKey = "_cn";
        }
        else if (lang == SystemLanguage.English)
        {
            CurLangKey = "_en";
        }
        else //扩充语言，默认英文
        {
            CurLangKey = "_en";
        }
        Log.DTag("assets", "初始化配置文件的语言:{0}", lang);
    }

    //使用ab读取配置
    public void InitAssetConfig()
    {
        // OnCallBack receives the bundle's text assets; InitConfig must already have run so the
        // dictionaries exist.
        AssetsMgr.Instance.GetAsset(OnCallBack, "config.ab");
    }

    private TextAssetLoadedCallback _textAssetLoadedCallback;
    private Predicate<TextAsset> _findTextFun;
    public void InitBadWord()
    {
        // The callback and its predicate are created once and reused on later calls.
        if (_textAssetLoadedCallback == null)
            _textAssetLoadedCallback = (List<TextAsset> list) =>
                {
                    Log.DTag("assets", "InitBadWord");
                    int index = -1;
                    if (list != null)
                    {
                        if (_findTextFun == null)
                            _findTextFun = (TextAsset item) => { return item.name == "badword"; };
                        index = list.FindIndex(_findTextFun);
                    }

                    // Needs an asset named "badword"; a null list or no match is logged and
                    // BadWord is left unchanged.
                    if (index > -1 && list != null)
                    {
                        DataMgr.Instance.BadWord = list[index].text;
                    }
                    else
                    {
                        Log.ETag("version", "txt.ab加载失败");
                    }
                };
        AssetsMgr.Instance.GetAsset(_textAssetLoadedCallback, "txt.ab");
    }

    private void OnLoadHotUpdateConfigCallBack(List<TextAsset> txts)
    {
        if (txts == null)
        {
            Log.E("No Config Data");
            return;
        }
		int line = 0;
		string key = string.Empty;
        try
        {
            // Each asset is added under its own name; Add throws on a name already present, which
            // ends the loop and is logged.
            for (int i = 0; i < txts.Count; i++)
            {
                line = i;
                Dictionary<string, Dictionary<string, string>> idata = this.getData(txts[i]);
                ConfigDictionary.Add(txts[i].name, idata);
            }
        }
        catch (Exception er)
        {
            Log.E("表:{0} 第{1}报错,{2}", key, line, er.Message);
        }
    }
    //配置加载完成之后的回调
    private void OnCallBack(List<TextAsset> txts)
    {
        if (txts == null)
        {
            Log.E( "No Config Data");
            return;
        }
        // Kept so AddTable can parse further tables on demand.
        txtAsset = txts;
		string app = "app_keywords";
		// For example, with CurLangKey "_en" this parses "app_keywords_en", the table I18N.T reads
		// from.
		string addTxt = string.Format("{0}{1}", app, CurLangKey);
        Log.DTag("assets","添加多语言表:" + addTxt);
        AddTable(addTxt);
        Initdone = true;
        UIMgr.Instance.SetLodingPlayStart(lodingState.ConfigLoadDone);
        EventSysteam.Raises_configLoadingOK();

        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(750, 1));

        // Runs last, after Initdone is set, so any getTable calls these managers make are
        // answered.
        DelayInst();
    }

    /// <summary>
    /// Returns true only when the table is found in txtAsset and newly parsed; a missing name, a
    /// name already in ConfigDictionary or a thrown exception all give false.
    /// </summary>
    bool AddTable(string tableName)
    {
        int line = 0;
        string key = string.Empty;
        try
        {
            int index = txtAsset.FindIndex((TextAsset item) => { return item.name == tableName; });
            if (index > -1)
            {
                TextAsset txt = txtAsset[index];
                if (ConfigDictionary.ContainsKey(txt.name))
                {
                    Log.ETag("assets", "初始化配置文件名称重复：{0} {1}", txt.name, ConfigDictionary.Count);
                }
                else
                {
                    Dictionary<string, Dictionary<string, string>> idata = this.getData(txt);
                    ConfigDictionary.Add(txt.name, idata);
                    return true;
                }
            }

        }
        catch (Exception er)
        {
            Log.ETag("assets", "表:{0} 第{1}报错,{2}", key, line, er.Message);
        }

        return false;
    }

    //配置加载完成初始化一些单例
    private void DelayInst()
    {
        ItemMgr.Instance.ItemMgrInst();
        reserveServiceMgr.Instance.ResSerInst();
        GuideMgr.Instance.InstLableData();
    }

    //实例化表格
    private Dictionary<string, Dictionary<string, string>> getData(TextAsset binAsset)
    {
        // Lines must end in CRLF. Because CRLF becomes '@' before splitting, an '@' inside a cell
        // also starts a new line, and a lone LF does not split.
        string[] strArray = binAsset.text.Replace("\r\n", "@").Split('@');
        string[] indexname;
        // The field names come from the second text line. A text with fewer than two lines throws
        // here, outside the try, and the exception reaches the caller.
        string[] strArray2 = strArray[1].Split(splitword[0]);
        Dictionary<string, Dictionary<string, string>> dictionary = new Dictionary<string, Dictionary<string, string>>();
        int i = 0;
        int j = 0;
        string key = string.Empty;
        try
        {
            for (i = linestart; i < strArray.Length; ++i)
            {
                indexname = strArray[i].Split(splitword[0]);
                // Blank lines are skipped but still counted in the length stored below.
                if (indexname.Length == 1 && indexname[0] == string.Empty)
                {
                    continue;
                }
                Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
                // Example: header "id,name,level" and line "101,sword,3" give row "101" mapped to
                // name "sword" and level "3". Cell 0 never becomes a field, and j and key only
                // feed the error log.
                for (int k = rowstart; k < indexname.Length; ++k)
                {
                    j = indexname.Length;
                    key = strArray[i];
                    // If a data row has more cells than the header has field names, the extra
                    // cells are logged and skipped.
                    if (k >= strArray2.Length)
                    {
                        Log.E("indexname的长度为{0},J的值为{1}", strArray2.Length, k);
                    }
                    else if (dictionary2.ContainsKey(strArray2[k]))
                    {
                        Log.E("表字段名重复 ！[ConfigMgr. getData] {0} {1}", binAsset.name, strArray2[k]);
                    }
                    else
                    {
                        dictionary2.Add(strArray2[k], indexname[k]);
                    }
                }
                // A repeated row id keeps the first row and logs the repeat.
                if (dictionary.ContainsKey(indexname[0]))
                {
                    Log.E("[Key Repeat Error!!ConfigMgr. getData] {0} {1}", binAsset.name, indexname[0]);
                }
                else
                {
                    dictionary.Add(indexname[0], dictionary2);
                }
            }
            // Counts the entries after the three preamble lines minus one trailing empty entry.
            // For example, 3 preamble lines, 3 rows and a final CRLF give 7 entries and a length
            // of 3.
            ConfigLongthDictionary.Add(binAsset.name, strArray.Length - (linestart + 1));

        }
        catch (Exception)
        {
            // On a failure the rows parsed so far are still returned; the reported line is 1-based
            // and j is the cell count of that line.
            Log.E("表{0}第{1}行第{2}列报错!",binAsset.name,i+1,j);
        }
        return dictionary;
    }

    //指定到文件
    public Dictionary<string, Dictionary<string, string>> getTable(string tablename)
    {
        if (!Initdone)
        {
            return null;
        }

        Dictionary<string, Dictionary<string, string>> ret;
        ConfigDictionary.TryGetValue(tablename, out ret);
        if (ret != null && ret.Count > 0)
        {
            return ret;
        }
        else
        {
            bool reslut = AddTable(tablename);
            if (reslut)
            {
                ConfigDictionary.TryGetValue(tablename, out ret);
                if (ret != null && ret.Count > 0)
                {
                    return ret;
                }
            }
            else
            {
                Log.E("[ConfigMgr] {0} load Error", tablename);
            }
        }
        return null;
    }

    //获取关键字key
    public List<int> get_All_key(string tablename)
    {
        if (Initdone == false)
        {
            return null;
        }
  
        List<int> keyList = new List<int>();
  
        Dictionary<string, Dictionary<string, string>> ret;
        ConfigDictionary.TryGetValue(tablename, out ret);
        if (ret != null && ret.Count > 0)
        {
            foreach (string key in ret.Keys)
            {
                keyList.Add(Int32.Parse(key));
            }
    
            return keyList;
        }
        else
        {
            bool reslut = AddTable(tablename);
            if (reslut)
            {
                ConfigDictionary.TryGetValue(tablename, out ret);
                if (ret != null && ret.Count > 0)
                {
                    foreach (string key in ret.Keys)
                    {
                        keyList.Add(Int32.Parse(key));
                    }
    
                    return keyList;
                }
            }
            else
            {
				Log.ETag("config", "{0} cant find", tablename);
            }       
        }
  
        return null; 
    }

    //指定文件中数据数量
    public int getTableLength(string tablename)
    {
        if (!Initdone)
        {
            return -1;
        }
        if (ConfigLongthDictionary.ContainsKey(tablename))
        {
            return ConfigLongthDictionary[tablename];
        }
        else
        {
            return 0;
        }
    }

    //根据关键字读取指定表格的一行
    public Dictionary<string, string> getLine(int id, string tablename)
    {
        return getLine(id.ToString(), tablename);
    }

    /// <summary>
    /// Loads the table on demand through getTable; an unknown id is logged at debug level and gives
    /// null.
    /// </summary>
    public Dictionary<string, string> getLine(string id, string tablename)
    {
        if (!Initdone)
        {
            return null;
        }

        Dictionary<string, Dictionary<string, string>> ret = getTable(tablename);

        if (ret != null && ret.Count > 0)
        {
            if (ret.ContainsKey(id))
            {
                return ret[id];
            }
            else
            {
                Log.D("{0}  {1}", id, tablename);
                return null;
            }
        }
        return null;
    }

    //读取某行某列相应的数据
	public string getValue(int id, string keyname, string tablename) { return getValue(id.ToString(), keyname, tablename);}
	public string getValue(uint id, string keyname, string tablename) { return getValue(id.ToString(), keyname, tablename);}
    /// <summary>
    /// Returns string.Empty, not null, when not ready or when the table, row or field is missing;
    /// the int and uint overloads always log the miss.
    /// </summary>
    public string getValue(string id, string keyname, string tablename, bool showError = true)
    {
		string v = string.Empty;
        if (!Initdone)
        {
            Log.ETag("cfg", "csv表还未初始化完毕");
			return v;
        }

        Dictionary<string, Dictionary<string, string>> ret = getTable(tablename);
        if (ret != null && ret.Count > 0 && ret.ContainsKey(id))
        {
            Dictionary<string, string> data = ret[id];
            if (data.ContainsKey(keyname))
            {
                return data[keyname];
            }
        }
		if (showError) {
			Log.ETag("cfg", "找不到相应的记录,表名:{0},Id:{1},字段:{2}", tablename, id, keyname);
		}
		return v;
    }

    //得到每秒采集数
    public float GetResCollectSpeed(int rType, int level)
    {
        Dictionary<string, string> line = new Dictionary<string, string>();
        string type = rType.ToString();
        string lv = level.ToString();
        string type_100 = string.Empty;
        string level_100 = string.Empty;
        string id_100 = string.Empty;

        Dictionary<string, Dictionary<string, string>> ret = getTable("map_gather_point");

        if (ret != null)
        {
            foreach (string i in ret.Keys)
            {
                line = ret[i];
                type_100 = line["type"];
                level_100 = line["level"];

                if (type_100 != string.Empty && level_100 != string.Empty && type.Equals(type_100) && lv.Equals(level_100))
                {
                    id_100 = line["gather_speed"];
                    break;
                }
            }
        }

        float speed = 0f;
        if (id_100 != string.Empty)
        {
            speed = Convert.ToSingle(id_100);
        }

        return speed;
    }

    /// <summary>
    /// 通过building的建筑等级查看是什么类型的建筑
    /// </summary>
    /// <returns></returns>
    public BuildingType GetBuildType(int buildId)
    {
        // A missing row makes getValue return an empty string, which int.Parse rejects with a
        // FormatException.
        int value = int.Parse(getValue(buildId, "buildingtype", "city_building"));
        BuildingType ret = (BuildingType)value;
        return ret;
    }

    /// <summary>
    /// 根据建筑类型获得建筑的中文名称
    /// </summary>
    /// <returns>The build name.</returns>
    /// <param name="btype">Btype.</param>
    public string GetBuildName(BuildingType btype){
        // Compares buildingtype with the enum's numeric value as text and translates the key_name
        // of the first match in enumeration order, or returns an empty string. If getTable returns
        // null, the list constructor throws, so config must be loaded.
        Dictionary<string, Dictionary<string, string>> dataTable = getTable("city_building");
        Dictionary<string,string> tmpData = null;
        List<string> keylist = new List<string>(dataTable.Keys);
        string btypeName = string.Empty;
        for(int i=0;i<keylist.Count;i++)
        {
            tmpData = dataTable[keylist[i]];
            if(tmpData["buildingtype"] == ((int)btype).ToString())
            {
                btypeName = I18N.T(tmpData["key_name"]);
                break;
            }
        }
        
        return btypeName;
    }

    /// <summary>
    /// 根据建筑类型获取建筑的最高级别
    /// </summary>
    /// <returns>The build max lv.</returns>
    /// <param name="btype">Btype.</param>
    public int GetBuildMaxLv(BuildingType btype)
    {
        // Keeps the highest level among rows of the given type; for example, levels 1, 5 and 3
        // give 5, and no matching row gives 0.
        int maxLv =0;
        Dictionary<string, Dictionary<string, string>> dataTable = getTable("city_building");
        Dictionary<string,string> tmpData = null;
        List<string> keylist = new List<string>(dataTable.Keys);
        for(int i=0;i<keylist.Count;i++)
        {
            tmpData = dataTable[keylist[i]];
            if(tmpData["buildingtype"] == ((int)btype).ToString() &&
                int.Parse(tmpData["level"]) > maxLv)
            {
                maxLv = int.Parse(tmpData["level"]);
            }
        }
        
        return maxLv;
    }

    /// <summary>
    /// The fresh instance has null dictionaries and Initdone false, so InitConfig and the load must
    /// run again; this object itself is not changed.
    /// </summary>
    public void ResetData()
    {
        m_Instance = null;
        m_Instance = new ConfigMgr();
    }

}
