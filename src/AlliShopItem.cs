/*
 * MonoBehaviour with empty Start and Update hooks; it does nothing at runtime.
 */
using UnityEngine;

public class AlliShopItem : MonoBehaviour 
{
    void Start()
    {

    }

    void Update()
    {

    }
}
