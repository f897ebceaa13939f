/*
 * Delegates that deliver batches of loaded Unity assets as lists, one delegate per asset type, and
 * an interface for finding a child transform or one of its components by name.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void FontLoadedCallback(List<Font> fonts);
public delegate void GameObjectLoadedCallback(List<GameObject> assets);

public delegate void SpriteLoadedCallback(List<Sprite> sprites);
public delegate void TextureLoadedCallback(List<Texture2D> textures);
public delegate void TextAssetLoadedCallback(List<TextAsset> texts);
#region 物体查找接口
public interface IFindChild
{
    Transform GetChild(string childName);
    Transform GetChild(Transform parent, string childName);
    T getElement<T>(Transform parent, string childName) where T : Component;
    T getElement<T>(string childName) where T : Component;
}
#endregion
