/*
 * Holds static data for the gold gift list: the privilege table used to find the gold needed for
 * the next privilege level, and the package background prefabs shared by the cards. The privilege
 * table is read lazily on first use and then kept. LoadPackages fills the prefab cache once, and
 * later calls run the callback at once until Release empties the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class ChargeGiftListMsg
{
    private static Dictionary<string, Dictionary<string, string>> _privilegeData;
    internal static Dictionary<string, GameObject> _packages;

    internal static int GetTotalNeedPrivilegeExp()
    {
        if (_privilegeData == null)
        {
            _privilegeData = ConfigMgr.Instance.getTable("gold_privilege");
        }

        // Level keys are compared as numbers, so "10" sorts above "9" whatever the number of
        // digits.
        UInt32 maxLevel = ChargeGiftListMsg.GetMaxPrivilegeLevel();
        // At the top level, the current level's own requirement is returned; otherwise the next
        // level's is returned, so privilege 3 reads row "4".
        if (DataMgr.Instance.UserData.Privilege == maxLevel)
        {
            return int.Parse(_privilegeData["" + maxLevel]["gold"]);
        }

        return int.Parse(_privilegeData["" + (DataMgr.Instance.UserData.Privilege + 1)]["gold"]);
    }

    internal static UInt32 GetMaxPrivilegeLevel()
    {
        if (_privilegeData == null)
        {
            _privilegeData = ConfigMgr.Instance.getTable("gold_privilege");
        }

        // Max throws if the table is empty, and uint.Parse throws on any non-numeric key.
        return _privilegeData.Keys.Select(k => uint.Parse(k)).Max();
    }

    public static void Release()
    {
        if (_packages != null)
        {
            _packages.Clear();
        }
        // Setting the cache to null makes the next LoadPackages load the assets again.
        _packages = null;
    }

    public static IEnumerator LoadPackages(System.Action action)
    {
        if(_packages != null && _packages.Count > 0)
        {
            if (action != null)
            {
                action();
            }
            yield break;
        }
        List<string> packages = new List<string>();
        var table = ConfigMgr.Instance.getTable("gold_package");
        // Collects each distinct bg value once, even when several packages share a background.
        foreach (var key in table.Keys)
        {
            var record = table[key];
            if (packages.Contains(record["bg"]))
            {
                continue;
            }

            packages.Add(record["bg"]);
        }
        AssetsMgr.Instance.GetAsset(delegate(List<GameObject> gos)
        {
            // The cache is filled and the action called only when every requested asset has come
            // back; otherwise neither happens. Objects are keyed by their GameObject name, and Add
            // throws if two share a name.
            if (gos.Count == packages.Count)
            {
                _packages = new Dictionary<string, GameObject>();
                for (int i = 0, imax = gos.Count; i < imax; i++)
                {
                    UIUsefulTool.SetGridChild(gos[i], UIMgr.Instance.Root, false);
                    _packages.Add(gos[i].name, gos[i]);
                }
                if (action != null)
                {
                    action();
                }
            }
        }, "ui.ab", packages.ToArray());
    }
}
