/*
 * Plays a pooled effect around a teleport node. Four side pieces start five units out and
 * invisible, then slide in while fading up. Square nodes then scroll the texture on each side, and
 * circle nodes turn the whole effect a quarter turn, before a burst sound and particles play.
 * Initialize starts a chain of coroutines, and the last one returns the object to
 * ParticleEffectsPool after two seconds. numInUse goes up in Initialize and down only at the end
 * of either ping.
 */
using UnityEngine;
using System.Collections;

public class TeleportNodePing : MonoBehaviour {
	public static int numInUse = 0;
	private Texture circularTexture;
	private Texture squareTexture;
	private GameObject top;
	private VertColorizer topColorizer;
	private ParticleSystem topParticleSystem;
	private GameObject left;
	private VertColorizer leftColorizer;
	private ParticleSystem leftParticleSystem;
	private GameObject right;
	private VertColorizer rightColorizer;
	private ParticleSystem rightParticleSystem;
	private GameObject bottom;
	private VertColorizer bottomColorizer;
	private ParticleSystem bottomParticleSystem;
	private ParticleSystem circularParticleSystem;

	/// <summary>
	/// Looks children up by exact name, so the prefab needs Top, Left, Right, Bottom and Circular
	/// Particle Emitter, each side with its own Particle Emitter child; if a child is missing, Find
	/// returns null and the access that follows throws.
	/// </summary>
	private void Awake() {
		top = transform.Find("Top").gameObject;
		left = transform.Find("Left").gameObject;
		right = transform.Find("Right").gameObject;
		bottom = transform.Find("Bottom").gameObject;

		// Loaded by name from a Resources folder; the as cast leaves null if an asset is missing.
		circularTexture = Resources.Load("Circle NodePing Indicator", typeof(Texture)) as Texture;
		squareTexture = Resources.Load("Square Node Direction Indicator Side", typeof(Texture)) as Texture;

		topColorizer = top.GetComponent<VertColorizer>();
		leftColorizer = left.GetComponent<VertColorizer>();
		rightColorizer = right.GetComponent<VertColorizer>();
		bottomColorizer = bottom.GetComponent<VertColorizer>();

		circularParticleSystem = transform.Find("Circular Particle Emitter").particleSystem;
		topParticleSystem = top.transform.Find("Particle Emitter").particleSystem;
		leftParticleSystem = left.transform.Find("Particle Emitter").particleSystem;
		rightParticleSystem = right.transform.Find("Particle Emitter").particleSystem;
		bottomParticleSystem = bottom.transform.Find("Particle Emitter").particleSystem;
	}

	// called after instantiate and info is grabbed from pool
	public void Initialize(TeleportNode teleportNode) {
		// Goes up once per Initialize; the matching decrement comes after the object is returned
		// to the pool.
		++numInUse;

		// move to instantiated location
		transform.position = teleportNode.transform.position;

		// set exact positions for cubes
		top.transform.localPosition = new Vector3 (0f, 0f,  5f);
		// Alpha 0 together with the five-unit offsets makes each side start invisible and spread
		// out, until the first fade-in step lifts it to 0.25.
		topColorizer.SetAlpha (0f);
		left.transform.localPosition = new Vector3 (-5f, 0f,  0f);
		leftColorizer.SetAlpha (0f);
		right.transform.localPosition = new Vector3 ( 5f, 0f,  0f);
		rightColorizer.SetAlpha (0f);
		bottom.transform.localPosition = new Vector3 (0f, 0f, -5f);
		bottomColorizer.SetAlpha (0f);

		// Shape and rotation direction are read from teleportNode as the coroutines run, not
		// stored here.
		StartCoroutine(InternalPreRotationFadeIn(teleportNode));
	}

	private IEnumerator InternalPreRotationFadeIn(TeleportNode teleportNode) {
		float duration = 0.4f;
		float timePassed = 0f;
		float pos = 0f;

		// renderer.material gives each side its own material instance, so changing its texture or
		// offset here leaves other objects alone; square sides are also narrowed to 0.92 in x.
		if (teleportNode.GetNodeShape() == Shape.Circle) {
			top.renderer.material.mainTexture = circularTexture;
			left.renderer.material.mainTexture = circularTexture;
			right.renderer.material.mainTexture = circularTexture;
			bottom.renderer.material.mainTexture = circularTexture;
			top.transform.localScale = Vector3.one;
			left.transform.localScale = Vector3.one;
			right.transform.localScale = Vector3.one;
			bottom.transform.localScale = Vector3.one;
		} else {
			top.renderer.material.mainTexture = squareTexture;
			left.renderer.material.mainTexture = squareTexture;
			right.renderer.material.mainTexture = squareTexture;
			bottom.renderer.material.mainTexture = squareTexture;
			top.transform.localScale = new Vector3(0.92f, 1f, 1f);
			left.transform.localScale = new Vector3(0.92f, 1f, 1f);
			right.transform.localScale = new Vector3(0.92f, 1f, 1f);
			bottom.transform.localScale = new Vector3(0.92f, 1f, 1f);
		}

		// Position follows an exponential ease-out, while alpha rises linearly from 0.25 to 1; for
		// example, at 0.2 s, halfway through, alpha is 0.625.
		while (timePassed < duration) {
			pos = Easing.Exponential.easeOut(timePassed / duration);

			top.transform.localPosition = new Vector3 (0f, 0f, 5f - pos * 5f);
			topColorizer.SetAlpha(0.25f + 0.75f * (timePassed / duration));

			left.transform.localPosition = new Vector3 ( -5f + pos * 5f, 0f, 0f);
			leftColorizer.SetAlpha(0.25f + 0.75f * (timePassed / duration));

			right.transform.localPosition = new Vector3 ( 5f - pos * 5f, 0f, 0f);
			rightColorizer.SetAlpha(0.25f + 0.75f * (timePassed / duration));

			bottom.transform.localPosition = new Vector3 ( 0f, 0f, -5f + pos * 5f);
			bottomColorizer.SetAlpha(0.25f + 0.75f * (timePassed / duration));

			yield return new WaitForFixedUpdate();
			timePassed += Time.fixedDeltaTime;
		}

		// make sure they end up at zero just in case
		top.transform.localPosition = Vector3.zero;
		left.transform.localPosition = Vector3.zero;
		right.transform.localPosition = Vector3.zero;
		bottom.transform.localPosition = Vector3.zero;

		// Shape is checked again to choose the follow-up, and both branches finish by returning
		// this object to the pool.
		if (teleportNode.GetNodeShape() == Shape.Circle) {
			StartCoroutine(InternalCircleTeleportNodePing(teleportNode.GetRotationDirection()));
		} else {
			StartCoroutine(InternalSquareTeleportNodePing(teleportNode.GetRotationDirection()));
		}
	}

	/// <summary>
	/// Moves the texture offset of all four sides from 0 toward 1 in x over one second, or toward
	/// -1 for any direction other than Clockwise, then sets it back to zero so a reused ping starts
	/// unscrolled.
	/// </summary>
	private IEnumerator InternalSquareTeleportNodePing(ClockDirection rotationDirection) {
		float duration = 1f;
		float timePassed = 0f;

		while (timePassed < duration) {
			if (rotationDirection == ClockDirection.Clockwise) {
				top.renderer.material.mainTextureOffset =
					left.renderer.material.mainTextureOffset =
						right.renderer.material.mainTextureOffset =
							bottom.renderer.material.mainTextureOffset =
								new Vector2(timePassed / duration, 0f);
			} else {
				top.renderer.material.mainTextureOffset =
					left.renderer.material.mainTextureOffset =
						right.renderer.material.mainTextureOffset =
							bottom.renderer.material.mainTextureOffset =
								new Vector2(-timePassed / duration, 0f);
			}

			yield return new WaitForFixedUpdate();
			timePassed += Time.fixedDeltaTime;
		}

		// make sure the offsets end up at zero
		top.renderer.material.mainTextureOffset =
			left.renderer.material.mainTextureOffset =
				right.renderer.material.mainTextureOffset =
					bottom.renderer.material.mainTextureOffset =
						Vector2.zero;

		// Hides the sides before the burst so that only the particles show.
		topColorizer.SetAlpha(0f);
		leftColorizer.SetAlpha(0f);
		rightColorizer.SetAlpha(0f);
		bottomColorizer.SetAlpha(0f);

		SoundManager.PlayDumbSound (SoundManager.nodeConnectionBurstClip);

		topParticleSystem.Play();
		leftParticleSystem.Play();
		rightParticleSystem.Play();
		bottomParticleSystem.Play();

		// wait for particles to finish
		yield return new WaitForSeconds(2f);

		// numInUse drops only after the object has been handed back to the pool.
		ParticleEffectsPool.ReturnTeleportNodePing (this);

		--numInUse;
	}

	/// <summary>
	/// Sets an absolute y rotation that moves at -90 degrees per second for Clockwise and +90
	/// otherwise, so after one second the effect has turned about a quarter turn; each step writes
	/// the angle outright rather than adding to it.
	/// </summary>
	private IEnumerator InternalCircleTeleportNodePing(ClockDirection rotationDirection) {
		float duration = 1f;
		float timePassed = 0f;

		while (timePassed < duration) {
			if (rotationDirection == ClockDirection.Clockwise) {
				transform.eulerAngles = new Vector3(0f, -90f * timePassed, 0f);
			} else {
				transform.eulerAngles = new Vector3(0f, 90f * timePassed, 0f);
			}


			yield return new WaitForFixedUpdate();
			timePassed += Time.fixedDeltaTime;
		}

		topColorizer.SetAlpha(0f);
		leftColorizer.SetAlpha(0f);
		rightColorizer.SetAlpha(0f);
		bottomColorizer.SetAlpha(0f);

		SoundManager.PlayDumbSound (SoundManager.nodeConnectionBurstClip);

		// Circle nodes use the single central emitter instead of the four side emitters.
		circularParticleSystem.Play();

		// wait for particles to finish
		yield return new WaitForSeconds(2f);

		ParticleEffectsPool.ReturnTeleportNodePing (this);

		--numInUse;
	}
}
