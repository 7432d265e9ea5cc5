/*
 * Shows one centred hint label in screen space and fades it in or out each frame, depending on
 * editor state, player inactivity and elapsed level time. Other code calls SetHintText through the
 * static instance to set the wording, delay and anchor. Awake must run first to build the label,
 * because SetHintText only checks that the instance exists. An empty string disables the hint
 * until non-empty text arrives, and FadeTextIn refuses to show it while disabled.
 */
using UnityEngine;

public class HintUI : MonoBehaviour {

	public static HintUI instance;
	UIText textFont;
	UITextInstance hintText;
	float hintDelay;
	bool displayingText;
	bool hintTextDisabled;

	public enum HintPosition {
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	};

	void Awake() {
		instance = this;

		// The wrap width is a quarter of the screen width, so long hints break into several
		// centred lines.
		textFont = new UIText(UI.GetToolkitWithName("In Game Toolkit"), "Arial", "Arial.png");
		textFont.wrapMode = UITextLineWrapMode.MinimumLength;
		textFont.lineWrapWidth = Camera.main.pixelWidth * 0.25f;
		textFont.alignMode = UITextAlignMode.Center;

		float textSourceSize = textFont.sizeForText("Hint Text").y;
		float textDestinationSize = Camera.main.pixelHeight / 24.0f;
		// The scale makes one line of hint text one twenty-fourth of the screen height; on a
		// 720-pixel screen that is 30 pixels, so text that measures 15 high is scaled by 2.
		hintText = textFont.addTextInstance("Hint Text", 0, 0, textDestinationSize / textSourceSize);
		hintText.hidden = true;
		// Alpha starts at zero so the first fade-in begins from invisible.
		hintText.color = new Color(0, 0, 0, 0);
	}

	void Update() {
		if (LevelEditorUI.IsInLevelEditor() && !LevelEditorUI.IsPlaytesting()) {
			//In the level editor, we always show hint text
			if (!displayingText) {
				FadeTextIn();
			}
			return;
		}

		if (GameTracker.GetGameIsActive() || MainMenuUI.GetIsInMenu()) {
			if (!displayingText) {
				//We want to make the hints show up after some period of inactivity
				//The second condition occurs so that once the inactivity time elapses, the hints will stay visible even
				//If there is inactivity
				if (Time.realtimeSinceStartup - GameTracker.GetLastActionTime() >= hintDelay
				    || GameTracker.GetTimePassed() >= 5 * LevelConstructor.GetLevelTimeTrophy()) {
					FadeTextIn();
				}
			} else {
				//If there is no inactivity the hints should disappear
				if (Time.realtimeSinceStartup - GameTracker.GetLastActionTime() < hintDelay
				    && GameTracker.GetTimePassed() < 5 * LevelConstructor.GetLevelTimeTrophy()) {
					FadeTextOut();
				}
			}
		}
		else {
			//This is currently covered by the cases above
			//But just in case new conditions are added under which hint text should be shown...
			if (displayingText) {
				FadeTextOut();
			}
		}
	}

	void FadeTextIn() {
		if (!hintTextDisabled) {
			displayingText = true;
			hintText.hidden = false;
			// In UIToolkit's alphaTo the first argument is the duration and the second is the
			// target alpha.
			hintText.alphaTo(1, 1, Easing.Linear.easeInOut);
		}
	}

	void FadeTextOut() {
		displayingText = false;

		var tween = hintText.alphaTo(0.35f, 0, Easing.Linear.easeInOut);
		// The label is hidden only after the fade ends, so the fade stays visible while it runs.
		tween.onComplete = () => { hintText.hidden = true; 
		};
	}

	public static void SetHintText(string text, float delay, HintPosition position) {
		if (instance != null) {
			if (text != string.Empty) {
				instance.hintText.text = text;
				instance.hintTextDisabled = false;
				if (instance.displayingText) {
					instance.hintText.hidden = false;
				}
			}
			else {
				// A single space replaces the empty text, and the disabled flag keeps Update from
				// fading the label back in.
				instance.hintText.text = " ";
				instance.hintTextDisabled = true;
				instance.hintText.hidden = true;
			}
			instance.hintDelay = delay;
			// The position is computed after the text is set, so the anchor uses the new text's
			// width and height.
			instance.hintText.position = GetTextPosition(position, new Vector2(instance.hintText.width, instance.hintText.height));
		}
	}

	static Vector3 GetTextPosition(HintPosition position, Vector2 textSize) {
		switch (position) {
			case HintPosition.TopLeft:
				// Both margins use the screen height, so they match in pixels. X is the text's
				// centre: on a 1280x720 screen with text 200 wide, TopLeft gives x 72 + 100 = 172
				// and y -108.
				return new Vector3(Camera.main.pixelHeight * 0.1f + (textSize.x * 0.5f),
				         -Camera.main.pixelHeight * 0.15f,
				                   10);
			case HintPosition.Top:
				return new Vector3(Camera.main.pixelWidth * 0.5f,
				         -Camera.main.pixelHeight * 0.15f,
				                   10);
			case HintPosition.TopRight:
				return new Vector3(Camera.main.pixelWidth - (textSize.x * 0.5f + Camera.main.pixelHeight * 0.1f),
				         -Camera.main.pixelHeight * 0.15f,
				                   10);
			case HintPosition.Left:
				return new Vector3(Camera.main.pixelHeight * 0.1f + (textSize.x * 0.5f),
				         -Camera.main.pixelHeight * 0.5f + textSize.y * 0.5f,
				                   10);
			case HintPosition.Center:
				return new Vector3(Camera.main.pixelWidth * 0.5f,
				         -Camera.main.pixelHeight * 0.5f + textSize.y * 0.5f,
				                   10);
			case HintPosition.Right:
				return new Vector3(Camera.main.pixelWidth - (textSize.x * 0.5f + Camera.main.pixelHeight * 0.1f),
				         -Camera.main.pixelHeight * 0.5f + textSize.y * 0.5f,
				                   10);
			case HintPosition.BottomLeft:
				return new Vector3(Camera.main.pixelHeight * 0.1f + (textSize.x * 0.5f),
				         -Camera.main.pixelHeight * 0.9f + textSize.y,
				                   10);
			case HintPosition.Bottom:
				return new Vector3(Camera.main.pixelWidth * 0.5f,
				         -Camera.main.pixelHeight * 0.9f + textSize.y,
				                   10);
			case HintPosition.BottomRight:
				return new Vector3(Camera.main.pixelWidth - (textSize.x * 0.5f + Camera.main.pixelHeight * 0.1f),
				         -Camera.main.pixelHeight * 0.9f + textSize.y,
				                   10);
			default:
				return Vector3.zero;
		}
	}
}
