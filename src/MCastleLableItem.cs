/*
 * Places a head label over a map object and fills in its level, and for castles its name too. Both
 * init methods set the position from the given object's parent in x and z at a fixed height, tilt
 * the label 80 degrees and scale it up, then look up the child labels again on every call.
 */
using UnityEngine;

/// <summary>
/// 城堡头顶标签，包含名字+lv
/// </summary>
public class MCastleLableItem : MonoBehaviour {

    UILabel m_lv;
    UILabel m_Name;
    private readonly string UIAssetName = "xxx";
    public void InitCastle(string name ,int lv ,GameObject go)
    {
        transform.position = new Vector3(go.transform.parent.position.x, 1.6936624f, go.transform.parent.position.z);
        transform.localRotation = Quaternion.Euler(80, 0, 0);
        transform.localScale = new Vector3(15, 15, 1);
        m_lv = transform.FindChild("Lv").GetComponent<UILabel>();
        m_Name = transform.FindChild("LName").GetComponent<UILabel>();
        m_lv.text = lv.ToString();
        m_Name.text = name;
    }

    /// <summary>
    /// Sets only the level. The name label is neither looked up nor changed, so "LName" does not
    /// have to exist under this label.
    /// </summary>
    public void InitNongTian( int lv ,GameObject go)
    {
        transform.position = new Vector3(go.transform.parent.position.x, 1.6936624f, go.transform.parent.position.z);
        transform.localRotation = Quaternion.Euler(80, 0, 0);
        transform.localScale = new Vector3(15, 15, 1);
        m_lv = transform.FindChild("Lv").GetComponent<UILabel>();
        m_lv.text = lv.ToString();
    }
}
