// Stand-in for NGUI's UIInput: a text value with onChange (not again while an input's onChange runs) and onSubmit lists, shown on its child label.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// No typing, caret, validation or saved value as in NGUI; the text changes only when code sets
/// value.
/// </summary>
public class UIInput : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public static UIInput current;
	public int characterLimit;
	public int cursorPosition;
	public Color activeTextColor = Color.white;
	string mValue = "";
	string mDefaultText = "";

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			if (current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	public string defaultText { get { return mDefaultText; } set { mDefaultText = value ?? ""; UpdateLabel(); } }
	public bool isSelected { get { return UICamera.selectedObject == gameObject; } }

	void UpdateLabel()
	{
		UILabel[] labels = GetComponentsInChildren<UILabel>(true);
		if (labels.Length == 0) return;
		labels[0].text = mValue.Length > 0 ? mValue : mDefaultText;
		if (mValue.Length > 0) labels[0].color = activeTextColor;
	}
}
