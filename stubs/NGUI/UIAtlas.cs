// Stand-in for NGUI's UIAtlas: holds sprite names (and sizes, if known); there is no texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public float pixelSize = 1f;

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData sd in spriteList)
			if (sd.name == name) return sd;
		return null;
	}
}
