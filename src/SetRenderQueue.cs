/*
 * Applies the configured render queue to this object's mesh material. If there is no MeshRenderer,
 * it applies the queue to a particle system's shared material instead.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {

	public int renderQueue ;

	void Start () {
		MeshRenderer R = GetComponent<MeshRenderer>();
		if( R == null ){
			ParticleSystem ps = GetComponent<ParticleSystem>();
			if( ps != null ){
				// Setting sharedMaterial changes the material asset itself, so every renderer that
				// shares it gets this queue.
				ps.renderer.sharedMaterial.renderQueue = renderQueue ;
			}
			return ;
		}

		R.material.renderQueue = renderQueue;
	}
}
