/*
 * Keeps child particle systems inside the soft-clip rectangle of the NGUI UIPanel on the same
 * object: while enabled it runs ParticlesClip every half second, which converts the panel's clip
 * range to world bounds relative to the UIRoot and switches each child particle material to a clip
 * shader with those bounds.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class ParticleSystemClipper : MonoBehaviour
{
    #region Private Variables

    private const string ShaderName = "Bleach/Particles Additive Area Clip";

    private UIPanel m_targetPanel;
    private Shader m_shader;
    private UIRoot uiRoot;
    private float _MinX;
    private float _MaxX;
    private float _MinY;
    private float _MaxY;

    #endregion

    #region Public Methods
    void OnEnable()
    {
        InvokeRepeating("ParticlesClip", 0.01f, 0.5f);
    }

    void OnDisable()
    {
        CancelInvoke("ParticlesClip");
    }

    // Use this for initialization
    private void Start()
    {
        m_targetPanel = GetComponent<UIPanel>();
        if (m_targetPanel == null)
            throw new ArgumentNullException("Cann't find the right UIPanel");

        // Throws when the panel does not use soft clipping, so the shader and UIRoot are then
        // never looked up.
        if (m_targetPanel.clipping != UIDrawCall.Clipping.SoftClip)
            throw new InvalidOperationException("Don't need to clip");

        m_shader = Shader.Find(ShaderName);
        uiRoot = GetComponentInParent<UIRoot>();
    }

    private void ClipRectScrollView()
    {
        //3d角落转换
        var range = m_targetPanel.drawCallClipRange;
        // The clip range is used as center (x, y) with half extents (z, w); each edge midpoint
        // goes to world space and is offset by the UIRoot position.
        var minWPos = transform.TransformPoint(new Vector3(-(range.z * 1) + range.x, 0)) - uiRoot.transform.position;
        var maxWPos = transform.TransformPoint(new Vector3((range.z * 1) + range.x, 0)) - uiRoot.transform.position;
        var minHPos = transform.TransformPoint(new Vector3(0, -range.w * 1 + range.y, 0)) - uiRoot.transform.position;
        var maxHPos = transform.TransformPoint(new Vector3(0, (range.w * 1) + range.y, 0)) - uiRoot.transform.position;
        _MinX = minWPos.x;
        _MaxX = maxWPos.x;
        _MinY = minHPos.y;
        _MaxY = maxHPos.y;
    }

    private void ParticlesClip()
    {
        // Fetched on each call, so particle systems added later are also picked up.
        var systems = GetComponentsInChildren<ParticleSystem>();
        ClipRectScrollView();
        for (int i = 0; i < systems.Length; i++)
        {
            var system = systems[i];
            var material = system.renderer.material;
            // Bounds are written only together with the shader swap; a material already on the
            // clip shader keeps the bounds it was given.
            if (material.shader.name != ShaderName)
            {
                material.shader = m_shader;
                material.SetFloat("_MinX", _MinX);
                material.SetFloat("_MaxX", _MaxX);
                material.SetFloat("_MinY", _MinY);
                material.SetFloat("_MaxY", _MaxY);
            }
        }
    }

    #endregion
}
