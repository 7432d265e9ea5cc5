/*
 * keeps deactivated ImageParticle objects for reuse, through static calls that act on the instance
 * set in the last Awake. GetImageParticle loads the prefab on its first call, then hands out a
 * parked particle or a fresh clone, and always activates it. ReturnImageParticle resets and
 * deactivates a particle and parks it, or destroys it when there is no instance. Reset happens on
 * return here, so callers get particles back in their reset state.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageParticlePool : MonoBehaviour
{
	//singleton variable
	public static ImageParticlePool instance = null;



	//data structure and prefab store reference to available particles
	List<ImageParticle> imageParticlePool = new List<ImageParticle>();

	static GameObject imageParticlePrefab;



	//flag representing whether or not we've yet initilaized prefabs
	private static bool prefabsInitialized;



	void Awake()
	{
		instance = this;
	}

	public static ImageParticle GetImageParticle()
	{
		if(instance != null)
		{
			if(prefabsInitialized == false)
			{
				InitializePrefabs();
			}

			ImageParticle imageParticle = null;

			if(instance.imageParticlePool.Count == 0)
			{
				imageParticle = (Instantiate(imageParticlePrefab) as GameObject).GetComponent<ImageParticle>();
				imageParticle.name = "Image Particle";
			}
			else
			{
				imageParticle = instance.imageParticlePool[0];
				instance.imageParticlePool.RemoveAt(0);
			}

			imageParticle.gameObject.SetActive(true);

			return imageParticle;
		}

		return null;
	}

	public static void ReturnImageParticle(ImageParticle imageParticle)
	{
		if(instance != null)
		{
			imageParticle.Reset();

			imageParticle.gameObject.SetActive(false); 

			instance.imageParticlePool.Add(imageParticle);
		}
		else
		{
			Destroy(imageParticle.gameObject);
		}
	}

	private static void InitializePrefabs()
	{
		// the flag is set before the load, so a load that returns null is not tried again by later
		// calls.
		prefabsInitialized = true;



		//particle prefab
		if(imageParticlePrefab == null)
		{
			imageParticlePrefab = Resources.Load("Image Particle") as GameObject;
		}
	}
}
