/*
 * Each frame, in edit mode as well as play mode, this picks the area whose line segments pass
 * nearest the object and, when that area changes, cross-fades the renderer's shared material from
 * the old area's cubemap to the new one over 500 ms. Update measures each segment through
 * ClosestPointToLine and keeps the winning area index and nearest point. A timed state then swaps
 * in the two-cubemap shader, feeds it a 0 to 1 blend, and finally restores the single-cubemap
 * shader bound to the new area. Gizmos draw the object-to-nearest-point line in an index colour.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SwitchCubemap : MonoBehaviour
{
    [System.Serializable]
    public class Line
    {
        public Vector3 start;
        public Vector3 end;
    }

    [System.Serializable]
    public class CubeArea
    {
        public Cubemap cubemap;
        public Vector3 position;
        public Vector3 scale;
        public List<Line> lines = new List<Line>();
    }

    public List<CubeArea> cubeAreas = new List<CubeArea>();

    [SerializeField]
    private Color debugAreaColor = Color.red;
    private Material itemFighterMaterial;
    private Vector3 itemFighterPosition;
    [SerializeField]
    private Shader shaderBPCML, shaderBPCML2;

    [SerializeField]
    private int closestArea;

    [SerializeField]
    private bool updateMaterial;
    private float updateMaterialTime;
    private long updateMaterialStartTime;
    private int updateMaterialWasClosestArea;
    private int updateMaterialClosestArea;

    private Color debugUpdateMaterialWasAreaColor;
    private Color debugUpdateMaterialAreaColor;

    #region Gizmos

    private Vector3 debugClosestLinePosition;

    #endregion Gizmos

    private void Update()
    {
        // The material is fetched once and cached; as a shared material, every change below
        // reaches all renderers using that asset.
        if (itemFighterMaterial == null)
        {
            itemFighterMaterial = GetComponent<Renderer>().sharedMaterial;
        }
        itemFighterPosition = transform.position;
        // Starting at float.MaxValue lets the first measured segment become the nearest.
        float shortestDistance = float.MaxValue;
        // Holds last frame's area index, so a change can be detected after the search overwrites
        // closestArea.
        int foundCubemap = closestArea;
        int countCubeAreas = cubeAreas.Count;
        for (int i = 0; i < countCubeAreas; i++)
        {
            int countCubeAreasLines = cubeAreas[i].lines.Count;
            for (int n = 0; n < countCubeAreasLines; n++)
            {
                Vector3 closestPointOnLine = ClosestPointToLine(cubeAreas[i].lines[n].start, cubeAreas[i].lines[n].end, itemFighterPosition);
                float itemDistance = Vector3.Distance(itemFighterPosition, closestPointOnLine);
                if (itemDistance < shortestDistance)
                {
                    shortestDistance = itemDistance;
                    closestArea = i;

                    // debug string
                    debugClosestLinePosition = closestPointOnLine;
                }
            }
        }
        // Maps area indices 0 to 5 to distinct gizmo colours; higher indices draw white.
        if (closestArea == 0)
        {
            debugAreaColor = Color.red;
        }
        else if (closestArea == 1)
        {
            debugAreaColor = Color.green;
        }
        else if (closestArea == 2)
        {
            debugAreaColor = Color.blue;
        }
        else if (closestArea == 3)
        {
            debugAreaColor = Color.yellow;
        }
        else if (closestArea == 4)
        {
            debugAreaColor = Color.cyan;
        }
        else if (closestArea == 5)
        {
            debugAreaColor = Color.magenta;
        }
        else
        {
            debugAreaColor = Color.white;
        }

        // A change starts a new 500 ms transition, replacing any transition still running.
        if (closestArea != foundCubemap)
        {
            updateMaterial = true;
            updateMaterialTime = 500;
            // Milliseconds from the UTC clock: ticks divided by 10,000 ticks per millisecond.
            updateMaterialStartTime = System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerMillisecond;
            updateMaterialWasClosestArea = foundCubemap;
            updateMaterialClosestArea = closestArea;

            foundCubemap = closestArea;
        }
        if (updateMaterial)
        {
            long currentTime = System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerMillisecond;
            if (currentTime - updateMaterialStartTime > updateMaterialTime)
            {
                // Once time is up, the shader is restored only if it is the blending one, and the
                // new area's cubemap, position and scale are bound to the single-cubemap slots.
                if (itemFighterMaterial.shader == shaderBPCML2)
                {
                    itemFighterMaterial.shader = shaderBPCML;
                    itemFighterMaterial.SetTexture("_Cube", cubeAreas[updateMaterialClosestArea].cubemap);
                    itemFighterMaterial.SetVector("_CubemapPosition", cubeAreas[updateMaterialClosestArea].position);
                    itemFighterMaterial.SetVector("_CubemapScale", cubeAreas[updateMaterialClosestArea].scale);
                }
                updateMaterial = false;

            }
            else
            {
                // The shader swap marks the transition's setup as done, so the old area fills the
                // first slots and the new area the second slots only once.
                if (itemFighterMaterial.shader == shaderBPCML)
                {
                    itemFighterMaterial.shader = shaderBPCML2;
                    itemFighterMaterial.SetTexture("_Cube", cubeAreas[updateMaterialWasClosestArea].cubemap);
                    itemFighterMaterial.SetVector("_CubemapPosition", cubeAreas[updateMaterialWasClosestArea].position);
                    itemFighterMaterial.SetVector("_CubemapScale", cubeAreas[updateMaterialWasClosestArea].scale);
                    itemFighterMaterial.SetTexture("_Cube2", cubeAreas[updateMaterialClosestArea].cubemap);
                    itemFighterMaterial.SetVector("_Cubemap2Position", cubeAreas[updateMaterialClosestArea].position);
                    itemFighterMaterial.SetVector("_Cubemap2Scale", cubeAreas[updateMaterialClosestArea].scale);
                }
                // Blend is elapsed time over 500 ms, e.g. 250 ms elapsed gives 0.5.
                itemFighterMaterial.SetFloat("_CubeBlend", (currentTime - updateMaterialStartTime) * 1.0f / updateMaterialTime);
            }
        }
    }

    /// <summary>
    /// Projects the point onto the segment and clamps it to the ends, using t = dot(point - start,
    /// end - start) / length squared.
    /// </summary>
    private Vector3 ClosestPointToLine(Vector3 start, Vector3 end, Vector3 inPosition)
    {
        // A zero-length segment would make the denominator zero, so its start is returned
        // directly.
        if (start == end)
        {
            return start;
        }
        Vector3 A = inPosition - start;
        Vector3 B = end - start;
        float deno = Mathf.Pow(Vector3.Distance(start, end), 2f);
        float dot = Vector3.Dot(A, B);
        float distance = (dot) / (deno);

        // Example: start (0,0,0), end (10,0,0), point (4,3,0) gives dot 40 and denominator 100, so
        // t = 0.4 and the result is (4,0,0); point (-2,1,0) gives t = -0.2 and returns start.
        if (distance < 0)
        {
            return start;
        }
        if (distance > 1)
        {
            return end;
        }
        return start + (B * distance);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = debugAreaColor;
        Gizmos.DrawLine(itemFighterPosition, debugClosestLinePosition);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = debugAreaColor;
        Gizmos.DrawLine(itemFighterPosition, debugClosestLinePosition);
    }
}
