/*
 * Removes a finished particle effect each frame once its child particle system is missing or no
 * longer alive, returning it to the object pool when it has a ManagedPoolObject and destroying it
 * otherwise.
 */
using UnityEngine;

public class ShortLivedParticle : MonoBehaviour {
	private ParticleSystem particles;
	private ManagedPoolObject mpo;

	void Start () {
		particles = gameObject.GetComponentInChildren<ParticleSystem>();
		mpo = gameObject.GetComponent<ManagedPoolObject>();
	}
	
	void Update () {
		if (particles == null || !particles.IsAlive()) {
			if (mpo == null) {
				Destroy(gameObject);
			} else {
				ObjectPoolManager.ObjectDestroyed(gameObject);
			}
		}
	}
}
