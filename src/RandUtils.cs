using System;
using UnityEngine;

/// <summary>
/// 随机工具
/// </summary>
public class RandUtils
{
    public static void Initialize()
    {
        // The seed is seconds since midnight, so two calls within the same second give the same
        // sequence.
        UnityEngine.Random.seed = (int)DateTime.Now.TimeOfDay.TotalSeconds;
    }

    /// <summary>
    /// 获取一个随机数
    /// </summary>
    /// <returns>一个随机数，范围 1-9999</returns>
    public static int Rand()
    {
        // The integer Range excludes the maximum, so results run from 1 to 9999.
        return UnityEngine.Random.Range(1, 10000);
    }

    /// <summary>
    /// 获取一个 Min - Max 范围的随机数（注：不包括Max）
    /// </summary>
    /// <param name="Max">最大值</param>
    /// <returns>一个 Min - Max 范围的随机数</returns>
    public static int Rand(int Min, int Max)
    {
        return UnityEngine.Random.Range(Min, Max);
    }
}
