/*
 * Handles the level editor's options-menu touches for loading a level and returning to the main
 * menu, and tracks the certified trophy minimums shown in the level settings. Each touch handler
 * first returns unless the editor and its menu are open, the keyboard is closed and no toast is
 * waiting for feedback. It then restyles the button and plays a click. Touch-up handlers act only
 * if the release point still hits the sender. Certification is kept in static minimums that use
 * 1000 to mean uncertified, and the labels are updated through the shared instance.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;

using System.Security.Cryptography;

public partial class LevelEditorUI : MonoBehaviour {

    #region UIOptions

    public enum EditorTool { Select, PositiveCharger, NegativeCharger, Node, ChargeNode, TeleportNode, ClampNode, PolymorphNode, Charge, NodeConnection, Predator };

    #endregion

    #region UITouches

    #region Options

    /// <summary>
    /// Recolors the button back to black on white whether or not the finger stayed on it, then
    /// toggles the load-level panel only on a hit.
    /// </summary>
    public void OnTouchUpLoadLevelButton(UISlice9 sender) {
        if (!inLevelEditor || !menuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback()) { return; }

        options_LoadLevelButton.SetCenterColor(Color.white);
        options_LoadLevelButtonIcon.color = Color.black;
        options_LoadLevelButtonName.setColorForAllLetters(new Color(0.0f, 0.0f, 0.0f, options_LoadLevelButtonName.color.a));
        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

        Vector2 pointerSpaceTouchPosition = TouchManager.GetTouchPositionConvertedToScreenSpace();
        // Treats the touch as a 150-by-100 space with y counted from the top, then rescales it to
        // camera pixels and flips y; for example, (75, 25) on a 1500x1000 camera becomes (750,
        // 750).
        pointerSpaceTouchPosition = new Vector2(pointerSpaceTouchPosition.x / 150.0f * Camera.main.pixelWidth, (100.0f - pointerSpaceTouchPosition.y) / 100.0f * Camera.main.pixelHeight);
        if (sender.hitTest(pointerSpaceTouchPosition)) {
            if (loadMenuOpen) { SlideOutLoadLevelPanel(); }
            else { SlideInLoadLevelPanel(); }
        }
    }

    /// <summary>
    /// A press inverts the button to white on black; the matching touch-up restores it.
    /// </summary>
    public void OnTouchDownMainMenuButton(UISlice9 sender) {
        if (!inLevelEditor || !menuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback()) { return; }

        options_MainMenuButton.SetCenterColor(Color.black);
        options_MainMenuButtonIcon.color = Color.white;
        options_MainMenuButtonName.setColorForAllLetters(new Color(1.0f, 1.0f, 1.0f, options_MainMenuButtonName.color.a));
        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
    }

    public void OnTouchUpMainMenuButton(UISlice9 sender) {
        if (!inLevelEditor || !menuOpen || keyboardOpen || ToastUI.IsPendingToastFeedback()) { return; }

        options_MainMenuButton.SetCenterColor(Color.white);
        options_MainMenuButtonIcon.color = Color.black;
        options_MainMenuButtonName.setColorForAllLetters(new Color(0.0f, 0.0f, 0.0f, options_MainMenuButtonName.color.a));
        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

        Vector2 pointerSpaceTouchPosition = TouchManager.GetTouchPositionConvertedToScreenSpace();
        pointerSpaceTouchPosition = new Vector2(pointerSpaceTouchPosition.x / 150.0f * Camera.main.pixelWidth, (100.0f - pointerSpaceTouchPosition.y) / 100.0f * Camera.main.pixelHeight);
        if (sender.hitTest(pointerSpaceTouchPosition)) {
            // Clears the level before the main menu slides in, then closes the editor, the options
            // menu and, if open, the toolkit.
            LevelConstructor.ClearLevel();
            MainMenuUI.SlideInMainMenu(0.5f);
            SlideOutLevelEditor();
            ExitMenu();
            if (toolkitOpen) { ExitToolkit(); } // exit the toolkit panel, if it is open
        }
    }
    #endregion

    #endregion

    /// <summary>
    /// Does nothing, not even resetting the static minimums, while no instance exists.
    /// </summary>
    public static void UncertifyTrophies() {
        if (instance != null) {
            // Warns only if at least one minimum was below the 1000 sentinel, so re-uncertifying
            // an uncertified level shows no toast.
            if (levelEditor_Certified_ActionTrophyMin < 1000 || levelEditor_Certified_TimeTrophyMin < 1000) {
                ToastUI.AddToast("Your trophies have been uncertified. You will need to playtest your level to recertify your trophy records.", "uncertified trophies", 5.0f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
            }
            levelEditor_Certified_ActionTrophyMin = 1000;
            instance.options_LevelSettingsCertifiedActionTrophyMinimum.text = "Uncertified";

            levelEditor_Certified_TimeTrophyMin = 1000;
            instance.options_LevelSettingsCertifiedTimeTrophyMinimum.text = "Uncertified";
        }
    }

    /// <summary>
    /// Lower counts are better records, so each value replaces its minimum only when strictly
    /// smaller; equal or larger values change nothing.
    /// </summary>
    public static void CertifyTrophies(int newActionCertificate, int newTimeCertificate) {
        if (instance != null) {
            string levelTrophyCertifyMessage = string.Empty;
            float levelTrophyCertifyStickTime = 0.0f;
            if (newActionCertificate < levelEditor_Certified_ActionTrophyMin) {
                levelTrophyCertifyStickTime += 3.0f;
                levelTrophyCertifyMessage = levelTrophyCertifyMessage + "New Certified Action Trophy Record :: " + newActionCertificate;

                levelEditor_Certified_ActionTrophyMin = newActionCertificate;
                instance.options_LevelSettingsCertifiedActionTrophyMinimum.text = "Certified at :: " + levelEditor_Certified_ActionTrophyMin;
            }
            if (newTimeCertificate < levelEditor_Certified_TimeTrophyMin) {
                // The first record line earns 3 seconds of toast time and a second line adds 1.5,
                // so two new records show together for 4.5 seconds.
                if (levelTrophyCertifyMessage != string.Empty) {
                    levelTrophyCertifyMessage += '\n';
                    levelTrophyCertifyStickTime += 1.5f;
                }
                else {
                    levelTrophyCertifyStickTime += 3.0f;
                }
                levelTrophyCertifyMessage = levelTrophyCertifyMessage + "New Certified Time Trophy Record :: " + newTimeCertificate;

                levelEditor_Certified_TimeTrophyMin = newTimeCertificate;
                instance.options_LevelSettingsCertifiedTimeTrophyMinimum.text = "Certified at :: " + levelEditor_Certified_TimeTrophyMin;
            }

            // Shows no toast when neither record improved.
            if (levelTrophyCertifyMessage != string.Empty) {
                ToastUI.AddToast(levelTrophyCertifyMessage, "new certification", levelTrophyCertifyStickTime, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Small);
            }
        }
    }

}
