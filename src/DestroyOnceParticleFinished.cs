/*
 * Destroys its game object on the first Update in which the attached particle system is no longer
 * alive.
 */
using UnityEngine;
public class DestroyOnceParticleFinished : MonoBehaviour
{
	ParticleSystem particleSys;

	void Start()
	{
		particleSys = GetComponent<ParticleSystem>();
	}

	void Update()
	{
		if (!particleSys.IsAlive())
		{
			Destroy(this.gameObject);
		}
	}
}
