// Stand-in for NGUI's UISpriteAnimation: steps the sprite through the atlas names with the prefix.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	/// <summary>
	/// Fixed rate that always loops; NGUI exposes framesPerSecond and loop as settings.
	/// </summary>
	const int framesPerSecond = 30;
	string mPrefix = "";
	readonly List<string> mNames = new List<string>();
	UISprite mSprite;
	int mIndex;
	float mDelta;

	public string namePrefix
	{
		get { return mPrefix; }
		set { if (mPrefix != value) { mPrefix = value ?? ""; RebuildSpriteList(); } }
	}

	void Start() { RebuildSpriteList(); }

	void Update()
	{
		if (mNames.Count < 2) return;
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mDelta >= rate)
		{
			mDelta -= rate;
			mIndex = (mIndex + 1) % mNames.Count;
			mSprite.spriteName = mNames[mIndex];
		}
	}

	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = NGUITools.Existing<UISprite>(gameObject);
		mNames.Clear();
		mIndex = 0;
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData sd in mSprite.atlas.spriteList)
			if (sd.name.StartsWith(mPrefix)) mNames.Add(sd.name);
		mNames.Sort();
		if (mNames.Count > 0) mSprite.spriteName = mNames[0];
	}
}
