using UnityEngine;

/// <summary>
/// Icon of a material in a mail: the child named after the material's sprite kind gets the
/// table's icon, and its "Box" child the rarity frame.
/// </summary>
public class UIMaterialIcon : MonoBehaviour
{
    public void Init_Icon(Materialitem _info)
    {
        string id = _info.Matial_id.ToString();
        transform.FindChild(_info.sprite_name).GetComponent<UISprite>().spriteName = ConfigMgr.Instance.getValue(id, "icon", _info.table_name);
        transform.FindChild(_info.sprite_name + "/Box").GetComponent<UISprite>().spriteName = ConfigMgr.Instance.getValue(id, "rare", _info.table_name).GetQ();
    }
}
