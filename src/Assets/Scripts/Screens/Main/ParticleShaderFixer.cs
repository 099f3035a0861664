using UnityEngine;

/// <summary>
/// Simple fixer that sets shader for particle system.
/// </summary>
public class ParticleShaderFixer : MonoBehaviour
{
    [SerializeField]
    private string ShaderName = string.Empty;

	private void Start() 
	{
        ParticleSystemRenderer psr = gameObject.GetComponent<ParticleSystemRenderer>();
        if (psr != null)
        {
            psr.material.shader = Shader.Find(ShaderName);
        }
	}
}
