/*
 * Drives the level editor's slide-out toolkit and gear menu with position, scale and alpha tweens,
 * and turns touches on toolkit buttons into a choice of current tool. Opening one panel closes the
 * ones that would overlap it. Entering the toolkit slides out the select panel and exits the menu,
 * entering the menu does the reverse, and exiting the menu also closes the save, load and
 * level-settings panels. Which panels are open is kept in boolean flags that each enter/exit
 * method sets first. Static entry points go through the shared instance field and do nothing, or
 * fall back to Select, when it is null.
 */
using System;
using UnityEngine;

public partial class LevelEditorUI : MonoBehaviour
{
	void EnterToolkit()
	{
		// Set before any animation starts, so the touch handlers below accept toolkit presses as
		// soon as the slide begins.
		toolkitOpen = true;

		SoundManager.PlayDumbSound(SoundManager.swooshInClip);
		if (selectPanelOpen)
		{
			SlideOutSelectPanel();
		}
		if (menuOpen)
		{
			ExitMenu();
		}

		//move button to top right corner
		currentToolButton.positionFromTopRight(0,CameraScript.widthBezzel*2);
		//enlarge
		currentToolButton.scaleTo(0.5f, Vector3.one * 2);

		//fade in tool names
		Func<float, float> function = Easing.Exponential.easeOut;
		// Each tool label is faded up to full opacity with an exponential ease-out, matching the
		// buttons' slide.
		tool_SelectButtonName.alphaTo(0.5f, 1, function, 2);
		tool_ChargeButtonName.alphaTo(0.5f, 1, function, 2);
		tool_NodeConnectionButtonName.alphaTo(0.5f, 1, function, 2);
		tool_NodeButtonName.alphaTo(0.5f, 1, function, 2);
		tool_ChargeNodeButtonName.alphaTo(0.5f, 1, function, 2);
		tool_TeleportNodeButtonName.alphaTo(0.5f, 1, function, 2);
		tool_ClampNodeButtonName.alphaTo(0.5f, 1, function, 2);
		tool_PolymorphNodeButtonName.alphaTo(0.5f, 1, function, 2);
		tool_PositiveChargerButtonName.alphaTo(0.5f, 1, function, 2);
		tool_NegativeChargerButtonName.alphaTo(0.5f, 1, function, 2);
		tool_PredatorButtonName.alphaTo(0.5f, 1, function, 2);
		
		//bring out toolkit
		tool_SelectButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_SelectButton.width, -tool_SelectButton.height), function); 
		// Buttons land in a grid anchored to the right edge, with column k at pixelWidth - width*k
		// and rows stepping down by one height each. For example, with a 1024 px wide screen and
		// 100 px buttons, the columns sit at x 924, 824 and 724. Column 1 fills rows 1 to 3,
		// leaving row 0 free, while columns 2 and 3 fill rows 0 to 3.
		tool_ChargeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_ChargeButton.width, -tool_ChargeButton.height*2), function); 
		tool_NodeConnectionButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_NodeConnectionButton.width, -tool_NodeConnectionButton.height*3), function); 
		tool_NodeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_NodeButton.width*2, 0), function); 
		tool_ChargeNodeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_ChargeNodeButton.width*2, -tool_ChargeNodeButton.height), function); 
		tool_TeleportNodeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_TeleportNodeButton.width*2, -tool_TeleportNodeButton.height*2), function); 
		tool_ClampNodeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_ClampNodeButton.width*2, -tool_ClampNodeButton.height*3), function); 
		tool_PolymorphNodeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_PolymorphNodeButton.width*3, 0), function); 
		tool_PositiveChargerButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_PositiveChargerButton.width*3, -tool_PositiveChargerButton.height), function); 
		tool_NegativeChargerButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_NegativeChargerButton.width*3, -tool_NegativeChargerButton.height*2), function); 
		tool_PredatorButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_PredatorButton.width*3, -tool_NegativeChargerButton.height*3), function); 
	}

	void ExitToolkit()
	{
		toolkitOpen = false;

		// The current tool button is re-anchored at the same top-right spot as in EnterToolkit,
		// then only its scale changes back.
		SoundManager.PlayDumbSound(SoundManager.swooshOutClip);
		//move button to top right corner
		currentToolButton.positionFromTopRight(0,CameraScript.widthBezzel*2);

		//return to original scale
		currentToolButton.scaleTo(0.5f, Vector3.one); 

		//fade out tool names
		Func<float, float> function = Easing.Exponential.easeIn;
		// The labels fade with ease-in, while the buttons below use ease-out.
		tool_SelectButtonName.alphaTo(0.5f, 0, function);
		tool_ChargeButtonName.alphaTo(0.5f, 0, function);
		tool_NodeConnectionButtonName.alphaTo(0.5f, 0, function);
		tool_NodeButtonName.alphaTo(0.5f, 0, function);
		tool_ChargeNodeButtonName.alphaTo(0.5f, 0, function);
		tool_TeleportNodeButtonName.alphaTo(0.5f, 0, function);
		tool_ClampNodeButtonName.alphaTo(0.5f, 0, function);
		tool_PolymorphNodeButtonName.alphaTo(0.5f, 0, function);
		tool_PositiveChargerButtonName.alphaTo(0.5f, 0, function);
		tool_NegativeChargerButtonName.alphaTo(0.5f, 0, function);
		tool_PredatorButtonName.alphaTo(0.5f, 0, function);
		
		//put away toolkit
		function = Easing.Exponential.easeOut;
		// Each button leaves along a straight line from its grid slot. Select and Charge slide
		// right to x = pixelWidth, past the edge. The others keep their column x and move past the
		// top (positive y) or the bottom (-pixelHeight). With a 768 px tall screen, the targets
		// are y = 192 above and y = -768 below. pixelHeight is an int, so the quarter fractions
		// use integer division.
		tool_SelectButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth,-tool_SelectButton.height), function); 
		tool_ChargeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth, -Camera.main.pixelHeight*2/4), function); 
		tool_NodeConnectionButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_NodeConnectionButton.width, -Camera.main.pixelHeight), function); 
		tool_NodeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_NodeButton.width*2, Camera.main.pixelHeight*1/4), function); 
		tool_ChargeNodeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_ChargeNodeButton.width*2, Camera.main.pixelHeight*1/4), function); 
		tool_TeleportNodeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_TeleportNodeButton.width*2, -Camera.main.pixelHeight*4/4), function); 
		tool_ClampNodeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_ClampNodeButton.width*2, -Camera.main.pixelHeight*4/4), function); 
		tool_PolymorphNodeButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_PolymorphNodeButton.width*3, Camera.main.pixelHeight*1/4), function); 
		tool_PositiveChargerButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_PositiveChargerButton.width*3, Camera.main.pixelHeight*1/4), function); 
		tool_NegativeChargerButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_NegativeChargerButton.width*3, -Camera.main.pixelHeight), function); 
		tool_PredatorButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - tool_PredatorButton.width*3, -Camera.main.pixelHeight), function); 
	}

	public void OnTouchDownToolkitButton(UISlice9 sender)
	{
		// Presses are ignored outside the editor or while the toolkit is closed or closing, so a
		// hidden button cannot react.
		if (!inLevelEditor || !toolkitOpen) { return; }


		//change texture
		sender.SetCenterColor(Color.black);
		// Each toolkit button links to its icon sprite through userData, and the sprite links to
		// its label text the same way. The press colours are inverted across all three.
		UISprite otherSprite = (UISprite)sender.userData;
		otherSprite.color = Color.white;

		UITextInstance text = (UITextInstance)otherSprite.userData;
		// Only the RGB changes, so a label that is partway through a fade keeps its current alpha.
		text.setColorForAllLetters(new Color(1,1,1, text.color.a));

		SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
	}

	public void OnTouchUpToolkitButton(UISlice9 sender)
	{
		if (!inLevelEditor || !toolkitOpen) { return; }

		//change texture
		sender.SetCenterColor(Color.white);
		UISprite otherSprite = (UISprite)sender.userData;
		otherSprite.color = Color.black;

		UITextInstance text = (UITextInstance)otherSprite.userData;
		text.setColorForAllLetters(new Color(0,0,0, text.color.a));

		SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

		//check if cursor still hit target
		Vector2 cursor = TouchManager.GetTouchPositionConvertedToScreenSpace();
		// The touch position is mapped from a 150 by 100 space with y pointing up into pixels with
		// y pointing down. For example, a touch at (75, 25) on a 1024x768 screen becomes x =
		// 75/150*1024 = 512 and y = (100-25)/100*768 = 576.
		cursor = new Vector2(cursor.x / 150f * Camera.main.pixelWidth, (100f - cursor.y) / 100f * Camera.main.pixelHeight);

		// A tool is chosen only if the finger is still over the button on release, so dragging off
		// a button cancels the choice after the colours are restored.
		if (sender.hitTest(cursor))
		{
			// The label's userData must hold a boxed int. Unboxing any other type throws
			// InvalidCastException before the cast to EditorTool.
			SetCurrentTool((LevelEditorUI.EditorTool)(int)text.userData);

			ExitToolkit();
		}
	}

	public static void SetCurrentTool(LevelEditorUI.EditorTool tool)
	{
		if (instance != null)
		{
			instance.currentTool = tool;

			// The scale is reset before the switch, so the half scale used for Charge does not
			// carry over to the next tool. An enum value with no case keeps the previous sprite
			// but still gets scale one.
			instance.currentToolButtonIcon.localScale = Vector3.one;

			switch (tool)
			{
				case LevelEditorUI.EditorTool.Select:
					instance.currentToolButtonIcon.setSpriteImage("Pointer.png");
					break;
				case LevelEditorUI.EditorTool.Charge:
					instance.currentToolButtonIcon.setSpriteImage("Charge.png");
					instance.currentToolButtonIcon.localScale = Vector3.one * 0.5f;
					break;
				case LevelEditorUI.EditorTool.NodeConnection:
					instance.currentToolButtonIcon.setSpriteImage("Node Connection.png");
					break;
				case LevelEditorUI.EditorTool.Node:
					instance.currentToolButtonIcon.setSpriteImage("Circle Node.png");
					break;
				case LevelEditorUI.EditorTool.ChargeNode:
					instance.currentToolButtonIcon.setSpriteImage("Circle Charge Node.png");
					break;
				case LevelEditorUI.EditorTool.TeleportNode:
					instance.currentToolButtonIcon.setSpriteImage("Circle Teleport Node.png");
					break;
				case LevelEditorUI.EditorTool.ClampNode:
					instance.currentToolButtonIcon.setSpriteImage("Circle Clamp Node.png");
					break;
				case LevelEditorUI.EditorTool.PolymorphNode:
					instance.currentToolButtonIcon.setSpriteImage("Polymorph Node.png");
					break;
				case LevelEditorUI.EditorTool.PositiveCharger:
					instance.currentToolButtonIcon.setSpriteImage("Positive Charger.png");
					break;
				case LevelEditorUI.EditorTool.NegativeCharger:
					instance.currentToolButtonIcon.setSpriteImage("Negative Charger.png");
					break;
				case LevelEditorUI.EditorTool.Predator:
					instance.currentToolButtonIcon.setSpriteImage("Predator.png");
					break;
			}
		}
	}

	public static EditorTool GetCurrentTool()
	{
		if (instance != null)
		{
			return instance.currentTool;
		}

		// Select is the fallback when no editor instance exists.
		return EditorTool.Select;
	}

	public void OnTouchUpInsideGearMenuButton(UIButton sender)
	{
		// The gear does nothing while the keyboard or the select panel is open.
		if (inLevelEditor && !keyboardOpen && !selectPanelOpen)
		{
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			// The menu toggles only when no toast is waiting for feedback. The selection manager
			// is notified of the touch either way.
			if (!ToastUI.IsPendingToastFeedback())
			{
				if (menuOpen)
				{
					ExitMenu();
				}
				else
				{
					EnterMenu();
				}
			}
		}
	}
	public static void EnterMenu()
	{
		if (instance != null)
		{
			// Set before ExitToolkit runs below. ExitToolkit does not look at this flag, so the
			// order only matters to other readers of menuOpen.
			instance.menuOpen = true;
			
			SoundManager.PlayDumbSound(SoundManager.swooshInClip);
			if (instance.selectPanelOpen)
			{
				SlideOutSelectPanel();
			}
			if (instance.toolkitOpen)
			{
				instance.ExitToolkit();
			}
			
			// The gear turns half a circle and doubles in size, and ExitMenu turns it back to 0 at
			// scale one.
			instance.menuGearButton.eulerAnglesTo(0.5f, new Vector3(0f, 0f, 180f));
			instance.menuGearButton.scaleTo(0.5f, Vector3.one * 2);
			
			// Playtesting shows only Stop and Restart, at x = 0 and at one and two quarters of the
			// screen height below the top. Editing shows the full set of five buttons instead.
			if (instance.playtesting)
			{
				//fade in all menu buttons
				instance.options_PlaytestStopButtonName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, 2);
				instance.options_PlaytestRestartButtonName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, 2);

				instance.options_PlaytestStopButton.positionTo(0.5f, new Vector3(0, -Camera.main.pixelHeight * 1 / 4), Easing.Exponential.easeOut);
				instance.options_PlaytestRestartButton.positionTo(0.5f, new Vector3(0, -Camera.main.pixelHeight * 2 / 4), Easing.Exponential.easeOut);
			}
			else
			{
				//fade in all menu buttons
				instance.options_SaveLevelButtonName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, 2);
				instance.options_LoadLevelButtonName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, 2);
				instance.options_MainMenuButtonName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, 2);
				instance.options_NewLevelButtonName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, 2);
				instance.options_ViewLevelSettingsButtonName.alphaTo(0.5f, 1, Easing.Exponential.easeOut, 2);

				// Save, Load and Main Menu stack at x = 0, at one, two and three quarters of the
				// height down. New and Settings sit at x = pixelWidth/6. On a 768 px tall screen,
				// the rows are y = -192, -384 and -576.
				instance.options_SaveLevelButton.positionTo(0.5f, new Vector3(0,-Camera.main.pixelHeight * 1 / 4), Easing.Exponential.easeOut);
				instance.options_LoadLevelButton.positionTo(0.5f, new Vector3(0,-Camera.main.pixelHeight * 2 / 4), Easing.Exponential.easeOut);
				instance.options_MainMenuButton.positionTo(0.5f, new Vector3(0,-Camera.main.pixelHeight * 3 / 4), Easing.Exponential.easeOut);
				instance.options_NewLevelButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth / 6,0), Easing.Exponential.easeOut);
				instance.options_ViewLevelSettingsButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth / 6,-Camera.main.pixelHeight * 3 / 4), Easing.Exponential.easeOut);
			}
		}
	}
	public static void ExitMenu()
	{
		if (instance != null)
		{
			instance.menuOpen = false;
			
			SoundManager.PlayDumbSound(SoundManager.swooshOutClip);
			
			// The sub-panels are closed before the menu buttons leave, so none of them is left
			// showing without its parent menu.
			if (instance.saveMenuOpen)
			{
				instance.SlideOutSaveLevelPanel();
			}
			
			if (instance.loadMenuOpen)
			{
				instance.SlideOutLoadLevelPanel();
			}

			if (instance.levelsettingsOpen)
			{
				instance.SlideOutLevelSettings();
			}
			
			instance.menuGearButton.eulerAnglesTo(0.5f, new Vector3(0f, 0f, 0f));
			instance.menuGearButton.scaleTo(0.5f, Vector3.one);
			
			if (instance.playtesting)
			{
				//fade out all menu buttons
				instance.options_PlaytestStopButtonName.alphaTo(0.5f, 0, Easing.Exponential.easeIn);
				instance.options_PlaytestRestartButtonName.alphaTo(0.5f, 0, Easing.Exponential.easeIn);
				
				// The playtest buttons slide left by a sixth of the screen width and keep their
				// rows.
				instance.options_PlaytestStopButton.positionTo(0.5f, new Vector3(-Camera.main.pixelWidth / 6, -Camera.main.pixelHeight * 1 / 4), Easing.Exponential.easeOut);
				instance.options_PlaytestRestartButton.positionTo(0.5f, new Vector3(-Camera.main.pixelWidth / 6, -Camera.main.pixelHeight * 2 / 4), Easing.Exponential.easeOut);
			}
			else
			{
				//fade out all menu buttons
				instance.options_SaveLevelButtonName.alphaTo(0.5f, 0, Easing.Exponential.easeIn);
				instance.options_LoadLevelButtonName.alphaTo(0.5f, 0, Easing.Exponential.easeIn);
				instance.options_MainMenuButtonName.alphaTo(0.5f, 0, Easing.Exponential.easeIn);
				instance.options_NewLevelButtonName.alphaTo(0.5f, 0, Easing.Exponential.easeIn);
				instance.options_ViewLevelSettingsButtonName.alphaTo(0.5f, 0, Easing.Exponential.easeIn);
				
				// Each button exits in its own direction. Save and Load move left by their own
				// width, Main Menu and Settings drop to -pixelHeight, and New rises a quarter
				// height above the top.
				instance.options_SaveLevelButton.positionTo(0.5f, new Vector3(-instance.options_SaveLevelButton.width,-Camera.main.pixelHeight * 1 / 4), Easing.Exponential.easeOut);
				instance.options_LoadLevelButton.positionTo(0.5f, new Vector3(-instance.options_LoadLevelButton.width,-Camera.main.pixelHeight * 2 / 4), Easing.Exponential.easeOut);
				instance.options_MainMenuButton.positionTo(0.5f, new Vector3(0,-Camera.main.pixelHeight), Easing.Exponential.easeOut);
				instance.options_NewLevelButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth / 6, Camera.main.pixelHeight / 4), Easing.Exponential.easeOut);
				instance.options_ViewLevelSettingsButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth / 6, -Camera.main.pixelHeight), Easing.Exponential.easeOut);
			}
		}
	}

	void SlideInSaveLevelPanel()
	{
		// The save, load and level-settings panels are mutually exclusive, so opening this one
		// closes the other two.
		saveMenuOpen = true;
		
		if (loadMenuOpen)
		{
			SlideOutLoadLevelPanel();
		}

		if (levelsettingsOpen)
		{
			SlideOutLevelSettings();
			
		}

		// The Save button's x is pixelWidth*5/24, computed in integer arithmetic (1024 gives 213).
		// Its y puts the button's centre line at 1.5/4 of the height down (768 gives -288 +
		// height/2).
		options_SaveLevelSaveButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth * 5 / 24,-Camera.main.pixelHeight * 1.5f / 4 + options_SaveLevelSaveButton.height * 0.5f), 
		                                       Easing.Exponential.easeOut);
		// The label is rebuilt on each open, so it shows the name currently held in
		// levelEditorLevelName.
		options_SaveLevelSetNameButtonText.text = "Name :: " + levelEditorLevelName;

		// The name button shares the Save button's row. It sits to the right of Save with a gap of
		// pixelHeight/16, which is 48 px on a 768 px screen.
		options_SaveLevelSetNameButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth * 5 / 24 + options_SaveLevelSaveButton.width + Camera.main.pixelHeight / 16,-Camera.main.pixelHeight * 1.5f / 4 + options_SaveLevelSaveButton.height * 0.5f), 
		                                          Easing.Exponential.easeOut);

		// A name that already exists only triggers a warning toast. Saving is still allowed and
		// will overwrite the existing file.
		if (LevelReaderAndWriter.CheckIfLevelExists(levelEditorLevelName))
		{
			ToastUI.AddToast("Filename exists. File will be overwritten if saved.","filename exists", 4, ToastUI.ToastPosition.Center, ToastUI.ToastImpact.Normal);
		}
	}
	void SlideOutSaveLevelPanel()
	{
		saveMenuOpen = false;
		
		// Both buttons keep their row and slide right to x = pixelWidth. The name button's y is
		// computed from the Save button's height, so the two stay level.
		options_SaveLevelSaveButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth,-Camera.main.pixelHeight * 1.5f / 4 + options_SaveLevelSaveButton.height * 0.5f), 
		                                       Easing.Exponential.easeOut);
		
		options_SaveLevelSetNameButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth,-Camera.main.pixelHeight * 1.5f / 4 + options_SaveLevelSaveButton.height * 0.5f), 
		                                          Easing.Exponential.easeOut);
	}
}
