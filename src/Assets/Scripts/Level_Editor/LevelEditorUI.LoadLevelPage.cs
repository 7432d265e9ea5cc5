/*
 * Manages the level editor's settings page and the load-level panel inside the editor UI class.
 * The fade methods show or hide every level-settings widget together, using a timed alpha tween
 * for each. The load panel's paired touch-down and touch-up handlers give buttons a pressed look
 * on touch-down and act only when the release lands on the same button. Loading a level copies its
 * settings into the editor's fields, rebuilds the scene through LevelConstructor, and recomputes
 * the editor's error flags in CheckForErrors. Deleting a level first asks for confirmation through
 * a toast, then chooses the next level to show.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class LevelEditorUI : MonoBehaviour
{
	#region Level Tabs

	/// <summary>
	/// Shows every settings widget and fades each one from its current alpha to fully opaque, all
	/// starting after the same delay so the page appears as a single unit.
	/// </summary>
	private void FadeInLevelSettingsMainPage(float delay)
	{
		// Each widget is unhidden before its tween starts, so it stays visible for the whole fade.
		// Unhiding it afterwards would make it pop in at full alpha.
		options_LevelSettingsLevelNameBox.hidden = false;
		options_LevelSettingsLevelNameBox.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
        options_LevelSettingsLevelNameBoxText.hidden = false;
		options_LevelSettingsLevelNameBoxText.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
	
		// The max-distance row is a label, a decrease button, the value and an increase button.
		// All four parts fade together so the row never shows partly.
		options_LevelSettingsMaxConnectionDistanceText.hidden = false;
		options_LevelSettingsMaxConnectionDistanceText.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsMaxConnectionDistanceDecreaseValue.hidden = false;
		options_LevelSettingsMaxConnectionDistanceDecreaseValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsMaxConnectionDistanceValue.hidden = false;
		options_LevelSettingsMaxConnectionDistanceValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsMaxConnectionDistanceIncreaseValue.hidden = false;
		options_LevelSettingsMaxConnectionDistanceIncreaseValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
	
		options_LevelSettingsCurrentConnectionDistanceText.hidden = false;
		options_LevelSettingsCurrentConnectionDistanceText.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsCurrentConnectionDistanceValue.hidden = false;
		options_LevelSettingsCurrentConnectionDistanceValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		

		// The hint rows (text, location, delay) follow the same label and value pattern as the
		// connection-distance rows.
		options_LevelSettingsHintTextText.hidden = false;
		options_LevelSettingsHintTextText.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
	
		options_LevelSettingsHintTextValueBox.hidden = false;
		options_LevelSettingsHintTextValueBox.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
	
		options_LevelSettingsHintTextValueBoxText.hidden = false;
		options_LevelSettingsHintTextValueBoxText.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
	
		options_LevelSettingsHintTextLocationText.hidden = false;
		options_LevelSettingsHintTextLocationText.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsHintTextLocationDecreaseValue.hidden = false;
		options_LevelSettingsHintTextLocationDecreaseValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsHintTextLocationValue.hidden = false;
		options_LevelSettingsHintTextLocationValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsHintTextLocationIncreaseValue.hidden = false;
		options_LevelSettingsHintTextLocationIncreaseValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
	
		options_LevelSettingsHintTextDelayText.hidden = false;
		options_LevelSettingsHintTextDelayText.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsHintTextDelayDecreaseValue.hidden = false;
		options_LevelSettingsHintTextDelayDecreaseValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsHintTextDelayValue.hidden = false;
		options_LevelSettingsHintTextDelayValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsHintTextDelayIncreaseValue.hidden = false;
		options_LevelSettingsHintTextDelayIncreaseValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
	
	
		// The certified-minimum label fades in with its trophy row. The load handler sets its
		// text, either as a certified value or as "Uncertified".
		options_LevelSettingsActionTrophyText.hidden = false;
		options_LevelSettingsActionTrophyText.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsActionTrophyDecreaseValue.hidden = false;
		options_LevelSettingsActionTrophyDecreaseValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsActionTrophyValue.hidden = false;
		options_LevelSettingsActionTrophyValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsActionTrophyIncreaseValue.hidden = false;
		options_LevelSettingsActionTrophyIncreaseValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsCertifiedActionTrophyMinimum.hidden = false;
		options_LevelSettingsCertifiedActionTrophyMinimum.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);


		options_LevelSettingsTimeTrophyText.hidden = false;
		options_LevelSettingsTimeTrophyText.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsTimeTrophyDecreaseValue.hidden = false;
		options_LevelSettingsTimeTrophyDecreaseValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsTimeTrophyValue.hidden = false;
		options_LevelSettingsTimeTrophyValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsTimeTrophyIncreaseValue.hidden = false;
		options_LevelSettingsTimeTrophyIncreaseValue.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
		options_LevelSettingsCertifiedTimeTrophyMinimum.hidden = false;
		options_LevelSettingsCertifiedTimeTrophyMinimum.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);




		// The errors-detected button and its label fade last. They share the same delay, so they
		// appear together with the rest of the page.
		options_LevelSettingsErrorsDetectedButton.hidden = false;
		options_LevelSettingsErrorsDetectedButton.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);
	
		options_LevelSettingsErrorsDetectedButtonText.hidden = false;
		options_LevelSettingsErrorsDetectedButtonText.alphaTo(0.5f, 1f, Easing.Exponential.easeOut, delay);

	}
	
	/// <summary>
	/// Reverses FadeInLevelSettingsMainPage for the same widgets, with no start delay. Each widget
	/// is hidden only in its tween's completion callback, so it stays drawn while it fades to zero
	/// alpha. Hiding it at once would cut the fade short.
	/// </summary>
	private void FadeOutLevelSettingsMainPage()
	{
		options_LevelSettingsLevelNameBox.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsLevelNameBox.hidden = true;
			return;
		};
		options_LevelSettingsLevelNameBoxText.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsLevelNameBoxText.hidden = true;
			return;
		};
		
		// Each callback hides only the widget it closes over, so one fade that ends early cannot
		// hide another widget still fading.
		options_LevelSettingsMaxConnectionDistanceText.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsMaxConnectionDistanceText.hidden = true;
			return;
		};
		options_LevelSettingsMaxConnectionDistanceDecreaseValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsMaxConnectionDistanceDecreaseValue.hidden = true;
			return;
		};
		options_LevelSettingsMaxConnectionDistanceValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsMaxConnectionDistanceValue.hidden = true;
			return;
		};
		options_LevelSettingsMaxConnectionDistanceIncreaseValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsMaxConnectionDistanceIncreaseValue.hidden = true;
			return;
		};
		
		options_LevelSettingsCurrentConnectionDistanceText.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsCurrentConnectionDistanceText.hidden = true;
			return;
		};
		options_LevelSettingsCurrentConnectionDistanceValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsCurrentConnectionDistanceValue.hidden = true;
			return;
		};
	
	
	
		options_LevelSettingsHintTextText.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextText.hidden = true;
			return;
		};
		options_LevelSettingsHintTextValueBox.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextValueBox.hidden = true;
			return;
		};
		options_LevelSettingsHintTextValueBoxText.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextValueBoxText.hidden = true;
			return;
		};
		
		options_LevelSettingsHintTextLocationText.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextLocationText.hidden = true;
			return;
		};
		options_LevelSettingsHintTextLocationDecreaseValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextLocationDecreaseValue.hidden = true;
			return;
		};
		options_LevelSettingsHintTextLocationValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextLocationValue.hidden = true;
			return;
		};
		options_LevelSettingsHintTextLocationIncreaseValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextLocationIncreaseValue.hidden = true;
			return;
		};
	
		options_LevelSettingsHintTextDelayText.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextDelayText.hidden = true;
			return;
		};
		options_LevelSettingsHintTextDelayDecreaseValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextDelayDecreaseValue.hidden = true;
			return;
		};
		options_LevelSettingsHintTextDelayValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextDelayValue.hidden = true;
			return;
		};
		options_LevelSettingsHintTextDelayIncreaseValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsHintTextDelayIncreaseValue.hidden = true;
			return;
		};
	
	
		// The certified-minimum labels fade out with their trophy rows so no orphaned text
		// remains.
		options_LevelSettingsActionTrophyText.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsActionTrophyText.hidden = true;
			return;
		};
		options_LevelSettingsActionTrophyDecreaseValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsActionTrophyDecreaseValue.hidden = true;
			return;
		};
		options_LevelSettingsActionTrophyValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsActionTrophyValue.hidden = true;
			return;
		};
		options_LevelSettingsActionTrophyIncreaseValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsActionTrophyIncreaseValue.hidden = true;
			return;
		};
		options_LevelSettingsCertifiedActionTrophyMinimum.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsCertifiedActionTrophyMinimum.hidden = true;
			return;
		};


		options_LevelSettingsTimeTrophyText.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsTimeTrophyText.hidden = true;
			return;
		};
		options_LevelSettingsTimeTrophyDecreaseValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsTimeTrophyDecreaseValue.hidden = true;
			return;
		};
		options_LevelSettingsTimeTrophyValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsTimeTrophyValue.hidden = true;
			return;
		};
		options_LevelSettingsTimeTrophyIncreaseValue.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsTimeTrophyIncreaseValue.hidden = true;
			return;
		};
		options_LevelSettingsCertifiedTimeTrophyMinimum.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsCertifiedTimeTrophyMinimum.hidden = true;
			return;
		};
		
	
	
		// The errors-detected button is hidden after its fade, like the other widgets, and cannot
		// be seen once the page closes.
		options_LevelSettingsErrorsDetectedButton.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsErrorsDetectedButton.hidden = true;
			return;
		};
		options_LevelSettingsErrorsDetectedButtonText.alphaTo(0.5f, 0f, Easing.Exponential.easeOut).onComplete = delegate()
		{
			options_LevelSettingsErrorsDetectedButtonText.hidden = true;
			return;
		};
	}

	#endregion LEVEL SETTINGS PAGE 
	#region Load Level Page
	#region Previous Level Button
	/// <summary>
	/// Gives the previous-level button its pressed look. This guard, shared by every load-panel
	/// handler, ignores touches unless both the menu and the load panel are open, the keyboard is
	/// closed and no toast is waiting for feedback.
	/// </summary>
	public void OnTouchDownPreviousLevelButton(UISlice9 sender)
	{
        if (!loadMenuOpen || keyboardOpen || !menuOpen || ToastUI.IsPendingToastFeedback())
        {
            return;
        }
        #region Set Image
        options_LoadLevelPreviousLevelButton.setSpriteImage("Up Button Inverted.png");
        #endregion
	}

	/// <summary>
	/// Restores the normal sprite first, so the button never stays pressed, even when the release
	/// is off-target.
	/// </summary>
	public void OnTouchUpPreviousLevelButton(UISlice9 sender)
	{
        if (!loadMenuOpen || keyboardOpen || !menuOpen || ToastUI.IsPendingToastFeedback())
        {
            return;
        }
        #region Set Image
        options_LoadLevelPreviousLevelButton.setSpriteImage("Up Button.png");
        #endregion

        #region Check Hit Target
        // The conversion treats the touch position as spanning 0–150 horizontally and 0–100
        // vertically, measured from the top, and flips y into pixel space. For example, (75, 25)
        // becomes (0.5 × pixelWidth, 0.75 × pixelHeight).
        Vector2 mouse = TouchManager.GetTouchPositionConvertedToScreenSpace();
        mouse = new Vector2((mouse.x / 150f) * Camera.main.pixelWidth, ((100f - mouse.y) / 100f) * Camera.main.pixelHeight);

        // Acts only if the finger is released over the sender, so dragging off the button cancels
        // the press.
        if (sender.hitTest(mouse))
        {
            // The name box text is both the input and the output: the current name is used to look
            // up its neighbour, and the result replaces it.
            options_LoadLevelLevelNameBoxText.text = LevelReaderAndWriter.GetPreviousLevelName(options_LoadLevelLevelNameBoxText.text);
        }
        #endregion Check Hit Target
	}
	#endregion Previous Level Button

	#region Next Level Button
	/// <summary>
	/// Same pressed-look handling as the previous button, using the down-arrow sprite.
	/// </summary>
	public void OnTouchDownNextLevelButton(UISlice9 sender)
	{
        if (!loadMenuOpen || keyboardOpen || !menuOpen || ToastUI.IsPendingToastFeedback())
        {
            return;
        }
        #region Set Image
        options_LoadLevelNextLevelButton.setSpriteImage("Down Button Inverted.png");
        #endregion 
	}

	public void OnTouchUpNextLevelButton(UISlice9 sender)
	{
        if (!loadMenuOpen || keyboardOpen || !menuOpen || ToastUI.IsPendingToastFeedback())
        {
            return;
        }
        #region Set Image
        options_LoadLevelNextLevelButton.setSpriteImage("Down Button.png");
        #endregion

        #region Check Hit Target
        Vector2 mouse = TouchManager.GetTouchPositionConvertedToScreenSpace();
        mouse = new Vector2((mouse.x / 150f) * Camera.main.pixelWidth, ((100f - mouse.y) / 100f) * Camera.main.pixelHeight);

        if (sender.hitTest(mouse))
        {
            // Steps forward from the name currently in the box, mirroring the previous-level
            // handler.
            options_LoadLevelLevelNameBoxText.text = LevelReaderAndWriter.GetNextLevelName(options_LoadLevelLevelNameBoxText.text);
        }
        #endregion Check Hit Target
	}
	#endregion Next Level Button



    #region Load Button
    /// <summary>
    /// Pressing inverts the load button's colours: a black centre with white text.
    /// </summary>
    public void OnTouchDownLoadLevelLoadButton(UISlice9 sender)
    {
        if (!loadMenuOpen || keyboardOpen || !menuOpen || ToastUI.IsPendingToastFeedback())
        {
            return;
        }
        #region Set image
        options_LoadLevelLoadLevelButton.SetCenterColor(Color.black);
        options_LoadLevelLoadLevelButtonText.setColorForAllLetters(Color.white);
        #endregion Set image
    }
    /// <summary>
    /// Restores the white centre and black text before the hit test, so an off-target release still
    /// un-presses the button.
    /// </summary>
    public void OnTouchUpLoadLevelLoadButton(UISlice9 sender)
    {
        if (!loadMenuOpen || keyboardOpen || !menuOpen || ToastUI.IsPendingToastFeedback())
        {
            return;
        }
        #region Set image
        options_LoadLevelLoadLevelButton.SetCenterColor(Color.white);
        options_LoadLevelLoadLevelButtonText.setColorForAllLetters(Color.black);
        #endregion Set image

        #region Check Hit Target
        Vector2 mouse = TouchManager.GetTouchPositionConvertedToScreenSpace();
        mouse = new Vector2((mouse.x / 150f) * Camera.main.pixelWidth, ((100f - mouse.y) / 100f) * Camera.main.pixelHeight);

        if (sender.hitTest(mouse))
        {
            // Every editor setting is copied from the level read under the boxed name.
            // CheckForErrors reads these fields later, so they must be set before it runs.
            levelEditorLevelName = options_LoadLevelLevelNameBoxText.text;
            levelEditorLevel = LevelReaderAndWriter.ReadLevelFromFile(levelEditorLevelName);
            levelEditorMaxConnectionDistance = levelEditorLevel.maxDistance;
            levelEditorHintText = levelEditorLevel.hintText;
            levelEditorHintTextPosition = levelEditorLevel.hintTextPosition;
            levelEditorInactiveDelayBeforeHint = levelEditorLevel.hintTextDelay;

            levelEditor_Certified_ActionTrophyMin = levelEditorLevel.certifiedActionTrophyMinimum;
            // A minimum below 1000 counts as certified, and any other value shows "Uncertified".
            // For example, a minimum of 850 shows "Certified at :: 850", while 1000 shows
            // "Uncertified".
            if (levelEditor_Certified_ActionTrophyMin < 1000)
            {
                instance.options_LevelSettingsCertifiedActionTrophyMinimum.text = "Certified at :: " + levelEditor_Certified_ActionTrophyMin;
            }
            else
            {
                instance.options_LevelSettingsCertifiedActionTrophyMinimum.text = "Uncertified";
            }
            levelEditor_Certified_TimeTrophyMin = levelEditorLevel.certifiedTimeTrophyMinimum;
            if (levelEditor_Certified_TimeTrophyMin < 1000)
            {
                instance.options_LevelSettingsCertifiedTimeTrophyMinimum.text = "Certified at :: " + levelEditor_Certified_TimeTrophyMin;
            }
            else
            {
                instance.options_LevelSettingsCertifiedTimeTrophyMinimum.text = "Uncertified";
            }
            levelEditorActionTrophy = levelEditorLevel.actionTrophy;
            levelEditorTimeTrophy = levelEditorLevel.timeTrophy;


            // Order matters here. The level is handed to LevelConstructor and the existing scene
            // is cleared before the editor version is built. CheckForErrors then scans the
            // managers' lists, so it has to follow construction to see the new nodes.
            LevelConstructor.LoadLevel(levelEditorLevel);
            LevelConstructor.ClearLevel();
            LevelConstructor.ConstructLevel_Editor();
            CheckForErrors();

            // Closes the menu before any toast. The certified warning appears only when both
            // trophy minimums are below 1000.
            ExitMenu();
            if (levelEditor_Certified_ActionTrophyMin < 1000 && levelEditor_Certified_TimeTrophyMin < 1000)
            {
                ToastUI.AddToast("This level has been Trophy Certified. Any changes you make will instantly remove that certification.", "trophy certified loaded level", 5f, ToastUI.ToastPosition.Center, ToastUI.ToastImpact.Normal);
            }
        }
        #endregion Check Hit Target
    }
    #endregion Load Button


    #region Delete Button
    /// <summary>
    /// Shows the inverted skull sprite while the delete button is held.
    /// </summary>
    public void OnTouchDownDeleteLevelButton(UISlice9 sender)
    {
        if (!loadMenuOpen || keyboardOpen || !menuOpen || ToastUI.IsPendingToastFeedback())
        {
            return;
        }
        #region Set image
        options_LoadLevelDeleteLevelButton.setSpriteImage("Skull Button Inverted.png");
        #endregion Set image
    }
    /// <summary>
    /// Restores the skull sprite before the hit test, so the pressed look is always cleared on
    /// release.
    /// </summary>
    public void OnTouchUpDeleteLevelButton(UISlice9 sender)
    {
        if (!loadMenuOpen || keyboardOpen || !menuOpen || ToastUI.IsPendingToastFeedback())
        {
            return;
        }
        #region Set image
        options_LoadLevelDeleteLevelButton.setSpriteImage("Skull Button.png");
        #endregion Set image

        #region Check Hit Target
        Vector2 mouse = TouchManager.GetTouchPositionConvertedToScreenSpace();
        mouse = new Vector2((mouse.x / 150f) * Camera.main.pixelWidth, ((100f - mouse.y) / 100f) * Camera.main.pixelHeight);

        if (sender.hitTest(mouse))
        {
            // The index is captured before deletion so that, after removal, the entry that moves
            // into this slot can be shown.
            int curIndex = LevelReaderAndWriter.GetLevelIndexByName(options_LoadLevelLevelNameBoxText.text);

            // Runs only if "Delete" is chosen, because the Cancel slot passes null. It reads the
            // name box when it runs, not when it is created, and the touch guards block Previous
            // and Next while the toast awaits feedback.
            System.Action tmp = delegate()
            {
                LevelReaderAndWriter.DeleteLevel(options_LoadLevelLevelNameBoxText.text);
                ToastUI.AddToast("Level Deleted :: " + options_LoadLevelLevelNameBoxText.text, "level-delete", 3f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
                // With no levels left there is nothing to show, so the panel slides out after a
                // toast.
                if (LevelReaderAndWriter.GetNumLevels() == 0)
                {
                    ToastUI.AddToast("No levels found", "load-no-levels", 3f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
                    SlideOutLoadLevelPanel();
                }
                else
                {
                    // Keeps the same index if it is still in range, otherwise wraps to 0. With 3
                    // levels, deleting index 1 shows the level that followed it. Deleting index 2
                    // leaves 2 levels, so 2 is out of range and index 0 is shown.
                    options_LoadLevelLevelNameBoxText.text = LevelReaderAndWriter.GetLevelNameAtIndex(curIndex < LevelReaderAndWriter.GetNumLevels() ? curIndex : (0));
                    // With exactly one level left, the next button is moved below the screen (y =
                    // −pixelHeight). The previous button moves to an x built from the screen size,
                    // the load button width and the name box and button widths.
                    if (LevelReaderAndWriter.GetNumLevels() == 1)
                    {
                        float loadButtonPositionX = Camera.main.pixelWidth * 5f/24f + options_LoadLevelLoadLevelButton.width + (Camera.main.pixelHeight/16f) + options_LoadLevelLevelNameBox.width * 0.5f - options_LoadLevelPreviousLevelButton.width * 0.5f;
                        options_LoadLevelPreviousLevelButton.positionTo(0.5f, new Vector3(loadButtonPositionX, options_LoadLevelPreviousLevelButton.height), Easing.Exponential.easeOut);
                        options_LoadLevelNextLevelButton.positionTo(0.5f, new Vector3(loadButtonPositionX, -Camera.main.pixelHeight), Easing.Exponential.easeOut);
                    }
                }
            };
            // The action array lines up with the button labels by position: index 0 is "Delete"
            // and index 1 is "Cancel".
            ToastUI.AddToastWithButtons("Delete level \"" + options_LoadLevelLevelNameBoxText.text + "\"\nAre you sure?", new string[] { "Delete", "Cancel" }, new System.Action[] { tmp, null }, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
        }
        #endregion Check Hit Target
    }
    #endregion Delete Button

    /// <summary>
    /// Recomputes the five editor error flags from the scene's current nodes, connections, chargers
    /// and predators, and from the editor's settings fields. Each flag is reset at the start of its
    /// own section, so stale values never carry over.
    /// </summary>
    private void CheckForErrors()
    {
        #region No Charge Node Error
        // No-charge starts true and is cleared when a charge node is found, while
        // unpaired-teleport starts false and is set when an unpaired one is found. The types are
        // compared exactly with GetType, so a subclass of either type does not count.
        noChargeNodeError = true;
        unpairedTeleportNodeError = false;
        List<Node> nodes = NodeManager.GetAllNodes_List();
        for (int i = 0, l = nodes.Count; i < l; i++)
        {
            if (noChargeNodeError && nodes[i].GetType() == typeof(ChargeNode))
            {
                noChargeNodeError = false;
            }
            if (!unpairedTeleportNodeError && nodes[i].GetType() == typeof(TeleportNode) && ((TeleportNode)nodes[i]).GetTeleportNode() == null)
            {
                unpairedTeleportNodeError = true;
            }
            // Stops scanning once both answers are settled: a charge node has been seen and an
            // unpaired teleport node found. Neither flag can change after that.
            if (!noChargeNodeError && unpairedTeleportNodeError) break;
        }
        #endregion No Charge Node Error

        #region Connection-Node collision error
        // A single connection overlapping any node is enough to set the flag, so the loop stops at
        // the first hit.
        connectionCollisionError = false;
        List<NodeConnection> connections = NodeConnectionManager.GetAllNodeConnections_List();
        for (int i = 0, l = connections.Count; i < l; i++)
        {
            if (connections[i].IntersectsWithANode())
            {
                connectionCollisionError = true;
                break;
            }
        }
        #endregion Connection-Node collision error

        #region No Actor Direction Error
        // Predators are checked only if every charger has a starting target. Once a charger lacks
        // one, the flag is already true.
        noActorDirectionError = false;
        List<Charger> chargers = ChargerManager.GetAllChargers_List();
        for (int i = 0, l = chargers.Count; i < l; i++)
        {
            if (chargers[i].GetInitialTargetNode() == null)
            {
                noActorDirectionError = true;
                break;
            }
        }
        if (!noActorDirectionError)
        {
            List<Predator> predators = PredatorManager.GetAllPredators_List();
            for (int i = 0, l = predators.Count; i < l; i++)
            {
                if (predators[i].GetInitialTargetNode() == null)
                {
                    noActorDirectionError = true;
                    break;
                }
            }
        }
        #endregion No Actor Direction Error

        #region Overconnected Error
        overconnectedError = false;
        // Uses a strict comparison, so a current distance equal to the maximum is allowed. For
        // example, a maximum of 20 with a current distance of 20 is no error, while 21 is an
        // error.
        if (NodeConnectionManager.GetCurrentConnectionDistance() > levelEditorMaxConnectionDistance)
        {
            overconnectedError = true;
        }
        #endregion Overconnected Error

        #region Uncertified Trophy Piece Error
        uncertifiedTrophiesError = false;
        // Set if either trophy value falls below its certified minimum. For example, with a
        // minimum of 10, an action trophy of 12 passes and 8 sets the flag.
        if (levelEditorActionTrophy < levelEditor_Certified_ActionTrophyMin || levelEditorTimeTrophy < levelEditor_Certified_TimeTrophyMin)
        {
            uncertifiedTrophiesError = true;
        }
        #endregion Uncertified Trophy Piece Error
    }
    #region Menu Button : Load Level
    /// <summary>
    /// Unlike the load-panel handlers, this guard requires being in the level editor instead of
    /// requiring the load panel to be open, since this button opens that panel from the main menu.
    /// </summary>
    public void OnTouchDownLoadLevelButton(UISlice9 sender)
    {
        if (!inLevelEditor || !menuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback())
        {
            return;
        }
        #region Set Image
        options_LoadLevelButton.SetCenterColor(Color.black);
        options_LoadLevelButtonIcon.color = Color.white;
        // Turns the label white but keeps its current alpha, so pressing it during a menu fade
        // does not make it pop to full opacity.
        options_LoadLevelButtonName.setColorForAllLetters(new Color(1f, 1f, 1f, options_LoadLevelButtonName.color.a));
        #endregion
        // A click sound plays on press. The guard above keeps it silent whenever the touch is
        // ignored.
        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
    }
    #endregion Menu Button : Load Level
	#endregion Load Level Page
}
