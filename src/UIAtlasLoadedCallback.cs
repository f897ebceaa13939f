using System.Collections.Generic;

/// <summary>
/// Receives the atlases loaded from one bundle, or null when the bundle is missing.
/// </summary>
public delegate void UIAtlasLoadedCallback(List<UIAtlas> atlases);
