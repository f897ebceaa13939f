using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spell picker of the story. Like the story's magic card, each card is found by its background
/// sprite named "1", whose sprite name is the spell icon; a card of a player_guide_plot spell plays
/// that spell when clicked, once.
/// </summary>
public class GuideUseMagicUI : MonoBehaviour
{
    private readonly List<GameObject> m_Cards = new List<GameObject>();

    public void StartInst()
    {
        Dictionary<string, GameObject> cards = new Dictionary<string, GameObject>();
        UISprite[] backs = GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < backs.Length; i++)
        {
            if (backs[i].name == "1")
            {
                cards[backs[i].spriteName] = backs[i].transform.parent.gameObject;
            }
        }
        m_Cards.Clear();
        List<int> magicIds = ConfigMgr.Instance.get_All_key("player_guide_plot");
        for (int i = 0; i < magicIds.Count; i++)
        {
            uint cardId = (uint)magicIds[i];
            string icon = FGetTableValue.Get_magic_skill_Str(cardId, "icon");
            if (cards.ContainsKey(icon))
            {
                m_Cards.Add(cards[icon]);
                UIEventListener.Get(cards[icon]).onClick = go => OnCardClick(cardId);
            }
        }
    }

    /// <summary>
    /// The picked card is stored by the story first, then the story moves on to the step that
    /// casts it.
    /// </summary>
    void OnCardClick(uint cardId)
    {
        for (int i = 0; i < m_Cards.Count; i++)
        {
            UIEventListener.Get(m_Cards[i]).onClick = null;
        }
        EventSysteam.Raise_RaiseCard(cardId);
        EventSysteam.Raise_GuideDramaStep(GuideDramaMgr.GuideDramaStep);
    }
}
