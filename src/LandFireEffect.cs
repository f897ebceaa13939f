using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fire on the city wall land after the own castle was attacked. It burns for the seconds left of
/// the castle's fire window (UserCastleInfo.LeftFireTime) and then goes out.
/// </summary>
public class LandFireEffect
{
    private const string FireEffectName = "FX_Burning";

    private Transform _land;
    private GameObject _fire;
    private int _leftFireTime;
    private bool _disposed;

    public LandFireEffect(Transform land)
    {
        _land = land;
    }

    /// <summary>
    /// Fire for what is left of the current castle's fire window; nothing when it is over.
    /// </summary>
    public void CreateFire()
    {
        UserCastleInfo info = DataMgr.Instance.GetCurCastleInfo();
        if (info != null)
        {
            CreateFire(info.LeftFireTime);
        }
    }

    public void CreateFire(int leftFireTime)
    {
        if (_disposed || leftFireTime <= 0)
        {
            return;
        }
        _leftFireTime = leftFireTime;
        AssetsMgr.Instance.GetAsset(OnLoadFire, "kingdomprefabs.ab", FireEffectName);
    }

    private void OnLoadFire(List<GameObject> gos)
    {
        if (_disposed || _land == null || gos.Count == 0)
        {
            return;
        }
        RemoveFire();
        _fire = Object.Instantiate(gos[0]) as GameObject;
        _fire.name = FireEffectName;
        _fire.SetGridChild(_land, true);
        Object.Destroy(_fire, _leftFireTime);
    }

    private void RemoveFire()
    {
        if (_fire != null)
        {
            Object.Destroy(_fire);
            _fire = null;
        }
    }

    public void Dispose()
    {
        _disposed = true;
        RemoveFire();
    }
}
