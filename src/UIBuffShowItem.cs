using UnityEngine;

/// <summary>
/// One buff in the buff bar of the magic screen: its icon and the time it has left, counted down
/// from the moment the buff list was received (gameRunTime). Green for a buff, red for a debuff;
/// the item hides itself when the time is up.
/// </summary>
public class UIBuffShowItem : MonoBehaviour
{
    private int m_left_time;
    private float m_gameRunTime;
    private bool m_isDebuff;
    private UILabel m_lbl_time;

    public void Init(uint buff_id, int left_time, int total_time, float gameRunTime, bool isDebuff)
    {
        m_left_time = left_time;
        m_gameRunTime = gameRunTime;
        m_isDebuff = isDebuff;

        UIUsefulTool.Set_Magic_Buff_Icon(transform, buff_id);
        m_lbl_time = transform.FindChild("lbl_time").GetComponent<UILabel>();
        UpdateTime();
        InvokeRepeating("UpdateTime", 1f, 1f);
    }

    private void UpdateTime()
    {
        int left = m_left_time - (int)(Time.time - m_gameRunTime);
        if (left <= 0)
        {
            CancelInvoke("UpdateTime");
            gameObject.SetActive(false);
            return;
        }
        m_lbl_time.text = string.Format("[{0}]{1}[-]", m_isDebuff ? "FF2200" : "00F600", UIUsefulTool.FormatTimeStr(left));
    }
}
