/*
 * Holds the NGUI widget references for one banner entry: title, description, countdown and
 * picture.
 */
using UnityEngine;

public class UIActivityBannerItem : MonoBehaviour
{
    public UILabel lblname;
    public UILabel desc;
    public UILabel time;
    public UISprite sprItem;

}
