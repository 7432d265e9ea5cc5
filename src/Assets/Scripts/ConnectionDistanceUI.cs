/*
 * Shows a counter reading "Distance::current/max" near the top-right of the screen. It is hidden
 * by default and driven through static methods that reach one instance set in Awake. SetDistance
 * and SetMaxDistance rewrite the text and, only when the over-limit state flips, fade it to half
 * opacity or back to full. Every static method does nothing, or returns false, until Awake has
 * run.
 */
using UnityEngine;

public class ConnectionDistanceUI : MonoBehaviour {
    const string CONNECTION_DISTANCE_PREPEND = "Distance::";

    public static ConnectionDistanceUI instance;

    UIText textFont;

    UITextInstance connectionDistanceText;

    /// <summary>
    /// Holds the over-limit state last applied, so a fade starts only on a change and not on every
    /// update.
    /// </summary>
    bool overConnected;
    bool displayingDistance;

    int curDistance;
    int maxDistance;

    void Awake() {
        instance = this;

        textFont = new UIText(UI.GetToolkitWithName("In Game Toolkit"), "Arial", "Arial.png");
	
		// The text is measured at scale 1 so that desiredHeight / standardizedHeight gives a scale
		// for one twenty-fourth of the screen height, using integer division; e.g. a 960 px tall
		// screen gives 40 px text.
		float standardizedHeight = textFont.sizeForText(CONNECTION_DISTANCE_PREPEND + "0/100", 1f).y;
		float desiredHeight = Camera.main.pixelHeight / 24;
		
		connectionDistanceText = textFont.addTextInstance(CONNECTION_DISTANCE_PREPEND + "0/100", 0, 0, desiredHeight / standardizedHeight);
		connectionDistanceText.depth = -1;
		
		int spacePt02 = Mathf.RoundToInt(Camera.main.pixelHeight * 0.02f);
		
		int xCoord = Mathf.RoundToInt((2f * CameraScript.widthBezzelPixels) + Camera.main.pixelHeight * 0.02f);
		
		// Placed 2% of the screen height from the top and, from the right, twice the bezel width
		// plus 2% of the height.
		connectionDistanceText.pixelsFromTopRight(spacePt02, xCoord);
		
		connectionDistanceText.color = Color.black;
		connectionDistanceText.hidden = true;
	}

	public static void SetMaxDistance(int newMaxDistance) {
		if(instance != null) {
			instance.maxDistance = newMaxDistance;
			instance.connectionDistanceText.text = CONNECTION_DISTANCE_PREPEND + instance.curDistance  + "/" + instance.maxDistance;
		
			// Only a change of state triggers a fade: over the limit fades to 0.5 alpha, back
			// within it fades to 1, each over a quarter second.
			if(instance.overConnected && !IsOverConnected()) {
				instance.overConnected = false;
				instance.connectionDistanceText.alphaTo(0.25f, 1f, Easing.Linear.easeInOut);
			}
			else if(!instance.overConnected && IsOverConnected()) {
				instance.overConnected = true;
				instance.connectionDistanceText.alphaTo(0.25f, 0.5f, Easing.Linear.easeInOut);
			}
		}
	}
	
	public static void SetDistance(int newDistance) {
		if(instance != null) {
			instance.curDistance = newDistance;
			instance.connectionDistanceText.text = CONNECTION_DISTANCE_PREPEND + instance.curDistance  + "/" + instance.maxDistance;
			
			if(instance.overConnected && !IsOverConnected()) {
				instance.overConnected = false;
				instance.connectionDistanceText.alphaTo(0.25f, 1f, Easing.Linear.easeInOut);
			}
			else if(!instance.overConnected && IsOverConnected()) {
				instance.overConnected = true;
				instance.connectionDistanceText.alphaTo(0.25f, 0.5f, Easing.Linear.easeInOut);
			}
		}
	}
	
	public static void DisableConnectionDistanceGUI() {
		if(instance != null) {
			instance.displayingDistance = false;
			instance.connectionDistanceText.hidden = true;
		}
	}
	
	public static void EnableConnectionDistanceGUI() {
		if(instance != null) {
			instance.displayingDistance = true;
			instance.connectionDistanceText.hidden = false;
			instance.connectionDistanceText.text = CONNECTION_DISTANCE_PREPEND + instance.curDistance  + "/" + instance.maxDistance;
		}
	}
	
	public static void BounceText() {
		if(instance != null) {
			// Grows to 1.5x over a quarter second, then the completion callback shrinks it back to
			// normal size.
			instance.connectionDistanceText.scaleTo(0.25f, Vector3.one * 1.5f, Easing.Sinusoidal.easeOut).onComplete = delegate() {
				instance.connectionDistanceText.scaleTo(0.25f, Vector3.one, Easing.Sinusoidal.easeIn);
			};
		}
	}
	
	public static bool IsOverConnected() {
		if(instance != null) {
			// Only strictly greater counts as over, so 100/100 returns false.
			if(instance.curDistance > instance.maxDistance) {
				return true;
			}
			
			return false;
		}
		
		return false;
	}
}
