/*
 * References to a list row's icon, frame, name and count widgets.
 */
using UnityEngine;

public class UISubItem : MonoBehaviour 
{
    public UISprite itemIcon;
    public UISprite itemIconBox;
    public UILabel ItenName;
    public UILabel Num;
}
