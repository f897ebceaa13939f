/*
 * Static helpers that turn strings or bytes into an MD5 hex digest, into dash-separated hex, or
 * into Base64 and back.
 */
using System.Text;
using System.Security.Cryptography;

public class MD5Util
{

    /// <summary>
    /// 计算字符串的MD5值，返回32位小写十六进制字符串
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string Encode(string input)
    {
        MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
        //将输入值进行编码
        byte[] bt = Encoding.UTF8.GetBytes(input);

        // UTF-8 is fixed here, so the digest matches other systems hashing the same text as UTF-8.
        byte[] hash = x.ComputeHash(bt);
        //循环输出
        StringBuilder str = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            //按16进制转换
            str.Append(hash[i].ToString("X2"));
        }
        //输出小写字符串
        return str.ToString().ToLower();
    }

    //byte类型数据的MD5值
    public static string Encode(byte[] inputBytes)
    {
        MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
        byte[] hash = x.ComputeHash(inputBytes);
        //循环输出
        StringBuilder str = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            //按16进制转换
            str.Append(hash[i].ToString("X2"));//"X2"表示不足两位时补0
        }
        //输出小写字符串
        return str.ToString().ToLower();
    }

    /// <summary>
    /// 16进制编码
    /// </summary>
    /// <param name="s"></param>
    /// <param name="encoding"></param>
    /// <returns></returns>
    public static string HEX(string s, Encoding encoding)
    {
        StringBuilder str = new StringBuilder();
        byte[] bytes = encoding.GetBytes(s);
        // "{0:X}" has no padding, so byte 0x0A gives "A" and bytes 0x0A 0xFF give "A-FF"; the
        // trailing dash is cut by the range below.
        foreach (byte b in bytes)
            str.Append(string.Format("{0:X}-", b));
        // Needs at least one byte: with an empty input the length is -1 and ToString throws
        // ArgumentOutOfRangeException.
        return str.ToString(0, str.Length - 1);
    }


    /// <summary>
    /// 16进制编码
    /// </summary>
    /// <param name="ss"></param>
    /// <returns></returns>
    public static string HEX(byte[] ss)
    {
        StringBuilder str = new StringBuilder();
        // Same format as the string overload, with the same need for a non-empty array.
        foreach (byte b in ss)
            str.Append(string.Format("{0:X}-", b));
        return str.ToString(0, str.Length - 1);
    }

    /// <summary>
    /// Base64编码
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string Base64(string str)
    {
        // Uses Encoding.Default; FromBase64 decodes with the same encoding, so the pair
        // round-trips only text that encoding can represent.
        byte[] b = Encoding.Default.GetBytes(str);
        return System.Convert.ToBase64String(b);
    }

    /// <summary>
    /// Base64解码
    /// </summary>
    /// <param name="base64"></param>
    /// <returns></returns>
    public static string FromBase64(string base64)
    {
        // Throws FormatException when the input is not valid Base64.
        byte[] b = System.Convert.FromBase64String(base64);
        return Encoding.Default.GetString(b);
    }

}
