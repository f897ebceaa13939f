using UnityEngine;

/// <summary>
/// A magic card of UIMagicPlay that can be dragged. Pressed, it shows its info; let go at or above
/// the drop area (DesCard) it is cast on the selected point when its play type allows it, and is
/// hidden until the result comes (UIMagicPlay.ResetShow shows it again on failure); otherwise it
/// goes back to its place through Magic_Idle.
/// </summary>
public class UICardsDragItem : UICardsItem
{
    private Transform m_DesArea;

    public void Init(MagicCard info, Transform desArea)
    {
        Init(info);
        m_DesArea = desArea;
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            iTween.Stop(gameObject);
            EventMgr.Instance.DispatchEvent<MagicCard>(new CoreEvent<MagicCard>(ECoreEventType.Event_Magic_Show_Toast, m_info));
            return;
        }
        // A card with id 0 hides the info panel.
        EventMgr.Instance.DispatchEvent<MagicCard>(new CoreEvent<MagicCard>(ECoreEventType.Event_Magic_Show_Toast, new MagicCard()));
        if (transform.position.y >= m_DesArea.position.y && CanPlay())
        {
            NetMgr.Instance.UINetMagicMsg.Skill_release_Request(m_info.id, DataMgr.CCastleGuid, DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY);
            gameObject.SetActive(false);
        }
        else
        {
            EventMgr.Instance.DispatchEvent<uint>(new CoreEvent<uint>(ECoreEventType.Magic_Idle, m_info.id));
        }
    }

    private void OnDrag(Vector2 delta)
    {
        transform.localPosition += new Vector3(delta.x, delta.y, 0f);
    }

    // A weak or ineffective cast is still allowed (the info panel warns of it).
    private bool CanPlay()
    {
        return m_info.magicplay_Type == Magic_play_type.normal
            || m_info.magicplay_Type == Magic_play_type.magic_Weak
            || m_info.magicplay_Type == Magic_play_type.no_Effect;
    }

    /// <summary>
    /// Back to the resting look that UIMagicPlay.UpdateShow gives a dealt card.
    /// </summary>
    public void Set_Show_Effect_Static()
    {
        Transform highBox = transform.FindChild("HighBox");
        if (highBox)
        {
            highBox.gameObject.SetActive(true);
            highBox.FindChild("Sprite2").gameObject.SetActive(true);
        }
    }
}
