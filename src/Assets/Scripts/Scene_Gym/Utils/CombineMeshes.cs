/*
 * At start, merges the meshes of this object's children into a single mesh on this object, using
 * the material and lightmap settings of the first renderer that has a mesh. Source objects are
 * deactivated so only the merged mesh is drawn.
 */
using UnityEngine;
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CombineMeshes : MonoBehaviour
{
    void Start()
    {
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        // GetComponentsInChildren includes this object's own MeshFilter, which gets no slot here;
        // only filters with a non-null shared mesh fill entries.
        CombineInstance[] combine = new CombineInstance[meshFilters.Length - 1];

        int i = 0;
        Material _material = null;
        int _lightmapIndex = -1;
        Vector4 _lightmapScaleOffset = Vector4.zero;

        for (int j = 0; j < meshFilters.Length; j++)
        {
            Mesh mesh = meshFilters[j].sharedMesh;
            if (mesh != null)
            {
                if (_material == null)
                {
                    _material = meshFilters[j].GetComponent<MeshRenderer>().sharedMaterial;
                    var r = meshFilters[j].GetComponent<Renderer>();
                    _lightmapIndex = r.lightmapIndex;
                    _lightmapScaleOffset = r.lightmapScaleOffset;
                }
                combine[i].mesh = mesh;
                // World matrices are stored, and this object is reset to the origin with no
                // rotation before merging, so combined vertices land where the parts were.
                combine[i].transform = meshFilters[j].transform.localToWorldMatrix;
                i++;

                meshFilters[j].gameObject.SetActive(false);
            }        
        }
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
        // A fresh mesh is assigned first so the merge does not write into a mesh shared with other
        // objects.
        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
        transform.GetComponent<MeshRenderer>().sharedMaterial = _material;
        var r2 = transform.GetComponent<Renderer>();
        r2.lightmapIndex = _lightmapIndex;
        r2.lightmapScaleOffset = _lightmapScaleOffset;
        
        // Reactivates this object in case the loop deactivated it through its own filter.
        transform.gameObject.SetActive(true);
    }
}
