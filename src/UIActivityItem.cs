/*
 * Holds the NGUI widget references for one activity list entry, including its red tip marker.
 */
using UnityEngine;

public class UIActivityItem : MonoBehaviour
{

    public UILabel lblname;
    public UILabel time;
    public Transform redTips;
    public UISprite sprItem;
    public UISprite ico;
}
