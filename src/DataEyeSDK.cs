/*
 * Unity component that tells DCAgent the process is exiting when destroyed.
 */
using UnityEngine;
public class DataEyeSDK : MonoBehaviour
{
    protected void Awake()
    {

    }
    protected void OnDestroy()
    {
        DCAgent.onKillProcessOrExit();
    }
}
