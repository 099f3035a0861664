/*
 * Pairs a cubemap with a box centered on the object and sized by its local scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeMap : MonoBehaviour {
    public Cubemap Cubemap;
    [SerializeField] private bool CacheBounds = false;
    private Bounds? bounds = null;
    private Vector3 Sizes { get { return gameObject.transform.localScale; } }
    public List<SwitchCubemap.Line> lines = new List<SwitchCubemap.Line> { };
 
    public Bounds Bounds {
        get {
            // With caching on, the first box stays even after the object moves or rescales.
            bool dontCalc = bounds.HasValue && CacheBounds;
            if (!dontCalc) {
                bounds = new Bounds(transform.position, Sizes);
            }
            return bounds.Value;
        }
    }
}
