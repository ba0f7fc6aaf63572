/*
 * Scrolls the _MainTex offset of one material at uvAnimationRate UV units per second.
 */
using UnityEngine;

public class HKScrollingUVs :MonoBehaviour
{
	//循环滚动UV坐标	
	public int materialIndex=0;
	public Vector2 uvAnimationRate= new Vector2( 1.0f, 0.0f );
	string textureName="_MainTex";
	
	Vector2 uvOffset = Vector2.zero;
	
	
	void LateUpdate()
	{
		uvOffset+=(uvAnimationRate*Time.deltaTime);
	  // The offset keeps growing while the renderer is disabled, so scrolling resumes at the
	  // elapsed position.
	  if(renderer.enabled)
	  {
	    renderer.materials[materialIndex].SetTextureOffset(textureName,uvOffset);
	  }
	}
}
