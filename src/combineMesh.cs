/// <summary>
/// 合并Mesh网格
/// </summary>
using UnityEngine;

/// <summary>
/// Init merges every child mesh into one mesh on this object, keeping one submesh and one material
/// per source renderer, and then hides the source objects.
/// </summary>
public class combineMesh : MonoBehaviour
{
    
    public void Init(float _off)
    {
        this.gameObject.AddComponent<MeshFilter>();
        this.gameObject.AddComponent<MeshRenderer>();

        MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
        // Index 0 is this object's own empty renderer; its null mesh adds no submesh, so it gets no material.
        Material[] materials = new Material[meshRenderers.Length - 1];

        // Material i matches submesh i only while the children's renderers and filters come back
        // in the same order.
        for (int i = 1; i < meshRenderers.Length; i++)
        {
            materials[i - 1] = meshRenderers[i].sharedMaterial;
        }


        MeshFilter[] meshFilter = GetComponentsInChildren<MeshFilter>();

        CombineInstance[] combineInstances = new CombineInstance[meshFilter.Length];

        for (int i = 0; i < meshFilter.Length; i++)
        {
            combineInstances[i].mesh = meshFilter[i].sharedMesh;
            // Each source is baked with its world matrix, so the merged vertices are in world
            // space.
            combineInstances[i].transform = meshFilter[i].transform.localToWorldMatrix;

            // This also deactivates this object, since its own filter is in the list; the
            // SetActive(true) after the merge turns it back on.
            meshFilter[i].gameObject.SetActive(false);
        }
        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        // Passing false keeps one submesh per source instead of merging them, matching the
        // material array.
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combineInstances, false);
        transform.gameObject.SetActive(true);
        transform.GetComponent<MeshRenderer>().sharedMaterials = materials;

        // Places this object at the negated x and z of its grandparent's local position, with y at
        // 0.
        this.transform.localPosition = new Vector3(-transform.parent.parent.transform.localPosition.x, 0, -transform.parent.parent.transform.localPosition.z);
    }
}
