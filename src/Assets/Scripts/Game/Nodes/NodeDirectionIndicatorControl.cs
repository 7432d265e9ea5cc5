/*
 * Drives a node's direction indicator. A circle indicator spins at 45 degrees per second one way
 * or the other and swaps its texture by direction. A square indicator has its children flipped 180
 * degrees on each direction change. Node calls SetShape to choose which one is visible, then
 * SetDirection followed by BounceDirectionIndicator, which briefly scales this object up and back.
 */
using UnityEngine;
using System.Collections;

public class NodeDirectionIndicatorControl : MonoBehaviour {

    #region Constant Fields
    private const string CIRCLE_CLOCKWISE_TEXTURE_STRING = "Circle Node Clockwise Direction Indicator.png";
    private const string CIRCLE_COUNTER_CLOCKWISE_TEXTURE_STRING = "Circle Node Counter-Clockwise Direction Indicator.png";
    #endregion

    #region Fields
    /// <summary>
    /// Per-instance counter: each bounce takes a new value, and an older bounce that sees a
    /// different value stops, so only the latest bounce controls the scale.
    /// </summary>
    private int BOUNCE_ID;

	private Transform circleNodeDirectionIndicatorTransform;
	private UVTextureMapper circleNodeDirectionIndicatorUVMapper;
	private Transform squareNodeDirectionIndicatorTransform;

	private Shape curShape = Shape.Circle;
	private ClockDirection curDirection = ClockDirection.Clockwise;
    #endregion

    #region General Methods

	void Awake() {
		circleNodeDirectionIndicatorTransform = transform.Find("Circle Node Direction Indicator Center");
		circleNodeDirectionIndicatorUVMapper = circleNodeDirectionIndicatorTransform.GetComponent<UVTextureMapper>();
		squareNodeDirectionIndicatorTransform = transform.Find("Square Node Direction Indicator Center");
		// The square indicator starts hidden, matching the Circle default of curShape.
		squareNodeDirectionIndicatorTransform.gameObject.SetActive(false);
	}

    void Update() {
		circleNodeDirectionIndicatorTransform.Rotate(0f, Time.deltaTime * (curDirection == ClockDirection.Clockwise ? 45 : -45), 0f);
    }

	public void SetShape(Shape shape) {
		if(curShape == shape)return;
		curShape = shape;
		switch(curShape) {
		case Shape.Circle:
			circleNodeDirectionIndicatorTransform.gameObject.SetActive(true);
			squareNodeDirectionIndicatorTransform.gameObject.SetActive(false);
			break;
		case Shape.Square:
			circleNodeDirectionIndicatorTransform.gameObject.SetActive(false);
			squareNodeDirectionIndicatorTransform.gameObject.SetActive(true);
			break;
		}
	}

	public void SetDirection(ClockDirection direction) {
		// The early return matters: each call flips the square children by 180 degrees, so a
		// repeated direction would turn them the wrong way.
		if(curDirection == direction)return;
		curDirection = direction;
		switch(curDirection) {
		case ClockDirection.Clockwise:
			circleNodeDirectionIndicatorUVMapper.SetTexture(CIRCLE_CLOCKWISE_TEXTURE_STRING);
			foreach(Transform t in squareNodeDirectionIndicatorTransform) {
				t.Rotate(0f, -180f, 0f);
			}
			break;
		case ClockDirection.CounterClockwise:
			circleNodeDirectionIndicatorUVMapper.SetTexture(CIRCLE_COUNTER_CLOCKWISE_TEXTURE_STRING);
			foreach(Transform t in squareNodeDirectionIndicatorTransform) {
				t.Rotate(0f, 180f, 0f);
			}
			break;
		}
	}

    public void BounceDirectionIndicator() {
        // Unity cannot start a coroutine on an inactive object, so hidden or pooled nodes skip the
        // bounce.
        if(gameObject.activeInHierarchy) {
            StartCoroutine(InternalBounceDirectionIndicator());
        }
    }

    private IEnumerator InternalBounceDirectionIndicator() {
        float duration = .35f;
        float timePassed = 0f;
        float pos = 0f;
        int myBounceID = ++BOUNCE_ID;
        while(timePassed < duration) {
            pos = Easing.SemiCircle.easeInOut(timePassed / duration);
            // Scale is .25 plus a tenth of the eased value; an eased value of 0.5 gives .30, and y
            // stays 1. Time advances by the fixed step after each WaitForFixedUpdate, and the last
            // line restores .25.
            float scaleValue = .25f + pos * .1f;
            transform.localScale = new Vector3(scaleValue, 1f, scaleValue);
            yield return new WaitForFixedUpdate();
            if(myBounceID != BOUNCE_ID) {
                yield break;
            }
            timePassed += Time.fixedDeltaTime;
        }
        transform.localScale = new Vector3(.25f, 1f, .25f);
    }
    #endregion
}
