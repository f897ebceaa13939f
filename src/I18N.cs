/*
 * Looks up display text by key in the language keyword table chosen by ConfigMgr.CurLangKey,
 * caches each result, and fills "{{name}}" placeholders from a dictionary. F builds one
 * '|'-separated string of filtered words from the shielding table and keeps it for later calls.
 */
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class I18N
{
	const string AppKey = "app_keywords";
	const string FilterKey = "shielding_words_1";

	private static string m_tableName = string.Empty ;
	private static string result = string.Empty ;

    private static readonly Dictionary<string, string> dic = new Dictionary<string, string>();

    private static Regex regex = new Regex(@"\{\{(\w+?)\}\}");

	/// <summary>
	/// Appends the language suffix, so "app_keywords" with "_cn" gives "app_keywords_cn".
	/// </summary>
	private static string TableName(string key)
	{
		return m_tableName = string.Format("{1}{0}",ConfigMgr.CurLangKey,key);
	}


	/// <summary>
	/// Falls back to the key itself when no text is found, including before config is ready, and
	/// that fallback is cached as well, so later calls do not look again. In found text, '^' and
	/// '&amp;' become commas and '|' a CRLF, so "a^b|c" gives "a,b" and then "c" on a new line.
	/// </summary>
	public static string T (string key)
	{
		if(dic.ContainsKey(key))
		{
			return dic[key];
		}
		string result = key;

        if (ConfigMgr.Instance != null)
        {
            string s = ConfigMgr.Instance.getValue(key, "info", TableName(AppKey));
            if (s != null && s != string.Empty)
            {
                result = s.Replace("^", ",");
                result = result.Replace("&", ",");
                result = result.Replace("|", "\r\n");
            }
            else
            {
                Log.W("[ I18N.T ]ConfigMgr.cant find the key keyword in null!!!");
            }
        }
		
        dic[key] = result;
		return result;
	}

    public static string T(string key, Dictionary<string, object> values)
    {
        string ret = T(key);
        // Placeholders are detected and replaced in the translated text. Unknown names
        // are left as "{{name}}".
        if (ret.Contains("{{")&&ret.Contains("}}")&&regex.IsMatch(ret))
        {
            // Example: "Hi {{n}}" with n = 3 gives "Hi 3"; a name is a lazy run of word
            // characters.
            ret = regex.Replace(ret, me =>
            { 
                if (!values.ContainsKey(me.Groups[1].Value))
                {
                    return me.Groups[0].Value;
                }
                return values[me.Groups[1].Value].ToString();
            });
        }
        return ret;
    }

    //屏蔽词汇
    public static string F()
    {

        // Built once into the static result; while the table can't be found it stays empty and the
        // next call tries again. Each word is followed by '|', with '^' turned into ',' and '&'
        // into '@'.
        if (string.IsNullOrEmpty(result) && ConfigMgr.Instance != null)
        {
            List<int> keyList = ConfigMgr.Instance.get_All_key(TableName(FilterKey));

            if (keyList != null)
            {
                int count = keyList.Count;
                for (int i = 0; i < count; i++)
                {
                    result = result.Insert(result.Length, string.Format("{0}|", ConfigMgr.Instance.getValue(keyList[i], "shielding_words", TableName(FilterKey)).Replace("^", ",").Replace("&", "@")));
                }
            }
            else
            {
                Log.W("[ I18N.F ]ConfigMgr.cant find the key keyword in null!!!");
            }
        }
        return result;
    }
}
