/*
 * Declares the state shared by the LevelEditorUI partials. It holds a static `instance` used by
 * every static method, two static UIToolkit objects, and one group of UI element fields per
 * button, panel and settings row. It also holds boolean mode flags and static level settings with
 * their starting values. Static fields belong to the type, so their values do not depend on which
 * object is stored in `instance`.
 */
using UnityEngine;
using System;
 
public partial class LevelEditorUI : MonoBehaviour
{
	/// <summary>
	/// Every static method in the select-panel code checks this for null and otherwise does
	/// nothing, returning false for the queries.
	/// </summary>
	public static LevelEditorUI instance;
	
	/// <summary>
	/// The two toolkits are switched on in SlideInLevelEditor and switched off when the exit slide
	/// finishes; one holds the graphics and the other the text.
	/// </summary>
	private static UIToolkit levelEditorToolkit;
	private static UIToolkit levelEditorTextToolkit;
	public static Level levelEditorLevel;
	private UIText textFont;
	private float touchDownTime;
	
	/// <summary>
	/// While `inLevelEditor` is set, Update invokes the current handler once per frame; null means
	/// no per-frame touch work.
	/// </summary>
	delegate void TouchDelegate();
	TouchDelegate touchDelegate;
	
	//-------------------------
	// CURRENT TOOL BUTTON
	
	private UISlice9 currentToolButton;
	/// <summary>
	/// Icon drawn on `currentToolButton`. That button slides in to sit against the right edge and
	/// slides out past it, and tapping it opens or closes the toolkit.
	/// </summary>
	private UISprite currentToolButtonIcon;
	
	//-------------------------
	// TOOL SELECT BUTTON
	
	private UISlice9 tool_SelectButton;
	/// <summary>
	/// Each tool button below pairs a slice-9 background with an icon sprite and a text label.
	/// </summary>
	private UISprite tool_SelectButtonIcon;
	private UITextInstance tool_SelectButtonName;
	
	
	//-------------------------
	// TOOL CHARGE BUTTON
	
	private UISlice9 tool_ChargeButton;
	private UISprite tool_ChargeButtonIcon;
	private UITextInstance tool_ChargeButtonName;
	
	
	//-------------------------
	// TOOL CONNECTION BUTTON
	
	private UISlice9 tool_NodeConnectionButton;
	private UISprite tool_NodeConnectionButtonIcon;
	private UITextInstance tool_NodeConnectionButtonName;
	
//-------------------------
	// TOOL NODE BUTTON
	
	private UISlice9 tool_NodeButton;
	private UISprite tool_NodeButtonIcon;
	private UITextInstance tool_NodeButtonName;
	
	
	//-------------------------
	// TOOL CHARGE NODE BUTTON
	
	private UISlice9 tool_ChargeNodeButton;
	private UISprite tool_ChargeNodeButtonIcon;
	private UITextInstance tool_ChargeNodeButtonName;
	
	
	//-------------------------
	// TOOL TELEPORT NODE BUTTON
	
	private UISlice9 tool_TeleportNodeButton;
	private UISprite tool_TeleportNodeButtonIcon;
	private UITextInstance tool_TeleportNodeButtonName;
	
	
	//-------------------------
	// TOOL CLAMP NODE BUTTON
	
	private UISlice9 tool_ClampNodeButton;
	private UISprite tool_ClampNodeButtonIcon;
	private UITextInstance tool_ClampNodeButtonName;
	
	
	//-------------------------
	// TOOL POLYMORPH NODE BUTTON
	
	private UISlice9 tool_PolymorphNodeButton;
	private UISprite tool_PolymorphNodeButtonIcon;
	private UITextInstance tool_PolymorphNodeButtonName;
	
	
	//-------------------------
	// TOOL POSITIVE CHARGER BUTTON
	
	private UISlice9 tool_PositiveChargerButton;
	private UISprite tool_PositiveChargerButtonIcon;
	private UITextInstance tool_PositiveChargerButtonName;
//-------------------------
	// TOOL NEGATIVE CHARGER BUTTON
	
	private UISlice9 tool_NegativeChargerButton;
	private UISprite tool_NegativeChargerButtonIcon;
	private UITextInstance tool_NegativeChargerButtonName;
	
	
	//-------------------------
	// TOOL PREDATOR BUTTON
	
	private UISlice9 tool_PredatorButton;
	private UISprite tool_PredatorButtonIcon;
	private UITextInstance tool_PredatorButtonName;
	
	
	//-------------------------
	// MENU GEAR BUTTON
	
	private UIButton menuGearButton;
	
	//-------------------------
	// SAVE/LOAD LEVEL BUTTON
	
	private UISlice9 options_SaveLevelButton;
	private UISprite options_SaveLevelButtonIcon;
	private UITextInstance options_SaveLevelButtonName;
	

	
	//-------------------------
	// SAVE LEVEL PANEL
	
	private UISlice9 options_SaveLevelSaveButton;
	private UITextInstance options_SaveLevelSaveButtonText;
	private UISlice9 options_SaveLevelSetNameButton;
	private UITextInstance options_SaveLevelSetNameButtonText;
	private UISlice9 options_SaveLevelLevelExistsBox;
	private UITextInstance options_SaveLevelLevelExistsBoxText;
	private UISlice9 options_levelErrorsPanel;
	private UITextInstance options_levelErrorsPanelText;

	
	//-------------------------
	// LOAD LEVEL BUTTON
	
	private UISlice9 options_LoadLevelButton;
	private UISprite options_LoadLevelButtonIcon;
	private UITextInstance options_LoadLevelButtonName;

	
	//-------------------------
	// LOAD LEVEL PANEL
	
	private UISlice9 options_LoadLevelPreviousLevelButton;
	private UISlice9 options_LoadLevelNextLevelButton;
	private UISlice9 options_LoadLevelLoadLevelButton;
	private UITextInstance options_LoadLevelLoadLevelButtonText;
	private UISlice9 options_LoadLevelLevelNameBox;
	private UITextInstance options_LoadLevelLevelNameBoxText;
	
	private UISlice9 options_LoadLevelDeleteLevelButton;
	private UISprite options_LoadLevelDeleteLevelButtonIcon;
	
	//-------------------------
	// MAIN MENU BUTTON
	
	private UISlice9 options_MainMenuButton;
	private UISprite options_MainMenuButtonIcon;
	private UITextInstance options_MainMenuButtonName;

	//-------------------------
	// TEST LEVEL BUTTON
	
	private UISlice9 options_TestLevelButton;
	private UISprite options_TestLevelButtonIcon;
	private UITextInstance options_TestLevelButtonName;
	
	//-------------------------
	// NEW LEVEL BUTTON
	
	private UISlice9 options_NewLevelButton;
	private UISprite options_NewLevelButtonIcon;
	private UITextInstance options_NewLevelButtonName;
	
	//-------------------------
	// VIEW LEVEL SETTINGS BUTTON
	
	private UISlice9 options_ViewLevelSettingsButton;
	private UISprite options_ViewLevelSettingsButtonIcon;
	private UITextInstance options_ViewLevelSettingsButtonName;

//-------------------------
	// PLAYTEST RESTART BUTTON
	
	private UISlice9 options_PlaytestRestartButton;
	private UISprite options_PlaytestRestartButtonIcon;
	private UITextInstance options_PlaytestRestartButtonName;
	
	//-------------------------
	// PLAYTEST STOP BUTTON
	
	private UISlice9 options_PlaytestStopButton;
	private UISprite options_PlaytestStopButtonIcon;
	private UITextInstance options_PlaytestStopButtonName;

	//-------------------------
	// LEVEL SETTINGS PANEL
	
	private UISlice9 options_LevelSettingsPanel;
	private UISlice9 options_LevelSettingsLevelNameBox;
	private UITextInstance options_LevelSettingsLevelNameBoxText;
	
	//Max Connection Distance Setting
	
	private UITextInstance options_LevelSettingsMaxConnectionDistanceText;
	private UISlice9 options_LevelSettingsMaxConnectionDistanceDecreaseValue;
	private UITextInstance options_LevelSettingsMaxConnectionDistanceValue;
	private UISlice9 options_LevelSettingsMaxConnectionDistanceIncreaseValue;
	
	//Current Connection Distance Display
	
	private UITextInstance options_LevelSettingsCurrentConnectionDistanceText;
	private UITextInstance options_LevelSettingsCurrentConnectionDistanceValue;
	
	//Hint Text Setting
	
	private UITextInstance options_LevelSettingsHintTextText;
	private UISlice9 options_LevelSettingsHintTextValueBox;
	private UITextInstance options_LevelSettingsHintTextValueBoxText;

	//Hint Text Location Setting
	
	private UITextInstance options_LevelSettingsHintTextLocationText;
	private UISlice9 options_LevelSettingsHintTextLocationDecreaseValue;
	private UITextInstance options_LevelSettingsHintTextLocationValue;
	private UISlice9 options_LevelSettingsHintTextLocationIncreaseValue;
	
	//Hint Text Delay Setting
	
	private UITextInstance options_LevelSettingsHintTextDelayText;
	private UISlice9 options_LevelSettingsHintTextDelayDecreaseValue;
	private UITextInstance options_LevelSettingsHintTextDelayValue;
	private UISlice9 options_LevelSettingsHintTextDelayIncreaseValue;
	
	//Action Trophy Setting
	
	private UITextInstance options_LevelSettingsActionTrophyText;
	private UISlice9 options_LevelSettingsActionTrophyDecreaseValue;
	private UITextInstance options_LevelSettingsActionTrophyValue;
	private UISlice9 options_LevelSettingsActionTrophyIncreaseValue;
	/// <summary>
	/// Text for the certified action-trophy minimum; the matching static value,
	/// `levelEditor_Certified_ActionTrophyMin`, starts at 1000.
	/// </summary>
	private UITextInstance options_LevelSettingsCertifiedActionTrophyMinimum;
	
	//Time Trophy Setting
	
	private UITextInstance options_LevelSettingsTimeTrophyText;
	private UISlice9 options_LevelSettingsTimeTrophyDecreaseValue;
	private UITextInstance options_LevelSettingsTimeTrophyValue;
	private UISlice9 options_LevelSettingsTimeTrophyIncreaseValue;
	/// <summary>
	/// Text for the certified time-trophy minimum; the matching static value,
	/// `levelEditor_Certified_TimeTrophyMin`, starts at 1000.
	/// </summary>
	private UITextInstance options_LevelSettingsCertifiedTimeTrophyMinimum;
	
	//Level Error Detection
	
	private UISlice9 options_LevelSettingsErrorsDetectedButton;
	private UITextInstance options_LevelSettingsErrorsDetectedButtonText;
	
	
//-------------------------
	// LEVEL SETTINGS > ERROR PAGE
	
	
	private UITextInstance options_LevelSettingsErrorPageName;
	
	//No Charge Node Error
	
	private UITextInstance options_LevelSettingsErrorPage_NoChargeNodeName;
	private UITextInstance options_LevelSettingsErrorPage_NoChargeNodeDescription;
	
	//Unpaired TeleportNode Error
	
	private UITextInstance options_LevelSettingsErrorPage_UnpairedTeleportNodeName;
	private UITextInstance options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription;
	/// <summary>
	/// Quickfix button and label offered for the unpaired-teleport-node error.
	/// </summary>
	private UISlice9 options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix;
	private UITextInstance options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText;
	
	//Overconnected Error
	
	private UITextInstance options_LevelSettingsErrorPage_OverconnectedName;
	private UITextInstance options_LevelSettingsErrorPage_OverconnectedDescription;
	
	//No Actor Direction Error
	
	private UITextInstance options_LevelSettingsErrorPage_NoActorInitialDirectionName;
	private UITextInstance options_LevelSettingsErrorPage_NoActorInitialDirectionDescription;
	/// <summary>
	/// Quickfix button and label offered for the missing-initial-direction error.
	/// </summary>
	private UISlice9 options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix;
	private UITextInstance options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText;
	
	//Node Connection Collision Error
	
	private UITextInstance options_LevelSettingsErrorPage_NodeConnectionCollisionName;
	private UITextInstance options_LevelSettingsErrorPage_NodeConnectionCollisionDescription;
	
	
	//Uncertified Trophies Error
	
	private UITextInstance options_LevelSettingsErrorPage_UncertifiedTrophiesName;
	private UITextInstance options_LevelSettingsErrorPage_UncertifiedTrophiesDescription;
	
	private UISlice9 options_LevelSettingsErrorPageReturnButton;
	private UITextInstance options_LevelSettingsErrorPageReturnButtonText;
	
	//-------------------------
	// SELECT PANEL
	
	private UISlice9 selectPanel;
		
	//X Setting
	
	private UISlice9 select_DecreaseXPositionButton;
	/// <summary>
	/// Shown for the Charge, Node, ChargeNode, TeleportNode, ClampNode and PolymorphNode formats,
	/// with text "X:" plus the rounded world x.
	/// </summary>
	private UITextInstance select_XPositionText;
	private UISlice9 select_IncreaseXPositionButton;
		
	//Y Setting
	
	private UISlice9 select_DecreaseYPositionButton;
	/// <summary>
	/// Public, unlike the X text; its "Y:" readout holds the rounded world z.
	/// </summary>
	public UITextInstance select_YPositionText;
	private UISlice9 select_IncreaseYPositionButton;

	//Charge Setting
	
	private UISlice9 select_DecreaseChargeButton;
	/// <summary>
	/// Charge readout, shown only in the ChargeNode format.
	/// </summary>
	private UITextInstance select_ChargeText;
	private UISlice9 select_IncreaseChargeButton;
	
	//ChargeNode Shape

	private UISlice9 select_SwitchRotationButton;
	/// <summary>
	/// Its sprite shows the shape opposite to the selected node's; the rotation button above
	/// likewise shows the opposite direction indicator.
	/// </summary>
	private UISlice9 select_SwitchShapeButton;
	
	//TeleportNode Pairing
	
	private UISlice9 select_PairTeleportNodeButton;
	/// <summary>
	/// Recoloured by HighlightPairNodeButton and DehighlightPairNodeButton.
	/// </summary>
	private UITextInstance select_PairTeleportNodeButtonText;
	
	//NodeConnection Distance Readout
	
	private UITextInstance select_NodeConnectionDistanceText;
	/// <summary>
	/// The distance text and permanent button make up the whole NodeConnection format.
	/// </summary>
	private UISlice9 select_NodeConnectionPermanentButton;
	private UITextInstance select_NodeConnectionPermanentButtonText;
	
	//Actor Initial Target Setting
	
	private UISlice9 select_SelectNodeButton;
	private UITextInstance select_SelectNodeButtonText;
	/// <summary>
	/// Shown with the select-node button for PositiveCharger, NegativeCharger and Predator, and
	/// recoloured by HighlightChooseInitialDirectionNode and its Dehighlight partner.
	/// </summary>
	private UISlice9 select_InitialTargetNodeButton;
	private UITextInstance select_InitialTargetNodeButtonText;
	
	//Destroy Element Button
	
	private UISlice9 select_DestroyElementButton;
	
	/// <summary>
	/// `inLevelEditor` gates Update and the tool-button tap handler. It is set at the end of
	/// SlideInLevelEditor and cleared at the start of SlideOutLevelEditor.
	/// </summary>
	private bool inLevelEditor;
	private bool toolkitOpen;
	private bool menuOpen;
	private bool saveMenuOpen;
	private bool loadMenuOpen;
	private bool keyboardOpen;
	private bool levelsettingsOpen;
	private bool levelSettingsErrorsPageOpen;
	/// <summary>
	/// Guards SlideInSelectPanel and SlideOutSelectPanel so each acts only on a change of state,
	/// and blocks tool-button taps while the panel is open.
	/// </summary>
	private bool selectPanelOpen;
	/// <summary>
	/// While true, tool-button taps are ignored.
	/// </summary>
	private bool playtesting;

	private EditorTool currentTool;
	
	/// <summary>
	/// Level settings kept as statics with the starting values below.
	/// </summary>
	public static string levelEditorLevelName = "Level Name";
	public static string levelEditorHintText = "I'm a hint!";
	public static int levelEditorMaxConnectionDistance = 100;
	public static HintUI.HintPosition levelEditorHintTextPosition = HintUI.HintPosition.Bottom;
	/// <summary>
	/// Passed to HintUI as the hint delay each time the editor slides in.
	/// </summary>
	public static int levelEditorInactiveDelayBeforeHint = 10;
	public static int levelEditorActionTrophy = 10;
	/// <summary>
	/// Certified minimum of 1000, set against a starting trophy value of 10.
	/// </summary>
	public static int levelEditor_Certified_ActionTrophyMin = 1000;
	public static int levelEditorTimeTrophy = 10;
	public static int levelEditor_Certified_TimeTrophyMin = 1000;
	/// <summary>
	/// All six error flags start true.
	/// </summary>
	public static bool noChargeNodeError = true;
	public static bool unpairedTeleportNodeError = true;
	public static bool overconnectedError = true;
	public static bool noActorDirectionError = true;
	public static bool connectionCollisionError = true;
	public static bool uncertifiedTrophiesError = true;
	
	/// <summary>
	/// Compared against on each SetSelectPanelFormat call. Until the first assignment it holds
	/// default(EditorTool), the member whose value is 0, so that member's controls are hidden on
	/// the first change away from it.
	/// </summary>
	private EditorTool currentSelectPanelFormat;
}
