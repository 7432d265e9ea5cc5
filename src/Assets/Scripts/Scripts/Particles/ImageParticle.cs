/*
 * Drives a pooled quad particle through chainable calls. Each Set method applies a texture,
 * colour, alpha, scale or position at once and returns the same particle. Each Animate method
 * starts a coroutine that steps the value from a start to an end value once per fixed update,
 * through an easing function. Colour and alpha go through the sibling VertColorizer and textures
 * through UVTextureMapper, while Timeout and DelayedTimeout hand the particle back to
 * ImageParticlePool. One counter per property lets a newer animation of that property end any
 * older one still running.
 */
using UnityEngine;
using System.Collections;

using Easing;

public class ImageParticle : MonoBehaviour {
	private VertColorizer colorizer;
	private UVTextureMapper textureMapper;

	// animation tracking
	private int alphaAnimationNumber;
	/// <summary>
	/// Each Animate call of one kind bumps its counter and keeps the value it got; a coroutine that
	/// later finds a different value knows it was replaced and stops.
	/// </summary>
	private int colorAnimationNumber;
	private int scaleAnimationNumber;
	private int positionAnimationNumber;

	/// <summary>
	/// Later SetTexture calls depend on the mapper having stickAround set, because otherwise
	/// UVTextureMapper destroys itself when it wakes.
	/// </summary>
	private void Awake() {
		colorizer = GetComponent<VertColorizer>();
		textureMapper = GetComponent<UVTextureMapper>();
	}

	public ImageParticle SetTexture(string textureName) {
		textureMapper.SetTexture(textureName);
		return this;
	}

	/// <summary>
	/// The colorizer's SetColor already takes alpha from color, so both branches give the same
	/// vertex colour; only the default branch also stores it as the colorizer's initialColor.
	/// </summary>
	public ImageParticle SetColor(Color color, bool alphaToo = false) {
		if (alphaToo) {
			colorizer.SetColorAndAlpha(color, color.a);
		} else {
			colorizer.SetColor(color);
		}

		return this;
	}

	public ImageParticle AnimateColor(Color startColor, Color endColor, float duration, System.Func<float,float> ease, float delay = 0) {
		StartCoroutine(InternalAnimateColor(startColor, endColor, duration, ease, delay));
		return this;
	}

	// self stopping coroutine with increment for each call to this function so the last one runs stops all the others
	private IEnumerator InternalAnimateColor(Color startColor, Color endColor, float duration, System.Func<float,float> ease, float delay) {
		float timePassed = 0f;
		float pos = 0f;
		// Taking the incremented value marks this run as the newest colour animation; a later
		// AnimateColor call moves the counter on, and this run stops at its next check.
		int myColorAnimationCheckNumber = ++colorAnimationNumber;

		if (delay > 0f) {
			yield return new WaitForSeconds(delay);

			// Checked again after the delay so that a run replaced while waiting never writes.
			if (myColorAnimationCheckNumber != colorAnimationNumber) {
				yield break;
			}
		}

		while (timePassed < duration) {
			// Example: duration 0.5 with a fixed step of 0.02 gives about 25 steps, with t at 0,
			// 0.04 and so on up to 0.96, and the exact end value is written after the loop. A zero
			// or negative duration skips the loop and goes straight to endColor.
			pos = ease(timePassed / duration);

			// Color.Lerp blends all four channels, so a colour animation also overwrites any alpha
			// that was set or animated separately.
			colorizer.SetColor(Color.Lerp(startColor, endColor, pos));

			// Time advances by fixedDeltaTime per fixed-update step, so the length follows
			// fixed-update time rather than frame time.
			yield return new WaitForFixedUpdate();

			if (myColorAnimationCheckNumber != colorAnimationNumber) {
				yield break;
			}

			timePassed += Time.fixedDeltaTime;
		}

		colorizer.SetColor(endColor);
	}

	public ImageParticle SetAlpha(float alpha) {
		colorizer.SetAlpha(alpha);
		return this;
	}

	public ImageParticle AnimateAlpha(float startAlpha, float endAlpha, float duration, System.Func<float,float> ease, float delay = 0) {
		StartCoroutine(InternalAnimateAlpha(startAlpha, endAlpha, duration, ease, delay));
		return this;
	}

	// self stopping coroutine with increment for each call to this function so the last one runs stops all the others
	private IEnumerator InternalAnimateAlpha(float startAlpha, float endAlpha, float duration, System.Func<float, float> ease, float delay) {
		float timePassed = 0f;
		float pos = 0f;
		// Same replacement scheme as the colour animation, but with its own counter, so alpha and
		// colour animations do not end each other.
		int myAlphaAnimationCheckNumber = ++alphaAnimationNumber;

		if (delay > 0f) {
			yield return new WaitForSeconds(delay);

			if (myAlphaAnimationCheckNumber != alphaAnimationNumber) {
				yield break;
			}
		}

		while (timePassed < duration) {
			pos = ease(timePassed / duration);

			// SetAlpha keeps the colorizer's current red, green and blue, so only transparency
			// changes.
			colorizer.SetAlpha(Mathf.Lerp(startAlpha, endAlpha, pos));

			yield return new WaitForFixedUpdate();

			if (myAlphaAnimationCheckNumber != alphaAnimationNumber) {
				yield break;
			}

			timePassed += Time.fixedDeltaTime;
		}

		colorizer.SetAlpha(endAlpha);
	}

	public ImageParticle SetScale(Vector3 scale) {
		// Divides the wanted world scale by the current world scale and applies that ratio to the
		// local scale, so x and z reach the requested world size whatever the parent's scale.
		// Example: wanted x 2, world x 4, local x 1 gives local x 0.5.
		var xRatio = scale.x / transform.lossyScale.x;
		var zRatio = scale.z / transform.lossyScale.z;
		transform.localScale = new Vector3(
			xRatio * transform.localScale.x,
			xRatio * transform.localScale.x == 1 ? 2 : 1,
			zRatio * transform.localScale.z);

		return this;
	}

	public ImageParticle AnimateScale(Vector3 startScale, Vector3 endScale, float duration, System.Func<float,float> ease, float delay = 0) {
		StartCoroutine(InternalAnimateScale(startScale, endScale, duration, ease , delay));
		return this;
	}

	// lovely hack to animate scale of image particles
	private IEnumerator InternalAnimateScale(Vector3 startScale, Vector3 endScale, float duration, System.Func<float,float> ease, float delay) {
		float timePassed = 0f;
		float pos = 0f;
		// Uses the same replacement counter, and each step repeats SetScale's ratio calculation
		// against the current world scale.
		int myScaleAnimationCheckNumber = ++scaleAnimationNumber;

		if (delay > 0f) {
			yield return new WaitForSeconds(delay);

			if (myScaleAnimationCheckNumber != scaleAnimationNumber) {
				yield break;
			}
		}

		while (timePassed < duration) {
			pos = ease(timePassed / duration);

			var curVectorPos = Vector3.Lerp(startScale, endScale, pos);
			var scaleRatioX = curVectorPos.x / transform.lossyScale.x;
			var scaleRatioZ = curVectorPos.z / transform.lossyScale.z;
			transform.localScale = new Vector3(scaleRatioX * transform.localScale.x, scaleRatioX * transform.localScale.x == 1 ? 2 : 1, scaleRatioZ * transform.localScale.z);

			yield return new WaitForFixedUpdate();

			if (myScaleAnimationCheckNumber != scaleAnimationNumber) {
				yield break;
			}

			timePassed += Time.fixedDeltaTime;
		}

		// set it to final scale to make sure
		var endScaleRatioX = endScale.x / transform.lossyScale.x;
		var endScaleRatioZ = endScale.z / transform.lossyScale.z;
		transform.localScale = new Vector3(endScaleRatioX * transform.localScale.x, endScaleRatioX * transform.localScale.x == 1 ? 2 : 1, endScaleRatioZ * transform.localScale.z);
	}

	/// <summary>
	/// With local true the value is relative to the parent; otherwise it is a world position.
	/// </summary>
	public ImageParticle SetPosition(Vector3 position, bool local = false) {
		if (local) {
			transform.localPosition = position;
		}
		else {
			transform.position = position;
		}
		
		return this;
	}

	public ImageParticle AnimatePosition(Vector3 startPosition, Vector3 endPosition, float duration, System.Func<float,float> ease, float delay = 0, bool local = false) {
		StartCoroutine(InternalAnimatePosition(startPosition, endPosition, duration, ease, delay, local));
		return this;
	}

	// lovely hack to animate position of image particles
	private IEnumerator InternalAnimatePosition(Vector3 startPosition, Vector3 endPosition, float duration, System.Func<float,float> ease, float delay, bool local) {
		float timePassed = 0f;
		float pos = 0f;
		// Start and end are read as local or world coordinates according to local, which stays
		// fixed for the whole run.
		int myPositionAnimationCheckNumber = ++positionAnimationNumber;

		if (delay > 0f) {
			yield return new WaitForSeconds(delay);

			if (myPositionAnimationCheckNumber != positionAnimationNumber) {
				yield break;
			}
		}

		while (timePassed < duration) {
			pos = ease(timePassed / duration);

			if (local) {
				transform.localPosition = Vector3.Lerp(startPosition, endPosition, pos);
			}
			else {
				transform.position = Vector3.Lerp(startPosition, endPosition, pos);
			}

			yield return new WaitForFixedUpdate();

			if (myPositionAnimationCheckNumber != positionAnimationNumber) {
				yield break;
			}

			timePassed += Time.fixedDeltaTime;
		}

		// set it to final position to make sure
		if (local) {
			transform.localPosition = endPosition;
		}
		else {
			transform.position = endPosition;
		}
	}


	// gets returned to the particle pool to be reused
	public ImageParticle Timeout() {
		// Returns this so the call can still end a chain.
		ImageParticlePool.ReturnImageParticle(this);
		return this;
	}

	public ImageParticle DelayedTimeout(float delay) {
		StartCoroutine(InternalDelayedTimeout(delay));
		return this;
	}

	// to work with sound syncing and stuff
	private IEnumerator InternalDelayedTimeout(float delay) {
		// Counts time in fixed-update steps like the animations, so a timeout lines up with an
		// animation of the same length.
		float timePassed = 0f;

		while (timePassed < delay) {
			yield return new WaitForFixedUpdate();
			timePassed += Time.fixedDeltaTime;
		}

		Timeout();
	}

	// called before ReturnImageParticle into the ParticlePool
	// so they're ready for Spawn
	public void Reset() {
		// use black and alpha to make it invisible
		SetColor(Color.black, true);

		// reset the scale so it doesn't start up huge
		SetScale(Vector3.one);
	}
}
