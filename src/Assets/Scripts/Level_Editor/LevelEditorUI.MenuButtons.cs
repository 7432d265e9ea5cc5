/*
 * Drives the level editor's menu buttons and sliding panels. Each button has a touch-down handler
 * that shows a pressed look and plays a click. Its touch-up handler restores the look, converts
 * the touch to pixel coordinates and acts only if the release is still over the button. The load
 * and level-settings panels tween on and off screen, and each closes the other open panels when it
 * slides in. The flags loadMenuOpen, saveMenuOpen, levelsettingsOpen, keyboardOpen and playtesting
 * are shared across the handlers and gate which of them respond. Playtesting builds a level from
 * the editor state, and stopping rebuilds the editor view.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class LevelEditorUI : MonoBehaviour
{
    /// <summary>
    /// Shows the load panel, first closing the save and level-settings panels if they are open. The
    /// level name list is reloaded on each call, so levels saved since the last open are counted.
    /// </summary>
    private void SlideInLoadLevelPanel()
    {
        if (saveMenuOpen)
        {
            SlideOutSaveLevelPanel();
        }
        if (levelsettingsOpen)
        {
            SlideOutLevelSettings();
        }

        LevelReaderAndWriter.LoadAllLevelNames();
        // With zero levels only a toast appears. loadMenuOpen stays false and no element moves, so
        // the panel remains hidden.
        if ( LevelReaderAndWriter.GetNumLevels() == 0 )
        {
            ToastUI.AddToast("No levels found", "load-no-levels", 3, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
        }
        else
        {
            // Set before any tween starts, so other handlers see the panel as open while it is
            // still animating in.
            this.loadMenuOpen = true;

            // Computes the x of the arrow buttons. It starts at the load button's left edge
            // (width*5/24), adds that button's width, the gap (height/16) and half the name box to
            // reach the name box's center, then subtracts half the arrow's width to center the
            // arrow on it. Example at 1920x1080 with a load button 200 wide, a name box 400 wide
            // and an arrow 80 wide: 400+200+67.5+200-40 = 827.5.
            float loadLevelPreviousNextButtonXPos = ( UnityEngine.Camera.main.pixelWidth * 5.0f / 24.0f ) + ( this.options_LoadLevelLoadLevelButton.width ) + ( ( UnityEngine.Camera.main.pixelHeight / 16.0f ) + ( this.options_LoadLevelLevelNameBox.width * 0.5f ) ) - ( this.options_LoadLevelPreviousLevelButton.width * 0.5f );

            // The previous/next arrows are moved in only when there are at least two levels to
            // cycle through. With exactly one level they are left where they are.
            if (LevelReaderAndWriter.GetNumLevels() > 1)
            {
                // Rows sit at negative y, as fractions of the screen height: previous at 1.5/4,
                // the load row at 2.5/4 and next at 3.5/4. Each row is offset by half the
                // element's own height.
                this.options_LoadLevelPreviousLevelButton.positionTo(0.5f, new Vector3(loadLevelPreviousNextButtonXPos, (UnityEngine.Camera.main.pixelHeight * -1.5f / 4.0f) + (this.options_LoadLevelPreviousLevelButton.height / 2.0f)), Easing.Exponential.easeOut);
                this.options_LoadLevelNextLevelButton.positionTo(0.5f, new Vector3(loadLevelPreviousNextButtonXPos, (UnityEngine.Camera.main.pixelHeight * -3.5f / 4.0f) + (this.options_LoadLevelNextLevelButton.height / 2.0f)), Easing.Exponential.easeOut);
            }

            this.options_LoadLevelLoadLevelButton.positionTo(0.5f, new Vector3(UnityEngine.Camera.main.pixelWidth * 5.0f / 24.0f, (UnityEngine.Camera.main.pixelHeight * -2.5f / 4.0f) + (this.options_LoadLevelLoadLevelButton.height / 2.0f)), Easing.Exponential.easeOut);
            // The name box starts one height/16 gap to the right of the load button, on the same
            // row.
            this.options_LoadLevelLevelNameBox.positionTo(0.5f, new Vector3((UnityEngine.Camera.main.pixelWidth * 5.0f / 24.0f) + (this.options_LoadLevelLoadLevelButton.width) + (UnityEngine.Camera.main.pixelHeight / 16.0f), (UnityEngine.Camera.main.pixelHeight * -2.5f / 4.0f) + (this.options_LoadLevelLevelNameBox.height / 2.0f)), Easing.Exponential.easeOut);
            // The delete button follows the name box. It adds the name box width and a second gap,
            // so the total gap term is height*2/16.
            this.options_LoadLevelDeleteLevelButton.positionTo(0.5f, new Vector3((UnityEngine.Camera.main.pixelWidth * 5.0f / 24.0f) + (this.options_LoadLevelLoadLevelButton.width) + (UnityEngine.Camera.main.pixelHeight * 2.0f / 16.0f) + (this.options_LoadLevelLevelNameBox.width), (UnityEngine.Camera.main.pixelHeight * -2.5f / 4.0f) + (this.options_LoadLevelDeleteLevelButton.height / 2.0f)), Easing.Exponential.easeOut);

            // The name box opens on the level returned by GetMostRecentLevelAccessed.
            this.options_LoadLevelLevelNameBoxText.text = LevelReaderAndWriter.GetMostRecentLevelAccessed();
        }
    }
    /// <summary>
    /// Hides the load panel whether or not it is open. The row elements slide to x = pixelWidth at
    /// their row height. The previous arrow goes to y = its own height and the next arrow to y =
    /// -pixelHeight, so the arrows leave vertically.
    /// </summary>
    private void SlideOutLoadLevelPanel()
    {
        this.loadMenuOpen = false;

        // Same x as in SlideInLoadLevelPanel, so the arrows move only vertically on the way out.
        float loadLevelPreviousNextButtonXPos = (UnityEngine.Camera.main.pixelWidth * 5.0f / 24.0f) + (this.options_LoadLevelLoadLevelButton.width) + ((UnityEngine.Camera.main.pixelHeight / 16.0f) + (this.options_LoadLevelLevelNameBox.width / 2.0f)) - (this.options_LoadLevelPreviousLevelButton.width * 0.5f);

        this.options_LoadLevelPreviousLevelButton.positionTo(0.5f, new Vector3(loadLevelPreviousNextButtonXPos, this.options_LoadLevelPreviousLevelButton.height), Easing.Exponential.easeOut);
        this.options_LoadLevelNextLevelButton.positionTo(0.5f, new Vector3(loadLevelPreviousNextButtonXPos, -UnityEngine.Camera.main.pixelHeight), Easing.Exponential.easeOut);

        this.options_LoadLevelLoadLevelButton.positionTo(0.5f, new Vector3(UnityEngine.Camera.main.pixelWidth * 1.0f, (UnityEngine.Camera.main.pixelHeight * -2.5f / 4.0f) + (this.options_LoadLevelLoadLevelButton.height / 2.0f)), Easing.Exponential.easeOut);
        this.options_LoadLevelLevelNameBox.positionTo(0.5f, new Vector3(UnityEngine.Camera.main.pixelWidth * 1.0f, (UnityEngine.Camera.main.pixelHeight * -2.5f / 4.0f) + (this.options_LoadLevelLevelNameBox.height / 2.0f)), Easing.Exponential.easeOut);
        this.options_LoadLevelDeleteLevelButton.positionTo(0.5f, new Vector3(UnityEngine.Camera.main.pixelWidth * 1.0f, (UnityEngine.Camera.main.pixelHeight * -2.5f / 4.0f) + (this.options_LoadLevelDeleteLevelButton.height / 2.0f)), Easing.Exponential.easeOut);
    }

    /// <summary>
    /// The test button fades in and out with the level-settings panel, so it responds only while
    /// that panel is open and no keyboard is up.
    /// </summary>
    public void OnTouchDownTestLevelButton( UISlice9 sender )
    {
        if( !inLevelEditor || !menuOpen || keyboardOpen || !levelsettingsOpen)
        {
            return;
        }
        // Pressed look: black fill with a white icon and label. The label keeps its current alpha
        // so that an in-progress fade is not overwritten.
        options_TestLevelButton.SetCenterColor( Color.black );
        options_TestLevelButtonIcon.color = Color.white;
        options_TestLevelButtonName.setColorForAllLetters( new Color(1.0f, 1.0f, 1.0f, options_TestLevelButtonName.color.a) );

        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
    }
    public void OnTouchUpTestLevelButton( UISlice9 sender )
    {
        if( !inLevelEditor || !menuOpen || keyboardOpen || !levelsettingsOpen )
        {
            return;
        }
        options_TestLevelButton.SetCenterColor( Color.white );
        options_TestLevelButtonIcon.color = Color.black;
        options_TestLevelButtonName.setColorForAllLetters( new Color(0.0f, 0.0f, 0.0f, options_TestLevelButtonName.color.a) );

        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

        // Every touch-up handler repeats this conversion before hit-testing.
        Vector2 touchPosInScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
        // The touch arrives in a 150x100 space whose y is flipped relative to the pixel space
        // hitTest uses, so x is scaled by width/150 and y becomes (100 - y)/100 * height. Example
        // at 1920x1080: (75, 25) maps to (960, 810).
        touchPosInScreenSpace = new Vector2( touchPosInScreenSpace.x / 150.0f * UnityEngine.Camera.main.pixelWidth, ( 100.0f - touchPosInScreenSpace.y ) / 100.0f * UnityEngine.Camera.main.pixelHeight );
        // Releasing away from the button cancels the press, because the action runs only when the
        // release point is inside it.
        if( sender.hitTest( touchPosInScreenSpace ) )
        {
            // CheckForErrors refreshes the error flags first. The blocking list below leaves out
            // uncertifiedTrophiesError, so uncertified trophies do not stop a playtest.
            CheckForErrors();
            if (noChargeNodeError || unpairedTeleportNodeError || overconnectedError || noActorDirectionError || connectionCollisionError)
            {
                ToastUI.AddToast("Cannot test level until all errors have been resolved. Please check Level Settings to view which errors are still present.", "cannot test with errors", 5, ToastUI.ToastPosition.Center, ToastUI.ToastImpact.Normal);
            }
            else
            {
                // The menu is closed and playtesting set before the level is built and
                // constructed.
                ExitMenu();
                playtesting = true;
                
                // The editor scene is captured before ClearLevel runs below. Only the connection
                // distance and the hint settings are copied onto it for the test; the name and
                // trophy values are copied only when saving.
                levelEditorLevel = LevelConstructor.BuildLevelFromEditor();
                levelEditorLevel.maxDistance = levelEditorMaxConnectionDistance;
                levelEditorLevel.hintText = levelEditorHintText;
                levelEditorLevel.hintTextPosition = levelEditorHintTextPosition;
                levelEditorLevel.hintTextDelay = levelEditorInactiveDelayBeforeHint;

                // The captured level is passed to LoadLevel first; the scene is then cleared and
                // constructed. StopPlaytesting and the stop button reverse this with ClearLevel
                // and ConstructLevel_Editor.
                LevelConstructor.LoadLevel(levelEditorLevel);
                LevelConstructor.ClearLevel();
                LevelConstructor.ConstructLevel();

                GameTracker.StartTrackingGame();
                ConnectionDistanceUI.EnableConnectionDistanceGUI();

                // Pushes the tool button to x = pixelWidth, off the right edge. Stopping brings it
                // back to pixelWidth minus its width.
                instance.currentToolButton.positionTo(0.5f, new Vector3(UnityEngine.Camera.main.pixelWidth, 0.0f), Easing.Exponential.easeOut);
                GameTracker.SetGameIsActive(true);
            }
        }
    }
    public void OnTouchDownNewLevelButton( UISlice9 sender )
    {
        // Also ignored while a toast is awaiting a choice, so the confirmation opened below cannot
        // be stacked by pressing again.
        if( !inLevelEditor || !menuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback() )
        {
            return;
        }
        options_NewLevelButton.SetCenterColor( Color.black );
        options_NewLevelButtonIcon.color = Color.white;
        options_NewLevelButtonName.setColorForAllLetters( new Color(1.0f, 1.0f, 1.0f, options_NewLevelButtonName.color.a) );

        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
    }
    public void OnTouchUpNewLevelButton( UISlice9 sender )
    {
        if( !inLevelEditor || !menuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback() )
        {
            return;
        }
        options_NewLevelButton.SetCenterColor( Color.white );
        options_NewLevelButtonIcon.color = Color.black;
        options_NewLevelButtonName.setColorForAllLetters( new Color(0.0f, 0.0f, 0.0f, options_NewLevelButtonName.color.a) );

        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

        Vector2 touchPosInScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
        touchPosInScreenSpace = new Vector2( touchPosInScreenSpace.x / 150.0f * UnityEngine.Camera.main.pixelWidth, ( 100.0f - touchPosInScreenSpace.y ) / 100.0f * UnityEngine.Camera.main.pixelHeight );

        if( sender.hitTest( touchPosInScreenSpace ) )
        {
            // Runs only if the player picks "New Level". It resets every editor-held level
            // property to its default, clears the scene and closes the menu.
            System.Action newLevelAction = () => 
            {
                levelEditorLevelName = "Level Name";
                levelEditorLevel = null;

                levelEditorMaxConnectionDistance = 100;
                levelEditorHintText = "I'm a hint!";
                levelEditorHintTextPosition = HintUI.HintPosition.Bottom;
                levelEditorInactiveDelayBeforeHint = 10;
                // The hint UI is updated right away so the default hint takes effect without
                // reopening settings.
                HintUI.SetHintText(levelEditorHintText, levelEditorInactiveDelayBeforeHint, levelEditorHintTextPosition);

                // A minimum of 1000 is paired with an "Uncertified" label for both trophy types.
                levelEditor_Certified_ActionTrophyMin = 1000;
                instance.options_LevelSettingsCertifiedActionTrophyMinimum.text = "Uncertified";
                levelEditor_Certified_TimeTrophyMin = 1000;
                instance.options_LevelSettingsCertifiedTimeTrophyMinimum.text = "Uncertified";

                levelEditorActionTrophy = 10;
                levelEditorTimeTrophy = 10;

                LevelConstructor.ClearLevel();

                ExitMenu();
            };
            // Button labels and actions are matched by index: "New Level" runs newLevelAction and
            // "Cancel" has no action.
            ToastUI.AddToastWithButtons("All unsaved progress will be erased. Still start a new level?", new string[] { "New Level", "Cancel" }, new Action[] { newLevelAction, null }, ToastUI.ToastPosition.Bottom, ToastUI.ToastImpact.Normal);
        }
    }

    /// <summary>
    /// Static entry point that acts through the singleton. It does nothing when there is no
    /// instance, when the editor is not active, or when no playtest is running. It does the same
    /// teardown as the stop button but leaves the camera zoom and the menu as they are.
    /// </summary>
    public static void StopPlaytesting()
    {
        if( instance && instance.inLevelEditor && instance.playtesting )
        {
            instance.playtesting = false;
            LevelConstructor.ClearLevel();
            LevelConstructor.ConstructLevel_Editor();

            // Brings the tool button back to the right edge at pixelWidth minus its width.
            instance.currentToolButton.positionTo( 0.5f, new Vector3( UnityEngine.Camera.main.pixelWidth - instance.currentToolButton.width, 0.0f ), Easing.Exponential.easeIn );
            GameTracker.SetGameIsActive(false);

            ConnectionDistanceUI.DisableConnectionDistanceGUI();
        }
    }
    public void OnTouchDownPlaytestStopButton( UISlice9 sender )
    {
        // The playtest buttons do not check keyboardOpen or pending toasts; they need only the
        // editor, the menu and an active playtest.
        if( !inLevelEditor || !menuOpen || !playtesting )
        {
            return;
        }
        options_PlaytestStopButton.SetCenterColor( Color.black );
        options_PlaytestStopButtonIcon.color = Color.white;
        options_PlaytestStopButtonName.setColorForAllLetters( new Color(1.0f, 1.0f, 1.0f, options_PlaytestStopButtonName.color.a) );

        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
    }
    public void OnTouchUpPlaytestStopButton( UISlice9 sender )
    {
        if( !inLevelEditor || !menuOpen || !playtesting )
        {
            return;
        }
        options_PlaytestStopButton.SetCenterColor( Color.white );
        options_PlaytestStopButtonIcon.color = Color.black;
        options_PlaytestStopButtonName.setColorForAllLetters( new Color(0.0f, 0.0f, 0.0f, options_PlaytestStopButtonName.color.a) );

        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

        Vector2 touchPosInScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
        touchPosInScreenSpace = new Vector2( touchPosInScreenSpace.x / 150.0f * UnityEngine.Camera.main.pixelWidth, ( 100.0f - touchPosInScreenSpace.y ) / 100.0f * UnityEngine.Camera.main.pixelHeight );
        if( sender.hitTest( touchPosInScreenSpace ) )
        {
            // The camera zoom is reset before the playtest level is torn down.
            CameraScript.ResetCameraZoom();

            ExitMenu();
            playtesting = false;
            // Clears the played level and rebuilds the editable layout.
            LevelConstructor.ClearLevel();
            LevelConstructor.ConstructLevel_Editor();

            instance.currentToolButton.positionTo(0.5f, new Vector3(UnityEngine.Camera.main.pixelWidth - instance.currentToolButton.width, 0.0f), Easing.Exponential.easeIn);
            GameTracker.SetGameIsActive(false);

            ConnectionDistanceUI.DisableConnectionDistanceGUI();
        }
    }
    public void OnTouchDownPlaytestRestartButton( UISlice9 sender )
    {
        if( !inLevelEditor || !menuOpen || !playtesting )
        {
            return;
        }
        options_PlaytestRestartButton.SetCenterColor( Color.black );
        options_PlaytestRestartButtonIcon.color = Color.white;
        options_PlaytestRestartButtonName.setColorForAllLetters( new Color(1.0f, 1.0f, 1.0f, options_PlaytestRestartButtonName.color.a) );

        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
    }
    public void OnTouchUpPlaytestRestartButton( UISlice9 sender )
    {
        if( !inLevelEditor || !menuOpen || !playtesting )
        {
            return;
        }
        options_PlaytestRestartButton.SetCenterColor( Color.white );
        options_PlaytestRestartButtonIcon.color = Color.black;
        options_PlaytestRestartButtonName.setColorForAllLetters( new Color(0.0f, 0.0f, 0.0f, options_PlaytestRestartButtonName.color.a) );

        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

        Vector2 touchPosInScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
        touchPosInScreenSpace = new Vector2( touchPosInScreenSpace.x / 150.0f * UnityEngine.Camera.main.pixelWidth, ( 100.0f - touchPosInScreenSpace.y ) / 100.0f * UnityEngine.Camera.main.pixelHeight );
        if( sender.hitTest( touchPosInScreenSpace ) )
        {
            // Restarts the level and closes the menu. playtesting stays true, so the stop and
            // restart buttons keep working.
            LevelConstructor.RestartLevel();
            ExitMenu();
        }
    }
    public void OnTouchDownSaveLevelButton( UISlice9 sender )
    {
        if( !inLevelEditor || !menuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback() )
        {
            return;
        }
        options_SaveLevelButton.SetCenterColor( Color.black );
        options_SaveLevelButtonIcon.color = Color.white;
        options_SaveLevelButtonName.setColorForAllLetters( new Color(1.0f, 1.0f, 1.0f, options_SaveLevelButtonName.color.a) );

        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
    }
    public void OnTouchUpSaveLevelButton( UISlice9 sender )
    {
        if( !inLevelEditor || !menuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback() )
        {
            return;
        }
        options_SaveLevelButton.SetCenterColor( Color.white );
        options_SaveLevelButtonIcon.color = Color.black;
        options_SaveLevelButtonName.setColorForAllLetters( new Color(0.0f, 0.0f, 0.0f, options_SaveLevelButtonName.color.a) );

        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

        Vector2 touchPosInScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
        touchPosInScreenSpace = new Vector2( touchPosInScreenSpace.x / 150.0f * UnityEngine.Camera.main.pixelWidth, ( 100.0f - touchPosInScreenSpace.y ) / 100.0f * UnityEngine.Camera.main.pixelHeight );

        if( sender.hitTest( touchPosInScreenSpace ) )
        {
            // The save button toggles its panel by the saveMenuOpen flag.
            if (saveMenuOpen)
            {
                SlideOutSaveLevelPanel();
            }
            else
            {
                SlideInSaveLevelPanel();
            }
        }
    }
    public void OnTouchDownViewLevelSettingsButton(UISlice9 sender)
    {
        if( !inLevelEditor || !menuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback() )
        {
            return;
        }
        options_ViewLevelSettingsButton.SetCenterColor(Color.black);
        options_ViewLevelSettingsButtonIcon.color = Color.white;
        options_ViewLevelSettingsButtonName.setColorForAllLetters(new Color(1.0f, 1.0f, 1.0f, options_ViewLevelSettingsButtonName.color.a));

        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
    }
    public void OnTouchUpViewLevelSettingsButton(UISlice9 sender)
    {
        if( !inLevelEditor || !menuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback() )
        {
            return;
        }
        options_ViewLevelSettingsButton.SetCenterColor(Color.white);
        options_ViewLevelSettingsButtonIcon.color = Color.black;
        options_ViewLevelSettingsButtonName.setColorForAllLetters(new Color(0.0f, 0.0f, 0.0f, options_ViewLevelSettingsButtonName.color.a));

        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

        Vector2 touchPosInScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
        touchPosInScreenSpace = new Vector2(touchPosInScreenSpace.x / 150.0f * UnityEngine.Camera.main.pixelWidth, (100.0f - touchPosInScreenSpace.y) / 100.0f * UnityEngine.Camera.main.pixelHeight);

        if (sender.hitTest(touchPosInScreenSpace))
        {
            // The settings button toggles its panel by the levelsettingsOpen flag.
            if (levelsettingsOpen)
            {
                SlideOutLevelSettings();
            }
            else
            {
                SlideInLevelSettings();
            }
        }
    }

    /// <summary>
    /// levelsettingsOpen is set before anything else so the test button's handlers accept touches
    /// as soon as it fades in. The other panels are closed, and the error flags are refreshed
    /// before the labels and the error button are filled in.
    /// </summary>
    private void SlideInLevelSettings()
    {
        levelsettingsOpen = true;

        // Ensure other panels are closed
        if (loadMenuOpen)
        {
            SlideOutLoadLevelPanel();
        }
        if (saveMenuOpen)
        {
            SlideOutSaveLevelPanel();
        }

        CheckForErrors();

        // Test Level
        instance.options_TestLevelButtonName.alphaTo(0.5f, 1.0f, Easing.Exponential.easeOut, 2.0f);
        // The test button fades in with the panel and fades out in SlideOutLevelSettings.
        instance.options_TestLevelButton.alphaTo(0.5f, 1.0f, Easing.Linear.easeInOut);
        instance.options_TestLevelButtonIcon.alphaTo(0.5f, 1.0f, Easing.Linear.easeInOut);

        // Level Name
        options_LevelSettingsLevelNameBoxText.text = levelEditorLevelName;
        // The name box is sized to its text plus 20 pixels in each dimension. For example, text
        // 180x40 gives a box of 200x60.
        options_LevelSettingsLevelNameBox.setSize(options_LevelSettingsLevelNameBoxText.width + 20.0f, options_LevelSettingsLevelNameBoxText.height + 20.0f);

        // Connection Distance
        options_LevelSettingsCurrentConnectionDistanceValue.text = NodeConnectionManager.GetCurrentConnectionDistance().ToString();
        // The hint goes through SetLevelSettingsHintText, so a long hint is shortened to fit its
        // box.
        SetLevelSettingsHintText(levelEditorHintText);
        options_LevelSettingsMaxConnectionDistanceValue.text = levelEditorMaxConnectionDistance.ToString();
        options_LevelSettingsHintTextLocationValue.text = levelEditorHintTextPosition.ToString();
        // The delay is shown with an "s" suffix.
        options_LevelSettingsHintTextDelayValue.text = levelEditorInactiveDelayBeforeHint.ToString() + "s";
        options_LevelSettingsActionTrophyValue.text = levelEditorActionTrophy.ToString();
        options_LevelSettingsTimeTrophyValue.text = levelEditorTimeTrophy.ToString();

        // The error button is shown if any of the six flags is set. This list includes
        // uncertifiedTrophiesError, unlike the check that blocks a playtest.
        if( noChargeNodeError || unpairedTeleportNodeError || overconnectedError || noActorDirectionError || connectionCollisionError || uncertifiedTrophiesError )
        {
            options_LevelSettingsErrorsDetectedButton.hidden = false;
            options_LevelSettingsErrorsDetectedButton.disabled = false;
            options_LevelSettingsErrorsDetectedButtonText.hidden = false;
        }
        else
        {
            options_LevelSettingsErrorsDetectedButton.hidden = true;
            options_LevelSettingsErrorsDetectedButton.disabled = true;
            options_LevelSettingsErrorsDetectedButtonText.hidden = true;
        }

        // The panel comes to rest at x = width*5/12, y = 0. Sliding out keeps that x and sends it
        // to y = -pixelHeight.
        options_LevelSettingsPanel.positionTo(0.5f, new Vector3(UnityEngine.Camera.main.pixelWidth * 5.0f / 12.0f, 0.0f), Easing.Exponential.easeOut);
    }
    /// <summary>
    /// Clears the flag first. If the errors page is showing, it is swapped back to the main page so
    /// the next opening starts on the main page.
    /// </summary>
    private void SlideOutLevelSettings()
    {
        levelsettingsOpen = false;

        // Close error page, if open
        if( levelSettingsErrorsPageOpen )
        {
            FadeOutLevelSettingsErrorPage();
            FadeInLevelSettingsMainPage( 0.5f );
        }

        // Test Level
        instance.options_TestLevelButtonName.alphaTo(0.5f, 0.0f, Easing.Exponential.easeOut, 0.0f);
        // The test button fades out with the panel, matching the fade-in in SlideInLevelSettings.
        instance.options_TestLevelButton.alphaTo(0.5f, 0.0f, Easing.Linear.easeInOut);
        instance.options_TestLevelButtonIcon.alphaTo(0.5f, 0.0f, Easing.Linear.easeInOut);

        options_LevelSettingsPanel.positionTo(0.5f, new Vector3(UnityEngine.Camera.main.pixelWidth * 5.0f / 12.0f, -UnityEngine.Camera.main.pixelHeight), Easing.Exponential.easeOut);
    }
    /// <summary>
    /// Fits the hint into its box, which has 20 pixels of padding. If the hint is too wide, it is
    /// cut at the usable width minus the width of ". . ." and the ellipsis is appended. Example:
    /// box 300 gives a usable width of 280; with an ellipsis 30 wide the text is cut at 250.
    /// </summary>
    private void SetLevelSettingsHintText(string hint)
    {
        float maxWidth = options_LevelSettingsHintTextValueBox.width - 20;
        float textScale = options_LevelSettingsHintTextValueBoxText.textScale;
        float substringWidth = textFont.sizeForText(". . .", textScale).x;
        float stringWidth = textFont.sizeForText(hint, textScale).x;

        if( stringWidth <= maxWidth )
        {
            options_LevelSettingsHintTextValueBoxText.text = hint;
        }
        else
        {
            options_LevelSettingsHintTextValueBoxText.text = textFont.CutTextAtWidth(hint, maxWidth - substringWidth, textScale) + ". . .";
        }
    }

    public void OnTouchDownSaveLevelSaveButton(UISlice9 sender)
    {
        // The save button responds only while the save panel is open.
        if( !inLevelEditor || !menuOpen || !saveMenuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback() )
        {
            return;
        }
        options_SaveLevelSaveButton.SetCenterColor(Color.black);
        options_SaveLevelSaveButtonText.setColorForAllLetters(Color.white);
    }
    public void OnTouchUpSaveLevelSaveButton(UISlice9 sender)
    {
        if( !inLevelEditor || !menuOpen || !saveMenuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback() )
        {
            return;
        }
        options_SaveLevelSaveButton.SetCenterColor(Color.white);
        options_SaveLevelSaveButtonText.setColorForAllLetters(Color.black);

        // Translate touch position to full-screen space before checking if the touch is in the appropriate area
        Vector2 touchPosInScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
        touchPosInScreenSpace = new Vector2( touchPosInScreenSpace.x / 150.0f * UnityEngine.Camera.main.pixelWidth, ( 100.0f - touchPosInScreenSpace.y ) / 100.0f * UnityEngine.Camera.main.pixelHeight );

        // sender is cast to UITouchableSprite to hit-test it.
        if( ( sender as UITouchableSprite ).hitTest(touchPosInScreenSpace) )
        {
            // save file
            levelEditorLevel = LevelConstructor.BuildLevelFromEditor();

            // Add Properties
            levelEditorLevel.levelName = levelEditorLevelName;
            levelEditorLevel.maxDistance = levelEditorMaxConnectionDistance;
            levelEditorLevel.hintText = levelEditorHintText;
            levelEditorLevel.hintTextDelay = levelEditorInactiveDelayBeforeHint;
            levelEditorLevel.hintTextPosition = levelEditorHintTextPosition;

            levelEditorLevel.actionTrophy = levelEditorActionTrophy;
            levelEditorLevel.certifiedActionTrophyMinimum = levelEditor_Certified_ActionTrophyMin;
            levelEditorLevel.timeTrophy = levelEditorTimeTrophy;
            levelEditorLevel.certifiedTimeTrophyMinimum = levelEditor_Certified_TimeTrophyMin;

            // The assembled level is written, and then a toast confirms the save.
            LevelReaderAndWriter.WriteLevelToFile(levelEditorLevel);

            ToastUI.AddToast("Level Saved", "save", 3, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
        }
    }

    public void OnTouchDownLevelSettingsLevelNameBox(UISlice9 sender)
    {
        // The name box ignores touches while the settings panel is closed, the keyboard is open or
        // the errors page is showing.
        if( !levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen )
        {
            return;
        }
        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
        options_LevelSettingsLevelNameBox.SetCenterColor(Color.black);
        options_LevelSettingsLevelNameBoxText.setColorForAllLetters(Color.white);
    }
    public void OnTouchUpLevelSettingsLevelNameBox(UISlice9 sender)
    {
        if( !levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen )
        {
            return;
        }
        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
        options_LevelSettingsLevelNameBox.SetCenterColor(Color.white);
        options_LevelSettingsLevelNameBoxText.setColorForAllLetters(Color.black);

        Vector2 touchPosInScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
        touchPosInScreenSpace = new Vector2( touchPosInScreenSpace.x / 150.0f * UnityEngine.Camera.main.pixelWidth, ( 100.0f - touchPosInScreenSpace.y ) / 100.0f * UnityEngine.Camera.main.pixelHeight );
        if( sender.hitTest( touchPosInScreenSpace ) )
        {
            // The edit runs as a coroutine so the frame loop keeps going while the keyboard is up.
            StartCoroutine(SetLevelNameCoroutine());
        }
    }
    /// <summary>
    /// keyboardOpen is set first, so every handler that checks it ignores touches until the last
    /// line clears it. The keyboard opens with the current name, and completion is polled once per
    /// fixed update.
    /// </summary>
    private IEnumerator SetLevelNameCoroutine()
    {
        keyboardOpen = true;
        TouchScreenKeyboard keyboard = TouchScreenKeyboard.Open(levelEditorLevelName, TouchScreenKeyboardType.NamePhonePad, false, false);
        while( !keyboard.done )
        {
            yield return new WaitForFixedUpdate();
        }
        
        // The pattern allows only letters, digits, underscore, space and hyphen, and needs at
        // least one character. An empty or rejected entry leaves levelEditorLevelName unchanged.
        if( !UIText.CheckStringContents_Regex(keyboard.text, "^[a-zA-Z0-9_ -]+$") )
        {
            ToastUI.AddToast( "Invalid File Name. Must be 64-character [a-zA-Z0-9_ -] alpha-numeric.", "invalid file name", 3, ToastUI.ToastPosition.Left, ToastUI.ToastImpact.Normal );
        }
        else
        {
            // Names longer than 15 characters are truncated. Example: a 20-character entry keeps
            // its first 15 and the toast reports "(5 cut)".
            if( keyboard.text.Length > 15 )
            {
                levelEditorLevelName = keyboard.text.Substring( 0, 15 );
                ToastUI.AddToast( "Exceeded maximum characters. Cut name to 15 characters. (" + ( keyboard.text.Length - 15 ) + " cut)", "exceeded maximum characters", 3, ToastUI.ToastPosition.Left, ToastUI.ToastImpact.Normal );
            }
            else
            {
                levelEditorLevelName = keyboard.text;
            }
        }
        // The label is refreshed on every path, including rejection. The box is resized to the
        // text plus 20, pinned at height/32 from the top, and the text is re-centered inside it.
        options_LevelSettingsLevelNameBoxText.text = levelEditorLevelName;
        options_LevelSettingsLevelNameBox.setSize(options_LevelSettingsLevelNameBoxText.width + 20.0f, options_LevelSettingsLevelNameBoxText.height + 20.0f);
        options_LevelSettingsLevelNameBox.pixelsFromTop(Mathf.RoundToInt(UnityEngine.Camera.main.pixelHeight / 32.0f));
        options_LevelSettingsLevelNameBoxText.positionCenter();
        // Cleared last, after the label is laid out, so other handlers stay blocked until the edit
        // is complete.
        keyboardOpen = false;
    }

    /// <summary>
    /// One press lowers the value by one right away. touchDownTime and the added touchDelegate
    /// entry drive the repeat while the button is held.
    /// </summary>
    public void OnTouchDownMaxConnectionDistanceDecrease(UISlice9 sender)
    {
        if( !levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen )
        {
            return;
        }
        touchDownTime = Time.time;
        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);

        // The inverted arrow sprite shows the pressed state.
        options_LevelSettingsMaxConnectionDistanceDecreaseValue.setSpriteImage("Left Button Inverted.png");

        // Setup repeat left delegate
        touchDelegate += OnTouchDelegateMaxConnectionDistanceDecrease;

        // Perform decrease
        levelEditorMaxConnectionDistance = Mathf.Clamp(levelEditorMaxConnectionDistance - 1, 0, 999);
        // The value is clamped to 0..999, so a press at 0 leaves it at 0 but still runs the checks
        // below.
        options_LevelSettingsMaxConnectionDistanceValue.text = levelEditorMaxConnectionDistance.ToString();

        // Any change to the distance voids trophy certification. The error flag is raised here,
        // and since it was just set the following check always passes and the errors button is
        // shown.
        UncertifyTrophies();
        if( !uncertifiedTrophiesError )
        {
            uncertifiedTrophiesError = true;
            if( noChargeNodeError || unpairedTeleportNodeError || overconnectedError || noActorDirectionError || connectionCollisionError || uncertifiedTrophiesError )
            {
                options_LevelSettingsErrorsDetectedButton.hidden = false;
                options_LevelSettingsErrorsDetectedButton.disabled = false;
                options_LevelSettingsErrorsDetectedButtonText.hidden = false;
            }
        }


        // The overconnection error is raised only when it is not already set and the current
        // distance exceeds the new maximum. Example: a current distance of 120 with the maximum
        // lowered to 120 raises nothing; lowering it to 119 raises the error.
        if( !overconnectedError && NodeConnectionManager.GetCurrentConnectionDistance() > levelEditorMaxConnectionDistance )
        {
            overconnectedError = true;
            if( noChargeNodeError || unpairedTeleportNodeError || overconnectedError || noActorDirectionError || connectionCollisionError || uncertifiedTrophiesError )
            {
                options_LevelSettingsErrorsDetectedButton.hidden = false;
                options_LevelSettingsErrorsDetectedButton.disabled = false;
                options_LevelSettingsErrorsDetectedButtonText.hidden = false;
            }
        }
    }
}
