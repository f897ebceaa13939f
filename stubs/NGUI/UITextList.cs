// Stand-in for NGUI's UITextList: keeps the last paragraphs and shows them on its label.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	UILabel textLabel;
	public int paragraphHistory = 100;
	readonly List<string> mParagraphs = new List<string>();

	public void Add(string text)
	{
		mParagraphs.Add(text);
		while (mParagraphs.Count > paragraphHistory && mParagraphs.Count > 0) mParagraphs.RemoveAt(0);
		if (textLabel == null) textLabel = NGUITools.Existing<UILabel>(gameObject);
		if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs);
	}
}
