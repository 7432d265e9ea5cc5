/*
 * Scrolls the assigned material's texture sideways by half a unit per second, so every renderer
 * that shares that material scrolls together.
 */
using UnityEngine;

public class SquareNodeDirectionIndicatorRotater : MonoBehaviour {
	public Material squareNodeDirectionIndicatorMaterial;

	// Update is called once per frame
	void Update () {
		var newTextureOffsetX = squareNodeDirectionIndicatorMaterial.mainTextureOffset.x + Time.deltaTime / 2f;

		// Wraps the offset back to at most 1 so it never grows without bound.
		while (newTextureOffsetX > 1f) {
			--newTextureOffsetX;
		}

		squareNodeDirectionIndicatorMaterial.mainTextureOffset =
			new Vector2(newTextureOffsetX, squareNodeDirectionIndicatorMaterial.mainTextureOffset.y);
	}
}
