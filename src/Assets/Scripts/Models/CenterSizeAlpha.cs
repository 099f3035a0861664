/*
 * Fades this widget and shrinks the sizer object as the world x-position moves from 0 toward ±3;
 * Update recomputes only when x changes, and FixedUpdate applies the stored scale.
 */
using UnityEngine;

public class CenterSizeAlpha : MonoBehaviour {

    [SerializeField]
    GameObject sizer;

    float distance;
    /// <summary>
    /// NaN never compares equal, so the first Update always computes.
    /// </summary>
    float lastXpos = float.NaN;
    float scale;

    void Update()
    {
        if (lastXpos != transform.position.x)
        {
            lastXpos = distance = transform.position.x;
            if (distance > 0f)
            {
                // For example, x = 1.5 gives 0.5, and x ≥ 3 gives 0.
                scale = GetComponent<UIWidget>().alpha = Mathf.InverseLerp(3, 0, distance);
            }
            else
            {
                scale = GetComponent<UIWidget>().alpha = Mathf.InverseLerp(-3, 0, distance);
            }
        }
    }

    void FixedUpdate()
    {
        sizer.transform.localScale = new Vector3(scale, scale, 0);
    }
}
