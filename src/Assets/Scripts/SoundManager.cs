/*
 * plays one-shot sound effects by cloning a sound object prefab, and holds the shared clips, all
 * loaded from Resources by name. The static constructor runs the first load. Each play method that
 * gets a null clip calls LoadSounds again and plays nothing, so assets missing at first can be
 * filled in by later calls. PlaySound does the actual work: the other methods pick a random clip,
 * attach the sound to a transform, or place it at the main camera, and then call it. Every sound
 * takes its pitch from the background music object.
 */
using UnityEngine;

public static class SoundManager
{
	/// <summary>
	/// read once when each sound is created, so a change affects only sounds played afterwards.
	/// </summary>
	public static float EFFECTS_VOLUME = 1f;

	private static GameObject soundObjectPrefab;
	public static GameObject backgroundMusicObject;

	//editor tools
	public static AudioClip doubleClickDownClip;
	public static AudioClip doubleClickUpClip;
	public static AudioClip swooshInClip;
	public static AudioClip swooshOutClip;
	public static AudioClip pulldownSlideInClip;
	public static AudioClip pulldownSlideOutClip;
	public static AudioClip nodeConnectionStartClip; //node connection start, also used for anything the player can drag with the intent to place
	public static AudioClip nodeConnectionEndClip; //node connection end, also for anything the player tries to place and is successful
	public static AudioClip nodeConnectionFailClip; //used for when players try to place something but can't
	public static AudioClip nodeDirectionChangeClip;
	public static AudioClip shapeChangeClip;
	public static AudioClip victoryClip;
	public static AudioClip loseClip;
	public static AudioClip nodeConnectionBurstClip; //huge boom when the player loses / wins, could be used elsewhere
	public static AudioClip nodeConnectionSelectClip;
	public static AudioClip nodeConnectionDeselectClip;
	public static AudioClip teleportNodeWarpClip;
	public static AudioClip chargerBumpClip;
	public static AudioClip nodeAbsorbingChargeClip;
	public static AudioClip collectChargeClip;

	//the clips are loaded before the first one is read, so that the first sound plays too
	static SoundManager()
	{
		LoadSounds();
	}


	/// <summary>
	/// the int overload of Random.Range excludes its max, so for 3 clips the index is 0, 1 or 2.
	/// </summary>
	public static GameObject PlayRandomSound(AudioClip[] clips, Vector3 sourcePosition)
	{
		return PlaySound(clips[Random.Range(0, clips.Length)], sourcePosition);
	}

	public static GameObject PlaySmartSound(AudioClip clip, Transform sourceTransform)
	{
		// on a null clip the caller gets null and nothing plays during this call.
		if(clip == null)
		{
			LoadSounds();

			return null;
		}

		GameObject soundObject = PlaySound(clip, sourceTransform.position);
		// parenting with zero local offset makes the sound follow the source as it moves.
		soundObject.transform.parent = sourceTransform;
		soundObject.transform.localPosition = Vector3.zero;

		return soundObject;
	}

	//used to play simple sounds that don't require any updating (for example: double click sound)
	public static GameObject PlaySound(AudioClip clip, Vector3 sourcePosition)
	{
		if(clip == null)
		{
			LoadSounds();

			return null;
		}

		GameObject soundObject = Object.Instantiate(soundObjectPrefab) as GameObject;
		soundObject.transform.position = sourcePosition;
		soundObject.audio.clip = clip;
		soundObject.audio.Play();
		soundObject.audio.volume = EFFECTS_VOLUME;
		soundObject.name = clip.name;
		// the music object must have been found by LoadSounds, or this line throws; copying its
		// pitch keeps effects in step with any pitch change on the music.
		soundObject.audio.pitch = backgroundMusicObject.audio.pitch;

		return soundObject;
	}

	public static GameObject PlayDumbSound(AudioClip clip)
	{
		if(clip == null)
		{
			LoadSounds();

			return null;
		}

		// placed at the main camera, for sounds that are not tied to any object in the scene.
		return PlaySound(clip, Camera.main.transform.position);
	}

	private static void LoadSounds()
	{
		// searched on every call, not only while null, so each reload picks up the music object of
		// the current scene.
		backgroundMusicObject = GameObject.Find("Background Music");

		//create prefab for whenever we want to play a sound
		if(soundObjectPrefab == null)
		{ 
			// like every clip below, the prefab is loaded only while its field is null, so repeat
			// calls keep loaded assets and fill in only what is missing; Resources.Load gives null
			// when no asset has the name.
			soundObjectPrefab = Resources.Load("Sound Object Prefab", typeof(GameObject)) as GameObject;
		}

		//editor tools
		if(doubleClickDownClip == null)
		{
			doubleClickDownClip = Resources.Load("Double Click Down", typeof(AudioClip)) as AudioClip;
		}
		if(doubleClickUpClip == null)
		{
			doubleClickUpClip = Resources.Load("Double Click Up", typeof(AudioClip)) as AudioClip;
		}
		if(swooshInClip == null)
		{
			swooshInClip = Resources.Load("Swoosh In", typeof(AudioClip)) as AudioClip;
		}
		if(swooshOutClip == null)
		{
			swooshOutClip = Resources.Load("Swoosh Out", typeof(AudioClip)) as AudioClip;
		}
		if(pulldownSlideInClip == null)
		{
			pulldownSlideInClip = Resources.Load("Pulldown Slide In", typeof(AudioClip)) as AudioClip;
		}
		if(pulldownSlideOutClip == null)
		{
			pulldownSlideOutClip = Resources.Load("Pulldown Slide Out", typeof(AudioClip)) as AudioClip;
		}
		if(nodeConnectionStartClip == null)
		{
			nodeConnectionStartClip = Resources.Load("Node Connection Start", typeof(AudioClip)) as AudioClip;
		}
		if(nodeConnectionEndClip == null)
		{
			nodeConnectionEndClip = Resources.Load("Node Connection End", typeof(AudioClip)) as AudioClip;
		}
		if(nodeConnectionFailClip == null)
		{
			nodeConnectionFailClip = Resources.Load("Node Connection Fail", typeof(AudioClip)) as AudioClip;
		}
		if(nodeDirectionChangeClip == null)
		{
			nodeDirectionChangeClip = Resources.Load("Node Direction Change", typeof(AudioClip)) as AudioClip;
		}
		if(shapeChangeClip == null)
		{
			shapeChangeClip = Resources.Load("Shape Change", typeof(AudioClip)) as AudioClip;
		}
		if(victoryClip == null)
		{
			victoryClip = Resources.Load("Victory", typeof(AudioClip)) as AudioClip;
		}
		if(loseClip == null)
		{
			loseClip = Resources.Load("Lose", typeof(AudioClip)) as AudioClip;
		}
		if(nodeConnectionBurstClip == null)
		{
			nodeConnectionBurstClip = Resources.Load("Node Connection Burst", typeof(AudioClip)) as AudioClip;
		}
		if(nodeConnectionSelectClip == null)
		{
			nodeConnectionSelectClip = Resources.Load("Node Connection Select", typeof(AudioClip)) as AudioClip;
		}
		if(nodeConnectionDeselectClip == null)
		{
			nodeConnectionDeselectClip = Resources.Load("Node Connection Deselect", typeof(AudioClip)) as AudioClip;
		}
		if(teleportNodeWarpClip == null)
		{
			teleportNodeWarpClip = Resources.Load("Teleport Node Warp", typeof(AudioClip)) as AudioClip;
		}
		if(chargerBumpClip == null)
		{
			chargerBumpClip = Resources.Load("Charger Bump", typeof(AudioClip)) as AudioClip;
		}
		if(nodeAbsorbingChargeClip == null)
		{
			nodeAbsorbingChargeClip = Resources.Load("Node Absorbing Charge", typeof(AudioClip)) as AudioClip;
		}
		if(collectChargeClip == null)
		{
			collectChargeClip = Resources.Load("Collect Charge", typeof(AudioClip)) as AudioClip;
		}
	}
}
