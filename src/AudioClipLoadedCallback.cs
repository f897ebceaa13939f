using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Receives the audio clips loaded from one bundle, or null when the bundle is missing.
/// </summary>
public delegate void AudioClipLoadedCallback(List<AudioClip> clips);
