/*
 * Scrolls one material's texture by adding a UV rate, scaled by frame time, to an offset each
 * frame.
 */
using UnityEngine;

public class ScrollBehaviour : MonoBehaviour
{
    // Scroll main texture based on time


    public int materialIndex = 0;
    public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
    public string textureName = "_MainTex";

    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        // The offset keeps growing while the renderer is disabled, so scrolling resumes further
        // along.
        uvOffset += (uvAnimationRate * Time.deltaTime);
        if (renderer.enabled)
        {
            renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }
}
