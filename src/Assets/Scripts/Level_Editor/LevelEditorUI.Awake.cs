/*
 * Builds every widget of the level editor's interface in one Awake pass and gives each one its
 * starting state. Sprites and slices go on one toolkit and text goes on a second toolkit, through
 * a single UIText font. Every size and position comes from the main camera's pixel size, so the
 * layout scales with the screen. Most widgets start hidden, fully transparent, disabled, or placed
 * on or past the screen edges. Touch events go to handlers on this class, or to static handlers on
 * LevelEditorSelectionManager for the selection panel. The locals fontSize, textHeight and
 * textSizeForFontSize are reused again and again, so each block depends on whatever was assigned
 * to them last.
 */
using UnityEngine;

/// <summary>
/// Handles the GUI of the level editor and relays what it can to the <see cref="LevelEditorSelectionManager"/>.
/// </summary>
public partial class LevelEditorUI : MonoBehaviour 
{
    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    private void Awake()
    {
        // The shared reference is stored before any widget is built. If a later statement in Awake
        // throws, instance is still set. Nothing else in Awake reads it back.
        instance = this;

        // Both toolkits are looked up by name. Each is switched off twice: the component is
        // disabled and so is its renderer. Disabling the component stops Unity's per-frame
        // callbacks, and disabling the renderer keeps it from drawing. Everything built below
        // stays invisible until other code turns both back on. Awake also reads Camera.main many
        // times, so the scene needs a camera tagged MainCamera, or those reads fail on null.
        levelEditorToolkit = UI.GetToolkitWithName ("Level Editor Toolkit");
        levelEditorToolkit.enabled = false;
        levelEditorToolkit.renderer.enabled = false;
        // Text gets its own toolkit because its glyphs come from the Arial atlas, not from the
        // sprite sheet used by levelEditorToolkit. It is switched off in the same two ways,
        // component and renderer.
        levelEditorTextToolkit = UI.GetToolkitWithName ("Level Editor Text Toolkit");
        levelEditorTextToolkit.enabled = false;
        levelEditorTextToolkit.renderer.enabled = false;

        // Every label in Awake comes from this one font object. That is why the wrap settings
        // changed further down affect every text instance added while they are active, whatever
        // panel it belongs to.
        textFont = new UIText (levelEditorTextToolkit, "Arial", "Arial.png");

        // The numeric arguments, in order, are x, y, width and height, then four equal border
        // values of 4. Here x is the full screen width and y is 0, so the square starts at the top
        // right with its left edge on the right screen border. On a 1280x720 screen, x = 1280 and
        // the side is RoundToInt(720 / 8) = 90.
        currentToolButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth), 0, Mathf.RoundToInt (Camera.main.pixelHeight / 8f), Mathf.RoundToInt (Camera.main.pixelHeight / 8f), 4, 4, 4, 4);
        // The tool buttons are squares a quarter of the screen height on a side (180 on a 720-high
        // screen). Select and Charge share x = pixelWidth and sit at y = 180 and y = 360, stacked
        // in one column past the right edge.
        tool_SelectButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png", 
            Mathf.RoundToInt (Camera.main.pixelWidth), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        tool_ChargeButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth), Mathf.RoundToInt (Camera.main.pixelHeight * 2f/4f), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        // The remaining tool buttons sit in columns at 5/6, 4/6 and 3/6 of the screen width (1067,
        // 853 and 640 on a 1280 screen). Each one either has y equal to the full screen height,
        // putting its top on the bottom edge, or y equal to minus its own height, putting its
        // bottom on the top edge.
        tool_NodeConnectionButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth * 5f/6f), Mathf.RoundToInt (Camera.main.pixelHeight), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        // Node and ChargeNode are created with identical coordinates: x at 4/6 of the width and y
        // at minus a quarter of the height. They start in the same spot above the screen.
        tool_NodeButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth * 4f/6f), -Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        tool_ChargeNodeButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth * 4f/6f), -Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        // TeleportNode and ClampNode also share their coordinates, both in the 4/6 column with the
        // top at the bottom screen edge.
        tool_TeleportNodeButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth * 4f/6f), Mathf.RoundToInt (Camera.main.pixelHeight), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        tool_ClampNodeButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth * 4f/6f), Mathf.RoundToInt (Camera.main.pixelHeight), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        // PolymorphNode and PositiveCharger share the 3/6 column above the screen. NegativeCharger
        // and Predator, created next, share the 3/6 column below it.
        tool_PolymorphNodeButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth * 3f/6f), -Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        tool_PositiveChargerButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth * 3f/6f), -Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        tool_NegativeChargerButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth * 3f/6f), Mathf.RoundToInt (Camera.main.pixelHeight), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        tool_PredatorButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth * 3f/6f), Mathf.RoundToInt (Camera.main.pixelHeight), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);

        // The current-tool square reacts only to touch-down; it has no touch-up handler. Its icon
        // is created at 0,0 and only then parented, so the size and centering calls that follow
        // can use the button's measurements.
        currentToolButton.onTouchDown += OnTouchUpInsideCurrentButton;
        currentToolButtonIcon = UISprite.create (levelEditorToolkit, "Pointer.png", 0, 0);
        currentToolButtonIcon.parentUIObject = currentToolButton;
        // The icon is set to half the button's width and height, so on a 720-high screen a
        // 90-pixel square gets a 45-pixel icon. positionCenter comes after setSize, so the icon is
        // centered with its final size, not the size it was created with.
        currentToolButtonIcon.setSize (currentToolButton.width * 0.5f, currentToolButton.height * 0.5f);
        currentToolButtonIcon.color = Color.black;
        currentToolButtonIcon.positionCenter ();

        tool_SelectButtonIcon = UISprite.create (levelEditorToolkit, "Pointer.png", 0, 0);
        tool_SelectButtonIcon.parentUIObject = tool_SelectButton;
        tool_SelectButtonIcon.setSize (tool_SelectButton.width * 0.5f, tool_SelectButton.height * 0.5f);
        tool_SelectButtonIcon.color = Color.black;
        tool_SelectButtonIcon.positionCenter ();
        // Most name labels are one thirtieth of the screen height: 24 pixels on a 720-high screen.
        // This value is reused for every tool label below until fontSize is next assigned, in the
        // Save block.
        float fontSize = Camera.main.pixelHeight / 30f;
        // To find the label scale, the text is measured at scale 1 and the target pixel height is
        // divided by that height. If "Select" is 48 pixels tall at scale 1, the scale is 24 / 48 =
        // 0.5, so the rendered glyphs are 24 pixels tall whatever the atlas resolution.
        Vector2 textSizeForFontSize = textFont.sizeForText ("Select", 1f);
        tool_SelectButtonName = textFont.addTextInstance ("Select", 0, 0, fontSize / textSizeForFontSize.y);
        tool_SelectButtonName.parentUIObject = tool_SelectButton;
        // The label is parented to its button first, so this placement uses the button's bounds,
        // at a fraction of 0.815 from the top. That puts the name in the lower part of the square,
        // under the centered icon.
        tool_SelectButtonName.positionFromTop (0.815f);
        // Every tool name is created with zero alpha. It sits in place but cannot be seen until
        // something raises its alpha.
        tool_SelectButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // The Charge icon follows the same pattern as the Select icon with one difference: it is
        // set to a quarter of the button's width and height, not half.
        tool_ChargeButtonIcon = UISprite.create (levelEditorToolkit, "Charge.png", 0, 0);
        tool_ChargeButtonIcon.parentUIObject = tool_ChargeButton;
        // With a 180-pixel tool button, this makes the Charge icon 45 pixels square. The other
        // tool icons are 90 pixels square.
        tool_ChargeButtonIcon.setSize (tool_ChargeButton.width * 0.25f, tool_ChargeButton.height * 0.25f);
        tool_ChargeButtonIcon.color = Color.black;
        tool_ChargeButtonIcon.positionCenter ();
        // The same textSizeForFontSize variable is overwritten for each label. Only its y
        // component feeds the scale, so each label is scaled from the height of its own string.
        textSizeForFontSize = textFont.sizeForText ("Charge", 1f);
        tool_ChargeButtonName = textFont.addTextInstance ("Charge", 0, 0, fontSize / textSizeForFontSize.y);
        tool_ChargeButtonName.parentUIObject = tool_ChargeButton;
        tool_ChargeButtonName.positionFromTop (0.815f);
        tool_ChargeButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // Each remaining tool repeats the same five steps: create the icon from its own image,
        // parent it, set it to half size, color it black, and center it. Its name label is then
        // measured, given the scale that matches fontSize, parented, placed at 0.815 from the top,
        // and made fully transparent.
        tool_NodeConnectionButtonIcon = UISprite.create (levelEditorToolkit, "Node Connection.png", 0, 0);
        tool_NodeConnectionButtonIcon.parentUIObject = tool_NodeConnectionButton;
        tool_NodeConnectionButtonIcon.setSize (tool_NodeConnectionButton.width * 0.5f, tool_NodeConnectionButton.height * 0.5f);
        tool_NodeConnectionButtonIcon.color = Color.black;
        tool_NodeConnectionButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("Node Connection", 1f);
        tool_NodeConnectionButtonName = textFont.addTextInstance ("Node Connection", 0, 0, fontSize / textSizeForFontSize.y);
        tool_NodeConnectionButtonName.parentUIObject = tool_NodeConnectionButton;
        tool_NodeConnectionButtonName.positionFromTop (0.815f);
        tool_NodeConnectionButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // The Node button uses the plain circle node image. Its label "Node" is scaled by the same
        // fontSize / measured-height rule, so all tool labels share a glyph height even though
        // their widths differ.
        tool_NodeButtonIcon = UISprite.create (levelEditorToolkit, "Circle Node.png", 0, 0);
        tool_NodeButtonIcon.parentUIObject = tool_NodeButton;
        tool_NodeButtonIcon.setSize (tool_NodeButton.width * 0.5f, tool_NodeButton.height * 0.5f);
        tool_NodeButtonIcon.color = Color.black;
        tool_NodeButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("Node", 1f);
        tool_NodeButtonName = textFont.addTextInstance ("Node", 0, 0, fontSize / textSizeForFontSize.y);
        tool_NodeButtonName.parentUIObject = tool_NodeButton;
        tool_NodeButtonName.positionFromTop (0.815f);
        tool_NodeButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        tool_ChargeNodeButtonIcon = UISprite.create (levelEditorToolkit, "Circle Charge Node.png", 0, 0);
        tool_ChargeNodeButtonIcon.parentUIObject = tool_ChargeNodeButton;
        tool_ChargeNodeButtonIcon.setSize (tool_ChargeNodeButton.width * 0.5f, tool_ChargeNodeButton.height * 0.5f);
        tool_ChargeNodeButtonIcon.color = Color.black;
        tool_ChargeNodeButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("Charge Node", 1f);
        tool_ChargeNodeButtonName = textFont.addTextInstance ("Charge Node", 0, 0, fontSize / textSizeForFontSize.y);
        tool_ChargeNodeButtonName.parentUIObject = tool_ChargeNodeButton;
        tool_ChargeNodeButtonName.positionFromTop (0.815f);
        tool_ChargeNodeButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        tool_TeleportNodeButtonIcon = UISprite.create (levelEditorToolkit, "Circle Teleport Node.png", 0, 0);
        tool_TeleportNodeButtonIcon.parentUIObject = tool_TeleportNodeButton;
        tool_TeleportNodeButtonIcon.setSize (tool_TeleportNodeButton.width * 0.5f, tool_TeleportNodeButton.height * 0.5f);
        tool_TeleportNodeButtonIcon.color = Color.black;
        tool_TeleportNodeButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("Teleport Node", 1f);
        tool_TeleportNodeButtonName = textFont.addTextInstance ("Teleport Node", 0, 0, fontSize / textSizeForFontSize.y);
        tool_TeleportNodeButtonName.parentUIObject = tool_TeleportNodeButton;
        tool_TeleportNodeButtonName.positionFromTop (0.815f);
        tool_TeleportNodeButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        tool_ClampNodeButtonIcon = UISprite.create (levelEditorToolkit, "Circle Clamp Node.png", 0, 0);
        tool_ClampNodeButtonIcon.parentUIObject = tool_ClampNodeButton;
        tool_ClampNodeButtonIcon.setSize (tool_ClampNodeButton.width * 0.5f, tool_ClampNodeButton.height * 0.5f);
        tool_ClampNodeButtonIcon.color = Color.black;
        tool_ClampNodeButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("Clamp Node", 1f);
        tool_ClampNodeButtonName = textFont.addTextInstance ("Clamp Node", 0, 0, fontSize / textSizeForFontSize.y);
        tool_ClampNodeButtonName.parentUIObject = tool_ClampNodeButton;
        tool_ClampNodeButtonName.positionFromTop (0.815f);
        tool_ClampNodeButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        tool_PolymorphNodeButtonIcon = UISprite.create (levelEditorToolkit, "Polymorph Node.png", 0, 0);
        tool_PolymorphNodeButtonIcon.parentUIObject = tool_PolymorphNodeButton;
        tool_PolymorphNodeButtonIcon.setSize (tool_PolymorphNodeButton.width * 0.5f, tool_PolymorphNodeButton.height * 0.5f);
        tool_PolymorphNodeButtonIcon.color = Color.black;
        tool_PolymorphNodeButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("Polymorph Node", 1f);
        tool_PolymorphNodeButtonName = textFont.addTextInstance ("Polymorph Node", 0, 0, fontSize / textSizeForFontSize.y);
        tool_PolymorphNodeButtonName.parentUIObject = tool_PolymorphNodeButton;
        tool_PolymorphNodeButtonName.positionFromTop (0.815f);
        tool_PolymorphNodeButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // The charger labels include the literal "++" and "--" markers in their text. They are
        // measured with those markers, so the scale comes from the full string.
        tool_PositiveChargerButtonIcon = UISprite.create (levelEditorToolkit, "Positive Charger.png", 0, 0);
        tool_PositiveChargerButtonIcon.parentUIObject = tool_PositiveChargerButton;
        tool_PositiveChargerButtonIcon.setSize (tool_PositiveChargerButton.width * 0.5f, tool_PositiveChargerButton.height * 0.5f);
        tool_PositiveChargerButtonIcon.color = Color.black;
        tool_PositiveChargerButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("++ Charger ++", 1f);
        tool_PositiveChargerButtonName = textFont.addTextInstance ("++ Charger ++", 0, 0, fontSize / textSizeForFontSize.y);
        tool_PositiveChargerButtonName.parentUIObject = tool_PositiveChargerButton;
        tool_PositiveChargerButtonName.positionFromTop (0.815f);
        tool_PositiveChargerButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        tool_NegativeChargerButtonIcon = UISprite.create (levelEditorToolkit, "Negative Charger.png", 0, 0);
        tool_NegativeChargerButtonIcon.parentUIObject = tool_NegativeChargerButton;
        tool_NegativeChargerButtonIcon.setSize (tool_NegativeChargerButton.width * 0.5f, tool_NegativeChargerButton.height * 0.5f);
        tool_NegativeChargerButtonIcon.color = Color.black;
        tool_NegativeChargerButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("-- Charger --", 1f);
        tool_NegativeChargerButtonName = textFont.addTextInstance ("-- Charger --", 0, 0, fontSize / textSizeForFontSize.y);
        tool_NegativeChargerButtonName.parentUIObject = tool_NegativeChargerButton;
        tool_NegativeChargerButtonName.positionFromTop (0.815f);
        tool_NegativeChargerButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        tool_PredatorButtonIcon = UISprite.create (levelEditorToolkit, "Predator.png", 0, 0);
        tool_PredatorButtonIcon.parentUIObject = tool_PredatorButton;
        tool_PredatorButtonIcon.setSize (tool_PredatorButton.width * 0.5f, tool_PredatorButton.height * 0.5f);
        tool_PredatorButtonIcon.color = Color.black;
        tool_PredatorButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("Predator", 1f);
        tool_PredatorButtonName = textFont.addTextInstance ("Predator", 0, 0, fontSize / textSizeForFontSize.y);
        tool_PredatorButtonName.parentUIObject = tool_PredatorButton;
        tool_PredatorButtonName.positionFromTop (0.815f);
        tool_PredatorButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // Each tool button is linked into a chain through userData: button to icon, icon to name
        // label, label to EditorTool value. A handler given only the touched button can follow the
        // chain to reach the icon, the label and the tool it stands for. Removing any link breaks
        // that route.
        tool_SelectButton.userData = tool_SelectButtonIcon;
        tool_SelectButtonIcon.userData = tool_SelectButtonName;
        tool_SelectButtonName.userData = EditorTool.Select;
        // Every tool button shares the same pair of handlers, for touch-down and touch-up. The
        // handlers receive the button and can tell the tools apart only through the userData chain
        // set just above.
        tool_SelectButton.onTouchDown += OnTouchDownToolkitButton;
        tool_SelectButton.onTouchUp += OnTouchUpToolkitButton;

        tool_ChargeButton.userData = tool_ChargeButtonIcon;
        tool_ChargeButtonIcon.userData = tool_ChargeButtonName;
        tool_ChargeButtonName.userData = EditorTool.Charge;
        tool_ChargeButton.onTouchDown += OnTouchDownToolkitButton;
        tool_ChargeButton.onTouchUp += OnTouchUpToolkitButton;

        tool_NodeConnectionButton.userData = tool_NodeConnectionButtonIcon;
        tool_NodeConnectionButtonIcon.userData = tool_NodeConnectionButtonName;
        tool_NodeConnectionButtonName.userData = EditorTool.NodeConnection;
        tool_NodeConnectionButton.onTouchDown += OnTouchDownToolkitButton;
        tool_NodeConnectionButton.onTouchUp += OnTouchUpToolkitButton;

        tool_NodeButton.userData = tool_NodeButtonIcon;
        tool_NodeButtonIcon.userData = tool_NodeButtonName;
        tool_NodeButtonName.userData = EditorTool.Node;
        tool_NodeButton.onTouchDown += OnTouchDownToolkitButton;
        tool_NodeButton.onTouchUp += OnTouchUpToolkitButton;

        tool_ChargeNodeButton.userData = tool_ChargeNodeButtonIcon;
        tool_ChargeNodeButtonIcon.userData = tool_ChargeNodeButtonName;
        tool_ChargeNodeButtonName.userData = EditorTool.ChargeNode;
        tool_ChargeNodeButton.onTouchDown += OnTouchDownToolkitButton;
        tool_ChargeNodeButton.onTouchUp += OnTouchUpToolkitButton;

        tool_TeleportNodeButton.userData = tool_TeleportNodeButtonIcon;
        tool_TeleportNodeButtonIcon.userData = tool_TeleportNodeButtonName;
        tool_TeleportNodeButtonName.userData = EditorTool.TeleportNode;
        tool_TeleportNodeButton.onTouchDown += OnTouchDownToolkitButton;
        tool_TeleportNodeButton.onTouchUp += OnTouchUpToolkitButton;

        tool_ClampNodeButton.userData = tool_ClampNodeButtonIcon;
        tool_ClampNodeButtonIcon.userData = tool_ClampNodeButtonName;
        tool_ClampNodeButtonName.userData = EditorTool.ClampNode;
        tool_ClampNodeButton.onTouchDown += OnTouchDownToolkitButton;
        tool_ClampNodeButton.onTouchUp += OnTouchUpToolkitButton;

        tool_PolymorphNodeButton.userData = tool_PolymorphNodeButtonIcon;
        tool_PolymorphNodeButtonIcon.userData = tool_PolymorphNodeButtonName;
        tool_PolymorphNodeButtonName.userData = EditorTool.PolymorphNode;
        tool_PolymorphNodeButton.onTouchDown += OnTouchDownToolkitButton;
        tool_PolymorphNodeButton.onTouchUp += OnTouchUpToolkitButton;

        tool_PositiveChargerButton.userData = tool_PositiveChargerButtonIcon;
        tool_PositiveChargerButtonIcon.userData = tool_PositiveChargerButtonName;
        tool_PositiveChargerButtonName.userData = EditorTool.PositiveCharger;
        tool_PositiveChargerButton.onTouchDown += OnTouchDownToolkitButton;
        tool_PositiveChargerButton.onTouchUp += OnTouchUpToolkitButton;

        tool_NegativeChargerButton.userData = tool_NegativeChargerButtonIcon;
        tool_NegativeChargerButtonIcon.userData = tool_NegativeChargerButtonName;
        tool_NegativeChargerButtonName.userData = EditorTool.NegativeCharger;
        tool_NegativeChargerButton.onTouchDown += OnTouchDownToolkitButton;
        tool_NegativeChargerButton.onTouchUp += OnTouchUpToolkitButton;

        tool_PredatorButton.userData = tool_PredatorButtonIcon;
        tool_PredatorButtonIcon.userData = tool_PredatorButtonName;
        tool_PredatorButtonName.userData = EditorTool.Predator;
        tool_PredatorButton.onTouchDown += OnTouchDownToolkitButton;
        tool_PredatorButton.onTouchUp += OnTouchUpToolkitButton;

        // The gear button uses the same image for both of its states. It is an eighth of the
        // screen height on a side and centered. It is then made fully transparent, hidden, and set
        // to react on touch-down only.
        menuGearButton = UIButton.create (levelEditorToolkit, "Menu Gear.png", "Menu Gear.png", 0, 0);
        menuGearButton.setSize (Camera.main.pixelHeight / 8f, Camera.main.pixelHeight / 8f);
        menuGearButton.centerize ();
        menuGearButton.color = new Color (0f, 0f, 0f, 0f);
        menuGearButton.hidden = true;
        menuGearButton.onTouchDown += OnTouchUpInsideGearMenuButton;

        // The Save option square is a quarter of the screen height on a side. Its x is minus its
        // own width, which puts its right edge on the left screen border, and its top is a quarter
        // of the way down. The Load square below uses the same x at half height.
        options_SaveLevelButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            -Mathf.RoundToInt (Camera.main.pixelHeight / 4f), Mathf.RoundToInt (Camera.main.pixelHeight / 4f), Mathf.RoundToInt (Camera.main.pixelHeight / 4f), Mathf.RoundToInt (Camera.main.pixelHeight / 4f), 4, 4, 4, 4);
        options_SaveLevelButton.onTouchDown += OnTouchDownSaveLevelButton;
        options_SaveLevelButton.onTouchUp += OnTouchUpSaveLevelButton;
        options_SaveLevelButtonIcon = UISprite.create (levelEditorToolkit, "Save.png", 0, 0);
        options_SaveLevelButtonIcon.parentUIObject = options_SaveLevelButton;
        options_SaveLevelButtonIcon.setSize (options_SaveLevelButton.width * 0.5f, options_SaveLevelButton.height * 0.5f);
        options_SaveLevelButtonIcon.color = Color.black;
        options_SaveLevelButtonIcon.positionCenter ();
        // fontSize is set back to one thirtieth of the screen height here. The Save name label
        // matches the tool labels' glyph height even though nothing in between changed fontSize.
        fontSize = Camera.main.pixelHeight / 30f;
        textSizeForFontSize = textFont.sizeForText ("Save", 1f);
        options_SaveLevelButtonName = textFont.addTextInstance ("Save", 0, 0, fontSize / textSizeForFontSize.y);
        options_SaveLevelButtonName.parentUIObject = options_SaveLevelButton;
        options_SaveLevelButtonName.positionFromTop (0.815f);
        options_SaveLevelButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // The inner Save button uses larger text, one sixteenth of the screen height (45 pixels on
        // a 720 screen). textHeight keeps the scale-1 height of "Save". The text is measured again
        // at the target scale so its real width and height can set the button's size.
        fontSize = Camera.main.pixelHeight / 16f;
        float textHeight = textFont.sizeForText ("Save", 1f).y;
        textSizeForFontSize = textFont.sizeForText ("Save", fontSize / textHeight);
        // The button is the measured text plus 20 pixels in each direction, which leaves a
        // 10-pixel margin on every side of the centered label.
        options_SaveLevelSaveButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, 0, Mathf.RoundToInt (textSizeForFontSize.x + 20), Mathf.RoundToInt (textSizeForFontSize.y + 20), 4, 4, 4, 4);
        // pixelsFromTopLeft takes the top offset first, then the left offset. The top is the point
        // three eighths down the screen minus half the button's height, which centers the button
        // vertically there: 270 − h/2 on a 720 screen. A left offset equal to the screen width
        // starts it past the right edge.
        options_SaveLevelSaveButton.pixelsFromTopLeft (Mathf.RoundToInt (Camera.main.pixelHeight * 1.5f / 4f - options_SaveLevelSaveButton.height * 0.5f), Mathf.RoundToInt (Camera.main.pixelWidth));
        options_SaveLevelSaveButton.onTouchDown += OnTouchDownSaveLevelSaveButton;
        options_SaveLevelSaveButton.onTouchUp += OnTouchUpSaveLevelSaveButton;
        options_SaveLevelSaveButtonText = textFont.addTextInstance ("Save", 0, 0, fontSize / textHeight);
        options_SaveLevelSaveButtonText.parentUIObject = options_SaveLevelSaveButton;
        options_SaveLevelSaveButtonText.positionCenter ();
        options_SaveLevelSaveButtonText.setColorForAllLetters (Color.black);

        fontSize = Camera.main.pixelHeight / 16f;
        // The name field is sized from the prefix plus fifteen capital Ms. M is one of the widest
        // glyphs, so this reserves room for the prefix and fifteen wide characters. The textHeight
        // of "Save" is still the divisor, so the scale matches the Save button text.
        textSizeForFontSize = textFont.sizeForText ("Name :: MMMMMMMMMMMMMMM", fontSize / textHeight);
        options_SaveLevelSetNameButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, 0, Mathf.RoundToInt (textSizeForFontSize.x + 20), Mathf.RoundToInt (textSizeForFontSize.y + 20), 4, 4, 4, 4);
        // The name field gets the same vertical centering formula and the same left offset as the
        // Save button, so both are placed around the same three-eighths point.
        options_SaveLevelSetNameButton.pixelsFromTopLeft (Mathf.RoundToInt (Camera.main.pixelHeight * 1.5f / 4f - options_SaveLevelSetNameButton.height * 0.5f), Mathf.RoundToInt (Camera.main.pixelWidth));
        // The label reads levelEditorLevelName once, when Awake runs. Any later change to that
        // field will not appear here unless the text instance is updated. The label is inset 20
        // pixels from the field's left edge, not centered.
        options_SaveLevelSetNameButtonText = textFont.addTextInstance ("Name :: " + levelEditorLevelName, 0, 0, fontSize / textHeight);
        options_SaveLevelSetNameButtonText.parentUIObject = options_SaveLevelSetNameButton;
        options_SaveLevelSetNameButtonText.pixelsFromLeft (20);
        options_SaveLevelSetNameButtonText.setColorForAllLetters (Color.black);

        // The Load option square mirrors the Save square: same x and size, but its top is half the
        // screen height down.
        options_LoadLevelButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            -Mathf.RoundToInt (Camera.main.pixelHeight / 4f), Mathf.RoundToInt (Camera.main.pixelHeight * 2f / 4f), Mathf.RoundToInt (Camera.main.pixelHeight / 4f), Mathf.RoundToInt (Camera.main.pixelHeight / 4f), 4, 4, 4, 4);
        options_LoadLevelButton.onTouchDown += OnTouchDownLoadLevelButton;
        options_LoadLevelButton.onTouchUp += OnTouchUpLoadLevelButton;
        options_LoadLevelButtonIcon = UISprite.create (levelEditorToolkit, "Load.png", 0, 0);
        options_LoadLevelButtonIcon.parentUIObject = options_LoadLevelButton;
        options_LoadLevelButtonIcon.setSize (options_LoadLevelButton.width * 0.5f, options_LoadLevelButton.height * 0.5f);
        options_LoadLevelButtonIcon.color = Color.black;
        options_LoadLevelButtonIcon.positionCenter ();
        // fontSize goes back to one thirtieth of the height so the Load name label matches the
        // other option names.
        fontSize = Camera.main.pixelHeight / 30f;
        textSizeForFontSize = textFont.sizeForText ("Load", 1f);
        options_LoadLevelButtonName = textFont.addTextInstance ("Load", 0, 0, fontSize / textSizeForFontSize.y);
        options_LoadLevelButtonName.parentUIObject = options_LoadLevelButton;
        options_LoadLevelButtonName.positionFromTop (0.815f);
        options_LoadLevelButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // textHeight is measured again from "Load", and the inner Load button is sized from "Load"
        // at one sixteenth of the screen height. That is the same +20 padding rule used for the
        // inner Save button.
        fontSize = Camera.main.pixelHeight / 16f;
        textHeight = textFont.sizeForText ("Load", 1f).y;
        textSizeForFontSize = textFont.sizeForText ("Load", fontSize / textHeight);
        options_LoadLevelLoadLevelButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, 0, Mathf.RoundToInt (textSizeForFontSize.x + 20), Mathf.RoundToInt (textSizeForFontSize.y + 20), 4, 4, 4, 4);
        // The inner Load button is centered five eighths of the way down the screen, 450 on a 720
        // screen. It starts at a left offset equal to the screen width.
        options_LoadLevelLoadLevelButton.pixelsFromTopLeft (Mathf.RoundToInt (Camera.main.pixelHeight * 2.5f / 4f - options_LoadLevelLoadLevelButton.height * 0.5f), Mathf.RoundToInt (Camera.main.pixelWidth));
        options_LoadLevelLoadLevelButton.onTouchDown += OnTouchDownLoadLevelLoadButton;
        options_LoadLevelLoadLevelButton.onTouchUp += OnTouchUpLoadLevelLoadButton;
        options_LoadLevelLoadLevelButtonText = textFont.addTextInstance ("Load", 0, 0, fontSize / textHeight);
        options_LoadLevelLoadLevelButtonText.parentUIObject = options_LoadLevelLoadLevelButton;
        options_LoadLevelLoadLevelButtonText.positionCenter ();
        options_LoadLevelLoadLevelButtonText.setColorForAllLetters (Color.black);

        // The level-name box is sized from fifteen Ms at the current Load scale, so it can show a
        // fifteen-character name in wide glyphs. It is centered on the same five-eighths row as
        // the Load button.
        textSizeForFontSize = textFont.sizeForText ("MMMMMMMMMMMMMMM", fontSize / textHeight);
        options_LoadLevelLevelNameBox = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, 0, Mathf.RoundToInt (textSizeForFontSize.x + 20), Mathf.RoundToInt (textSizeForFontSize.y + 20), 4, 4, 4, 4);
        options_LoadLevelLevelNameBox.pixelsFromTopLeft (Mathf.RoundToInt (Camera.main.pixelHeight * 2.5f / 4f - options_LoadLevelLevelNameBox.height * 0.5f), Mathf.RoundToInt (Camera.main.pixelWidth));
        // Unlike the widgets around it, the name box is marked disabled and gets no touch
        // handlers. It only holds the "Level Name" text, which is inset 20 pixels from its left
        // edge.
        options_LoadLevelLevelNameBox.disabled = true;
        options_LoadLevelLevelNameBoxText = textFont.addTextInstance ("Level Name", 0, 0, fontSize / textHeight);
        options_LoadLevelLevelNameBoxText.parentUIObject = options_LoadLevelLevelNameBox;
        options_LoadLevelLevelNameBoxText.pixelsFromLeft (20);
        options_LoadLevelLevelNameBoxText.setColorForAllLetters (Color.black);

        // One x value is computed and shared by the previous and next buttons: a fixed 5/24 of the
        // screen width, plus the Load button's width, plus a gap of 2/16 of the screen height,
        // plus half the name box's width. On 1280x720 that is 266.67 + button width + 90 + half
        // the box. Changing either widget's size moves both arrow buttons.
        float leftPosition = Camera.main.pixelWidth * 5f / 24f + options_LoadLevelLoadLevelButton.width + Camera.main.pixelHeight * 2f / 16f + options_LoadLevelLevelNameBox.width * 0.5f;
        // The previous-level arrow is an eighth of the screen height on a side. Its y of minus
        // that size puts its bottom on the top screen edge, so it starts above the screen.
        options_LoadLevelPreviousLevelButton = UISlice9.create (levelEditorToolkit, "Up Button.png", "Up Button.png",
            Mathf.RoundToInt (leftPosition), -Mathf.RoundToInt (Camera.main.pixelHeight / 8f), Mathf.RoundToInt (Camera.main.pixelHeight / 8f), Mathf.RoundToInt (Camera.main.pixelHeight / 8f), 4, 4, 4, 4);
        options_LoadLevelPreviousLevelButton.color = Color.black;
        options_LoadLevelPreviousLevelButton.onTouchDown += OnTouchDownPreviousLevelButton;
        options_LoadLevelPreviousLevelButton.onTouchUp += OnTouchUpPreviousLevelButton;
        // The next-level arrow uses the same x and size as the previous arrow. Its y equal to the
        // screen height starts it below the bottom edge.
        options_LoadLevelNextLevelButton = UISlice9.create (levelEditorToolkit, "Down Button.png", "Down Button.png",
            Mathf.RoundToInt (leftPosition), Mathf.RoundToInt (Camera.main.pixelHeight), Mathf.RoundToInt (Camera.main.pixelHeight / 8f), Mathf.RoundToInt (Camera.main.pixelHeight / 8f), 4, 4, 4, 4);
        options_LoadLevelNextLevelButton.color = Color.black;
        options_LoadLevelNextLevelButton.onTouchDown += OnTouchDownNextLevelButton;
        options_LoadLevelNextLevelButton.onTouchUp += OnTouchUpNextLevelButton;

        // The delete button starts past the right edge, at nine sixteenths of the screen height,
        // and is an eighth of the height on a side. Both of its images are the skull image, tinted
        // black.
        options_LoadLevelDeleteLevelButton = UISlice9.create (levelEditorToolkit, "Skull Button.png", "Skull Button.png",
            Mathf.RoundToInt (Camera.main.pixelWidth), Mathf.RoundToInt (Camera.main.pixelHeight * 9f/16f), Mathf.RoundToInt (Camera.main.pixelHeight / 8f), Mathf.RoundToInt (Camera.main.pixelHeight / 8f), 4, 4, 4, 4);
        options_LoadLevelDeleteLevelButton.color = Color.black;
        options_LoadLevelDeleteLevelButton.onTouchDown += OnTouchDownDeleteLevelButton;
        options_LoadLevelDeleteLevelButton.onTouchUp += OnTouchUpDeleteLevelButton;

        // The Main Menu square starts at x 0, just below the bottom screen edge, and is a quarter
        // of the screen height on a side.
        options_MainMenuButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, Mathf.RoundToInt (Camera.main.pixelHeight), Mathf.RoundToInt (Camera.main.pixelHeight / 4f), Mathf.RoundToInt (Camera.main.pixelHeight / 4f), 4, 4, 4, 4);
        options_MainMenuButton.onTouchDown += OnTouchDownMainMenuButton;
        options_MainMenuButton.onTouchUp += OnTouchUpMainMenuButton;
        options_MainMenuButtonIcon = UISprite.create (levelEditorToolkit, "Home Icon.png", 0, 0);
        options_MainMenuButtonIcon.parentUIObject = options_MainMenuButton;
        options_MainMenuButtonIcon.setSize (options_MainMenuButton.width * 0.5f, options_MainMenuButton.height * 0.5f);
        options_MainMenuButtonIcon.color = Color.black;
        options_MainMenuButtonIcon.positionCenter ();
        // This fontSize of one thirtieth of the height stays in effect through the Test Level, New
        // Level, Level Settings, Stop and Restart labels. None of them reassign it, so changing it
        // here changes all of those labels.
        fontSize = Camera.main.pixelHeight / 30f;
        textSizeForFontSize = textFont.sizeForText ("Main Menu", 1f);
        options_MainMenuButtonName = textFont.addTextInstance ("Main Menu", 0, 0, fontSize / textSizeForFontSize.y);
        options_MainMenuButtonName.parentUIObject = options_MainMenuButton;
        options_MainMenuButtonName.positionFromTop (0.815f);
        options_MainMenuButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // The Test Level square is placed at 1.5/6 of the width and 1.5/4 of the height. It is
        // created white with zero alpha, so the whole button starts invisible.
        options_TestLevelButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth * 1.5f/6f), Mathf.RoundToInt (Camera.main.pixelHeight * 1.5f/4f), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        options_TestLevelButton.color = new Color (1f, 1f, 1f, 0f);
        options_TestLevelButton.onTouchDown += OnTouchDownTestLevelButton;
        options_TestLevelButton.onTouchUp += OnTouchUpTestLevelButton;
        // The arrow icon is centered before it is given a parent. It is then turned 270 degrees
        // about the z axis, and, like its button, it starts with zero alpha.
        options_TestLevelButtonIcon = UISprite.create (levelEditorToolkit, "Arrow.png", 0, 0);
        options_TestLevelButtonIcon.centerize ();
        options_TestLevelButtonIcon.eulerAngles = new Vector3 (0f, 0f, 270f);
        options_TestLevelButtonIcon.parentUIObject = options_TestLevelButton;
        options_TestLevelButtonIcon.setSize (options_TestLevelButton.width * 0.5f, options_TestLevelButton.height * 0.5f);
        options_TestLevelButtonIcon.color = new Color (0f, 0f, 0f, 0f);
        options_TestLevelButtonIcon.positionCenter ();
        // The Test Level label is built like the other option names. Because it and its icon are
        // both transparent, the whole control starts invisible.
        textSizeForFontSize = textFont.sizeForText ("Test Level", 1f);
        options_TestLevelButtonName = textFont.addTextInstance ("Test Level", 0, 0, fontSize / textSizeForFontSize.y);
        options_TestLevelButtonName.parentUIObject = options_TestLevelButton;
        options_TestLevelButtonName.positionFromTop (0.815f);
        options_TestLevelButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        options_NewLevelButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth/6f), Mathf.RoundToInt (-Camera.main.pixelHeight * 1f/4f), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        options_NewLevelButton.onTouchDown += OnTouchDownNewLevelButton;
        options_NewLevelButton.onTouchUp += OnTouchUpNewLevelButton;
        options_NewLevelButtonIcon = UISprite.create (levelEditorToolkit, "New Level Icon.png", 0, 0);
        options_NewLevelButtonIcon.centerize ();
        options_NewLevelButtonIcon.parentUIObject = options_NewLevelButton;
        options_NewLevelButtonIcon.setSize (options_NewLevelButton.width * 0.5f, options_NewLevelButton.height * 0.5f);
        options_NewLevelButtonIcon.color = Color.black;
        options_NewLevelButtonIcon.positionCenter ();
        // The New Level label's scale is taken from the scale-1 height of "Test Level". Only that
        // height is used, so the "New Level" text gets the scale that gives a "Test Level"-height
        // line the fontSize height.
        textSizeForFontSize = textFont.sizeForText ("Test Level", 1f);
        options_NewLevelButtonName = textFont.addTextInstance ("New Level", 0, 0, fontSize / textSizeForFontSize.y);
        options_NewLevelButtonName.parentUIObject = options_NewLevelButton;
        options_NewLevelButtonName.positionFromTop (0.815f);
        options_NewLevelButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // Level Settings starts at one sixth of the width with its top on the bottom screen edge.
        // Its icon and transparent name follow the usual half-size, centered pattern.
        options_ViewLevelSettingsButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (Camera.main.pixelWidth*1f/6f), Mathf.RoundToInt (Camera.main.pixelHeight), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        options_ViewLevelSettingsButton.onTouchDown += OnTouchDownViewLevelSettingsButton;
        options_ViewLevelSettingsButton.onTouchUp += OnTouchUpViewLevelSettingsButton;
        options_ViewLevelSettingsButtonIcon = UISprite.create (levelEditorToolkit, "Level Settings Icon.png", 0, 0);
        options_ViewLevelSettingsButtonIcon.parentUIObject = options_ViewLevelSettingsButton;
        options_ViewLevelSettingsButtonIcon.setSize (options_ViewLevelSettingsButton.width * 0.5f, options_ViewLevelSettingsButton.height * 0.5f);
        options_ViewLevelSettingsButtonIcon.color = Color.black;
        options_ViewLevelSettingsButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("Level Settings", 1f);
        options_ViewLevelSettingsButtonName = textFont.addTextInstance ("Level Settings", 0, 0, fontSize / textSizeForFontSize.y);
        options_ViewLevelSettingsButtonName.parentUIObject = options_ViewLevelSettingsButton;
        options_ViewLevelSettingsButtonName.positionFromTop (0.815f);
        options_ViewLevelSettingsButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // The Stop square starts at an x of minus one sixth of the width, which is left of the
        // screen, a quarter of the way down. Restart, below it, uses the same x at half height.
        options_PlaytestStopButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (-Camera.main.pixelWidth *1f/6f), Mathf.RoundToInt (Camera.main.pixelHeight* 1f/4f), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        options_PlaytestStopButton.onTouchDown += OnTouchDownPlaytestStopButton;
        options_PlaytestStopButton.onTouchUp += OnTouchUpPlaytestStopButton;
        options_PlaytestStopButtonIcon = UISprite.create (levelEditorToolkit, "Square Node.png", 0, 0);
        options_PlaytestStopButtonIcon.centerize ();
        options_PlaytestStopButtonIcon.parentUIObject = options_PlaytestStopButton;
        options_PlaytestStopButtonIcon.setSize (options_PlaytestStopButton.width * 0.5f, options_PlaytestStopButton.height * 0.5f);
        options_PlaytestStopButtonIcon.color = Color.black;
        options_PlaytestStopButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("Stop", 1f);
        options_PlaytestStopButtonName = textFont.addTextInstance ("Stop", 0, 0, fontSize / textSizeForFontSize.y);
        options_PlaytestStopButtonName.parentUIObject = options_PlaytestStopButton;
        options_PlaytestStopButtonName.positionFromTop (0.815f);
        options_PlaytestStopButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // The Restart icon is centered before parenting, like the Stop and New Level icons, and is
        // then placed at the center of its button.
        options_PlaytestRestartButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt (-Camera.main.pixelWidth *1f/6f), Mathf.RoundToInt (Camera.main.pixelHeight* 2f/4f), Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f),
            Mathf.RoundToInt (Camera.main.pixelHeight * 1f/4f), 4, 4, 4, 4);
        options_PlaytestRestartButton.onTouchDown += OnTouchDownPlaytestRestartButton;
        options_PlaytestRestartButton.onTouchUp += OnTouchUpPlaytestRestartButton;
        options_PlaytestRestartButtonIcon = UISprite.create (levelEditorToolkit, "Restart.png", 0, 0);
        options_PlaytestRestartButtonIcon.centerize ();
        options_PlaytestRestartButtonIcon.parentUIObject = options_PlaytestRestartButton;
        options_PlaytestRestartButtonIcon.setSize (options_PlaytestRestartButton.width * 0.5f, options_PlaytestRestartButton.height * 0.5f);
        options_PlaytestRestartButtonIcon.color = Color.black;
        options_PlaytestRestartButtonIcon.positionCenter ();
        textSizeForFontSize = textFont.sizeForText ("Restart", 1f);
        options_PlaytestRestartButtonName = textFont.addTextInstance ("Restart", 0, 0, fontSize / textSizeForFontSize.y);
        options_PlaytestRestartButtonName.parentUIObject = options_PlaytestRestartButton;
        options_PlaytestRestartButtonName.positionFromTop (0.815f);
        options_PlaytestRestartButtonName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));

        // The settings panel is half the screen width wide and the full screen height tall. Its
        // left edge is at five twelfths of the width, so it would span 5/12 to 11/12 across. It
        // starts with its top on the bottom edge.
        options_LevelSettingsPanel = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            Mathf.RoundToInt(Camera.main.pixelWidth * 5f / 12f), Mathf.RoundToInt (Camera.main.pixelHeight), Mathf.RoundToInt (Camera.main.pixelWidth * 3f / 6f),
            Mathf.RoundToInt (Camera.main.pixelHeight), 4, 4, 4, 4);
        // The panel is marked disabled and has no touch handlers. It acts as a backdrop whose
        // bounds are the reference for every fractional position that follows.
        options_LevelSettingsPanel.disabled = true;

        // The Level Name box is sized from text at three quarters of one eighteenth of the screen
        // height (30 pixels on 720). Its width is the text width plus half a text height, and its
        // height is one and a half text heights.
        textHeight = textFont.sizeForText ("Level Name", 1f).y;
        fontSize = Camera.main.pixelHeight / 18f;
        textSizeForFontSize = textFont.sizeForText ("Level Name", fontSize * 0.75f / textHeight);
        options_LevelSettingsLevelNameBox = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, 0, Mathf.RoundToInt(textSizeForFontSize.x + textSizeForFontSize.y*0.5f), Mathf.RoundToInt (textSizeForFontSize.y * 1.5f), 4, 4, 4, 4);
        options_LevelSettingsLevelNameBox.parentUIObject = options_LevelSettingsPanel;
        // Subtracting half the box's height, as a fraction of the panel height, centers the box on
        // the point one sixteenth down the panel. With a 720 panel and a 45 box, 0.0625 − 0.03125
        // = 0.03125, so the top is at 22.5 and the center at 45.
        options_LevelSettingsLevelNameBox.positionFromTop (0.0625f - options_LevelSettingsLevelNameBox.height * 0.5f/options_LevelSettingsPanel.height);
        options_LevelSettingsLevelNameBox.onTouchDown += OnTouchDownLevelSettingsLevelNameBox;
        options_LevelSettingsLevelNameBox.onTouchUp += OnTouchUpLevelSettingsLevelNameBox;
        options_LevelSettingsLevelNameBoxText = textFont.addTextInstance ("Level Name", 0, 0, fontSize * 0.75f / textHeight);
        options_LevelSettingsLevelNameBoxText.parentUIObject = options_LevelSettingsLevelNameBox;
        options_LevelSettingsLevelNameBoxText.positionCenter ();
        options_LevelSettingsLevelNameBoxText.setColorForAllLetters (Color.black);

        // The settings rows use one twenty-second of the screen height, about 32.7 pixels on 720.
        // yScale is the space left over in an eighth-of-screen row after two lines of this size,
        // as a fraction of the panel height: (90 − 65.45) / 720 ≈ 0.034.
        fontSize = Camera.main.pixelHeight / 22f;
        float yScale = (Camera.main.pixelHeight/8f - fontSize*2f)/options_LevelSettingsPanel.height;
        options_LevelSettingsMaxConnectionDistanceText = textFont.addTextInstance ("Max Connection Distance", 0, 0, fontSize / textHeight);
        options_LevelSettingsMaxConnectionDistanceText.parentUIObject = options_LevelSettingsPanel;
        // The two connection-distance lines split the leftover space into thirds. The first starts
        // a third of yScale below the 0.125 row top, and the second a further third below the
        // first line's height.
        options_LevelSettingsMaxConnectionDistanceText.positionFromTopLeft (0.125f + yScale/3f, 0.02f);
        options_LevelSettingsMaxConnectionDistanceText.setColorForAllLetters (Color.black);
        // This label gets depth -1, which sets its draw order. The panel and most of the sibling
        // labels are left with whatever depth they were created with.
        options_LevelSettingsMaxConnectionDistanceText.depth = -1;
        // The arrow buttons in the settings rows are 0.6/8 of the screen height on a side, 54
        // pixels on 720. They use the Left and Right button images tinted black.
        options_LevelSettingsMaxConnectionDistanceDecreaseValue = UISlice9.create (levelEditorToolkit, "Left Button.png", "Left Button.png",
            0, 0, Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), 4, 4, 4, 4);
        options_LevelSettingsMaxConnectionDistanceDecreaseValue.parentUIObject = options_LevelSettingsPanel;
        // In this row the decrease and increase arrows sit 0.22 and 0.02 of the panel width from
        // the right edge. The gap between them holds the value text, which is centered at 0.33 of
        // the panel width.
        options_LevelSettingsMaxConnectionDistanceDecreaseValue.positionFromTopRight (0.15f, 0.22f); 
        options_LevelSettingsMaxConnectionDistanceDecreaseValue.color = Color.black;
        options_LevelSettingsMaxConnectionDistanceDecreaseValue.onTouchDown += OnTouchDownMaxConnectionDistanceDecrease;
        options_LevelSettingsMaxConnectionDistanceDecreaseValue.onTouchUp += OnTouchUpMaxConnectionDistanceDecrease;
        // "100" is a placeholder that fixes the value text's initial size. positionFromCenter
        // measures from the panel's middle, so an offset of −0.375 equals 0.125 from the top.
        // Adding half the text's height turns that top offset into a center, matching the row
        // where the label starts.
        options_LevelSettingsMaxConnectionDistanceValue = textFont.addTextInstance ("100", 0, 0, fontSize / textHeight);
        options_LevelSettingsMaxConnectionDistanceValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsMaxConnectionDistanceValue.positionFromCenter (-0.375f + yScale/3f + options_LevelSettingsMaxConnectionDistanceValue.height * 0.5f/options_LevelSettingsPanel.height, 0.32999998f);
        options_LevelSettingsMaxConnectionDistanceValue.setColorForAllLetters (Color.black);
        options_LevelSettingsMaxConnectionDistanceIncreaseValue = UISlice9.create (levelEditorToolkit, "Right Button.png", "Right Button.png",
            0, 0, Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), 4, 4, 4, 4);
        options_LevelSettingsMaxConnectionDistanceIncreaseValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsMaxConnectionDistanceIncreaseValue.positionFromTopRight (0.15f, 0.02f); 
        options_LevelSettingsMaxConnectionDistanceIncreaseValue.color = Color.black;
        options_LevelSettingsMaxConnectionDistanceIncreaseValue.onTouchDown += OnTouchDownMaxConnectionDistanceIncrease;
        options_LevelSettingsMaxConnectionDistanceIncreaseValue.onTouchUp += OnTouchUpMaxConnectionDistanceIncrease;
        // The current-distance line is drawn at 0.8 times fontSize. It is indented 0.05, not 0.02,
        // which sets it slightly in from the max-distance label above it.
        options_LevelSettingsCurrentConnectionDistanceText = textFont.addTextInstance ("Current Connection Distance", 0, 0, fontSize*0.8f / textHeight);
        options_LevelSettingsCurrentConnectionDistanceText.parentUIObject = options_LevelSettingsPanel;
        // The vertical offset stacks three parts: the 0.125 row start, the height of the
        // max-distance label as a panel fraction, and two thirds of yScale. The second line
        // therefore sits below the first with another third of the leftover space between them.
        options_LevelSettingsCurrentConnectionDistanceText.positionFromTopLeft (0.125f + options_LevelSettingsMaxConnectionDistanceText.height / options_LevelSettingsPanel.height + yScale*2f/3f, 0.05f);
        options_LevelSettingsCurrentConnectionDistanceText.setColorForAllLetters (Color.black);
        options_LevelSettingsCurrentConnectionDistanceValue = textFont.addTextInstance ("100", 0, 0, fontSize*0.8f / textHeight);
        options_LevelSettingsCurrentConnectionDistanceValue.parentUIObject = options_LevelSettingsPanel;
        // The current-distance value uses the same center-offset rule as the max value. It moves
        // down by half the max value's height plus its own full height, which keeps it level with
        // its label.
        options_LevelSettingsCurrentConnectionDistanceValue.positionFromCenter (-0.375f + yScale*2f/3f + (options_LevelSettingsMaxConnectionDistanceValue.height *0.5f + options_LevelSettingsCurrentConnectionDistanceValue.height)/options_LevelSettingsPanel.height, 0.32999998f);
        options_LevelSettingsCurrentConnectionDistanceValue.setColorForAllLetters (Color.black);

        // From here the rows are centered on odd sixteenths of the panel: 0.3125, 0.4375, 0.5625,
        // 0.6875 and 0.8125. That is the middle of each eighth from the third to the seventh.
        options_LevelSettingsHintTextText = textFont.addTextInstance ("Hint Text", 0, 0, fontSize / textHeight);
        options_LevelSettingsHintTextText.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsHintTextText.positionFromTopLeft (0.3125f - options_LevelSettingsHintTextText.height * 0.5f/options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsHintTextText.setColorForAllLetters (Color.black);
        // The hint box fills 90% of the panel width minus the width of the "Hint Text" label. Its
        // height reuses textSizeForFontSize, which still holds the measurement of "Level Name" at
        // the smaller Level Name scale, because nothing has reassigned it since that box was
        // built.
        options_LevelSettingsHintTextValueBox = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, 0, Mathf.RoundToInt(options_LevelSettingsPanel.width*0.9f-options_LevelSettingsHintTextText.width), Mathf.RoundToInt (textSizeForFontSize.y * 1.5f), 4, 4, 4, 4);
        options_LevelSettingsHintTextValueBox.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsHintTextValueBox.positionFromTopRight (0.3125f - options_LevelSettingsHintTextValueBox.height * 0.5f/options_LevelSettingsPanel.height, 0.05f);
        options_LevelSettingsHintTextValueBox.onTouchDown += OnTouchDownLevelSettingsHintTextValueBox;
        options_LevelSettingsHintTextValueBox.onTouchUp += OnTouchUpLevelSettingsHintTextValueBox;
        // The hint text is drawn at three quarters of the row font size and sits 0.02 of the box
        // width from its left edge. The sample sentence is the initial text only.
        options_LevelSettingsHintTextValueBoxText = textFont.addTextInstance ("I'm a hint! :D Tap to change.", 0, 0, fontSize * 0.75f / textHeight);
        options_LevelSettingsHintTextValueBoxText.parentUIObject = options_LevelSettingsHintTextValueBox;
        options_LevelSettingsHintTextValueBoxText.positionFromLeft (0.02f); 
        options_LevelSettingsHintTextValueBoxText.setColorForAllLetters (Color.black);

        // The location label is centered with the height of the "Hint Text" label, not its own.
        // Both are built at the same scale.
        options_LevelSettingsHintTextLocationText = textFont.addTextInstance ("Hint Text Location", 0, 0, fontSize / textHeight);
        options_LevelSettingsHintTextLocationText.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsHintTextLocationText.positionFromTopLeft (0.4375f - options_LevelSettingsHintTextText.height * 0.5f/options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsHintTextLocationText.setColorForAllLetters (Color.black);
        options_LevelSettingsHintTextLocationDecreaseValue = UISlice9.create (levelEditorToolkit, "Left Button.png", "Left Button.png",
            0, 0, Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), 4, 4, 4, 4);
        options_LevelSettingsHintTextLocationDecreaseValue.parentUIObject = options_LevelSettingsPanel;
        // The location arrows are 0.4 of the panel width apart, at 0.42 and 0.02 from the right,
        // leaving more room than the other rows for a multi-word value such as "Top Left".
        options_LevelSettingsHintTextLocationDecreaseValue.positionFromTopRight (0.4f, 0.42f); 
        options_LevelSettingsHintTextLocationDecreaseValue.color = Color.black;
        options_LevelSettingsHintTextLocationDecreaseValue.onTouchDown += OnTouchDownHintTextLocationDecrease;
        options_LevelSettingsHintTextLocationDecreaseValue.onTouchUp += OnTouchUpHintTextLocationDecrease;
        // A center offset of −0.0625 is the 0.4375 row, and a horizontal offset of 0.23 puts the
        // value between the wider-spaced arrows.
        options_LevelSettingsHintTextLocationValue = textFont.addTextInstance ("Top Left", 0, 0, fontSize / textHeight);
        options_LevelSettingsHintTextLocationValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsHintTextLocationValue.positionFromCenter (-0.0625f, 0.22999999f);
        options_LevelSettingsHintTextLocationValue.setColorForAllLetters (Color.black);
        options_LevelSettingsHintTextLocationIncreaseValue = UISlice9.create (levelEditorToolkit, "Right Button.png", "Right Button.png",
            0, 0, Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), 4, 4, 4, 4);
        options_LevelSettingsHintTextLocationIncreaseValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsHintTextLocationIncreaseValue.positionFromTopRight (0.4f, 0.02f); 
        options_LevelSettingsHintTextLocationIncreaseValue.color = Color.black;
        options_LevelSettingsHintTextLocationIncreaseValue.onTouchDown += OnTouchDownHintTextLocationIncrease;
        options_LevelSettingsHintTextLocationIncreaseValue.onTouchUp += OnTouchUpHintTextLocationIncrease;

        options_LevelSettingsHintTextDelayText = textFont.addTextInstance ("Inactivity Delay Before Hint", 0, 0, fontSize / textHeight);
        options_LevelSettingsHintTextDelayText.parentUIObject = options_LevelSettingsPanel;
        // The delay row is centered on 0.5625. Its arrows sit 0.525 from the top, the row center
        // minus a little, as in the other rows where the arrow offset is slightly above the row
        // center.
        options_LevelSettingsHintTextDelayText.positionFromTopLeft (0.5625f - options_LevelSettingsHintTextText.height * 0.5f/options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsHintTextDelayText.setColorForAllLetters (Color.black);
        options_LevelSettingsHintTextDelayDecreaseValue = UISlice9.create (levelEditorToolkit, "Left Button.png", "Left Button.png",
            0, 0, Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), 4, 4, 4, 4);
        options_LevelSettingsHintTextDelayDecreaseValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsHintTextDelayDecreaseValue.positionFromTopRight (0.525f, 0.22f); 
        options_LevelSettingsHintTextDelayDecreaseValue.color = Color.black;
        options_LevelSettingsHintTextDelayDecreaseValue.onTouchDown += OnTouchDownHintTextDelayDecrease;
        options_LevelSettingsHintTextDelayDecreaseValue.onTouchUp += OnTouchUpHintTextDelayDecrease;
        options_LevelSettingsHintTextDelayValue = textFont.addTextInstance ("10s", 0, 0, fontSize / textHeight);
        options_LevelSettingsHintTextDelayValue.parentUIObject = options_LevelSettingsPanel;
        // The value offset 0.0625 from center is 0.5625 from the top, which matches the delay
        // label's row. "10s" is only the starting text.
        options_LevelSettingsHintTextDelayValue.positionFromCenter (0.0625f, 0.32999998f);
        options_LevelSettingsHintTextDelayValue.setColorForAllLetters (Color.black);
        options_LevelSettingsHintTextDelayIncreaseValue = UISlice9.create (levelEditorToolkit, "Right Button.png", "Right Button.png",
            0, 0, Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), 4, 4, 4, 4);
        options_LevelSettingsHintTextDelayIncreaseValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsHintTextDelayIncreaseValue.positionFromTopRight (0.525f, 0.02f); 
        options_LevelSettingsHintTextDelayIncreaseValue.color = Color.black;
        options_LevelSettingsHintTextDelayIncreaseValue.onTouchDown += OnTouchDownHintTextDelayIncrease;
        options_LevelSettingsHintTextDelayIncreaseValue.onTouchUp += OnTouchUpHintTextDelayIncrease;

        options_LevelSettingsActionTrophyText = textFont.addTextInstance ("Actions Trophy Record", 0, 0, fontSize / textHeight);
        options_LevelSettingsActionTrophyText.parentUIObject = options_LevelSettingsPanel;
        // The two trophy rows follow the same pattern at 0.6875 and 0.8125. Each has depth -1 on
        // its label and a smaller certification line underneath.
        options_LevelSettingsActionTrophyText.positionFromTopLeft (0.6875f - options_LevelSettingsActionTrophyText.height * 0.5f/options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsActionTrophyText.setColorForAllLetters (Color.black);
        options_LevelSettingsActionTrophyText.depth = -1;
        options_LevelSettingsActionTrophyDecreaseValue = UISlice9.create (levelEditorToolkit, "Left Button.png", "Left Button.png",
            0, 0, Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), 4, 4, 4, 4);
        options_LevelSettingsActionTrophyDecreaseValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsActionTrophyDecreaseValue.positionFromTopRight (0.65f, 0.22f); 
        options_LevelSettingsActionTrophyDecreaseValue.color = Color.black;
        options_LevelSettingsActionTrophyDecreaseValue.onTouchDown += OnTouchDownActionTrophyDecrease;
        options_LevelSettingsActionTrophyDecreaseValue.onTouchUp += OnTouchUpActionTrophyDecrease;
        options_LevelSettingsActionTrophyValue = textFont.addTextInstance ("999", 0, 0, fontSize / textHeight);
        options_LevelSettingsActionTrophyValue.parentUIObject = options_LevelSettingsPanel;
        // From center, 0.1875 equals 0.6875 from the top for the action value, and 0.3125 equals
        // 0.8125 for the time value. "999" is the starting text.
        options_LevelSettingsActionTrophyValue.positionFromCenter (0.1875f, 0.32999998f);
        options_LevelSettingsActionTrophyValue.setColorForAllLetters (Color.black);
        options_LevelSettingsActionTrophyIncreaseValue = UISlice9.create (levelEditorToolkit, "Right Button.png", "Right Button.png",
            0, 0, Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), 4, 4, 4, 4);
        options_LevelSettingsActionTrophyIncreaseValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsActionTrophyIncreaseValue.positionFromTopRight (0.65f, 0.02f); 
        options_LevelSettingsActionTrophyIncreaseValue.color = Color.black;
        options_LevelSettingsActionTrophyIncreaseValue.onTouchDown += OnTouchDownActionTrophyIncrease;
        options_LevelSettingsActionTrophyIncreaseValue.onTouchUp += OnTouchUpActionTrophyIncrease;
        // The certification line depends on the stored minimum: any value below 1000 shows
        // "Certified at :: " plus the number, and 1000 or more shows "Uncertified". For example,
        // 42 gives "Certified at :: 42" and 1000 gives "Uncertified". The value is read once,
        // here.
        options_LevelSettingsCertifiedActionTrophyMinimum = textFont.addTextInstance (levelEditor_Certified_ActionTrophyMin < 1000 ? "Certified at :: " + levelEditor_Certified_ActionTrophyMin : "Uncertified", 0, 0, fontSize*0.75f / textHeight);
        options_LevelSettingsCertifiedActionTrophyMinimum.parentUIObject = options_LevelSettingsPanel;
        // Adding half the trophy label's height to the row center puts the certification line just
        // under the label's middle. It is indented 0.12 from the left.
        options_LevelSettingsCertifiedActionTrophyMinimum.positionFromTopLeft (0.6875f + options_LevelSettingsActionTrophyText.height * 0.5f/options_LevelSettingsPanel.height, 0.12f);
        options_LevelSettingsCertifiedActionTrophyMinimum.setColorForAllLetters (Color.black);
        options_LevelSettingsCertifiedActionTrophyMinimum.depth = -1;
        options_LevelSettingsTimeTrophyText = textFont.addTextInstance ("Time Trophy Record", 0, 0, fontSize / textHeight);
        options_LevelSettingsTimeTrophyText.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsTimeTrophyText.positionFromTopLeft (0.8125f - options_LevelSettingsTimeTrophyText.height * 0.5f/options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsTimeTrophyText.setColorForAllLetters (Color.black);
        options_LevelSettingsTimeTrophyText.depth = -1;
        options_LevelSettingsTimeTrophyDecreaseValue = UISlice9.create (levelEditorToolkit, "Left Button.png", "Left Button.png",
            0, 0, Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), 4, 4, 4, 4);
        options_LevelSettingsTimeTrophyDecreaseValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsTimeTrophyDecreaseValue.positionFromTopRight (0.775f, 0.22f); 
        options_LevelSettingsTimeTrophyDecreaseValue.color = Color.black;
        options_LevelSettingsTimeTrophyDecreaseValue.onTouchDown += OnTouchDownTimeTrophyDecrease;
        options_LevelSettingsTimeTrophyDecreaseValue.onTouchUp += OnTouchUpTimeTrophyDecrease;
        options_LevelSettingsTimeTrophyValue = textFont.addTextInstance ("999", 0, 0, fontSize / textHeight);
        options_LevelSettingsTimeTrophyValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsTimeTrophyValue.positionFromCenter (0.3125f, 0.32999998f);
        options_LevelSettingsTimeTrophyValue.setColorForAllLetters (Color.black);
        options_LevelSettingsTimeTrophyIncreaseValue = UISlice9.create (levelEditorToolkit, "Right Button.png", "Right Button.png",
            0, 0, Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), Mathf.RoundToInt (Camera.main.pixelHeight * 0.6f/8f), 4, 4, 4, 4);
        options_LevelSettingsTimeTrophyIncreaseValue.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsTimeTrophyIncreaseValue.positionFromTopRight (0.775f, 0.02f); 
        options_LevelSettingsTimeTrophyIncreaseValue.color = Color.black;
        options_LevelSettingsTimeTrophyIncreaseValue.onTouchDown += OnTouchDownTimeTrophyIncrease;
        options_LevelSettingsTimeTrophyIncreaseValue.onTouchUp += OnTouchUpTimeTrophyIncrease;
        // The time-trophy certification uses the same below-1000 rule with
        // levelEditor_Certified_TimeTrophyMin. It also sits half a label height under the 0.8125
        // row center.
        options_LevelSettingsCertifiedTimeTrophyMinimum = textFont.addTextInstance (levelEditor_Certified_TimeTrophyMin < 1000 ? "Certified at :: " + levelEditor_Certified_TimeTrophyMin : "Uncertified", 0, 0, fontSize*0.75f / textHeight);
        options_LevelSettingsCertifiedTimeTrophyMinimum.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsCertifiedTimeTrophyMinimum.positionFromTopLeft (0.8125f + options_LevelSettingsTimeTrophyText.height * 0.5f/options_LevelSettingsPanel.height, 0.12f);
        options_LevelSettingsCertifiedTimeTrophyMinimum.setColorForAllLetters (Color.black);
        options_LevelSettingsCertifiedTimeTrophyMinimum.depth = -1;

        // The Errors Detected button is sized from its text at the row font size, plus half a text
        // height in width and times 1.5 in height. It sits 1/32 of the panel height above the
        // bottom.
        textSizeForFontSize = textFont.sizeForText ("Errors Detected", fontSize / textHeight);
        options_LevelSettingsErrorsDetectedButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, 0, Mathf.RoundToInt(textSizeForFontSize.x + textSizeForFontSize.y*0.5f), Mathf.RoundToInt (textSizeForFontSize.y * 1.5f), 4, 4, 4, 4);
        options_LevelSettingsErrorsDetectedButton.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorsDetectedButton.positionFromBottom (0.03125f);
        options_LevelSettingsErrorsDetectedButton.onTouchDown += OnTouchDownLevelSettingsErrorsDetectedButton;
        options_LevelSettingsErrorsDetectedButton.onTouchUp += OnTouchUpLevelSettingsErrorsDetectedButton;
        options_LevelSettingsErrorsDetectedButtonText = textFont.addTextInstance ("Errors Detected", 0, 0, fontSize / textHeight);
        options_LevelSettingsErrorsDetectedButtonText.parentUIObject = options_LevelSettingsErrorsDetectedButton;
        options_LevelSettingsErrorsDetectedButtonText.positionCenter ();
        options_LevelSettingsErrorsDetectedButtonText.setColorForAllLetters (Color.black);

        // fontSize goes back to one eighteenth of the height. The Quickfix label is measured at
        // three quarters of that, and the result sizes the two Quickfix buttons created below.
        fontSize = Camera.main.pixelHeight / 18f;
        textSizeForFontSize = textFont.sizeForText ("QuickFix", fontSize * 0.75f / textHeight);
        // Wrapping stays on only while the error page text is created. The wrap width is 94% of
        // the panel width minus one Quickfix button's width. With a 640 panel that is 601.6 minus
        // the button, so the descriptions leave room for the buttons beside them.
        textFont.wrapMode = UITextLineWrapMode.MinimumLength;
        textFont.lineWrapWidth = options_LevelSettingsPanel.width*0.94f - textSizeForFontSize.x - textSizeForFontSize.y*0.5f;
        // The Errors title is 1.2 times fontSize and centered on the 1/16 line like the Level Name
        // box. It starts transparent and hidden, with depth -1.
        options_LevelSettingsErrorPageName = textFont.addTextInstance ("Errors", 0, 0, fontSize*1.2f/ textHeight);
        options_LevelSettingsErrorPageName.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPageName.positionFromTop (0.0625f - options_LevelSettingsErrorPageName.height * 0.5f/options_LevelSettingsPanel.height);
        options_LevelSettingsErrorPageName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPageName.hidden = true;
        options_LevelSettingsErrorPageName.depth = -1;

        // Each error entry occupies one eighth of the panel, starting at 0.125, 0.25, 0.375, 0.5,
        // 0.625 and 0.75. Each has a name at full fontSize and a description at half size, all
        // created transparent and hidden.
        options_LevelSettingsErrorPage_NoChargeNodeName = textFont.addTextInstance ("No Charge Node", 0, 0, fontSize / textHeight);
        options_LevelSettingsErrorPage_NoChargeNodeName.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_NoChargeNodeName.positionFromTopLeft (0.125f, 0.02f);
        options_LevelSettingsErrorPage_NoChargeNodeName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_NoChargeNodeName.hidden = true;
        // The description is half of fontSize (20 pixels on 720) and wraps at the width set above,
        // so the long sentence breaks into several lines.
        options_LevelSettingsErrorPage_NoChargeNodeDescription = textFont.addTextInstance ("At least one charge node must be present, since the only way to win is by filling all charge nodes.", 0, 0, fontSize / 2f / textHeight);
        options_LevelSettingsErrorPage_NoChargeNodeDescription.parentUIObject = options_LevelSettingsPanel;
        // Each description is pushed down by the height of the text above it, as a fraction of the
        // panel height. For example, a 40-pixel name on a 720 panel moves it down by 0.0556.
        options_LevelSettingsErrorPage_NoChargeNodeDescription.positionFromTopLeft (0.125f + options_LevelSettingsErrorPage_NoChargeNodeName.height / options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsErrorPage_NoChargeNodeDescription.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_NoChargeNodeDescription.hidden = true;

        options_LevelSettingsErrorPage_UnpairedTeleportNodeName = textFont.addTextInstance ("Unpaired Teleport Node", 0, 0, fontSize / textHeight);
        options_LevelSettingsErrorPage_UnpairedTeleportNodeName.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_UnpairedTeleportNodeName.positionFromTopLeft (0.25f, 0.02f);
        options_LevelSettingsErrorPage_UnpairedTeleportNodeName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_UnpairedTeleportNodeName.hidden = true;
        options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription = textFont.addTextInstance ("All Teleport Nodes must have a paired node. Otherwise they're no different from regular nodes.", 0, 0, fontSize / 2f / textHeight);
        options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription.positionFromTopLeft (0.25f + options_LevelSettingsErrorPage_UnpairedTeleportNodeName.height / options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_UnpairedTeleportNodeDescription.hidden = true;
        // The Quickfix slice reuses the Quickfix size measured after fontSize was reset. Its width
        // is the text width plus half a text height, and its height is one and a half text
        // heights, so its three-quarter-size label fits inside.
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, 0, Mathf.RoundToInt(textSizeForFontSize.x + textSizeForFontSize.y*0.5f), Mathf.RoundToInt (textSizeForFontSize.y * 1.5f), 4, 4, 4, 4);
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.parentUIObject = options_LevelSettingsPanel;
        // Placing the button at 0.3125 minus half its height centers it on the midpoint of the
        // 0.25 to 0.375 entry. The button at 0.5625 centers on the 0.5 entry the same way.
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.positionFromTopRight (0.3125f - options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.height * 0.5f/options_LevelSettingsPanel.height, 0.02f);
        // The Quickfix slices start white with zero alpha and hidden. Their labels are also
        // transparent and hidden, so both layers must be changed before either shows.
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.color = new Color (1f, 1f, 1f, 0f);
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.hidden = true;
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.onTouchDown += OnTouchDownLevelSettingsErrorPage_UnpairedTeleportNodeQuickfix;
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix.onTouchUp += OnTouchUpLevelSettingsErrorPage_UnpairedTeleportNodeQuickfix;
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText = textFont.addTextInstance ("QuickFix", 0, 0, fontSize * 0.75f / textHeight);
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.parentUIObject = options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfix;
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.positionCenter (); 
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_UnpairedTeleportNodeQuickfixText.hidden = true;

        options_LevelSettingsErrorPage_OverconnectedName = textFont.addTextInstance ("Overconnected", 0, 0, fontSize / textHeight);
        options_LevelSettingsErrorPage_OverconnectedName.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_OverconnectedName.positionFromTopLeft (0.375f, 0.02f);
        options_LevelSettingsErrorPage_OverconnectedName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_OverconnectedName.hidden = true;
        // The Overconnected entry has no Quickfix button. It has only a name and a description at
        // the 0.375 row.
        options_LevelSettingsErrorPage_OverconnectedDescription = textFont.addTextInstance ("The sum length of all current Node Connections exceeds the set Maximum Connection Distance.", 0, 0, fontSize / 2f / textHeight);
        options_LevelSettingsErrorPage_OverconnectedDescription.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_OverconnectedDescription.positionFromTopLeft (0.375f + options_LevelSettingsErrorPage_OverconnectedName.height / options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsErrorPage_OverconnectedDescription.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_OverconnectedDescription.hidden = true;

        options_LevelSettingsErrorPage_NoActorInitialDirectionName = textFont.addTextInstance ("No Actor Direction", 0, 0, fontSize / textHeight);
        options_LevelSettingsErrorPage_NoActorInitialDirectionName.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_NoActorInitialDirectionName.positionFromTopLeft (0.5f, 0.02f);
        options_LevelSettingsErrorPage_NoActorInitialDirectionName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_NoActorInitialDirectionName.hidden = true;
        // From this entry on, the description is offset by its own height, not by the name's
        // height, before it is placed under the 0.5 row start.
        options_LevelSettingsErrorPage_NoActorInitialDirectionDescription = textFont.addTextInstance ("All Actors (Chargers and Predators) must have an initial direction to travel in upon level start.", 0, 0, fontSize / 2f / textHeight);
        options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.positionFromTopLeft (0.5f + options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.height / options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_NoActorInitialDirectionDescription.hidden = true;
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, 0, Mathf.RoundToInt(textSizeForFontSize.x + textSizeForFontSize.y*0.5f), Mathf.RoundToInt (textSizeForFontSize.y * 1.5f), 4, 4, 4, 4);
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.positionFromTopRight (0.5625f - options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.height * 0.5f/options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.color = new Color (1f, 1f, 1f, 0f);
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.hidden = true;
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.onTouchDown += OnTouchDownLevelSettingsErrorPage_NoActorInitialDirectionQuickfix;
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix.onTouchUp += OnTouchUpLevelSettingsErrorPage_NoActorInitialDirectionQuickfix;
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText = textFont.addTextInstance ("QuickFix", 0, 0, fontSize * 0.75f / textHeight);
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.parentUIObject = options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfix;
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.positionCenter (); 
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_NoActorInitialDirectionQuickfixText.hidden = true;

        // The Connection Collision and Uncertified Trophies entries have no Quickfix buttons. Each
        // is a hidden, transparent name and description at 0.625 and 0.75.
        options_LevelSettingsErrorPage_NodeConnectionCollisionName = textFont.addTextInstance ("Connection Collision", 0, 0, fontSize / textHeight);
        options_LevelSettingsErrorPage_NodeConnectionCollisionName.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_NodeConnectionCollisionName.positionFromTopLeft (0.625f, 0.02f);
        options_LevelSettingsErrorPage_NodeConnectionCollisionName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_NodeConnectionCollisionName.hidden = true;
        options_LevelSettingsErrorPage_NodeConnectionCollisionDescription = textFont.addTextInstance ("All Node Connections must not pass near other Nodes. Culprit Node Connections are faded out.", 0, 0, fontSize / 2f / textHeight);
        options_LevelSettingsErrorPage_NodeConnectionCollisionDescription.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_NodeConnectionCollisionDescription.positionFromTopLeft (0.625f + options_LevelSettingsErrorPage_NodeConnectionCollisionDescription.height / options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsErrorPage_NodeConnectionCollisionDescription.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_NodeConnectionCollisionDescription.hidden = true;

        options_LevelSettingsErrorPage_UncertifiedTrophiesName = textFont.addTextInstance ("Uncertified Trophies", 0, 0, fontSize / textHeight);
        options_LevelSettingsErrorPage_UncertifiedTrophiesName.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_UncertifiedTrophiesName.positionFromTopLeft (0.75f, 0.02f);
        options_LevelSettingsErrorPage_UncertifiedTrophiesName.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_UncertifiedTrophiesName.hidden = true;
        options_LevelSettingsErrorPage_UncertifiedTrophiesDescription = textFont.addTextInstance ("Non-blocking. You must playtest and beat your set records to certify that they are achievable.", 0, 0, fontSize / 2f / textHeight);
        options_LevelSettingsErrorPage_UncertifiedTrophiesDescription.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPage_UncertifiedTrophiesDescription.positionFromTopLeft (0.75f + options_LevelSettingsErrorPage_UncertifiedTrophiesDescription.height / options_LevelSettingsPanel.height, 0.02f);
        options_LevelSettingsErrorPage_UncertifiedTrophiesDescription.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPage_UncertifiedTrophiesDescription.hidden = true;

        // The return button is sized like Errors Detected, from its own text at the current
        // fontSize. It sits at the same 1/32 from the bottom, so the two occupy one spot, and only
        // this one starts hidden.
        textSizeForFontSize = textFont.sizeForText ("Return to Settings", fontSize / textHeight);
        options_LevelSettingsErrorPageReturnButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, 0, Mathf.RoundToInt(textSizeForFontSize.x + textSizeForFontSize.y*0.5f), Mathf.RoundToInt (textSizeForFontSize.y * 1.5f), 4, 4, 4, 4);
        options_LevelSettingsErrorPageReturnButton.parentUIObject = options_LevelSettingsPanel;
        options_LevelSettingsErrorPageReturnButton.positionFromBottom (0.03125f);
        options_LevelSettingsErrorPageReturnButton.color = new Color (1f, 1f, 1f, 0f);
        options_LevelSettingsErrorPageReturnButton.hidden = true;
        options_LevelSettingsErrorPageReturnButton.onTouchDown += OnTouchDownLevelSettingsReturnToSettings;
        options_LevelSettingsErrorPageReturnButton.onTouchUp += OnTouchUpLevelSettingsReturnToSettings;
        options_LevelSettingsErrorPageReturnButtonText = textFont.addTextInstance ("Return to Settings", 0, 0, fontSize / textHeight);
        options_LevelSettingsErrorPageReturnButtonText.parentUIObject = options_LevelSettingsErrorPageReturnButton;
        options_LevelSettingsErrorPageReturnButtonText.positionCenter ();
        options_LevelSettingsErrorPageReturnButtonText.setColorForAllLetters (new Color (0f, 0f, 0f, 0f));
        options_LevelSettingsErrorPageReturnButtonText.hidden = true;

        // Wrapping is switched back off before the selection panel is built. Without this, the
        // short coordinate and button labels below would also be wrapped at the error-page width.
        textFont.wrapMode = UITextLineWrapMode.None;

        // The selection panel spans the full screen width and is an eighth of the height tall (90
        // on 720). It starts with its top on the bottom screen edge and is marked disabled as a
        // backdrop.
        selectPanel = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png",
            0, Mathf.RoundToInt(Camera.main.pixelHeight), Mathf.RoundToInt(Camera.main.pixelWidth), Mathf.RoundToInt(Camera.main.pixelHeight / 8f), 4, 4, 4, 4);
        selectPanel.disabled = true;
        // The selection controls are a tenth of the screen height on a side (72 on 720). The first
        // sits an eighth of its own width, 9 pixels, from the panel's left edge. Every selection
        // control except the destroy button starts hidden.
        select_DecreaseXPositionButton = UISlice9.create (levelEditorToolkit, "Left Button.png", "Left Button.png", 0, 0, Mathf.RoundToInt(Camera.main.pixelHeight / 10f), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_DecreaseXPositionButton.parentUIObject = selectPanel;
        select_DecreaseXPositionButton.pixelsFromLeft (Mathf.RoundToInt(select_DecreaseXPositionButton.width/8f));
        select_DecreaseXPositionButton.color = Color.black;
        select_DecreaseXPositionButton.hidden = true;
        // These handlers are named through the LevelEditorSelectionManager type, so they are
        // static methods. Touches on the selection panel go straight to that class, not through
        // LevelEditorUI.
        select_DecreaseXPositionButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_DecreaseXPosition;
        select_DecreaseXPositionButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_DecreaseXPosition;
        // Selection text is 40% of the panel height (36 pixels on 720). Each label is scaled from
        // its own placeholder measured at scale 1, so "X:100" reserves width for three digits.
        fontSize = selectPanel.height*0.4f;
        textHeight = textFont.sizeForText ("X:100", 1f).y;
        select_XPositionText = textFont.addTextInstance ("X:100", 0, 0, fontSize / textHeight);
        select_XPositionText.parentUIObject = selectPanel;
        // pixelsFromCenter takes the horizontal offset as its second argument. The expression
        // starts from minus half the panel width and adds half the text's width. It then adds the
        // decrease button's local x and width, which it treats as the button's left edge and size,
        // so the text's left edge lands where that button ends.
        select_XPositionText.pixelsFromCenter (0, Mathf.RoundToInt(-selectPanel.width*0.5f + select_XPositionText.width*0.5f + select_DecreaseXPositionButton.localPosition.x + select_DecreaseXPositionButton.width));
        select_XPositionText.color = Color.black;
        select_XPositionText.hidden = true;
        select_IncreaseXPositionButton = UISlice9.create (levelEditorToolkit, "Right Button.png", "Right Button.png", 0, 0, Mathf.RoundToInt(Camera.main.pixelHeight / 10f), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_IncreaseXPositionButton.parentUIObject = selectPanel;
        // The increase button is placed at the text's local x plus its width, right after the
        // text. This assumes that text's localPosition.x is its left edge, as the centering step
        // above arranged.
        select_IncreaseXPositionButton.pixelsFromLeft (Mathf.RoundToInt(select_XPositionText.localPosition.x + select_XPositionText.width));
        select_IncreaseXPositionButton.color = Color.black;
        select_IncreaseXPositionButton.hidden = true;
        select_IncreaseXPositionButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_IncreaseXPosition;
        select_IncreaseXPositionButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_IncreaseXPosition;

        select_DecreaseYPositionButton = UISlice9.create (levelEditorToolkit, "Left Button.png", "Left Button.png", 0, 0, Mathf.RoundToInt(Camera.main.pixelHeight / 10f), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_DecreaseYPositionButton.parentUIObject = selectPanel;
        // A quarter button width of space separates the X group from the Y group: the gap is the
        // increase button's local x plus five quarters of its width. The Y controls repeat the X
        // layout from that point.
        select_DecreaseYPositionButton.pixelsFromLeft (Mathf.RoundToInt(select_IncreaseXPositionButton.localPosition.x + select_IncreaseXPositionButton.width*5f/4f));
        select_DecreaseYPositionButton.color = Color.black;
        select_DecreaseYPositionButton.hidden = true;
        select_DecreaseYPositionButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_DecreaseYPosition;
        select_DecreaseYPositionButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_DecreaseYPosition;
        // textHeight is measured again from "Y:100" before the Y label is created, so its scale
        // follows the same fontSize rule as the X label.
        textHeight = textFont.sizeForText ("Y:100", 1f).y;
        select_YPositionText = textFont.addTextInstance ("Y:100", 0, 0, fontSize / textHeight);
        select_YPositionText.parentUIObject = selectPanel;
        select_YPositionText.pixelsFromCenter (0, Mathf.RoundToInt(-selectPanel.width*0.5f + select_YPositionText.width*0.5f + select_DecreaseYPositionButton.localPosition.x + select_DecreaseYPositionButton.width));
        select_YPositionText.color = Color.black;
        select_YPositionText.hidden = true;
        select_IncreaseYPositionButton = UISlice9.create (levelEditorToolkit, "Right Button.png", "Right Button.png", 0, 0, Mathf.RoundToInt(Camera.main.pixelHeight / 10f), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_IncreaseYPositionButton.parentUIObject = selectPanel;
        select_IncreaseYPositionButton.pixelsFromLeft (Mathf.RoundToInt(select_YPositionText.localPosition.x + select_YPositionText.width));
        select_IncreaseYPositionButton.color = Color.black;
        select_IncreaseYPositionButton.hidden = true;
        select_IncreaseYPositionButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_IncreaseYPosition;
        select_IncreaseYPositionButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_IncreaseYPosition;

        select_DecreaseChargeButton = UISlice9.create (levelEditorToolkit, "Left Button.png", "Left Button.png", 0, 0, Mathf.RoundToInt(Camera.main.pixelHeight / 10f), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_DecreaseChargeButton.parentUIObject = selectPanel;
        // The charge controls start a quarter button after the Y group. The Pair Node button,
        // created later, is given the same left offset, so the two share one slot in the row.
        select_DecreaseChargeButton.pixelsFromLeft (Mathf.RoundToInt(select_IncreaseYPositionButton.localPosition.x + select_IncreaseYPositionButton.width*5f/4f));
        select_DecreaseChargeButton.color = Color.black;
        select_DecreaseChargeButton.hidden = true;
        select_DecreaseChargeButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_DecreaseCharge;
        select_DecreaseChargeButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_DecreaseCharge;
        // The charge scale comes from the height of "Charge:-4", while the label first shows
        // "Charge:-1". The instance's width comes from the text it is created with.
        textHeight = textFont.sizeForText ("Charge:-4", 1f).y;
        select_ChargeText = textFont.addTextInstance ("Charge:-1", 0, 0, fontSize / textHeight);
        select_ChargeText.parentUIObject = selectPanel;
        select_ChargeText.pixelsFromCenter (0, Mathf.RoundToInt(-selectPanel.width*0.5f + select_ChargeText.width*0.5f + select_DecreaseChargeButton.localPosition.x + select_DecreaseChargeButton.width));
        select_ChargeText.color = Color.black;
        select_ChargeText.hidden = true;
        select_IncreaseChargeButton = UISlice9.create (levelEditorToolkit, "Right Button.png", "Right Button.png", 0, 0, Mathf.RoundToInt(Camera.main.pixelHeight / 10f), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_IncreaseChargeButton.parentUIObject = selectPanel;
        select_IncreaseChargeButton.pixelsFromLeft (Mathf.RoundToInt(select_ChargeText.localPosition.x + select_ChargeText.width));
        select_IncreaseChargeButton.color = Color.black;
        select_IncreaseChargeButton.hidden = true;
        select_IncreaseChargeButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_IncreaseCharge;
        select_IncreaseChargeButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_IncreaseCharge;

        textHeight = textFont.sizeForText ("Pair Node", 1f).y;
        textSizeForFontSize = textFont.sizeForText ("Pair Node", fontSize / textHeight);
        // The Pair Node button is as wide as its measured text plus 10 pixels and as tall as the
        // arrow buttons. Its black label is centered inside it.
        select_PairTeleportNodeButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png", 0, 0, Mathf.RoundToInt(textSizeForFontSize.x+10), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_PairTeleportNodeButton.parentUIObject = selectPanel;
        select_PairTeleportNodeButton.pixelsFromLeft (Mathf.RoundToInt(select_IncreaseYPositionButton.localPosition.x + select_IncreaseYPositionButton.width*5f/4f));
        select_PairTeleportNodeButton.hidden = true;
        select_PairTeleportNodeButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_PairTeleportNode;
        select_PairTeleportNodeButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_PairTeleportNode;
        select_PairTeleportNodeButtonText = textFont.addTextInstance ("Pair Node", 0, 0, fontSize / textHeight);
        select_PairTeleportNodeButtonText.parentUIObject = select_PairTeleportNodeButton;
        select_PairTeleportNodeButtonText.positionCenter ();
        select_PairTeleportNodeButtonText.color = Color.black;
        select_PairTeleportNodeButtonText.hidden = true;
        // The button's userData holds its label, so a handler given only the button can reach its
        // text.
        select_PairTeleportNodeButton.userData = select_PairTeleportNodeButtonText;

        // The distance text is centered on the panel. "Distance:100" gives it its starting size.
        textHeight = textFont.sizeForText ("Distance:100", 1f).y;
        select_NodeConnectionDistanceText = textFont.addTextInstance ("Distance:100", 0, 0, fontSize / textHeight);
        select_NodeConnectionDistanceText.parentUIObject = selectPanel;
        select_NodeConnectionDistanceText.positionCenter();
        select_NodeConnectionDistanceText.color = Color.black;
        select_NodeConnectionDistanceText.hidden = true;

        textHeight = textFont.sizeForText ("Permanent", 1f).y;
        textSizeForFontSize = textFont.sizeForText ("Permanent", fontSize / textHeight);
        // The Permanent button is the text width plus 1.2 text heights wide. It sits an eighth of
        // its own height from the left, the same small margin as the first arrow.
        select_NodeConnectionPermanentButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png", 0, 0, Mathf.RoundToInt(textSizeForFontSize.x + textSizeForFontSize.y*1.2f), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_NodeConnectionPermanentButton.parentUIObject = selectPanel;
        select_NodeConnectionPermanentButton.pixelsFromLeft (Mathf.RoundToInt (select_NodeConnectionPermanentButton.height/8f));
        select_NodeConnectionPermanentButton.hidden = true;
        select_NodeConnectionPermanentButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_Permanent;
        select_NodeConnectionPermanentButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_Permanent;
        select_NodeConnectionPermanentButtonText = textFont.addTextInstance ("Permanent", 0, 0, fontSize / textHeight);
        select_NodeConnectionPermanentButtonText.parentUIObject = select_NodeConnectionPermanentButton;
        select_NodeConnectionPermanentButtonText.positionCenter ();
        select_NodeConnectionPermanentButtonText.color = Color.black;
        select_NodeConnectionPermanentButtonText.hidden = true;
        select_NodeConnectionPermanentButton.userData = select_NodeConnectionPermanentButtonText;

        textHeight = textFont.sizeForText ("Choose Initial Direction Node", 1f).y;
        textSizeForFontSize = textFont.sizeForText ("Choose Initial Direction Node", fontSize / textHeight);
        // The initial-direction button is placed at the same left margin as Permanent. The two
        // start in the same slot, and both start hidden.
        select_InitialTargetNodeButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png", 0, 0, Mathf.RoundToInt(textSizeForFontSize.x+10), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_InitialTargetNodeButton.parentUIObject = selectPanel;
        select_InitialTargetNodeButton.pixelsFromLeft (Mathf.RoundToInt (select_InitialTargetNodeButton.height/8f));
        select_InitialTargetNodeButton.hidden = true;
        select_InitialTargetNodeButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_ChooseInitialDirectionNode;
        select_InitialTargetNodeButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_ChooseInitialDirectionNode;
        select_InitialTargetNodeButtonText = textFont.addTextInstance ("Choose Initial Direction Node", 0, 0, fontSize / textHeight);
        select_InitialTargetNodeButtonText.parentUIObject = select_InitialTargetNodeButton;
        select_InitialTargetNodeButtonText.positionCenter ();
        select_InitialTargetNodeButtonText.color = Color.black;
        select_InitialTargetNodeButtonText.hidden = true;
        select_InitialTargetNodeButton.userData = select_InitialTargetNodeButtonText;

        textHeight = textFont.sizeForText ("Select Node", 1f).y;
        textSizeForFontSize = textFont.sizeForText ("Select Node", fontSize / textHeight);
        select_SelectNodeButton = UISlice9.create (levelEditorToolkit, "Black Square.png", "Black Square.png", 0, 0, Mathf.RoundToInt(textSizeForFontSize.x+10), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_SelectNodeButton.parentUIObject = selectPanel;
        // Select Node starts after the initial-direction button: its local x plus its width, plus
        // a gap of one button height (72 pixels on 720).
        select_SelectNodeButton.pixelsFromLeft (Mathf.RoundToInt (select_InitialTargetNodeButton.localPosition.x + select_InitialTargetNodeButton.width + select_SelectNodeButton.height));
        select_SelectNodeButton.hidden = true;
        select_SelectNodeButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_SelectNode;
        select_SelectNodeButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_SelectNode;
        select_SelectNodeButtonText = textFont.addTextInstance ("Select Node", 0, 0, fontSize / textHeight);
        select_SelectNodeButtonText.parentUIObject = select_SelectNodeButton;
        select_SelectNodeButtonText.positionCenter ();
        select_SelectNodeButtonText.color = Color.black;
        select_SelectNodeButtonText.hidden = true;
        select_SelectNodeButton.userData = select_SelectNodeButtonText;

        // The rotation and shape buttons show their images directly, with no label, and are tinted
        // black like the arrows.
        select_SwitchRotationButton = UISlice9.create (levelEditorToolkit, "Circle Node Clockwise Direction Indicator.png", "Circle Node Clockwise Direction Indicator.png",
            0, 0, Mathf.RoundToInt(Camera.main.pixelHeight / 10f), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_SwitchRotationButton.parentUIObject = selectPanel;
        // Positions from the right are in eighths of a button width. Destroy covers 1/8 to 9/8,
        // shape 11/8 to 19/8, and rotation 21/8 to 29/8. That leaves 2/8 of a button between
        // neighbours, 18 pixels on 720.
        select_SwitchRotationButton.pixelsFromRight (Mathf.RoundToInt(select_SwitchRotationButton.width*21f/8f));
        select_SwitchRotationButton.color = Color.black;
        select_SwitchRotationButton.hidden = true;
        select_SwitchRotationButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_SwitchRotation;
        select_SwitchRotationButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_SwitchRotation;

        select_SwitchShapeButton = UISlice9.create (levelEditorToolkit, "Circle Positive Charger Silhouette.png", "Circle Positive Charger Silhouette.png",
            0, 0, Mathf.RoundToInt(Camera.main.pixelHeight / 10f), Mathf.RoundToInt(Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_SwitchShapeButton.parentUIObject = selectPanel;
        select_SwitchShapeButton.pixelsFromRight (Mathf.RoundToInt(select_SwitchShapeButton.width*11f/8f));
        select_SwitchShapeButton.color = Color.black;
        select_SwitchShapeButton.hidden = true;
        select_SwitchShapeButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_SwitchShape;
        select_SwitchShapeButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_SwitchShape;

        // The destroy button is the one selection control with a separate second image, the
        // inverted skull. It is also the only one not marked hidden, so only the panel's own
        // position keeps it out of view at first.
        select_DestroyElementButton = UISlice9.create (levelEditorToolkit, "Skull Button.png", "Skull Button Inverted.png", 0, 0, Mathf.RoundToInt (Camera.main.pixelHeight / 10f), Mathf.RoundToInt (Camera.main.pixelHeight / 10f), 4, 4, 4, 4);
        select_DestroyElementButton.parentUIObject = selectPanel;
        select_DestroyElementButton.pixelsFromRight (Mathf.RoundToInt(select_DestroyElementButton.width/8f));
        select_DestroyElementButton.color = Color.black;
        // Like the other selection controls, its touch-down and touch-up go straight to static
        // LevelEditorSelectionManager handlers.
        select_DestroyElementButton.onTouchDown += LevelEditorSelectionManager.OnTouchDown_DestroyElement;
        select_DestroyElementButton.onTouchUp += LevelEditorSelectionManager.OnTouchUp_DestroyElement;
    }
}
