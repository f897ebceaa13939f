/*
 * One city entry whose rename button raises EventSysteam.Raise_CityOpen_CityReName with the name
 * and id stored by SetInfo; before SetInfo runs it sends an empty name and id 0.
 */
using UnityEngine;


public class CityViewItem : MonoBehaviour
{
    uint CityID;
    public GameObject ReNameButton;
    string CityName = string.Empty;
    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(ReNameButton).onClick = ReNameButtonFunc;
    }

    void ReNameButtonFunc(GameObject ob)
    {
        EventSysteam.Raise_CityOpen_CityReName(CityName, CityID);
    }

    public void SetInfo(string m_cityName, uint m_CityID)
    {
        CityName = m_cityName;
        CityID = m_CityID;
    }
}
