/*
 * Queues short text messages and shows them one at a time in a black box drawn on the toast
 * toolkit, fading the box and its text in and out. AddToast and AddToastWithButtons enqueue;
 * ShowNextToast dequeues into ShowToast, which picks one of two text instances by impact, lays out
 * any buttons below it and sizes and places the box around them. Update retires a timed toast once
 * hideTime passes and moves on to the next one. A toast with buttons stays until OnTouchUpButton
 * sees a release over one of its buttons, then hides it, runs that button's action and shows the
 * next queued toast unless the action has already shown one. The static entry points work through
 * the instance set in Awake and do nothing before it exists.
 */
using UnityEngine;
using System.Collections.Generic;

//Short messages over everything else, one at a time, on a toolkit of their own.
//A toast with buttons waits for the player's choice.
public class ToastUI : MonoBehaviour {

	/// <summary>
	/// Ordered row by row in a 3 by 3 grid: BoxPosition takes the column as the value mod 3 and the
	/// row as the value divided by 3, so Bottom (7) is column 1, row 2, and the order must stay as
	/// it is.
	/// </summary>
	public enum ToastPosition {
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

	/// <summary>
	/// The value indexes toastTexts (Small 0, Normal 1), so there is one text instance for each
	/// member.
	/// </summary>
	public enum ToastImpact {
		Small,
		Normal
	};

	private class Toast {
		public string text;
		public string id;
		public float seconds;
		public ToastPosition position;
		public ToastImpact impact;
		/// <summary>
		/// Empty arrays by default, so a timed toast reads Length 0 rather than null; a toast with
		/// buttons is never expired by Update, and labels and actions are read by the same index.
		/// </summary>
		public string[] buttonLabels = new string[0];
		public System.Action[] buttonActions = new System.Action[0];
	}

	private const string TOOLKIT_NAME = "Toast Toolkit";
	private const int MARGIN = 10;
	private const float FADE_TIME = 0.25f;

	private static ToastUI instance;
	private UIText textFont;
	private UISlice9 box;
	private UITextInstance[] toastTexts = new UITextInstance[2];
	/// <summary>
	/// Grows together with buttonTexts in GetButton and is reused by later toasts; each button's
	/// userData is its index into both lists.
	/// </summary>
	private List<UISlice9> buttons = new List<UISlice9>();
	private List<UITextInstance> buttonTexts = new List<UITextInstance>();
	private Queue<Toast> queue = new Queue<Toast>();
	private Toast showing;
	/// <summary>
	/// The Time.time at which the shown timed toast expires, set in ShowToast from its seconds.
	/// </summary>
	private float hideTime;

	void Awake() {
		instance = this;

		textFont = new UIText(UI.GetToolkitWithName(TOOLKIT_NAME), "Arial", "Arial.png");
		textFont.wrapMode = UITextLineWrapMode.MinimumLength;
		// Long text wraps at 60% of the screen width, e.g. 576 pixels on a 960-pixel screen.
		textFont.lineWrapWidth = Camera.main.pixelWidth * 0.6f;
		textFont.alignMode = UITextAlignMode.Center;
		box = UISlice9.create(UI.GetToolkitWithName(TOOLKIT_NAME), "Black Square.png", "Black Square.png", 0, 0, 1, 1, 4, 4, 4, 4);
		// Disabled so the box itself never passes a hit test; only its buttons take touches.
		box.disabled = true;
		box.hidden = true;
		box.SetCenterColor(Color.black);
		box.position = new Vector3(0, 0, -5);
		for (int i = 0; i < toastTexts.Length; i++) {
			// Each instance gets the scale for the impact equal to its index and keeps it, so only
			// the text changes between toasts.
			toastTexts[i] = textFont.addTextInstance(" ", 0, 0, TextScale((ToastImpact)i));
			// Parented to the box so the pixelsFromTop call in ShowToast places the text inside
			// the box.
			toastTexts[i].parentUIObject = box;
			toastTexts[i].depth = -1;
			toastTexts[i].hidden = true;
		}
	}

	void Update() {
		if (showing != null && showing.buttonLabels.Length == 0 && Time.time >= hideTime) {
			HideToast();
			ShowNextToast();
		}
	}

	public static void AddToast(string text, string id, float seconds, ToastPosition position, ToastImpact impact) {
		// A toast whose id is already shown or waiting is dropped, so repeating the same message
		// shows it once.
		if (instance == null || instance.IsShownOrQueued(id))
			return;
		instance.queue.Enqueue(new Toast { text = text, id = id, seconds = seconds, position = position, impact = impact });
		if (instance.showing == null)
			instance.ShowNextToast();
	}

	//Shown at once: the toast of the same id gets the new text and time, any other one gives way
	public static void InjectToast(string text, string id, float seconds, ToastPosition position, ToastImpact impact) {
		if (instance == null)
			return;
		// A toast waiting for a choice is not pushed aside: the new one queues behind it.
		if (instance.showing != null && instance.showing.buttonLabels.Length > 0) {
			AddToast(text, id, seconds, position, impact);
			return;
		}
		// ShowToast hides the current toast first, and the displaced toast is not queued again.
		instance.ShowToast(new Toast { text = text, id = id, seconds = seconds, position = position, impact = impact });
	}

	//One button a label; the chosen button closes the toast and runs its action (when it has one)
	public static void AddToastWithButtons(string text, string[] buttonLabels, System.Action[] buttonActions, ToastPosition position, ToastImpact impact) {
		if (instance == null)
			return;
		// The text serves as the id; seconds stays 0, which does not matter because a toast with
		// buttons never expires.
		instance.queue.Enqueue(new Toast { text = text, id = text, position = position, impact = impact, buttonLabels = buttonLabels, buttonActions = buttonActions });
		if (instance.showing == null)
			instance.ShowNextToast();
	}

	/// <summary>
	/// True while a toast with buttons is shown or waiting anywhere in the queue.
	/// </summary>
	public static bool IsPendingToastFeedback() {
		if (instance == null)
			return false;
		if (instance.showing != null && instance.showing.buttonLabels.Length > 0)
			return true;
		foreach (Toast toast in instance.queue) {
			if (toast.buttonLabels.Length > 0)
				return true;
		}
		return false;
	}

	private bool IsShownOrQueued(string id) {
		if (showing != null && showing.id == id)
			return true;
		foreach (Toast toast in queue) {
			if (toast.id == id)
				return true;
		}
		return false;
	}

	private float TextScale(ToastImpact impact) {
		// The text height is 1/32 of the screen height for Small and 1/24 for Normal (20 or about
		// 26.7 pixels on a 640-pixel screen), divided by the height of a sample word at scale 1 to
		// give the scale.
		float desiredHeight = Camera.main.pixelHeight / (impact == ToastImpact.Small ? 32f : 24f);
		return desiredHeight / textFont.sizeForText("Toast", 1).y;
	}

	private void ShowNextToast() {
		// With an empty queue showing stays null, so the next AddToast shows its toast at once.
		if (queue.Count > 0)
			ShowToast(queue.Dequeue());
	}

	private void ShowToast(Toast toast) {
		if (showing != null)
			HideToast();
		showing = toast;
		hideTime = Time.time + toast.seconds;

		UITextInstance text = toastTexts[(int)toast.impact];
		text.text = toast.text;
		// Starts fully transparent; the alphaTo call below fades it in.
		text.setColorForAllLetters(new Color(1, 1, 1, 0));
		text.hidden = false;

		float buttonsWidth = 0;
		float buttonHeight = 0;
		// Buttons use the text's scale; buttonsWidth adds a margin after each button, and
		// buttonHeight keeps the last button's height.
		for (int i = 0; i < toast.buttonLabels.Length; i++) {
			UISlice9 button = GetButton(i, toast.buttonLabels[i], text.textScale);
			buttonsWidth += button.width + MARGIN;
			buttonHeight = button.height;
		}

		// The wider of the text and the button row (its trailing margin removed), plus a margin on
		// each side: text 300 with buttons 80 and 100 gives a row of 190 and a width of 320.
		float width = Mathf.Max(text.width, buttonsWidth - MARGIN) + MARGIN * 2;
		// A row of buttons and one more margin are added only when the toast has buttons.
		float height = text.height + MARGIN * 2 + (buttonHeight > 0 ? buttonHeight + MARGIN : 0);
		box.setSize(width, height);
		box.position = BoxPosition(toast.position, width, height);
		box.color = new Color(0, 0, 0, 0);
		box.hidden = false;
		box.alphaTo(FADE_TIME, 0.8f, Easing.Linear.easeInOut);
		// Placed after setSize so the centring uses the new box width.
		text.pixelsFromTop(MARGIN);
		text.alphaTo(FADE_TIME, 1, Easing.Linear.easeInOut);

		// The first button's left edge centres the row: a width of 320 and a row of 190 give 65.
		float left = (width - (buttonsWidth - MARGIN)) * 0.5f;
		for (int i = 0; i < toast.buttonLabels.Length; i++) {
			buttons[i].pixelsFromTopLeft(Mathf.RoundToInt(text.height + MARGIN * 2), Mathf.RoundToInt(left));
			buttonTexts[i].positionCenter();
			left += buttons[i].width + MARGIN;
		}
	}

	private UISlice9 GetButton(int index, string label, float scale) {
		// A new button and its text are created only when this index has never been used before.
		if (buttons.Count <= index) {
			UISlice9 button = UISlice9.create(UI.GetToolkitWithName(TOOLKIT_NAME), "Black Square.png", "Black Square.png", 0, 0, 1, 1, 4, 4, 4, 4);
			button.parentUIObject = box;
			// z -2 relative to the box keeps the button in front of it.
			button.localPosition = new Vector3(0, 0, -2);
			button.userData = index;
			button.onTouchDown += OnTouchDownButton;
			button.onTouchUp += OnTouchUpButton;
			UITextInstance buttonText = textFont.addTextInstance(" ", 0, 0, scale);
			buttonText.parentUIObject = button;
			buttonText.depth = -1;
			buttons.Add(button);
			buttonTexts.Add(buttonText);
		}
		buttonTexts[index].text = label;
		buttonTexts[index].setColorForAllLetters(Color.black);
		buttonTexts[index].hidden = false;
		// The button is the label plus a margin on each side horizontally and half a margin above
		// and below.
		buttons[index].setSize(buttonTexts[index].width + MARGIN * 2, buttonTexts[index].height + MARGIN);
		// White again, undoing the inverted colours a press may have left.
		buttons[index].SetCenterColor(Color.white);
		buttons[index].color = Color.white;
		buttons[index].hidden = false;
		return buttons[index];
	}

	private void OnTouchDownButton(UISlice9 sender) {
		// Colours invert while the finger is down and are restored on release.
		sender.SetCenterColor(Color.black);
		buttonTexts[(int)sender.userData].setColorForAllLetters(Color.white);
	}

	private void OnTouchUpButton(UISlice9 sender) {
		sender.SetCenterColor(Color.white);
		buttonTexts[(int)sender.userData].setColorForAllLetters(Color.black);

		Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
		// The touch position comes in a 150 by 100 space with y pointing up; it becomes top-left
		// screen pixels for hitTest, e.g. (75, 50) on a 960x640 screen gives (480, 320).
		touchPos = new Vector2(touchPos.x / 150 * Camera.main.pixelWidth, (100 - touchPos.y) / 100 * Camera.main.pixelHeight);
		// Only a release over the button chooses it; a release elsewhere only restores its
		// colours.
		if (showing != null && sender.hitTest(touchPos)) {
			// Read before HideToast clears showing.
			System.Action action = showing.buttonActions[(int)sender.userData];
			HideToast();
			if (action != null)
				action();
			// If the action has already shown a toast, the queue waits until that one ends.
			if (showing == null)
				ShowNextToast();
		}
	}

	private void HideToast() {
		// Cleared at once so a new toast can show while the fade-out is still running.
		showing = null;
		foreach (UITextInstance text in toastTexts) {
			// Both text instances fade out, and each is hidden only once its fade has finished.
			text.alphaTo(FADE_TIME, 0, Easing.Linear.easeInOut).onComplete = () => { text.hidden = true; };
		}
		box.alphaTo(FADE_TIME, 0, Easing.Linear.easeInOut).onComplete = () => { box.hidden = true; };
		for (int i = 0; i < buttons.Count; i++) {
			// Buttons are hidden at once, without a fade.
			buttons[i].hidden = true;
			buttonTexts[i].hidden = true;
		}
	}

	//Placed like the hint text: a margin from the screen's edges
	private static Vector3 BoxPosition(ToastPosition position, float width, float height) {
		float screenWidth = Camera.main.pixelWidth;
		float screenHeight = Camera.main.pixelHeight;
		int column = (int)position % 3;
		int row = (int)position / 3;
		// The side margins are 10% of the screen height; the top row sits 15% down and the bottom
		// row ends at 90%. On 960x640, a 320x80 box at Bottom gets x = 320 and y = 496.
		float x = column == 0 ? screenHeight * 0.1f : (column == 1 ? (screenWidth - width) * 0.5f : screenWidth - width - screenHeight * 0.1f);
		float y = row == 0 ? screenHeight * 0.15f : (row == 1 ? (screenHeight - height) * 0.5f : screenHeight * 0.9f - height);
		// y is stored negated, as UI positions are.
		return new Vector3(x, -y, -5);
	}
}
