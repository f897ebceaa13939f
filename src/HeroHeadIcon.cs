/*
 * Keeps one hero head icon marked as selected: clicking an icon raises the shared
 * HeroHeadIconOnClick event with its HeroID, and every subscribed icon then shows its IconSide
 * only when that ID matches its own.
 */
using UnityEngine;
using DG.Tweening;

public class HeroHeadIcon : MonoBehaviour
{
    public uint HeroID;
    public UISprite IconSide;
    void Awake()
    {
        IconSide.gameObject.SetActive(false);
        EventSysteam.HeroHeadIconOnClick += HeroHeadIconOnClickFunc;
    }
    public void OnDestroy()
    {
        EventSysteam.HeroHeadIconOnClick -= HeroHeadIconOnClickFunc;
    }

    void HeroHeadIconOnClickFunc (uint id)
    {
		if (id == HeroID)
        {
            Debug.Log("HeroID="+HeroID);
            IconSide.gameObject.SetActive(true);
        }
        else
        {
            IconSide.gameObject.SetActive(false);
        }
    }

    void OnClick()
    {
        EventSysteam.RaiseHeroHeadIconOnClick(HeroID);
        Debug.Log("OnClick HeroID=" + HeroID);
    }

}
