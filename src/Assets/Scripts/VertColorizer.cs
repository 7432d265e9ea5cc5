/*
 * Colours all four vertices of a quad mesh with one colour and can fade its alpha in or out at a
 * set rate per second. Every change refills the one vertColors array and assigns it to the mesh
 * again.
 */
using UnityEngine;
using System.Collections;

public class VertColorizer : MonoBehaviour {
	public Color initialColor = Color.white;

	private enum Fading {
		None,
		FadeIn,
		FadeOut
	}

	private Fading fading;
	private Color currentColor;
	private Color[] vertColors;
	private MeshFilter meshFilter;

	private void Awake() {
		// Exactly four colours are written, so the mesh is expected to be a four-vertex quad,
		// because Unity requires the colour array length to match the vertex count.
		vertColors = new Color[4];
		meshFilter = GetComponent<MeshFilter>();
		currentColor = initialColor;

		// init with the initial color
		for (int i = 0; i < 4; ++i) {
			vertColors[i] = currentColor;
		}

		meshFilter.mesh.colors = vertColors;
	}

	/// <summary>
	/// Unlike SetColorAndAlpha, this also replaces initialColor.
	/// </summary>
	public void SetColor(Color color) {
		initialColor = color;
		currentColor = color;

		// init with the initial color
		for (int i = 0; i < 4; ++i) {
			vertColors[i] = currentColor;
		}

		meshFilter.mesh.colors = vertColors;
	}

	public void SetAlpha(float alpha) {
		currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);

		for (int i = 0; i < 4; ++i) {
			vertColors[i] = currentColor;
		}

		meshFilter.mesh.colors = vertColors;
	}

	public void SetColorAndAlpha(Color color, float alpha) {
		currentColor = new Color(color.r, color.g, color.b, alpha);

		// init with the initial color
		for (int i = 0; i < 4; ++i) {
			vertColors[i] = currentColor;
		}

		meshFilter.mesh.colors = vertColors;
	}

	public void FadeOut(float rate = 1f) {
		StartCoroutine(InternalFadeOut(rate));
	}

	/// <summary>
	/// FadeIn and FadeOut share the fading flag, so starting one makes a running opposite fade stop
	/// at its next check, and only the fade that still owns the flag resets it. Alpha moves by rate
	/// per second: rate 2 takes alpha from 1 to 0 in about half a second, and the last step can go
	/// below 0.
	/// </summary>
	private IEnumerator InternalFadeOut(float rate) {
		fading = Fading.FadeOut;
		while (GetAlpha() > 0f && fading == Fading.FadeOut) {
			SetAlpha(GetAlpha() - Time.fixedDeltaTime * rate);
			yield return new WaitForFixedUpdate ();
		}
		if (fading == Fading.FadeOut) {
			fading = Fading.None;
		}
	}

	public void FadeIn(float rate = 1f) {
		StartCoroutine(InternalFadeIn(rate));
	}

	private IEnumerator InternalFadeIn(float rate) {
		fading = Fading.FadeIn;
		while (GetAlpha() < 1f && fading == Fading.FadeIn) {
			SetAlpha(GetAlpha() + Time.fixedDeltaTime * rate);
			yield return new WaitForFixedUpdate ();
		}
		if (fading == Fading.FadeIn) {
			fading = Fading.None;
		}
	}

	public Color GetColor() {
		return currentColor;
	}

	public float GetAlpha() {
		return currentColor.a;
	}
}
