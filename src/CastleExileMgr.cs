/*
 * Shows a ruined-city sprite at a kingdom map cell, then after eight seconds clears that cell: any
 * fire effect on it, its building, and its alliance value.
 */
using UnityEngine;

public class CastleExileMgr : MonoBehaviour
{

    int xpos = 0;

    int ypos = 0;

    public void Init(int x, int y)
    {
        xpos = x;

        ypos = y;

        UISprite m_sprite = transform.FindChild("sprite").GetComponent<UISprite>();

        m_sprite.spriteName = "City_Ruins";

        m_sprite.gameObject.SetActive(true);

        // The method is invoked by name, and Delete_Castle reads the coordinates stored above when
        // it fires.
        Invoke("Delete_Castle", 8.0f);
    }

    void Delete_Castle()
    {

        Vctor2 _key = new Vctor2(xpos, ypos);

        if (KindomSceneMgr.Instance.m_Kland_Dic.ContainsKey(_key) && KindomSceneMgr.Instance.m_Kland_Dic[_key] != null && KindomSceneMgr.Instance.m_Kland_Dic[_key].m_Fire_Effect != null)
        {
            KindomSceneMgr.Instance.m_Kland_Dic[_key].Delete_Fire_Now();
            
        }

        KindomSceneMgr.Instance.RemoveKingDomBuild(xpos, ypos);

        KindomSceneMgr.Instance.Set_Land_To_Alliance(xpos, ypos, 0);
    }
}
