using UnityEngine;

/// <summary>
/// Sizes a particle effect to the widget it sits on and sets the render queue of its renderers,
/// so the effect draws above or below the right panel.
/// </summary>
public class ParticleScaler : MonoBehaviour
{
    public void Init(float _scale, int _renderQueue)
    {
        transform.localScale = transform.localScale * _scale;
        transform.SetMaterialRenderQueue(_renderQueue);
    }
}
