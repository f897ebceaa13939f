/*
 * Translates text through a remote HTTP translation service and reports the result through a
 * callback. Translation runs InternalTranslate as a coroutine on UIMgr.Instance, so that object
 * must exist and be active. The coroutine chooses the target language from ConfigMgr.CurLangKey
 * and signs the request with an MD5 hex digest of app id, query, salt and key. It then fetches the
 * URL and parses the JSON reply. The first translated string and a localized label for the
 * detected source language go to onFinished, while errors go to onError, which Translation passes
 * as null.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class TranslationApi
{
    private const string AppId = "YOUR_APP_ID";

    private const string Password = "YOUR_SECRET_KEY";

    private const string Url = "http://api.fanyi.baidu.com/api/trans/vip/translate?q={0}&from={1}&to={2}&appid={3}&salt={4}&sign={5}";

    public static void Translation(string source, Action<string, string> onFinished)
    {
        UIMgr.Instance.StartCoroutine(InternalTranslate(source, onFinished, null));
    }

    /// <summary>
    /// Maps the detected source language to a localized label. The four Chinese variants share
    /// translation_4, and en and fra have their own keys. Any other language returns an empty
    /// string without formatting; a non-empty key is localized and inserted into the translation_3
    /// template.
    /// </summary>
    static string GetTag(Language lan)
    {
        string key = string.Empty;

        switch (lan)
        {
            case Language.zh:
            case Language.cht:
            case Language.yue:
            case Language.wyw:
                key = "translation_4";
                break;
            case Language.en:
                key = "translation_5";
                break;
            default:
                key = string.Empty;
                break;
            case Language.fra:
                key = "translation_6";
                break;
        }

        if (string.IsNullOrEmpty(key))
        {
            return key;
        }
        string str = I18N.T("translation_3");
        key = string.Format(str, I18N.T(key));
        return key;
    }



    /// <summary>
    /// 走参数的方式
    /// </summary>
    /// <returns>The coroutine.</returns>
    /// <param name="q">Q.</param>
    private static IEnumerator InternalTranslate(string q, Action<string, string> onFinished, Action<string> onError)
    {
        //源语言，--自动识别
        string languageFrom = "auto";
        // Keys not listed leave lan empty, so the target parameter is sent blank; _jp, _ko, _ru
        // and _tr all fall back to English.
        string lan = string.Empty;

        switch (ConfigMgr.CurLangKey)
        {
            case "_cn":
                lan = Language.zh.ToString();
                break;
            case "_hk":
            case "_tw":
                lan = Language.cht.ToString();
                break;
            case "_jp":
            case "_ko":
            case "_ru":
            case "_tr":
            case "_en":
                lan = Language.en.ToString();
                break;
        }

        //目标语言
        string languageTo = lan.ToLower();
        //盐值
        string randomNum = DateTime.Now.Millisecond.ToString();
        //拼接源串发起申请对源串进行校验的字符串是: appid+q+salt+密钥的MD5值
        string md5Sign = Sign(AppId + q + randomNum + Password);

        // The query is URL-escaped in the URL but signed unescaped; the salt is only the current
        // millisecond, 0 to 999.
        string url = string.Format(Url, WWW.EscapeURL(q, Encoding.UTF8), languageFrom, languageTo, AppId, randomNum, md5Sign);

        WWW www = new WWW(url);
        yield return www;
        // Yielding the WWW normally finishes the request; otherwise this waits one frame at a
        // time.
        while (!www.isDone)
        {
            yield return 1;
        }

        if (string.IsNullOrEmpty(www.error))
        {
            //json串如下：
            //{
            //"from": "en",
            //"to": "zh",
            //"trans_result": [
            //        {
            //        "src": "what's your name",
            //        "dst": "\u4f60\u53eb\u4ec0\u4e48\u540d\u5b57"
            //        }
            //    ]
            //}
            var res = JsonMapper.ToObject(www.text);
            if (res.Contains("error_code"))
            {
                if (onError != null)
                {
                    onError(res["error_msg"].ToString());
                }
            }
            else if (res.Contains("trans_result"))
            {
                // Enum.Parse throws if the reported source code is not a Language member, which
                // ends the coroutine.
                Language from = (Language)Enum.Parse(typeof(Language), res["from"].ToString());
                res = res["trans_result"];
                // Only the first trans_result entry is used; an empty array or a missing dst falls
                // through to the no result error.
                if (res.Count > 0)
                {
                    res = res[0];
                    if (res.Contains("dst"))
                    {
                        if (onFinished != null)
                        {
                            onFinished(res["dst"].ToString(), GetTag(from));
                        }

                        yield break;
                    }
                }

                if (onError != null)
                {
                    onError("no result");
                }
            }
        }
        else
        {
            if (onError != null)
            {
                onError(www.error);
            }
        }
    }

    /// <summary>
    /// MD5加密
    /// </summary>
    /// <param name="input">The input.</param>
    /// <returns>The sign.</returns>
    private static string Sign(string input)
    {
        if (input == null)
        {
            return null;
        }
        MD5 md5 = MD5.Create();
        var data = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
        StringBuilder sb = new StringBuilder();
        // Each hash byte becomes two lowercase hex digits, so the 16-byte digest gives a
        // 32-character signature.
        for (var i = 0; i < data.Length; i++)
        {
            sb.Append(data[i].ToString("x2"));
        }
        return sb.ToString();
    }
}
