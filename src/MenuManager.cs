/*
 * Drives every full-screen menu of the game by sliding panel Transforms in and out through their
 * moveControl components, while remembering the active and previous menu so back navigation can
 * reverse the last slide. Awake fills static pools of shared header bars and buy texts and
 * registers Offers callbacks; Start hides all panels and then either opens the main menu or goes
 * straight into play. initMenu is the one transition routine: it sends the current panel off
 * screen, shows a one-time tutorial per menu from a bitmask, attaches a pooled header to the
 * target panel and slides it to the origin, and the many init* wrappers only choose its direction
 * and orientation. Update turns an Escape press into the back action of whatever is visible, and
 * OnApplicationPause saves state, schedules or cancels local notifications and grants the weekly
 * welcome-back coins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;

using AssemblyCSharp;

/// <summary>
/// Unity component that owns the menu state machine; the Transforms below are assigned in the scene
/// and each one must carry a moveControl, since Start and initMenu call
/// GetComponent&lt;moveControl&gt;() on them without null checks.
/// </summary>
public class MenuManager : MonoBehaviour
{

    /// <summary>
    /// Besides naming menus, each value is used as a bit position in isSeeMenuTutorial and in the
    /// tutorial text keys: mainMenu = 11 gives bit 1 &lt;&lt; 11 = 2048 and the keys
    /// MENU_TUTORIAL_TITLE_2048 and MENU_TUTORIAL_TEXT_2048. Renumbering a value therefore changes
    /// which tutorials count as seen and which strings are looked up; the largest value, 27, still
    /// fits in a 32-bit shift.
    /// </summary>
    public enum menus
    {
        none = 0,
        shapeShop = 1,
        hatsShop = 2,
        bonuses = 3,
        colors = 4,
        collectible = 5,
        pixelWall = 6,
        shapeCreator = 7,
        tutorialMenu1 = 8,
        tutorialMenu2 = 9,
        tutorialMenu3 = 10,
        mainMenu = 11,
        endGameMenu = 12,
        highScoreMenu = 13,
        pause = 14,
        selectSize = 15,
        options = 16,
        shopMain = 17,
        shopCoins = 18,
        credits = 19,
        pixelBook = 20,
        stats = 21,
        wallpapers = 22,
        wallpaperGen = 23,
        pixelWallsSelect = 24,
        unlockShow = 25,
        leaderboard = 26,
        megaToken = 27,
    }

    /// <summary>
    /// Key name string; the mask it relates to is held in isSeeMenuTutorial, which initMenu and
    /// initShopMenuTutorial update.
    /// </summary>
    public const string isSeeMenuTutorialKey = "SeeMenuTutorial";
    public const int isSeeMenuTutorialResetValue = 2013265793;
    /// <summary>
    /// Awake renames every pooled header to this, so initMenu can find an already attached header
    /// with FindChild(topMenuName) and Update can reach its back button at topMenuName +
    /// "/Left/buttonBack".
    /// </summary>
    public const string topMenuName = "zTopMenuHolder";
    /// <summary>
    /// Every object in buyTextPool is given this name in Awake, so all pooled buy texts share one
    /// name regardless of whether they are clones or the original.
    /// </summary>
    public const string buyTextName = "zBuyText";

    public const string socialNotificationKey = "socialNotificationKey";
    /// <summary>
    /// Cleared by initMenu and endMenuScene, set again at the end of Start and when the app is
    /// backgrounded outside the pause menu; both global wall dialog methods do nothing while it is
    /// false.
    /// </summary>
    public bool started = true;
    /// <summary>
    /// Gates the second, leaderboard-related notification scheduled in OnApplicationPause; the
    /// weekly coin notification is scheduled regardless.
    /// </summary>
    public bool socialNotification = true;
    public string senderID = "YOUR_GCM_SENDER_ID";

    //celkove ovladaci panely
    public Transform pause = null;

    /// <summary>
    /// Shown and hidden together with the pause overlay by showWaiting.
    /// </summary>
    public tk2dTextMesh waitText = null;

    //pauza je sprevadzana endlevelmenu objektom v ktorom je PauseScript
    public Transform endLevelMenu = null;
    public Transform mainMenu = null;
    public Transform highScoreMenu = null;

    public Transform shapeShopMenu = null;
    public Transform sizeSelectMenu = null;
    public Transform optionsMenu = null;
    public Transform shopMainMenu = null;
    public Transform coinShopMenu = null;
    public Transform hatsShopMenu = null;
    public Transform pixelWallMenu = null;
    public Transform credistMenu = null;
    public Transform colorShop = null;
    public Transform bonusShop = null;
    public Transform pixelBook = null;
    public Transform statsMenu = null;
    public Transform collectibleMenu = null;
    public Transform wallpapersMenu = null;
    public Transform wallpaperShow = null;
    public Transform pixelWallsMenu = null;
    public Transform unlockMenu = null;
    public Transform leaderboardMenu = null;
    public Transform megatokenMenu = null;
    /// <summary>
    /// Position of the pause overlay saved by showWaiting(true) and restored by showWaiting(false).
    /// </summary>
    Vector3 pausePos = new Vector3(0, 0, -8);
    public Transform shapeCreator = null;
    /// <summary>
    /// Supplies the layout numbers every slide is computed from (lines, inLine, stepSize,
    /// speedMult, fallTime) as well as the alive, reviveShow and stats state read throughout this
    /// class.
    /// </summary>
    public GridManager gameManager;

    /// <summary>
    /// Menu currently on screen; menus.none means gameplay or no panel. Update, initMenu and most
    /// init* wrappers branch on it, so it must be set after each transition.
    /// </summary>
    public menus activeMenu = menus.none;
    /// <summary>
    /// Menu left by the last transition; initMenu only overwrites it when the target differs from
    /// activeMenu, so reopening the same menu keeps the older history that initPrevMenu returns to.
    /// </summary>
    public menus lastMenu = menus.none;

    /// <summary>
    /// Direction sign and orientation of the last transition (orientation 1 slides vertically, any
    /// other value horizontally). initPrevMenu replays them with the sign flipped, and several
    /// initMenu cases overwrite them after the switch so the way back is fixed no matter how the
    /// menu was entered.
    /// </summary>
    public int lastDir = 1, lastOri = 1;
    public MissionInMenusHolder menuHolder = null;

    /// <summary>
    /// Panel that initMenu and endMenuScene slide out and that Update searches for a back button;
    /// it stays null until the first menu opens, which hideTutorialDialog checks for.
    /// </summary>
    private Transform activeMenuTransform = null;

    /// <summary>
    /// Bitmask of menus whose tutorial dialog has been shown, bit (int)menu per menu; initMenu
    /// shows the dialog only while the bit is clear.
    /// </summary>
    public int isSeeMenuTutorial;

    public bool returToEndscreenMenuInsteadMainMenu = false; //toto bude true ak je spustene menu pre vymeny in missionach z endscreen menu
    public bool returnToEndscreenMenuInsteadShopMenu = false;
    /// <summary>
    /// When true, menuHolder stays hidden and initPixelBook and initShopMain return to the unlock
    /// view instead of their normal target; opening unlockShow and initEndGameMenu clear it.
    /// </summary>
    public bool returnToUnlockMenu = false;

    public Transform topMenuPrefab = null;
    /// <summary>
    /// Static stack of header bars filled in Awake with three objects. A panel without a header
    /// child pops one and the header then stays parented under that panel, so later visits find it
    /// by name instead of popping again.
    /// </summary>
    public static Stack<Transform> topMenus = null;
    public Transform buyText = null;
    /// <summary>
    /// Static pool of 24 inactive buy-text objects built in Awake; nothing in this class takes from
    /// it.
    /// </summary>
    public static Stack<Transform> buyTextPool = null;
    public bool backToPixelWall = false;
    /// <summary>
    /// Multiplier captured by getLastOffTime before the stored value is reset to 1, so the dialog
    /// shown later by tryLastOffTime displays the amount that was actually granted.
    /// </summary>
    int coinMultLastShow = 1;
    /// <summary>
    /// Hat index cycled by unlockHatTest("a"): it runs 1, 2, ... 16 and wraps back to 1 on the next
    /// call.
    /// </summary>
    int tmpIntHatsUnlock = 1;
    /// <summary>
    /// Runs before Start and before any button can call initMenu, which is why the pools that
    /// initMenu pops from are built here.
    /// </summary>
    private void Awake()
    {
        topMenus = new Stack<Transform>(3);
        // Two clones are made; their coin texts go into allCoinsInMenus slots 2 and 3 (x = 0 gives
        // slot 2, x = 1 gives slot 3) and the prefab's own coin text takes slot 4, so stats can
        // refresh the coin counter on every header.
        for (int x = 0; x < 2; x++)
        {
            Transform ins = Transform.Instantiate(topMenuPrefab) as Transform;
            ins.name = topMenuName;
            // The path Right/CoinText-Prefab must exist in the header prefab; FindChild returns
            // null otherwise and GetComponent on it throws.
            gameManager.stats.allCoinsInMenus[x + 2] = ins.FindChild("Right/CoinText-Prefab").GetComponent<tk2dTextMesh>();
            ins.gameObject.SetActive(false);
            topMenus.Push(ins);

        }
        topMenuPrefab.name = topMenuName; //chcem aby meno tohto menu sa nemenilo kvoli hladani
        gameManager.stats.allCoinsInMenus[4] = topMenuPrefab.FindChild("Right/CoinText-Prefab").GetComponent<tk2dTextMesh>();
        topMenuPrefab.gameObject.SetActive(false);
        // The prefab itself is pushed last, and a Stack is last in, first out, so the first panel
        // needing a header receives the prefab object, then the clone from x = 1, then the one
        // from x = 0.
        topMenus.Push(topMenuPrefab);

        buyTextPool = new Stack<Transform>(24);

        // 23 clones plus the original buyText pushed below make 24 objects, matching the capacity
        // given to the stack.
        for (int x = 0; x < 23; x++)
        {
            Transform ins = Transform.Instantiate(buyText) as Transform;
            ins.gameObject.SetActive(false);
            ins.name = buyTextName;
            buyTextPool.Push(ins);

        }

        buyText.name = buyTextName;
        buyText.gameObject.SetActive(false);
        buyTextPool.Push(buyText);

        // Offers UI updates are driven from Unity's own loop instead of a separate update method.
        Offers.setOffersUpdateMethod(Offers.OffersUIUpdateMethod.USE_INTERNAL_UNITY_LOOP);
        // The handlers are registered by string name, so renaming OnPauseDrawing,
        // OnRestartDrawing, OnOffersReleased or OnOffersClosed silently breaks the callback
        // without a compile error.
        Offers.registerForOffersNotification(Offers.OffersCallbackIdentifier.OFFERS_PAUSE_DRAWING_NOTIFICATION, "menuManager", "OnPauseDrawing");
        Offers.registerForOffersNotification(Offers.OffersCallbackIdentifier.OFFERS_RESUME_DRAWING_NOTIFICATION, "menuManager", "OnRestartDrawing");
        Offers.registerForOffersNotification(Offers.OffersCallbackIdentifier.OFFERS_RELEASED_NOTIFICATION, "menuManager", "OnOffersReleased");
        Offers.registerForOffersNotification(Offers.OffersCallbackIdentifier.OFFERS_CLOSED_NOTIFICATION, "menuManager", "OnOffersClosed");
    }

    /// <summary>
    /// Receiver for the pause-drawing notification registered in Awake; the name and single string
    /// parameter must stay as they are for the string registration to match.
    /// </summary>
    public void OnPauseDrawing(string message)
    {

    }

    public void OnRestartDrawing(string message)
    {

    }

    public void OnOffersReleased(string message)
    {
       
    }

    public void OnOffersClosed(string message)
    {
 
    }

    /// <summary>
    /// Ends the Offers and Terms sessions started for this run when the application quits.
    /// </summary>
    private void OnApplicationQuit()
    {
        Offers.closeOffersSession();
        Terms.closeTermsSession();
    }

    /// <summary>
    /// Stores the registration string in token and, if a friend sync was requested, starts it only
    /// now that a token exists.
    /// </summary>
    private void remoteRegistrationSucceededEvent(string str)
    {
        token = str;

        if (syncFriends)
        {
            gameManager.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().synchronizeFriends();
        }
    }

    /// <summary>
    /// On failure a fixed string is stored in token and the friend sync still runs, so a pending
    /// sync is not lost when registration fails.
    /// </summary>
    private void remoteRegistrationFailedEvent(string str)
    {
        token = "a";
        if (syncFriends)
        {
            gameManager.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().synchronizeFriends();
        }

    }

    private void unregistrationOK()
    {

    }

    private void unregistrationFail(string error)
    {

    }

    private void receivNotification(Dictionary<string, object> dic)
    {

    }

    /// <summary>
    /// When true, OnApplicationPause checks the version on every resume; it is reset to false at
    /// the end of each resume.
    /// </summary>
    public bool askversionAlways = false;
    // Use this for initialization
    void Start()
    {
        // The Offers session is opened for portrait and landscape-left orientation with the Google
        // store type.
        Offers.initialiseOffersSession("universal",
            Offers.OffersInterfaceOrientationMask.PORTRAIT | Offers.OffersInterfaceOrientationMask.LANDSCAPE_LEFT, Offers.OffersAndroidStoreType.GOOGLE_MARKET);

        // IDs saved by OnApplicationPause; cancelling them here prevents a reminder scheduled last
        // session from firing while the game is running.
        if (DataSaver.hasIntKey("TimedNotificationID"))
        {
            var id = DataSaver.GetInt("TimedNotificationID", 0);
            Prime31.EtceteraAndroid.cancelNotification(id);
        }

        if (DataSaver.hasIntKey("FBNotification"))
        {
            var id = DataSaver.GetInt("FBNotification", 0);
            Prime31.EtceteraAndroid.cancelNotification(id);
        }

       Prime31.EtceteraAndroid.checkForNotifications();

        
        // Reset to the same fixed value the registration-failure handler uses, until
        // remoteRegistrationSucceededEvent stores a real one.
        token = "a";

        gameManager.stats.getGlobalPixelwall();

        // All panels start inactive so that only the menu chosen below becomes visible; the main
        // menu is left out here because initMenu activates it in the first branch and the else
        // branch deactivates it itself.
        endLevelMenu.GetComponent<moveControl>().setActive(false);
        highScoreMenu.GetComponent<moveControl>().setActive(false);
        shapeShopMenu.GetComponent<moveControl>().setActive(false);
        sizeSelectMenu.GetComponent<moveControl>().setActive(false);
        optionsMenu.GetComponent<moveControl>().setActive(false);
        shopMainMenu.GetComponent<moveControl>().setActive(false);
        coinShopMenu.GetComponent<moveControl>().setActive(false);
        hatsShopMenu.GetComponent<moveControl>().setActive(false);
        pixelWallMenu.GetComponent<moveControl>().setActive(false);
        credistMenu.GetComponent<moveControl>().setActive(false);
        colorShop.GetComponent<moveControl>().setActive(false);
        bonusShop.GetComponent<moveControl>().setActive(false);
        pixelBook.GetComponent<moveControl>().setActive(false);
        statsMenu.GetComponent<moveControl>().setActive(false);
        collectibleMenu.GetComponent<moveControl>().setActive(false);
        wallpapersMenu.GetComponent<moveControl>().setActive(false);
        wallpaperShow.GetComponent<moveControl>().setActive(false);
        pixelWallsMenu.GetComponent<moveControl>().setActive(false);
        unlockMenu.GetComponent<moveControl>().setActive(false);
        leaderboardMenu.GetComponent<moveControl>().setActive(false);
        megatokenMenu.GetComponent<moveControl>().setActive(false);
        shapeCreator.GetComponent<moveControl>().setActive(false);
        
        // With showTutorial set the main menu opens with a downward slide; otherwise missions are
        // put back, the main menu is hidden, endMenuScene runs with activeMenu still none (so it
        // only resets state) and play starts with argument 1.
        if (gameManager.stats.showTutorial)
        {       
            initMenu(menus.mainMenu, 1, 1);
        }
        else
        {
            menuHolder.putBackMissions();
            mainMenu.GetComponent<moveControl>().setActive(false);            
            endMenuScene();
            gameManager.startPlay(1);
            
        }
        // initMenu cleared started a moment ago; setting it here means the game counts as started
        // whichever branch ran.
        started = true;
    }

    /// <summary>
    /// Static gate for social features: leaderboard notification scheduling, the connect dialog in
    /// the leaderboard menu, both global wall dialogs and the weekly score blink all check it.
    /// </summary>
    public static bool TermsOK = false;
    public string token;
    public bool syncFriends = false;
    /// <summary>
    /// Set once quitting begins; tryActiveOffers then refuses to reactivate the Offers UI during
    /// the fade-out.
    /// </summary>
    public static bool exiting = false;

    /// <summary>
    /// Quits behind a black cover: a sprite from GridData.pool is centred on the camera at z -9.7
    /// and scaled to a tenth of the scaled resolution plus 20 per axis, e.g. a width of 768 gives
    /// 768 / 10 + 20 = 96.8. Two end-of-frame waits let the cover render before the camera is
    /// disabled, then 0.1 s later the app quits.
    /// </summary>
    IEnumerator quitCorutine()
    {
        exiting = true;
        Offers.deactivateOffersUI();
        Transform bgFade = GridData.pool.Pop();
        bgFade.gameObject.SetActive(true);
        bgFade.localPosition = new Vector3(gameManager.cam.ScaledResolution.x / 2, gameManager.cam.ScaledResolution.y / 2 + gameManager.cam.transform.localPosition.y, -9.7f);
        bgFade.GetComponent<tk2dSprite>().color = Color.black;
        bgFade.GetComponent<tk2dSprite>().scale = new Vector3(gameManager.cam.ScaledResolution.x / 10 + 20, gameManager.cam.ScaledResolution.y / 10 + 20, 1);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        gameManager.cam.GetComponent<Camera>().enabled = false;
        yield return new WaitForSeconds(0.1f);
        Application.Quit();

    }
    /// <summary>
    /// Key states from the previous frame: Escape acts only on the frame it goes from released to
    /// held, and every early return in Update stores the current state so a held key cannot fire
    /// again on the next frame.
    /// </summary>
    private bool lastMenuButton = false, lastEscButton = false;
    /// <summary>
    /// UTC time the app last went to the background or was resumed; DateTime.MinValue until the
    /// first pause or until getLastOffTime parses the saved value, which disables the weekly reward
    /// check on resume.
    /// </summary>
    private DateTime lastGoSleep = DateTime.MinValue;
    // Update is called once per frame
    void Update()
    {
        // During normal play both flags are forced to true, so a key still held when the player
        // dies must be released before it acts on the menu that appears.
        if (gameManager.alive && !gameManager.stats.showTutorial)
        {
            lastEscButton = true;
            lastMenuButton = true;
            return;
        }
        if (Input.GetKey(KeyCode.Escape) && !lastEscButton)
        {
            // An open dialog takes precedence: Escape presses its cancel button if that button is
            // visible, otherwise its OK button.
            if (gameManager.stats.dialog.gameObject.activeSelf)
            {
                if (gameManager.stats.dialog.cancelButton.gameObject.activeSelf)
                {
                    gameManager.stats.dialog.cancel();
                }
                else
                {
                    gameManager.stats.dialog.ok();
                }

            }
            else
            {
                // While the mission animation backdrop of the end menu is visible, Escape opens
                // the leaderboard instead of leaving the menu.
                if (activeMenu == menus.endGameMenu && gameManager.stats.missionAnimBG.gameObject.activeSelf)
                {
                    gameManager.stats.showLeaderboard();
                    lastEscButton = Input.GetKey(KeyCode.Escape);
                    return;
                }

                if (optionsMenu.GetComponent<OptionsMenu>().about.gameObject.activeSelf)
                {
                    optionsMenu.GetComponent<OptionsMenu>().about.gameObject.SetActive(false);
                    lastEscButton = Input.GetKey(KeyCode.Escape);
                    return;
                }

                // In the coin and megatoken shops an active pause overlay means showWaiting(true)
                // is blocking input, so Escape is swallowed until the wait ends.
                if (activeMenu == menus.shopCoins || activeMenu == menus.megaToken)
                {
                    if (pause.gameObject.activeSelf)
                    {
                        lastEscButton = Input.GetKey(KeyCode.Escape);
                        return;
                    }
                }

                // When the mission holder is pulled out past x -325 outside of play, Escape sends
                // it a click instead of navigating away.
                if (menuHolder.gameObject.activeSelf && menuHolder.mover.offXpos > -325f && !gameManager.alive)
                {
                    menuHolder.Click();
                    lastEscButton = Input.GetKey(KeyCode.Escape);
                    return;
                }

                // On the main menu Escape asks to exit; the dialog callback saves the pixel wall
                // and the preferences before starting quitCorutine, so nothing is lost when
                // Application.Quit runs.
                if (activeMenu == menus.mainMenu)
                {
                    gameManager.stats.dialog.initDialog(Language.Get("EXIT"), Language.Get("YES"), Language.Get("NO"), new DialogContainer.CallBack((int num, string str) =>
                    {
                        pixelWallMenu.GetComponent<PixelWallMenu>().save(false);
                        gameManager.stats.savePrefs(true);
                        StartCoroutine(quitCorutine());
                    }), 0, "", null, 0, "", -1);
                    lastEscButton = Input.GetKey(KeyCode.Escape);
                    return;

                }

                // The pixel wall unlock flow in initEndGameMenu sets activeMenu to unlockShow
                // while the pixel wall panel is visible; in that case Escape does nothing here and
                // the end menu is opened only for the plain unlock view.
                if (activeMenu == menus.unlockShow)
                {
                    if (!pixelWallMenu.gameObject.activeSelf)
                    {
                        initEndGameMenu();
                    }
                    lastEscButton = Input.GetKey(KeyCode.Escape);
                    return;
                }

                if (activeMenu == menus.highScoreMenu)
                {
                    initEndGameMenu();
                    lastEscButton = Input.GetKey(KeyCode.Escape);
                    return;
                }


                // With no menu, Escape either starts play when the game allows it or, if the
                // revive offer is showing, declines the revive.
                if (activeMenu == menus.none)
                {
                    if (!gameManager.alive && gameManager.allowStart)
                    {
                        gameManager.startAfterTutorial();
                    }

                    if (gameManager.alive && gameManager.reviveShow)
                    {
                        gameManager.reviveDie();
                    }

                    lastEscButton = Input.GetKey(KeyCode.Escape);
                    return;

                }

                // Panels differ in layout, so the back button is searched under several known
                // paths in turn and the first one found is used; a panel with none of them gets no
                // back action.
                Transform backBT = activeMenuTransform.FindChild(topMenuName + "/Left/buttonBack");

                if (backBT == null)
                {
                    backBT = activeMenuTransform.FindChild("top/Left/buttonBack");
                    if (backBT == null)
                    {
                        backBT = activeMenuTransform.FindChild("info-top/Left/BackButton");
                        if (backBT == null)
                        {
                            backBT = activeMenuTransform.FindChild("Down/Left/MainMenu");
                            if (backBT == null)
                            {
                                backBT = activeMenuTransform.FindChild("DOWN/Left/MainMenu");
                                if (backBT == null)
                                {
                                    backBT = activeMenuTransform.FindChild("Left/buttonBack");
                                }
                            }
                        }
                    }


                }

                // Reproduces a tap: the button's own message is sent to its own target, with its
                // parameter when one is set, and only when the button object is active, enabled
                // and has a target.
                if (backBT != null)
                {
                    tk2dButton bt = backBT.GetComponent<tk2dButton>();
                    if (bt != null && backBT.gameObject.activeSelf && bt.enabled && bt.targetObject)
                    {
                        if (bt.messageParam != null)
                        {
                            bt.targetObject.SendMessage(bt.messageName, bt.messageParam);
                        }
                        else
                        {
                            bt.targetObject.SendMessage(bt.messageName);
                        }
                    }
                }
            }
        }

        // Stored every frame that reaches the end, so the next frame can detect a new press.
        lastMenuButton = Input.GetKey(KeyCode.Menu);
        lastEscButton = Input.GetKey(KeyCode.Escape);
    }
    /// <summary>
    /// The bool parameter hides the pause Transform field, so inside this method pause means "going
    /// to background". True saves state and schedules reminders; false grants the weekly reward,
    /// cancels reminders, resets the weekly best when a new week has started and refreshes online
    /// data after absences over two minutes.
    /// </summary>
    void OnApplicationPause(bool pause)
    {


        if (pause)
        { //ked ide aplikacia do backgroundu

            // The pixel wall is saved first so its state survives if the OS kills the app while it
            // is in the background.
            pixelWallMenu.GetComponent<PixelWallMenu>().save(true);

            // A missing key counts as multiplier 2, so the first weekly reminder advertises
            // WeekCoinReward * 2 = 200 coins; after a reward is granted the stored value is 1 and
            // the text shows 100.
            int mult = DataSaver.GetInt("coinAfterWeekMult", 2);

            // Seven days in seconds: 7 * 24 * 60 * 60 = 604800, the delay before the coin reminder
            // fires.
            long days = 7 * 24 * 60 * 60;

            var notifyd = new Prime31.AndroidNotificationConfiguration(days, Language.Get("GAME_TITLE"), string.Format(Language.Get("LOCALNOTIFICATION_168"), WeekCoinReward * mult), string.Format(Language.Get("LOCALNOTIFICATION_168"), WeekCoinReward * mult));
            notifyd.smallIcon = "small_icon";
            notifyd.largeIcon = "large_icon";
            notifyd.extraData = "";
            int id = Prime31.EtceteraAndroid.scheduleNotification(notifyd);
            // The returned ID is saved so Start and the resume branch below can cancel this
            // reminder.
            DataSaver.SetInt("TimedNotificationID", id);

            var fb = pixelWallMenu.GetComponent<PixelWallMenu>().fbLeaderBoards;
            // The weekly leaderboard reminder is scheduled only with social notifications on, a
            // valid session, more than one entry in the leaderboard data and accepted terms.
            if (socialNotification && FacebookAndroid.isSessionValid() && fb.data.Count > 1 && TermsOK)
            {
                DateTime when = DateTime.UtcNow;
                // A known reset time gives the next reset directly as when plus resetAfter
                // seconds.
                if (fb.when > DateTime.MinValue)
                {
                    when = fb.when.AddSeconds(fb.resetAfter);
                }
                else
                {
                    when = DateTime.UtcNow;
                    // Without one, the time is rolled back to Sunday 00:00 UTC of the current week
                    // (DayOfWeek counts Sunday as 0) and moved forward 3 days 8 hours to Wednesday
                    // 08:00 UTC; on a Thursday at 10:00 that Wednesday is already past, so seven
                    // days are added and the reminder targets next Wednesday 08:00.
                    when -= new TimeSpan((int)when.DayOfWeek, when.Hour, when.Minute, when.Second);
                    when += new System.TimeSpan(3, 8, 0, 0);
                    if (when < DateTime.UtcNow)
                    {
                        when = when.AddDays(7);
                    }
                }

                // The delay is the whole number of seconds from now until the computed reset time.
                notifyd = new Prime31.AndroidNotificationConfiguration((long)(when - DateTime.UtcNow).TotalSeconds, Language.Get("GAME_TITLE"), Language.Get("NEW_WEEK_START"), Language.Get("NEW_WEEK_START"));
                notifyd.smallIcon = "small_icon";
                notifyd.largeIcon = "large_icon";
                notifyd.extraData = "";
                int fbid = Prime31.EtceteraAndroid.scheduleNotification(notifyd);
                DataSaver.SetInt("FBNotification", fbid);
            }

            lastGoSleep = DateTime.UtcNow;
            // Stored with the it-IT culture and "G" format; getLastOffTime parses with the same
            // culture, so both sides must change together or the saved time will no longer parse.
            DataSaver.SetString("lastGoSleepKey", lastGoSleep.ToString("G", (new System.Globalization.CultureInfo("it-IT"))));

            // In play or while the revive offer shows, the game is paused only outside the revive
            // offer and only when showTutorial is set, then data is flushed; in any other menu
            // except pause the preferences are saved and started is set; in the pause menu data is
            // flushed directly.
            if (activeMenu == menus.none || gameManager.reviveShow)
            {
                if (!gameManager.reviveShow && gameManager.stats.showTutorial)
                {
                    gameManager.pauseGame();
                }
                DataSaver.Save(true);
            }
            else if (activeMenu != menus.pause)
            {
                gameManager.stats.savePrefs(true);
                started = true;
            }
            else
            {
                DataSaver.Save(true);
            }
        }
        else
        {

            // More than seven days since lastGoSleep grants WeekCoinReward * gainCoinMultiplier *
            // stored multiplier, e.g. 100 * 1 * 2 = 200 coins on the first reward; the stored
            // multiplier then drops to 1 so later weekly rewards use the base amount.
            if (lastGoSleep > DateTime.MinValue && lastGoSleep.AddDays(7) < DateTime.UtcNow)
            {
                int mult = DataSaver.GetInt("coinAfterWeekMult", 2);
                gameManager.stats.addCoin(WeekCoinReward * gameManager.stats.gainCoinMultiplier * mult, false);
                DataSaver.SetInt("coinAfterWeekMult", 1);
                gameManager.stats.dialog.initbackDialog(Language.Get("GAIN_COIN"), Language.Get("OK"), "", null, 0, "", null, gameManager.stats.gainCoinMultiplier, "", WeekCoinReward * mult, Language.Get("WELCOME_BACK"));
            }

            // Cancelled on resume so reminders meant for an absent player do not fire while the
            // game is open.
            if (DataSaver.hasIntKey("TimedNotificationID"))
            {
                var id = DataSaver.GetInt("TimedNotificationID", 0);
                Prime31.EtceteraAndroid.cancelNotification(id);
            }

            if (DataSaver.hasIntKey("FBNotification"))
            {
                var id = DataSaver.GetInt("FBNotification", 0);
                Prime31.EtceteraAndroid.cancelNotification(id);
            }

            Prime31.EtceteraAndroid.checkForNotifications();


            // Computes the start of the current weekly period: with a known reset time it is the
            // next reset minus seven days, otherwise the latest Wednesday 08:00 UTC not after now.
            // On a Tuesday at 12:00 this week's Wednesday lies ahead, so seven days are subtracted
            // and the previous Wednesday is used.
            DateTime when = gameManager.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().when.AddSeconds(gameManager.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().resetAfter);
            if (gameManager.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().when == DateTime.MinValue)
            {
                when = DateTime.UtcNow;
                when -= new TimeSpan((int)when.DayOfWeek, when.Hour, when.Minute, when.Second);
                when += new System.TimeSpan(3, 8, 0, 0);
                if (when > DateTime.UtcNow)
                {
                    when = when.AddDays(-7);
                }
            }
            else
            {
                when = when.AddDays(-7);
            }


            // A weekly best recorded before the period start belongs to an old week, so it is
            // zeroed, the cached leaderboard position cleared and the main menu score text
            // redrawn.
            if (when > gameManager.stats.highWeekPixelTime)
            {
                gameManager.stats.highWeekPixel = 0;
                gameManager.stats.lastPosInLeaderboard = -1;
                gameManager.stats.highScoreInMainMenu.texts[1] = string.Format(Language.Get("BEST_THIS_WEEK"), gameManager.stats.highWeekPixel);
                gameManager.stats.highScoreInMainMenu.display(0);
                if (gameManager.stats.anyConnectedToFB && TermsOK)
                {
                    gameManager.stats.highScoreInMainMenu.startBlick(false);
                }
            }

            gameManager.stats.getGlobalPixelwall();
            if (askversionAlways)
            {
                gameManager.stats.askVersionIsOK();
            }

            // Absences longer than two minutes trigger a version check (unless one was already
            // done above) and, when getDatas is 3 or more or 0 or less, a refresh: the global wall
            // is rebuilt if it is on screen with a prepare step of 0 or more, otherwise the
            // player's own data and achievements are reloaded.
            if (DateTime.UtcNow - lastGoSleep > new TimeSpan(0, 2, 0))
            {
                if (!askversionAlways)
                {
                    gameManager.stats.askVersionIsOK();
                }

                int dataRes = gameManager.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().getDatas;
                if (dataRes >= 3 || dataRes <= 0)
                {
                    if (activeMenu == menus.pixelWall && pixelWallMenu.GetComponent<PixelWallMenu>().globalWallPrepareSteps >= 0)
                    {
                        pixelWallMenu.GetComponent<PixelWallMenu>().preparGlobalWall(pixelWallMenu.GetComponent<PixelWallMenu>().savedLastMenu);
                    }
                    else
                    {
                        gameManager.stats.getMe();
                        gameManager.stats.trophymanager.getFbAchievements();
                    }
                }
            }

            // Updated on resume too, so the seven-day check always measures from the last time the
            // app was in use.
            lastGoSleep = DateTime.UtcNow;

            askversionAlways = false;
        }

    }


    public void trySSButton()
    {
        
    }

    /// <summary>
    /// Central transition. dir is the slide sign and ori the orientation (1 vertical, anything else
    /// horizontal); the outgoing panel moves to +distance * dir and the incoming one starts at
    /// -distance * dir, so both travel the same way, e.g. with dir 1 the whole screen scrolls up.
    /// Callers must open menus through here so activeMenu, lastMenu, lastDir and lastOri stay
    /// consistent.
    /// </summary>
    public void initMenu(menus menu, int dir = 1, int ori = 1)
    {
        // Read once; most cases below pick the title scale from it so longer translated titles fit
        // the header.
        LanguageCode lang = Language.CurrentLanguage();
        if (menu == menus.endGameMenu)
        {
            // For each target the parent of menuHolder slides toward (0, 80) at speedMult /
            // fallTime.
            menuHolder.transform.parent.GetComponent<moveControl>().settarget(0, 80, gameManager.speedMult / gameManager.fallTime);
        }
        else
        {
            menuHolder.transform.parent.GetComponent<moveControl>().settarget(0, 80, gameManager.speedMult / gameManager.fallTime);
        }

        started = false;
        bool show = false;
        // Shows the menu's tutorial the first time only, e.g. shopMain = 17 tests bit 1 << 17 =
        // 131072 and uses keys ending in 131072. The bit is set immediately, and show makes the
        // header coin icons below use the -3.5 and -3.4 depths, the same values
        // hideTutorialDialog(1, "") gives the panel's existing header right away.
        if ((isSeeMenuTutorial & (1 << (int)menu)) == 0)
        {
            gameManager.stats.dialog.initDialogMenuTutorial(Language.Get("MENU_TUTORIAL_TITLE_" + (1 << ((int)menu)).ToString()), Language.Get("MENU_TUTORIAL_TEXT_" + (1 << ((int)menu)).ToString()),
                Language.Get("OK"), menu, hideTutorialDialog);
            isSeeMenuTutorial = isSeeMenuTutorial | (1 << ((int)menu));
            show = true;
            hideTutorialDialog(1, "");
        }

        // lastMenu is recorded before the switch changes activeMenu, so the endGameMenu case below
        // already sees the menu being left in lastMenu.
        if (menu != activeMenu)
        {
            lastMenu = activeMenu;
        }

        lastDir = dir;
        lastOri = ori;

        pause.gameObject.SetActive(false);

        // Everything in this block deals with the outgoing panel; when activeMenu is none there is
        // nothing to slide out.
        if (activeMenu != menus.none)
        {

            if (activeMenu == menus.mainMenu)
            {
                Offers.deactivateOffersUI();
            }

            // The hats shop saves its selection when it is left, whatever the next menu is.
            if (activeMenu == menus.hatsShop)
            {
                hatsShopMenu.GetComponent<HatCollection>().save();
            }

            // Leaving the end menu for size selection skips this slide, because that pair uses the
            // sideways exit set up further down.
            if (activeMenu != menus.endGameMenu || menu != menus.selectSize)
            {
                if (ori == 1)
                {
                    activeMenuTransform.GetComponent<moveControl>().settarget(0, dir * gameManager.lines * gameManager.stepSize, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                }
                else
                {
                    // Horizontal exit to x = -inLine * stepSize * 1.2 * dir, i.e. 1.2 screen
                    // widths to the side opposite to where the incoming panel starts.
                    activeMenuTransform.GetComponent<moveControl>().settarget(-gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                }

            }


            if (activeMenu == menus.wallpaperGen)
            {
                wallpaperShow.GetComponent<WallPaperGenerator>().setColorBack();
            }


            // The end menu clears its flying coins when its exit finishes; changeColorWorld is
            // called here because it only acts while activeMenu is still endGameMenu, which holds
            // until the switch below.
            if (activeMenu == menus.endGameMenu)
            {
                activeMenuTransform.GetComponent<moveControl>().cb = gameManager.stats.missionManager.clearFlayCoins;

                if (menu == menus.selectSize)
                {
                    activeMenuTransform.GetComponent<moveControl>().cb.Invoke(0f, false); //invokujem lebo tu uz dalsi callback nebude - a nechci aby bol resetovani pozicia
                    activeMenuTransform.GetComponent<moveControl>().cb = null;
                }

                changeColorWorld();

                // setinactive is added after the coin callback so the panel is deactivated once it
                // is off screen.
                activeMenuTransform.GetComponent<moveControl>().cb += activeMenuTransform.GetComponent<moveControl>().setinactive;
                if (menu == menus.selectSize)
                {
                    // For size selection the end menu jumps to x 2800 and moves up from there out
                    // of view, while the size menu appears in place at the origin.
                    activeMenuTransform.GetComponent<moveControl>().setPosition(2800, 0, true);
                    activeMenuTransform.GetComponent<moveControl>().cb += activeMenuTransform.GetComponent<moveControl>().setinactive;
                    activeMenuTransform.GetComponent<moveControl>().settarget(2800, 1400, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);

                }

            }
            else
            {

                // Assignment replaces any callbacks left from the panel's entry, so the only thing
                // left to run after the exit is deactivation.
                activeMenuTransform.GetComponent<moveControl>().cb = activeMenuTransform.GetComponent<moveControl>().setinactive;

            }

        }

        // menuHolder is hidden for game-like screens and whenever returnToUnlockMenu is set; all
        // other menus display it.
        if (menu == menus.shapeCreator || menu == menus.tutorialMenu1 || menu == menus.tutorialMenu2 || menu == menus.tutorialMenu3 || menu == menus.none
            || menu == menus.pause || menu == menus.highScoreMenu || menu == menus.wallpaperGen || menu == menus.pixelWall || menu == menus.unlockShow
            || returnToUnlockMenu)
        {
            menuHolder.hide();

        }
        else
        {
            menuHolder.dislpay();
        }

        // Each case positions the incoming panel off screen, activates it, sets its arrival
        // callback, targets (0, 0) and records it in activeMenuTransform and activeMenu. Values
        // without a case here (the three tutorialMenu values) leave activeMenu and
        // activeMenuTransform as they were.
        switch (menu)
        {

            // Only the state changes; activeMenuTransform still refers to the panel that is
            // sliding out.
            case menus.none:
                activeMenu = menu;
                break;


            case menus.shapeCreator:

                // Reuses the header already attached to this panel; only the first visit takes one
                // from the shared pool.
                Transform topM = shapeCreator.FindChild(topMenuName);
                if (topM == null)
                {
                    topM = topMenus.Pop();
                }

                topM.parent = shapeCreator;
                // Header sits at y -2400 / 40 = -60 and z -3 relative to the panel.
                topM.localPosition = new Vector3(0f, -2400f / 40, -3);
                topM.gameObject.SetActive(true);

                Transform textIn = topM.FindChild("descText");
                textIn.gameObject.SetActive(false);

                textIn = topM.FindChild("Title");

                textIn.GetComponent<tk2dTextMesh>().text = Language.Get("SHAPE_CREATOR");

                // Longer translations get smaller titles: 0.6 for FR, ES and JA, 0.7 for IT and
                // PT, 0.8 for the rest.
                if (lang == LanguageCode.FR)
                {
                    textIn.GetComponent<tk2dTextMesh>().scale = new Vector3(0.6f, 0.6f, 1);
                }
                else if (lang == LanguageCode.IT || lang == LanguageCode.PT)
                {
                    textIn.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 1);
                }
                else if (lang == LanguageCode.ES || lang == LanguageCode.JA)
                {
                    textIn.GetComponent<tk2dTextMesh>().scale = new Vector3(0.6f, 0.6f, 1);
                }
                else
                {
                    textIn.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 1);
                }
                textIn.GetComponent<tk2dTextMesh>().Commit();
                textIn.localPosition = new Vector3(20, 0, -0.5f);

                textIn = topM.FindChild("Left/buttonBack");

                tk2dButton btn = textIn.GetComponent<tk2dButton>();
                // The header's back button sends initPrevMenu to this object, so going back
                // returns to whichever menu opened the shape creator.
                btn.messageName = "initPrevMenu";
                btn.targetObject = this.gameObject;

                textIn = topM.FindChild("Right/hintButton");
                textIn.gameObject.SetActive(false);

                textIn = topM.FindChild("Right/Coin");
                // Coin icon and text depth depend on whether the tutorial dialog was just opened
                // by this call.
                textIn.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                textIn = topM.FindChild("Right/CoinText-Prefab");
                textIn.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);


                if (ori == 1)
                {
                    shapeCreator.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    shapeCreator.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                // Drawing is prepared before the slide starts so the panel is filled in while it
                // moves in.
                shapeCreator.GetComponent<ShapeCreator>().preparDraw();
                shapeCreator.GetComponent<moveControl>().setActive(true);
                shapeCreator.GetComponent<moveControl>().cb = null;
                shapeCreator.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = shapeCreator;
                activeMenu = menu;
                // Forced after the switch, so initPrevMenu from here always slides back with dir
                // -1 regardless of how the creator was entered.
                lastDir = 1;
                break;

            case menus.unlockShow:
            if (ori == 1)
            {
                unlockMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
            }
            else
            {
                // From the pixel wall the horizontal start is half of 768 plus ten times the wall
                // background's x scale, e.g. scale 100 gives (768 + 1000) / 2 = 884 times dir,
                // instead of the usual 1.2 screen widths.
                unlockMenu.GetComponent<moveControl>().setPosition(activeMenu == menus.pixelWall ? ((768f + pixelWallMenu.GetComponent<PixelWallMenu>().bg.scale.x * 10) / 2) * dir
                    : gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
            }
            unlockMenu.GetComponent<moveControl>().setActive(true);

            unlockMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
            activeMenuTransform = unlockMenu;
            activeMenu = menu;
            // Arriving at the unlock view consumes the return request so the next back press
            // follows normal navigation.
            returnToUnlockMenu = false;

            break;
            case menus.mainMenu:

                // The main menu always enters vertically from below, whatever ori is.
                mainMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                mainMenu.GetComponent<moveControl>().setActive(true);
                // reshowButton runs once the slide finishes; assignment drops any callback left
                // from an earlier exit.
                mainMenu.GetComponent<moveControl>().cb = mainMenu.GetComponent<MainMenuUpdater>().reshowButton;
                mainMenu.GetComponent<moveStarter>().startMoves();
                // The "new" label follows PixelBookMenu.setNew() and the leaderboard hint is shown
                // only without a valid session.
                mainMenu.FindChild("nearDown-control/WallButton/newLabel").gameObject.SetActive(pixelBook.GetComponent<PixelBookMenu>().setNew());
                mainMenu.FindChild("nearDown-control/Facebook/leaderboardHint").gameObject.SetActive(!FacebookAndroid.isSessionValid());
                mainMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                mainMenu.GetComponent<MainMenuUpdater>().startShow();

                activeMenuTransform = mainMenu;
                activeMenu = menu;
                break;

            case menus.endGameMenu:
                // lastMenu is already the menu being left, so the mission holder's end-menu layout
                // is used only when arriving from gameplay, the unlock view or the high score
                // screen.
                if (lastMenu == menus.none || lastMenu == menus.unlockShow || lastMenu == menus.highScoreMenu)
                {
                    menuHolder.showInEndmenu();
                }

                if (gameManager.stats.promoBox.checkIsBought != null)
                {
                    gameManager.stats.promoBox.checkIsBought.Invoke();
                }

                returnToEndscreenMenuInsteadShopMenu = false;
                endLevelMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, false);
                endLevelMenu.GetComponent<moveControl>().setActive(true);
                // Removes the deactivation added when the end menu last slid out, so it stays
                // active after arriving, and starts the player's vertical animation on arrival.
                endLevelMenu.GetComponent<moveControl>().cb -= endLevelMenu.GetComponent<moveControl>().setinactive;
                endLevelMenu.GetComponent<moveControl>().cb += gameManager.player.startVerticalAnim;

                endLevelMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                endLevelMenu.GetComponent<moveStarter>().startMoves();
                // Mission updates resume with the value 2 each time the end menu opens;
                // initShopMain sets float.MaxValue when the shop is opened from here.
                gameManager.stats.startMissionUpdate = 2f;
                gameManager.stats.showMissions();
                if (gameManager.stats.fbCoinsToClaim > 0 && !gameManager.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().friendCoinBox.gameObject.activeSelf)
                {
                    gameManager.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().startFriendsCoinBox();
                }
                activeMenuTransform = endLevelMenu;
                activeMenu = menu;

                gameManager.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().checkBurstly();
                break;

            // The high score counter is appended to the existing callback rather than replacing
            // it.
            case menus.highScoreMenu:

                highScoreMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                highScoreMenu.GetComponent<moveControl>().setActive(true);
                highScoreMenu.GetComponent<moveControl>().cb += gameManager.startHighScoreCounter;
                highScoreMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = highScoreMenu;
                activeMenu = menu;
                break;

            // Pause has no slide: the end menu object, which holds PauseScript, is placed at the
            // origin at once.
            case menus.pause:
                endLevelMenu.GetComponent<PauseScript>().startPause();

                endLevelMenu.GetComponent<moveControl>().setActive(true);
                endLevelMenu.GetComponent<moveControl>().setPosition(0f, 0f, true);
                activeMenuTransform = endLevelMenu;
                activeMenu = menu;
                break;

            case menus.stats:
                Transform topMenu = statsMenu.FindChild(topMenuName);
                if (topMenu == null)
                {
                    topMenu = topMenus.Pop();                
                }

                topMenu.parent = statsMenu;
                
                topMenu.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu.gameObject.SetActive(true);

                Transform text = topMenu.FindChild("descText");
                text.gameObject.SetActive(false);

                text = topMenu.FindChild("Title");

                text.GetComponent<tk2dTextMesh>().text = Language.Get("STATS");
                text.GetComponent<tk2dTextMesh>().Commit();
                text.localPosition = new Vector3(20, 0, -0.5f);

                text = topMenu.FindChild("Left/buttonBack");

                tk2dButton btnStats = text.GetComponent<tk2dButton>();
                // Back from stats goes through initPixelBook; with lastDir 1 and lastOri -1 set
                // below, that call becomes initMenu(pixelBook, -1, -1), a horizontal slide.
                btnStats.messageName = "initPixelBook";
                btnStats.targetObject = this.gameObject;

                text = topMenu.FindChild("Right/hintButton");
                text.gameObject.SetActive(false);

                text = topMenu.FindChild("Right/Coin");
                text.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text = topMenu.FindChild("Right/CoinText-Prefab");
                text.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);


                if (ori == 1)
                {
                    statsMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    statsMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                statsMenu.GetComponent<StatsMenu>().preparDraw();
                statsMenu.GetComponent<moveControl>().setActive(true);
                statsMenu.GetComponent<moveControl>().cb = null;
                statsMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = statsMenu;
                activeMenu = menu;
                lastDir = 1;
                lastOri = -1;
                break;

            case menus.shapeShop:

                Transform topMenu2 = shapeShopMenu.FindChild(topMenuName);
                if (topMenu2 == null)
                {
                    topMenu2 = topMenus.Pop();
                }

                topMenu2.parent = shapeShopMenu;
                topMenu2.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu2.gameObject.SetActive(true);

                Transform text2 = topMenu2.FindChild("descText");
                text2.gameObject.SetActive(false);

                text2 = topMenu2.FindChild("Title");

                text2.GetComponent<tk2dTextMesh>().text = Language.Get("SHAPES");
                text2.GetComponent<tk2dTextMesh>().Commit();
                text2.localPosition = new Vector3(10, 0, -0.5f);
                // ShopScript keeps the title text mesh so it can write its bought-count text into
                // the header.
                shapeShopMenu.GetComponent<ShopScript>().boughtFromAll = text2.GetComponent<tk2dTextMesh>();
                text2 = topMenu2.FindChild("Left/buttonBack");

                tk2dButton btn2 = text2.GetComponent<tk2dButton>();
                btn2.messageName = "initShopMain";
                btn2.targetObject = this.gameObject;

                text2 = topMenu2.FindChild("Right/hintButton");

                tk2dButton hbtn = text2.GetComponent<tk2dButton>();
                // The hint button reopens the tutorial of the current menu through
                // initShopMenuTutorial.
                hbtn.messageName = "initShopMenuTutorial";
                hbtn.targetObject = this.gameObject;
                text2.gameObject.SetActive(true);

                text2 = topMenu2.FindChild("Right/Coin");
                text2.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text2 = topMenu2.FindChild("Right/CoinText-Prefab");
                text2.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);


                if (ori == 1)
                {
                    shapeShopMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    shapeShopMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                shapeShopMenu.GetComponent<ShopScript>().prepareStart();
                shapeShopMenu.GetComponent<moveControl>().setActive(true);
                shapeShopMenu.GetComponent<moveControl>().cb = null;
                shapeShopMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = shapeShopMenu;
                activeMenu = menu;
                // Fixed values so the way back to the shop is a horizontal slide with dir 1.
                lastDir = -1;
                lastOri = -1;
                break;

            case menus.selectSize:

                // Hat data is refreshed without drawing the shop; the equipped hat and sprite are
                // passed to the size menu by the equiped index.
                HatCollection zz = hatsShopMenu.GetComponent<HatCollection>();
                zz.update(false);

                // From the end menu the size menu is placed at the origin at once while the end
                // menu exits sideways; from elsewhere it slides in vertically.
                if (activeMenu == menus.endGameMenu)
                {
                    sizeSelectMenu.GetComponent<moveControl>().setActive(true);
                    sizeSelectMenu.GetComponent<startPlayMenu>().initDraw(zz.hats[zz.equiped], zz.sprites[zz.equiped]);
                    sizeSelectMenu.GetComponent<moveControl>().setPosition(0f, 0f, true);

                }
                else
                {
                    sizeSelectMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                    sizeSelectMenu.GetComponent<moveControl>().setActive(true);
                    sizeSelectMenu.GetComponent<moveControl>().cb = null;
                    sizeSelectMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);


                    sizeSelectMenu.GetComponent<startPlayMenu>().initDraw(zz.hats[zz.equiped], zz.sprites[zz.equiped]);
                }

                activeMenuTransform = sizeSelectMenu;
                activeMenu = menu;
                break;

            case menus.options:
                Transform topMenu3 = optionsMenu.FindChild(topMenuName);
                if (topMenu3 == null)
                {
                    topMenu3 = topMenus.Pop();
                }

                topMenu3.parent = optionsMenu;
                topMenu3.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu3.gameObject.SetActive(true);

                Transform text3 = topMenu3.FindChild("descText");
                text3.gameObject.SetActive(false);

                text3 = topMenu3.FindChild("Title");

                text3.GetComponent<tk2dTextMesh>().text = Language.Get("MAIN_MENU_OPTIONS");
                // Only FR sets a scale here; for other languages the title keeps whatever scale
                // this header already had.
                if (Language.CurrentLanguage() == LanguageCode.FR)
                {
                    text3.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 1);
                }
                text3.GetComponent<tk2dTextMesh>().Commit();
                text3.localPosition = new Vector3(20, 0, -0.5f);

                text3 = topMenu3.FindChild("Left/buttonBack");

                tk2dButton btn3 = text3.GetComponent<tk2dButton>();
                btn3.messageName = "backToMain";
                // Unlike most headers, back is handled by the options menu object itself through
                // its backToMain message.
                btn3.targetObject = optionsMenu.gameObject;

                text3 = topMenu3.FindChild("Right/hintButton");
                text3.gameObject.SetActive(false);

                text3 = topMenu3.FindChild("Right/Coin");
                text3.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text3 = topMenu3.FindChild("Right/CoinText-Prefab");
                text3.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);


                if (ori == 1)
                {
                    optionsMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    optionsMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                optionsMenu.GetComponent<moveControl>().setActive(true);
                optionsMenu.GetComponent<OptionsMenu>().preparDraw();
                optionsMenu.GetComponent<moveControl>().cb = null;
                optionsMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = optionsMenu;
                activeMenu = menu;
                break;
            case menus.pixelBook:
                Transform topMenu4 = pixelBook.FindChild(topMenuName);
                if (topMenu4 == null)
                {
                    topMenu4 = topMenus.Pop();                 
                }

                topMenu4.parent = pixelBook;
                topMenu4.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu4.gameObject.SetActive(true);

                Transform text4 = topMenu4.FindChild("descText");
                text4.gameObject.SetActive(false);

                text4 = topMenu4.FindChild("Title");

                text4.GetComponent<tk2dTextMesh>().text = Language.Get("PIXEL_BOOK");
                if (Language.CurrentLanguage() == LanguageCode.FR)
                {
                    text4.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 1);
                }
                else if (lang == LanguageCode.ES)
                {
                    text4.GetComponent<tk2dTextMesh>().scale = new Vector3(0.75f, 0.75f, 1);
                }
                else if (lang == LanguageCode.PT)
                {
                    text4.GetComponent<tk2dTextMesh>().scale = new Vector3(0.7f, 0.7f, 1);
                }
                text4.GetComponent<tk2dTextMesh>().Commit();
                text4.localPosition = new Vector3(20, 0, -0.5f);

                text4 = topMenu4.FindChild("Left/buttonBack");

                tk2dButton btn4 = text4.GetComponent<tk2dButton>();
                btn4.messageName = "initMainmenu";
                btn4.targetObject = this.gameObject;

                text4 = topMenu4.FindChild("Right/hintButton");
                text4.gameObject.SetActive(false);

                text4 = topMenu4.FindChild("Right/Coin");
                text4.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text4 = topMenu4.FindChild("Right/CoinText-Prefab");
                text4.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);

                if (ori == 1)
                {
                    pixelBook.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    pixelBook.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                pixelBook.GetComponent<PixelBookMenu>().prepareDraw();
                pixelBook.GetComponent<moveControl>().setActive(true);
                pixelBook.GetComponent<moveControl>().cb = null;
                // The scroller returns to its start so the pixel book opens at the top each time.
                pixelBook.FindChild("holder").GetComponent<MenuScroller>().resetPos();
                pixelBook.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = pixelBook;
                activeMenu = menu;
                break;

            case menus.leaderboard:
                if (ori == 1)
                {
                    leaderboardMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    leaderboardMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                leaderboardMenu.GetComponent<moveControl>().setActive(true);
                leaderboardMenu.GetComponent<moveControl>().cb = null;
                // Cleared state and a start-move flag are set before drawing, and moveInCallback
                // replaces the null callback so it runs once the slide ends.
                leaderboardMenu.GetComponent<LeaderboardMenu>().textAfterStart = "";
                leaderboardMenu.GetComponent<LeaderboardMenu>().menuStartMove = true;
                leaderboardMenu.GetComponent<LeaderboardMenu>().preparDraw();
                // With terms accepted but no valid session, the connect dialog is offered on
                // opening.
                if (TermsOK && !FacebookAndroid.isSessionValid())
                {
                    gameManager.stats.showFBConnectDialog(1, "");
                }

                leaderboardMenu.GetComponent<moveControl>().cb = leaderboardMenu.GetComponent<LeaderboardMenu>().moveInCallback;
                leaderboardMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = leaderboardMenu;
                activeMenu = menu;
                break;

            case menus.shopMain:
                Transform topMenu5 = shopMainMenu.FindChild(topMenuName);
                if (topMenu5 == null)
                {
                    topMenu5 = topMenus.Pop();
                }

                topMenu5.parent = shopMainMenu;
                topMenu5.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu5.gameObject.SetActive(true);

                Transform text5 = topMenu5.FindChild("descText");
                text5.gameObject.SetActive(false);

                text5 = topMenu5.FindChild("Title");

                text5.GetComponent<tk2dTextMesh>().text = Language.Get("MAIN_MENU_SHOP");
                text5.GetComponent<tk2dTextMesh>().Commit();
                text5.localPosition = new Vector3(20, 0, -0.5f);

                text5 = topMenu5.FindChild("Left/buttonBack");

                tk2dButton btn5 = text5.GetComponent<tk2dButton>();
                btn5.messageName = "initMainmenu";
                btn5.targetObject = this.gameObject;

                text5 = topMenu5.FindChild("Right/hintButton");
                text5.gameObject.SetActive(false);

                text5 = topMenu5.FindChild("Right/Coin");
                text5.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text5 = topMenu5.FindChild("Right/CoinText-Prefab");
                text5.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);
                // The shop counter is refreshed before the panel is drawn.
                gameManager.stats.updateShopCounter();
                if (ori == 1)
                {
                    shopMainMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    shopMainMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                shopMainMenu.GetComponent<moveControl>().setActive(true);
                shopMainMenu.GetComponent<moveControl>().cb = null;
                shopMainMenu.GetComponent<ShopMain>().prepareDraw();
                shopMainMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = shopMainMenu;
                activeMenu = menu;
                break;

            case menus.megaToken:
                Transform topMenu6 = megatokenMenu.FindChild(topMenuName);
                if (topMenu6 == null)
                {
                    topMenu6 = topMenus.Pop();
                }

                topMenu6.parent = megatokenMenu;
                topMenu6.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu6.gameObject.SetActive(true);

                Transform text6 = topMenu6.FindChild("descText");
                text6.gameObject.SetActive(false);

                text6 = topMenu6.FindChild("Title");

                text6.GetComponent<tk2dTextMesh>().text = Language.Get("MEGATOKENS");
                if (Language.CurrentLanguage() == LanguageCode.DE)
                {
                    text6.GetComponent<tk2dTextMesh>().scale = new Vector3(0.85f, 0.85f, 1);
                }
                text6.GetComponent<tk2dTextMesh>().Commit();
                text6.localPosition = new Vector3(20, 0, -0.5f);

                text6 = topMenu6.FindChild("Left/buttonBack");

                tk2dButton btn6 = text6.GetComponent<tk2dButton>();
                btn6.messageName = "initPrevMenu";
                btn6.targetObject = this.gameObject;

                text6 = topMenu6.FindChild("Right/hintButton");

                tk2dButton hbtn6 = text6.GetComponent<tk2dButton>();
                hbtn6.messageName = "initShopMenuTutorial";
                hbtn6.targetObject = this.gameObject;
                text6.gameObject.SetActive(true);

                text6 = topMenu6.FindChild("Right/Coin");
                text6.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);
                // This header's coin icon is switched to sprite 73 and its button disabled, and
                // the coin text is handed to the megatoken menu as its token counter; other panels
                // keep their own headers.
                text6.GetComponent<tk2dSprite>().spriteId = 73;
                text6.GetComponent<tk2dButton>().enabled = false;

                text6 = topMenu6.FindChild("Right/CoinText-Prefab");
                text6.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);

                megatokenMenu.GetComponent<megatokenMenu>().tokenCount = text6.GetComponent<tk2dTextMesh>();

                if (ori == 1)
                {
                    megatokenMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    megatokenMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }

                megatokenMenu.GetComponent<moveControl>().setActive(true);
                megatokenMenu.GetComponent<moveControl>().cb = null;
                megatokenMenu.FindChild("holder").GetComponent<MenuScroller>().resetPos();
                megatokenMenu.GetComponent<megatokenMenu>().prepareDraw();

                megatokenMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = megatokenMenu;
                activeMenu = menu;
                break;

            case menus.shopCoins:
                Transform topMenu7 = coinShopMenu.FindChild(topMenuName);
                if (topMenu7 == null)
                {
                    topMenu7 = topMenus.Pop();
                }

                topMenu7.parent = coinShopMenu;
                topMenu7.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu7.gameObject.SetActive(true);

                Transform text7 = topMenu7.FindChild("descText");
                text7.gameObject.SetActive(false);

                text7 = topMenu7.FindChild("Title");

                text7.GetComponent<tk2dTextMesh>().text = Language.Get("COINS");
                text7.GetComponent<tk2dTextMesh>().Commit();
                text7.localPosition = new Vector3(20, 0, -0.5f);

                text7 = topMenu7.FindChild("Left/buttonBack");

                tk2dButton btn7 = text7.GetComponent<tk2dButton>();
                btn7.messageName = "initPrevMenu";
                btn7.targetObject = this.gameObject;

                text7 = topMenu7.FindChild("Right/hintButton");
                text7.gameObject.SetActive(false);

                text7 = topMenu7.FindChild("Right/Coin");
                text7.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text7 = topMenu7.FindChild("Right/CoinText-Prefab");
                text7.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);

                if (ori == 1)
                {
                    coinShopMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    coinShopMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }

                coinShopMenu.GetComponent<moveControl>().setActive(true);
                coinShopMenu.GetComponent<moveControl>().cb = null;
                coinShopMenu.GetComponent<BuyCoinMenu>().prepareDraw();
                coinShopMenu.FindChild("holder").GetComponent<MenuScroller>().resetPos();

                coinShopMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = coinShopMenu;
                activeMenu = menu;
                break;

            case menus.collectible:
                Transform topMenu8 = collectibleMenu.FindChild(topMenuName);
                if (topMenu8 == null)
                {
                    topMenu8 = topMenus.Pop();
                }

                topMenu8.parent = collectibleMenu;
                topMenu8.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu8.gameObject.SetActive(true);

                Transform text8 = topMenu8.FindChild("descText");
                // Only the collectibles header shows the description line, at (-167, -30), and its
                // title is moved up to y 10 to make room.
                text8.GetComponent<tk2dTextMesh>().text = Language.Get("COLLECTIBLE_DESC");
                text8.GetComponent<tk2dTextMesh>().Commit();
                text8.localPosition = new Vector3(-167, -30, -0.5f);
                text8.gameObject.SetActive(true);

                text8 = topMenu8.FindChild("Title");

                // Line breaks in the translated title are turned into spaces so it fits on one
                // header line.
                text8.GetComponent<tk2dTextMesh>().text = Language.Get("COLLECTIBLES").Replace('\n', ' ');
                if (lang == LanguageCode.DE)
                {
                    text8.GetComponent<tk2dTextMesh>().scale = new Vector3(0.75f, 0.75f, 1);
                }
                else if (lang == LanguageCode.FR)
                {
                    // Title scale per language: 0.75 DE, 0.5 FR, 0.85 IT, 0.8 ES, 0.9 PT; other
                    // languages keep the header's existing scale.
                    text8.GetComponent<tk2dTextMesh>().scale = new Vector3(0.5f, 0.5f, 1);
                }
                else if (lang == LanguageCode.IT)
                {
                    text8.GetComponent<tk2dTextMesh>().scale = new Vector3(0.85f, 0.85f, 1);
                }
                else if (lang == LanguageCode.ES)
                {
                    text8.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 1);
                }
                else if (lang == LanguageCode.PT)
                {
                    text8.GetComponent<tk2dTextMesh>().scale = new Vector3(0.9f, 0.9f, 1);
                }
                text8.GetComponent<tk2dTextMesh>().Commit();
                text8.localPosition = new Vector3(20, 10, -0.5f);

                text8 = topMenu8.FindChild("Left/buttonBack");

                tk2dButton btn8 = text8.GetComponent<tk2dButton>();
                btn8.messageName = "initPixelBook";
                btn8.targetObject = this.gameObject;

                text8 = topMenu8.FindChild("Right/hintButton");
                tk2dButton hbtn8 = text8.GetComponent<tk2dButton>();
                hbtn8.messageName = "initShopMenuTutorial";
                hbtn8.targetObject = this.gameObject;
                text8.gameObject.SetActive(true);

                text8 = topMenu8.FindChild("Right/Coin");
                text8.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text8 = topMenu8.FindChild("Right/CoinText-Prefab");
                text8.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);

                if (ori == 1)
                {
                    collectibleMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    collectibleMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                collectibleMenu.GetComponent<moveControl>().setActive(true);
                collectibleMenu.GetComponent<moveControl>().cb = null;
                collectibleMenu.GetComponent<CollectibleMenu>().prepareDraw();
                collectibleMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = collectibleMenu;
                activeMenu = menu;
                lastDir = 1;
                lastOri = -1;
                break;

            case menus.hatsShop:

                Transform topMenu9 = hatsShopMenu.FindChild(topMenuName);
                if (topMenu9 == null)
                {
                    topMenu9 = topMenus.Pop();
                }

                topMenu9.parent = hatsShopMenu;
                topMenu9.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu9.gameObject.SetActive(true);

                Transform text9 = topMenu9.FindChild("descText");
                text9.gameObject.SetActive(false);

                text9 = topMenu9.FindChild("Title");

                text9.GetComponent<tk2dTextMesh>().text = Language.Get("HATS");
                if (lang == LanguageCode.IT)
                {
                    text9.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 1);
                }
                else if (lang == LanguageCode.ES)
                {
                    text9.GetComponent<tk2dTextMesh>().scale = new Vector3(0.6f, 0.6f, 1);
                    // For ES the hats title is shrunk to 0.6 and its line breaks replaced with
                    // spaces.
                    text9.GetComponent<tk2dTextMesh>().text = text9.GetComponent<tk2dTextMesh>().text.Replace('\n', ' ');
                }
                text9.GetComponent<tk2dTextMesh>().Commit();
                text9.localPosition = new Vector3(20, 0, -0.5f);

                text9 = topMenu9.FindChild("Left/buttonBack");

                tk2dButton btn9 = text9.GetComponent<tk2dButton>();
                btn9.messageName = "initShopMain";
                btn9.targetObject = this.gameObject;

                text9 = topMenu9.FindChild("Right/hintButton");

                tk2dButton hbtn9 = text9.GetComponent<tk2dButton>();
                hbtn9.messageName = "initShopMenuTutorial";
                hbtn9.targetObject = this.gameObject;
                text9.gameObject.SetActive(true);

                text9 = topMenu9.FindChild("Right/Coin");
                text9.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text9 = topMenu9.FindChild("Right/CoinText-Prefab");
                text9.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);


                if (ori == 1)
                {
                    hatsShopMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    hatsShopMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                hatsShopMenu.GetComponent<moveControl>().setActive(true);
                hatsShopMenu.GetComponent<moveControl>().cb = null;
                // update(true) redraws the hat list, unlike the update(false) used before size
                // selection.
                hatsShopMenu.GetComponent<HatCollection>().update(true);
                hatsShopMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = hatsShopMenu;

                activeMenu = menu;
                lastDir = 1;
                lastOri = -1;
                break;

            case menus.wallpaperGen:

                if (ori == 1)
                {
                    wallpaperShow.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    wallpaperShow.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                wallpaperShow.GetComponent<moveControl>().setActive(true);
                // The generator starts its show only when the panel has finished sliding in.
                wallpaperShow.GetComponent<moveControl>().cb = wallpaperShow.GetComponent<WallPaperGenerator>().startShow;
                wallpaperShow.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = wallpaperShow;
                activeMenu = menu;
                break;

            case menus.pixelWallsSelect:
                Transform topMenu11 = pixelWallsMenu.FindChild(topMenuName);
                if (topMenu11 == null)
                {
                    topMenu11 = topMenus.Pop();
                }

                topMenu11.parent = pixelWallsMenu;
                topMenu11.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu11.gameObject.SetActive(true);

                Transform text11 = topMenu11.FindChild("descText");
                text11.gameObject.SetActive(false);

                text11 = topMenu11.FindChild("Title");

                text11.GetComponent<tk2dTextMesh>().text = Language.Get("PIXELWALLS");
                if (lang == LanguageCode.ES)
                {
                    text11.GetComponent<tk2dTextMesh>().scale = new Vector3(0.75f, 0.75f, 1);
                }
                else if (lang == LanguageCode.JA)
                {
                    text11.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 1);
                }
                text11.GetComponent<tk2dTextMesh>().Commit();
                text11.localPosition = new Vector3(20, 0, -0.5f);

                text11 = topMenu11.FindChild("Left/buttonBack");

                tk2dButton btn11 = text11.GetComponent<tk2dButton>();
                btn11.messageName = "initPixelBook";
                btn11.targetObject = this.gameObject;

                text11 = topMenu11.FindChild("Right/hintButton");
                text11.gameObject.SetActive(false);

                text11 = topMenu11.FindChild("Right/Coin");
                text11.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text11 = topMenu11.FindChild("Right/CoinText-Prefab");
                text11.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);

                if (ori == 1)
                {
                    pixelWallsMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    pixelWallsMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                pixelWallsMenu.GetComponent<moveControl>().setActive(true);
                pixelWallsMenu.GetComponent<PixelWallSelect>().preparDraw();
                pixelWallsMenu.GetComponent<moveControl>().cb = null;
                pixelWallsMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = pixelWallsMenu;
                activeMenu = menu;
                // lastDir -1 makes a later initPrevMenu return with dir 1.
                lastDir = -1;
                break;

            case menus.wallpapers:
                Transform topMenu12 = wallpapersMenu.FindChild(topMenuName);
                if (topMenu12 == null)
                {
                    topMenu12 = topMenus.Pop();
                }

                topMenu12.parent = wallpapersMenu;
                topMenu12.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu12.gameObject.SetActive(true);

                Transform text12 = topMenu12.FindChild("descText");
                text12.gameObject.SetActive(false);

                text12 = topMenu12.FindChild("Title");

                text12.GetComponent<tk2dTextMesh>().text = Language.Get("WALLPAPERS");
                if (lang == LanguageCode.DE)
                {
                    text12.GetComponent<tk2dTextMesh>().scale = new Vector3(0.85f, 0.85f, 1);
                }
                else if (lang == LanguageCode.FR)
                {
                    text12.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 1);
                }
                else if (lang == LanguageCode.PT)
                {
                    text12.GetComponent<tk2dTextMesh>().scale = new Vector3(0.75f, 0.75f, 1);
                }
                text12.GetComponent<tk2dTextMesh>().Commit();
                text12.localPosition = new Vector3(20, 0, -0.5f);

                text12 = topMenu12.FindChild("Left/buttonBack");

                tk2dButton btn12 = text12.GetComponent<tk2dButton>();
                btn12.messageName = "initPixelBook";
                btn12.targetObject = this.gameObject;

                text12 = topMenu12.FindChild("Right/hintButton");
                text12.gameObject.SetActive(false);

                text12 = topMenu12.FindChild("Right/Coin");
                text12.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text12 = topMenu12.FindChild("Right/CoinText-Prefab");
                text12.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);

                if (ori == 1)
                {
                    wallpapersMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    wallpapersMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                wallpapersMenu.GetComponent<moveControl>().setActive(true);
                wallpapersMenu.GetComponent<WallpaperMenu>().preparDraw();
                wallpapersMenu.GetComponent<moveControl>().cb = null;

                wallpapersMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = wallpapersMenu;
                activeMenu = menu;
                lastDir = -1;
                break;

            case menus.pixelWall:

                if (ori == 1)
                {
                    pixelWallMenu.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    // Coming from the unlock view the start offset is derived from the wall
                    // background, matching the offset unlockShow uses when entered from the pixel
                    // wall.
                    pixelWallMenu.GetComponent<moveControl>().setPosition(activeMenu == menus.unlockShow ? (768f + pixelWallMenu.GetComponent<PixelWallMenu>().bg.scale.x * 10) / 2 * dir
                        : gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                pixelWallMenu.GetComponent<moveControl>().setActive(true);
                pixelWallMenu.GetComponent<moveControl>().cb = null;
                pixelWallMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = pixelWallMenu;
                activeMenu = menu;
                break;

            case menus.credits:
                Transform topMenu13 = credistMenu.FindChild(topMenuName);
                if (topMenu13 == null)
                {
                    topMenu13 = topMenus.Pop();
                }

                topMenu13.parent = credistMenu;
                topMenu13.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu13.gameObject.SetActive(true);

                Transform text13 = topMenu13.FindChild("descText");
                text13.gameObject.SetActive(false);

                text13 = topMenu13.FindChild("Title");

                text13.GetComponent<tk2dTextMesh>().text = Language.Get("CREDITS");
                if (lang == LanguageCode.DE)
                {
                    text13.GetComponent<tk2dTextMesh>().scale = new Vector3(0.85f, 0.85f, 1);
                }
                else if (lang == LanguageCode.IT)
                {
                    text13.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 1);
                }
                text13.GetComponent<tk2dTextMesh>().Commit();
                text13.localPosition = new Vector3(20, 0, -0.5f);

                text13 = topMenu13.FindChild("Left/buttonBack");

                tk2dButton btn13 = text13.GetComponent<tk2dButton>();
                btn13.messageName = "initOptionsMenu";
                btn13.targetObject = this.gameObject;

                text13 = topMenu13.FindChild("Right/hintButton");
                text13.gameObject.SetActive(false);

                text13 = topMenu13.FindChild("Right/Coin");
                text13.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text13 = topMenu13.FindChild("Right/CoinText-Prefab");
                text13.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);

                // Credits always enter horizontally, whatever ori is; back goes through
                // initOptionsMenu, which then also slides horizontally.
                credistMenu.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                credistMenu.GetComponent<moveControl>().setActive(true);
                credistMenu.GetComponent<moveControl>().cb = null;
                credistMenu.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = credistMenu;
                activeMenu = menu;
                break;

            case menus.colors:

                Transform topMenu14 = colorShop.FindChild(topMenuName);
                if (topMenu14 == null)
                {
                    topMenu14 = topMenus.Pop();
                }

                topMenu14.parent = colorShop;
                topMenu14.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu14.gameObject.SetActive(true);

                Transform text14 = topMenu14.FindChild("descText");
                text14.gameObject.SetActive(false);

                text14 = topMenu14.FindChild("Title");

                text14.GetComponent<tk2dTextMesh>().text = Language.Get("COLORS");
                text14.GetComponent<tk2dTextMesh>().Commit();
                text14.localPosition = new Vector3(20, 0, -0.5f);

                text14 = topMenu14.FindChild("Left/buttonBack");

                tk2dButton btn14 = text14.GetComponent<tk2dButton>();
                btn14.messageName = "initShopMain";
                btn14.targetObject = this.gameObject;

                text14 = topMenu14.FindChild("Right/hintButton");
                tk2dButton hbtn14 = text14.GetComponent<tk2dButton>();
                hbtn14.messageName = "initShopMenuTutorial";
                hbtn14.targetObject = this.gameObject;
                text14.gameObject.SetActive(true);

                text14 = topMenu14.FindChild("Right/Coin");
                text14.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text14 = topMenu14.FindChild("Right/CoinText-Prefab");
                text14.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);

                // The color shop always enters horizontally and refreshes its content through
                // update() before arriving.
                colorShop.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                colorShop.GetComponent<moveControl>().setActive(true);
                colorShop.GetComponent<ColorShop>().update();
                colorShop.GetComponent<moveControl>().cb = null;
                colorShop.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = colorShop;
                activeMenu = menu;
                lastDir = 1;
                break;

            case menus.bonuses:

                Transform topMenu15 = bonusShop.FindChild(topMenuName);
                if (topMenu15 == null)
                {
                    topMenu15 = topMenus.Pop();
                }

                topMenu15.parent = bonusShop;
                topMenu15.localPosition = new Vector3(0f, -2400f / 40, -3);
                topMenu15.gameObject.SetActive(true);

                Transform text15 = topMenu15.FindChild("descText");
                text15.gameObject.SetActive(false);

                text15 = topMenu15.FindChild("Title");

                text15.GetComponent<tk2dTextMesh>().text = Language.Get("BONUSES");
                if (lang == LanguageCode.ES)
                {
                    text15.GetComponent<tk2dTextMesh>().scale = new Vector3(0.8f, 0.8f, 1);
                }
                text15.GetComponent<tk2dTextMesh>().Commit();
                text15.localPosition = new Vector3(20, 0, -0.5f);

                text15 = topMenu15.FindChild("Left/buttonBack");

                tk2dButton btn15 = text15.GetComponent<tk2dButton>();
                btn15.messageName = "initShopMain";
                btn15.targetObject = this.gameObject;

                text15 = topMenu15.FindChild("Right/hintButton");

                tk2dButton hbtn15 = text15.GetComponent<tk2dButton>();
                hbtn15.messageName = "initShopMenuTutorial";
                hbtn15.targetObject = this.gameObject;
                text15.gameObject.SetActive(true);

                text15 = topMenu15.FindChild("Right/Coin");
                text15.localPosition = new Vector3(-90, -60, show ? -3.5f : -9.1f);

                text15 = topMenu15.FindChild("Right/CoinText-Prefab");
                text15.localPosition = new Vector3(-70, -60, show ? -3.4f : -9);

                if (ori == 1)
                {
                    bonusShop.GetComponent<moveControl>().setPosition(0f, -gameManager.lines * gameManager.stepSize * dir, true);
                }
                else
                {
                    bonusShop.GetComponent<moveControl>().setPosition(gameManager.inLine * gameManager.stepSize * 1.2f * dir, 0f, true);
                }
                bonusShop.GetComponent<moveControl>().setActive(true);

                bonusShop.GetComponent<BonussesShop>().prepareDraw();
                bonusShop.GetComponent<moveControl>().cb = null;
                bonusShop.GetComponent<moveControl>().settarget(0f, 0f, gameManager.stepSize * gameManager.speedMult / gameManager.fallTime);
                activeMenuTransform = bonusShop;
                activeMenu = menu;
                lastDir = -1;
                break;

        }



    }

    /// <summary>
    /// Saves the overlay position before moving it to z -8 and restores it afterwards; the box
    /// collider is on only while waiting so it absorbs taps. Two calls with true in a row store (0,
    /// 0, -8) as the position to restore.
    /// </summary>
    public void showWaiting(bool active)
    {
        if (active)
        {
            pausePos = pause.localPosition;
            pause.localPosition = new Vector3(0, 0, -8f);
        }
        else
        {
            pause.localPosition = pausePos;
        }
        pause.GetComponent<BoxCollider>().enabled = active;
        pause.gameObject.SetActive(active);
        waitText.gameObject.SetActive(active);
    }

    /// <summary>
    /// Leaves the pause menu: the end menu object jumps to x 2800, and a short move to (2801, 10)
    /// at speed 10 makes its arrival callbacks run, which end the pause and deactivate the panel.
    /// </summary>
    public void endPauseMenu()
    {

        if (activeMenu != menus.none)
        {
            endLevelMenu.GetComponent<moveControl>().setPosition(2800, 0, true);
            activeMenuTransform.GetComponent<moveControl>().cb = endLevelMenu.GetComponent<PauseScript>().endPause;
            activeMenuTransform.GetComponent<moveControl>().cb += activeMenuTransform.GetComponent<moveControl>().setinactive;
            activeMenuTransform.GetComponent<moveControl>().settarget(2801, 10, 10);
        }


        // State is cleared even when no menu was active.
        activeMenu = menus.none;
        lastMenu = menus.none;
    }

    /// <summary>
    /// Hands control back to gameplay: the active panel slides up at double speed (fallTime / 2),
    /// with the end menu also clearing its flying coins, then all menu state is reset.
    /// </summary>
    public void endMenuScene()
    {
        if (activeMenu == menus.mainMenu)
        {
            Offers.deactivateOffersUI();
        }
        started = false;

        if (activeMenu != menus.none)
        {

            activeMenuTransform.GetComponent<moveControl>().settarget(0, gameManager.lines * gameManager.stepSize, gameManager.stepSize * gameManager.speedMult / (gameManager.fallTime / 2));

            if (activeMenu == menus.endGameMenu)
            {
                activeMenuTransform.GetComponent<moveControl>().cb = gameManager.stats.missionManager.clearFlayCoins;
                activeMenuTransform.GetComponent<moveControl>().cb += activeMenuTransform.GetComponent<moveControl>().setinactive;
            }
            else
            {
                activeMenuTransform.GetComponent<moveControl>().cb = activeMenuTransform.GetComponent<moveControl>().setinactive;
            }
        }

        // The shape shop is hidden regardless of which menu was active.
        shapeShopMenu.GetComponent<ShopScript>().hideShop();
        activeMenu = menus.none;
        lastMenu = menus.none;

        pause.localPosition = new Vector3(0, 0, -8);
        pause.gameObject.SetActive(false);

        menuHolder.hide();
        // menuHolder returns its missions once its hide movement finishes.
        menuHolder.mover.callBack = menuHolder.putBackMissions;
    }


    //Menu Tutorial
    public void initShopMenuTutorial()
    {

        // Hint buttons reopen the tutorial of the current menu without a close callback, and the
        // seen bit is set as in initMenu.
        gameManager.stats.dialog.initDialogMenuTutorial(Language.Get("MENU_TUTORIAL_TITLE_" + (1 << ((int)activeMenu)).ToString()), 
            Language.Get("MENU_TUTORIAL_TEXT_" + (1 << ((int)activeMenu)).ToString()), Language.Get("OK"), activeMenu, null);
        isSeeMenuTutorial = isSeeMenuTutorial | (1 << (int)activeMenu);
    }


    /// <summary>
    /// Dialog callback that sets coin icon depth: num 0 gives -9.1 and -9, any other value -3.5 and
    /// -3.4. It adjusts the active panel's header and the fixed coin counters of the main, size
    /// select and end menus, whose child paths must exist or FindChild returns null and the next
    /// line throws.
    /// </summary>
    public void hideTutorialDialog(int num, string str)
    {
        if (activeMenuTransform == null)
        {
            return;
        }
        Transform topM;
        if ((topM = activeMenuTransform.FindChild(topMenuName)) != null)
        {
            Transform textIn = topM.FindChild("Right/Coin");
            textIn.localPosition = new Vector3(-90, -60, num == 0 ? -9.1f : -3.5f);

            textIn = topM.FindChild("Right/CoinText-Prefab");
            textIn.localPosition = new Vector3(-70, -60, num == 0 ? -9 : -3.4f);

        }

        // The bare braces only scope the local variable; the lookup runs every time.
        Transform topM2 = mainMenu.FindChild("Align-TOP");
        {
            Transform textIn = topM2.FindChild("Right/CoinIco");
            textIn.localPosition = new Vector3(-90, -50, num == 0 ? -9 : -3.4f);

            textIn = topM2.FindChild("Right/CoinText");
            textIn.localPosition = new Vector3(-70, -50, num == 0 ? -9 : -3.4f);

        }

        topM2 = sizeSelectMenu.FindChild("Top");
        {
            Transform textIn = topM2.FindChild("Right/CoinIco");//move 420 to up
            textIn.localPosition = new Vector3(-90, 420, num == 0 ? -9 : -3.4f);

            textIn = topM2.FindChild("Right/CoinTextStartPlay"); //move 420 to up
            textIn.localPosition = new Vector3(-70, 420, num == 0 ? -9 : -3.4f);

        }

        topM2 = endLevelMenu.FindChild("TOP");
        {
            Transform textIn = topM2.FindChild("Right/CoinIco");
            textIn.localPosition = new Vector3(-90, -35, num == 0 ? -9 : -3.4f);

            textIn = topM2.FindChild("Right/CoinText");
            textIn.localPosition = new Vector3(-70, -35, num == 0 ? -9 : -3.4f);

        }

        
    }

    public int lastDeathChange = -1;
    /// <summary>
    /// Changes the world color at most once per death: with deathCounter 5 and lastDeathChange 4
    /// the color switches and 5 is stored, so a second call before the next death does nothing. It
    /// acts only while the end menu is active.
    /// </summary>
    public void changeColorWorld()
    {
        if (gameManager.stats.deathCounter != lastDeathChange && activeMenu == menus.endGameMenu)
        {
            lastDeathChange = gameManager.stats.deathCounter;

            // The previous color index is kept so music restarts only when reindexing maps the old
            // and new colors to different entries, and only with musicSet 1.
            int ind = ColorManager.aktual;
            ColorManager.switchColor(-1);
            gameManager.switchBgColor();
            if (gameManager.stats.musicSet == 1)
            {
                if (gameManager.stats.audioPlay.reindexing[ind] != gameManager.stats.audioPlay.reindexing[ColorManager.aktual])
                {
                    gameManager.stats.GetComponent<AudioSource>().Stop();
                    gameManager.stats.GetComponent<AudioSource>().clip = gameManager.stats.audioPlay.getMenuMusic();
                    gameManager.stats.GetComponent<AudioSource>().loop = true;
                    gameManager.stats.GetComponent<AudioSource>().Play();
                }
            }
        }
    }

    /// <summary>
    /// The Offers UI is shown only on the main menu, while not quitting and while the consent menu
    /// is hidden.
    /// </summary>
    public void tryActiveOffers()
    {
        if (activeMenu == menus.mainMenu && !exiting && !gameManager.consentMenu.gameObject.activeSelf)
        {
            Offers.activateOffersUI(Offers.OffersCornerToDisplayFrom.BOTTOM_LEFT);
        }
    }


    public void initCredits()
    {
        initMenu(menus.credits, 1, 2);
    }

    public void initCollectibleMenu()
    {
        initMenu(menus.collectible, 1, 2);
    }

    public void initHatsShop()
    {
        initMenu(menus.hatsShop, 1, 2);
    }

    /// <summary>
    /// Ignored when already in the coin shop; a num of 0 becomes direction 1 and the previous
    /// orientation is reused.
    /// </summary>
    public void initCoinMenuCallback(int num, string str)
    {
        if (activeMenu == menus.shopCoins)
        {
            return;
        }

        if (num == 0)
        {
            num = 1;
        }

        initMenu(menus.shopCoins, num, lastOri);
    }

    public void initWallpapersShow()
    {
        initMenu(menus.wallpaperGen, -1, 2);
    }

    public void initPixelWallsSelectMenu()
    {
        initMenu(menus.pixelWallsSelect, -1, 2);
    }

    public void initWallpapersMenu()
    {
        initMenu(menus.wallpapers, -1, 2);
    }

    /// <summary>
    /// Entered from the pixel book or wall selection, the wall goes back normally; from the end
    /// menu or unlock view it remembers that menu, returns to the end screen and slides vertically.
    /// </summary>
    public void initPixelWallMenu()
    {
        if (activeMenu == menus.pixelBook || activeMenu == menus.pixelWallsSelect)
        {
            pixelWallMenu.GetComponent<PixelWallMenu>().backToEndscreen = false;
        }

        if (activeMenu == menus.endGameMenu || activeMenu == menus.unlockShow)
        {
            pixelWallMenu.GetComponent<PixelWallMenu>().backMenu = activeMenu;
            pixelWallMenu.GetComponent<PixelWallMenu>().backToEndscreen = true;
            initMenu(menus.pixelWall, -1, 1);
        }
        else
        {
            initMenu(menus.pixelWall, -1, 2);
        }
    }

    /// <summary>
    /// Goes back to lastMenu with the direction flipped, e.g. after initCoinShopMenu from the main
    /// menu (dir -1, ori 1) it calls initMenu(mainMenu, 1, 1). Size select, main and end menus are
    /// always re-entered vertically. With no history and a revive pending, the revive dialog and
    /// its countdown are restored instead; otherwise the main menu opens.
    /// </summary>
    public void initPrevMenu()
    {
        if (lastMenu != menus.none)
        {
            if (lastMenu == menus.selectSize || lastMenu == menus.mainMenu || lastMenu == menus.endGameMenu)
            {
                initMenu(lastMenu, -lastDir, 1);
            }
            else
            {
                initMenu(lastMenu, -lastDir, lastOri);
            }

        }
        else if (gameManager.alive && gameManager.reviveShow)
        {
            gameManager.reviveDialog.gameObject.SetActive(true);
            endMenuScene();
            gameManager.top.cb = null;
            gameManager.top.settarget(0, 0, 250);
            gameManager.tokensInDialog.text = gameManager.stats.megaTokens.ToString();
            gameManager.tokensInDialog.Commit();
            gameManager.reviveButton.GetComponent<DownCounter>().startCount();
            menuHolder.reviveDisplay(true);
        }
        else
        {
            initMainmenu();
        }

    }

    /// <summary>
    /// During the revive offer the megatoken shop slides in vertically, otherwise horizontally.
    /// </summary>
    public void initMegatokenShop()
    {
        if (gameManager.reviveShow)
        {
            initMenu(menus.megaToken, 1, 1);
        }
        else
        {
            initMenu(menus.megaToken, 1, 2);
        }
    }

    public void initCoinShopMenu()
    {

        // Ignored when already in the coin shop or paused; from size select, main or end menu it
        // slides vertically, from elsewhere horizontally.
        if (activeMenu != menus.shopCoins && activeMenu != menus.pause)
        {
            if (activeMenu == menus.selectSize || activeMenu == menus.mainMenu || activeMenu == menus.endGameMenu)
            {
                initMenu(menus.shopCoins, -1, 1);
            }
            else
            {
                initMenu(menus.shopCoins, -1, 2);
            }
        }

    }

    public void initOptionsMenu()
    {
        if (activeMenu != menus.credits)
        {
            // OptionsMenu is told whether it came from anywhere but the end menu; returning from
            // credits leaves that flag as it was and slides back horizontally.
            optionsMenu.GetComponent<OptionsMenu>().mainMenu = activeMenu != menus.endGameMenu;
            initMenu(menus.options, -1, 1);
        }
        else
        {
            initMenu(menus.options, -1, 2);
        }
    }

    public void initLeaderboard()
    {
        initMenu(menus.leaderboard, -1, 1);
    }

    public void initSizeSelect()
    {
        returnToEndscreenMenuInsteadShopMenu = false;
        // With showTutorial set, play starts directly with argument 3 while
        // tutorialMissionGenerated has not passed the tutorial mission count, otherwise the size
        // menu opens; without it, play starts with argument 1. The world color is changed before
        // each start.
        if (gameManager.stats.showTutorial)
        {
            if (gameManager.stats.missionManager.tutorialMissionGenerated <= MissionManager.missionOrderTutorial.Length)
            {
                changeColorWorld();
                gameManager.startPlay(3);
            }
            else
            {
                initMenu(menus.selectSize, -1, 1);
            }
        }
        else
        {
            changeColorWorld();
            gameManager.startPlay(1);
        }
    }

    public void initPixelBook()
    {
        // Back from collectibles returns to the unlock view when requested, refreshing its
        // collectible first; from the shop it enters vertically, otherwise it reverses the last
        // direction.
        if (returnToUnlockMenu && activeMenu == menus.collectible)
        {
            unlockMenu.GetComponent<UnlockMenu>().prepareCollectible();
            initMenu(menus.unlockShow, -lastDir, 2);
            returnToUnlockMenu = false;
        }
        else
        {
            if (activeMenu == menus.shopMain)
            {
                initMenu(menus.pixelBook, -1, 1);
            }
            else
            {
                initMenu(menus.pixelBook, -lastDir, lastOri);
            }
        }
    }

    /// <summary>
    /// Back target in priority order: the end screen if the shop was opened from it, the pixel wall
    /// if the shape shop was opened from there, the unlock view (refreshed for the shop being left)
    /// if requested, and the main shop otherwise.
    /// </summary>
    public void initShopMain()
    {
        if (returnToEndscreenMenuInsteadShopMenu)
        {
            returnToEndscreenMenuInsteadShopMenu = false;
            initEndGameMenu();
        }
        else if (activeMenu == menus.shapeShop && backToPixelWall)
        {
            initPixelWallMenu();
            backToPixelWall = false;
        }
        else if (returnToUnlockMenu)
        {
            if (activeMenu == menus.hatsShop)
            {
                unlockMenu.GetComponent<UnlockMenu>().prepareHat(-1);
            }

            // The shape entry is refreshed only when the unlock view's interID is negative.
            if (activeMenu == menus.shapeShop && unlockMenu.GetComponent<UnlockMenu>().interID < 0)
            {
                unlockMenu.GetComponent<UnlockMenu>().prepareShape(-1, -1);
            }

            if (activeMenu == menus.colors)
            {
                unlockMenu.GetComponent<UnlockMenu>().prepareWorld(-1);
            }

            initMenu(menus.unlockShow, -lastDir, 2);
            returnToUnlockMenu = false;
        }
        else
        {
            if (activeMenu == menus.mainMenu || activeMenu == menus.endGameMenu)
            {
                if (activeMenu == menus.endGameMenu)
                {
                    // Opening the shop from the end menu makes the next initMainmenu return to the
                    // end menu instead.
                    returToEndscreenMenuInsteadMainMenu = true;
                    gameManager.stats.startMissionUpdate = float.MaxValue;
                }

                initMenu(menus.shopMain, -1, 1);
            }
            else
            {
                initMenu(menus.shopMain, -lastDir, lastOri);
            }
        }
    }

    public void initStatsMenu()
    {
        initMenu(menus.stats, 1, 2);
    }

    public void initBonusShop()
    {
        initMenu(menus.bonuses, -1, 2);
    }

    public void initShapeCreator()
    {
        initMenu(menus.shapeCreator, 1, 2);
    }

    public void initColorShop()
    {
        initMenu(menus.colors, 1, 2);
    }

    public void initShapeShop()
    {
        initMenu(menus.shapeShop, -1, 2);
    }

    public void initMainmenu()
    {
        // Both return flags are consumed here, so the redirect to the end screen happens once.
        returnToEndscreenMenuInsteadShopMenu = false;
        if (returToEndscreenMenuInsteadMainMenu)
        {
            initEndGameMenu();
        }
        else
        {
            initMenu(menus.mainMenu, 1, 1);
        }
        returToEndscreenMenuInsteadMainMenu = false;
    }
    /// <summary>
    /// Shows at most one pending unlock per call, in the order pixel wall, hat, bonus, shape,
    /// collectible, color, and clears its flag so the next call shows the next one; with nothing
    /// pending the end menu opens. Each unlock view returns here via Escape, so pending unlocks are
    /// shown one after another.
    /// </summary>
    public void initEndGameMenu()
    {
        returnToUnlockMenu = false;
        if (gameManager.stats.initPixelWallunlock)
        {
            gameManager.stats.initPixelWallunlock = false;
            pixelWallMenu.GetComponent<PixelWallMenu>().prepareGain();
            // The pixel wall bit is set only for this call so its tutorial is skipped, then the
            // mask is restored; activeMenu is set to unlockShow afterwards so Escape and back
            // handling treat the wall as an unlock view.
            int tmp = isSeeMenuTutorial;
            isSeeMenuTutorial = isSeeMenuTutorial | (1 << (int)menus.pixelWall);
            initMenu(menus.pixelWall, 1, 1);
            isSeeMenuTutorial = tmp;
            pixelWallMenu.GetComponent<moveControl>().cb = pixelWallMenu.GetComponent<PixelWallMenu>().gainStart;
            activeMenu = menus.unlockShow;
            return;
        }

        if (gameManager.stats.hatsUnlocked >= 0)
        {
            unlockMenu.GetComponent<UnlockMenu>().prepareHat(gameManager.stats.hatsUnlocked);
            initMenu(menus.unlockShow, 1, 1);
            gameManager.stats.hatsUnlocked = -1;

            gameManager.audioPlay.playUnlock();
            return;
        }
        if (gameManager.stats.bonusUnlocked >= 0)
        {
            unlockMenu.GetComponent<UnlockMenu>().prepareBonus(gameManager.stats.bonusUnlocked);
            initMenu(menus.unlockShow, 1, 1);

            gameManager.stats.bonusUnlocked = -1;
            gameManager.audioPlay.playUnlock();
            return;
        }
        // Shapes count as pending only above 0, unlike hats and bonuses, which count from 0.
        if (gameManager.stats.shapesUnlocked > 0)
        {
            unlockMenu.GetComponent<UnlockMenu>().prepareShape(gameManager.stats.shapesUnlockedId, gameManager.stats.shapesUnlocked);
            initMenu(menus.unlockShow, 1, 1);

            gameManager.stats.shapesUnlocked = -1;
            gameManager.audioPlay.playUnlock();
            return;
        }

        if (gameManager.stats.collectibleAllowed)
        {
            unlockMenu.GetComponent<UnlockMenu>().prepareCollectible();
            initMenu(menus.unlockShow, 1, 1);

            gameManager.stats.collectibleAllowed = false;
            gameManager.audioPlay.playUnlock();
            return;
        }


        if (gameManager.stats.colorUnlocked >= 0)
        {
            unlockMenu.GetComponent<UnlockMenu>().prepareWorld(gameManager.stats.colorUnlocked);

            initMenu(menus.unlockShow, 1, 1);

            // The color flag is reset to -5, which the >= 0 test above treats as nothing pending.
            gameManager.stats.colorUnlocked = -5;
            return;
        }
        initMenu(menus.endGameMenu, 1, 1);
    }


    /// <summary>
    /// Base weekly coin reward, multiplied by the stored multiplier and gainCoinMultiplier;
    /// GlobalwallRemindDays is the minimum gap between global wall dialogs.
    /// </summary>
    public static int WeekCoinReward = 100;
    public static int GlobalwallRemindDays = 5;

    /// <summary>
    /// If another dialog is open, subscribes itself to that dialog's OK and cancel callbacks and
    /// tries again when it closes; once no dialog is open it unsubscribes and shows the
    /// welcome-back dialog with WeekCoinReward * coinMultLastShow coins.
    /// </summary>
    public void tryLastOffTime(int num, string str)
    {
        if (gameManager.stats.dialog.gameObject.activeSelf)
        {
            gameManager.stats.dialog.okCallBack += tryLastOffTime;
            gameManager.stats.dialog.cancelCallBack += tryLastOffTime;
        }
        else
        {
            gameManager.stats.dialog.okCallBack -= tryLastOffTime;
            gameManager.stats.dialog.cancelCallBack -= tryLastOffTime;
            gameManager.stats.dialog.initbackDialog(Language.Get("GAIN_COIN"), Language.Get("OK"), "", null, 0, "", null, gameManager.stats.gainCoinMultiplier, "", WeekCoinReward * coinMultLastShow, Language.Get("WELCOME_BACK"));
        }
    }

    public void getLastOffTime()
    {
        // Parses the time saved by OnApplicationPause; if parsing fails nothing happens. After
        // more than seven days the coins are granted, the multiplier stored as 1, the current time
        // saved, and the dialog shown or queued behind an open one.
        if (DateTime.TryParse(DataSaver.GetString("lastGoSleepKey"), (new System.Globalization.CultureInfo("it-IT")), System.Globalization.DateTimeStyles.None, out lastGoSleep))
        {
            if (lastGoSleep.AddDays(7) < DateTime.UtcNow)
            {
                coinMultLastShow = DataSaver.GetInt("coinAfterWeekMult", 2);
                gameManager.stats.addCoin(WeekCoinReward * gameManager.stats.gainCoinMultiplier * coinMultLastShow, false);
                DataSaver.SetInt("coinAfterWeekMult", 1);
                
                lastGoSleep = DateTime.UtcNow;
                DataSaver.SetString("lastGoSleepKey", lastGoSleep.ToString("G", (new System.Globalization.CultureInfo("it-IT"))));

                tryLastOffTime(0, "");
            }
        }
    }

    /// <summary>
    /// Shows the global wall progress dialog at most once per GlobalwallRemindDays while not
    /// playing, waiting behind any open dialog the same way tryLastOffTime does.
    /// </summary>
    public void tryShowGlobalwallWithFB(int num, string str)
    {
        if (!TermsOK)
        {
            return;
        }

        if (gameManager.stats.lastGlobalwallSee.AddDays(GlobalwallRemindDays) < DateTime.UtcNow && started && !gameManager.stats.firstRun && !gameManager.alive)
        {
            if (gameManager.stats.dialog.gameObject.activeSelf)
            {
                gameManager.stats.dialog.okCallBack += tryShowGlobalwallWithFB;
                gameManager.stats.dialog.cancelCallBack += tryShowGlobalwallWithFB;
            }
            else
            {
                gameManager.stats.dialog.okCallBack -= tryShowGlobalwallWithFB;
                gameManager.stats.dialog.cancelCallBack -= tryShowGlobalwallWithFB;

                FacebookLeaderboards leaderboards = pixelWallMenu.GetComponent<PixelWallMenu>().fbLeaderBoards;
                long needPixels = 100;
                List<PixelWallMenu.TearsData> tears = pixelWallMenu.GetComponent<PixelWallMenu>().tearsData;
                long allScore = leaderboards.scoresAll;
                int x;
                // Finds the first tier whose limit exceeds the total score: with limits 1000 and
                // 5000 and a total of 3200, x becomes 1 and 1800 pixels are needed for that tier's
                // reward. If every tier is reached the method returns without updating
                // lastGlobalwallSee.
                for (x = 0; x < tears.Count && tears[x].limit <= allScore; x++)
                {
                }
                if (x < tears.Count)
                {
                    needPixels = tears[x].limit - allScore;
                }
                else
                {
                    return;
                }

                gameManager.stats.lastGlobalwallSee = DateTime.UtcNow;
                // The weekly count is playMDP minus one when the player's own weekly score is
                // positive.
                gameManager.stats.dialog.initGlobalwallAferDays(string.Format(Language.Get("GLOBALWALL_STATUS_WEEK_PAINTED"),
                Mission.addColorSymbols((leaderboards.playMDP - (leaderboards.data[leaderboards.meIndex].allWeekScore > 0 ? 1 : 0)).ToString()), Mission.addColorSymbols(allScore.ToString())),
                string.Format(Language.Get("GLOBALWALL_STATUS_MORE"), Mission.addColorSymbols(needPixels.ToString())), "MENU_GLOBAL_WALL", Language.Get("LATER"),
                (int)tears[x].rewrd, gameManager.stats.goToGlobalpixelwall, gameManager.stats.gainCoinMultiplier);
            }
        }
    }

    /// <summary>
    /// Same timing rules as tryShowGlobalwallWithFB; if a dialog is open it adds itself to the OK
    /// callback only and stores str in the dialog's okStr, otherwise it shows the global wall
    /// dialog with str as the painted total.
    /// </summary>
    public void tryShowGlobalwalldialog(int num, string str)
    {
        if (!TermsOK)
        {
            return;
        }

        if (gameManager.stats.lastGlobalwallSee.AddDays(GlobalwallRemindDays) < DateTime.UtcNow && started && !gameManager.stats.firstRun && !gameManager.alive)
        {
            if (gameManager.stats.dialog.gameObject.activeSelf)
            {
                gameManager.stats.dialog.okCallBack += tryShowGlobalwalldialog;
                gameManager.stats.dialog.okStr = str;
            }
            else
            {
                gameManager.stats.lastGlobalwallSee = DateTime.UtcNow;
                gameManager.stats.dialog.initGlobalwallAferDays(string.Format(Language.Get("GLOBALWALL_STATUS_ALL_PAINTED"), Mission.addColorSymbols(str)),
              Language.Get("GLOBALWALL_STATUS_BE_ONE"), "MENU_GLOBAL_WALL", Language.Get("LATER"), -1, gameManager.stats.goToGlobalpixelwall, gameManager.stats.gainCoinMultiplier);
            }
        }
    }

    /// <summary>
    /// Maps a string to a preview: "b", "c" and "d" open reminder dialogs, "x", "y" and "z" open
    /// fixed world, bonus and shape unlocks, and "a" cycles hats 1 to 16.
    /// </summary>
    public void unlockHatTest(string str)
    {
        if (str == "b")
        {
            gameManager.stats.dialog.initUpgradeReminder(0, "");
        }
        else if (str == "c")
        {
            gameManager.stats.dialog.initShapeReminder(65, "");
        }
        else if (str == "d")
        {
            gameManager.stats.dialog.initHatReminder(14, "");
        }
        else if (str == "x")
        {
            unlockMenu.GetComponent<UnlockMenu>().prepareWorld(5);
            initMenu(menus.unlockShow, 1, 1);
        }
        else if (str == "y")
        {
            unlockMenu.GetComponent<UnlockMenu>().prepareBonus(0);
            initMenu(menus.unlockShow, 1, 1);
        }
        else if (str == "z")
        {
            unlockMenu.GetComponent<UnlockMenu>().prepareShape(10, 1);
            initMenu(menus.unlockShow, 1, 1);
        }
        else if (str == "a")
        {
            if (tmpIntHatsUnlock > 16)
            {
                tmpIntHatsUnlock = 1;
            }
            unlockMenu.GetComponent<UnlockMenu>().prepareHat(tmpIntHatsUnlock);
            initMenu(menus.unlockShow, 1, 1);
            tmpIntHatsUnlock++;
        }
        else
        {

            // Any other string is parsed as a hat ID; int.TryParse leaves 0 when parsing fails, so
            // unreadable input previews hat 0.
            int hatId;
            int.TryParse(str, out hatId);
            unlockMenu.GetComponent<UnlockMenu>().prepareHat(hatId);
            initMenu(menus.unlockShow, 1, 1);
        }
    }

}
