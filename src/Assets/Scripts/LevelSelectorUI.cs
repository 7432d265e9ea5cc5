/*
 * Builds and runs a paged level-select screen: four pages, each with sixteen level buttons in a
 * 4x4 grid between a back button and a next button, plus each level's best records and trophies,
 * stored in PlayerPrefs. Awake loads the saved data, then creates every page's sprites, text and
 * buttons up front with their toolkits disabled. The fade and slide methods later enable, tween
 * and hide those elements. Touch handlers, gated by levelSelectorEnabled, give press feedback and
 * then either switch pages or load a level. Static methods on the singleton record results, award
 * trophies, unlock the levels that follow and save each change.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Single scene component. Every static member below goes through instance and does nothing, or
/// returns a default, when it is null.
/// </summary>
public class LevelSelectorUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The static methods read and change this object's state, so they only have an
    /// effect after Awake has run.
    /// </summary>
    public static LevelSelectorUI instance;

    /// <summary>
    /// Stored in PlayerPrefs as its integer value, 0 or 1, under the key "Level p-l:Unlocked".
    /// </summary>
    enum LevelLock
    {
        Locked    = 0,
        Unlocked  = 1,
    };

    /// <summary>
    /// Pages and levels are 0-based indices in the code. Every shown name and PlayerPrefs key adds
    /// one to each, so page 0, index 13 is "1-14".
    /// </summary>
    const int NUM_PAGES = 4;
    const int NUM_LEVEL_PER_PAGE = 16;

    /// <summary>
    /// Third index into levelDetails, one for each of the three text lines on a level button.
    /// </summary>
    const int DETAILS_LevelName  = 0;
    const int DETAILS_Actions    = 1;
    const int DETAILS_Time       = 2;

    /// <summary>
    /// Third index into levelRecords, levelRecords_Trophies and levelTrophies.
    /// </summary>
    const int RECORDS_Actions    = 0;
    const int RECORDS_Time       = 1;

    
    /// <summary>
    /// Gates every touch handler. A fade-out or slide-out turns it off as soon as it starts. A page
    /// sliding in turns it back on, as does the end of the back button's fade-in.
    /// </summary>
    private bool levelSelectorEnabled = false;
    
    /// <summary>
    /// The page currently shown, or the last one shown while the selector is hidden. The fade and
    /// slide methods act on this index.
    /// </summary>
    private int curPage = 0;

    /// <summary>
    /// Only unlocked levels get text instances and only earned trophies get sprites, so
    /// levelDetails and levelTrophies hold nulls everywhere else. The code below checks these two
    /// arrays before touching either one.
    /// </summary>
    private LevelLock[,] levelUnlocked = new LevelLock[NUM_PAGES, NUM_LEVEL_PER_PAGE];    
    /// <summary>
    /// Best action count and best time for each level. A value of -1 means there is no record yet,
    /// and it is shown as "___".
    /// </summary>
    private int[,,] levelRecords = new int[NUM_PAGES, NUM_LEVEL_PER_PAGE, 2];
    private bool[,,] levelRecords_Trophies = new bool[NUM_PAGES, NUM_LEVEL_PER_PAGE, 2];

    /// <summary>
    /// Three toolkits per page: one for buttons and sprites, one for the white cover drawn over the
    /// page during transitions, and one for text. The code always enables or disables all three
    /// together.
    /// </summary>
    private UIToolkit[] pageToolkits          = new UIToolkit[NUM_PAGES];    
    private UIToolkit[] pageCoverToolkits     = new UIToolkit[NUM_PAGES];  
    private UIToolkit[] pageTextToolkits      = new UIToolkit[NUM_PAGES];   
    
    private UIText[]    textFontForPage       = new UIText[NUM_PAGES];   
    private UISprite[]  pages                 = new UISprite[NUM_PAGES];    
    private UISprite[]  pageCovers            = new UISprite[NUM_PAGES];        
    /// <summary>
    /// Slot 0 is the back button, which leads to the previous page, or to the main menu on page 0.
    /// Slot 1 is the next-page button and stays null on the last page. pageSwitchersLocks holds
    /// each button's icon and pageSwitchersLabel its caption.
    /// </summary>
    private UISlice9[,] pageSwitchers         = new UISlice9[NUM_PAGES, 2];        
    private UISprite[,] pageSwitchersLocks    = new UISprite[NUM_PAGES, 2];          
    private UITextInstance[,] pageSwitchersLabel = new UITextInstance[NUM_PAGES, 2];        
    
    /// <summary>
    /// Level buttons per page. Each button's userData is a Vector2(page, index), which the touch
    /// handlers decode.
    /// </summary>
    private UISlice9[,]   levels                 = new UISlice9[NUM_PAGES, NUM_LEVEL_PER_PAGE];
    private UISprite[,,]  levelTrophies          = new UISprite[NUM_PAGES, NUM_LEVEL_PER_PAGE, 2];
    private UITextInstance[,,] levelDetails      = new UITextInstance[NUM_PAGES, NUM_LEVEL_PER_PAGE, 3];
    
    

    // Use this for initialization
    void Awake() 
    {
        // Any earlier instance is replaced; the last Awake to run takes over.
        instance = this;

        // Must come after the assignment above, because LoadAllLevelData does nothing while
        // instance is null. The button layout below also depends on the loaded lock and trophy
        // state.
        LoadAllLevelData();
        
        // Every page is built here. Their toolkits start disabled, so nothing renders until
        // FadeInLevelSelector or SlideInPage enables the current page.
        for(int page = 0; page < instance.levels.GetLength(0); ++page)
        {
            // set up variables for each page
            pageToolkits[page] = UI.GetToolkitWithName("Level Select Page " + (page+1) + " Toolkit");
            pageToolkits[page].renderer.enabled = false;
            pageToolkits[page].enabled = false;

            pageCoverToolkits[page] = UI.GetToolkitWithName("Level Select Page " + (page+1) + " Cover Toolkit");
            pageCoverToolkits[page].renderer.enabled = false;
            pageCoverToolkits[page].enabled = false;

            pageTextToolkits[page] = UI.GetToolkitWithName("Level Select Page " + (page+1) + " Text Toolkit");
            pageTextToolkits[page].renderer.enabled = false;
            pageTextToolkits[page].enabled = false;

            // One font per page, drawn by that page's text toolkit, so a page's text is shown and
            // hidden along with the page.
            textFontForPage[page] = new UIText(pageTextToolkits[page], "Arial", "Arial.png");
            
            // The target text height is 30% of one grid row. With four rows on a 1080-pixel screen
            // that is 1080 * 0.3 / 4 = 81 pixels. The scale divides this by the height the sample
            // label measures at scale 1.
            float levelTextSize = Camera.main.pixelHeight * 0.3f / (NUM_LEVEL_PER_PAGE / 4);
            float testSize1 = textFontForPage[page].sizeForText("Level " + (page + 1) + "-1", 1).y;    
            float levelTextScale = levelTextSize / testSize1;

            // Button captions are scaled so that "Main Menu" spans 80% of a side column's width,
            // e.g. 1920 * 0.8 / 6 = 256 pixels on a 1920-wide screen. Every caption on the page
            // uses this same scale.
            float pageButtonSize = Camera.main.pixelWidth * 0.8f / 6;
            float testSize2 = textFontForPage[page].sizeForText("Main Menu", 1).x;    
            float pageButtonScale = pageButtonSize / testSize2;

              
            // Fill in backing page
            pages[page] = UISprite.create(pageToolkits[page], "Solid White.png", 0, 0);
            // The backing page fills the screen. All other page elements are parented to it, so
            // sliding the page moves them all.
            pages[page].setSize(Camera.main.pixelWidth, Camera.main.pixelHeight);
            pages[page].color = Color.white;
            
            // Fill in page cover
            pageCovers[page] = UISprite.create(pageCoverToolkits[page], "Solid White.png", 0, 0);
            pageCovers[page].parentUIObject = pages[page];             
            // Moves the cover 10 units along negative z relative to the page, so that when its
            // alpha is raised it can cover the page's contents.
            pageCovers[page].position -= Vector3.forward * 10;        
            pageCovers[page].setSize(Camera.main.pixelWidth, Camera.main.pixelHeight);
            pageCovers[page].color = Color.white;
            
            
            // Fill in page button(s) for prev and next button (don't create next page button for last page)
            pageSwitchers[page, 0] = UISlice9.create(pageToolkits[page], "Black Square.png", "Black Square.png", 0, 0, Mathf.RoundToInt(Camera.main.pixelWidth / 6), Mathf.RoundToInt(Camera.main.pixelHeight), 4, 4, 4, 4);                 
            pageSwitchers[page, 0].parentUIObject = pages[page];   
            pageSwitchers[page, 0].positionFromTopLeft(0,0);               
            pageSwitchers[page, 0].color = Color.white;             
            // Holds the target page index. On page 0 this is -1, which OnTouchUpPageButton treats
            // as going back to the main menu. The touch handlers also work out the button's slot,
            // 0 or 1, from this value.
            pageSwitchers[page, 0].userData = page - 1;  
            pageSwitchers[page, 0].onTouchDown += OnTouchDownPageButton;                
            pageSwitchers[page, 0].onTouchUp += OnTouchUpPageButton;
            
                // add back button image
                if(page == 0)
                {
                    pageSwitchersLocks[page, 0] = UISprite.create(pageToolkits[page], "Home Icon.png", 0, 0);                        
                    // The icon is 70% of a side column's width and 70% of one grid row's height.
                    pageSwitchersLocks[page, 0].setSize(Camera.main.pixelWidth * 0.7f / 6, Camera.main.pixelHeight * 0.7f / (NUM_LEVEL_PER_PAGE / 4));
                    pageSwitchersLocks[page, 0].parentUIObject = pageSwitchers[page, 0];
                    pageSwitchersLocks[page, 0].color = Color.black;
                    pageSwitchersLocks[page, 0].positionCenter();     
                }
                else
                {
                    pageSwitchersLocks[page, 0] = UISprite.create(pageToolkits[page], "Left Button.png", 0, 0);                        
                    pageSwitchersLocks[page, 0].setSize(Camera.main.pixelWidth * 0.7f / 6, Camera.main.pixelHeight * 0.7f / (NUM_LEVEL_PER_PAGE / 4));
                    pageSwitchersLocks[page, 0].parentUIObject = pageSwitchers[page, 0];
                    pageSwitchersLocks[page, 0].color = Color.black;
                    pageSwitchersLocks[page, 0].positionCenter();                    
                }

                // add back button text
                pageSwitchersLabel[page, 0] = textFontForPage[page].addTextInstance(page == 0 ? "Main Menu" : "Page " + (page + 0), 0, 0, pageButtonScale); 
                pageSwitchersLabel[page, 0].parentUIObject = pageSwitchers[page, 0];                
                // Moves the caption away from the icon's center by half the icon height plus half
                // the caption height, given as a fraction of the button height. This way the
                // caption and icon sit next to each other without overlapping.
                pageSwitchersLabel[page, 0].positionFromCenter((pageSwitchersLocks[page, 0].height * 0.50f + pageSwitchersLabel[page, 0].height * 0.50f) / pageSwitchers[page, 0].height, 0);
                pageSwitchersLabel[page, 0].setColorForAllLetters(Color.black);
                // Depth -1 draws the caption over its button.
                pageSwitchersLabel[page, 0].depth = -1;
            

            // The last page has no next button, so its slot-1 button, icon and label stay null.
            // The fade code compares curPage with NUM_PAGES - 1 before touching them.
            if(page + 1 < NUM_PAGES)
            {
                pageSwitchers[page, 1] = UISlice9.create(pageToolkits[page], "Black Square.png", "Black Square.png", 0, 0, Mathf.RoundToInt(Camera.main.pixelWidth / 6), Mathf.RoundToInt(Camera.main.pixelHeight), 4, 4, 4, 4);                
                pageSwitchers[page, 1].parentUIObject = pages[page];   
                pageSwitchers[page, 1].positionFromTopRight(0,0);               
                pageSwitchers[page, 1].color = Color.white;             
                pageSwitchers[page, 1].userData = page + 1;  
                pageSwitchers[page, 1].onTouchDown += OnTouchDownPageButton;                
                pageSwitchers[page, 1].onTouchUp += OnTouchUpPageButton;

                    // add lock/unlock image
                    pageSwitchersLocks[page, 1] = UISprite.create(pageToolkits[page], levelUnlocked[page + 1, 0] == LevelLock.Unlocked ? "Right Button.png" : "Lock.png", 0, 0);                        
                    // The next button shows an arrow when the next page's first level is unlocked,
                    // and a lock otherwise. UnlockLevel later swaps the lock for the arrow.
                    pageSwitchersLocks[page, 1].setSize(Camera.main.pixelWidth * 0.7f / 6, Camera.main.pixelHeight * 0.7f / (NUM_LEVEL_PER_PAGE / 4));
                    pageSwitchersLocks[page, 1].parentUIObject = pageSwitchers[page, 1];
                    pageSwitchersLocks[page, 1].color = Color.black;
                    pageSwitchersLocks[page, 1].positionCenter();

                    // add page switcher text
                    pageSwitchersLabel[page, 1] = textFontForPage[page].addTextInstance("Page " + (page + 2), 0, 0, pageButtonScale); 
                    pageSwitchersLabel[page, 1].parentUIObject = pageSwitchers[page, 1];                
                    pageSwitchersLabel[page, 1].positionFromCenter((pageSwitchersLocks[page, 1].height * 0.50f + pageSwitchersLabel[page, 1].height * 0.50f) / pageSwitchers[page, 1].height, 0);
                    pageSwitchersLabel[page, 1].setColorForAllLetters(Color.black);
                    pageSwitchersLabel[page, 1].depth = -1;
            }
            
            // Fill in buttons for every level per page
            for(int i = 0; i < NUM_LEVEL_PER_PAGE; ++i)
            {
                // Fills the 4x4 grid row by row: index 5 gives x = 1 and y = 1.
                int x = i % 4;
                int y = i / 4;

                // Columns start one sixth of the way in, leaving the outer sixths for the page
                // buttons. On a 1920x1080 screen, index 5 lands at (640, 270) with a size of
                // 320x270.
                levels[page, i] = UISlice9.create(pageToolkits[page], "Black Square.png", "Black Square.png", Mathf.RoundToInt(Camera.main.pixelWidth * (x + 1) / 6), Mathf.RoundToInt(Camera.main.pixelHeight * (y) / (NUM_LEVEL_PER_PAGE / 4)), Mathf.RoundToInt(Camera.main.pixelWidth / 6), Mathf.RoundToInt(Camera.main.pixelHeight / (NUM_LEVEL_PER_PAGE / 4)), 4, 4, 4, 4);
                levels[page, i].parentUIObject = pages[page];   
                levels[page, i].color = Color.white;             
                // Stored as floats in a Vector2; the handlers round them back to ints.
                levels[page, i].userData = new Vector2(page, i);     
                levels[page, i].onTouchDown += OnTouchDownLevelButton;                
                levels[page, i].onTouchUp += OnTouchUpLevelButton;

                // Locked levels get no text or trophies and are painted solid black. UnlockLevel
                // fills them in later.
                if(levelUnlocked[page, i] == LevelLock.Unlocked)
                {
                    // add level stat trophies
                    if(levelRecords_Trophies[page, i, RECORDS_Actions])
                    {
                        levelTrophies[page, i, RECORDS_Actions] = UISprite.create(pageToolkits[page], "Action Trophy.png", 0, 0);
                        levelTrophies[page, i, RECORDS_Actions].parentUIObject = levels[page, i];
                        levelTrophies[page, i, RECORDS_Actions].setSize(levels[page, i].width / 4, levels[page, i].height / 4);
                        // Each trophy is a quarter of the button in both dimensions: the action
                        // trophy near the top-left, the time trophy near the top-right.
                        levelTrophies[page, i, RECORDS_Actions].positionFromTopLeft(0.175f, 0);                        
                        levelTrophies[page, i, RECORDS_Actions].color = Color.black;
                    }
                    if(levelRecords_Trophies[page, i, RECORDS_Time])
                    {
                        levelTrophies[page, i, RECORDS_Time] = UISprite.create(pageToolkits[page], "Time Trophy.png", 0, 0);
                        levelTrophies[page, i, RECORDS_Time].parentUIObject = levels[page, i];  
                        levelTrophies[page, i, RECORDS_Time].setSize(levels[page, i].width / 4, levels[page, i].height / 4);
                        levelTrophies[page, i, RECORDS_Time].positionFromTopRight(0.175f, 0);                        
                        levelTrophies[page, i, RECORDS_Time].color = Color.black;
                    }

                    // add level details
                    levelDetails[page, i, DETAILS_LevelName] = textFontForPage[page].addTextInstance(page + 1 + "-" + (i + 1), 0, 0, levelTextScale); 
                    levelDetails[page, i, DETAILS_LevelName].parentUIObject = levels[page, i];
                    // The name sits near the top, the action record 55% of the way down and the
                    // time near the bottom. Both record lines use half the name's scale.
                    levelDetails[page, i, DETAILS_LevelName].positionFromTop(0.15f);
                    levelDetails[page, i, DETAILS_LevelName].setColorForAllLetters(Color.black);
                    levelDetails[page, i, DETAILS_LevelName].depth = -1;

                    // A negative record, meaning none yet, is shown as "___".
                    levelDetails[page, i, DETAILS_Actions] = textFontForPage[page].addTextInstance("Actions :: " + (levelRecords[page, i, RECORDS_Actions] < 0 ? "___" : levelRecords[page, i, RECORDS_Actions].ToString()), 0, 0, levelTextScale * 0.50f);  
                    levelDetails[page, i, DETAILS_Actions].parentUIObject = levels[page, i];
                    levelDetails[page, i, DETAILS_Actions].positionFromTop(0.55f);
                    levelDetails[page, i, DETAILS_Actions].setColorForAllLetters(Color.black);

                    levelDetails[page, i, DETAILS_Time] = textFontForPage[page].addTextInstance("Time :: " + (levelRecords[page, i, RECORDS_Time] < 0 ? "___" : levelRecords[page, i, RECORDS_Time].ToString()), 0, 0, levelTextScale * 0.50f);  
                    levelDetails[page, i, DETAILS_Time].parentUIObject = levels[page, i];
                    levelDetails[page, i, DETAILS_Time].positionFromBottom(0.05f);
                    levelDetails[page, i, DETAILS_Time].setColorForAllLetters(Color.black);
                }
                else
                {
                    levels[page, i].color = Color.black;
                }
            }
        }
    }



    /// <summary>
    /// Fades the current page's page buttons, level buttons, trophies and level text to alpha 0
    /// over 0.5 seconds, hiding each element when its tween ends. Input is cut off at once. Returns
    /// the duration so callers can wait for the fade.
    /// </summary>
    public static float FadeOutLevelSelector()
    {
        if(instance != null)
        {            
            instance.levelSelectorEnabled = false;

            // Copied to a local so the completion callbacks keep this page even if curPage changes
            // before they run.
            int page = instance.curPage;

            // The back button's fade-out completion also switches off the page's three toolkits,
            // so they stay on until this fade has finished.
            instance.pageSwitchers[page, 0].alphaTo(0.5F, 0, Easing.Linear.easeInOut).onComplete = () =>
            {
                instance.pageSwitchers[page, 0].hidden = true;

                instance.pageToolkits[page].renderer.enabled = false;
                instance.pageToolkits[page].enabled = false;
            
                instance.pageCoverToolkits[page].renderer.enabled = false;
                instance.pageCoverToolkits[page].enabled = false;

                instance.pageTextToolkits[page].renderer.enabled = false;
                instance.pageTextToolkits[page].enabled = false;
            };

            if(instance.curPage < NUM_PAGES - 1)
            {                
                instance.pageSwitchers[page, 1].alphaTo(0.5F, 0, Easing.Linear.easeInOut).onComplete = () =>
                {                    
                    instance.pageSwitchers[page, 1].hidden = true;
                };
                     
            }

            for(int i = 0; i < NUM_LEVEL_PER_PAGE; ++i)
            {
                // Fresh copies on each pass: the lambdas capture variables, and by the time they
                // run the shared loop counter would have moved on.
                int pageIndex = page;
                int levelIndex = i;

                instance.levels[pageIndex, levelIndex].alphaTo(0.5F, 0, Easing.Linear.easeInOut).onComplete = () =>
                {
                    instance.levels[pageIndex, levelIndex].hidden = true;
                };

                // Only unlocked levels own text instances, and only earned trophies own sprites,
                // so both checks keep these tweens away from null entries.
                if(instance.levelUnlocked[pageIndex, levelIndex] == LevelLock.Unlocked)
                {
                    if(instance.levelRecords_Trophies[pageIndex, levelIndex, RECORDS_Actions])                
                    {
                        instance.levelTrophies[pageIndex, levelIndex, RECORDS_Actions].alphaTo(0.5F, 0, Easing.Linear.easeInOut).onComplete = () =>
                        {
                            instance.levelTrophies[pageIndex, levelIndex, RECORDS_Actions].hidden = true;
                        };    
                    }
                    
                    if(instance.levelRecords_Trophies[pageIndex, levelIndex, RECORDS_Time])
                    {
                        instance.levelTrophies[pageIndex, levelIndex, RECORDS_Time].alphaTo(0.5F, 0, Easing.Linear.easeInOut).onComplete = () =>
                        {
                            instance.levelTrophies[pageIndex, levelIndex, RECORDS_Time].hidden = true;
                        };                    
                    }
                    
                    instance.levelDetails[pageIndex, levelIndex, DETAILS_LevelName].alphaTo(0.5F, 0, Easing.Linear.easeInOut).onComplete = () =>
                    {
                        instance.levelDetails[pageIndex, levelIndex, DETAILS_LevelName].hidden = true;
                    };
                    
                    instance.levelDetails[pageIndex, levelIndex, DETAILS_Actions].alphaTo(0.5F, 0, Easing.Linear.easeInOut).onComplete = () =>
                    {
                        instance.levelDetails[pageIndex, levelIndex, DETAILS_Actions].hidden = true;
                    };

                    instance.levelDetails[pageIndex, levelIndex, DETAILS_Time].alphaTo(0.5F, 0, Easing.Linear.easeInOut).onComplete = () =>
                    {
                        instance.levelDetails[pageIndex, levelIndex, DETAILS_Time].hidden = true;
                    };
                }
            }
        }

        // The fade duration is returned even when no instance exists.
        return 0.5F;
    }



    /// <summary>
    /// Enables the current page's toolkits, unhides its elements and fades them to full alpha over
    /// 0.5 seconds. Input comes back only when the back button's fade completes, so taps during the
    /// fade are ignored. Text that UnlockLevel created hidden on this page is revealed here along
    /// with everything else.
    /// </summary>
    public static float FadeInLevelSelector()
    {
        if(instance != null)
        {            
            instance.pageToolkits[instance.curPage].renderer.enabled = true;
            instance.pageToolkits[instance.curPage].enabled = true;
            instance.pageCoverToolkits[instance.curPage].renderer.enabled = true;
            instance.pageCoverToolkits[instance.curPage].enabled = true;
            instance.pageTextToolkits[instance.curPage].renderer.enabled = true;
            instance.pageTextToolkits[instance.curPage].enabled = true;

            instance.pageSwitchers[instance.curPage, 0].hidden = false;
            instance.pageSwitchers[instance.curPage, 0].alphaTo(0.5F, 1F, Easing.Linear.easeInOut).onComplete = () =>
            {
                instance.levelSelectorEnabled = true;
            };

            if(instance.curPage < NUM_PAGES - 1)
            {
                instance.pageSwitchers[instance.curPage, 1].hidden = false;
                instance.pageSwitchers[instance.curPage, 1].alphaTo(0.5F, 1F, Easing.Linear.easeInOut);                     
            }

            for(int i = 0; i < NUM_LEVEL_PER_PAGE; ++i)
            {
                instance.levels[instance.curPage, i].hidden = false;
                instance.levels[instance.curPage, i].alphaTo(0.5F, 1F, Easing.Linear.easeInOut);

                if(instance.levelUnlocked[instance.curPage, i] == LevelLock.Unlocked)
                {                
                    if(instance.levelRecords_Trophies[instance.curPage, i, RECORDS_Actions])
                    {
                        instance.levelTrophies[instance.curPage, i, RECORDS_Actions].hidden = false;
                        instance.levelTrophies[instance.curPage, i, RECORDS_Actions].alphaTo(0.5F, 1F, Easing.Linear.easeInOut);
                    }
                    if(instance.levelRecords_Trophies[instance.curPage, i, RECORDS_Time])
                    {
                        instance.levelTrophies[instance.curPage, i, RECORDS_Time].hidden = false;                    
                        instance.levelTrophies[instance.curPage, i, RECORDS_Time].alphaTo(0.5F, 1F, Easing.Linear.easeInOut);
                    }

                    instance.levelDetails[instance.curPage, i, DETAILS_LevelName].hidden = false;                    
                    instance.levelDetails[instance.curPage, i, DETAILS_LevelName].alphaTo(0.5F, 1F, Easing.Linear.easeInOut);

                    instance.levelDetails[instance.curPage, i, DETAILS_Actions].hidden = false;                    
                    instance.levelDetails[instance.curPage, i, DETAILS_Actions].alphaTo(0.5F, 1F, Easing.Linear.easeInOut);
                    
                    instance.levelDetails[instance.curPage, i, DETAILS_Time].hidden = false;                    
                    instance.levelDetails[instance.curPage, i, DETAILS_Time].alphaTo(0.5F, 1F, Easing.Linear.easeInOut);
                }
            }
        }

        return 0.5F;
    }



    /// <summary>
    /// Slides page newPage in from the side over 0.5 seconds, after the given delay. If a page is
    /// already showing, that page is covered and slides out the other way: moving to a higher page
    /// shifts content left, and moving to a lower page shifts it right. Returns the tween duration,
    /// or 0 when newPage is already showing.
    /// </summary>
    public static float SlideInPage(int newPage, float delay = 0)
    {
        if(instance != null)
        {
            // An out-of-range page does nothing and still returns the usual duration.
            if(newPage < 0 || newPage >= instance.pages.Length)
                return 0.5F;

            bool slideDir = true;

            // When no page is showing, no old page slides out and slideDir stays true, so the new
            // page enters from the right.
            if(instance.levelSelectorEnabled)
            {
                // Returns 0 so callers know that no transition runs.
                if(instance.curPage == newPage)
                    return 0.0F;

                if( instance.curPage > newPage )   
                    slideDir = false;
            
                // Captured because curPage is set to newPage below, before the cover's fade
                // completes.
                int oldPage = instance.curPage;
                
                // The old page's white cover fades in over it, and only after that are the old
                // page's toolkits switched off.
                instance.pageCovers[instance.curPage].alphaTo(0.5F, 1F, Easing.Linear.easeInOut, delay).onComplete = () =>
                {
                    instance.pageToolkits[oldPage].renderer.enabled = false;
                    instance.pageToolkits[oldPage].enabled = false;
            
                    instance.pageCoverToolkits[oldPage].renderer.enabled = false;
                    instance.pageCoverToolkits[oldPage].enabled = false;

                    instance.pageTextToolkits[oldPage].renderer.enabled = false;
                    instance.pageTextToolkits[oldPage].enabled = false;
                };

                if(slideDir)
                {
                    // Going forward, the old page moves one page width to the left, off the
                    // screen.
                    instance.pages[instance.curPage].positionTo(0.5F, new Vector3(-instance.pages[instance.curPage].width, 0), Easing.Exponential.easeOut, delay);
                }
                else
                {
                    instance.pages[instance.curPage].positionTo(0.5F, new Vector3( instance.pages[instance.curPage].width, 0), Easing.Exponential.easeOut, delay);
                }
            }

            instance.pageToolkits[newPage].renderer.enabled = true;
            instance.pageToolkits[newPage].enabled = true;
            
            instance.pageCoverToolkits[newPage].renderer.enabled = true;
            instance.pageCoverToolkits[newPage].enabled = true;

            instance.pageTextToolkits[newPage].renderer.enabled = true;
            instance.pageTextToolkits[newPage].enabled = true;

            // The new page's cover fades out, revealing its contents as the page slides in.
            instance.pageCovers[newPage].alphaTo(0.5F, 0F, Easing.Linear.easeInOut, delay);
            
            if(slideDir)
            {
                // Places the new page one screen width to the right, or to the left for a backward
                // move, before tweening it back to the origin. On a 1920-wide screen it starts at
                // x = 1920.
                instance.pages[newPage].pixelsFromTopLeft(0, Mathf.RoundToInt(Camera.main.pixelWidth));                
                instance.pages[newPage].positionTo(0.5F, new Vector3(0, 0), Easing.Exponential.easeOut, delay);
            }
            else
            {
                instance.pages[newPage].pixelsFromTopLeft(0, -Mathf.RoundToInt(Camera.main.pixelWidth));
                instance.pages[newPage].positionTo(0.5F, new Vector3(0, 0), Easing.Exponential.easeOut, delay);
            }                 
            
            // Set right away rather than when the tween ends, so touches on the new page work
            // during the slide.
            instance.curPage = newPage;            
            instance.levelSelectorEnabled = true;
        }

        return 0.5F;
    }



    /// <summary>
    /// Covers the current page, slides it off screen (to the right by default) and disables input.
    /// Its toolkits are turned off once the cover has faded in. curPage is left unchanged, so a
    /// later fade-in returns to this same page.
    /// </summary>
    public void SlideOutPage(bool slideToRight = true)
    {
        if(instance != null)
        {
            int outPage = instance.curPage;

            instance.pageCovers[instance.curPage].alphaTo(0.5F, 1F, Easing.Linear.easeInOut, 0).onComplete = () =>
            {
                instance.pageToolkits[outPage].renderer.enabled = false;
                instance.pageToolkits[outPage].enabled = false;

                instance.pageCoverToolkits[outPage].renderer.enabled = false;
                instance.pageCoverToolkits[outPage].enabled = false;

                instance.pageTextToolkits[outPage].renderer.enabled = false;
                instance.pageTextToolkits[outPage].enabled = false;
            };

            if(slideToRight)
            {
                instance.pages[instance.curPage].positionTo(0.5F, new Vector3(instance.pages[instance.curPage].width, 0), Easing.Exponential.easeOut);
            }
            else
            {
                instance.pages[instance.curPage].positionTo(0.5F, new Vector3(-instance.pages[instance.curPage].width, 0), Easing.Exponential.easeOut);
            }

            instance.levelSelectorEnabled = false;
        }
    }



    public static bool IsInLevelSelector()
    {
        if(instance != null)
        {
            return instance.levelSelectorEnabled;
        }

        return false;
    }



    /// <summary>
    /// Press feedback for an unlocked level: the button's center turns black, and its text and
    /// trophies turn white. Locked levels get no sound or color change.
    /// </summary>
    public void OnTouchDownLevelButton(UISlice9 sender)
    {
        if(!levelSelectorEnabled)
            return;

        // Rounds the float page and index stored in userData back to array indices.
        int page  = Mathf.RoundToInt(((Vector2)sender.userData).x);
        int level = Mathf.RoundToInt(((Vector2)sender.userData).y);
        
        if(levelUnlocked[page, level] == LevelLock.Unlocked)
        {
            SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);

            levels[page, level].SetCenterColor(Color.black);
            
            levelDetails[page, level, DETAILS_LevelName].setColorForAllLetters(Color.white);
            levelDetails[page, level, DETAILS_Actions].setColorForAllLetters(Color.white);
            levelDetails[page, level, DETAILS_Time].setColorForAllLetters(Color.white);            
        
            if(levelRecords_Trophies[page, level, RECORDS_Actions])
                levelTrophies[page, level, RECORDS_Actions].color = Color.white;
            if(levelRecords_Trophies[page, level, RECORDS_Time])
                levelTrophies[page, level, RECORDS_Time].color = Color.white;
        }
    }

    

    /// <summary>
    /// Restores the unpressed colors, then acts only if the release point is still inside the
    /// button, so dragging off a button cancels the press.
    /// </summary>
    public void OnTouchUpLevelButton(UISlice9 sender)
    {
        if(!levelSelectorEnabled)
            return;

        int page  = Mathf.RoundToInt(((Vector2)sender.userData).x);
        int level = Mathf.RoundToInt(((Vector2)sender.userData).y);
        
        if(levelUnlocked[page, level] == LevelLock.Unlocked)
        {
            SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

            levels[page, level].SetCenterColor(Color.white);
            
            levelDetails[page, level, DETAILS_LevelName].setColorForAllLetters(Color.black);
            levelDetails[page, level, DETAILS_Actions].setColorForAllLetters(Color.black);
            levelDetails[page, level, DETAILS_Time].setColorForAllLetters(Color.black);            
        
            if(levelRecords_Trophies[page, level, RECORDS_Actions])
                levelTrophies[page, level, RECORDS_Actions].color = Color.black;
            if(levelRecords_Trophies[page, level, RECORDS_Time])
                levelTrophies[page, level, RECORDS_Time].color = Color.black;
        }
        
        // Converts the touch position to the pixel space hitTest uses: x is divided by 150, y is
        // flipped against 100, and both are scaled by the screen size. For x = 75, y = 25 on a
        // 1920x1080 screen this gives (960, 810).
        Vector2 hitTouchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
        hitTouchPos = new Vector2(hitTouchPos.x / 150 * Camera.main.pixelWidth, 
                                  (100 - hitTouchPos.y) / 100 * Camera.main.pixelHeight);

        if(sender.hitTest(hitTouchPos))
        {
            if(levelUnlocked[page, level] == LevelLock.Unlocked)
            {
                // Level files are named by 1-based page and index, so page 0, index 4 reads "Level
                // 1-5". The level is loaded and then constructed, the selector fades out, and game
                // tracking and the in-game GUI start.
                Level level_layout = LevelReaderAndWriter.ReadLevelFromInternalFile("Level " + (page + 1) + "-" + (level + 1));
                LevelConstructor.LoadLevel(level_layout);
                LevelConstructor.ConstructLevel();
                
                FadeOutLevelSelector();
                GameMenuUI.FadeInMenuGear();

                GameTracker.SetGameIsActive(true);
                GameTracker.StartTrackingGame();
                
                ConnectionDistanceUI.EnableConnectionDistanceGUI();
            }
            else if(level < 8)
            {
                // Levels in the top two grid rows (indices 0 to 7) show this toast at the bottom
                // of the screen; the others show it at the top.
                ToastUI.AddToast("Level " + (page + 1) + "-" + (level + 1) + " Not yet unlocked. You must beat the previous level first in order to play this one.", "level not unlocked", 5, ToastUI.ToastPosition.Bottom, ToastUI.ToastImpact.Normal);
            }
            else
            {
                ToastUI.AddToast("Level " + (page + 1) + "-" + (level + 1) + " Not yet unlocked. You must beat the previous level first in order to play this one.", "level not unlocked", 5, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
            }
        }
    }

    /// <summary>
    /// Loads the level after the one LevelConstructor reports as current, moving to the next page's
    /// first level after index 15; for example, (1, 15) becomes (2, 0). Returns false past the very
    /// last level or when the next level is locked. Runs the same loading and tracking steps as a
    /// level tap but leaves the selector's fade state alone.
    /// </summary>
    public static bool TryLoadNextLevel()
    {
        if(instance != null)
        {
            Vector2 curIndex = LevelConstructor.GetLevelIndex();

            int page  = Mathf.RoundToInt(curIndex.x);
            int level = Mathf.RoundToInt(curIndex.y);

            if(level + 1 < NUM_LEVEL_PER_PAGE)
            {
                level += 1;
            }
            else if(page + 1 < NUM_PAGES)
            {
                page += 1;
                level = 0;
            }
            else
            {
                return false;
            }

            if(instance.levelUnlocked[page, level] == LevelLock.Unlocked)
            {
                Level level_layout = LevelReaderAndWriter.ReadLevelFromInternalFile("Level " + (page + 1) + "-" + (level + 1));
                LevelConstructor.LoadLevel(level_layout);
                LevelConstructor.ConstructLevel();

                GameMenuUI.FadeInMenuGear();

                GameTracker.SetGameIsActive(true);
                GameTracker.StartTrackingGame();
                
                ConnectionDistanceUI.EnableConnectionDistanceGUI();

                return true;
            }
            else
            {
                return false;
            }
        }
        
        return false;
    }
            

            

    /// <summary>
    /// Press feedback for a page button. switchIndex picks which of the current page's two buttons
    /// was touched.
    /// </summary>
    public void OnTouchDownPageButton(UISlice9 sender)
    {
        if(!levelSelectorEnabled)
            return;

        SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);

        sender.SetCenterColor(Color.black);
        // userData minus curPage is -1 for the back button and +1 for the next button, and
        // clamping maps these to slots 0 and 1. On page 2, the back button holds 1, so 1 - 2 = -1,
        // which gives slot 0.
        int switchIndex = Mathf.Clamp((int)sender.userData - curPage, 0, 1);
        pageSwitchersLabel[curPage, switchIndex].setColorForAllLetters(Color.white);
        pageSwitchersLocks[curPage, switchIndex].color = Color.white;
    }    

    /// <summary>
    /// Restores the colors. If the release is inside the button, it goes to the main menu, changes
    /// page, or reports that the next page is locked.
    /// </summary>
    public void OnTouchUpPageButton(UISlice9 sender)
    {
        if(!levelSelectorEnabled)            
            return;
        
        SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);

        sender.SetCenterColor(Color.white);
        int switchIndex = Mathf.Clamp((int)sender.userData - curPage, 0, 1);
        pageSwitchersLabel[curPage, switchIndex].setColorForAllLetters(Color.black);
        pageSwitchersLocks[curPage, switchIndex].color = Color.black;        
        
        Vector2 hitTouchPos = TouchManager.GetTouchPositionConvertedToScreenSpace();
        hitTouchPos = new Vector2(hitTouchPos.x / 150 * Camera.main.pixelWidth, (100 - hitTouchPos.y) / 100 * Camera.main.pixelHeight);

        if(sender.hitTest(hitTouchPos))
        {
            // Only page 0's back button holds -1. The page slides out to the right and the main
            // menu slides in after 0.5 seconds.
            if( (int)sender.userData == -1 )
            {
                SlideOutPage(true);
                MainMenuUI.SlideInMainMenu(0.5f);                
            }
            else if(switchIndex == 0 || levelUnlocked[curPage + 1, 0] == LevelLock.Unlocked)
            {
                // Going back is always allowed. Going forward needs the next page's first level
                // unlocked, which UpdateLevelRecords grants after this page's index 13, shown as
                // "-14".
                SlideInPage((int)sender.userData, 0);
            }
            else
            {
                ToastUI.AddToast("Page " + (curPage+2) + " Not yet unlocked. You must beat level " + (curPage+1) + "-14 first in order to advance to the next page.", "page not unlocked", 5, ToastUI.ToastPosition.TopRight, ToastUI.ToastImpact.Normal);
            }
        }
    }


    

    /// <summary>
    /// Marks one level unlocked, saves that to PlayerPrefs and builds its display: a white button
    /// plus name and record text. For a page's first level it also puts the arrow icon on the
    /// previous page's next button. Levels that are already unlocked are left alone, so repeat
    /// calls do nothing.
    /// </summary>
    public static void UnlockLevel(int page, int level)
    {
        if(instance != null)
        {
            if(instance.levelUnlocked[page, level] == LevelLock.Locked)
			{
				instance.levelUnlocked[page, level] = LevelLock.Unlocked;
                PlayerPrefs.SetInt("Level " + (page + 1) + "-" + (level + 1) + ":Unlocked", (int)instance.levelUnlocked[page, level]);
                
                // Uses the same text sizing as Awake, measured on this level's own label.
                float levelTextSize = Camera.main.pixelHeight * 0.3f / (NUM_LEVEL_PER_PAGE / 4);                   
                float testSize1 = instance.textFontForPage[page].sizeForText("Level " + (page + 1) + "-" + (level + 1), 1).y;                        
                float levelTextScale = levelTextSize / testSize1;

                instance.levels[page, level].color = Color.white;

                if(level == 0)
                {
                    instance.pageSwitchersLocks[page - 1, 1].setSpriteImage("Right Button.png");
                }

                // Unlocking the first level of the last page also shows a toast announcing the
                // level editor.
                if(page == NUM_PAGES - 1 && level == 0)
                {
                    ToastUI.AddToast("Level Editor now unlocked - You may access the Level Editor from the main menu.", "level editor unlocked", 5, ToastUI.ToastPosition.Bottom, ToastUI.ToastImpact.Normal);
                }

                // add level details
                instance.levelDetails[page, level, DETAILS_LevelName] = instance.textFontForPage[page].addTextInstance(page + 1 + "-" + (level + 1), 0, 0, levelTextScale);  
                instance.levelDetails[page, level, DETAILS_LevelName].parentUIObject = instance.levels[page, level];
                instance.levelDetails[page, level, DETAILS_LevelName].positionFromTop(0.15f);
                instance.levelDetails[page, level, DETAILS_LevelName].depth = -1;
                
                // On the current page, the new text starts hidden and fully transparent, matching
                // the elements FadeOutLevelSelector has faded. FadeInLevelSelector then unhides it
                // and fades it in with the rest. Other pages are never faded by alpha, so their
                // text is simply black.
                if(instance.curPage == page)
                {
                    instance.levelDetails[page, level, DETAILS_LevelName].hidden = true;
                    instance.levelDetails[page, level, DETAILS_LevelName].setColorForAllLetters(new Color(0,0,0,0));
                }
                else
                {
                    instance.levelDetails[page, level, DETAILS_LevelName].setColorForAllLetters(Color.black);
                }

                instance.levelDetails[page, level, DETAILS_Actions] = instance.textFontForPage[page].addTextInstance("Actions :: " + (instance.levelRecords[page, level, RECORDS_Actions] < 0 ? "___" : instance.levelRecords[page, level, RECORDS_Actions].ToString()), 0, 0, levelTextScale * 0.50f);  
                instance.levelDetails[page, level, DETAILS_Actions].parentUIObject = instance.levels[page, level];
                instance.levelDetails[page, level, DETAILS_Actions].positionFromTop(0.55f);
                instance.levelDetails[page, level, DETAILS_Actions].depth = -1;
                
                if(instance.curPage == page)
                {
                    instance.levelDetails[page, level, DETAILS_Actions].hidden = true;
                    instance.levelDetails[page, level, DETAILS_Actions].setColorForAllLetters(new Color(0,0,0,0));
                }
                else
                {
                    instance.levelDetails[page, level, DETAILS_Actions].setColorForAllLetters(Color.black);
                }

                instance.levelDetails[page, level, DETAILS_Time] = instance.textFontForPage[page].addTextInstance("Time :: " + (instance.levelRecords[page, level, RECORDS_Time] < 0 ? "___" : instance.levelRecords[page, level, RECORDS_Time].ToString()), 0, 0, levelTextScale * 0.50f);  
                instance.levelDetails[page, level, DETAILS_Time].parentUIObject = instance.levels[page, level];
                instance.levelDetails[page, level, DETAILS_Time].positionFromBottom(0.05f);
                instance.levelDetails[page, level, DETAILS_Time].depth = -1;
                
                if(instance.curPage == page)
                {
                    instance.levelDetails[page, level, DETAILS_Time].hidden = true;
                    instance.levelDetails[page, level, DETAILS_Time].setColorForAllLetters(new Color(0,0,0,0));
                }
                else
                {
                    instance.levelDetails[page, level, DETAILS_Time].setColorForAllLetters(Color.black);
                }
            }
        }
    }



    /// <summary>
    /// Records a finished run and returns nothing. It keeps the lower of the stored and new values
    /// for actions and for time, awards trophies, saves, then unlocks the levels that follow. The
    /// level must already be unlocked, because its text instances are updated here.
    /// </summary>
    public static void UpdateLevelRecords(int page, int level, int newActions, int newTime)
    {
        if(instance != null)
        {
            // Lower is better. A negative stored value means no record, so any result replaces it:
            // stored 12 and new 9 gives 9, and stored -1 and new 30 gives 30.
            if(newActions < instance.levelRecords[page, level, RECORDS_Actions] || instance.levelRecords[page, level, RECORDS_Actions] < 0)
            {
                instance.levelRecords[page, level, RECORDS_Actions] = newActions;
                instance.levelDetails[page, level, DETAILS_Actions].text = "Actions :: " + instance.levelRecords[page, level, RECORDS_Actions];
            }

            if(newTime < instance.levelRecords[page, level, RECORDS_Time] || instance.levelRecords[page, level, RECORDS_Time] < 0)
            {
                instance.levelRecords[page, level, RECORDS_Time] = newTime;                
                instance.levelDetails[page, level, DETAILS_Time].text = "Time :: " + instance.levelRecords[page, level, RECORDS_Time];
            }

            // Trophies are checked only when this level is the one LevelConstructor has loaded,
            // because the thresholds come from that loaded level. The new run is compared, not the
            // stored best, and a trophy once earned is never removed.
            Vector2 levelIndex = LevelConstructor.GetLevelIndex();
            if(Mathf.RoundToInt(levelIndex.x) == page && Mathf.RoundToInt(levelIndex.y) == level)
            {
                if(!instance.levelRecords_Trophies[page, level, RECORDS_Actions] && newActions <= LevelConstructor.GetLevelActionsTrophy())
                {
                    instance.levelRecords_Trophies[page, level, RECORDS_Actions] = true;
                    instance.levelTrophies[page, level, RECORDS_Actions] = UISprite.create(instance.pageToolkits[page], "Action Trophy.png", 0, 0);
                    instance.levelTrophies[page, level, RECORDS_Actions].parentUIObject = instance.levels[page, level];
                    instance.levelTrophies[page, level, RECORDS_Actions].setSize(instance.levels[page, level].width / 4, instance.levels[page, level].height / 4);
                    instance.levelTrophies[page, level, RECORDS_Actions].positionFromTopLeft(0.175f, 0);                        
                    instance.levelTrophies[page, level, RECORDS_Actions].color = Color.black;
                }
                if(!instance.levelRecords_Trophies[page, level, RECORDS_Time] && newTime <= LevelConstructor.GetLevelTimeTrophy())
                {
                    instance.levelRecords_Trophies[page, level, RECORDS_Time] = true;
                    instance.levelTrophies[page, level, RECORDS_Time] = UISprite.create(instance.pageToolkits[page], "Time Trophy.png", 0, 0);
                    instance.levelTrophies[page, level, RECORDS_Time].parentUIObject = instance.levels[page, level];  
                    instance.levelTrophies[page, level, RECORDS_Time].setSize(instance.levels[page, level].width / 4, instance.levels[page, level].height / 4);
                    instance.levelTrophies[page, level, RECORDS_Time].positionFromTopRight(0.175f, 0);                        
                    instance.levelTrophies[page, level, RECORDS_Time].color = Color.black;                    
                }
            }

            // Writes the records and trophies; the unlock state is written separately by
            // UnlockLevel.
            SaveLevel(page, level);

            // With the demo flag set, only indices below 7 unlock anything, and finishing a later
            // level shows a toast instead. Otherwise the next level on the page unlocks, and
            // finishing index 13 also unlocks the next page's first level.
            if(!MainMenuUI.DEMO_VERSION || level < 7)
            {
                if(level + 1 < NUM_LEVEL_PER_PAGE)
                {
                    UnlockLevel(page, level + 1);
                }
                if(level == 13 && page + 1 < NUM_PAGES)
                {
                    UnlockLevel(page + 1, 0);                
                }
            }
            else
            {
                ToastUI.AddToast("This is as far as the demo goes. If you'd like to continue, you can purchase the full version in the Google Play store for just $1.99!", "demo over", 5, ToastUI.ToastPosition.Bottom, ToastUI.ToastImpact.Normal);
            }
        }
    }    

    public static bool HasActionTrophy(int page, int level)
    {
        if(instance != null)
        {
            return instance.levelRecords_Trophies[page, level, RECORDS_Actions];
        }

        return false;
    }

    /// <summary>
    /// Returns -1 when the level has no record yet, and 1000 when no instance exists.
    /// </summary>
    public static int GetActionRecord(int page, int level)
    {
        if(instance != null)
        {
            return instance.levelRecords[page, level, RECORDS_Actions];
        }

        return 1000;
    }

    public static bool HasTimeTrophy(int page, int level)
    {
        if(instance != null)
        {
            return instance.levelRecords_Trophies[page, level, RECORDS_Time];
        }

        return false;
    }

    /// <summary>
    /// Same defaults as GetActionRecord: -1 when there is no record, 1000 when no instance exists.
    /// </summary>
    public static int GetTimeRecord(int page, int level)
    {
        if(instance != null)
        {
            return instance.levelRecords[page, level, RECORDS_Time];
        }

        return 1000;
    }

    public static bool IsLevelUnlocked(int page, int level)
    {
        if(instance != null)
        {
            return (instance.levelUnlocked[page, level] == LevelLock.Unlocked);
        }

        return false;
    }

    /// <summary>
    /// Counts unlocked levels across all pages, or returns 0 with no instance. Level 1-1 is
    /// unlocked by default, so a fresh save gives 1.
    /// </summary>
    public static int GetNumLevelsUnlocked()
    {
        int numUnlocked = 0;

        if(instance != null)
        {
            for(int page = 0; page < NUM_PAGES; ++page)
            {
                for(int level = 0; level < NUM_LEVEL_PER_PAGE; ++level)
                {
                    if(instance.levelUnlocked[page, level] == LevelLock.Unlocked)
                    {
                        ++numUnlocked;
                    }
                }
            }
        }

        return numUnlocked;        
    }

    /// <summary>
    /// Counts earned action trophies across all 64 levels; returns 0 with no instance.
    /// </summary>
    public static int GetNumActionTrophies()
    {
        int numTrophies = 0;

        if(instance != null)
        {
            for(int page = 0; page < NUM_PAGES; ++page)
            {
                for(int level = 0; level < NUM_LEVEL_PER_PAGE; ++level)
                {
                    if(instance.levelRecords_Trophies[page, level, RECORDS_Actions])
                    {
                        ++numTrophies;
                    }
                }
            }
        }

        return numTrophies;        
    }

    public static int GetNumTimeTrophies()
    {
        int numTrophies = 0;

        if(instance != null)
        {
            for(int page = 0; page < NUM_PAGES; ++page)
            {
                for(int level = 0; level < NUM_LEVEL_PER_PAGE; ++level)
                {
                    if(instance.levelRecords_Trophies[page, level, RECORDS_Time])
                    {
                        ++numTrophies;
                    }
                }
            }
        }

        return numTrophies;        
    }



    /// <summary>
    /// Reads every level's unlock flag, records and trophy flags from PlayerPrefs, under keys such
    /// as "Level 2-3:Actions". Defaults: only level 1-1 unlocked, records -1 (none), and no
    /// trophies. Does nothing until instance is set.
    /// </summary>
    public static void LoadAllLevelData()
    {
        if(instance != null)
        {
            for(int page = 0; page < NUM_PAGES; ++page)
            {
                for(int level = 0; level < NUM_LEVEL_PER_PAGE; ++level)
                {
                    // The stored int is cast straight to LevelLock. The default is 1 (Unlocked)
                    // only for page 0, index 0.
                    instance.levelUnlocked[page, level] = (LevelLock)PlayerPrefs.GetInt("Level " + (page + 1) + "-" + (level + 1) + ":Unlocked", (page == 0 && level == 0) ? 1 : 0);
                    
                    instance.levelRecords[page, level, RECORDS_Actions] = PlayerPrefs.GetInt("Level " + (page + 1) + "-" + (level + 1) + ":Actions", -1);
                    instance.levelRecords[page, level, RECORDS_Time] = PlayerPrefs.GetInt("Level " + (page + 1) + "-" + (level + 1) + ":Time", -1);

                    // Any nonzero stored value counts as an earned trophy.
                    instance.levelRecords_Trophies[page, level, RECORDS_Actions] = (PlayerPrefs.GetInt("Level " + (page + 1) + "-" + (level + 1) + ":ActionTrophy", 0) == 0 ? false : true);
                    instance.levelRecords_Trophies[page, level, RECORDS_Time] = (PlayerPrefs.GetInt("Level " + (page + 1) + "-" + (level + 1) + ":TimeTrophy", 0) == 0 ? false : true);
                }
            }
        }
    }

    /// <summary>
    /// Saves one level's two records and two trophy flags as ints, writing each trophy as 1 or 0.
    /// </summary>
    public static void SaveLevel(int page, int level)
    {
        if(instance != null)
        {
            PlayerPrefs.SetInt("Level " + (page + 1) + "-" + (level + 1) + ":Actions", instance.levelRecords[page, level, RECORDS_Actions]);
            PlayerPrefs.SetInt("Level " + (page + 1) + "-" + (level + 1) + ":Time", instance.levelRecords[page, level, RECORDS_Time]);

            PlayerPrefs.SetInt("Level " + (page + 1) + "-" + (level + 1) + ":ActionTrophy", instance.levelRecords_Trophies[page, level, RECORDS_Actions] ? 1 : 0);
            PlayerPrefs.SetInt("Level " + (page + 1) + "-" + (level + 1) + ":TimeTrophy", instance.levelRecords_Trophies[page, level, RECORDS_Time] ? 1 : 0);
        }
    }

}
