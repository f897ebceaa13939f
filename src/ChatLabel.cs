using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Label of a chat line. Emoji codes of ChatSytemData.emojiList (such as "[smile]") in the text are
/// shown as copies of a face sprite laid over the line, with blanks left in the text where they
/// stood; CleanFace removes the copies.
/// </summary>
public class ChatLabel : UILabel
{
    private readonly List<GameObject> m_Faces = new List<GameObject>();

    public void ShowEmotionLabel(string info, GameObject face)
    {
        CleanFace();
        string shown = info;
        List<string> codes = ChatSytemData.Instance.emojiList;
        for (int i = 0; i < codes.Count; i++)
        {
            // An empty code (a table row with no code) marks nothing.
            int index = codes[i].Length > 0 ? shown.IndexOf(codes[i]) : -1;
            while (index >= 0)
            {
                AddFace(face, codes[i], shown, index);
                // The code is replaced by as many blanks, so the later faces keep their place.
                shown = shown.Substring(0, index) + new string(' ', codes[i].Length) + shown.Substring(index + codes[i].Length);
                index = shown.IndexOf(codes[i], index);
            }
        }
        text = shown;
    }

    public void CleanFace()
    {
        for (int i = 0; i < m_Faces.Count; i++)
        {
            Destroy(m_Faces[i]);
        }
        m_Faces.Clear();
    }

    /// <summary>
    /// The face goes on the line and column where the code starts, a column being half the font
    /// size wide and a line the font size plus the line spacing high.
    /// </summary>
    void AddFace(GameObject face, string code, string shown, int index)
    {
        string before = shown.Substring(0, index);
        int line = before.Split('\n').Length - 1;
        int column = index - (before.LastIndexOf('\n') + 1);
        GameObject go = Instantiate(face) as GameObject;
        go.transform.parent = transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(column * fontSize * 0.5f, -line * (fontSize + spacingY), 0);
        go.GetComponent<UISprite>().spriteName = code.Replace("[", string.Empty).Replace("]", string.Empty);
        go.SetActive(true);
        m_Faces.Add(go);
    }
}
