/*
 * Scrolls a texture on one of the renderer's materials each frame, moving the main texture by the
 * rate and "_SecondaryTex" by the opposite offset.
 */
using UnityEngine;

public class AnimatedWater : MonoBehaviour
{

    public int materialIndex = 0;
    public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
    public string textureName = "_MainTex";
 
    Vector2 uvOffset = Vector2.zero;
    MeshRenderer myRenderer;
 
	void Start ()
	{
	    myRenderer = GetComponent<MeshRenderer>();
	}

    void LateUpdate()
    {
        // The offset keeps growing while the renderer is disabled, so the scroll resumes where it
        // would have been. With a rate of (1, 0), after 0.5 s the offset is (0.5, 0) and the
        // secondary texture's is (-0.5, 0).
        uvOffset += ( uvAnimationRate * Time.deltaTime );
        if ( myRenderer.enabled )
        {
            myRenderer.materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
            myRenderer.materials[ materialIndex ].SetTextureOffset("_SecondaryTex", -uvOffset);
        }
    }
}
