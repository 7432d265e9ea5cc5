/*
 * Builds and runs a touch-driven main menu on one UIToolkit layer. Awake creates every sprite,
 * button, label and slider once, wires their touch and change events to the handlers below,
 * restores saved volume and inversion settings from PlayerPrefs, then calls SlideInMainMenu. The
 * static SlideInMainMenu and SlideOutMainMenu reach the object through the static instance, tween
 * the three main buttons on or off screen, and load or clear a background level. Four options
 * sub-pages stay alive the whole time and are shown or hidden by paired FadeIn/FadeOut methods,
 * while the in* flags record the visible page and decide which touch handlers respond.
 */
using UnityEngine;
using System;

/// <summary>
/// Awake stores the most recently created component in the static instance, and every static method
/// acts on that one object.
/// </summary>
public class MainMenuUI : MonoBehaviour
{
  /// <summary>
  /// When true, Awake creates the 'Demo' label and the two slide methods fade it in and out; when
  /// false, demoText stays null and neither method touches it.
  /// </summary>
  public static bool DEMO_VERSION = true;
  
  /// <summary>
  /// Values are stored by index in the 'InversionColor' pref, and the index also sets the unlock
  /// order. Index n needs n * 20 action plus time trophies, because the arrow handlers cap the
  /// index at trophies / 20. White, at 0, is always reachable. Reordering or inserting values
  /// changes both what saved indexes mean and which colours unlock first.
  /// </summary>
  private enum InversionColor
  {
    White,
    Yellow,
    Blue,
    Red,
    Green,
    Cyan,
    Magenta
  }
  
  /// <summary>
  /// Found by name in Awake. Its AudioSource volume is set from the saved background volume and
  /// again on every background slider change.
  /// </summary>
  private GameObject backgroundMusicObject;
  
  /// <summary>
  /// Loaded from Resources in Awake and instantiated exactly once into inversionMask.
  /// </summary>
  private GameObject inversionMaskPrefab;
  /// <summary>
  /// Material whose colour SetInversionColor changes. Its current colour is read there to decide
  /// whether anything actually changed.
  /// </summary>
  private Material inversionMaskMaterial;
  
  /// <summary>
  /// Set in Awake. Each static method checks it for null first, so calls made before any Awake do
  /// nothing, and GetIsInMenu returns false.
  /// </summary>
  public static MainMenuUI instance;
  /// <summary>
  /// Static so the static slide methods can switch the whole layer on and off. Awake disables it
  /// while building, and SlideOutMainMenu disables it again once the buttons have left.
  /// </summary>
  private static UIToolkit mainMenuToolkit;

  /// <summary>
  /// Full-screen sprite that is transparent and hidden. It serves only as the parent for the three
  /// main buttons and the options box, so their positions are measured against the whole screen.
  /// </summary>
  private UISprite page;
  
  /// <summary>
  /// Centre-aligned font that creates every label. Its sizeForText at scale 1 is the reference that
  /// all the text scale factors below divide by.
  /// </summary>
  private UIText textFont;
  /// <summary>
  /// Screen-sized instance of the mask prefab. It is kept active exactly while isInverted is true:
  /// Awake deactivates it when inversion is off, and SetInvertMask switches it.
  /// </summary>
  private GameObject inversionMask;
  /// <summary>
  /// Index into InversionColor. It is loaded from PlayerPrefs and stepped by the colour arrow
  /// handlers.
  /// </summary>
  private InversionColor currentInversionColor;
  /// <summary>
  /// True only when the 'Inversion' pref holds 1. It is flipped by the inversion toggle.
  /// </summary>
  private bool isInverted;
  
  /// <summary>
  /// Each of the three main buttons is a nine-slice box with a child icon and a child label. While
  /// it is pressed, its touch handlers invert the colours.
  /// </summary>
  private UISlice9 enterLevelSelectButton;
  private UISprite enterLevelSelectButtonIcon;
  private UITextInstance enterLevelSelectButtonName;
  
  private UISlice9 enterLevelEditorButton;
  private UISprite enterLevelEditorButtonIcon;
  private UITextInstance enterLevelEditorButtonName;
  
  private UISlice9 enterOptionsButton;
  private UISprite enterOptionsButtonIcon;
  private UITextInstance enterOptionsButtonName;
  
  /// <summary>
  /// Parent of every options element. EnterOptions and ExitOptions slide it on and off screen, so
  /// its children travel with it.
  /// </summary>
  private UISlice9 optionsPageBox;
  
  /// <summary>
  /// The four main options buttons. Each sits centred on one quarter point of the options box and
  /// opens one sub-page.
  /// </summary>
  public UISlice9 recordsButton;
  public UITextInstance recordsButtonText;
  public UISlice9 settingsButton;
  public UITextInstance settingsButtonText;
  public UISlice9 creditsButton;
  public UITextInstance creditsButtonText;
  public UISlice9 extrasButton;
  public UITextInstance extrasButtonText;
  
  /// <summary>
  /// Line centred in the options box between the four corner buttons. It fades out and in together
  /// with them.
  /// </summary>
  public UITextInstance contactText;
  /// <summary>
  /// Shared by all four sub-pages: each FadeIn method shows it and each FadeOut method hides it.
  /// </summary>
  public UISlice9 neutral_BackButton;
  public UITextInstance neutral_BackButtonText;
  
  /// <summary>
  /// The placeholder strings only fix the initial layout. FadeInRecordsPage rewrites the text from
  /// live counts each time it opens.
  /// </summary>
  public UITextInstance records_LevelsUnlockedText;
  public UITextInstance records_ActionTrophiesText;
  public UITextInstance records_TimeTrophiesText;
  
  /// <summary>
  /// Fixed credit lines, shown and hidden as a group.
  /// </summary>
  public UITextInstance credits_CreatedByText;
  public UITextInstance credits_MusicByText;
  public UITextInstance credits_SoundEffectsFromText;
  
  /// <summary>
  /// Volume labels and sliders. The slider handlers rewrite the labels and save the values as
  /// integer percentages.
  /// </summary>
  public UITextInstance settings_VolumeTitleText;
  public UITextInstance settings_BackgroundVolumeText;
  public UISlider settings_BackgroundVolumeSlider;
  public UITextInstance settings_EffectsVolumeText;
  public UISlider settings_EffectsVolumeSlider;
  
  /// <summary>
  /// Extras page elements. Which of them FadeInExtrasPage shows depends on the trophy count and on
  /// isInverted.
  /// </summary>
  public UITextInstance extras_NextUnlockAtText;
  public UISlice9 extras_ColorLeftButton;
  public UITextInstance extras_ColorText;
  public UISlice9 extras_ColorRightButton;
  public UITextInstance extras_InversionText;
  public UISlice9 extras_InversionToggle;
  public UISlice9 extras_InversionToggleIcon;
  
  public UITextInstance demoText;
  
  /// <summary>
  /// inMainMenu gates the three main buttons, and inOptions is true while the options box is out.
  /// The four sub-page flags are set only by their FadeIn methods, which the option buttons call
  /// only when none is set. Back and ExitOptions clear them.
  /// </summary>
  private bool inMainMenu;
  private bool inOptions;
  private bool inSettings;
  private bool inRecords;
  private bool inCredits;
  private bool inExtras;
  
  /// <summary>
  /// Not saved. It starts false on each run, and SlideInMainMenu sets it once level (3, 0) is
  /// unlocked. The level editor button reads it to choose between opening the editor and showing a
  /// toast.
  /// </summary>
  private bool levelEditorUnlocked;

  // Use this for initialization
  private void Awake()
  {
    // Must be found before the background slider setup below, which sets this object's audio
    // volume.
    backgroundMusicObject = GameObject.Find("Background Music");
    
    // SlideInMainMenu, called at the end of Awake, goes through this field and does nothing while
    // it is null.
    instance = this;
    
    // The layer stays disabled and unrendered while everything is built; SlideInMainMenu turns it
    // back on.
    mainMenuToolkit = UI.GetToolkitWithName("Main Menu Toolkit");
    mainMenuToolkit.enabled = false;
    mainMenuToolkit.renderer.enabled = false;
    
    textFont = new UIText(mainMenuToolkit, "Arial", "Arial.png");
    textFont.alignMode = UITextAlignMode.Center;
    
    page = UISprite.create(mainMenuToolkit, "Black Square.png", 0, 0);
    page.setSize(Camera.main.pixelWidth, Camera.main.pixelHeight);
    page.color = new Color(0, 0, 0, 0);
    page.hidden = true;
    
    // SetInversionColor reads the material straight away, two lines below, so it must load here
    // first.
    inversionMaskPrefab = Resources.Load("Inversion Mask", typeof(GameObject)) as GameObject;
    inversionMaskMaterial = Resources.Load("Inversion Material", typeof(Material)) as Material;
    
    // This runs before isInverted is read, so isInverted is still false here and the colour toast
    // stays silent at startup. The call also writes the same index back to PlayerPrefs.
    currentInversionColor = (InversionColor)PlayerPrefs.GetInt("InversionColor", 0);
    SetInversionColor(currentInversionColor);
    
    // Any stored value other than 1, including the default 0, counts as not inverted.
    isInverted = (PlayerPrefs.GetInt("Inversion", 0) == 1) ? true : false;
    
    // Scaled to the screen's pixel size and centred at half the width and minus half the height,
    // using the same negative-downward y as the options box positions. For example, on 1280x720
    // the scale is (1280, 1, -720) and the position is (640, -360, -10).
    inversionMask = Instantiate(inversionMaskPrefab) as GameObject;
    inversionMask.transform.localScale = new Vector3(Camera.main.pixelWidth, 1,
                                                     -Camera.main.pixelHeight);
    inversionMask.transform.position = new Vector3(Camera.main.pixelWidth * 0.5f,
                                                     -Camera.main.pixelHeight * 0.5f,
                                                     -10);
    // The mask is created in either state but left inactive unless inversion was saved as on.
    if (!isInverted)
    {
      inversionMask.SetActive(false);
    }
    
    // One sixth of the screen wide and full height, with slice insets of 4 on every side.
    // positionFromLeft(1) starts it a full parent width from the left, past the right edge, and
    // SlideInMainMenu slides it back.
    enterLevelSelectButton = UISlice9.create(mainMenuToolkit, "Black Square.png", "Black Square.png",
                                               0, 0,
                                               Mathf.RoundToInt(Camera.main.pixelWidth / 6f),
                                               Mathf.RoundToInt(Camera.main.pixelHeight),
                                               4, 4, 4, 4);
    enterLevelSelectButton.parentUIObject = page;
    enterLevelSelectButton.positionFromLeft(1);
    // Down and up are separate events: touch down only changes colours, and touch up decides
    // whether to act.
    enterLevelSelectButton.onTouchDown += this.OnTouchDownEnterLevelSelect;
    enterLevelSelectButton.onTouchUp += this.OnTouchUpEnterLevelSelect;
    
    enterLevelSelectButtonIcon = UISprite.create(mainMenuToolkit, "Level Menu.png", 0, 0);
    enterLevelSelectButtonIcon.parentUIObject = enterLevelSelectButton;
    // Each icon is 70% of one sixth of the width and 70% of one quarter of the height, e.g. about
    // 149x126 on 1280x720.
    enterLevelSelectButtonIcon.setSize(Camera.main.pixelWidth * 0.7f / 6,
                                     Camera.main.pixelHeight * 0.7f / 4);
    enterLevelSelectButtonIcon.positionCenter();
    // Every main-menu part starts fully transparent and is faded in by SlideInMainMenu.
    enterLevelSelectButtonIcon.color = new Color(0, 0, 0, 0);
    
    // Width of the wider of the two two-line labels at scale 1. Dividing the target width by it
    // gives a scale at which that wider label exactly fills the target. The same scale is reused
    // for the other main labels so they all match in size.
    float enterLevelEditorAndLevelSelectMaxWidth = Mathf.Max( textFont.sizeForText("Level\nSelect", 1).x,
                                                              textFont.sizeForText("Level\nEditor", 1).x );
    // A pixel width: half of one sixth of the screen width, e.g. about 106.7 px on a 1280-wide
    // screen.
    float enterLevelAndEditorButtonNameWidthPercentage = Camera.main.pixelWidth * 0.5f / 6;
    
    enterLevelSelectButtonName = textFont.addTextInstance("Level\nSelect",
                                                            0, 0,
                                                            enterLevelAndEditorButtonNameWidthPercentage / enterLevelEditorAndLevelSelectMaxWidth);
    enterLevelSelectButtonName.parentUIObject = enterLevelSelectButton;
    // Offsets the label from the button's centre by half the icon height plus half its own height,
    // divided by the button height. This puts the label and the icon edge to edge.
    enterLevelSelectButtonName.positionFromCenter( ( enterLevelSelectButtonIcon.height * 0.5f + enterLevelSelectButtonName.height * 0.5f )
                                                   / enterLevelSelectButton.height,
                                                   0 );
    enterLevelSelectButtonName.color = new Color(0, 0, 0, 0);
    
    enterLevelEditorButton = UISlice9.create(mainMenuToolkit, "Black Square.png", "Black Square.png",
                                               0, 0,
                                               Mathf.RoundToInt(Camera.main.pixelWidth / 6f),
                                               Mathf.RoundToInt(Camera.main.pixelHeight),
                                               4, 4, 4, 4);
    enterLevelEditorButton.parentUIObject = page;
    enterLevelEditorButton.positionFromRight(1);
    enterLevelEditorButton.onTouchDown += this.OnTouchDownEnterLevelEditor;
    enterLevelEditorButton.onTouchUp += this.OnTouchUpEnterLevelEditor;
    
    // Starts with the lock image and the 'Locked' label. SlideInMainMenu swaps the image and the
    // text once level (3, 0) is unlocked.
    enterLevelEditorButtonIcon = UISprite.create(mainMenuToolkit, "Lock.png", 0, 0);
    enterLevelEditorButtonIcon.parentUIObject = enterLevelEditorButton;
    enterLevelEditorButtonIcon.setSize(Camera.main.pixelWidth * 0.7f / 6,
                                     Camera.main.pixelHeight * 0.7f / 4);
    enterLevelEditorButtonIcon.positionCenter();
    enterLevelEditorButtonIcon.color = new Color(0, 0, 0, 0);
    
    enterLevelEditorButtonName = textFont.addTextInstance( "Locked",
                                                             0, 0,
                                                             enterLevelAndEditorButtonNameWidthPercentage / enterLevelEditorAndLevelSelectMaxWidth);
    enterLevelEditorButtonName.parentUIObject = enterLevelEditorButton;
    enterLevelEditorButtonName.positionFromCenter( ( enterLevelEditorButtonIcon.height * 0.5f + enterLevelEditorButtonName.height * 0.5f )
                                                   / enterLevelEditorButton.height,
                                                   0 );
    enterLevelEditorButtonName.color = new Color(0, 0, 0, 0);
    
    // Four sixths of the screen wide and one quarter high. positionFromBottom(1) starts it a full
    // parent height up from the bottom, and SlideInMainMenu brings it to y 0.
    enterOptionsButton = UISlice9.create(mainMenuToolkit, "Black Square.png", "Black Square.png",
                                           0, 0,
                                           Mathf.RoundToInt(Camera.main.pixelWidth * 4 / 6),
                                           Mathf.RoundToInt(Camera.main.pixelHeight / 4f),
                                           4, 4, 4, 4);
    enterOptionsButton.parentUIObject = page;
    enterOptionsButton.positionFromBottom(1);
    enterOptionsButton.onTouchDown += this.OnTouchDownEnterOptions;
    enterOptionsButton.onTouchUp += this.OnTouchUpEnterOptions;
    
    enterOptionsButtonIcon = UISprite.create(mainMenuToolkit, "Level Settings Icon.png", 0, 0);
    enterOptionsButtonIcon.parentUIObject = enterOptionsButton;
    enterOptionsButtonIcon.setSize(Camera.main.pixelWidth * 0.7f / 6,
                                   Camera.main.pixelHeight * 0.7f / 4);
    // This icon is anchored near the top and its label near the bottom, rather than stacked from
    // the centre as on the two tall buttons.
    enterOptionsButtonIcon.positionFromTop(0.05f);
    enterOptionsButtonIcon.color = new Color(0, 0, 0, 0);
    
    enterOptionsButtonName = textFont.addTextInstance("Options", 0, 0,
                                                      enterLevelAndEditorButtonNameWidthPercentage / enterLevelEditorAndLevelSelectMaxWidth);
    enterOptionsButtonName.parentUIObject = enterOptionsButton;
    enterOptionsButtonName.positionFromBottom(0.05f);
    enterOptionsButtonName.color = new Color(0, 0, 0, 0);
    
    // Half the screen wide and half high, e.g. 640x360 on 1280x720. positionFromTop(1) starts it a
    // full parent height down, where it waits until EnterOptions moves it in.
    optionsPageBox = UISlice9.create(mainMenuToolkit, "Black Square.png", "Black Square.png",
                                       0, 0,
                                       Mathf.RoundToInt(Camera.main.pixelWidth * 3 / 6),
                                       Mathf.RoundToInt(Camera.main.pixelHeight * 2 / 4),
                                       4, 4, 4, 4);
    optionsPageBox.parentUIObject = page;
    optionsPageBox.positionFromTop(1);
    optionsPageBox.disabled = true;
    
    if (DEMO_VERSION)
    {
      // Centred horizontally, with its centre three quarters of the way down. For example, a 80x30
      // label on 1280x720 gets top 540 - 15 = 525 and left 640 - 40 = 600.
      demoText = textFont.addTextInstance("Demo", 0, 0, enterLevelAndEditorButtonNameWidthPercentage / enterLevelEditorAndLevelSelectMaxWidth);
      demoText.pixelsFromTopLeft( Mathf.RoundToInt(Camera.main.pixelHeight * 0.75f - demoText.height * 0.5f),
                                  Mathf.RoundToInt(Camera.main.pixelWidth * 0.5f - demoText.width * 0.5f) );
      demoText.color = new Color(0, 0, 0, 0);
    }
    
    // Height of 'Records' at scale 1, the reference for every options-page text scale. The base
    // target height is one twenty-eighth of the screen height, and most labels use 1.5 times it:
    // on an 840-high screen that is 30 px, so 45 px text.
    float maxOptionsButtonTextHeight = textFont.sizeForText("Records", 1).y;
    float optionsButtonTextHeight = Camera.main.pixelHeight / 28;
    
    // 'Records' is measured at the final scale so the button can be sized around it.
    Vector2 optionsButtonTextSize = textFont.sizeForText( "Records", ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight );
    
    // The button is the text width plus half a text height wide, and 1.5 text heights tall. For
    // example, text of 120x44 gives a 142x66 button.
    recordsButton = UISlice9.create(mainMenuToolkit, "Black Square.png", "Black Square.png",
                                      0, 0,
                                      Mathf.RoundToInt(optionsButtonTextSize.x + optionsButtonTextSize.y*0.5f),
                                      Mathf.RoundToInt(optionsButtonTextSize.y*1.5f),
                                      4, 4, 4, 4);
    recordsButton.parentUIObject = optionsPageBox;
    // Subtracting half the button size as a fraction of the box centres the button on the quarter
    // point. With a 640x360 box and a 142x66 button, the top fraction is 0.25 - 33/360 ≈ 0.158, so
    // the centre sits at 90 = 360/4. The other three buttons mirror this to the other corners.
    recordsButton.positionFromTopLeft( 0.25f - recordsButton.height * 0.5f / optionsPageBox.height,
                                       0.25f - recordsButton.width * 0.5f / optionsPageBox.width );
    recordsButton.onTouchDown += this.OnTouchDownEnterRecords;
    recordsButton.onTouchUp += this.OnTouchUpEnterRecords;
    
    recordsButtonText = textFont.addTextInstance("Records", 0, 0,
                                                   ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight);
    recordsButtonText.parentUIObject = recordsButton;
    recordsButtonText.positionCenter();
    // These texts start black at full alpha, unlike the main menu labels, because the whole main
    // options page is visible whenever the box is out.
    recordsButtonText.setColorForAllLetters(Color.black);
    recordsButtonText.depth = -1;
    
    // The same size variable is reused for each button and is re-measured from that button's own
    // word before the button is created.
    optionsButtonTextSize = textFont.sizeForText( "Settings", ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight );
    
    settingsButton = UISlice9.create(mainMenuToolkit, "Black Square.png", "Black Square.png",
                                       0, 0,
                                       Mathf.RoundToInt(optionsButtonTextSize.x + optionsButtonTextSize.y*0.5f),
                                       Mathf.RoundToInt(optionsButtonTextSize.y*1.5f),
                                       4, 4, 4, 4);
    settingsButton.parentUIObject = optionsPageBox;
    settingsButton.positionFromTopRight( 0.25f - settingsButton.height * 0.5f / optionsPageBox.height,
                                         0.25f - settingsButton.width * 0.5f / optionsPageBox.width );
    settingsButton.onTouchDown += this.OnTouchDownEnterSettings;
    settingsButton.onTouchUp += this.OnTouchUpEnterSettings;
    
    settingsButtonText = textFont.addTextInstance("Settings", 0, 0,
                                                    ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight);
    settingsButtonText.parentUIObject = settingsButton;
    settingsButtonText.positionCenter();
    settingsButtonText.setColorForAllLetters(Color.black);
    settingsButtonText.depth = -1;
    
    optionsButtonTextSize = textFont.sizeForText( "Credits", ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight );
    
    creditsButton = UISlice9.create(mainMenuToolkit, "Black Square.png", "Black Square.png",
                                      0, 0,
                                      Mathf.RoundToInt(optionsButtonTextSize.x + optionsButtonTextSize.y*0.5f),
                                      Mathf.RoundToInt(optionsButtonTextSize.y*1.5f),
                                      4, 4, 4, 4);
    creditsButton.parentUIObject = optionsPageBox;
    creditsButton.positionFromBottomLeft( 0.25f - creditsButton.height * 0.5f / optionsPageBox.height,
                                          0.25f - creditsButton.width * 0.5f / optionsPageBox.width );
    creditsButton.onTouchDown += this.OnTouchDownEnterCredits;
    creditsButton.onTouchUp += this.OnTouchUpEnterCredits;
    
    creditsButtonText = textFont.addTextInstance("Credits", 0, 0,
                                                   ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight);
    creditsButtonText.parentUIObject = creditsButton;
    creditsButtonText.positionCenter();
    creditsButtonText.setColorForAllLetters(Color.black);
    creditsButtonText.depth = -1;
    
    optionsButtonTextSize = textFont.sizeForText( "Extras", ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight );
    
    extrasButton = UISlice9.create(mainMenuToolkit, "Black Square.png", "Black Square.png",
                                   0, 0,
                                   Mathf.RoundToInt(optionsButtonTextSize.x + optionsButtonTextSize.y*0.5f),
                                   Mathf.RoundToInt(optionsButtonTextSize.y*1.5f),
                                   4, 4, 4, 4);
    extrasButton.parentUIObject = optionsPageBox;
    extrasButton.positionFromBottomRight( 0.25f - extrasButton.height * 0.5f / optionsPageBox.height,
                                          0.25f - extrasButton.width * 0.5f / optionsPageBox.width );
    extrasButton.onTouchDown += this.OnTouchDownEnterExtras;
    extrasButton.onTouchUp += this.OnTouchUpEnterExtras;
    
    extrasButtonText = textFont.addTextInstance("Extras", 0, 0,
                                                ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight);
    extrasButtonText.parentUIObject = extrasButton;
    extrasButtonText.positionCenter();
    extrasButtonText.setColorForAllLetters(Color.black);
    extrasButtonText.depth = -1;
    
    // Drawn at 0.8 times the base height, smaller than the buttons, and centred in the box.
    contactText = textFont.addTextInstance("Suggestions? Feedback? Bugs? Please feel free\nto contact me @ feedback@studio.example", 0, 0,
                                             optionsButtonTextHeight * 0.8f / maxOptionsButtonTextHeight);
    contactText.parentUIObject = optionsPageBox;
    contactText.positionCenter();
    contactText.setColorForAllLetters(Color.black);
    contactText.depth = -1;
    
    // Sized with the same rule as the four option buttons, from the word 'Back'.
    optionsButtonTextSize = textFont.sizeForText( "Back", ( optionsButtonTextHeight*1.5f ) / maxOptionsButtonTextHeight );
    
    neutral_BackButton = UISlice9.create( mainMenuToolkit, "Black Square.png", "Black Square.png",
                                          0, 0,
                                          Mathf.RoundToInt(optionsButtonTextSize.x + optionsButtonTextSize.y * 0.5f),
                                          Mathf.RoundToInt(optionsButtonTextSize.y * 1.5f),
                                          4, 4, 4, 4 );
    neutral_BackButton.parentUIObject = optionsPageBox;
    // Hidden and transparent until a sub-page fades it in. Its centre sits one eighth of the box
    // height above the bottom, e.g. 45 px for a 360-px box.
    neutral_BackButton.hidden = true;
    neutral_BackButton.color = new Color(1, 1, 1, 0);
    neutral_BackButton.pixelsFromBottom( Mathf.RoundToInt( optionsPageBox.height / 8 - neutral_BackButton.height * 0.5f ) );
    neutral_BackButton.onTouchDown += this.OnTouchDownBack;
    neutral_BackButton.onTouchUp += this.OnTouchUpBack;
    
    neutral_BackButtonText = textFont.addTextInstance( "Back", 0, 0,
                                                       ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight );
    neutral_BackButtonText.parentUIObject = neutral_BackButton;
    neutral_BackButtonText.positionCenter();
    neutral_BackButtonText.setColorForAllLetters( new Color(0, 0, 0, 0) );
    neutral_BackButtonText.hidden = true;
    neutral_BackButtonText.depth = -1;
    
    // The three records rows are centred at one, three and five eighths of the box height, i.e.
    // 45, 135 and 225 px in a 360-px box. The settings, credits and extras pages reuse the same
    // row positions.
    records_LevelsUnlockedText = textFont.addTextInstance("Levels Unlocked :: 50/??", 0, 0,
                                                            ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight);
    records_LevelsUnlockedText.parentUIObject = optionsPageBox;
    records_LevelsUnlockedText.pixelsFromTop( Mathf.RoundToInt(optionsPageBox.height / 8 - records_LevelsUnlockedText.height * 0.5f) );
    records_LevelsUnlockedText.setColorForAllLetters(new Color(0, 0, 0, 0));
    records_LevelsUnlockedText.hidden = true;
    records_LevelsUnlockedText.depth = -1;
    
    records_ActionTrophiesText = textFont.addTextInstance("Action Trophies :: 50/50", 0, 0,
                                                            ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight);
    records_ActionTrophiesText.parentUIObject = optionsPageBox;
    records_ActionTrophiesText.pixelsFromTop( Mathf.RoundToInt(optionsPageBox.height * 3 / 8 - records_ActionTrophiesText.height * 0.5f) );
    records_ActionTrophiesText.setColorForAllLetters(new Color(0, 0, 0, 0));
    records_ActionTrophiesText.hidden = true;
    records_ActionTrophiesText.depth = -1;
    
    records_TimeTrophiesText = textFont.addTextInstance("Time Trophies :: 50/50", 0, 0,
                                                          ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight);
    records_TimeTrophiesText.parentUIObject = optionsPageBox;
    records_TimeTrophiesText.pixelsFromTop( Mathf.RoundToInt(optionsPageBox.height * 5 / 8 - records_TimeTrophiesText.height * 0.5f) );
    records_TimeTrophiesText.setColorForAllLetters(new Color(0, 0, 0, 0));
    records_TimeTrophiesText.hidden = true;
    records_TimeTrophiesText.depth = -1;
    
    credits_CreatedByText = textFont.addTextInstance("Created by Bririlix", 0, 0,
                                                      ( optionsButtonTextHeight*1.5f ) / maxOptionsButtonTextHeight);
    credits_CreatedByText.parentUIObject = optionsPageBox;
    credits_CreatedByText.pixelsFromTop( Mathf.RoundToInt(optionsPageBox.height / 8 - credits_CreatedByText.height * 0.5f) );
    credits_CreatedByText.setColorForAllLetters(new Color(0, 0, 0, 0));
    credits_CreatedByText.hidden = true;
    credits_CreatedByText.depth = -1;
    
    
    // The two longer credit lines use the plain base height (factor 1) rather than 1.5 times it.
    credits_MusicByText = textFont.addTextInstance("Music by Drift (Song: Timeloop)\n(from drift.example)", 0, 0,
                                                   ( optionsButtonTextHeight * 1 ) / maxOptionsButtonTextHeight);
    credits_MusicByText.parentUIObject = optionsPageBox;
    credits_MusicByText.pixelsFromTop( Mathf.RoundToInt(optionsPageBox.height * 3 / 8 - credits_MusicByText.height * 0.5f) );
    credits_MusicByText.setColorForAllLetters(new Color(0, 0, 0, 0));
    credits_MusicByText.hidden = true;
    credits_MusicByText.depth = -1;
    
    credits_SoundEffectsFromText = textFont.addTextInstance("Sound Effects from freesound.org and freesfx.co.uk", 0, 0,
                                                              ( optionsButtonTextHeight ) / maxOptionsButtonTextHeight);
    credits_SoundEffectsFromText.parentUIObject = optionsPageBox;
    credits_SoundEffectsFromText.pixelsFromTop( Mathf.RoundToInt(optionsPageBox.height * 5 / 8 - credits_SoundEffectsFromText.height * 0.5f) );
    credits_SoundEffectsFromText.setColorForAllLetters(new Color(0, 0, 0, 0));
    credits_SoundEffectsFromText.hidden = true;
    credits_SoundEffectsFromText.depth = -1;
    
    settings_VolumeTitleText = textFont.addTextInstance("Volume", 0, 0,
                                                          ( optionsButtonTextHeight*1.5f ) / maxOptionsButtonTextHeight);
    settings_VolumeTitleText.parentUIObject = optionsPageBox;
    settings_VolumeTitleText.pixelsFromTop( Mathf.RoundToInt(optionsPageBox.height / 8 - records_LevelsUnlockedText.height * 0.5f) );
    settings_VolumeTitleText.setColorForAllLetters(new Color(0, 0, 0, 0));
    settings_VolumeTitleText.hidden = true;
    settings_VolumeTitleText.depth = -1;
    
    // The label reads the saved percentage, or 100 if none is saved, so it matches the slider
    // value set below.
    settings_BackgroundVolumeText = textFont.addTextInstance("Background :: " + PlayerPrefs.GetInt("BackgroundVolume", 100) + "%", 0, 0,
                                                             ( optionsButtonTextHeight ) / maxOptionsButtonTextHeight);
    settings_BackgroundVolumeText.parentUIObject = optionsPageBox;
    settings_BackgroundVolumeText.pixelsFromTopLeft( Mathf.RoundToInt(optionsPageBox.height * 3 / 8 - settings_BackgroundVolumeText.height * 0.5f),
                                                     Mathf.RoundToInt(optionsPageBox.width * 0.05f)  );
    settings_BackgroundVolumeText.setColorForAllLetters(new Color(0, 0, 0, 0));
    settings_BackgroundVolumeText.hidden = true;
    settings_BackgroundVolumeText.depth = -1;
    
    // The slider width is 90% of the box minus the label's width and one label height. The knob is
    // twice the track height.
    settings_BackgroundVolumeSlider = UISlider.create( mainMenuToolkit, "Circle Node.png", "Line.png",
                                                        0, 0, UISliderLayout.LeftToRight, 0, true );
    settings_BackgroundVolumeSlider.parentUIObject = optionsPageBox;
    settings_BackgroundVolumeSlider.setSize(optionsPageBox.width * 0.9f - settings_BackgroundVolumeText.width - settings_BackgroundVolumeText.height,
                                            settings_BackgroundVolumeText.height);
    settings_BackgroundVolumeSlider.GetKnob().setSize(settings_BackgroundVolumeSlider.height * 2, settings_BackgroundVolumeSlider.height * 2);
    settings_BackgroundVolumeSlider.GetKnob().color = new Color(0,0,0,0);
    settings_BackgroundVolumeSlider.GetKnob().hidden = true;
    // Knob constraints are refreshed after the slider and knob have been resized.
    settings_BackgroundVolumeSlider.updateSliderKnobConstraints();
    // The value is set to 1 and then to the saved fraction. A stored 65 gives 0.65, and the same
    // fraction goes to the music volume.
    settings_BackgroundVolumeSlider.value = 1;
    settings_BackgroundVolumeSlider.value = (float)PlayerPrefs.GetInt("BackgroundVolume", 100) / 100;
    backgroundMusicObject.audio.volume = (float)PlayerPrefs.GetInt("BackgroundVolume", 100) / 100;
    // Right-aligned with a 5% margin, mirroring the label's 5% left margin.
    settings_BackgroundVolumeSlider.pixelsFromTopRight( Mathf.RoundToInt(optionsPageBox.height * 3 / 8 - settings_BackgroundVolumeSlider.height * 0.5f),
                                                        Mathf.RoundToInt(optionsPageBox.width * 0.05f) );
    settings_BackgroundVolumeSlider.color = new Color(0,0,0,0);
    settings_BackgroundVolumeSlider.hidden = true;
    // Set continuous and allowed to keep tracking a touch dragged off it. onChange drives the
    // handler below.
    settings_BackgroundVolumeSlider.continuous = true;
    settings_BackgroundVolumeSlider.allowTouchContinueWhenMovedOff = true;
    settings_BackgroundVolumeSlider.onChange += this.OnSliderChangedBackgroundVolumeSlider;
    
    settings_EffectsVolumeText = textFont.addTextInstance("Effects :: " + PlayerPrefs.GetInt("EffectsVolume", 100) + "%", 0, 0,
                                                          ( optionsButtonTextHeight ) / maxOptionsButtonTextHeight);
    settings_EffectsVolumeText.parentUIObject = optionsPageBox;
    settings_EffectsVolumeText.pixelsFromTopLeft( Mathf.RoundToInt(optionsPageBox.height * 5 / 8 - settings_EffectsVolumeText.height * 0.5f),
                                                  Mathf.RoundToInt(optionsPageBox.width * 0.05f)  );
    settings_EffectsVolumeText.setColorForAllLetters(new Color(0, 0, 0, 0));
    settings_EffectsVolumeText.hidden = true;
    settings_EffectsVolumeText.depth = -1;
    
    settings_EffectsVolumeSlider = UISlider.create( mainMenuToolkit, "Circle Node.png", "Line.png",
                                                     0, 0, UISliderLayout.LeftToRight, 0, true );
    settings_EffectsVolumeSlider.parentUIObject = optionsPageBox;
    settings_EffectsVolumeSlider.setSize(optionsPageBox.width * 0.9f - settings_BackgroundVolumeText.width - settings_BackgroundVolumeText.height,
                                         settings_EffectsVolumeText.height);
    settings_EffectsVolumeSlider.GetKnob().setSize(settings_EffectsVolumeSlider.height * 2, settings_EffectsVolumeSlider.height * 2);
    settings_EffectsVolumeSlider.GetKnob().color = new Color(0,0,0,0);
    settings_EffectsVolumeSlider.GetKnob().hidden = true;
    settings_EffectsVolumeSlider.updateSliderKnobConstraints();
    settings_EffectsVolumeSlider.value = 1;
    settings_EffectsVolumeSlider.value = (float)PlayerPrefs.GetInt("EffectsVolume", 100) / 100;
    // The effects volume goes to SoundManager's static field as a 0 to 1 fraction, not as a
    // percentage.
    SoundManager.EFFECTS_VOLUME = (float)PlayerPrefs.GetInt("EffectsVolume", 100) / 100;
    settings_EffectsVolumeSlider.pixelsFromTopRight( Mathf.RoundToInt(optionsPageBox.height * 5 / 8 - settings_EffectsVolumeSlider.height * 0.5f),
                                                     Mathf.RoundToInt(optionsPageBox.width * 0.05f) );
    settings_EffectsVolumeSlider.color = new Color(0,0,0,0);
    settings_EffectsVolumeSlider.hidden = true;
    settings_EffectsVolumeSlider.continuous = true;
    settings_EffectsVolumeSlider.allowTouchContinueWhenMovedOff = true;
    settings_EffectsVolumeSlider.onChange += this.OnSliderChangedEffectsVolumeSlider;
    
    // The placeholder fixes the layout; FadeInExtrasPage rewrites the text from the current trophy
    // count.
    extras_NextUnlockAtText = textFont.addTextInstance("Next Unlock @ 100 Trophies", 0, 0,
                                                            ( optionsButtonTextHeight * 1.5f ) / maxOptionsButtonTextHeight);
    extras_NextUnlockAtText.parentUIObject = optionsPageBox;
    extras_NextUnlockAtText.pixelsFromTop( Mathf.RoundToInt(optionsPageBox.height * 1 / 8 - extras_NextUnlockAtText.height * 0.5f) );
    extras_NextUnlockAtText.setColorForAllLetters(new Color(0, 0, 0, 0));
    extras_NextUnlockAtText.hidden = true;
    extras_NextUnlockAtText.depth = -1;
    
    // Built with 'Magenta', the longest name in InversionColor. The arrows below are placed once
    // from this initial width, and later text changes don't move them.
    extras_ColorText = textFont.addTextInstance("Color :: Magenta", 0, 0,
                                                     ( optionsButtonTextHeight * 1.25f ) / maxOptionsButtonTextHeight);
    extras_ColorText.parentUIObject = optionsPageBox;
    extras_ColorText.pixelsFromTop( Mathf.RoundToInt(optionsPageBox.height * 3 / 8 - extras_ColorText.height * 0.5f) );
    extras_ColorText.setColorForAllLetters(new Color(0, 0, 0, 0));
    extras_ColorText.hidden = true;
    extras_ColorText.depth = -1;
    
    // Square arrows, 1.5/8 of the box height on each side, e.g. 68 px for a 360-px box.
    extras_ColorLeftButton = UISlice9.create( mainMenuToolkit, "Left Button.png", "Left Button.png",
                                              0, 0,
                                              Mathf.RoundToInt(optionsPageBox.height * 1.5f / 8f), Mathf.RoundToInt(optionsPageBox.height * 1.5f / 8f),
                                              4, 4, 4, 4 );
    extras_ColorLeftButton.parentUIObject = optionsPageBox;
    extras_ColorLeftButton.hidden = true;
    extras_ColorLeftButton.color = new Color(0,0,0,0);
    // The right margin is half the box width plus half the label width plus one label height. This
    // leaves a gap of one label height left of the label. With a 640-wide box and a 200x30 label,
    // the margin is 450, so the arrow ends at x 190 while the label starts at 220.
    extras_ColorLeftButton.pixelsFromTopRight( Mathf.RoundToInt(optionsPageBox.height * 3 / 8 - extras_ColorLeftButton.height * 0.5f),
                                               Mathf.RoundToInt(optionsPageBox.width * 0.5f + extras_ColorText.width * 0.5f + extras_ColorText.height) );
    extras_ColorLeftButton.onTouchDown += this.OnTouchDownColorLeftButton;
    extras_ColorLeftButton.onTouchUp += this.OnTouchUpColorLeftButton;
    
    extras_ColorRightButton = UISlice9.create( mainMenuToolkit, "Right Button.png", "Right Button.png",
                                               0, 0,
                                               Mathf.RoundToInt(optionsPageBox.height * 1.5f / 8f), Mathf.RoundToInt(optionsPageBox.height * 1.5f / 8f),
                                               4, 4, 4, 4 );
    extras_ColorRightButton.parentUIObject = optionsPageBox;
    extras_ColorRightButton.hidden = true;
    extras_ColorRightButton.color = new Color(0,0,0,0);
    // Mirror of the left arrow, measured from the box's left edge.
    extras_ColorRightButton.pixelsFromTopLeft( Mathf.RoundToInt(optionsPageBox.height * 3 / 8 - extras_ColorRightButton.height * 0.5f),
                                               Mathf.RoundToInt(optionsPageBox.width * 0.5f + extras_ColorText.width * 0.5f + extras_ColorText.height) );
    extras_ColorRightButton.onTouchDown += this.OnTouchDownColorRightButton;
    extras_ColorRightButton.onTouchUp += this.OnTouchUpColorRightButton;
    
    // The toggle is sized from 'Unvert Color' and is not resized when its label switches to
    // 'Invert Color'.
    optionsButtonTextSize = textFont.sizeForText( "Unvert Color", ( optionsButtonTextHeight*1.25f ) / maxOptionsButtonTextHeight );
    
    extras_InversionToggle = UISlice9.create( mainMenuToolkit, "Black Square.png", "Black Square.png",
                                              0, 0,
                                              Mathf.RoundToInt(optionsButtonTextSize.x + optionsButtonTextSize.y * 0.5f),
                                              Mathf.RoundToInt(optionsButtonTextSize.y * 1.5f),
                                              4, 4, 4, 4 );
    extras_InversionToggle.parentUIObject = optionsPageBox;
    extras_InversionToggle.hidden = true;
    extras_InversionToggle.color = new Color(1, 1, 1, 0);
    extras_InversionToggle.pixelsFromTop( Mathf.RoundToInt( optionsPageBox.height * 5 / 8 - extras_InversionToggle.height * 0.5f ) );
    extras_InversionToggle.onTouchDown += this.OnTouchDownInversionToggle;
    extras_InversionToggle.onTouchUp += this.OnTouchUpInversionToggle;
    
    extras_InversionText = textFont.addTextInstance("Invert Color", 0, 0,
                                                  ( optionsButtonTextHeight * 1.25f ) / maxOptionsButtonTextHeight);
    extras_InversionText.parentUIObject = extras_InversionToggle;
    extras_InversionText.positionCenter();
    extras_InversionText.setColorForAllLetters(new Color(0, 0, 0, 0));
    extras_InversionText.hidden = true;
    extras_InversionText.depth = -1;
    
    // Brings the menu in after a 1.5 s delay and re-enables the toolkit layer disabled above.
    SlideInMainMenu(1.5f);
  }
  
  /// <summary>
  /// Static entry point used by Awake and by other screens. It enables the layer, builds a
  /// background level and slides the three buttons to their places after the given delay. The icons
  /// then fade in 0.5 s after the slide starts and the labels 3 s after, so they appear in that
  /// order.
  /// </summary>
  public static void SlideInMainMenu(float delay)
  {
    if (instance != null)
    {
      mainMenuToolkit.enabled = true;
      mainMenuToolkit.renderer.enabled = true;
      // Loads the internal level 'Circuit' and constructs it. SlideOutMainMenu removes it with
      // LevelConstructor.ClearLevel.
      Level demo = LevelReaderAndWriter.ReadLevelFromInternalFile("Circuit");
      LevelConstructor.LoadLevel(demo);
      LevelConstructor.ConstructLevel();
      
      if (DEMO_VERSION)
       instance.demoText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, 4);
      
      // Checked on every slide-in, so unlocking level (3, 0) elsewhere unlocks the editor the next
      // time the menu appears. The flag stops the swap from repeating.
      if (!instance.levelEditorUnlocked && LevelSelectorUI.IsLevelUnlocked(3, 0))
      {
        instance.levelEditorUnlocked = true;
        instance.enterLevelEditorButtonIcon.setSpriteImage("Editor Paintbrush.png");
        instance.enterLevelEditorButtonName.text = "Level\nEditor";
      }
      
      instance.inMainMenu = true;
      
      // Level Select slides to the right edge, at x = parent width minus its width (1067 on a 1280
      // screen with a 213-px button). Level Editor slides to x 0 and Options to y 0, at an x equal
      // to its own height.
      instance.enterLevelSelectButton.positionTo(1, new Vector3(instance.enterLevelSelectButton.parentUIObject.width - instance.enterLevelSelectButton.width, 0),
                                                   Easing.Exponential.easeOut, delay);
      instance.enterLevelEditorButton.positionTo(1, new Vector3(0,0),
                                                   Easing.Exponential.easeOut, delay);
      instance.enterOptionsButton.positionTo(1, new Vector3(instance.enterOptionsButton.height,0),
                                             Easing.Exponential.easeOut, delay);
      
      instance.enterLevelSelectButtonIcon.alphaTo(1, 1, Easing.Linear.easeInOut, delay + 0.5f);
      instance.enterLevelEditorButtonIcon.alphaTo(1, 1, Easing.Linear.easeInOut, delay + 0.5f);
      instance.enterOptionsButtonIcon.alphaTo(1, 1, Easing.Linear.easeInOut, delay + 0.5f);
      
      instance.enterLevelSelectButtonName.alphaTo(1, 1, Easing.Linear.easeInOut, delay + 3);
      instance.enterLevelEditorButtonName.alphaTo(1, 1, Easing.Linear.easeInOut, delay + 3);
      instance.enterOptionsButtonName.alphaTo(1, 1, Easing.Linear.easeInOut, delay + 3);
    }
  }
  
  /// <summary>
  /// Reports whether the main menu is up, and false when no instance exists yet.
  /// </summary>
  public static bool GetIsInMenu()
  {
    if (instance != null)
    {
      return instance.inMainMenu;
    }
    
    return false;
  }
  
  /// <summary>
  /// Exits options first, so the box and any open sub-page are put away too. The layer is disabled
  /// only when the 0.5 s level-select slide finishes, so the outgoing tweens stay visible until
  /// then.
  /// </summary>
  public static void SlideOutMainMenu()
  {
    if (instance != null)
    {
      if (instance.inOptions)
      {
        instance.ExitOptions();
      }
      if (DEMO_VERSION)
        instance.demoText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0);
      
      LevelConstructor.ClearLevel();
      
      // Cleared before the tweens start, so the main buttons stop reacting to touches at once.
      instance.inMainMenu = false;
      
      instance.enterLevelSelectButton.positionTo(0.5f, new Vector3(instance.enterLevelSelectButton.parentUIObject.width, 0),
                                                 Easing.Exponential.easeIn, 0).onComplete = () => { mainMenuToolkit.enabled = false;
                                                                                                    mainMenuToolkit.renderer.enabled = false; };
      instance.enterLevelEditorButton.positionTo(0.5f, new Vector3(-instance.enterLevelEditorButton.width,0),
                                                 Easing.Exponential.easeIn, 0);
      instance.enterOptionsButton.positionTo(0.5f, new Vector3(instance.enterOptionsButton.height,instance.enterOptionsButton.height),
                                             Easing.Exponential.easeIn, 0);
      
      instance.enterLevelSelectButtonIcon.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0);
      instance.enterLevelEditorButtonIcon.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0);
      instance.enterOptionsButtonIcon.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0);
      
      instance.enterLevelSelectButtonName.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0);
      instance.enterLevelEditorButtonName.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0);
      instance.enterOptionsButtonName.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0);
    }
  }
  
  /// <summary>
  /// Reacts only while the main menu is up. It inverts the button to a black centre with a white
  /// icon and label, but keeps each current alpha so a press during a fade doesn't jump to full
  /// opacity.
  /// </summary>
  public void OnTouchDownEnterLevelSelect(UISlice9 sender)
  {
    if (inMainMenu)
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickDownClip );
      enterLevelSelectButton.SetCenterColor( Color.black );
      enterLevelSelectButtonIcon.color = new Color(1, 1, 1, enterLevelSelectButtonIcon.color.a);
      enterLevelSelectButtonName.color = new Color(1, 1, 1, enterLevelSelectButtonName.color.a);
    }
  }
  
  /// <summary>
  /// Restores the colours on every release, then acts only on a hit.
  /// </summary>
  public void OnTouchUpEnterLevelSelect(UISlice9 sender)
  {
    if (inMainMenu)
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickUpClip );
      enterLevelSelectButton.SetCenterColor( Color.white );
      enterLevelSelectButtonIcon.color = new Color(0, 0, 0, enterLevelSelectButtonIcon.color.a);
      enterLevelSelectButtonName.color = new Color(0, 0, 0, enterLevelSelectButtonName.color.a);
      Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
      // Treats TouchManager's position as if x spanned 0 to 150 and y 0 to 100, with y flipped. On
      // a 1280x720 screen, (75, 25) becomes (640, 540). The same conversion is repeated in every
      // touch-up handler below.
      touchPos = new Vector2( touchPos.x / 150 * Camera.main.pixelWidth, ( 100 - touchPos.y ) / 100 * Camera.main.pixelHeight );
      // The button acts only if the finger is released over it, so sliding off the button cancels
      // the press.
      if (sender.hitTest( touchPos ))
      {
        MainMenuUI.SlideOutMainMenu();
        // The level selector is given 0.5, the same length as the slide-out tweens started just
        // before.
        LevelSelectorUI.SlideInPage(0, 0.5f);
      }
    }
  }
  
  /// <summary>
  /// Same press feedback as the Level Select button, gated on inMainMenu.
  /// </summary>
  public void OnTouchDownEnterLevelEditor(UISlice9 sender)
  {
    if (inMainMenu)
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickDownClip );
      enterLevelEditorButton.SetCenterColor( Color.black );
      enterLevelEditorButtonIcon.color = new Color(1, 1, 1, enterLevelEditorButtonIcon.color.a);
      enterLevelEditorButtonName.color = new Color(1, 1, 1, enterLevelEditorButtonName.color.a);
    }
  }
  
  public void OnTouchUpEnterLevelEditor(UISlice9 sender)
  {
    if (inMainMenu)
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickUpClip );
      enterLevelEditorButton.SetCenterColor( Color.white );
      enterLevelEditorButtonIcon.color = new Color(0, 0, 0, enterLevelEditorButtonIcon.color.a);
      enterLevelEditorButtonName.color = new Color(0, 0, 0, enterLevelEditorButtonName.color.a);
      Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
      touchPos = new Vector2( touchPos.x / 150 * Camera.main.pixelWidth, ( 100 - touchPos.y ) / 100 * Camera.main.pixelHeight );
      if (sender.hitTest( touchPos ))
      {
        // A locked editor shows a toast and leaves the menu in place.
        if (levelEditorUnlocked)
        {
          MainMenuUI.SlideOutMainMenu();
          LevelEditorUI.SlideInLevelEditor(0.5f);
        }
        else
        {
          ToastUI.AddToast( "This feature is not yet unlocked.", "level editor not unlocked", 3f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal );
        }
      }
    }
  }
  
  /// <summary>
  /// Same press feedback, for the options bar.
  /// </summary>
  public void OnTouchDownEnterOptions(UISlice9 sender)
  {
    if (inMainMenu)
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickDownClip );
      enterOptionsButton.SetCenterColor( Color.black );
      enterOptionsButtonIcon.color = new Color(1, 1, 1, enterOptionsButtonIcon.color.a);
      enterOptionsButtonName.color = new Color(1, 1, 1, enterOptionsButtonName.color.a);
    }
  }
  
  public void OnTouchUpEnterOptions(UISlice9 sender)
  {
    if (inMainMenu)
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickUpClip );
      enterOptionsButton.SetCenterColor( Color.white );
      enterOptionsButtonIcon.color = new Color(0, 0, 0, enterOptionsButtonIcon.color.a);
      enterOptionsButtonName.color = new Color(0, 0, 0, enterOptionsButtonName.color.a);
      Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
      touchPos = new Vector2( touchPos.x / 150 * Camera.main.pixelWidth, ( 100 - touchPos.y ) / 100 * Camera.main.pixelHeight );
      if (sender.hitTest( touchPos ))
      {
        // The same button both opens and closes the options box, depending on inOptions.
        if (inOptions)
        {
          ExitOptions();
        }
        else
        {
          EnterOptions();
        }
      }
    }
  }
  
  /// <summary>
  /// Back reacts only while the options box is out and one of the sub-pages is open.
  /// </summary>
  public void OnTouchDownBack(UISlice9 sender)
  {
    if (inOptions && (inSettings || inRecords || inCredits || inExtras))
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickDownClip );
      neutral_BackButton.SetCenterColor( Color.black );
      neutral_BackButtonText.setColorForAllLetters( Color.white );
    }
  }
  
  public void OnTouchUpBack(UISlice9 sender)
  {
    if (inOptions && (inSettings || inRecords || inCredits || inExtras))
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickUpClip );
      neutral_BackButton.SetCenterColor( Color.white );
      neutral_BackButtonText.setColorForAllLetters( Color.black );
      Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
      touchPos = new Vector2( touchPos.x / 150 * Camera.main.pixelWidth, ( 100 - touchPos.y ) / 100 * Camera.main.pixelHeight );
      if (sender.hitTest( touchPos ))
      {
        // Each open sub-page is faded out, then the main options page fades in after 0.5 s. That
        // is the same length as the fade-outs, so the two sets don't overlap.
        if (inRecords)
          FadeOutRecordsPage();
        if (inCredits)
          FadeOutCreditsPage();
        if (inSettings)
          FadeOutSettingsPage();
        if (inExtras)
          FadeOutExtrasPage();
        
        FadeInMainOptionsPage(0.5f);
      }
    }
  }
  
  /// <summary>
  /// The four option buttons react only while the box is out and no sub-page is open, so they
  /// ignore touches while a sub-page covers them.
  /// </summary>
  public void OnTouchDownEnterRecords(UISlice9 sender)
  {
    if (inOptions && !(inSettings || inRecords || inCredits || inExtras))
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickDownClip );
      recordsButton.SetCenterColor( Color.black );
      recordsButtonText.setColorForAllLetters( Color.white );
    }
  }
  
  public void OnTouchUpEnterRecords(UISlice9 sender)
  {
    if (inOptions && !(inSettings || inRecords || inCredits || inExtras))
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickUpClip );
      recordsButton.SetCenterColor( Color.white );
      recordsButtonText.setColorForAllLetters( Color.black );
      Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
      touchPos = new Vector2( touchPos.x / 150 * Camera.main.pixelWidth, ( 100 - touchPos.y ) / 100 * Camera.main.pixelHeight );
      if (sender.hitTest( touchPos ))
      {
        // The main page fades out over 0.5 s and the sub-page fades in after 0.5 s, the same
        // hand-off used by Back.
        FadeOutMainOptionsPage();
        FadeInRecordsPage(0.5f);
      }
    }
  }
  
  public void OnTouchDownEnterCredits(UISlice9 sender)
  {
    if (inOptions && !(inSettings || inRecords || inCredits || inExtras))
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickDownClip );
      creditsButton.SetCenterColor( Color.black );
      creditsButtonText.setColorForAllLetters( Color.white );
    }
  }
  
  /// <summary>
  /// Same gate and hand-off as Records, opening the credits page.
  /// </summary>
  public void OnTouchUpEnterCredits(UISlice9 sender)
  {
    if (inOptions && !(inSettings || inRecords || inCredits || inExtras))
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickUpClip );
      creditsButton.SetCenterColor( Color.white );
      creditsButtonText.setColorForAllLetters( Color.black );
      Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
      touchPos = new Vector2( touchPos.x / 150 * Camera.main.pixelWidth, ( 100 - touchPos.y ) / 100 * Camera.main.pixelHeight );
      if (sender.hitTest( touchPos ))
      {
        FadeOutMainOptionsPage();
        FadeInCreditsPage(0.5f);
      }
    }
  }
  
  public void OnTouchDownEnterSettings(UISlice9 sender)
  {
    if (inOptions && !(inSettings || inRecords || inCredits || inExtras))
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickDownClip );
      settingsButton.SetCenterColor( Color.black );
      settingsButtonText.setColorForAllLetters( Color.white );
    }
  }
  
  /// <summary>
  /// Same gate and hand-off, opening the settings page.
  /// </summary>
  public void OnTouchUpEnterSettings(UISlice9 sender)
  {
    if (inOptions && !(inSettings || inRecords || inCredits || inExtras))
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickUpClip );
      settingsButton.SetCenterColor( Color.white );
      settingsButtonText.setColorForAllLetters( Color.black );
      Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
      touchPos = new Vector2( touchPos.x / 150 * Camera.main.pixelWidth, ( 100 - touchPos.y ) / 100 * Camera.main.pixelHeight );
      if (sender.hitTest( touchPos ))
      {
        FadeOutMainOptionsPage();
        FadeInSettingsPage(0.5f);
      }
    }
  }
  
  public void OnTouchDownEnterExtras(UISlice9 sender)
  {
    if (inOptions && !(inSettings || inRecords || inCredits || inExtras))
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickDownClip );
      extrasButton.SetCenterColor( Color.black );
      extrasButtonText.setColorForAllLetters( Color.white );
    }
  }
  
  /// <summary>
  /// Same gate and hand-off, opening the extras page.
  /// </summary>
  public void OnTouchUpEnterExtras(UISlice9 sender)
  {
    if (inOptions && !(inSettings || inRecords || inCredits || inExtras))
    {
      SoundManager.PlayDumbSound( SoundManager.doubleClickUpClip );
      extrasButton.SetCenterColor( Color.white );
      extrasButtonText.setColorForAllLetters( Color.black );
      Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
      touchPos = new Vector2( touchPos.x / 150 * Camera.main.pixelWidth, ( 100 - touchPos.y ) / 100 * Camera.main.pixelHeight );
      if (sender.hitTest( touchPos ))
      {
        FadeOutMainOptionsPage();
        FadeInExtrasPage(0.5f);
      }
    }
  }
  
  /// <summary>
  /// Writes the value back to the slider, then shows and saves the truncated percentage. The music
  /// plays at the exact value, so 0.756 shows and stores 75 but plays at 0.756, and the next launch
  /// restores 0.75.
  /// </summary>
  public void OnSliderChangedBackgroundVolumeSlider(UISlider sender, float newVal)
  {
    sender.value = newVal;
    int percentVal = (int)(newVal*100);
    settings_BackgroundVolumeText.text = "Background :: " + percentVal + "%";
    PlayerPrefs.SetInt("BackgroundVolume", percentVal);
    backgroundMusicObject.audio.volume = newVal;
  }
  
  /// <summary>
  /// Same flow as the background slider, but the exact value goes to SoundManager.EFFECTS_VOLUME.
  /// </summary>
  public void OnSliderChangedEffectsVolumeSlider(UISlider sender, float newVal)
  {
    sender.value = newVal;
    int percentVal = (int)(newVal*100);
    settings_EffectsVolumeText.text = "Effects :: " + percentVal + "%";
    PlayerPrefs.SetInt("EffectsVolume", percentVal);
    SoundManager.EFFECTS_VOLUME = newVal;
  }
  
  /// <summary>
  /// While pressed, the arrow shows its inverted image; touch up puts the normal one back.
  /// </summary>
  public void OnTouchDownColorLeftButton(UISlice9 sender)
  {
    extras_ColorLeftButton.setSpriteImage("Left Button Inverted.png");
    SoundManager.PlayDumbSound( SoundManager.doubleClickDownClip );
  }
  
  public void OnTouchUpColorLeftButton(UISlice9 sender)
  {
    extras_ColorLeftButton.setSpriteImage("Left Button.png");
    SoundManager.PlayDumbSound( SoundManager.doubleClickUpClip  );
    Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
    touchPos = new Vector2( touchPos.x / 150 * Camera.main.pixelWidth, ( 100 - touchPos.y ) / 100 * Camera.main.pixelHeight );
    if (sender.hitTest( touchPos ))
    {
      // The colour range comes from the combined action and time trophy count.
      int numTrophies = LevelSelectorUI.GetNumActionTrophies() + LevelSelectorUI.GetNumTimeTrophies();
      // From White the left arrow wraps to the highest unlocked colour, index trophies / 20: 45
      // trophies give 2, which is Blue. From any other colour it steps one index down, so Yellow
      // goes to White.
      if (currentInversionColor == InversionColor.White)
      {
        currentInversionColor = (InversionColor)(numTrophies / 20);
      }
      else
      {
        currentInversionColor = (InversionColor)((int)currentInversionColor - 1);
      }
      // SetInversionColor also saves the new index, and the label is updated with the enum name.
      SetInversionColor(currentInversionColor);
      extras_ColorText.text = "Color :: " + currentInversionColor.ToString();
    }
  }
  
  public void OnTouchDownColorRightButton(UISlice9 sender)
  {
    extras_ColorRightButton.setSpriteImage("Right Button Inverted.png");
    SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
  }
  
  public void OnTouchUpColorRightButton(UISlice9 sender)
  {
    extras_ColorRightButton.setSpriteImage("Right Button.png");
    SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
    Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
    touchPos = new Vector2(touchPos.x / 150 * Camera.main.pixelWidth, (100 - touchPos.y) / 100 * Camera.main.pixelHeight);
    if (sender.hitTest(touchPos))
    {
      int numTrophies = LevelSelectorUI.GetNumActionTrophies() + LevelSelectorUI.GetNumTimeTrophies();
      // Steps up unless the next index would pass trophies / 20, in which case it wraps to White.
      // With 45 trophies the cap is 2, so Yellow goes to Blue and Blue goes to White.
      if (((int)currentInversionColor + 1) > (numTrophies / 20))
      {
        currentInversionColor = InversionColor.White;
      }
      else
      {
        currentInversionColor = (InversionColor)((int)currentInversionColor + 1);
      }
      SetInversionColor(currentInversionColor);
      extras_ColorText.text = "Color :: " + currentInversionColor.ToString();
    }
  }
  
  /// <summary>
  /// Press feedback for the inversion toggle: black centre and white text.
  /// </summary>
  public void OnTouchDownInversionToggle(UISlice9 sender)
  {
    SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
    extras_InversionToggle.SetCenterColor(Color.black);
    extras_InversionText.setColorForAllLetters(Color.white);
  }
  
  public void OnTouchUpInversionToggle(UISlice9 sender)
  {
    SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
    extras_InversionToggle.SetCenterColor(Color.white);
    extras_InversionText.setColorForAllLetters(Color.black);
    Vector2 touchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
    touchPos = new Vector2( touchPos.x / 150 * Camera.main.pixelWidth, ( 100 - touchPos.y ) / 100 * Camera.main.pixelHeight );
    if (sender.hitTest( touchPos ))
    {
      // The flag is flipped first, so SetInvertMask and the branch below both see the new state.
      isInverted = !isInverted;
      SetInvertMask(isInverted);
      if (isInverted)
      {
        extras_InversionText.text = "Unvert Color";
        int numTrophies = LevelSelectorUI.GetNumActionTrophies() + LevelSelectorUI.GetNumTimeTrophies();
        // The arrows need at least 20 trophies, because 20 / 20 = 1 is the first colour after
        // White. The colour label shows either way.
        if (numTrophies >= 20)
        {
          extras_ColorLeftButton.hidden = false;
          extras_ColorLeftButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, 0);
          
          extras_ColorRightButton.hidden = false;
          extras_ColorRightButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, 0);
        }
        
        extras_ColorText.hidden = false;
        extras_ColorText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, 0);
      }
      else
      {
        extras_InversionText.text = "Invert Color";
        // Turning inversion off fades out all three colour controls and hides each one when its
        // fade ends.
        extras_ColorLeftButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => {extras_ColorLeftButton.hidden = true; };
        extras_ColorText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => {extras_ColorText.hidden = true; };
        extras_ColorRightButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => {extras_ColorRightButton.hidden = true; };
      }
    }
  }
  
  /// <summary>
  /// Slides the box to 1.5/6 of the width and 1.5/4 of the height down, which centres it
  /// horizontally. On 1280x720 it lands at (320, -270) and spans 270 to 630 px down, below the
  /// options bar.
  /// </summary>
  public void EnterOptions()
  {
    inOptions = true;
    
    optionsPageBox.positionTo(0.5f, new Vector3(Camera.main.pixelWidth * 1.5f / 6, -Camera.main.pixelHeight * 1.5f / 4),
                              Easing.Exponential.easeOut, 0);
  }
  
  /// <summary>
  /// Clears inOptions first, so the option and Back handlers stop responding at once. Any open
  /// sub-page is faded out and the main options page faded back in, so the next EnterOptions shows
  /// the main page. The box then slides to y = minus the screen height.
  /// </summary>
  public void ExitOptions()
  {
    inOptions = false;
    
    if (inRecords)
    {
      FadeOutRecordsPage();
      FadeInMainOptionsPage(0.5f);
    }
    if (inCredits)
    {
      FadeOutCreditsPage();
      FadeInMainOptionsPage(0.5f);
    }
    if (inSettings)
    {
      FadeOutSettingsPage();
      FadeInMainOptionsPage(0.5f);
    }
    if (inExtras)
    {
      FadeOutExtrasPage();
      FadeInMainOptionsPage(0.5f);
    }
    
    optionsPageBox.positionTo(0.5f, new Vector3(Camera.main.pixelWidth * 1.5f / 6, -Camera.main.pixelHeight),
                              Easing.Exponential.easeIn, 0);
  }
  
  /// <summary>
  /// Each element is hidden only after its 0.5 s fade ends. No flag changes here; the FadeIn method
  /// the caller runs next sets the sub-page flag.
  /// </summary>
  public void FadeOutMainOptionsPage()
  {
    recordsButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { recordsButton.hidden = true; };
    recordsButtonText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { recordsButtonText.hidden = true; };
    settingsButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { settingsButton.hidden = true; };
    settingsButtonText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { settingsButtonText.hidden = true; };
    creditsButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { creditsButton.hidden = true; };
    creditsButtonText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { creditsButtonText.hidden = true; };
    extrasButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { extrasButton.hidden = true; };
    extrasButtonText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { extrasButtonText.hidden = true; };
    
    // The contact line leaves with the buttons, since it shares their page.
    contactText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { contactText.hidden = true; };
  }
  
  /// <summary>
  /// Each element is unhidden before it fades, so the fade is visible. The delay lets a sub-page
  /// finish fading out first.
  /// </summary>
  public void FadeInMainOptionsPage(float delay)
  {
    recordsButton.hidden = false;
    recordsButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    recordsButtonText.hidden = false;
    recordsButtonText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    settingsButton.hidden = false;
    settingsButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    settingsButtonText.hidden = false;
    settingsButtonText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    creditsButton.hidden = false;
    creditsButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    creditsButtonText.hidden = false;
    creditsButtonText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    extrasButton.hidden = false;
    extrasButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    extrasButtonText.hidden = false;
    extrasButtonText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    
    contactText.hidden = false;
    contactText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
  }
  
  /// <summary>
  /// inRecords is cleared immediately rather than when the fades end, so the option buttons respond
  /// again straight away.
  /// </summary>
  public void FadeOutRecordsPage()
  {
    inRecords = false;
    
    records_LevelsUnlockedText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { records_LevelsUnlockedText.hidden = true; };
    records_ActionTrophiesText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { records_ActionTrophiesText.hidden = true; };
    records_TimeTrophiesText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { records_TimeTrophiesText.hidden = true; };
    
    neutral_BackButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { neutral_BackButton.hidden = true; };
    neutral_BackButtonText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { neutral_BackButtonText.hidden = true; };
  }
  
  /// <summary>
  /// Counts are read fresh on every open. Until level (3, 0) is unlocked, the level total shows
  /// '??' and each trophy total equals the levels unlocked, so 12 levels and 7 trophies read
  /// 'Action Trophies :: 7/12'. Once it is unlocked, every total reads 64.
  /// </summary>
  public void FadeInRecordsPage(float delay)
  {
    inRecords = true;
    
    bool allLevelsUnlocked = LevelSelectorUI.IsLevelUnlocked(3, 0);
    int numLevelsUnlocked = LevelSelectorUI.GetNumLevelsUnlocked();
    int numActionTrophies = LevelSelectorUI.GetNumActionTrophies();
    int numTimeTrophies = LevelSelectorUI.GetNumTimeTrophies();
    
    records_LevelsUnlockedText.hidden = false;
    records_LevelsUnlockedText.text = "Levels Unlocked :: " + numLevelsUnlocked + "/" + ( allLevelsUnlocked ? "64" : "??" );
    records_LevelsUnlockedText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    
    records_ActionTrophiesText.hidden = false;
    records_ActionTrophiesText.text = "Action Trophies :: " + numActionTrophies + "/" + ( allLevelsUnlocked ? "64" : numLevelsUnlocked.ToString() );
    records_ActionTrophiesText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    
    records_TimeTrophiesText.hidden = false;
    records_TimeTrophiesText.text = "Time Trophies :: " + numTimeTrophies + "/" + ( allLevelsUnlocked ? "64" : numLevelsUnlocked.ToString() );
    records_TimeTrophiesText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    
    neutral_BackButton.hidden = false;
    neutral_BackButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    neutral_BackButtonText.hidden = false;
    neutral_BackButtonText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
  }
  
  /// <summary>
  /// Clears inCredits at once and fades the credit lines and the shared Back button out.
  /// </summary>
  public void FadeOutCreditsPage()
  {
    inCredits = false;
    
    credits_CreatedByText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { credits_CreatedByText.hidden = true; };
    credits_MusicByText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { credits_MusicByText.hidden = true; };
    credits_SoundEffectsFromText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { credits_SoundEffectsFromText.hidden = true; };
    
    neutral_BackButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { neutral_BackButton.hidden = true; };
    neutral_BackButtonText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { neutral_BackButtonText.hidden = true; };
  }
  
  /// <summary>
  /// The credit texts never change; only the flag and visibility do.
  /// </summary>
  public void FadeInCreditsPage(float delay)
  {
    inCredits = true;
    
    credits_CreatedByText.hidden = false;
    credits_CreatedByText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    credits_MusicByText.hidden = false;
    credits_MusicByText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    credits_SoundEffectsFromText.hidden = false;
    credits_SoundEffectsFromText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    
    neutral_BackButton.hidden = false;
    neutral_BackButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    neutral_BackButtonText.hidden = false;
    neutral_BackButtonText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
  }
  
  /// <summary>
  /// The slider knobs are separate sprites, so each one is faded and hidden on its own, alongside
  /// its track.
  /// </summary>
  public void FadeOutSettingsPage()
  {
    inSettings = false;
    
    settings_VolumeTitleText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { settings_VolumeTitleText.hidden = true; };
    settings_BackgroundVolumeText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { settings_BackgroundVolumeText.hidden = true; };
    settings_BackgroundVolumeSlider.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { settings_BackgroundVolumeSlider.hidden = true; };
    settings_BackgroundVolumeSlider.GetKnob().alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { settings_BackgroundVolumeSlider.GetKnob().hidden = true; };
    settings_EffectsVolumeText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { settings_EffectsVolumeText.hidden = true; };
    settings_EffectsVolumeSlider.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { settings_EffectsVolumeSlider.hidden = true; };
    settings_EffectsVolumeSlider.GetKnob().alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { settings_EffectsVolumeSlider.GetKnob().hidden = true; };
    
    neutral_BackButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { neutral_BackButton.hidden = true; };
    neutral_BackButtonText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { neutral_BackButtonText.hidden = true; };
  }
  
  /// <summary>
  /// The labels keep whatever percentage the slider handlers last wrote, so no refresh is needed
  /// here.
  /// </summary>
  public void FadeInSettingsPage(float delay)
  {
    inSettings = true;
    
    settings_VolumeTitleText.hidden = false;
    settings_VolumeTitleText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    settings_BackgroundVolumeText.hidden = false;
    settings_BackgroundVolumeText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    settings_BackgroundVolumeSlider.hidden = false;
    settings_BackgroundVolumeSlider.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    settings_BackgroundVolumeSlider.GetKnob().hidden = false;
    settings_BackgroundVolumeSlider.GetKnob().alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    settings_EffectsVolumeText.hidden = false;
    settings_EffectsVolumeText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    settings_EffectsVolumeSlider.hidden = false;
    settings_EffectsVolumeSlider.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    settings_EffectsVolumeSlider.GetKnob().hidden = false;
    settings_EffectsVolumeSlider.GetKnob().alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    
    neutral_BackButton.hidden = false;
    neutral_BackButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    neutral_BackButtonText.hidden = false;
    neutral_BackButtonText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
  }
  
  /// <summary>
  /// Fades every extras element, including any that FadeInExtrasPage left hidden, and hides each
  /// one when its fade ends.
  /// </summary>
  public void FadeOutExtrasPage()
  {
    inExtras = false;
    
    extras_NextUnlockAtText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { extras_NextUnlockAtText.hidden = true; };
    
    neutral_BackButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { neutral_BackButton.hidden = true; };
    neutral_BackButtonText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { neutral_BackButtonText.hidden = true; };
    
    extras_ColorLeftButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { extras_ColorLeftButton.hidden = true; };
    extras_ColorText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { extras_ColorText.hidden = true; };
    extras_ColorRightButton.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { extras_ColorRightButton.hidden = true; };
    
    extras_InversionText.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { extras_InversionText.hidden = true; };
    extras_InversionToggle.alphaTo(0.5f, 0, Easing.Linear.easeInOut, 0).onComplete = () => { extras_InversionToggle.hidden = true; };
  }
  
  /// <summary>
  /// Shows only what the trophy count unlocks: the toggle at 10, the colour arrows at 20 (and only
  /// while inverted), and the next-unlock line until 120.
  /// </summary>
  public void FadeInExtrasPage(float delay)
  {
    inExtras = true;
    
    int numtrophies = LevelSelectorUI.GetNumActionTrophies() + LevelSelectorUI.GetNumTimeTrophies();
    
    // At 120 trophies, the index of Magenta (6) times 20, no colour is left to unlock and the line
    // stays hidden.
    if (numtrophies < 120)
    {
      extras_NextUnlockAtText.hidden = false;
      extras_NextUnlockAtText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
      if (numtrophies < 10)
      {
        extras_NextUnlockAtText.text = "Next Unlock @ 10 Trophies";
      }
      else
      {
        // The next multiple of 20 above the count: 45 gives (2 + 1) * 20 = 60, and any count from
        // 10 to 19 gives 20.
        extras_NextUnlockAtText.text = "Next Unlock @ " + ( ( numtrophies / 20 + 1 ) * 20 ) + " Trophies";
      }
    }
    
    neutral_BackButton.hidden = false;
    neutral_BackButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    neutral_BackButtonText.hidden = false;
    neutral_BackButtonText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    
    if (isInverted && numtrophies >= 20)
    {
      extras_ColorLeftButton.hidden = false;
      extras_ColorLeftButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    }
    
    // Under 10 trophies the colour label reads 'Locked'. It is made visible only while inverted.
    if (numtrophies >= 10)
    {
      extras_ColorText.text = "Color :: " + currentInversionColor.ToString();
    }
    else
    {
      extras_ColorText.text = "Locked";
    }
    
    if (isInverted)
    {
      extras_ColorText.hidden = false;
      extras_ColorText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    }
    
    if (isInverted && numtrophies >= 20)
    {
      extras_ColorRightButton.hidden = false;
      extras_ColorRightButton.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    }
    
    // Below 10 trophies the toggle box stays hidden and only its label appears, reading 'Locked'.
    if (numtrophies >= 10)
    {
      if (isInverted)
      {
        extras_InversionText.text = "Unvert Color";
      }
      else
      {
        extras_InversionText.text = "Invert Color";
      }
      
      extras_InversionToggle.hidden = false;
      extras_InversionToggle.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
    }
    else
    {
      extras_InversionText.text = "Locked";
    }
    extras_InversionText.hidden = false;
    extras_InversionText.alphaTo(0.5f, 1, Easing.Linear.easeInOut, delay);
  }
  
  /// <summary>
  /// Activates or deactivates the mask, shows a toast for the new state, and saves it as 1 or 0
  /// under 'Inversion', the pref Awake reads.
  /// </summary>
  private void SetInvertMask(bool invert)
  {
    if (invert)
    {
      inversionMask.SetActive(true);
      ToastUI.InjectToast("Battery saving mode enabled.", "inversion toggled", 2.5f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
    }
    else
    {
      inversionMask.SetActive(false);
      ToastUI.InjectToast("Battery saving mode disabled.", "inversion toggled", 2.5f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
    }
    
    PlayerPrefs.SetInt("Inversion", (invert ? 1 : 0));
  }
  
  /// <summary>
  /// Sets the mask material to the colour named by the enum value and saves the index under
  /// 'InversionColor'. The material changes only when the colour differs from its current one, and
  /// the toast also needs inversion on. So re-selecting a colour, or changing it while inversion is
  /// off, stays silent. An int outside the enum's range matches no case and is only saved.
  /// </summary>
  private void SetInversionColor(InversionColor color)
  {
    switch (color)
    {
      case InversionColor.White:
        if (inversionMaskMaterial.color != Color.white)
        {
          inversionMaskMaterial.color = Color.white;
          if (isInverted)
            ToastUI.InjectToast("Well that's just boring. . .", "inversion color toggled", 2.5f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
        }
        break;
      case InversionColor.Blue:
        if (inversionMaskMaterial.color != Color.blue)
        {
          inversionMaskMaterial.color = Color.blue;
          if (isInverted)
            ToastUI.InjectToast("An Intelligent color, if I might say so.", "inversion color toggled", 2.5f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
        }
        break;
      case InversionColor.Red:
        if (inversionMaskMaterial.color != Color.red)
        {
          inversionMaskMaterial.color = Color.red;
          if (isInverted)
            ToastUI.InjectToast("Red. . . Just like the Dark side of the Force.", "inversion color toggled", 2.5f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
        }
        break;
      case InversionColor.Green:
        if (inversionMaskMaterial.color != Color.green)
        {
          inversionMaskMaterial.color = Color.green;
          if (isInverted)
            ToastUI.InjectToast("Terminal style. . . I like it.", "inversion color toggled", 2.5f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
        }
        break;
      case InversionColor.Cyan:
        if (inversionMaskMaterial.color != Color.cyan)
        {
          inversionMaskMaterial.color = Color.cyan;
          if (isInverted)
            ToastUI.InjectToast("It's electric!", "inversion color toggled", 2.5f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
        }
        break;
      case InversionColor.Yellow:
        if (inversionMaskMaterial.color != Color.yellow)
        {
          inversionMaskMaterial.color = Color.yellow;
          if (isInverted)
            ToastUI.InjectToast("Rollin' in gold.", "inversion color toggled", 2.5f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
        }
        break;
      case InversionColor.Magenta:
        if (inversionMaskMaterial.color != Color.magenta)
        {
          inversionMaskMaterial.color = Color.magenta;
          if (isInverted)
            ToastUI.InjectToast("Real men aren't afraid to sport pink.", "inversion color toggled", 2.5f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
        }
        break;
    }
    
    PlayerPrefs.SetInt("InversionColor", (int)color);
  }
}
