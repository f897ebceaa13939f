// Stand-in for NGUI's UIToggledObjects: shows the listed objects while the toggle on this object is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	UIToggle mToggle;

	void Awake()
	{
		mToggle = NGUITools.Existing<UIToggle>(gameObject);
		if (mToggle != null) mToggle.onChange.Add(new EventDelegate(Toggle));
	}

	void Toggle()
	{
		bool val = mToggle.value;
		foreach (GameObject go in activate) if (go != null) go.SetActive(val);
	}
}
