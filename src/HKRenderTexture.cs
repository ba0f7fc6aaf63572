/*
 * After each render by its camera, overwrites only the alpha channel of the whole screen with a
 * constant value and leaves the colour untouched.
 */
using UnityEngine;

public class HKRenderTexture : MonoBehaviour {

	public float alpha = 1.0f;
	private Material mat;
	
	void Start () {
		mat = new Material( "Shader \"Hidden/Clear Alpha\" {" +
	        "Properties { _Alpha(\"Alpha\", Float)=1.0 } " +
		    "SubShader {" +
			"    Pass {" +
			"        ZTest Always Cull Off ZWrite Off" +
			"        ColorMask A" +
			"        SetTexture [_Dummy] {" +
			"            constantColor(0,0,0,[_Alpha]) combine constant }" +
			"    }" +
		    "}}" );
	}
	
	/// <summary>
	/// LoadOrtho maps 0..1 to the screen, so the quad covers the viewport, and ZTest Always stops
	/// it from being hidden by depth.
	/// </summary>
	public void OnPostRender() {
		GL.PushMatrix();
		GL.LoadOrtho();
		mat.SetFloat("_Alpha", alpha);
		mat.SetPass(0);
		GL.Begin(GL.QUADS);
		GL.Vertex3(0, 0, 0.1f);
		GL.Vertex3(1, 0, 0.1f);
		GL.Vertex3(1, 1, 0.1f);
		GL.Vertex3(0, 1, 0.1f);
		GL.End();
		GL.PopMatrix();
	}
	
	void Update () {
	
	}
}
