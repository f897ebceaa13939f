/*
 * Spawns the stone or arrow effect for the AloneModel on this object's parent: the prefab name and
 * position come from that AloneModel, and the folder comes from MarchMgr.Instance.EffectPath. The
 * effect becomes a sibling of this object, placed at EffectParent's local position with unit scale
 * and identity rotation. The parent must carry an AloneModel.
 */
using UnityEngine;

public class EffEvent : MonoBehaviour
{
    void launchFunc()
    {
        var effectobj = GameObject.Instantiate(
            Resources.Load(MarchMgr.Instance.EffectPath + transform.parent.GetComponent<AloneModel>().Stone_EffectName)) as GameObject;

        {
            effectobj.transform.parent = transform.parent.transform;
            effectobj.transform.localPosition = transform.parent.GetComponent<AloneModel>().EffectParent.localPosition;
            effectobj.transform.localScale = Vector3.one;
            effectobj.transform.localRotation = new Quaternion();
        }
    }

    void ArrowShoot()//发射箭
    {
        var effectobj = GameObject.Instantiate(
            Resources.Load(MarchMgr.Instance.EffectPath + transform.parent.GetComponent<AloneModel>().Arrow_EffectName)) as GameObject;

        {
            effectobj.transform.parent = transform.parent.transform;
            effectobj.transform.localPosition = transform.parent.GetComponent<AloneModel>().EffectParent.localPosition;
            effectobj.transform.localScale = Vector3.one;
            effectobj.transform.localRotation = new Quaternion();
        }
    }
}
