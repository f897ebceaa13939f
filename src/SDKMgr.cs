/*
 * On Awake, attaches the DataEyeSDK and OneSDK components to its own object; both static push
 * flags start false.
 */
using UnityEngine;

public class SDKMgr : MonoBehaviour
{
    internal static bool CanUsePush = false;
    internal static bool PushEnable = false;
    void Awake()
    {
        gameObject.AddComponent<DataEyeSDK>();
        gameObject.AddComponent<OneSDK>();
    }

}
