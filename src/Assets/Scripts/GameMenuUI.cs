/*
 * Builds the in-game pause menu: a gear button that toggles it, three slice-9 buttons that slide
 * in from the screen edges, and a stats box that drops in showing the level name, record and
 * current actions and time, and trophies. All state lives on one instance set in Awake and reached
 * through static methods, which do nothing before then. EnterGameMenu sets inMenu, animates
 * everything into view, fills in the stats and starts a coroutine that ticks the time while the
 * menu stays open. ExitGameMenu clears inMenu and slides everything out, then snaps the buttons
 * back to their off-screen start spots. Button handlers highlight on touch down and act on touch
 * up only if inMenu is set and the release still hits the button.
 */
using UnityEngine;
using System.Collections;

public class GameMenuUI : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so a later-waking instance replaces an earlier one.
	/// </summary>
	public static GameMenuUI instance;

	UIText textFont;

	UIButton menuButton;

	UISlice9 levelSelectButton;
	UITextInstance levelSelectButtonText;
	UISlice9 restartLevelButton;
	UITextInstance restartLevelButtonText;
	UISlice9 nextLevelButton;
	UITextInstance nextLevelButtonText;

	UITextInstance levelNameText;
	UISlice9 levelStatsBox;
	UISprite actionTrophy;
	UISprite timeTrophy;
	UITextInstance recordActionsTakenText;
	UITextInstance recordTimeTakenText;
	UITextInstance currentActionsTakenText;
	UITextInstance currentTimeTakenText;

	/// <summary>
	/// Gates every button handler and keeps the time coroutine looping; set by EnterGameMenu and
	/// cleared by ExitGameMenu.
	/// </summary>
	bool inMenu = false;
	bool gearIsVisible = false;

	void Awake()
	{
		instance = this;

		textFont = new UIText(UI.GetToolkitWithName("Game Menu Toolkit"), "Arial", "Arial.png");
		
		menuButton = UIButton.create(UI.GetToolkitWithName("Game Menu Toolkit"), "Menu Gear.png", "Menu Gear.png", 0, 0);
		menuButton.setSize(Camera.main.pixelHeight * 0.1f, Camera.main.pixelHeight * 0.1f);
		menuButton.centerize();
		// The gear starts fully transparent and disabled though not hidden; FadeInMenuGear is what
		// makes it visible and tappable.
		menuButton.color = new Color(0, 0, 0, 0);
		menuButton.hidden = false;
		menuButton.disabled = true;
		// Taps are ignored while a toast awaits feedback; otherwise each tap toggles between
		// entering and leaving the menu.
		menuButton.onTouchUpInside += delegate(UIButton sender) {
			if(!ToastUI.IsPendingToastFeedback()) {
				if(inMenu) {
					ExitGameMenu();
				}
				else {
					EnterGameMenu();
				}
			}
		};

		float standardizedHeight = textFont.sizeForText("Level Select", 1).y;
		// Integer division gives one twenty-fourth of the screen height; the resulting scale is
		// reused for every button label and stats line.
		float desiredHeight = Camera.main.pixelHeight / 24;

		Vector2 txtDims = textFont.sizeForText("Level Select", desiredHeight / standardizedHeight);
		// The button pads its label by the label's height plus 10 px in width, and doubles the
		// height plus 10 px; e.g. a 200x40 label gives a 250x90 button.
		levelSelectButton = UISlice9.create(UI.GetToolkitWithName("Game Menu Toolkit"), "Black Square.png", "Black Square.png", 0, 0, Mathf.RoundToInt(txtDims.x + txtDims.y + 10), Mathf.RoundToInt(txtDims.y * 2 + 10), 4, 4, 4, 4);
		// Starts just off the left edge (x = -width), centred at half the screen height;
		// EnterGameMenu slides it in from there.
		levelSelectButton.pixelsFromTopLeft(Mathf.RoundToInt(Camera.main.pixelHeight * 0.5f - levelSelectButton.height * 0.5f), Mathf.RoundToInt(-levelSelectButton.width));
		levelSelectButton.onTouchDown += OnTouchDownLevelSelect;
		levelSelectButton.onTouchUp += OnTouchUpLevelSelect;

		levelSelectButtonText = textFont.addTextInstance("Level Select", 0, 0, desiredHeight / standardizedHeight);
		levelSelectButtonText.parentUIObject = levelSelectButton;
		levelSelectButtonText.positionCenter();
		levelSelectButtonText.color = Color.black;

		txtDims = textFont.sizeForText("Restart Level", desiredHeight / standardizedHeight);
		restartLevelButton = UISlice9.create(UI.GetToolkitWithName("Game Menu Toolkit"), "Black Square.png", "Black Square.png", 0, 0, Mathf.RoundToInt(txtDims.x + txtDims.y + 10), Mathf.RoundToInt(txtDims.y * 2 + 10), 4, 4, 4, 4);
		// Restart starts off the right side, at the screen width minus twice the bezel width,
		// centred at 65% of the height.
		restartLevelButton.pixelsFromTopLeft(Mathf.RoundToInt(Camera.main.pixelHeight * 0.65f - restartLevelButton.height * 0.5f), Mathf.RoundToInt(Screen.width - CameraScript.widthBezzelPixels * 2));
		restartLevelButton.onTouchDown += OnTouchDownRestartLevel;
		restartLevelButton.onTouchUp += OnTouchUpRestartLevel;
		
		restartLevelButtonText = textFont.addTextInstance("Restart Level", 0, 0, desiredHeight / standardizedHeight);
		restartLevelButtonText.parentUIObject = restartLevelButton;
		restartLevelButtonText.positionCenter();
		restartLevelButtonText.color = Color.black;
		
		txtDims = textFont.sizeForText("Next Level", desiredHeight / standardizedHeight);
		nextLevelButton = UISlice9.create(UI.GetToolkitWithName("Game Menu Toolkit"), "Black Square.png", "Black Square.png", 0, 0, Mathf.RoundToInt(txtDims.x + txtDims.y + 10), Mathf.RoundToInt(txtDims.y * 2 + 10), 4, 4, 4, 4);
		// Next Level starts off the left edge like Level Select, centred at 80% of the height.
		nextLevelButton.pixelsFromTopLeft(Mathf.RoundToInt(Camera.main.pixelHeight * 0.8f - nextLevelButton.height * 0.5f), Mathf.RoundToInt(-nextLevelButton.width));
		nextLevelButton.onTouchDown += OnTouchDownNextLevel;
		nextLevelButton.onTouchUp += OnTouchUpNextLevel;
		
		nextLevelButtonText = textFont.addTextInstance("Next Level", 0, 0, desiredHeight / standardizedHeight);
		nextLevelButtonText.parentUIObject = nextLevelButton;
		nextLevelButtonText.positionCenter();
		nextLevelButtonText.color = Color.black;

		// Level Stats //
		levelStatsBox = UISlice9.create(UI.GetToolkitWithName("Game Menu Toolkit"), "Black Square.png", "Black Square.png", 0, 0, 100, 100, 4, 4, 4, 4);
		levelStatsBox.disabled = true;
		
		// The initial strings are sample texts whose measured sizes drive the layout below;
		// EnterGameMenu writes the real values.
		levelNameText = textFont.addTextInstance("Level 1-1", 0, 0, desiredHeight / standardizedHeight);
		levelNameText.parentUIObject = levelStatsBox;
		
		levelNameText.color = Color.black;
		
		// Record lines use 0.8 of the standard text height, so they read smaller than the current
		// lines.
		recordActionsTakenText = textFont.addTextInstance("Record Actions Taken :: 999", 0, 0, desiredHeight * 0.8f / standardizedHeight);
		recordActionsTakenText.parentUIObject = levelStatsBox;
		
		recordTimeTakenText = textFont.addTextInstance("Record Time Taken :: 999", 0, 0, desiredHeight * 0.8f / standardizedHeight);
		recordTimeTakenText.parentUIObject = levelStatsBox;
		
		currentActionsTakenText = textFont.addTextInstance("Current Actions Taken :: 999", 0, 0, desiredHeight / standardizedHeight);
		currentActionsTakenText.parentUIObject = levelStatsBox;
		
		currentTimeTakenText = textFont.addTextInstance("Current Actions Taken :: 999", 0, 0, desiredHeight / standardizedHeight);
		currentTimeTakenText.parentUIObject = levelStatsBox;

		recordActionsTakenText.color = Color.black;
		recordTimeTakenText.color = Color.black;
		currentActionsTakenText.color = Color.black;
		currentTimeTakenText.color = Color.black;

		actionTrophy = UISprite.create(UI.GetToolkitWithName("Game Menu Toolkit"), "Action Trophy.png", 0, 0);
		// Each trophy is a square as tall as the two record lines combined, so it spans both of
		// them.
		actionTrophy.setSize(recordActionsTakenText.height + recordTimeTakenText.height, recordActionsTakenText.height + recordTimeTakenText.height);
		actionTrophy.parentUIObject = levelStatsBox;
		actionTrophy.color = Color.black;

		timeTrophy = UISprite.create(UI.GetToolkitWithName("Game Menu Toolkit"), "Time Trophy.png", 0, 0);
		timeTrophy.setSize(recordActionsTakenText.height + recordTimeTakenText.height, recordActionsTakenText.height + recordTimeTakenText.height);
		timeTrophy.parentUIObject = levelStatsBox;
		timeTrophy.color = Color.black;

		// Width is the largest of three values: both trophy widths times 1.5 plus the wider record
		// line with its height as padding, or either current line plus its height. Height is the
		// sum of all five text heights times 1.5.
		levelStatsBox.setSize(Mathf.Max(((actionTrophy.width + timeTrophy.width) * 1.5f) + 
										Mathf.Max(recordActionsTakenText.width + recordActionsTakenText.height, recordTimeTakenText.width + recordTimeTakenText.height),
			                                     currentActionsTakenText.width + currentActionsTakenText.height,
			                                     currentTimeTakenText.width + currentTimeTakenText.height)
			,
			                          Mathf.Max(levelNameText.height + recordActionsTakenText.height + recordTimeTakenText.height +
			                          currentActionsTakenText.height +
			                          currentTimeTakenText.height) * 1.5f);
		
		// Parked at y equal to its own height, the same spot ExitGameMenu returns it to;
		// EnterGameMenu moves it to y = -10% of the screen height.
		levelStatsBox.position = new Vector3(Camera.main.pixelWidth * 0.5f - levelStatsBox.width * 0.5f, levelStatsBox.height);
		levelNameText.pixelsFromTop(Mathf.RoundToInt(levelNameText.height * 0.25f));
		// Trophies sit at the left and right below the level name, level with the record lines,
		// while the two current lines are anchored from the bottom with actions above time.
		actionTrophy.pixelsFromTopLeft(Mathf.RoundToInt(recordActionsTakenText.height * 0.75f + levelNameText.height * 1.5f),
		                           Mathf.RoundToInt(actionTrophy.width * 0.25f + recordActionsTakenText.height * 0.25f));
		timeTrophy.pixelsFromTopRight(Mathf.RoundToInt(recordActionsTakenText.height * 0.75f + levelNameText.height * 1.5f),
                                   Mathf.RoundToInt(timeTrophy.width * 0.25f + recordActionsTakenText.height * 0.25f));
		recordActionsTakenText.pixelsFromTop(Mathf.RoundToInt(recordActionsTakenText.height * 0.25f + levelNameText.height * 1.5f));
		recordTimeTakenText.pixelsFromTop(Mathf.RoundToInt(recordActionsTakenText.height * 1.5f + recordTimeTakenText.height * 0.25f + levelNameText.height * 1.5f));
		currentActionsTakenText.pixelsFromBottom(Mathf.RoundToInt(currentTimeTakenText.height * 1.5f + currentTimeTakenText.height * 0.25f));
		currentTimeTakenText.pixelsFromBottom(Mathf.RoundToInt(currentTimeTakenText.height * 0.25f));
	}

	public static void FadeInMenuGear() {
		if(instance != null) {
			instance.menuButton.hidden = false;
			// Unhides first so the half-second fade can be seen, and allows touches only once the
			// fade completes.
			instance.menuButton.alphaTo(0.5f, 1f, Easing.Linear.easeInOut).onComplete = delegate() {
				instance.menuButton.disabled = false;
			};
		}
	}
	
	public static void FadeOutMenuGear() {
		if(instance != null) {
			// The reverse order of fading in: touches stop at once, and the gear is hidden only
			// after it has faded to transparent.
			instance.menuButton.disabled = true;
			instance.menuButton.alphaTo(0.5f, 0f, Easing.Linear.easeInOut).onComplete = delegate() {
				instance.menuButton.hidden = true;
			}; 
		}
	}

	void OnTouchDownLevelSelect(UISlice9 sender) {
		if(!inMenu) return;
		// Swaps to a black fill with white text as press feedback, only while the menu is open.
		levelSelectButton.SetCenterColor(Color.black);
		levelSelectButtonText.setColorForAllLetters(Color.white);
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
	}
	
	void OnTouchUpLevelSelect(UISlice9 sender) {
		// Colors are restored before the inMenu check, so a press that began in the menu is not
		// left highlighted if the menu closed meanwhile.
		levelSelectButton.SetCenterColor(Color.white);
		levelSelectButtonText.setColorForAllLetters(Color.black);
		
		if(!inMenu) return;
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
		// Treats the touch position as 0-150 across and 0-100 up, flips y and converts to pixels;
		// e.g. (75, 25) on a 1920x1080 screen becomes (960, 810).
		touchPos = new Vector2(touchPos.x / 150 * Camera.main.pixelWidth, (100 - touchPos.y) / 100 * Camera.main.pixelHeight);
		// Acts only if the finger is released still over the button, so dragging off cancels the
		// press.
		if(sender.hitTest(touchPos)) {
			// Closes the menu, clears the level and marks the game inactive before the level
			// selector fades in and the gear and distance counter are hidden.
			CameraScript.ResetCameraZoom();
			ExitGameMenu();
			LevelConstructor.ClearLevel();
			GameTracker.SetGameIsActive(false);
			LevelSelectorUI.FadeInLevelSelector();
			FadeOutMenuGear();
			ConnectionDistanceUI.DisableConnectionDistanceGUI();
		}
	}

	void OnTouchDownRestartLevel(UISlice9 sender) {
		if(!inMenu) return;
		restartLevelButton.SetCenterColor(Color.black);
		restartLevelButtonText.setColorForAllLetters(Color.white);
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
	}
	
	void OnTouchUpRestartLevel(UISlice9 sender) {
		restartLevelButton.SetCenterColor(Color.white);
		restartLevelButtonText.setColorForAllLetters(Color.black);
		
		if(!inMenu) return;
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
		touchPos = new Vector2(touchPos.x / 150 * Camera.main.pixelWidth, (100 - touchPos.y) / 100 * Camera.main.pixelHeight);
		// Restart leaves the camera zoom, gear and distance counter as they are; it only closes
		// the menu and rebuilds the level.
		if(sender.hitTest(touchPos)) {
			ExitGameMenu();
			LevelConstructor.RestartLevel();
		}
	}

	void OnTouchDownNextLevel(UISlice9 sender) {
		if(!inMenu) return;
		nextLevelButton.SetCenterColor(Color.black);
		nextLevelButtonText.setColorForAllLetters(Color.white);
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
	}
	
	void OnTouchUpNextLevel(UISlice9 sender) {
		nextLevelButton.SetCenterColor(Color.white);
		nextLevelButtonText.setColorForAllLetters(Color.black);
		
		if(!inMenu) return;
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
		touchPos = new Vector2(touchPos.x / 150 * Camera.main.pixelWidth, (100 - touchPos.y) / 100 * Camera.main.pixelHeight);
		if(sender.hitTest(touchPos)) {
			CameraScript.ResetCameraZoom();
			ExitGameMenu();
			LevelConstructor.ClearLevel();
			// If the next level does not load, falls back to the level selector and shows a
			// five-second toast at the bottom.
			if(!LevelSelectorUI.TryLoadNextLevel()) {
				LevelSelectorUI.FadeInLevelSelector();
				ToastUI.AddToast("For some reason, we've encountered an error. I'm terribly sorry. Buggy game is buggy :P", "buggy game", 5, ToastUI.ToastPosition.Bottom, ToastUI.ToastImpact.Normal);
			}
		}
	}

	public static void EnterGameMenu() {
		if(instance != null) {
			instance.inMenu = true;
			instance.menuButton.eulerAnglesTo(0.5f, new Vector3(0, 0, 180), Easing.Linear.easeInOut);
			// Both buttons slide to the horizontal centre, shifted left by the bezel width, and
			// keep their current y.
			instance.levelSelectButton.positionTo(0.5f, new Vector3(Screen.width * 0.5f - instance.levelSelectButton.width * 0.5f - CameraScript.widthBezzelPixels, instance.levelSelectButton.localPosition.y), Easing.Exponential.easeOut);
			instance.restartLevelButton.positionTo(0.5f, new Vector3(Screen.width * 0.5f - instance.restartLevelButton.width * 0.5f - CameraScript.widthBezzelPixels, instance.restartLevelButton.localPosition.y), Easing.Exponential.easeOut);
			instance.levelStatsBox.positionTo(0.5f, new Vector3(Camera.main.pixelWidth * 0.5f - instance.levelStatsBox.width * 0.5f, -Camera.main.pixelHeight * 0.1f), Easing.Exponential.easeOut);

			// x is the set index and y the level within the set; both are rounded to ints before
			// use.
			Vector2 levelIndex = LevelConstructor.GetLevelIndex();
			int setOfFiveIndex = Mathf.RoundToInt(levelIndex.x);
			int individualLevelIndex = Mathf.RoundToInt(levelIndex.y);
			
			// Works out the next level: after index 15 it wraps to 0 of the next set; e.g. (1, 15)
			// becomes (2, 0) and (1, 3) becomes (1, 4).
			if(individualLevelIndex == 15) {
				individualLevelIndex = 0;
				setOfFiveIndex++;
			}
			else {
				individualLevelIndex++;
			}
			
			// Next Level slides in only if that level is in a set below 4, is unlocked and, in the
			// demo build, has an index below 8. Otherwise it stays disabled off-screen, and
			// ExitGameMenu reads that to skip sliding it.
			if(setOfFiveIndex < 4 &&
			   LevelSelectorUI.IsLevelUnlocked(setOfFiveIndex, individualLevelIndex) &&
			   // Check on the level index starts with 0.  So level 8 is actually 7.
			   (!MainMenuUI.DEMO_VERSION || individualLevelIndex < 8))
			{
				instance.nextLevelButton.positionTo(0.5f, new Vector3(Screen.width * 0.5f - instance.nextLevelButton.width * 0.5f - CameraScript.widthBezzelPixels,
				                                                                      instance.nextLevelButton.localPosition.y), Easing.Exponential.easeOut);
				instance.nextLevelButton.disabled = false;
			}
			else {
				instance.nextLevelButton.disabled = true;
			}

			// Trophies and records are looked up for the current level, not the next one computed
			// above.
			if(LevelSelectorUI.HasActionTrophy(Mathf.RoundToInt(levelIndex.x), Mathf.RoundToInt(levelIndex.y))) {
				instance.actionTrophy.hidden = false;
			}
			else {
				instance.actionTrophy.hidden = true;
			}

			if(LevelSelectorUI.HasTimeTrophy(Mathf.RoundToInt(levelIndex.x), Mathf.RoundToInt(levelIndex.y))) {
				instance.timeTrophy.hidden = false;
			}
			else {
				instance.timeTrophy.hidden = true;
			}

			instance.levelNameText.text = LevelConstructor.GetLevelName();
			int actions = LevelSelectorUI.GetActionRecord(Mathf.RoundToInt(levelIndex.x), Mathf.RoundToInt(levelIndex.y));
			// Records outside 1 to 999 show as "--", so 0 and values of 1000 or more display no
			// number.
			instance.recordActionsTakenText.text = "Record Actions Taken :: " + ((actions < 1000 && actions > 0) ? actions.ToString() : "--");
							
			int time = LevelSelectorUI.GetTimeRecord(Mathf.RoundToInt(levelIndex.x), Mathf.RoundToInt(levelIndex.y));
			instance.recordTimeTakenText.text = "Record Time Taken :: " + ((time < 1000 && time > 0) ? time.ToString() : "--");

			// Current actions and time are capped at 999 for display, matching the record range.
			instance.currentActionsTakenText.text = "Current Actions Taken :: " + Mathf.Min(GameTracker.GetNumActionsTaken(), 999);
			
			float curTime = GameTracker.GetTimePassed();
			instance.currentTimeTakenText.text = "Current Time Taken :: " + Mathf.FloorToInt(Mathf.Min(curTime, 999));
			// Starts from the exact float time so the coroutine can line its ticks up with whole
			// seconds.
			instance.StartCoroutine(instance.InternalCurrentTimeTakenUpdater(curTime));
		}
	}

	// For counter UI, stay synced to integer beats.
	IEnumerator InternalCurrentTimeTakenUpdater(float curVal) {
		// First waits out the fraction to the next whole second; e.g. 12.3 waits 0.7 s, shows 13,
		// then adds one each second while inMenu holds.
		yield return new WaitForSeconds(Mathf.Ceil(curVal) - curVal);
		curVal = Mathf.Ceil(curVal);
		while(inMenu) {
			string newText = "Current Time Taken :: " + Mathf.RoundToInt(Mathf.Min(curVal, 999));
			// Ends the loop when the text already equals the new value, as happens once the
			// display is held at the 999 cap.
			if(currentTimeTakenText.text == newText)
				yield break;
			currentTimeTakenText.text = newText;
			yield return new WaitForSeconds(1);
			curVal++;
		}
	}

	public static void ExitGameMenu() {
		if(instance != null) {
			instance.inMenu = false;
			instance.menuButton.eulerAnglesTo(0.5f, new Vector3(0, 0, 0), Easing.Linear.easeInOut);
			// Level Select and Next Level slide out to the right and Restart to the left, opposite
			// to where each started. Each completion callback snaps the button back to its start
			// spot, ready for the next entry.
			instance.levelSelectButton.positionTo(0.5f, new Vector3(Screen.width - CameraScript.widthBezzelPixels * 2, instance.levelSelectButton.localPosition.y), Easing.Exponential.easeIn).onComplete = delegate() {
				instance.levelSelectButton.pixelsFromTopLeft(Mathf.RoundToInt(Camera.main.pixelHeight * 0.5f - instance.levelSelectButton.height * 0.5f), Mathf.RoundToInt(-instance.levelSelectButton.width));
			};
			instance.restartLevelButton.positionTo(0.5f, new Vector3(-instance.restartLevelButton.width, instance.restartLevelButton.localPosition.y), Easing.Exponential.easeIn).onComplete = delegate() {
				instance.restartLevelButton.pixelsFromTopLeft(Mathf.RoundToInt(Camera.main.pixelHeight * 0.65f - instance.restartLevelButton.height * 0.5f), Mathf.RoundToInt(Screen.width - CameraScript.widthBezzelPixels * 2));
			};
			// A disabled Next Level button never slid in, so it is left in place.
			if(!instance.nextLevelButton.disabled) {
				instance.nextLevelButton.positionTo(0.5f, new Vector3(Screen.width - CameraScript.widthBezzelPixels * 2, instance.nextLevelButton.localPosition.y), Easing.Exponential.easeIn).onComplete = delegate() {
					instance.nextLevelButton.pixelsFromTopLeft(Mathf.RoundToInt(Camera.main.pixelHeight * 0.8f - instance.nextLevelButton.height * 0.5f), Mathf.RoundToInt(-instance.nextLevelButton.width));
				};
			}
			// The stats box returns to y equal to its own height, where Awake parked it.
			instance.levelStatsBox.positionTo(0.5f, new Vector3(Camera.main.pixelWidth * 0.5f - instance.levelStatsBox.width * 0.5f, instance.levelStatsBox.height), Easing.Exponential.easeIn);
		}
	}

	public static bool IsInMenu() {
		// Returns false before Awake has run.
		if(instance != null) {
			return instance.inMenu;
		}

		return false;
	}
}
