/*
 * Each frame, asks the scene's GymType for the cubemap at this object's position and, when it
 * differs from the last one, pushes that cubemap's texture, box center and extents into this
 * renderer's shared material. Lookups of the GymType and material are cached once found.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CubeMapSwitcher : MonoBehaviour 
{
    GymType theGymType;

    static Shader shaderBPCML;
    public static Shader ShaderBPCML {
        get {
            if (shaderBPCML == null) {
                shaderBPCML = Shader.Find("mmaManager/BPCML");
            }
            return shaderBPCML;
        }
    }
    static Shader shaderBPCML2;
    public static Shader ShaderBPCML2 {
        get {
            if (shaderBPCML2 == null) {
                shaderBPCML2 = Shader.Find("mmaManager/BPCML");
            }
            return shaderBPCML2;
        }
    }

    Material itemMaterial;

    public Material ItemMaterial {
        get {
            if (itemMaterial == null)
            {
                itemMaterial = GetComponent<Renderer>().sharedMaterial;
            }
            return itemMaterial;
        }
    }

    GymType GymType {
        get {
            if (theGymType == null) {
                theGymType = FindObjectOfType<GymType>();
            }
            return theGymType;
        }
    }

    float updateMaterialTime = 0;
    long updateMaterialStartTime;

    CubeMap currentCubeMap,
        previousCubeMap;


    void Update() 
    {
        if (GymType != null) 
        {
            currentCubeMap = GymType.GetCubemap(transform.position);
            if (currentCubeMap != previousCubeMap) 
            {
                previousCubeMap = currentCubeMap;
                // Writing the shared material affects every renderer that uses it, not only this
                // one.
                ItemMaterial.SetTexture("_Cube", currentCubeMap.Cubemap);
                ItemMaterial.SetVector("_CubemapPosition", currentCubeMap.Bounds.center);
                // Extents are half the box size, so a local scale of (4,2,6) reaches the shader as
                // (2,1,3).
                ItemMaterial.SetVector("_CubemapScale", currentCubeMap.Bounds.extents);
            }
        }
    }
}
