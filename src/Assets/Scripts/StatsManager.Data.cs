/*
 * Holds the player's saved progress and the counters of the current fall. Awake loads DataSaver;
 * init then copies every saved value into fields, restores shape, bonus and pixel wall state,
 * works out the start of the leaderboard week and wires the mission holders, so it needs the scene
 * references set. During a fall clear zeroes the run counters and addSteps, addCoin, colorObject
 * and megaPixelStart raise them; most all-time totals grow only while showTutorial is true.
 * updateDeathStats folds the run into the records, sets the end screen's flags, unlocks and
 * reminders and closes missions. The rest answers billing, sign-in, the stats screen and the score
 * server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using AssemblyCSharp;
using Prime31;
using UnityEngine;

public partial class StatsManager : MonoBehaviour
{
    //save keys
    public const string coinsKey = "coins";
    public const string coinsInAllRunsKey = "coinsInAllRuns";
    public const string coinsGainedKey = "coinsGained";
    public const string coinsBoughtKey = "coinsBought";
    public const string claimedCoinsKey = "claimedCoins";
    public const string coinMultiplierKey = "coinMultiplier";
    public const string deathCounterKey = "deathCounter";
    public const string finishedMissionKey = "finishedMissions";
    public const string skipedMissionsKey = "skipedMissions";
    public const string maxPaintPixels = "maxPaintPixels";
    public const string highWeekPixelkey = "highWeekPixel";
    public const string highWeekPixelTimekey = "highWeekPixelTime";
    public const string bestCoinKey = "bestCoinInOneFall";
    public const string bestDistanceKey = "bestDistanceInOneFall";
    public const string bestObjectKey = "bestObjectsInOneFall";
    public const string bestMegapixelKey = "bestMegapixelsInOneFall";
    public const string whitePixelFallKey = "bestWhitePixelsInOneFall";
    public const string bestPainObjectByCrashKey = "bestPaintObjectsByCrash";
    public const string bestPaintPixelsByCrashKey = "bestPaintPixelsByCrash";
    public const string allPixelsKey = "allColoredPixels";
    public const string allStepsKey = "allFallSteps";
    public const string whitePixelAllKey = "allWhitePixels";
    public const string coloredObjectAllKey = "allColoredObjects";
    public const string allPaintPixelsByCrashKey = "allPaintPixelsByCrash";
    public const string megapixelAllKey = "allMegapixels";
    public const string allMegagemsKey = "allMegagems";
    public const string skillmovesAllKey = "allSkillMoves";
    public const string stepsWithoutColoredPixelsKey = "maxStepsWithoutColoredPixels";
    public const string stepsWithoutCollectCoinKey = "maxStepsWithoutCollectCoin";
    public const string playAllTimeKey = "playAllTime";
    public const string playMaxTimeKey = "playMaxTime";
    /// <summary>
    /// Saved once per slot: init appends 0 to 9 to these five keys, one value for each entry of the
    /// last-ten arrays.
    /// </summary>
    public const string coniInLast10FallKey = "coinsInLastFall";
    public const string fallStepsLast10FallKey = "fallStepsInLastFall";
    public const string shapesPaintedInLast10FallKey = "shapesInLastFall";
    public const string whitePixelsInLast10FallKey = "whitePixelsInLastFall";
    public const string startSizesInLast10FallKey = "startSizeInLastFall";
    public const string fallsWitoutMegapixesKey = "fallsWithoutMegapixels";
    /// <summary>
    /// Gets the bonus index appended, one counter per bonus.
    /// </summary>
    public const string fallsWithoutBonusBoughtKey = "fallsWithoutBonusBought";
    public const string deathsFromBoughtShapeKey = "deathsFromBoughtShape";
    public const string deathsFromBoughtHayKey = "deathsFromBoughtHat";
    public const string deathsFromColorBoughtKey = "deathsFromColorBought";
    public const string missionsFromBoughtShapeKey = "missionsFromBoughtShape";
    public const string missionsFromBoughtBigShapeKey = "missionsFromBoughtBigShape";
    public const string maxStartSizeKey = "maxStartSize";
    public const string startSizeSeeKey = "startSizeSee";
    public const string starSizeDisplayedKey = "startSizeDisplayed";
    public const string optionSensitivityKey = "optionSensitivity";
    public const string sfxKey = "optionSfx";
    public const string musicKey = "optionMusic";
    public const string controlSetKey = "optionControl";
    public const string showTutorialKey = "tutorialShowed";
    public const string firstRunKey = "firstRun";
    public const string sensitivityDialogShowedKey = "sensitivityDialogShowed";
    public const string megapixelDialoShowedKey = "megapixelDialogShowed";
    public const string bonusHatDialogShowKey = "bonusHatDialogShowDeath";
    public const string noOfferBuyKye = "noOfferBought";
    public const string boughtShapeCreatorKey = "shapeCreatorBought";
    public const string boughtMegatokensKey = "megatokensBought";
    public const string megaTokenKey = "megatokens";
    public const string lastMegatokenGainedKey = "lastMegatokenGained";
    public const string usedMegatokenKey = "megatokensUsed";
    public const string reviveKey = "revives";
    public const string coinDoublerCostKey = "coinDoublerCost";
    public const string coinDoublerCurrencyCodeKey = "coinDoublerCurrency";
    public const string shapeCreatorCostKey = "shapeCreatorCost";
    public const string shapeCreatorCurrencyCodeKey = "shapeCreatorCurrency";
    public const string lastRateDialogTimeKey = "lastRateDialogTime";
    public const string lastGlobalwallSeeKey = "lastGlobalwallSee";
    public const string lastPosInLeaderboardKey = "lastPosInLeaderboard";
    public const string resetTimeKey = "leaderboardResetTime";
    public const string lastWeekEndKey = "lastWeekEnd";
    public const string firstWeekPosKey = "firstWeekPos";
    public const string lastBFAddCoinsKey = "lastFBAddCoins";
    public const string fbConnecKey = "fbConnected";
    public const string lvl5TearClaimedKey = "lvl5TearClaimed";
    /// <summary>
    /// Gets the color scheme index appended, one total for each entry of
    /// coloredPixelsByColorSchema.
    /// </summary>
    public const string coloredPixelByColorSchemaKey = "coloredPixelsInWorld";
    public const string boughtBonussesKey = "BoughtBonusses";
    public const string versionSaveKey = "versionInformations";
    public const string migrationSaveKey = "migrationAccepted";
    public const string noSendScoresKey = "noSendScores";
    // the keys below are read by gridObjectGenerator.start() and ColorManager.load() too
    public const string gridObjectBoughtKey = "gridObjectBought";
    /// <summary>
    /// The shape keys get the shape's name appended, so each shape keeps its own saved values.
    /// </summary>
    public const string gridObjectEquipKey = "gridObjectEquip";
    public const string gridObjectSeeKey = "gridObjectSee";
    public const string gridObjectColoredKey = "gridObjectColored";
    public const string gridObjectCrashKey = "gridObjectCrashed";
    public const string gridObjectDiscount = "gridObjectDiscountTo";
    /// <summary>
    /// Alone it holds the number of own shapes; with an index appended, each own shape's string.
    /// </summary>
    public const string ownObjects = "ownObjectsData";
    public const string colorkey = "BOUGHTCOLORS";

    //references (set in the scene)
    public DialogContainer dialog;
    public MenuManager menuManager;
    public AudioPlayer audioPlay;
    public HatCollection hats;
    public PromoBox promoBox;
    public TrophyManager trophymanager;
    public WallpaperMenu wallpaperMenu;
    public TransformXMove leaderbordsBG;
    public texNumtUpdater colPixelUpdater;
    public texNumtUpdater highScoreInHighScoreMenu;
    public texNumtUpdater allCoins;
    public TextUpdater highScoreInMainMenu;
    public TextUpdater maxColoredPix;
    public textRefresher infoTxt;
    public Transform distanceText;
    public Transform coinsText;
    public tk2dButton submitFaceBook;
    public tk2dTextMesh[] allCoinsInMenus = new tk2dTextMesh[5];
    public GameObject[] shopLabel = new GameObject[6];
    public tk2dTextMesh[] shopAvaliableToBuy = new tk2dTextMesh[6];

    //end screen
    public Transform missionAnimBG;
    public MissionBooster missionLevelBoosterbar;
    public tk2dTextMesh missionLevelProgress;
    public tk2dTextMesh prewMissionLevel;
    public tk2dTextMesh aktualMissionLevel;
    public tk2dTextMesh nextMissionLevel;
    public tk2dTextMesh rewardMissionLevel;
    public blickShower doubleIco;
    public Booster Filler;
    public tk2dSprite distanceCoinInEndMenu;
    public Transform distanceCoinText;
    public tk2dTextMesh distanceMesh;
    public tk2dTextMesh pixelMesh;
    public tk2dTextMesh gainCoin;
    public tk2dTextMesh paintedPixelsTextInEndscreen;
    public tk2dTextMesh pixelWallButtonLabel;
    public GameObject tokensIcoEndscreen;
    public tk2dTextMesh tokensNumEndscreen;
    public Transform tokenDistance;
    public Transform missionsTextButton;
    public Transform topBG;
    public Transform downBG;
    public Transform underlineMissionsLeaderboards;
    public Transform leaderboardReset;
    public Transform coinBestLabel;
    public Transform fallBestLabel;
    public Transform gamecenterText;

    //mission level bar: missions needed for each level and its reward
    public int[] missionLevelsLimits = new int[] { 3, 8, 15, 25, 40, 60, 85, 115, 150, 200 };
    /// <summary>
    /// Paired by index with missionLevelsLimits: reaching 3 finished missions goes with 50 coins, 8
    /// with 100, and so on.
    /// </summary>
    public int[] missionlsLevelRewards = new int[] { 50, 100, 150, 200, 300, 400, 500, 650, 800, 1000 };
    public int aLevel;
    public int prewMissionCount;
    public int missionUnlockCost = 25;

    public MissionManager missionManager = new MissionManager();

    //money
    public int coins;
    public int gainCoinMultiplier = 1;
    public int allGainedCoins;
    public int boughtCoins;
    public int claimedCoins;
    public int fbCoinsToClaim;
    /// <summary>
    /// Three is also what init loads when no megatokens were ever saved.
    /// </summary>
    public int megaTokens = 3;
    public int boughtMegatokens;
    public int lastMegatokenGained;
    public int megatokenUsed;
    public int reviveCount;
    public bool buyNoOffer;
    public bool boughtShapeCreator;
    /// <summary>
    /// Price texts for the shops and the promo box; inAppProductsReceived overwrites the two cost
    /// strings with the store's prices.
    /// </summary>
    public string coinDoublerCost = string.Empty;
    public string coinDoublerCurrencyCode = string.Empty;
    public string shapeCreatorCost = string.Empty;
    public string shapeCreatorCurrencyCode = string.Empty;
    public int coinDoublerSave;
    public List<GoogleSkuInfo> inAppProducts;

    //this run
    public int fallSteps;
    public int coloredPixels;
    public int coinsInRun;
    public int coloredObjects;
    public int whitePixelsInOneFall;
    public int megaPixelsInRun;
    public int instantMegaPixelInRun;
    public int painObjectByCrash;
    public int paintPixelsByCrash;
    public int shootedShapes;
    public int megagems;
    public int destroyerCrashed;
    public int lastShapeId = -1;
    public int lastStepsWithColoredPixels;
    public int lastStepsWhenCollectCoin;
    public int maxStepsWithoutColoredpixelsInFall;
    public int maxStepsWihtoutCollectCoinInRun;
    public float playTime;
    public float tmpTime;
    /// <summary>
    /// One flag per bonus picked up in this run; clear resets all eight.
    /// </summary>
    public bool[] getBonuses = new bool[8];
    public bool collectedOnStart;
    /// <summary>
    /// Steps per meter: 437 steps show as 43 m, and the 100 m acceleration interval is 1000 steps.
    /// </summary>
    public int linesToMeter = 10;

    //all runs
    public int highPixelScore;
    public int highWeekPixel;
    public DateTime highWeekPixelTime = DateTime.MinValue;
    public int deathCounter;
    public int finishedMissions;
    public int missionsSkiped;
    public int allColoretPixels;
    public int fallStepsAll;
    public int coinsInAllRuns;
    public int whitePixelsGain;
    public int coloredObjectAll;
    public int megapixelAtAll;
    public int allPaintPixelsByCrash;
    public int allMegagems;
    public int skillmovesAll;
    public float playAllTime;
    public float maxPlayTime;
    public int bestCoinInOneFall;
    public int bestDistanceInOneFall;
    public int bestColoredObjectsInOneFall;
    public int bestmegapixelsInOneFall;
    public int bestWhitePixelsInOneFall;
    public int bestPainObjectByCrash;
    public int bestPaintPixelsByCrash;
    public int maxStepsWithoutColoredpixels;
    public int maxStepsWithoutCollectCoinAll;
    public int maxStartSize = 1;
    /// <summary>
    /// Rolling history of the last ten falls: -1 marks a slot with no fall yet, index 9 is the
    /// newest and updateDeathStats shifts the rest toward 0.
    /// </summary>
    public int[] coinGainedInLast10Falls = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    public int[] fallStepsInLast10Falls = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    public int[] shapesPaintedInLast10Falls = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    public int[] whitePixelsInLast10Falls = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    public int[] startSizesInLast10Falls = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    /// <summary>
    /// Per bonus, how many falls in a row ended with its next level affordable and unlocked but not
    /// bought; setReminders compares it with reminderDeaths.
    /// </summary>
    public int[] fallsWithoutBuyAvalibleBonus = new int[8];
    public int fallsWithoutMegapixels;
    /// <summary>
    /// Pixels painted per color scheme, indexed by ColorManager.aktual.
    /// </summary>
    public int[] coloredPixelsByColorSchema = new int[9];
    public int deathsFromBoughtShape;
    public int deathsFromLastBoughtHat;
    public int deathsFromColorBought;
    public int missionGeneratedFromBougtShape;
    public int missionGeneratedFromBougtBigShape;
    /// <summary>
    /// Only the first start size counts as seen on a new save.
    /// </summary>
    public bool[] startSizeSee = new bool[] { true, false, false, false, false, false };
    public bool starSizeDisplayed;

    //options
    public int sensitivitySet = 1;
    public int musicSet = 1;
    public static int sfxSet = 1;
    public bool controlSet;

    //tutorials and reminders
    public bool firstRun = true;
    public bool showTutorial;
    public bool acceptedMigration;
    public int versionInfo;
    public int versionData;
    public bool someTutorialShowed;
    public int[] pixelTutorialLimitRuns = new int[] { 3, 6 };
    public int[] pixelTutorialLimitPixels = new int[] { 150, 300 };
    public int smallScoreInLine;
    public int deathLimit = 5;
    public int reminderDeaths = 10;
    public bool sensitivityDialogShowed;
    public bool megapixelDialogShow;
    public int megapixelDialogShowed;
    public int runsWithoutMegapixel;
    public bool showMegatoken;
    public bool showFBdialog;
    public bool fbDialogShowed;
    public bool showTierRemind;
    /// <summary>
    /// -1 means no reminder waiting; setReminders puts a shape, hat or bonus index here.
    /// </summary>
    public int showShapeDialog = -1;
    public int showHatDialog = -1;
    public int showBonusDialog = -1;
    public int bonusHatDialogShowDeath;
    public int lastDeathBonusShow;
    public int lastDeathHatShow;
    public float startMissionUpdate;
    public bool stopMissionCorutine;
    public float friendTextUpdate;
    public bool isRemoveAdsShowed;

    //unlock screen after a run
    public bool initPixelWallunlock;
    /// <summary>
    /// A negative value means nothing waiting; setUnlocked searches only while the value is still
    /// negative, so an unlock not yet shown holds back the next of its kind.
    /// </summary>
    public int hatsUnlocked = -1;
    public int bonusUnlocked = -1;
    public int shapesUnlocked = -1;
    public int shapesUnlockedId = -1;
    public bool collectibleAllowed;
    public int colorUnlocked = -5;

    //social
    public bool anyConnectedToFB;
    public bool facebookLoginInProgres;
    public bool facebookTryLogin;
    public string facebookUserId;
    public string facebookUserIdHash;
    public string flurryFBstring = string.Empty;
    public bool scoreSyncInProcess;
    public bool twitterHighscoreAll;
    public List<ScoresNoSend> noSendScores = new List<ScoresNoSend>();
    /// <summary>
    /// 0 until versionCallback answers, then 1 when the server answered 1 and 2 for any other
    /// answer.
    /// </summary>
    public static int onlineCheckResult;
    public static bool gameServicesAutenticateResult;
    public int lastPosInLeaderboard = -1;
    public int firstWeekPos = -1;
    public DateTime lastWeekEnd = DateTime.MinValue;
    public DateTime lastFBAddCoins = DateTime.MinValue;
    /// <summary>
    /// Unlike the other dates it defaults to now.
    /// </summary>
    public DateTime lastGlobalwallSee = DateTime.UtcNow;
    public DateTime lastRateDialogTime = DateTime.MinValue;
    public int lvl5TearClaimed;

    private const int metersToAccelerate = 100;
    private const int smallScoreMeters = 50;
    /// <summary>
    /// First speed-up at 100 m times 10 lines = 1000 steps; clear resets it with the current
    /// linesToMeter.
    /// </summary>
    private int nextAccelerateSteps = metersToAccelerate * 10;
    /// <summary>
    /// Each index is added once, so its count is the number of different shapes painted in the run.
    /// </summary>
    private List<int> shapesPaintedInRun = new List<int>();
    /// <summary>
    /// Rebuilt from the leaderboard at each death; reshowTicker walks it.
    /// </summary>
    private TickerManager ticker = new TickerManager();

    //shapes of different kinds painted in this run
    public int differentShapes
    {
        get { return shapesPaintedInRun.Count; }
    }

    void Awake()
    {
        //nacitanie ulozenych dat: StatsManager wakes first, before anything reads DataSaver
        DataSaver.Load();
        //GridManager.Start and MenuManager.Start ask for the tutorial before init() runs
        showTutorial = DataSaver.GetInt(showTutorialKey, 0) == 1;
    }

    //nacitanie ulozenych dat (DataSaver.Load() is done in Awake)
    public void init()
    {
        // Every date read through loadDate is parsed with this fixed culture rather than the
        // device's.
        CultureInfo savedDateCulture = new CultureInfo("it-IT");

        acceptedMigration = DataSaver.GetInt(migrationSaveKey, 0) == 1;
        firstRun = DataSaver.GetInt(firstRunKey, 1) == 1;
        showTutorial = DataSaver.GetInt(showTutorialKey, 0) == 1;
        // Read from a literal key, not one of the constants above.
        versionData = DataSaver.GetInt("versionInformationsData", 0);

        coins = DataSaver.GetInt(coinsKey, 0);
        // 1 normally; inAppBought sets 2 for the coin doubler.
        gainCoinMultiplier = DataSaver.GetInt(coinMultiplierKey, 1);
        allGainedCoins = DataSaver.GetInt(coinsGainedKey, 0);
        boughtCoins = DataSaver.GetInt(coinsBoughtKey, 0);
        claimedCoins = DataSaver.GetInt(claimedCoinsKey, 0);
        megaTokens = DataSaver.GetInt(megaTokenKey, 3);
        boughtMegatokens = DataSaver.GetInt(boughtMegatokensKey, 0);
        lastMegatokenGained = DataSaver.GetInt(lastMegatokenGainedKey, 0);
        megatokenUsed = DataSaver.GetInt(usedMegatokenKey, 0);
        reviveCount = DataSaver.GetInt(reviveKey, 0);
        buyNoOffer = DataSaver.GetInt(noOfferBuyKye, 0) == 1;
        boughtShapeCreator = DataSaver.GetInt(boughtShapeCreatorKey, 0) == 1;
        coinDoublerCost = DataSaver.GetString(coinDoublerCostKey, string.Empty);
        coinDoublerCurrencyCode = DataSaver.GetString(coinDoublerCurrencyCodeKey, string.Empty);
        shapeCreatorCost = DataSaver.GetString(shapeCreatorCostKey, string.Empty);
        shapeCreatorCurrencyCode = DataSaver.GetString(shapeCreatorCurrencyCodeKey, string.Empty);

        highPixelScore = DataSaver.GetInt(maxPaintPixels, 0);
        highWeekPixel = DataSaver.GetInt(highWeekPixelkey, 0);
        highWeekPixelTime = loadDate(highWeekPixelTimekey, savedDateCulture, DateTime.MinValue);
        deathCounter = DataSaver.GetInt(deathCounterKey, 0);
        finishedMissions = DataSaver.GetInt(finishedMissionKey, 0);
        missionsSkiped = DataSaver.GetInt(skipedMissionsKey, 0);
        allColoretPixels = DataSaver.GetInt(allPixelsKey, 0);
        fallStepsAll = DataSaver.GetInt(allStepsKey, 0);
        coinsInAllRuns = DataSaver.GetInt(coinsInAllRunsKey, 0);
        whitePixelsGain = DataSaver.GetInt(whitePixelAllKey, 0);
        coloredObjectAll = DataSaver.GetInt(coloredObjectAllKey, 0);
        megapixelAtAll = DataSaver.GetInt(megapixelAllKey, 0);
        allPaintPixelsByCrash = DataSaver.GetInt(allPaintPixelsByCrashKey, 0);
        allMegagems = DataSaver.GetInt(allMegagemsKey, 0);
        skillmovesAll = DataSaver.GetInt(skillmovesAllKey, 0);
        playAllTime = DataSaver.GetFloat(playAllTimeKey, 0f);
        maxPlayTime = DataSaver.GetFloat(playMaxTimeKey, 0f);
        bestCoinInOneFall = DataSaver.GetInt(bestCoinKey, 0);
        bestDistanceInOneFall = DataSaver.GetInt(bestDistanceKey, 0);
        bestColoredObjectsInOneFall = DataSaver.GetInt(bestObjectKey, 0);
        bestmegapixelsInOneFall = DataSaver.GetInt(bestMegapixelKey, 0);
        bestWhitePixelsInOneFall = DataSaver.GetInt(whitePixelFallKey, 0);
        bestPainObjectByCrash = DataSaver.GetInt(bestPainObjectByCrashKey, 0);
        bestPaintPixelsByCrash = DataSaver.GetInt(bestPaintPixelsByCrashKey, 0);
        maxStepsWithoutColoredpixels = DataSaver.GetInt(stepsWithoutColoredPixelsKey, 0);
        maxStepsWithoutCollectCoinAll = DataSaver.GetInt(stepsWithoutCollectCoinKey, 0);
        maxStartSize = DataSaver.GetInt(maxStartSizeKey, 1);
        // Falls never saved read as -1, the same mark the fresh arrays carry.
        for (int i = 0; i < 10; i++)
        {
            coinGainedInLast10Falls[i] = DataSaver.GetInt(coniInLast10FallKey + i, -1);
            fallStepsInLast10Falls[i] = DataSaver.GetInt(fallStepsLast10FallKey + i, -1);
            shapesPaintedInLast10Falls[i] = DataSaver.GetInt(shapesPaintedInLast10FallKey + i, -1);
            whitePixelsInLast10Falls[i] = DataSaver.GetInt(whitePixelsInLast10FallKey + i, -1);
            startSizesInLast10Falls[i] = DataSaver.GetInt(startSizesInLast10FallKey + i, -1);
        }
        for (int j = 0; j < fallsWithoutBuyAvalibleBonus.Length; j++)
        {
            fallsWithoutBuyAvalibleBonus[j] = DataSaver.GetInt(fallsWithoutBonusBoughtKey + j, 0);
        }
        fallsWithoutMegapixels = DataSaver.GetInt(fallsWitoutMegapixesKey, 0);
        for (int i = 0; i < coloredPixelsByColorSchema.Length; i++)
        {
            coloredPixelsByColorSchema[i] = DataSaver.GetInt(coloredPixelByColorSchemaKey + i, 0);
        }
        deathsFromBoughtShape = DataSaver.GetInt(deathsFromBoughtShapeKey, 0);
        deathsFromLastBoughtHat = DataSaver.GetInt(deathsFromBoughtHayKey, 0);
        deathsFromColorBought = DataSaver.GetInt(deathsFromColorBoughtKey, 0);
        missionGeneratedFromBougtShape = DataSaver.GetInt(missionsFromBoughtShapeKey, 0);
        missionGeneratedFromBougtBigShape = DataSaver.GetInt(missionsFromBoughtBigShapeKey, 0);
        for (int i = 0; i < startSizeSee.Length; i++)
        {
            // Slot 0 defaults to seen, every other slot to unseen.
            startSizeSee[i] = DataSaver.GetInt(startSizeSeeKey + i, i == 0 ? 1 : 0) == 1;
        }
        starSizeDisplayed = DataSaver.GetInt(starSizeDisplayedKey, 0) == 1;

        sensitivitySet = DataSaver.GetInt(optionSensitivityKey, 1);
        sfxSet = DataSaver.GetInt(sfxKey, 1);
        musicSet = DataSaver.GetInt(musicKey, 1);
        controlSet = DataSaver.GetInt(controlSetKey, 0) == 1;
        sensitivityDialogShowed = DataSaver.GetInt(sensitivityDialogShowedKey, 0) == 1;
        megapixelDialogShowed = DataSaver.GetInt(megapixelDialoShowedKey, 0);
        bonusHatDialogShowDeath = DataSaver.GetInt(bonusHatDialogShowKey, 0);
        lastDeathBonusShow = DataSaver.GetInt("deathModToShowBonusHatDialogb", 0);
        lastDeathHatShow = DataSaver.GetInt("deathModToShowBonusHatDialogh", 0);
        menuManager.socialNotification = DataSaver.GetInt(MenuManager.socialNotificationKey, 1) == 1;
        menuManager.isSeeMenuTutorial = DataSaver.GetInt(MenuManager.isSeeMenuTutorialKey, MenuManager.isSeeMenuTutorialResetValue);

        anyConnectedToFB = DataSaver.GetInt(fbConnecKey, 0) == 1;
        lastPosInLeaderboard = DataSaver.GetInt(lastPosInLeaderboardKey, -1);
        firstWeekPos = DataSaver.GetInt(firstWeekPosKey, -1);
        lvl5TearClaimed = DataSaver.GetInt(lvl5TearClaimedKey, 0);
        lastRateDialogTime = loadDate(lastRateDialogTimeKey, savedDateCulture, DateTime.MinValue);
        lastGlobalwallSee = loadDate(lastGlobalwallSeeKey, savedDateCulture, DateTime.UtcNow);
        lastFBAddCoins = loadDate(lastBFAddCoinsKey, savedDateCulture, DateTime.MinValue);
        // Parsed with the current culture; an empty or unreadable value leaves MinValue.
        if (!DateTime.TryParse(DataSaver.GetString(lastWeekEndKey, string.Empty), out lastWeekEnd))
        {
            lastWeekEnd = DateTime.MinValue;
        }

        //shapes: bought, equiped, seen, painted, discounts and the player's own shapes
        for (int i = 0; i < gridObjectGenerator.gridObjects.Count; i++)
        {
            gridObjectGenerator.GridObject go = gridObjectGenerator.gridObjects[i];
            // A shape counts as bought if saved as bought or free from the start; equipped is the
            // default, but only a bought shape can be equipped.
            go.bought = DataSaver.GetInt(gridObjectBoughtKey + go.name, 0) > 0 || go.allowFromStart;
            go.equiped = DataSaver.GetInt(gridObjectEquipKey + go.name, 1) > 0 && go.bought;
            go.isSee = DataSaver.GetInt(gridObjectSeeKey + go.name, 0) > 0;
            go.colored = DataSaver.GetInt(gridObjectColoredKey + go.name, 0);
            go.crashed = DataSaver.GetInt(gridObjectCrashKey + go.name, 0);
            go.discountedTo = loadDate(gridObjectDiscount + go.name, savedDateCulture, DateTime.MinValue);
            // Expired discounts go back to MinValue, so every later check treats them as never
            // started.
            if (go.discountedTo < DateTime.UtcNow)
            {
                go.discountedTo = DateTime.MinValue;
            }
        }
        gridObjectGenerator.myShapes.Clear();
        int ownCount = DataSaver.GetInt(ownObjects, 0);
        // Invalid saved strings are skipped, so myShapes can end up shorter than ownCount.
        for (int i = 0; i < ownCount; i++)
        {
            gridObjectGenerator.OwnShape own = new gridObjectGenerator.OwnShape(DataSaver.GetString(ownObjects + i, string.Empty));
            if (own.isValid())
            {
                gridObjectGenerator.myShapes.Add(own);
            }
        }
        for (int i = 0; i < gridObjectGenerator.allowedBonuses.Length; i++)
        {
            // A bonus whose first level costs nothing starts at level 1 and as seen; any other at
            // 0.
            int value = BonusItem.costs[i, 0] == 0 ? 1 : 0;
            gridObjectGenerator.allowedBonuses[i] = DataSaver.GetInt(boughtBonussesKey + i, value);
            gridObjectGenerator.isSeeBonuses[i] = DataSaver.GetInt("BoughtBonussee" + i, value);
        }
        for (int i = 0; i < PixelWallMenu.hatsIdWhenWallCompleted.Length; i++)
        {
            // -1 for walls not yet completed.
            PixelWallMenu.hatsIdWhenWallCompleted[i] = DataSaver.GetInt("HatsEquipedWhenPixelwallCompleted" + i, -1);
            PixelWallMenu.colorIdWhenWallCompleted[i] = DataSaver.GetInt("ColorSetWhenPixelwallCompleted" + i, -1);
        }

        //tyzdenny rebricek: kedy sa resetuje, a skore z minuleho tyzdna sa zahodi
        FacebookLeaderboards fbl = leaderbordsBG.GetComponent<FacebookLeaderboards>();
        fbl.tierSee = DataSaver.GetInt("tierSeeIiGlobalwall", 0);
        DateTime resetTime;
        // The saved reset time is used only when it lies more than resetAfter seconds past
        // MinValue, so subtracting resetAfter can't go below MinValue; when then marks the
        // period's start.
        if (DateTime.TryParse(DataSaver.GetString(resetTimeKey, string.Empty), savedDateCulture, DateTimeStyles.None, out resetTime) && resetTime > DateTime.MinValue.AddSeconds(fbl.resetAfter))
        {
            fbl.when = resetTime.AddSeconds(-fbl.resetAfter);
        }
        // The end of the current period, one resetAfter after when.
        DateTime weekStart = fbl.when.AddSeconds(fbl.resetAfter);
        if (fbl.when == DateTime.MinValue)
        {
            // Without a known period the week start is computed: back to Sunday 00:00 of this week
            // (DayOfWeek counts Sunday as 0), then forward 3 days 8 hours to Wednesday 08:00 UTC.
            weekStart = DateTime.UtcNow;
            weekStart -= new TimeSpan((int)weekStart.DayOfWeek, weekStart.Hour, weekStart.Minute, weekStart.Second);
            weekStart += new TimeSpan(3, 8, 0, 0);
            // Example: on a Tuesday that Wednesday is still ahead, so the previous Wednesday 08:00
            // is taken.
            if (weekStart > DateTime.UtcNow)
            {
                weekStart = weekStart.AddDays(-7);
            }
        }
        else
        {
            // With a known period the week started seven days before its reset.
            weekStart = weekStart.AddDays(-7);
        }
        // A weekly best set before this week's start is dropped together with the remembered
        // leaderboard position.
        if (weekStart > highWeekPixelTime)
        {
            highWeekPixel = 0;
            lastPosInLeaderboard = -1;
        }
        loadNoSend(savedDateCulture, weekStart);

        //missions: the three holders point at the mission panels of the missions menu
        missionManager.stats = this;
        missionManager.icoCoins = allCoins.transform;
        missionManager.pauseScreen = menuManager.pause;
        missionManager.tutorialMissionHint = menuManager.menuHolder.missionHint;
        // One holder per mission panel, wired to the panel's children found by name;
        // missionManager.init runs only after every holder is set.
        for (int i = 0; i < missionManager.missionHolder.Length; i++)
        {
            Transform panel = menuManager.menuHolder.missions[i];
            MissionManager.MissionHolder holder = new MissionManager.MissionHolder();
            holder.bg = panel.GetComponent<TransformXMove>();
            holder.desc = panel.FindChild("desc").GetComponent<tk2dTextMesh>();
            holder.reward = panel.FindChild("reward").GetComponent<tk2dTextMesh>();
            holder.ico = panel.FindChild("ico").GetComponent<tk2dSprite>();
            holder.coinSprite = panel.FindChild("coin");
            holder.button = panel.FindChild("hint").GetComponent<AplhaBlick>();
            holder.txt = panel.FindChild("hint/txt").GetComponent<tk2dTextMesh>();
            holder.skipButton = menuManager.menuHolder.missionSkipButtons[i];
            missionManager.missionHolder[i] = holder;
        }
        missionManager.init();
        //the tutorial missions' hint beside the first mission (it skips them all) while they last
        missionManager.tutorialMissionHint.gameObject.SetActive(missionManager.tutorialMissionGenerated <= MissionManager.missionOrderTutorial.Length);

        //hraci verzie 1.0 uvidia nove klobuky
        versionInfo = DataSaver.GetInt(versionSaveKey, 0);
        // Only a save past the tutorial and older than version 11 gets the new content dialog; the
        // version is then raised to 11 in memory.
        if (versionInfo < 11 && showTutorial)
        {
            dialog.initNewContent1_1();
        }
        versionInfo = 11;

        // Removing first keeps repeated init calls from registering the handler twice.
        GoogleIABManager.queryInventorySucceededEvent -= inAppProductsReceived;
        GoogleIABManager.queryInventorySucceededEvent += inAppProductsReceived;

        addCoin(0);   //writes the menus' coin texts
        allCoins.reset(coins);
        //the run's painted pixels counter: the tutorial's paint lesson counts on it before any run resets it
        colPixelUpdater.reset(0);
        updateHighScoreTexts();
    }

    /// <summary>
    /// A missing key reads as empty, which fails to parse, so defaultValue comes back for it just
    /// as for any unreadable value.
    /// </summary>
    DateTime loadDate(string key, CultureInfo cult, DateTime defaultValue)
    {
        DateTime date;
        if (DateTime.TryParse(DataSaver.GetString(key, string.Empty), cult, DateTimeStyles.None, out date))
        {
            return date;
        }
        return defaultValue;
    }

    void updateHighScoreTexts()
    {
        // Fills both lines of the main menu's best score text and shows the all-time one; it
        // blinks only with Facebook connected and the terms accepted.
        highScoreInMainMenu.texts[0] = string.Format(Language.Get("BEST_ALL_TIME"), new object[] { highPixelScore });
        highScoreInMainMenu.texts[1] = string.Format(Language.Get("BEST_THIS_WEEK"), new object[] { highWeekPixel });
        highScoreInMainMenu.display(0);
        if (anyConnectedToFB && MenuManager.TermsOK)
        {
            highScoreInMainMenu.startBlick(false);
        }
    }

    //inRun: coins picked up in a run count for the run and are multiplied by the coin doubler;
    //other amounts (rewards, prices) come already multiplied
    public void addCoin(int amount, bool inRun = false)
    {
        // Inside a run the raw amount counts for the run and ends the gap since the last coin,
        // then is multiplied: with the doubler a 5 coin pickup adds 5 to coinsInRun and 10 to
        // coins and allGainedCoins.
        if (inRun)
        {
            coinsInRun += amount;
            if (showTutorial)
            {
                coinsInAllRuns += amount;
            }
            // The longest stretch of steps between two pickups; updateDeathStats also closes the
            // stretch after the last one.
            if (maxStepsWihtoutCollectCoinInRun < fallSteps - lastStepsWhenCollectCoin)
            {
                maxStepsWihtoutCollectCoinInRun = fallSteps - lastStepsWhenCollectCoin;
            }
            lastStepsWhenCollectCoin = fallSteps;
            tk2dTextMesh runCoins = coinsText.GetComponent<tk2dTextMesh>();
            runCoins.text = coinsInRun.ToString();
            runCoins.Commit();
            amount *= gainCoinMultiplier;
        }
        coins += amount;
        // Negative amounts such as prices lower coins without touching the gained total.
        if (amount > 0)
        {
            allGainedCoins += amount;
        }
        for (int i = 0; i < allCoinsInMenus.Length; i++)
        {
            allCoinsInMenus[i].text = coins.ToString();
            allCoinsInMenus[i].Commit();
        }
        allCoins.val = coins;
    }

    //zaciatok (a koniec) behu: pocitadla behu na nulu
    public void clear()
    {
        fallSteps = 0;
        coloredPixels = 0;
        coinsInRun = 0;
        coloredObjects = 0;
        whitePixelsInOneFall = 0;
        megaPixelsInRun = 0;
        instantMegaPixelInRun = 0;
        painObjectByCrash = 0;
        paintPixelsByCrash = 0;
        shootedShapes = 0;
        megagems = 0;
        destroyerCrashed = 0;
        lastStepsWithColoredPixels = 0;
        lastStepsWhenCollectCoin = 0;
        maxStepsWithoutColoredpixelsInFall = 0;
        maxStepsWihtoutCollectCoinInRun = 0;
        playTime = 0f;
        tmpTime = 0f;
        for (int i = 0; i < getBonuses.Length; i++)
        {
            getBonuses[i] = false;
        }
        shapesPaintedInRun.Clear();
        // Back to the first 100 m mark: 100 times linesToMeter steps.
        nextAccelerateSteps = metersToAccelerate * linesToMeter;
    }

    //called by startPlay once the run is set up: the run's texts start from zero
    public void updateFall()
    {
        if (showTutorial)
        {
            colPixelUpdater.reset(coloredPixels);
        }
        tk2dTextMesh txt = distanceText.GetComponent<tk2dTextMesh>();
        txt.text = (fallSteps / linesToMeter).ToString();
        txt.Commit();
        txt = coinsText.GetComponent<tk2dTextMesh>();
        txt.text = coinsInRun.ToString();
        txt.Commit();
        infoTxt.clear();
        someTutorialShowed = false;
    }

    //returns true when the fall speeds up (every 100 m; held back while holdAccelerate)
    public bool addSteps(int step, bool holdAccelerate)
    {
        int oldMeters = fallSteps / linesToMeter;
        fallSteps += step;
        if (showTutorial)
        {
            fallStepsAll += step;
        }
        // The distance text is redrawn only when the whole meter changes.
        if (fallSteps / linesToMeter != oldMeters)
        {
            tk2dTextMesh txt = distanceText.GetComponent<tk2dTextMesh>();
            txt.text = (fallSteps / linesToMeter).ToString();
            txt.nonRecomputeCommit();
        }
        // Example: from 995, a step of 10 reaches 1005, at least 1000, so it returns true and
        // moves the mark to 2000. While holdAccelerate is set the mark stays, so the first step
        // after it clears returns true.
        if (fallSteps >= nextAccelerateSteps && !holdAccelerate)
        {
            nextAccelerateSteps += metersToAccelerate * linesToMeter;
            return true;
        }
        return false;
    }

    //a shape painted (byPlayer: touched or crashed by the pixel; else cleared by a bomb); returns its score
    public int colorObject(int objects, int pixels, string name, int shapeIndex, bool crash, bool byPlayer)
    {
        // Every painted pixel counts for the run, whoever painted it; the crash total also takes
        // them when crash is set.
        coloredPixels += pixels;
        if (showTutorial)
        {
            allColoretPixels += pixels;
            coloredPixelsByColorSchema[ColorManager.aktual] += pixels;
        }
        if (crash)
        {
            paintPixelsByCrash += pixels;
            if (showTutorial)
            {
                allPaintPixelsByCrash += pixels;
            }
        }
        // Closes the gap in steps since the last painted pixel and starts a new one here.
        if (maxStepsWithoutColoredpixelsInFall < fallSteps - lastStepsWithColoredPixels)
        {
            maxStepsWithoutColoredpixelsInFall = fallSteps - lastStepsWithColoredPixels;
        }
        lastStepsWithColoredPixels = fallSteps;
        colPixelUpdater.val = coloredPixels;

        if (byPlayer)
        {
            // Per-shape counters are written only for an index inside gridObjects; the run's
            // distinct list and the missions get the index as it is.
            bool known = shapeIndex >= 0 && shapeIndex < gridObjectGenerator.gridObjects.Count;
            if (crash)
            {
                painObjectByCrash += objects;
                destroyerCrashed += objects;
                if (known && showTutorial)
                {
                    gridObjectGenerator.gridObjects[shapeIndex].crashed += objects;
                }
            }
            else
            {
                coloredObjects += objects;
                if (showTutorial)
                {
                    coloredObjectAll += objects;
                    if (known)
                    {
                        gridObjectGenerator.gridObjects[shapeIndex].colored += objects;
                    }
                }
            }
            if (!shapesPaintedInRun.Contains(shapeIndex))
            {
                shapesPaintedInRun.Add(shapeIndex);
            }
            // Mission event 3 carries the shape index.
            missionManager.sendAllmissions(3, shapeIndex);
        }
        // The score is the pixel count as given.
        return pixels;
    }

    //the pixel crashed through a shape that was painted already
    public void crashColoredObject(int destroyed, int shapeIndex)
    {
        // One crash per call, whatever destroyed holds.
        destroyerCrashed++;
        if (shapeIndex >= 0 && shapeIndex < gridObjectGenerator.gridObjects.Count && showTutorial)
        {
            gridObjectGenerator.gridObjects[shapeIndex].crashed++;
        }
    }

    public void megaPixelStart()
    {
        megaPixelsInRun++;
        if (showTutorial)
        {
            megapixelAtAll++;
        }
        // A megapixel restarts the count of falls without one that drives the megapixel hint;
        // mission event 1 gets the distance in meters.
        runsWithoutMegapixel = 0;
        missionManager.sendAllmissions(1, fallSteps / linesToMeter);
    }

    //koniec behu: statistiky, rebricky, koniec obrazovky a misie; true ked je to nove maximum
    public bool updateDeathStats()
    {
        int meters = fallSteps / linesToMeter;
        deathCounter++;

        // Closes both open gaps at death, so a stretch that lasted to the end of the fall still
        // counts.
        if (maxStepsWithoutColoredpixelsInFall < fallSteps - lastStepsWithColoredPixels)
        {
            maxStepsWithoutColoredpixelsInFall = fallSteps - lastStepsWithColoredPixels;
        }
        if (maxStepsWihtoutCollectCoinInRun < fallSteps - lastStepsWhenCollectCoin)
        {
            maxStepsWihtoutCollectCoinInRun = fallSteps - lastStepsWhenCollectCoin;
        }
        // Each all-time best keeps the larger of itself and this run's value.
        if (coinsInRun > bestCoinInOneFall) bestCoinInOneFall = coinsInRun;
        if (meters > bestDistanceInOneFall) bestDistanceInOneFall = meters;
        if (coloredObjects > bestColoredObjectsInOneFall) bestColoredObjectsInOneFall = coloredObjects;
        if (megaPixelsInRun > bestmegapixelsInOneFall) bestmegapixelsInOneFall = megaPixelsInRun;
        if (whitePixelsInOneFall > bestWhitePixelsInOneFall) bestWhitePixelsInOneFall = whitePixelsInOneFall;
        if (painObjectByCrash > bestPainObjectByCrash) bestPainObjectByCrash = painObjectByCrash;
        if (paintPixelsByCrash > bestPaintPixelsByCrash) bestPaintPixelsByCrash = paintPixelsByCrash;
        if (maxStepsWithoutColoredpixelsInFall > maxStepsWithoutColoredpixels) maxStepsWithoutColoredpixels = maxStepsWithoutColoredpixelsInFall;
        if (maxStepsWihtoutCollectCoinInRun > maxStepsWithoutCollectCoinAll) maxStepsWithoutCollectCoinAll = maxStepsWihtoutCollectCoinInRun;
        if (playTime > maxPlayTime) maxPlayTime = playTime;

        //the start sizes are shifted by GridManager.startPlay
        for (int i = 0; i < 9; i++)
        {
            coinGainedInLast10Falls[i] = coinGainedInLast10Falls[i + 1];
            fallStepsInLast10Falls[i] = fallStepsInLast10Falls[i + 1];
            shapesPaintedInLast10Falls[i] = shapesPaintedInLast10Falls[i + 1];
            whitePixelsInLast10Falls[i] = whitePixelsInLast10Falls[i + 1];
        }
        coinGainedInLast10Falls[9] = coinsInRun;
        fallStepsInLast10Falls[9] = fallSteps;
        shapesPaintedInLast10Falls[9] = coloredObjects;
        whitePixelsInLast10Falls[9] = whitePixelsInOneFall;

        // fallsWithoutMegapixels is the saved count; runsWithoutMegapixel drives the megapixel
        // hint below and is reset by megaPixelStart.
        if (megaPixelsInRun > 0)
        {
            fallsWithoutMegapixels = 0;
        }
        else
        {
            fallsWithoutMegapixels++;
            runsWithoutMegapixel++;
        }
        // Falls since the last purchase or reminder of each kind; setReminders reads them.
        deathsFromBoughtShape++;
        deathsFromLastBoughtHat++;
        deathsFromColorBought++;
        lastDeathHatShow++;
        lastDeathBonusShow++;
        // A bonus counts up only while its next level is below the maximum, costs no more than the
        // coins and is unlocked by the finished missions; a fall where any of these fails resets
        // it to 0.
        for (int i = 0; i < fallsWithoutBuyAvalibleBonus.Length && i < gridObjectGenerator.allowedBonuses.Length; i++)
        {
            int level = gridObjectGenerator.allowedBonuses[i];
            if (level < BonusItem.maxBonusIndividualLevel[i] && BonusItem.costs[i, level] <= coins && BonusItem.missionLock[i, level] <= finishedMissions)
            {
                fallsWithoutBuyAvalibleBonus[i]++;
            }
            else
            {
                fallsWithoutBuyAvalibleBonus[i] = 0;
            }
        }

        //end screen hints: dying too quickly, no megapixel for a while
        if (meters < smallScoreMeters)
        {
            // Falls shorter than 50 m in a row.
            smallScoreInLine++;
        }
        else
        {
            smallScoreInLine = 0;
        }
        // After 5 falls without a megapixel, at most twice over the save's life, since
        // megapixelDialogShowed is saved.
        if (runsWithoutMegapixel >= 5 && megapixelDialogShowed < 2)
        {
            megapixelDialogShow = true;
            megapixelDialogShowed++;
        }
        //revives came with the revive mission: say once what megatokens are (remembers the tokens the player had then)
        if (ReviveMission.nextDifficult > 0 && lastMegatokenGained == 0)
        {
            showMegatoken = true;
            lastMegatokenGained = Math.Max(megaTokens, 1);
        }
        // Once 10 deaths pass without a connection, until fbDialogShowed is set.
        if (!fbDialogShowed && !anyConnectedToFB && deathCounter >= 10)
        {
            showFBdialog = true;
        }
        // Allowed when the current color scheme's collected count reaches its GEMLIMIT, unless
        // collectedOnStart was set for this run.
        if (!collectedOnStart && ColorManager.sets[ColorManager.aktual].collectibleCollected >= CollectibleItem.GEMLIMIT[ColorManager.aktual])
        {
            collectibleAllowed = true;
        }

        bool newBest = false;
        // A new weekly best counts as a new best only with Facebook connected; a new all-time best
        // always does.
        if (coloredPixels > highWeekPixel)
        {
            highWeekPixel = coloredPixels;
            highWeekPixelTime = DateTime.UtcNow;
            newBest = anyConnectedToFB;
        }
        if (coloredPixels > highPixelScore)
        {
            highPixelScore = coloredPixels;
            newBest = true;
        }
        if (newBest)
        {
            // The high score menu's counter is reset to 0 and given this run's score.
            highScoreInHighScoreMenu.reset(0);
            highScoreInHighScoreMenu.val = coloredPixels;
            highScoreInHighScoreMenu.blocked = true;
        }
        updateHighScoreTexts();

        FacebookLeaderboards fbl = leaderbordsBG.GetComponent<FacebookLeaderboards>();
        // The ticker is rebuilt from the leaderboard rows loaded so far, the player's own row
        // marked by meIndex.
        ticker = new TickerManager();
        for (int i = 0; i < fbl.data.Count; i++)
        {
            ticker.addFacebookPLayer(fbl.data[i].name, fbl.data[i].score, i == fbl.meIndex);
        }
        ticker.fbOK = true;

        repaintEndMenu();
        setPixelWallProgres();
        // Scores held back earlier are retried before this one is sent; a zero score sends
        // nothing.
        if (coloredPixels > 0)
        {
            trySendMySavedScores();
            sendMyScore(coloredPixels);
        }

        //misie: uzavriet splnene (checkAllMissions vynuluje pocitadla behu)
        bool anyComplete = false;
        // Completion is checked before checkAllMissions, which clears the run's counters, so the
        // level bar starts from the count before this run's missions.
        for (int i = 0; i < missionManager.mission.Length; i++)
        {
            if (missionManager.mission[i] != null && missionManager.mission[i].isComplete())
            {
                anyComplete = true;
            }
        }
        if (anyComplete)
        {
            showMissionAnimBG(finishedMissions);
        }
        else
        {
            prewMissionCount = finishedMissions;   // no level bar this run: hideMissionAnim has no level reward to pay
        }
        //the first run is over: the other two missions come in on its end screen, and the missions panel shows in the menus
        firstRun = false;
        // Taken before checkAllMissions raises finishedMissions, so setUnlocked sees exactly the
        // thresholds crossed in this run.
        int missionsBefore = finishedMissions;
        missionManager.checkAllMissions();
        missionManager.tutorialMissionHint.gameObject.SetActive(missionManager.tutorialMissionGenerated <= MissionManager.missionOrderTutorial.Length);
        setUnlocked(missionsBefore);
        setReminders();
        return newBest;
    }

    //the hat, upgrade, shapes and world that the missions finished in this run made available: the
    //unlock screen after the run shows each once (MenuManager.initEndGameMenu); a pixel wall's own stays
    void setUnlocked(int missionsBefore)
    {
        // Each search stops at its first match, and a value still waiting from an earlier run
        // stops it before it starts. Example: with 7 missions before and 9 after, a hat needing 8
        // or 9 is found, one needing 7 or 10 is not.
        for (int i = 0; i < hats.missionsToUnlock.Length && hatsUnlocked < 0; i++)
        {
            if (!hats.bought[i] && hats.missionsToUnlock[i] > missionsBefore && hats.missionsToUnlock[i] <= finishedMissions)
            {
                hatsUnlocked = i;
            }
        }
        for (int i = 0; i < gridObjectGenerator.allowedBonuses.Length && bonusUnlocked < 0; i++)
        {
            // Any level from the current one up to the maximum whose lock was crossed marks the
            // bonus; the bonus index is stored, not the level.
            for (int level = gridObjectGenerator.allowedBonuses[i]; level < BonusItem.maxBonusIndividualLevel[i]; level++)
            {
                if (BonusItem.missionLock[i, level] > missionsBefore && BonusItem.missionLock[i, level] <= finishedMissions)
                {
                    bonusUnlocked = i;
                }
            }
        }
        int shapes = 0;
        for (int i = 0; i < gridObjectGenerator.gridObjects.Count && shapesUnlocked <= 0; i++)
        {
            gridObjectGenerator.GridObject go = gridObjectGenerator.gridObjects[i];
            // shapes counts every crossed shape and the first one's id is kept; the loop is
            // skipped only while shapesUnlocked is above 0 from an earlier run.
            if (!go.bought && go.missionToUnlock > missionsBefore && go.missionToUnlock <= finishedMissions && shapes++ == 0)
            {
                shapesUnlockedId = i;
            }
        }
        if (shapes > 0)
        {
            shapesUnlocked = shapes;
        }
        for (int i = 0; i < ColorManager.sets.Length && colorUnlocked < 0; i++)
        {
            if (!ColorManager.sets[i].bought && ColorManager.sets[i].mission > missionsBefore && ColorManager.sets[i].mission <= finishedMissions)
            {
                colorUnlocked = i;
            }
        }
    }

    //the end screen's reminder of a shop (one a run, StatsManager.Update shows it): a big shape every
    //reminderDeaths runs without a bought shape, else a hat or an upgrade that the player could buy
    //and hasn't for reminderDeaths runs
    void setReminders()
    {
        // One reminder per death at most, checked in the order shape, hat, bonus.
        // deathsFromBoughtShape was raised at this death, so the shape check runs at 10, 20, 30
        // with reminderDeaths 10.
        if (deathsFromBoughtShape % reminderDeaths == 0)
        {
            foreach (gridObjectGenerator.GridObject go in gridObjectGenerator.sortedObjects[(int)gridObjectGenerator.GridObject.Category.big])
            {
                // The first big shape in sortedObjects order that missions have unlocked and the
                // coins pay; shapes with a negative missionToUnlock are left out.
                if (!go.bought && go.missionToUnlock >= 0 && go.missionToUnlock <= finishedMissions && go.cost <= coins)
                {
                    showShapeDialog = gridObjectGenerator.gridObjects.IndexOf(go);
                    return;
                }
            }
        }
        if (lastDeathHatShow >= reminderDeaths)
        {
            // Hat 0 is never offered; hats 9 and 16 also need the all-time painted pixels of pixel
            // wall levels 9 and 10.
            for (int i = 1; i < hats.bought.Length; i++)
            {
                if (!hats.bought[i] && hats.costs[i] <= coins && hats.missionsToUnlock[i] <= finishedMissions
                    && (i != 9 || allColoretPixels >= PixelWallMenu.limitToPassLevel[9]) && (i != 16 || allColoretPixels >= PixelWallMenu.limitToPassLevel[10]))
                {
                    showHatDialog = i;
                    lastDeathHatShow = 0;
                    bonusHatDialogShowDeath = deathCounter;
                    return;
                }
            }
        }
        if (lastDeathBonusShow >= reminderDeaths)
        {
            for (int i = 0; i < gridObjectGenerator.allowedBonuses.Length; i++)
            {
                // A bonus is offered after reminderDeaths falls in a row with it buyable, unless
                // it is at its top level.
                if (fallsWithoutBuyAvalibleBonus[i] >= reminderDeaths && gridObjectGenerator.allowedBonuses[i] < BonusItem.maxBonusIndividualLevel[i])
                {
                    showBonusDialog = i;
                    lastDeathBonusShow = 0;
                    bonusHatDialogShowDeath = deathCounter;
                    return;
                }
            }
        }
    }

    public void initBG(float halfWidth)
    {
        tk2dSprite top = topBG.GetComponent<tk2dSprite>();
        // Widens both bars to the screen: halfWidth 160 gives an x scale of 160 / 5 + 1 = 33.
        top.scale = new Vector3(halfWidth / 5f + 1, top.scale.y, 1);
        tk2dSprite down = downBG.GetComponent<tk2dSprite>();
        down.scale = new Vector3(halfWidth / 5f + 1, down.scale.y, 1);
        switchBG();
    }

    public void switchBG()
    {
        topBG.GetComponent<tk2dSprite>().color = ColorManager.evenColor;
        downBG.GetComponent<tk2dSprite>().color = ColorManager.evenColor;
    }

    //the index-th row of the stats screen; rows 17 and 18 (friends) only while the terms are accepted
    public int displayStats(int index, tk2dTextMesh text)
    {
        // Wraps any index, negative too, into 0 to statsCount-1: -1 becomes statsCount-1. The row
        // shown is the one after the index, so statsCount-1 shows row 0.
        index = (index % StatsMenu.statsCount + StatsMenu.statsCount) % StatsMenu.statsCount;
        int row = (index + 1) % StatsMenu.statsCount;
        // Without accepted terms the friends' rows are jumped over, and index moves with them so
        // the caller's next step goes on from there.
        if (!MenuManager.TermsOK && row >= StatsMenu.FBfirstIndex && row < StatsMenu.FBfirstIndex + StatsMenu.FBstats)
        {
            row = StatsMenu.FBfirstIndex + StatsMenu.FBstats;
            index = row - 1;
        }
        string key;
        object value;
        switch (row)
        {
            case 0: key = "STATS_BEST_SCORE"; value = highPixelScore; break;
            case 1: key = "STATS_BEST_DISTANCE"; value = bestDistanceInOneFall; break;
            case 2: key = "STATS_BEST_COINS"; value = bestCoinInOneFall; break;
            case 3: key = "STATS_BEST_SHAPES"; value = bestColoredObjectsInOneFall; break;
            case 4: key = "STATS_BEST_MEGAPIXELS"; value = bestmegapixelsInOneFall; break;
            case 5: key = "STATS_BEST_WHITE_PIXELS"; value = bestWhitePixelsInOneFall; break;
            case 6: key = "STATS_BEST_CRASH_PIXELS"; value = bestPaintPixelsByCrash; break;
            case 7: key = "STATS_BEST_CRASH_SHAPES"; value = bestPainObjectByCrash; break;
            case 8: key = "STATS_ALL_PIXELS"; value = allColoretPixels; break;
            case 9: key = "STATS_ALL_DISTANCE"; value = fallStepsAll / linesToMeter; break;
            case 10: key = "STATS_ALL_COINS"; value = coinsInAllRuns; break;
            case 11: key = "STATS_ALL_SHAPES"; value = coloredObjectAll; break;
            case 12: key = "STATS_ALL_MEGAPIXELS"; value = megapixelAtAll; break;
            case 13: key = "STATS_ALL_WHITE_PIXELS"; value = whitePixelsGain; break;
            case 14: key = "STATS_DEATHS"; value = deathCounter; break;
            case 15: key = "STATS_MISSIONS"; value = finishedMissions; break;
            case 16: key = "STATS_MISSIONS_SKIPPED"; value = missionsSkiped; break;
            case 17: key = "STATS_BEST_WEEK"; value = highWeekPixel; break;
            // 1-based place, or "-" while unknown.
            case 18: key = "STATS_LEADERBOARD_POSITION"; value = lastPosInLeaderboard < 0 ? "-" : (lastPosInLeaderboard + 1).ToString(); break;
            case 19: key = "STATS_PLAY_TIME"; value = playTimeString(playAllTime); break;
            // Every row past 19 shows the longest fall's time.
            default: key = "STATS_LONGEST_FALL"; value = playTimeString(maxPlayTime); break;
        }
        text.text = string.Format(Language.Get(key), value);
        text.Commit();
        // The possibly adjusted index, for the caller to keep.
        return index;
    }

    string playTimeString(float seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(seconds);
        // Hours aren't wrapped at a day: 3725 s gives "1:02:05" and 90000 s gives "25:00:00".
        return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }

    //end screen: the next friend around the player's score; false when there is none
    public bool reshowTicker()
    {
        if (!MenuManager.TermsOK)
        {
            return false;
        }
        // null once nothing is left to show.
        TickerManager.TickerData next = ticker.getNext();
        if (next == null)
        {
            return false;
        }
        tk2dTextMesh txt = gamecenterText.GetComponent<tk2dTextMesh>();
        txt.text = string.Format(Language.Get("TICKER_FRIEND"), next.name.ToUpper(), next.score);
        txt.Commit();
        gamecenterText.gameObject.SetActive(true);
        return true;
    }

    public void getInappproducts()
    {
        // The answer comes through queryInventorySucceededEvent to inAppProductsReceived,
        // subscribed in init.
        GoogleIAB.queryInventory(buyCoinButton.INAPP_NAMES);
    }

    void inAppProductsReceived(List<GooglePurchase> purchases, List<GoogleSkuInfo> products)
    {
        inAppProducts = products;
        for (int i = 0; i < products.Count; i++)
        {
            // Only the coin doubler (index 4) and shape creator (index 9) prices are kept as text;
            // the full list stays in inAppProducts.
            if (products[i].productId == buyCoinButton.INAPP_NAMES[4])
            {
                coinDoublerCost = products[i].price;
            }
            if (products[i].productId == buyCoinButton.INAPP_NAMES[9])
            {
                shapeCreatorCost = products[i].price;
            }
        }
    }

    //a purchase that Google made (coin shop, megatoken shop, promo box): the product granted, a
    //consumable (coins, tokens) consumed so that it can be bought again, then saved
    public void inAppBought(GooglePurchase purchase)
    {
        // The product's index in INAPP_NAMES picks what is granted: 0 to 3 coins, 4 the doubler, 5
        // to 8 megatokens, 9 the shape creator, any higher index the no-offers flag; unknown
        // products are ignored.
        int id = Array.IndexOf(buyCoinButton.INAPP_NAMES, purchase.productId);
        if (id < 0)
        {
            return;
        }
        if (id < 4)
        {
            // Added outside a run, so the doubler doesn't multiply bought coins.
            addCoin(buyCoinButton.COINST_TO_BUY[id]);
            boughtCoins += buyCoinButton.COINST_TO_BUY[id];
            audioPlay.playBoughtCoins();
        }
        else if (id == 4)
        {
            gainCoinMultiplier = 2;
        }
        else if (id < 9)
        {
            megaTokens += megatokenMenu.count[id - 5];
            boughtMegatokens += megatokenMenu.count[id - 5];
        }
        else if (id == 9)
        {
            boughtShapeCreator = true;
        }
        else
        {
            buyNoOffer = true;
        }
        // Only coins and megatokens are consumed; the doubler, the shape creator and higher
        // indexes stay owned.
        if (id < 4 || id > 4 && id < 9)
        {
            GoogleIAB.consumeProduct(purchase.productId);
        }
        savePrefs(true);
    }

    //dialog callback: num 0 from the end screen (the missions go on after it), 1 from the leaderboard
    public void showFBConnectDialog(int num, string str = "")
    {
        // goOn uses the num of this call, not the dialog's answer: from the end screen it sets
        // startMissionUpdate to 0.5.
        DialogContainer.CallBack goOn = delegate(int n, string s)
        {
            if (num == 0)
            {
                startMissionUpdate = 0.5f;
            }
        };
        // With a valid session the dialog is skipped and goOn runs at once.
        if (FacebookAndroid.isSessionValid())
        {
            goOn(num, str);
            return;
        }
        // Confirming logs in and then goes on; the other button only goes on.
        dialog.initFacebookReminder(delegate(int n, string s)
        {
            facebookLoginConfirmed(n, s);
            goOn(n, s);
        }, goOn, num == 0, anyConnectedToFB);
    }

    //dialog callback of "you die too quickly": 1 opens the options, 0 goes on
    public void goToOptions(int num, string str)
    {
        // Marked as shown whichever button was pressed.
        sensitivityDialogShowed = true;
        if (num == 1)
        {
            menuManager.initOptionsMenu();
        }
        else
        {
            startMissionUpdate = 0.5f;
        }
    }

    public void askVersionIsOK()
    {
        WWWForm form = new WWWForm();
        form.AddField("version", versionInfo);
        form.AddField("platform", "android");
        StringBuilder sb = new StringBuilder();
        sb.Append(versionInfo.ToString());
        sb.Append("SIGNATURE_SALT");
        // Signed with an MD5 built from the version; no error callback and no retry, so a failure
        // reaches versionCallback as null.
        StartCoroutine(sendFBtoDBCo("https://api.pixelgame.example/mega-dead-pixel/db-interface.php?action=1&signature=" + FacebookLeaderboards.getMD5(sb.ToString()), form, versionCallback, null, 0, false));
    }

    void versionCallback(object o)
    {
        // A failed request leaves onlineCheckResult as it was.
        if (o == null)
        {
            return;
        }
        // Only a decoded number 1 counts as 1; any other answer sets 2.
        onlineCheckResult = (o is long && (long)o == 1L) ? 1 : 2;
    }

    //Google Play games: answers through the platform's sign-in
    public void playGameServicesLogIn(int num, string str)
    {
        Social.localUser.Authenticate(delegate(bool success)
        {
            // The result is kept in the static flag that the options button reads.
            gameServicesAutenticateResult = success;
            menuManager.optionsMenu.GetComponent<OptionsMenu>().updatePlayGameServicesButton();
            if (!success)
            {
                dialog.initDialog(Language.Get("GPGS_LOGIN_FAILED"), Language.Get("OK"));
            }
        });
    }

    public void playGameServicesLoginOut()
    {
        // A toggle: when signed in it only clears the local flag; when signed out it starts a
        // sign-in.
        if (gameServicesAutenticateResult)
        {
            gameServicesAutenticateResult = false;
            menuManager.optionsMenu.GetComponent<OptionsMenu>().updatePlayGameServicesButton();
        }
        else
        {
            playGameServicesLogIn(0, string.Empty);
        }
    }

    public void failLogin(P31Error error)
    {
        // Both login handlers come off, so a later attempt can subscribe again without doubling.
        FacebookManager.sessionOpenedEvent -= logInFacebook;
        FacebookManager.loginFailedEvent -= failLogin;
        facebookFailed();
    }

    public void failReauth(P31Error error)
    {
        FacebookManager.reauthorizationFailedEvent -= failReauth;
        FacebookManager.reauthorizationSucceededEvent -= facebookReautorizedOK;
        facebookFailed();
    }

    void facebookFailed()
    {
        // Clears both login flags so the options button and a new attempt start from scratch.
        facebookLoginInProgres = false;
        facebookTryLogin = false;
        menuManager.optionsMenu.GetComponent<OptionsMenu>().updateFacebookButton();
        dialog.initDialog(Language.Get("FACEBOOK_LOGIN_FAILED"), Language.Get("OK"));
    }

    public void hideSignIntoFacebookButton()
    {
        leaderbordsBG.GetComponent<FacebookLeaderboards>().connectButton.SetActive(false);
    }

    //friends' scores with a session; without one the player's own board
    public void getFacebookScores()
    {
        // With a session the friends' board is fetched; without one the board shows only the
        // player's best.
        if (FacebookAndroid.isSessionValid())
        {
            leaderbordsBG.GetComponent<FacebookLeaderboards>().synchronizeFriends();
        }
        else
        {
            leaderbordsBG.GetComponent<FacebookLeaderboards>().setOfflineLeaderBoard(highPixelScore);
        }
    }

    //posts the form to the score server; the answer (JSON) goes to cb, a failure to errorCb(error, errorInt) or else to cb(null)
    public IEnumerator sendFBtoDBCo(string adres, WWWForm form, Action<object> cb, Action<string, int> errorCb, int errorInt, bool retry)
    {
        WWW www = new WWW(adres, form);
        yield return www;
        // An error with retry set starts one more attempt with retry off, so there are at most two
        // tries; the last failure goes to errorCb if given, else to cb(null).
        if (www.error != null && www.error.Length > 0)
        {
            if (retry)
            {
                StartCoroutine(sendFBtoDBCo(adres, form, cb, errorCb, errorInt, false));
            }
            else if (errorCb != null)
            {
                errorCb(www.error, errorInt);
            }
            else if (cb != null)
            {
                cb(null);
            }
            yield break;
        }
        if (cb != null)
        {
            // The answer text is decoded as JSON before cb gets it.
            cb(Json.decode(www.text));
        }
    }
}
