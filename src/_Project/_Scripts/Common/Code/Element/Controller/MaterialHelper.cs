/*
 * Material helpers: SetMaterialBPCML writes cubemap and fog values into a renderer's material when
 * its shader name contains BPCML, and ReassignShaders replaces every material shader under a
 * GameObject with the shader Shader.Find returns for that name.
 */
using System;
using UnityEngine;

public class MaterialHelper
{
    public static void SetMaterialBPCML(Renderer renderer, Cubemap cubemap, Vector3 cubemapPosition,
        float fogHeight, Vector4 fogMask, float fogEnd, Texture fogCloudTex, Color fogColor)
    {
        // Reading renderer.material gives this renderer its own material copy, so other renderers
        // sharing the material keep their values.
        var material = renderer.material;
        var shader = material.shader;
        if (shader != null && shader.name.Contains("BPCML"))
        {
            material.SetTexture("_Cube", cubemap);
            material.SetVector("_CubemapPosition", cubemapPosition);

            material.SetFloat("_FogHeight", fogHeight);
            material.SetVector("_FogMask", fogMask);
            material.SetFloat("_FogEnd", fogEnd);
            material.SetTexture("_FogCloudTex", fogCloudTex);
            material.SetColor("_FogColor", fogColor);
        }
    }

    private static Shader ReassignShader(Renderer renderer)
    {
        var materials = renderer.materials;
        foreach (var material in materials)
        {
            // Shader.Find returns null when no shader by that name is loaded.
            var newShader = Shader.Find(material.shader.name);
            material.shader = newShader;
        }

        // Returns the first material's shader, or null when the renderer has no materials.
        if (materials.Length > 0)
            return materials[0].shader;

        return null;
    }

    public static void ReassignShaders(GameObject parentObject)
    {
        // GetComponentsInChildren includes the parent itself but skips inactive children.
        var meshRenderers = parentObject.GetComponentsInChildren<MeshRenderer>();
        foreach (var meshRenderer in meshRenderers)
        {
            ReassignShader(meshRenderer);
        }

        var skinnedenderers = parentObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (var skinnedMeshrenderer in skinnedenderers)
        {
            ReassignShader(skinnedMeshrenderer);
        }

        var particleRenderers = parentObject.GetComponentsInChildren<ParticleSystemRenderer>();
        foreach (var particleRenderer in particleRenderers)
        {
            ReassignShader(particleRenderer);
        }
    }
}
