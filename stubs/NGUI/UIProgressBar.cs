// Stand-in for NGUI's UIProgressBar: a 0..1 value, optionally in steps, that runs onChange (not again while a bar's onChange runs).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	// Set by the art ([SerializeField]: a placeholder gives them its parts).
	[SerializeField] public UIWidget foregroundWidget;
	[SerializeField] public UIWidget backgroundWidget;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public static UIProgressBar current;
	float mValue = 1f;

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			if (before == this.value || current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}
