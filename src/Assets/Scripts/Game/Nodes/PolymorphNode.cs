/*
 * A special node that flips each entering charger's shape between Circle and Square, with a
 * matching expanding ring particle, instead of checking the shape as a plain node does.
 */
using UnityEngine;

public class PolymorphNode : Node {

    #region General Methods
    public PolymorphNode() {
    }

    public void InitializePolymorphNode(Vector2 position, ClockDirection direction) {
        // SetNodeShape is overridden to do nothing, so passing Neutral leaves the node's shape,
        // texture and indicator as they were.
        InitializeNode(position, Shape.Neutral, direction);
    }
    #endregion

    #region Node Methods
    public override void OnNodeEnter(Charger charger) {
        SoundManager.PlayDumbSound(SoundManager.shapeChangeClip);

        // The base is not called, so no shape mismatch can lose the level here; a charger of any
        // other shape only hears the sound.
        switch(charger.GetShape()) {
		case Shape.Circle:
			charger.SetShape(Shape.Square);
			ImageParticlePool.GetImageParticle()
					.SetTexture("Square Ring.png")
					.SetPosition(transform.position, false)
					.AnimateScale(Vector3.one * 4f, Vector3.one * 12f, 1f, Easing.Exponential.easeOut, 0f)
					.AnimateAlpha(1f, 0f, .5f, Easing.Linear.easeInOut, .75f)
					.DelayedTimeout(1.25f);
            break;
		case Shape.Square:
			charger.SetShape(Shape.Circle);
			ImageParticlePool.GetImageParticle()
				.SetTexture("Circle Ring.png")
				.SetPosition(transform.position, false)
				.AnimateScale(Vector3.one * 4f, Vector3.one * 12f, 1f, Easing.Exponential.easeOut, 0f)
				.AnimateAlpha(1f, 0f, .5f, Easing.Linear.easeInOut, .75f)
				.DelayedTimeout(1.25f);
            break;
        }
    }
    #endregion

	public override void SetNodeShape(Shape newShape) {
	}
}
