using UnityEngine;

/// <summary>
/// Base of the march models on the map; holds the march the model shows, read by MarchTouch.
/// </summary>
public class ModelBase : MonoBehaviour
{
    public marchinfo CurrentMarchInfo;
}
