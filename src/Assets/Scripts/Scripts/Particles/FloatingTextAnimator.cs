/*
 * Animates a pooled floating TextMesh. Colour, uniform scale, alpha and local position can each be
 * tweened on their own in Update, with one of four easing curves and an optional delay. A despawn
 * timer returns the object to FloatingTextPool. Setup methods return the animator itself so calls
 * can be chained. Reset restores a reused instance to black, scale 0.5 and a 90-degree X rotation,
 * with every tween and the timer stopped.
 */
using UnityEngine;
using System.Collections;

public class FloatingTextAnimator : MonoBehaviour {
    /// <summary>
    /// With t = elapsed / duration: Linear gives t; Bounce goes 0 to 1 at half time and back to 0
    /// (t = 0.25 gives 0.5, t = 1 gives 0); Sinusoidal gives sin(t * pi / 2); Squared gives t * t.
    /// </summary>
    public enum AnimationEase {
        Linear,
        Bounce,
        Sinusoidal,
        Squared
    }

    /// <summary>
    /// Tells DelayCoroutine which animation flag to raise.
    /// </summary>
    private enum AnimationType {
        Color,
        Size,
        Transparency,
        Position,
    }

    // Attributes
    private TextMesh tMesh;

    // Properties
    private bool animateColor = false;
    /// <summary>
    /// Colour and alpha tweens share renderer.material.color; the colour tween writes only r, g, b
    /// and the alpha tween only a.
    /// </summary>
    private Color startingColor;
    private Color endingColor;
    private AnimationEase colorEase;
    private float colorAnimationDuration;
    private float colorAnimationTime;

    private bool animateSize = false;
    private float startingSize;
    private float endingSize;
    private AnimationEase sizeEase;
    private float sizeAnimationDuration;
    private float sizeAnimationTime;
    /// <summary>
    /// Scale held when no size tween runs; Update rewrites the scale from it every frame.
    /// </summary>
    private float textSize;

    private bool animateTransparency = false;
    private float startingTransparency;
    private float endingTransparency;
    private AnimationEase transparencyEase;
    private float transparencyAnimationDuration;
    private float transparencyAnimationTime;

    private bool animatePosition = false;
    private Vector3 startingPosition;
    private Vector3 endingPosition;
    private AnimationEase positionEase;
    private float positionAnimationDuration;
    private float positionAnimationTime;

    private bool doDespawn = false;
    private float despawnDuration;
    private float despawnTime;

    
    // Core methods

    private void Awake() {
        tMesh = GetComponent<TextMesh>();
    }

    private void Update() {

        // Animate color if needed
        if (animateColor) {
            // On the last step, time is clamped to the duration so the final frame applies exactly
            // t = 1 before the flag is cleared.
            colorAnimationTime += Time.deltaTime;

            if (colorAnimationTime >= colorAnimationDuration) {
                colorAnimationTime = colorAnimationDuration;
                animateColor = false;
            }

            float timeVar = 0f;

            switch (colorEase) {
            case AnimationEase.Linear:
                timeVar = colorAnimationTime / colorAnimationDuration;
                break;
            case AnimationEase.Bounce:
                timeVar = (1f - Mathf.Abs(colorAnimationTime / (colorAnimationDuration * 0.5f) - 1f));
                break;
            case AnimationEase.Sinusoidal:
                timeVar = Mathf.Sin(colorAnimationTime / (colorAnimationDuration) * Mathf.PI * 0.5f);
                break;
            case AnimationEase.Squared:
                timeVar = Mathf.Pow(colorAnimationTime / colorAnimationDuration, 2f);
                break;
            }

            // Blends rgb by the eased factor and keeps the current alpha.
            renderer.material.color = new Color(endingColor.r * timeVar + startingColor.r * (1f - timeVar),
                                                endingColor.g * timeVar + startingColor.g * (1f - timeVar),
                                                endingColor.b * timeVar + startingColor.b * (1f - timeVar),
                                                renderer.material.color.a);
        }

        // Animate size if needed
        if (animateSize) {
            sizeAnimationTime += Time.deltaTime;

            if (sizeAnimationTime >= sizeAnimationDuration) {
                sizeAnimationTime = sizeAnimationDuration;
                animateSize = false;
                // The held size becomes where the curve ends: startingSize for Bounce, which
                // returns to 0, and endingSize for the other curves.
                textSize = sizeEase == AnimationEase.Bounce ? startingSize : endingSize;
            }

            float timeVar = 0f;

            switch (sizeEase) {
            case AnimationEase.Linear:
                timeVar = sizeAnimationTime / sizeAnimationDuration;
                break;
            case AnimationEase.Bounce:
                timeVar = (1f - Mathf.Abs(sizeAnimationTime / (sizeAnimationDuration * 0.5f) - 1f));
                break;
            case AnimationEase.Sinusoidal:
                timeVar = Mathf.Sin(sizeAnimationTime / (sizeAnimationDuration) * Mathf.PI * 0.5f);
                break;
            case AnimationEase.Squared:
                timeVar = Mathf.Pow(sizeAnimationTime / sizeAnimationDuration, 2f);
                break;
            }

            // Blends scale by the eased factor; for example, Linear at half time from 0.5 to 1.5
            // gives 1.0.
            transform.localScale = Vector3.one * (endingSize * timeVar + startingSize * (1f - timeVar));
        } else {
            // Without a size tween, the scale is forced to textSize, so scale set elsewhere is
            // overwritten on the next frame.
            transform.localScale = Vector3.one * textSize;
        }

        // Animate transparency if needed
        if (animateTransparency) {
            transparencyAnimationTime += Time.deltaTime;

            if (transparencyAnimationTime >= transparencyAnimationDuration) {
                transparencyAnimationTime = transparencyAnimationDuration;
                animateTransparency = false;
            }

            float timeVar = 0f;

            switch (transparencyEase) {
            case AnimationEase.Linear:
                timeVar = transparencyAnimationTime / transparencyAnimationDuration;
                break;
            case AnimationEase.Bounce:
                timeVar = (1f - Mathf.Abs(transparencyAnimationTime / (transparencyAnimationDuration * 0.5f) - 1f));
                break;
            case AnimationEase.Sinusoidal:
                timeVar = Mathf.Sin(transparencyAnimationTime / (transparencyAnimationDuration) * Mathf.PI * 0.5f);
                break;
            case AnimationEase.Squared:
                timeVar = Mathf.Pow(transparencyAnimationTime / transparencyAnimationDuration, 2f);
                break;
            }

            // Writes only alpha and keeps the current rgb.
            renderer.material.color = new Color(renderer.material.color.r,
                                                renderer.material.color.g,
                                                renderer.material.color.b,
                                                endingTransparency * timeVar + startingTransparency * (1f - timeVar));
        }

        // Animate position if needed
        if (animatePosition) {
            positionAnimationTime += Time.deltaTime;

            if (positionAnimationTime >= positionAnimationDuration) {
                positionAnimationTime = positionAnimationDuration;
                animatePosition = false;
            }

            float timeVar = 0f;

            switch (positionEase) {
            case AnimationEase.Linear:
                timeVar = positionAnimationTime / positionAnimationDuration;
                break;
            case AnimationEase.Bounce:
                timeVar = (1f - Mathf.Abs(positionAnimationTime / (positionAnimationDuration * 0.5f) - 1f));
                break;
            case AnimationEase.Sinusoidal:
                timeVar = Mathf.Sin(positionAnimationTime / (positionAnimationDuration) * Mathf.PI * 0.5f);
                break;
            case AnimationEase.Squared:
                timeVar = Mathf.Pow(positionAnimationTime / positionAnimationDuration, 2f);
                break;
            }

            // Blends local position, not world position, by the eased factor.
            transform.localPosition = (endingPosition * timeVar) + (startingPosition * (1f - timeVar));
        }

        // Particle despawn logic
        if (doDespawn) {
            despawnTime += Time.deltaTime;

            // When the timer expires, the text goes back to the pool while any running tweens are
            // left as they are.
            if (despawnTime >= despawnDuration) {
                doDespawn = false;
                FloatingTextPool.instance.ReturnFloatingText(this);
            }
        }
    }

    // Animation methods

    public FloatingTextAnimator StartColorAnimation(Color startingColor, Color endingColor, float duration, AnimationEase ease, float delay = 0) {
        this.startingColor = startingColor;
        this.endingColor = endingColor;
        this.colorAnimationDuration = duration;
        this.colorAnimationTime = 0f;
        this.colorEase = ease;

        if (delay > 0f) {
            StartCoroutine(DelayCoroutine(AnimationType.Color, delay));
        } else {
            animateColor = true;
        }

        return this;
    }

    public FloatingTextAnimator SetColor(Color color) {
        renderer.material.color = new Color(color.r, color.g, color.b, renderer.material.color.a);
        return this;
    }

    public FloatingTextAnimator StartSizeAnimation(float startingSize, float endingSize, float duration, AnimationEase ease, float delay = 0) {
        this.startingSize = startingSize;
        this.endingSize = endingSize;
        this.sizeAnimationDuration = duration;
        this.sizeAnimationTime = 0f;
        this.sizeEase = ease;

        if (delay > 0f) {
            StartCoroutine(DelayCoroutine(AnimationType.Size, delay));
        } else {
            // Without a delay, the start scale is applied at once; with a delay, the text keeps
            // textSize until the tween begins.
            transform.localScale = Vector3.one * this.startingSize;
            animateSize = true;
        }

        return this;
    }

    public FloatingTextAnimator SetSize(float size) {
        transform.localScale = Vector3.one * size;
        // Also updates textSize so the hold in Update keeps this size.
        textSize = size;
        return this;
    }

    public FloatingTextAnimator StartTransparencyAnimation(float startingTransparency, float endingTransparency, float duration, AnimationEase ease, float delay = 0) {
        this.startingTransparency = startingTransparency;
        this.endingTransparency = endingTransparency;
        this.transparencyAnimationDuration = duration;
        this.transparencyAnimationTime = 0f;
        this.transparencyEase = ease;

        if (delay > 0f) {
            StartCoroutine(DelayCoroutine(AnimationType.Transparency, delay));
        } else {
            animateTransparency = true;
        }

        return this;
    }

    public FloatingTextAnimator SetTransparency(float transparency) {
        renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, transparency);
        return this;
    }

    public FloatingTextAnimator StartPositionAnimation(Vector3 startingPosition, Vector3 endingPosition, float duration, AnimationEase ease, float delay = 0) {
        this.startingPosition = startingPosition;
        this.endingPosition = endingPosition;
        this.positionAnimationDuration = duration;
        this.positionAnimationTime = 0f;
        this.positionEase = ease;

        if (delay > 0f) {
            StartCoroutine(DelayCoroutine(AnimationType.Position, delay));
        } else {
            animatePosition = true;
        }

        return this;
    }

    public FloatingTextAnimator SetPosition(Vector3 position) {
        transform.localPosition = position;
        // Places the text in local space, then flattens world y to 0.
        transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
        return this;
    }

    private IEnumerator DelayCoroutine(AnimationType type, float delay) {
        // The stored parameters are read only once the flag is raised, so a later Start call made
        // during the delay replaces them.
        yield return new WaitForSeconds(delay);

        switch (type) {
        case AnimationType.Color:
            animateColor = true;
            break;
        case AnimationType.Size:
            animateSize = true;
            break;
        case AnimationType.Transparency:
            animateTransparency = true;
            break;
        case AnimationType.Position:
            animatePosition = true;
            break;
        }
    }

    // Despawn methods

    public FloatingTextAnimator StartDespawnTimer(float duration) {
        // Counted in Update with Time.deltaTime; a new call restarts the count.
        despawnDuration = duration;
        despawnTime = 0f;
        doDespawn = true;
        return this;
    }

    // Helper methods

    public FloatingTextAnimator SetText(string text) {
        this.tMesh.text = text;
        return this;
    }

    public FloatingTextAnimator SetAnchor(TextAnchor anchor) {
        this.tMesh.anchor = anchor;
        return this;
    }

    public void Despawn() {
        // Returns the text to the pool immediately, without waiting for a timer.
        FloatingTextPool.instance.ReturnFloatingText(this);
    }

    /// <summary>
    /// Meant for reuse from the pool: clears every tween flag and the despawn timer, and restores
    /// the default anchor, colour, scale and rotation.
    /// </summary>
    public void Reset() {
        animateColor = false;
        animateSize = false;
        animateTransparency = false;
        animatePosition = false;
        doDespawn = false;
        tMesh.anchor = TextAnchor.MiddleCenter;
        renderer.material.color = Color.black;
        transform.localScale = Vector3.one * 0.5f;
        transform.eulerAngles = new Vector3(90f, 0f, 0f);
        textSize = 0.5f;
    }
}
