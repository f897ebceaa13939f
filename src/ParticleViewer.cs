/*
 * Each frame, also in the editor, passes its transform and queue 4500 to SetMaterialRenderQueue.
 */
using UnityEngine;




[ExecuteInEditMode]
public class ParticleViewer : MonoBehaviour
{
    public int Q = 4500;
	void Update () 
    {
        if (transform)
            UnityEngine.UnityEngineExtends.SetMaterialRenderQueue(transform, 4500);
	}
}
