using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This script is simple manages the sound objects that are temporarily created during the game.
/// </summary>
public class SoundObjectScript : MonoBehaviour {

	private bool started;
	private bool paused;
	
	// Update is called once per frame
	void Update () {
		//Pause/Unpause our sound based on the paused state of the game...
		if (paused && Time.timeScale != 0) {
			audio.Play ();
			paused = false;
		}
		else if (!paused && Time.timeScale == 0) {
			audio.Pause ();
			paused = true;
		}
		
		//If we've started our sound and it is now over, destroy ourselves..
		if (started && audio.time == 0) {
			Destroy (gameObject);
		}
		
		//Since we've started making a sound, change our state accordingly
		if (audio.time != 0) {
			started = true;
		}
	}
	
	/// <summary>
	/// This changes the volume of the sound to make it fade out over time and then destroys itself.....
	/// </summary>
	public void FadeOut(float duration) {
		StartCoroutine (InternalFadeOut (duration));
	}
	
	IEnumerator InternalFadeOut(float timer) {
		float timerMax = timer;
		while (timer > 0) {
			 // Scaled by pitch, so a faster sound fades faster: a duration of 1 at pitch 2 ends
			 // after about 0.5 seconds. A duration of 0 skips the loop and destroys at once.
			 timer -= Time.fixedDeltaTime * audio.pitch;
			 
			 // Clamped so the last volume is exactly 0, never negative.
			 if (timer < 0) {
				timer = 0;
			 }
			 
			 audio.volume = (timer / timerMax);
			 yield return new WaitForFixedUpdate();
		}
		
		Destroy (gameObject);
	}
	
	/// <summary>
	/// This changes the pitch of the sound over time until it is equal to the newPitch...
	/// </summary>
	public void ThrowPitch(float newPitch, float duration) {
		StartCoroutine(InternalThrowPitch (newPitch, duration));
	}
	
	IEnumerator InternalThrowPitch(float newPitch, float duration) {
		float durationMax = duration;
		float startPitch = audio.pitch;
		while (duration > 0) {
			duration -= Time.fixedDeltaTime;
			if (duration < 0) {
				duration = 0;
			}
			// pos runs from 1 to 0, moving pitch from the start value to newPitch. For example,
			// from 1 to 2 at the halfway point gives 1.5. A duration of 0 leaves the pitch
			// unchanged.
			float pos = duration / durationMax; 
			audio.pitch = startPitch * pos + newPitch * (1 - pos);
			yield return new WaitForFixedUpdate();
		}
	}
}
