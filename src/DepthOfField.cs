/*
 * Camera image effect that renders each frame through a material built from the assigned shader,
 * passing Distanse and Offset to that shader as floats.
 */
using UnityEngine;

public class DepthOfField : MonoBehaviour
{

    public Shader shader;
    Material m_Material;
    public float Distanse = 0.01f;
    public float Offset = 0.003f;

    void OnEnable()
    {
        // Asks the camera to render a depth texture for the effect's shader.
        camera.depthTextureMode |= DepthTextureMode.Depth;
    }

    protected virtual void Start()
    {
        if ( !SystemInfo.supportsImageEffects )
        {
            enabled = false;
            return;
        }

        if ( !shader || !shader.isSupported )
            enabled = false;
    }

    protected Material material
    {
        get
        {
            // Created lazily on first use and marked DontSave; OnDisable destroys it, and the next
            // access builds a new one.
            if ( m_Material == null )
            {
                m_Material = new Material( shader );
                m_Material.hideFlags = HideFlags.DontSave;
            }
            return m_Material;
        }
    }

    protected virtual void OnDisable()
    {
        if ( m_Material )
        {
            Destroy(m_Material);
        }
    }

    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetFloat( "focalDistance01", Distanse );
        material.SetFloat( "_OffsetDistance", Offset );

        Graphics.Blit( source, destination, material );
    }
}
