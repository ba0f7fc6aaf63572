/*
 * Forces one render queue onto the materials under this object each time it is enabled, so trails,
 * meshes and other renderers there draw at that queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSetRenderQueue : MonoBehaviour {

	/// <summary>
	/// Unity's Transparent queue is 3000, so the default 3100 draws after standard transparent
	/// materials.
	/// </summary>
	public int renderQueue = 3100;

	void OnEnable()
	{
		this.SetRenderQueue(transform);
	}
	void SetRenderQueue(Transform _transform)
	{
		// Children come from HKFindTools.GetAllChildren of this object's transform.
		List<Transform> children =  HKFindTools.GetAllChildren(transform);
		for (int i = 0; i < children.Count; i++) 
		{
			Transform item = children[i];
			Renderer renderer = item.GetComponent<Renderer>();
			TrailRenderer trailRenderer = item.GetComponent<TrailRenderer>();
			MeshRenderer meshRenderer = item.GetComponent<MeshRenderer>();
			if(renderer != null)
			{
				// Writing sharedMaterial changes the material asset for every renderer that uses
				// it, not only this one.
				renderer.sharedMaterial.renderQueue = renderQueue;
			}
			if(trailRenderer != null)
			{
				// Reading materials makes Unity create per-renderer instances, so both those
				// instances and the shared material get the queue.
				foreach(Material mat in trailRenderer.materials)
				{
					mat.renderQueue = renderQueue;
				}
				 trailRenderer.sharedMaterial.renderQueue = renderQueue;
			}
			if(meshRenderer != null)
			{
				foreach(Material mat in meshRenderer.materials)
				{
					mat.renderQueue = renderQueue;
				}
				// A MeshRenderer is also a Renderer, so its shared material receives the same
				// value twice.
				meshRenderer.sharedMaterial.renderQueue = renderQueue;
			}
		}
	}
}
