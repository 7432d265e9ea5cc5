/*
 * Handles touch input on the level editor's settings panel: the maximum connection distance, the
 * hint text with its screen position and delay, the two trophy thresholds, and the button that
 * opens the errors page. Numeric settings use press-and-hold buttons. Touch-down applies a single
 * step, records touchDownTime and subscribes a repeat handler to touchDelegate. The repeat handler
 * speeds up the longer the button is held, and touch-up unsubscribes it. Every change also
 * refreshes six shared error flags, and the "errors detected" button is shown while any flag is
 * true and hidden when all are false. Handlers do nothing while the on-screen keyboard or the
 * errors page is open.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;	// regex for user-input string checking


using UnityEngine;

public partial class LevelEditorUI : MonoBehaviour {
	#region LevelSettings
	
	#region Settings array functions
	
	/// <summary>
	/// Repeat handler for holding the max-distance decrease button; it runs whenever touchDelegate
	/// is invoked while subscribed. It waits 0.75 s after touch-down, then on each invocation
	/// subtracts the elapsed time rounded to a whole number. For example, at 2.4 s held it
	/// subtracts 2 per call, so holding longer speeds up the change. The result is clamped to
	/// 0..999.
	/// </summary>
	public void OnTouchDelegateMaxConnectionDistanceDecrease()
	{
		// Same guard as most handlers here: only act while the settings panel is open, no keyboard
		// is editing, and the errors page is not showing.
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		if((Time.time - touchDownTime) > 0.75f)
		{
			levelEditorMaxConnectionDistance = Mathf.Clamp(levelEditorMaxConnectionDistance - Mathf.RoundToInt(Time.time - touchDownTime), 0, 999);
			options_LevelSettingsMaxConnectionDistanceValue.text = levelEditorMaxConnectionDistance.ToString();
			
			// Lowering the limit below the level's current connection distance raises the
			// overconnected error. This handler only sets the flag and never clears it, because
			// decreasing cannot resolve that error.
			if(!overconnectedError && NodeConnectionManager.GetCurrentConnectionDistance() > levelEditorMaxConnectionDistance)
			{
				overconnectedError = true;
				// The six flags together decide whether the errors-detected button is visible. Any
				// true flag shows and enables it.
				if(noChargeNodeError || unpairedTeleportNodeError || overconnectedError || noActorDirectionError || connectionCollisionError || uncertifiedTrophiesError)
				{
					options_LevelSettingsErrorsDetectedButton.hidden = false;
					options_LevelSettingsErrorsDetectedButton.disabled = false;
					options_LevelSettingsErrorsDetectedButtonText.hidden = false;
				}
			}
		}
	}
	/// <summary>
	/// Ends a max-distance decrease hold. It restores the normal sprite and unsubscribes the repeat
	/// handler so the value stops changing.
	/// </summary>
	public void OnTouchUpMaxConnectionDistanceDecrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		options_LevelSettingsMaxConnectionDistanceDecreaseValue.setSpriteImage("Left Button.png");
		touchDelegate -= OnTouchDelegateMaxConnectionDistanceDecrease;
	}
	
	/// <summary>
	/// Starts a max-distance increase hold. It applies one immediate +1 step, clamped to 0..999,
	/// and subscribes the repeat handler that takes over after 0.75 s.
	/// </summary>
	public void OnTouchDownMaxConnectionDistanceIncrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		touchDownTime = Time.time;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		options_LevelSettingsMaxConnectionDistanceIncreaseValue.setSpriteImage("Right Button Inverted.png");
		touchDelegate += OnTouchDelegateMaxConnectionDistanceIncrease;
		
		levelEditorMaxConnectionDistance = Mathf.Clamp(levelEditorMaxConnectionDistance + 1, 0, 999);
		options_LevelSettingsMaxConnectionDistanceValue.text = levelEditorMaxConnectionDistance.ToString();
		// Any increase of the distance limit calls UncertifyTrophies and then marks the trophy
		// settings as uncertified, so the errors button is shown again.
		UncertifyTrophies();
		if(!uncertifiedTrophiesError)
		{
			uncertifiedTrophiesError = true;
			if(noChargeNodeError || unpairedTeleportNodeError || overconnectedError || noActorDirectionError || connectionCollisionError || uncertifiedTrophiesError)
			{
				options_LevelSettingsErrorsDetectedButton.hidden = false;
				options_LevelSettingsErrorsDetectedButton.disabled = false;
				options_LevelSettingsErrorsDetectedButtonText.hidden = false;
			}
		}
		
		// Raising the limit can clear the overconnected error once the current connection distance
		// fits within it, for example a distance of 12 with the limit raised to 12. The errors
		// button is hidden only if every other flag is also false.
		if(overconnectedError && NodeConnectionManager.GetCurrentConnectionDistance() <= levelEditorMaxConnectionDistance)
		{
			overconnectedError = false;
			if(!noChargeNodeError && !unpairedTeleportNodeError && !overconnectedError && !noActorDirectionError && !connectionCollisionError && !uncertifiedTrophiesError)
			{
				options_LevelSettingsErrorsDetectedButton.hidden = true;
				options_LevelSettingsErrorsDetectedButton.disabled = true;
				options_LevelSettingsErrorsDetectedButtonText.hidden = true;
			}
		}
	}
	/// <summary>
	/// Repeat handler for holding the max-distance increase button. It has the same timing as the
	/// decrease handler, adding the rounded elapsed seconds on each invocation after 0.75 s,
	/// clamped to 999.
	/// </summary>
	public void OnTouchDelegateMaxConnectionDistanceIncrease()
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		if((Time.time - touchDownTime) > 0.75f)
		{
			levelEditorMaxConnectionDistance = Mathf.Clamp(levelEditorMaxConnectionDistance + Mathf.RoundToInt(Time.time - touchDownTime), 0, 999);
			options_LevelSettingsMaxConnectionDistanceValue.text = levelEditorMaxConnectionDistance.ToString();
			
			if(overconnectedError && NodeConnectionManager.GetCurrentConnectionDistance() <= levelEditorMaxConnectionDistance)
			{
				overconnectedError = false;
				if(!noChargeNodeError && !unpairedTeleportNodeError && !overconnectedError && !noActorDirectionError && !connectionCollisionError && !uncertifiedTrophiesError)
				{
					options_LevelSettingsErrorsDetectedButton.hidden = true;
					options_LevelSettingsErrorsDetectedButton.disabled = true;
					options_LevelSettingsErrorsDetectedButtonText.hidden = true;
				}
			}
		}
	}
	/// <summary>
	/// Ends a max-distance increase hold and unsubscribes its repeat handler. If this is skipped,
	/// the value would keep climbing after release.
	/// </summary>
	public void OnTouchUpMaxConnectionDistanceIncrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		options_LevelSettingsMaxConnectionDistanceIncreaseValue.setSpriteImage("Right Button.png");
		touchDelegate -= OnTouchDelegateMaxConnectionDistanceIncrease;
	}
	
	/// <summary>
	/// Shows the hint text box as pressed by inverting its colours to a black centre with white
	/// letters. Touch-up swaps them back.
	/// </summary>
	public void OnTouchDownLevelSettingsHintTextValueBox(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		options_LevelSettingsHintTextValueBox.SetCenterColor(Color.black);
		options_LevelSettingsHintTextValueBoxText.setColorForAllLetters(Color.white);
	}
	/// <summary>
	/// Restores the box colours and then opens the keyboard only if the finger is still over the
	/// box when lifted. Sliding off the box before release cancels the edit.
	/// </summary>
	public void OnTouchUpLevelSettingsHintTextValueBox(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		options_LevelSettingsHintTextValueBox.SetCenterColor(Color.white);
		options_LevelSettingsHintTextValueBoxText.setColorForAllLetters(Color.black);
		
		// Determine touch location
		Vector2 screenPosition = TouchManager.GetTouchPositionConvertedToScreenSpace();
		// Converts the touch position into pixels, assuming a touch space 150 units wide and 100
		// units tall with y measured from the top. For example, (75, 25) on a 1920x1080 camera
		// becomes (960, 810).
		screenPosition = new Vector2((screenPosition.x/150.0f) * Camera.main.pixelWidth, ((100.0f - screenPosition.y)/100.0f) * Camera.main.pixelHeight);
		if(sender.hitTest(screenPosition))
		{
			StartCoroutine(SetHintTextCoroutine());
		}
	}
	
	/// <summary>
	/// Edits the hint text through the platform keyboard. keyboardOpen stays true for the whole
	/// edit, so every guarded handler in this panel ignores touches until it finishes.
	/// </summary>
	public IEnumerator SetHintTextCoroutine()
	{
		keyboardOpen = true;
		
		// Open the keyboard
		TouchScreenKeyboard keyboard = TouchScreenKeyboard.Open(
			levelEditorHintText, // inputText
			TouchScreenKeyboardType.NamePhonePad, // type
			false, // autocorrect
			false // multiline
		);
		
		// Polls once per fixed update until the user closes the keyboard.
		while(!keyboard.done)
		{
			yield return new WaitForFixedUpdate();
		}
		
		// Accepts only letters, digits, underscore, space, hyphen and ? ! . ' , ; :, and requires
		// at least one character. Empty input therefore fails here, and the previous hint text is
		// kept.
		if(!UIText.CheckStringContents_Regex(keyboard.text, @"^[a-zA-Z0-9_ \-\?!.',;:]+$")) // No invalid special characters | regex
		{
			ToastUI.AddToast("Invalid Hint Text. Please only use alpha-numeric characters and the following punctuation\n?.!;:", "invalid file name", 3f, ToastUI.ToastPosition.Left, ToastUI.ToastImpact.Normal);
		}
		else if(keyboard.text.Length > 75)
		{
			ToastUI.AddToast("Exceeded maximum characters. Cut text to 75 characters. (" + (keyboard.text.Length - 75) + " cut)", "exceeded maximum characters", 3f, ToastUI.ToastPosition.Left, ToastUI.ToastImpact.Normal);
			levelEditorHintText = keyboard.text.Substring(0, 75);
		}
		else
		{
			levelEditorHintText = keyboard.text;
		}
		
		// These calls run on every path, including rejected input, so both the settings label and
		// the live hint are refreshed with whatever levelEditorHintText now holds.
		SetLevelSettingsHintText(levelEditorHintText);
		HintUI.SetHintText(levelEditorHintText, levelEditorInactiveDelayBeforeHint, levelEditorHintTextPosition);
		
		// Clearing the flag at the end re-enables the panel's touch handlers.
		keyboardOpen = false;
	}
	
	/// <summary>
	/// Moves the hint to the previous HintPosition value, wrapping from TopLeft around to
	/// BottomRight. It applies the change immediately on touch-down and has no hold-to-repeat.
	/// </summary>
	public void OnTouchDownHintTextLocationDecrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		options_LevelSettingsHintTextLocationDecreaseValue.setSpriteImage("Left Button Inverted.png");
		
		if(levelEditorHintTextPosition == HintUI.HintPosition.TopLeft)
		{
			levelEditorHintTextPosition = HintUI.HintPosition.BottomRight;
		}
		else
		{
			levelEditorHintTextPosition = levelEditorHintTextPosition - 1;
		}
		
		// Re-applies the hint with the new position so the change shows at once. The label shows
		// the enum member's name.
		HintUI.SetHintText(levelEditorHintText, levelEditorInactiveDelayBeforeHint, levelEditorHintTextPosition);
		options_LevelSettingsHintTextLocationValue.text = levelEditorHintTextPosition.ToString();
	}
	/// <summary>
	/// Only restores the button sprite, because the position change already happened on touch-down.
	/// </summary>
	public void OnTouchUpHintTextLocationDecrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		options_LevelSettingsHintTextLocationDecreaseValue.setSpriteImage("Left Button.png");
	}
	
	/// <summary>
	/// Moves the hint to the next HintPosition value, wrapping from BottomRight back to TopLeft.
	/// </summary>
	public void OnTouchDownHintTextLocationIncrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		options_LevelSettingsHintTextLocationIncreaseValue.setSpriteImage("Right Button Inverted.png");
		
		if(levelEditorHintTextPosition == HintUI.HintPosition.BottomRight)
		{
			levelEditorHintTextPosition = HintUI.HintPosition.TopLeft;
		}
		else
		{
			levelEditorHintTextPosition = levelEditorHintTextPosition + 1;
		}
		
		HintUI.SetHintText(levelEditorHintText, levelEditorInactiveDelayBeforeHint, levelEditorHintTextPosition);
		options_LevelSettingsHintTextLocationValue.text = levelEditorHintTextPosition.ToString();
	}
	/// <summary>
	/// Only restores the button sprite after an increase press.
	/// </summary>
	public void OnTouchUpHintTextLocationIncrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		options_LevelSettingsHintTextLocationIncreaseValue.setSpriteImage("Right Button.png");
	}
	
	/// <summary>
	/// Starts a hold on the hint delay decrease button: one immediate -1 step and the repeat
	/// handler subscribed. The delay is kept within 2..99 and shown with an "s" suffix, for example
	/// "5s".
	/// </summary>
	public void OnTouchDownHintTextDelayDecrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		touchDownTime = Time.time;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		options_LevelSettingsHintTextDelayDecreaseValue.setSpriteImage("Left Button Inverted.png");
		touchDelegate += OnTouchDelegateHintTextDelayDecrease;
		
		levelEditorInactiveDelayBeforeHint = Mathf.Clamp(levelEditorInactiveDelayBeforeHint - 1, 2, 99);
		options_LevelSettingsHintTextDelayValue.text = levelEditorInactiveDelayBeforeHint.ToString() + "s";
	}
	/// <summary>
	/// Repeat handler for the hint delay decrease. After 0.75 s it subtracts the rounded elapsed
	/// seconds on each invocation and stops at the 2 s floor.
	/// </summary>
	public void OnTouchDelegateHintTextDelayDecrease()
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		if((Time.time - touchDownTime) > 0.75f)
		{
			// Only the stored delay and its label change here. Unlike a position change, the new
			// delay is not re-sent to HintUI.
			levelEditorInactiveDelayBeforeHint = Mathf.Clamp(levelEditorInactiveDelayBeforeHint - Mathf.RoundToInt(Time.time - touchDownTime), 2, 99);
			options_LevelSettingsHintTextDelayValue.text = levelEditorInactiveDelayBeforeHint.ToString() + "s";
		}
	}
	/// <summary>
	/// Ends a hint delay decrease hold and unsubscribes its repeat handler.
	/// </summary>
	public void OnTouchUpHintTextDelayDecrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		options_LevelSettingsHintTextDelayDecreaseValue.setSpriteImage("Left Button.png");
		touchDelegate -= OnTouchDelegateHintTextDelayDecrease;
	}
	
	/// <summary>
	/// Starts a hold on the hint delay increase button with one immediate +1 step, capped at 99.
	/// </summary>
	public void OnTouchDownHintTextDelayIncrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		touchDownTime = Time.time;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		options_LevelSettingsHintTextDelayIncreaseValue.setSpriteImage("Right Button Inverted.png");
		touchDelegate += OnTouchDelegateHintTextDelayIncrease;
		
		levelEditorInactiveDelayBeforeHint = Mathf.Clamp(levelEditorInactiveDelayBeforeHint + 1, 2, 99);
		options_LevelSettingsHintTextDelayValue.text = levelEditorInactiveDelayBeforeHint.ToString() + "s";
	}
	/// <summary>
	/// Repeat handler for the hint delay increase. After 0.75 s it adds the rounded elapsed seconds
	/// on each invocation.
	/// </summary>
	public void OnTouchDelegateHintTextDelayIncrease()
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		if((Time.time - touchDownTime) > 0.75f)
		{
			levelEditorInactiveDelayBeforeHint = Mathf.Clamp(levelEditorInactiveDelayBeforeHint + Mathf.RoundToInt(Time.time - touchDownTime), 2, 99);
			options_LevelSettingsHintTextDelayValue.text = levelEditorInactiveDelayBeforeHint.ToString() + "s";
		}
	}
	/// <summary>
	/// Ends a hint delay increase hold and unsubscribes its repeat handler.
	/// </summary>
	public void OnTouchUpHintTextDelayIncrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		options_LevelSettingsHintTextDelayIncreaseValue.setSpriteImage("Right Button.png");
		touchDelegate -= OnTouchDelegateHintTextDelayIncrease;
	}
	
	/// <summary>
	/// Starts a hold on the action trophy decrease button. The value is kept within 1..999. The
	/// sprite is set through sender rather than a stored field.
	/// </summary>
	public void OnTouchDownActionTrophyDecrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		touchDownTime = Time.time;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		sender.setSpriteImage("Left Button Inverted.png");
		touchDelegate += OnTouchDelegateActionTrophyDecrease;
		
		levelEditorActionTrophy = Mathf.Clamp(levelEditorActionTrophy - 1, 1, 999);
		options_LevelSettingsActionTrophyValue.text = levelEditorActionTrophy.ToString();
		
		// Dropping below the certified action minimum raises the uncertified-trophies error. The
		// check is skipped when the flag is already set.
		if(!uncertifiedTrophiesError)
		{
			if(levelEditorActionTrophy < levelEditor_Certified_ActionTrophyMin)
			{
				uncertifiedTrophiesError = true;
				if(noChargeNodeError || unpairedTeleportNodeError || overconnectedError || noActorDirectionError || connectionCollisionError || uncertifiedTrophiesError)
				{
					options_LevelSettingsErrorsDetectedButton.hidden = false;
					options_LevelSettingsErrorsDetectedButton.disabled = false;
					options_LevelSettingsErrorsDetectedButtonText.hidden = false;
				}
			}
		}
	}
	/// <summary>
	/// Repeat handler for the action trophy decrease. After 0.75 s it subtracts the rounded elapsed
	/// seconds on each invocation and re-checks the certified minimum after every step.
	/// </summary>
	public void OnTouchDelegateActionTrophyDecrease()
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		if((Time.time - touchDownTime) > 0.75f)
		{
			levelEditorActionTrophy = Mathf.Clamp(levelEditorActionTrophy - Mathf.RoundToInt(Time.time - touchDownTime), 1, 999);
			options_LevelSettingsActionTrophyValue.text = levelEditorActionTrophy.ToString();
			
			if(!uncertifiedTrophiesError)
			{
				if(levelEditorActionTrophy < levelEditor_Certified_ActionTrophyMin)
				{
					uncertifiedTrophiesError = true;
					if(noChargeNodeError || unpairedTeleportNodeError || overconnectedError || noActorDirectionError || connectionCollisionError || uncertifiedTrophiesError)
					{
						options_LevelSettingsErrorsDetectedButton.hidden = false;
						options_LevelSettingsErrorsDetectedButton.disabled = false;
						options_LevelSettingsErrorsDetectedButtonText.hidden = false;
					}
				}
			}
		}
	}
	/// <summary>
	/// Ends an action trophy decrease hold and unsubscribes its repeat handler.
	/// </summary>
	public void OnTouchUpActionTrophyDecrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		sender.setSpriteImage("Left Button.png");
		touchDelegate -= OnTouchDelegateActionTrophyDecrease;
	}
	
	/// <summary>
	/// Starts a hold on the action trophy increase button with one immediate +1 step, capped at
	/// 999.
	/// </summary>
	public void OnTouchDownActionTrophyIncrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		touchDownTime = Time.time;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		sender.setSpriteImage("Right Button Inverted.png");
		touchDelegate += OnTouchDelegateActionTrophyIncrease;
		
		levelEditorActionTrophy = Mathf.Clamp(levelEditorActionTrophy + 1, 1, 999);
		options_LevelSettingsActionTrophyValue.text = levelEditorActionTrophy.ToString();
		
		if(uncertifiedTrophiesError)
		{
			// The uncertified error clears only when both trophies reach their certified minimums.
			// For example, raising the action value to its minimum leaves the error set if the
			// time trophy is still below its own minimum.
			if(levelEditorActionTrophy >= levelEditor_Certified_ActionTrophyMin && levelEditorTimeTrophy >= levelEditor_Certified_TimeTrophyMin)
			{
				uncertifiedTrophiesError = false;
				if(!noChargeNodeError && !unpairedTeleportNodeError && !overconnectedError && !noActorDirectionError && !connectionCollisionError && !uncertifiedTrophiesError)
				{
					options_LevelSettingsErrorsDetectedButton.hidden = true;
					options_LevelSettingsErrorsDetectedButton.disabled = true;
					options_LevelSettingsErrorsDetectedButtonText.hidden = true;
				}
			}
		}
	}
	/// <summary>
	/// Repeat handler for the action trophy increase. After 0.75 s it adds the rounded elapsed
	/// seconds on each invocation and re-checks both trophy minimums.
	/// </summary>
	public void OnTouchDelegateActionTrophyIncrease()
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		if((Time.time - touchDownTime) > 0.75f)
		{
			levelEditorActionTrophy = Mathf.Clamp(levelEditorActionTrophy + Mathf.RoundToInt(Time.time - touchDownTime), 1, 999);
			options_LevelSettingsActionTrophyValue.text = levelEditorActionTrophy.ToString();
			
			if(uncertifiedTrophiesError)
			{
				if(levelEditorActionTrophy >= levelEditor_Certified_ActionTrophyMin && levelEditorTimeTrophy >= levelEditor_Certified_TimeTrophyMin)
				{
					uncertifiedTrophiesError = false;
					if(!noChargeNodeError && !unpairedTeleportNodeError && !overconnectedError && !noActorDirectionError && !connectionCollisionError && !uncertifiedTrophiesError)
					{
						options_LevelSettingsErrorsDetectedButton.hidden = true;
						options_LevelSettingsErrorsDetectedButton.disabled = true;
						options_LevelSettingsErrorsDetectedButtonText.hidden = true;
					}
				}
			}
		}
	}
	/// <summary>
	/// Ends an action trophy increase hold and unsubscribes its repeat handler.
	/// </summary>
	public void OnTouchUpActionTrophyIncrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		sender.setSpriteImage("Right Button.png");
		touchDelegate -= OnTouchDelegateActionTrophyIncrease;
	}
	
	/// <summary>
	/// Starts a hold on the time trophy decrease button. It mirrors the action trophy handlers but
	/// with levelEditorTimeTrophy and its own certified minimum, within 1..999.
	/// </summary>
	public void OnTouchDownTimeTrophyDecrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		touchDownTime = Time.time;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		sender.setSpriteImage("Left Button Inverted.png");
		touchDelegate += OnTouchDelegateTimeTrophyDecrease;
		
		levelEditorTimeTrophy = Mathf.Clamp(levelEditorTimeTrophy - 1, 1, 999);
		options_LevelSettingsTimeTrophyValue.text = levelEditorTimeTrophy.ToString();
		
		if(!uncertifiedTrophiesError)
		{
			// Falling below the certified time minimum marks the trophies as uncertified and shows
			// the errors button.
			if(levelEditorTimeTrophy < levelEditor_Certified_TimeTrophyMin)
			{
				uncertifiedTrophiesError = true;
				if(noChargeNodeError || unpairedTeleportNodeError || overconnectedError || noActorDirectionError || connectionCollisionError || uncertifiedTrophiesError)
				{
					options_LevelSettingsErrorsDetectedButton.hidden = false;
					options_LevelSettingsErrorsDetectedButton.disabled = false;
					options_LevelSettingsErrorsDetectedButtonText.hidden = false;
				}
			}
		}
	}
	/// <summary>
	/// Repeat handler for the time trophy decrease. After 0.75 s it subtracts the rounded elapsed
	/// seconds on each invocation.
	/// </summary>
	public void OnTouchDelegateTimeTrophyDecrease()
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		if((Time.time - touchDownTime) > 0.75f)
		{
			levelEditorTimeTrophy = Mathf.Clamp(levelEditorTimeTrophy - Mathf.RoundToInt(Time.time - touchDownTime), 1, 999);
			options_LevelSettingsTimeTrophyValue.text = levelEditorTimeTrophy.ToString();
			
			if(!uncertifiedTrophiesError)
			{
				if(levelEditorTimeTrophy < levelEditor_Certified_TimeTrophyMin)
				{
					uncertifiedTrophiesError = true;
					if(noChargeNodeError || unpairedTeleportNodeError || overconnectedError || noActorDirectionError || connectionCollisionError || uncertifiedTrophiesError)
					{
						options_LevelSettingsErrorsDetectedButton.hidden = false;
						options_LevelSettingsErrorsDetectedButton.disabled = false;
						options_LevelSettingsErrorsDetectedButtonText.hidden = false;
					}
				}
			}
		}
	}
	/// <summary>
	/// Ends a time trophy decrease hold and unsubscribes its repeat handler.
	/// </summary>
	public void OnTouchUpTimeTrophyDecrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		sender.setSpriteImage("Left Button.png");
		touchDelegate -= OnTouchDelegateTimeTrophyDecrease;
	}
	
	/// <summary>
	/// Starts a hold on the time trophy increase button with one immediate +1 step, capped at 999.
	/// </summary>
	public void OnTouchDownTimeTrophyIncrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		touchDownTime = Time.time;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		sender.setSpriteImage("Right Button Inverted.png");
		touchDelegate += OnTouchDelegateTimeTrophyIncrease;
		
		levelEditorTimeTrophy = Mathf.Clamp(levelEditorTimeTrophy + 1, 1, 999);
		options_LevelSettingsTimeTrophyValue.text = levelEditorTimeTrophy.ToString();
		
		if(uncertifiedTrophiesError)
		{
			// As with the action trophy, the error clears only when both trophy values meet their
			// minimums.
			if(levelEditorActionTrophy >= levelEditor_Certified_ActionTrophyMin && levelEditorTimeTrophy >= levelEditor_Certified_TimeTrophyMin)
			{
				uncertifiedTrophiesError = false;
				if(!noChargeNodeError && !unpairedTeleportNodeError && !overconnectedError && !noActorDirectionError && !connectionCollisionError && !uncertifiedTrophiesError)
				{
					options_LevelSettingsErrorsDetectedButton.hidden = true;
					options_LevelSettingsErrorsDetectedButton.disabled = true;
					options_LevelSettingsErrorsDetectedButtonText.hidden = true;
				}
			}
		}
	}
	/// <summary>
	/// Repeat handler for the time trophy increase. After 0.75 s it adds the rounded elapsed
	/// seconds on each invocation.
	/// </summary>
	public void OnTouchDelegateTimeTrophyIncrease()
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		if((Time.time - touchDownTime) > 0.75f)
		{
			levelEditorTimeTrophy = Mathf.Clamp(levelEditorTimeTrophy + Mathf.RoundToInt(Time.time - touchDownTime), 1, 999);
			options_LevelSettingsTimeTrophyValue.text = levelEditorTimeTrophy.ToString();
			
			if(uncertifiedTrophiesError)
			{
				if(levelEditorActionTrophy >= levelEditor_Certified_ActionTrophyMin && levelEditorTimeTrophy >= levelEditor_Certified_TimeTrophyMin)
				{
					uncertifiedTrophiesError = false;
					if(!noChargeNodeError && !unpairedTeleportNodeError && !overconnectedError && !noActorDirectionError && !connectionCollisionError && !uncertifiedTrophiesError)
					{
						options_LevelSettingsErrorsDetectedButton.hidden = true;
						options_LevelSettingsErrorsDetectedButton.disabled = true;
						options_LevelSettingsErrorsDetectedButtonText.hidden = true;
					}
				}
			}
		}
	}
	/// <summary>
	/// Ends a time trophy increase hold and unsubscribes its repeat handler.
	/// </summary>
	public void OnTouchUpTimeTrophyIncrease(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		sender.setSpriteImage("Right Button.png");
		touchDelegate -= OnTouchDelegateTimeTrophyIncrease;
	}
	
	// LevelSettingsErrorsDetectedButton
	public void OnTouchDownLevelSettingsErrorsDetectedButton(UISlice9 sender)
	{
		// The errors button is handled like the hint box: inverted colours on touch-down and the
		// action on touch-up.
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		options_LevelSettingsErrorsDetectedButton.SetCenterColor(Color.black);
		options_LevelSettingsErrorsDetectedButtonText.setColorForAllLetters(Color.white);
	}
	public void OnTouchUpLevelSettingsErrorsDetectedButton(UISlice9 sender)
	{
		if(!levelsettingsOpen || keyboardOpen || levelSettingsErrorsPageOpen) return;
		
		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
		options_LevelSettingsErrorsDetectedButton.SetCenterColor(Color.white);
		options_LevelSettingsErrorsDetectedButtonText.setColorForAllLetters(Color.black);
		
		// Determine touch location
		Vector2 screenPosition = TouchManager.GetTouchPositionConvertedToScreenSpace();
		screenPosition = new Vector2((screenPosition.x/150.0f) * Camera.main.pixelWidth, ((100.0f - screenPosition.y)/100.0f) * Camera.main.pixelHeight);
		// Opens the errors page only when the release lands on the button. It fades out the main
		// settings page and fades in the errors page with 0.5f. Once levelSettingsErrorsPageOpen
		// is set, the main-page handlers above stop responding.
		if(sender.hitTest(screenPosition))
		{
			FadeOutLevelSettingsMainPage();
			FadeInLevelSettingsErrorPage(0.5f);
		}
	}
	
	#endregion
	
	#region LevelSettingsErrorPage
	
	// LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix
	public void OnTouchDownLevelSettingsErrorPage_UnpairedTeleportNodeQuickfix(UISlice9 sender)
	{
		// This guard is the reverse of the main page's. It requires the errors page to be open and
		// the unpaired-teleport error to be present, so the quickfix button does nothing once that
		// error is gone.
		if(!levelsettingsOpen || keyboardOpen || !levelSettingsErrorsPageOpen || !unpairedTeleportNodeError) return;
		
		// Touch-down only plays the press sound and inverts the quickfix button's colours.
		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
		options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.SetCenterColor(Color.black);
		options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.setColorForAllLetters(Color.white);
	}
	
	#endregion
	
	#endregion
}
