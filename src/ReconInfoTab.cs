/*
 * Sets the text of one tab title label.
 */
using UnityEngine;

public class ReconInfoTab : MonoBehaviour
{
    public UILabel TabTitleLable;

    public void ShowTabtitle(string Str)
    {
        TabTitleLable.text = Str;
    }
}
