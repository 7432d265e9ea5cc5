/*
 * Drives the level editor's on-screen controls through static entry points that act on the single
 * `instance` and do nothing when it is null. While `inLevelEditor` is set, Update runs the
 * per-frame touch handler each frame. SlideInLevelEditor and SlideOutLevelEditor switch the two UI
 * toolkits on and off around tweens of the tool button and gear button. SlideInSelectPanel and
 * SlideOutSelectPanel move the select panel in and out, and the UpdateSelectPanel_* methods call
 * SetSelectPanelFormat to swap which controls show before filling them from the selected element.
 * The `selectPanelOpen`, `playtesting` and `toolkitOpen` flags decide whether slides and
 * tool-button taps take effect.
 */
using UnityEngine;

public partial class LevelEditorUI : MonoBehaviour {
	
	// Update is called once per frame
	void Update()
	{
		// Touch handling runs only inside the editor, and a null handler means nothing runs that
		// frame, so leaving the editor stops per-frame touch work without clearing the delegate.
		if(inLevelEditor)
		{
			if(touchDelegate != null)
			{
				touchDelegate.Invoke();
			}
		}
	}
	
	/// <summary>
	/// Both toolkits and their renderers are switched on before any tween starts so the sliding
	/// button is drawn from its first frame. The same `delay` goes to the button slide and the gear
	/// fade so they start together. Only `instance` is null-checked; the static toolkits are used
	/// as they are.
	/// </summary>
	public static void SlideInLevelEditor(float delay)
	{
		if(instance != null)
		{
			// Enable Level Editor UI
			levelEditorToolkit.enabled = true;
			// Enabling the component alone is not enough; its renderer must also be on for the
			// toolkit's elements to be visible.
			levelEditorToolkit.renderer.enabled = true;
			levelEditorTextToolkit.enabled = true;
			levelEditorTextToolkit.renderer.enabled = true;
			
			// CheckForErrors runs on every entry and before `inLevelEditor` turns true, so
			// anything it calls still sees the editor as inactive.
			instance.CheckForErrors();
			
			instance.inLevelEditor = true;
			
			HintUI.SetHintText(levelEditorHintText, levelEditorInactiveDelayBeforeHint, levelEditorHintTextPosition);
			
			// Slide in current tool button
			instance.currentToolButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth - instance.currentToolButton.width, 0), Easing.Exponential.easeOut, delay);
			
			// The gear is unhidden first so the 0.5 s fade to full alpha, started after `delay`,
			// can actually be seen.
			instance.menuGearButton.hidden = false;
			instance.menuGearButton.alphaTo(0.5f, 1f, Easing.Linear.easeInOut, delay);
		}
	}
	
	/// <summary>
	/// `inLevelEditor` is cleared at once, so Update and the tool-button tap handler stop
	/// responding while the exit tweens are still running. The slide target x equals the screen
	/// width, which puts the button's left edge at the right edge of the screen, fully off-screen.
	/// The toolkits are switched off only in the tween's onComplete, so the UI stays drawn until
	/// the button has left.
	/// </summary>
	public static void SlideOutLevelEditor()
	{
		if(instance != null)
		{
			instance.inLevelEditor = false;
			
			// Slide out current tool button
			instance.currentToolButton.positionTo(0.5f, new Vector3(Camera.main.pixelWidth, 0), Easing.Exponential.easeIn).onComplete =
			delegate ()
			{
				// Disable Level Editor UI
				levelEditorToolkit.enabled = false;
				// Renderer and component are switched off together, the reverse of the order used
				// when entering.
				levelEditorToolkit.renderer.enabled = false;
				levelEditorTextToolkit.enabled = false;
				levelEditorTextToolkit.renderer.enabled = false;
			};	
			
			// The gear is set hidden only after its 0.5 s fade to alpha 0 ends, so it fades out
			// rather than vanishing.
			instance.menuGearButton.alphaTo(0.5f, 0f, Easing.Linear.easeInOut).onComplete =
			delegate ()
			{
				instance.menuGearButton.hidden = true;
			};
		}
	}
	
	/// <summary>
	/// This query and the ones after it return false when no instance exists, so callers may ask
	/// before the UI has been set up.
	/// </summary>
	public static bool IsInLevelEditor()
	{
		if(instance != null)
		{
			return instance.inLevelEditor;
		}
		
		return false;
	}
	
	public static bool IsPlaytesting()
	{
		if(instance != null)
		{
			return instance.playtesting;
		}
		
		return false;
	}
	
	public static bool IsMenuOpen()
	{
		if(instance != null)
		{
			return instance.menuOpen;
		}
		
		return false;
	}
	
	public static bool IsSaveMenuOpen()
	{
		if(instance != null)
		{
			return instance.saveMenuOpen;
		}
		
		return false;
	}
	
	public static bool IsLoadMenuOpen()
	{
		if(instance != null)
		{
			return instance.loadMenuOpen;
		}
		
		return false;
	}
	
	public static bool IsToolkitOpen()
	{
		if(instance != null)
		{
			return instance.toolkitOpen;
		}
		
		return false;
	}
	
	/// <summary>
	/// Highlighting inverts the button to a black centre with white text; DehighlightPairNodeButton
	/// restores the white centre and black text.
	/// </summary>
	public static void HighlightPairNodeButton()
	{
		if(instance != null)
		{
			instance.select_PairTeleportNodeButton.SetCenterColor(Color.black);
			instance.select_PairTeleportNodeButtonText.setColorForAllLetters(Color.white);
		}
	}
	
	public static void DehighlightPairNodeButton()
	{
		if(instance != null)
		{
			instance.select_PairTeleportNodeButton.SetCenterColor(Color.white);
			instance.select_PairTeleportNodeButtonText.setColorForAllLetters(Color.black);
		}
	}
	
	/// <summary>
	/// The same black-on-white inversion as the pair-node button, applied to the initial-target
	/// button; DehighlightChooseInitialDirectionNode undoes it.
	/// </summary>
	public static void HighlightChooseInitialDirectionNode()
	{
		if(instance != null)
		{
			instance.select_InitialTargetNodeButton.SetCenterColor(Color.black);
			instance.select_InitialTargetNodeButtonText.setColorForAllLetters(Color.white);
		}
	}
	
	public static void DehighlightChooseInitialDirectionNode()
	{
		if(instance != null)
		{
			instance.select_InitialTargetNodeButton.SetCenterColor(Color.white);
			instance.select_InitialTargetNodeButtonText.setColorForAllLetters(Color.black);
		}
	}
	
	/// <summary>
	/// The `selectPanelOpen` guard means a repeated call plays no sound and restarts no tween. The
	/// open y of -height*7/8 differs from the closed y of -height used in SlideOutSelectPanel by
	/// one eighth of the screen height: on an 800 px screen, -700 versus -800. The tool button
	/// leaves over 0.35 s, faster than the panel's 0.5 s.
	/// </summary>
	public static void SlideInSelectPanel(Vector2 importantPosition = default(Vector2))
	{
		if(instance != null && !instance.selectPanelOpen)
		{
			instance.selectPanelOpen = true;
			
			SoundManager.PlayDumbSound(SoundManager.pulldownSlideInClip);
			
			// Slide in select panel
			instance.selectPanel.positionTo(0.5f, new Vector3(0f, -Camera.main.pixelHeight * 7f / 8f), Easing.Exponential.easeOut);
			
			// Slide out tool button
			instance.currentToolButton.positionTo(0.35f, new Vector3(Camera.main.pixelWidth, 0), Easing.Exponential.easeIn);
			// The gear fades to 0 but is not set hidden, unlike in SlideOutLevelEditor.
			instance.menuGearButton.alphaTo(0.35f, 0f, Easing.Linear.easeInOut);
		}
	}
	
	/// <summary>
	/// The tool button and gear come back only when IsInLevelEditor is true. If the editor was left
	/// while the panel was open, they stay off-screen. The return x of width minus button width
	/// lines the button's right edge up with the screen edge: 1024 - 128 = 896.
	/// </summary>
	public static void SlideOutSelectPanel()
	{
		if(instance != null && instance.selectPanelOpen)
		{
			instance.selectPanelOpen = false;
			
			SoundManager.PlayDumbSound(SoundManager.pulldownSlideOutClip);
			
			// Slide out select panel
			instance.selectPanel.positionTo(0.5f, new Vector3(0f, -Camera.main.pixelHeight), Easing.Exponential.easeIn);
			
			// IsInLevelEditor also covers a missing instance, but that case is already excluded by
			// the outer check.
			if(IsInLevelEditor())
			{
				// Slide in current tool button
				instance.currentToolButton.positionTo(0.35f, new Vector3(Camera.main.pixelWidth - instance.currentToolButton.width, 0), Easing.Exponential.easeOut);
				instance.menuGearButton.alphaTo(0.35f, 1f, Easing.Linear.easeInOut);
			}
		}
	}
	
	/// <summary>
	/// The world z coordinate is what is shown as "Y". Mathf.RoundToInt rounds halves to even, so
	/// 2.5 shows as 2 and 3.5 as 4.
	/// </summary>
	public static void UpdateSelectPanel_Charge(Charge charge)
	{
		if(instance != null)
		{
			instance.SetSelectPanelFormat(EditorTool.Charge);
			
			instance.select_XPositionText.text = "X:" + Mathf.RoundToInt(charge.transform.position.x);
			instance.select_YPositionText.text = "Y:" + Mathf.RoundToInt(charge.transform.position.z);
		}
	}
	
	public static void UpdateSelectPanel_NodeConnection(NodeConnection nodeConnection)
	{
		if(instance != null)
		{
			instance.SetSelectPanelFormat(EditorTool.NodeConnection);
			
			// The distance between the connection's two nodes is shown rounded, for example 99.6
			// reads "Distance:100".
			instance.select_NodeConnectionDistanceText.text = "Distance:" + Mathf.RoundToInt(nodeConnection.GetDistanceBetweenNodes());
		}
	}
	
	/// <summary>
	/// Both buttons show the opposite of the node's current state. A Circle node gets the square
	/// sprite, a Square node gets the circle sprite, and the rotation indicator in the node's own
	/// shape points the opposite way to its current direction. The direction checks are two
	/// separate ifs, and any other shape or direction leaves the sprites as they were.
	/// </summary>
	public static void UpdateSelectPanel_Node(Node node)
	{
		if(instance != null)
		{
			instance.SetSelectPanelFormat(EditorTool.Node);
			
			instance.select_XPositionText.text = "X:" + Mathf.RoundToInt(node.transform.position.x);
			instance.select_YPositionText.text = "Y:" + Mathf.RoundToInt(node.transform.position.z);
			
			// The shape is read through the getter each time rather than stored, so the sprites
			// follow whatever the node reports at this call.
			if(node.GetNodeShape() == Shape.Circle)
			{
				instance.select_SwitchShapeButton.setSpriteImage("Square Node.png");
				
				if(node.GetRotationDirection() == ClockDirection.Clockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Circle Node Counter-Clockwise Direction Indicator.png");
				}
				if(node.GetRotationDirection() == ClockDirection.CounterClockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Circle Node Clockwise Direction Indicator.png");
				}
			}
			else if(node.GetNodeShape() == Shape.Square)
			{
				instance.select_SwitchShapeButton.setSpriteImage("Circle Node.png");
				
				if(node.GetRotationDirection() == ClockDirection.Clockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Square Node Counter-Clockwise Direction Indicator.png");
				}
				if(node.GetRotationDirection() == ClockDirection.CounterClockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Square Node Clockwise Direction Indicator.png");
				}
			}
		}
	}
	
	/// <summary>
	/// Same sprite mapping as UpdateSelectPanel_Node, plus the needed charge, rounded with the same
	/// half-to-even rule as the coordinates.
	/// </summary>
	public static void UpdateSelectPanel_ChargeNode(ChargeNode chargeNode)
	{		
		if(instance != null)
		{
			instance.SetSelectPanelFormat(EditorTool.ChargeNode);
			
			instance.select_XPositionText.text = "X:" + Mathf.RoundToInt(chargeNode.transform.position.x);
			instance.select_YPositionText.text = "Y:" + Mathf.RoundToInt(chargeNode.transform.position.z);
			
			instance.select_ChargeText.text = "Charge:" + Mathf.RoundToInt(chargeNode.GetNeededCharge());
			
			if(chargeNode.GetNodeShape() == Shape.Circle)
			{
				instance.select_SwitchShapeButton.setSpriteImage("Square Node.png");
				
				if(chargeNode.GetRotationDirection() == ClockDirection.Clockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Circle Node Counter-Clockwise Direction Indicator.png");
				}
				if(chargeNode.GetRotationDirection() == ClockDirection.CounterClockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Circle Node Clockwise Direction Indicator.png");
				}
			}
			else if(chargeNode.GetNodeShape() == Shape.Square)
			{
				instance.select_SwitchShapeButton.setSpriteImage("Circle Node.png");
				
				if(chargeNode.GetRotationDirection() == ClockDirection.Clockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Square Node Counter-Clockwise Direction Indicator.png");
				}
				if(chargeNode.GetRotationDirection() == ClockDirection.CounterClockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Square Node Clockwise Direction Indicator.png");
				}
			}
		}
	}
	
	/// <summary>
	/// Same sprite mapping as UpdateSelectPanel_Node; the pair button shown by this format is not
	/// filled here but is recoloured by HighlightPairNodeButton and DehighlightPairNodeButton.
	/// </summary>
	public static void UpdateSelectPanel_TeleportNode(TeleportNode teleportNode)
	{
		if(instance != null)
		{
			instance.SetSelectPanelFormat(EditorTool.TeleportNode);
			
			instance.select_XPositionText.text = "X:" + Mathf.RoundToInt(teleportNode.transform.position.x);
			instance.select_YPositionText.text = "Y:" + Mathf.RoundToInt(teleportNode.transform.position.z);
			
			if(teleportNode.GetNodeShape() == Shape.Circle)
			{
				instance.select_SwitchShapeButton.setSpriteImage("Square Node.png");
				
				if(teleportNode.GetRotationDirection() == ClockDirection.Clockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Circle Node Counter-Clockwise Direction Indicator.png");
				}
				if(teleportNode.GetRotationDirection() == ClockDirection.CounterClockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Circle Node Clockwise Direction Indicator.png");
				}
			}
			else if(teleportNode.GetNodeShape() == Shape.Square)
			{
				instance.select_SwitchShapeButton.setSpriteImage("Circle Node.png");
				
				if(teleportNode.GetRotationDirection() == ClockDirection.Clockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Square Node Counter-Clockwise Direction Indicator.png");
				}
				if(teleportNode.GetRotationDirection() == ClockDirection.CounterClockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Square Node Clockwise Direction Indicator.png");
				}
			}
		}
	}
	
	/// <summary>
	/// Same position readout and opposite-state sprite mapping as UpdateSelectPanel_Node.
	/// </summary>
	public static void UpdateSelectPanel_ClampNode(ClampNode clampNode)
	{
		if(instance != null)
		{
			instance.SetSelectPanelFormat(EditorTool.ClampNode);
			
			instance.select_XPositionText.text = "X:" + Mathf.RoundToInt(clampNode.transform.position.x);
			instance.select_YPositionText.text = "Y:" + Mathf.RoundToInt(clampNode.transform.position.z);
			
			if(clampNode.GetNodeShape() == Shape.Circle)
			{
				instance.select_SwitchShapeButton.setSpriteImage("Square Node.png");
				
				if(clampNode.GetRotationDirection() == ClockDirection.Clockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Circle Node Counter-Clockwise Direction Indicator.png");
				}
				if(clampNode.GetRotationDirection() == ClockDirection.CounterClockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Circle Node Clockwise Direction Indicator.png");
				}
			}
			else if(clampNode.GetNodeShape() == Shape.Square)
			{
				instance.select_SwitchShapeButton.setSpriteImage("Circle Node.png");
				
				if(clampNode.GetRotationDirection() == ClockDirection.Clockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Square Node Counter-Clockwise Direction Indicator.png");
				}
				if(clampNode.GetRotationDirection() == ClockDirection.CounterClockwise)
				{
					instance.select_SwitchRotationButton.setSpriteImage("Square Node Clockwise Direction Indicator.png");
				}
			}
		}
	}
	
	/// <summary>
	/// No shape branch: only the circle indicators are used, and this format never shows the shape
	/// button.
	/// </summary>
	public static void UpdateSelectPanel_PolymorphNode(PolymorphNode polymorphNode)
	{
		if(instance != null)
		{
			instance.SetSelectPanelFormat(EditorTool.PolymorphNode);
			
			instance.select_XPositionText.text = "X:" + Mathf.RoundToInt(polymorphNode.transform.position.x);
			instance.select_YPositionText.text = "Y:" + Mathf.RoundToInt(polymorphNode.transform.position.z);
			
			if(polymorphNode.GetRotationDirection() == ClockDirection.Clockwise)
			{
				instance.select_SwitchRotationButton.setSpriteImage("Circle Node Counter-Clockwise Direction Indicator.png");
			}
			if(polymorphNode.GetRotationDirection() == ClockDirection.CounterClockwise)
			{
				instance.select_SwitchRotationButton.setSpriteImage("Circle Node Clockwise Direction Indicator.png");
			}
		}
	}
	
	/// <summary>
	/// Chargers and the predator only switch the panel format; none of their controls get values
	/// here.
	/// </summary>
	public static void UpdateSelectPanel_PositiveCharger(PositiveCharger positiveCharger)
	{
		if(instance != null)
		{
			instance.SetSelectPanelFormat(EditorTool.PositiveCharger);
		}
	}
	
	public static void UpdateSelectPanel_NegativeCharger(NegativeCharger negativeCharger)
	{
		if(instance != null)
		{
			instance.SetSelectPanelFormat(EditorTool.NegativeCharger);
		}
	}
	
	public static void UpdateSelectPanel_Predator(Predator predator)
	{
		if(instance != null)
		{
			instance.SetSelectPanelFormat(EditorTool.Predator);
		}
	}
	
	/// <summary>
	/// The controls of the current format are hidden first and then the new format's controls are
	/// shown. This order matters because formats share controls such as the X/Y rows, shape and
	/// rotation. For Node to ChargeNode, X/Y, shape and rotation are hidden and then shown again
	/// along with the charge row; showing first and hiding second would leave the shared ones
	/// hidden. Calling with the format already in use changes nothing. EditorTool values without a
	/// case fall to default and touch no control.
	/// </summary>
	private void SetSelectPanelFormat(EditorTool newFormat)
	{
		if(currentSelectPanelFormat != newFormat)
		{
			// This switch uses the old format, so it hides exactly what the last call made
			// visible.
			switch(currentSelectPanelFormat)
			{
			case EditorTool.Charge:
				select_DecreaseXPositionButton.hidden = true;
				select_XPositionText.hidden = true;
				select_IncreaseXPositionButton.hidden = true;
			
				select_DecreaseYPositionButton.hidden = true;
				select_YPositionText.hidden = true;
				select_IncreaseYPositionButton.hidden = true;
				break;
			case EditorTool.NodeConnection:
				select_NodeConnectionDistanceText.hidden = true;
				select_NodeConnectionPermanentButton.hidden = true;
				select_NodeConnectionPermanentButtonText.hidden = true;
				break;
			case EditorTool.Node:
				select_DecreaseXPositionButton.hidden = true;
				select_XPositionText.hidden = true;
				select_IncreaseXPositionButton.hidden = true;
			
				select_DecreaseYPositionButton.hidden = true;
				select_YPositionText.hidden = true;
				select_IncreaseYPositionButton.hidden = true;
			
				select_SwitchShapeButton.hidden = true;
				select_SwitchRotationButton.hidden = true;
				break;
			case EditorTool.ChargeNode:
				select_DecreaseXPositionButton.hidden = true;
				select_XPositionText.hidden = true;
				select_IncreaseXPositionButton.hidden = true;
			
				select_DecreaseYPositionButton.hidden = true;
				select_YPositionText.hidden = true;
				select_IncreaseYPositionButton.hidden = true;
			
				select_DecreaseChargeButton.hidden = true;
				select_ChargeText.hidden = true;
				select_IncreaseChargeButton.hidden = true;
			
				select_SwitchShapeButton.hidden = true;
				select_SwitchRotationButton.hidden = true;
				break;
			case EditorTool.TeleportNode:
				select_DecreaseXPositionButton.hidden = true;
				select_XPositionText.hidden = true;
				select_IncreaseXPositionButton.hidden = true;
			
				select_DecreaseYPositionButton.hidden = true;
				select_YPositionText.hidden = true;
				select_IncreaseYPositionButton.hidden = true;
			
				select_PairTeleportNodeButton.hidden = true;
				select_PairTeleportNodeButtonText.hidden = true;
			
				select_SwitchShapeButton.hidden = true;
				select_SwitchRotationButton.hidden = true;
				break;
			case EditorTool.ClampNode:
				select_DecreaseXPositionButton.hidden = true;
				select_XPositionText.hidden = true;
				select_IncreaseXPositionButton.hidden = true;
			
				select_DecreaseYPositionButton.hidden = true;
				select_YPositionText.hidden = true;
				select_IncreaseYPositionButton.hidden = true;
			
				select_SwitchShapeButton.hidden = true;
				select_SwitchRotationButton.hidden = true;
				break;
			case EditorTool.PolymorphNode:
				select_DecreaseXPositionButton.hidden = true;
				select_XPositionText.hidden = true;
				select_IncreaseXPositionButton.hidden = true;
			
				select_DecreaseYPositionButton.hidden = true;
				select_YPositionText.hidden = true;
				select_IncreaseYPositionButton.hidden = true;
			
				select_SwitchRotationButton.hidden = true;
				break;
			case EditorTool.PositiveCharger:
				select_SelectNodeButton.hidden = true;
				select_SelectNodeButtonText.hidden = true;
			
				select_InitialTargetNodeButton.hidden = true;
				select_InitialTargetNodeButtonText.hidden = true;
				break;
			case EditorTool.NegativeCharger:
				select_SelectNodeButton.hidden = true;
				select_SelectNodeButtonText.hidden = true;
			
				select_InitialTargetNodeButton.hidden = true;
				select_InitialTargetNodeButtonText.hidden = true;
				break;
			case EditorTool.Predator:
				select_SelectNodeButton.hidden = true;
				select_SelectNodeButtonText.hidden = true;
			
				select_InitialTargetNodeButton.hidden = true;
				select_InitialTargetNodeButtonText.hidden = true;
				break;
			default:
				break;
			}
			
			// This switch shows the controls of the requested format, including any that were just
			// hidden because both formats share them.
			switch(newFormat)
			{
			case EditorTool.Charge:
				select_DecreaseXPositionButton.hidden = false;
				select_XPositionText.hidden = false;
				select_IncreaseXPositionButton.hidden = false;
			
				select_DecreaseYPositionButton.hidden = false;
				select_YPositionText.hidden = false;
				select_IncreaseYPositionButton.hidden = false;
				break;
			case EditorTool.NodeConnection:
				select_NodeConnectionDistanceText.hidden = false;
				select_NodeConnectionPermanentButton.hidden = false;
				select_NodeConnectionPermanentButtonText.hidden = false;
				break;
			case EditorTool.Node:
				select_DecreaseXPositionButton.hidden = false;
				select_XPositionText.hidden = false;
				select_IncreaseXPositionButton.hidden = false;
			
				select_DecreaseYPositionButton.hidden = false;
				select_YPositionText.hidden = false;
				select_IncreaseYPositionButton.hidden = false;
			
				select_SwitchShapeButton.hidden = false;
				select_SwitchRotationButton.hidden = false;
				break;
			case EditorTool.ChargeNode:
				select_DecreaseXPositionButton.hidden = false;
				select_XPositionText.hidden = false;
				select_IncreaseXPositionButton.hidden = false;
			
				select_DecreaseYPositionButton.hidden = false;
				select_YPositionText.hidden = false;
				select_IncreaseYPositionButton.hidden = false;
			
				select_DecreaseChargeButton.hidden = false;
				select_ChargeText.hidden = false;
				select_IncreaseChargeButton.hidden = false;
			
				select_SwitchShapeButton.hidden = false;
				select_SwitchRotationButton.hidden = false;
				break;
			case EditorTool.TeleportNode:
				select_DecreaseXPositionButton.hidden = false;
				select_XPositionText.hidden = false;
				select_IncreaseXPositionButton.hidden = false;
			
				select_DecreaseYPositionButton.hidden = false;
				select_YPositionText.hidden = false;
				select_IncreaseYPositionButton.hidden = false;
			
				select_PairTeleportNodeButton.hidden = false;
				select_PairTeleportNodeButtonText.hidden = false;
			
				select_SwitchShapeButton.hidden = false;
				select_SwitchRotationButton.hidden = false;
				break;
			case EditorTool.ClampNode:
				select_DecreaseXPositionButton.hidden = false;
				select_XPositionText.hidden = false;
				select_IncreaseXPositionButton.hidden = false;
				
				select_DecreaseYPositionButton.hidden = false;
				select_YPositionText.hidden = false;
				select_IncreaseYPositionButton.hidden = false;
				
				select_SwitchShapeButton.hidden = false;
				select_SwitchRotationButton.hidden = false;
				break;
			case EditorTool.PolymorphNode:
				select_DecreaseXPositionButton.hidden = false;
				select_XPositionText.hidden = false;
				select_IncreaseXPositionButton.hidden = false;
			
				select_DecreaseYPositionButton.hidden = false;
				select_YPositionText.hidden = false;
				select_IncreaseYPositionButton.hidden = false;
			
				select_SwitchRotationButton.hidden = false;
				break;
			case EditorTool.PositiveCharger:
				select_SelectNodeButton.hidden = false;
				select_SelectNodeButtonText.hidden = false;
			
				select_InitialTargetNodeButton.hidden = false;
				select_InitialTargetNodeButtonText.hidden = false;
				break;
			case EditorTool.NegativeCharger:
				select_SelectNodeButton.hidden = false;
				select_SelectNodeButtonText.hidden = false;
			
				select_InitialTargetNodeButton.hidden = false;
				select_InitialTargetNodeButtonText.hidden = false;
				break;
			case EditorTool.Predator:
				select_SelectNodeButton.hidden = false;
				select_SelectNodeButtonText.hidden = false;
			
				select_InitialTargetNodeButton.hidden = false;
				select_InitialTargetNodeButtonText.hidden = false;
				break;
			default:
				break;
			}
			
			// The format is recorded only after both switches, so the next call hides what was
			// shown here.
			currentSelectPanelFormat = newFormat;
		}
	}
	
	//-----------------------------------------
	// Callbacks ------------------------------
	//-----------------------------------------
	
	public void OnTouchUpInsideCurrentButton(UISlice9 sender)
	{
		// A tap toggles the toolkit only inside the editor, with the select panel closed, no
		// playtest running and no toast feedback pending. The selection manager is told the touch
		// was taken by the UI before the toolkit opens or closes.
		if(inLevelEditor && !selectPanelOpen && !playtesting && !ToastUI.IsPendingToastFeedback())
		{
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			if(toolkitOpen)
			{
				ExitToolkit();
			}
			else
			{
				EnterToolkit();
			}
		}
	}
}
