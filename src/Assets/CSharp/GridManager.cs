/*
 * Runs a vertically scrolling grid game. Start builds a linked list of Line rows of GridData
 * cells, puts the player on the row at index lineUp and fills the object pools, and startPlay
 * resets the state for each run. Each frame Update scrolls every row up by a distance derived from
 * the fall time and the player size. For each grid step it recycles the top row to the bottom,
 * while lineOut and halfMegabombLine move one row along with the player row. Shapes written into
 * lineOut get sprites through Line.setObstacles; touching or shooting them runs startColoring, and
 * pickups run bonusGain. While stats.showTutorial is false, tutorialUpdate takes the place of the
 * game loop.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using AssemblyCSharp;
using Random = UnityEngine.Random;


/// <summary>
/// Unity calls Start once before the first frame and Update once per frame. The methods share the
/// fields below instead of passing state to each other, so the order in which Start, startPlay and
/// Update set those fields matters.
/// </summary>
public class GridManager : MonoBehaviour {

	/// <summary>
	/// Used in three roles: the base of boosterBar.max for a run, the distance (multiplied by
	/// stats.linesToMeter) a run must reach before a revive is offered, and the starting value of
	/// strikerSoundPlayed. That last one keeps the striker warning loop idle, because the loop only
	/// runs while the counter is under 4.
	/// </summary>
	public const int distToRevive = 100;
	/// <summary>
	/// Serves as the second dimension of player.playerBox, as the booster bar target during the
	/// megapixel tutorial, and as the shape index checked for the mad hatter bomb chance in
	/// startColoring.
	/// </summary>
	public const int maxUpSize = 18;
	/// <summary>
	/// The smallest gap in stats.playTime, in seconds, between striker shots; Update compares
	/// playTime minus lastStriek against it. It is also passed as the display delay of the
	/// excellent text.
	/// </summary>
	public const float delayBetweenStrike = 0.2f;
	private const int tutorialParts = 4;
	/// <summary>
	/// A custom numeric format with a positive and a negative section, so 12 prints as "+ 12" and
	/// -3 as "- 3". Zero uses the first section, and the # placeholder prints no digit for it,
	/// which gives "+ ".
	/// </summary>
	private const string addScoreString = "+ #; - #";
	/// <summary>
	/// The list index of the player row. lineUp * stepSize is also the height the first row must
	/// pass before removeFirstLine recycles it. Start raises this value on tall screens.
	/// </summary>
	private static int lineUp = 43;
	/// <summary>
	/// The list index where halfMegabombLine starts. The half bomb clears from this row down to
	/// lineOut instead of from the top row.
	/// </summary>
	private static int lineHalfMegabombUp = 35;
	/// <summary>
	/// The number of columns, floor(scaled width / stepSize); a 640 unit wide screen with stepSize
	/// 10 gives 64. Every Line holds this many cells, and GridData.posX holds this many x
	/// positions.
	/// </summary>
	public int inLine;
	/// <summary>
	/// The number of rows in the list. Start may add rows for tall screens; after Start, rows are
	/// only recycled, so the count stays fixed.
	/// </summary>
	public int lines;
	/// <summary>
	/// Seconds one grid step takes at size 1 before any modifier. startPlay copies it into
	/// baseFallTime, which hat effects then scale, while the dead-state scroll keeps using fallTime
	/// itself.
	/// </summary>
	public float fallTime;
	private float baseFallTime;
    public float minFallTime;

    /// <summary>
    /// Indexed by stats.sensitivitySet in startPlay to choose minMoveDeltaTime and
    /// maxMoveDeltaTime, the repeat delays for held tap input.
    /// </summary>
    public float[] minMoveTimes;
    public float[] maxMoveTimes;
    public float minMoveDeltaTime;
    public float maxMoveDeltaTime;

	/// <summary>
	/// The list index of lineOut, stored as a float. Tutorial code compares steps against it to
	/// decide when a new shape is due, and casts it to int when resetting steps.
	/// </summary>
	public float lineForObstacle;
	public int diePixels;
	public float dieDellay;
	/// <summary>
	/// Seconds since death, counted in Update's dead branch. The value 90000 marks that the end
	/// menu has already been opened, so the menu code runs only once per death.
	/// </summary>
	public float waited;
	public tk2dCamera cam;
	public float camScale = 1f;
	public float speedMult;
	/// <summary>
	/// Divides the step time, so larger values fall faster. Start and clearAll set it to 1, and
	/// each milestone reported by stats.addSteps raises it by an amount that depends on the hat.
	/// </summary>
	public float accelerate;
	/// <summary>
	/// Divisor on the size-dependent part of the step-time formula. startPlay sets it to 1.4 for
	/// the pen shooter hat, 0.8 for the normal pixel hat, and 1 otherwise.
	/// </summary>
	float sizeAccelerate = 1.0f;
	public BoosterBar boosterBar;
	/// <summary>
	/// A timer shared by the megapixel start pause and the megapixel tutorial. megapixelStartEvent
	/// zeroes it and megapixelStartRutine adds frame time to it. The tutorial keeps adding to it
	/// afterwards to measure its 12 second limit.
	/// </summary>
	private float pauseTime;
	/// <summary>
	/// Set when the booster bar fills, in startColoring or bonusGain. Update then calls
	/// megapixelStartEvent, and megapixelStartRutine clears the flag once the size gain has been
	/// applied.
	/// </summary>
	private bool boosing;
	/// <summary>
	/// Rows ordered top to bottom, with yPos dropping by stepSize from each node to the next. Only
	/// removeFirstLine reorders the list, by moving the first node to the end.
	/// </summary>
	private LinkedList<Line> list = new LinkedList<Line>();
	public ConsentMenu consentMenu;

    public PlayerClass player = new PlayerClass();

	public float stepSize;
	/// <summary>
	/// Seconds per unit of the random delay that colorLine gives each cell before it changes
	/// colour.
	/// </summary>
	public static float ColorDelay = 0.045f;
	
	/// <summary>
	/// True during the megapixel start pause. Update then runs only megapixelStartRutine, so
	/// nothing scrolls.
	/// </summary>
	public bool pause;
	/// <summary>
	/// True while the pause menu, the resume countdown, a revive or a tutorial overlay holds the
	/// game. During that time Update advances afterPause instead of scrolling.
	/// </summary>
	public bool pauseMenu;
	public bool alive;
	public bool allowStart;
	
	public AudioPlayer audioPlay;
    public MenuManager menuManager;
	public moveControl top;
	public StatsManager stats;
	
	//Animations
	public Transform prefab;
    public Transform PlayerPielPrefab;
	public Transform ColorAnimPrefab;
	public Transform backGround;
	public Transform coinPrefab;
	public Transform coinIco;
	public CrashScript crashPrefab;
	public Transform crashAnimPrefab;
	public SpeedTralAnim speedTraliPrefab;

	/// <summary>
	/// True while the destroyer shield shrink animation runs; Update returns before scrolling until
	/// the shield reaches the player size.
	/// </summary>
	public bool destroyerPause = false;
	
	public Transform pauseSprite;
	
	public TransformXMove instantArrow, leftArrow, rightArrow;
	
	public TransformXMove missionBG;
	public tk2dTextMesh missionDescription, missionReward;
	public tk2dSprite missionIco;
	public bool showMission;
	
	/// <summary>
	/// Offsets by which the guns jump when a striker is picked up. The striker start animation in
	/// Update moves them back by these amounts per second.
	/// </summary>
	public Vector3[] gunDir = new Vector3[] {new Vector3(-20f, -720f, 0f), new Vector3(20f, -720f, 0f)};
	public bool strikerStartAnim = false;
	
	
	/// <summary>
	/// Phase of the aura pickup animation: 0 idle, 1 the aura grows and spins up to scale 2.5, 2 it
	/// shrinks back to 1. Scrolling stops while this is not 0.
	/// </summary>
	public int auraStepPause;

	/// <summary>
	/// The row that receives newly generated shapes. It moves one row per grid step, and
	/// setObstacles is called on it just before it moves.
	/// </summary>
	public LinkedListNode<Line> lineOut;
	/// <summary>
	/// The row where the half megabomb starts; it moves in step with lineOut.
	/// </summary>
	private LinkedListNode<Line> halfMegabombLine;
    public int auraSize = 1;
    /// <summary>
    /// Seconds of aura left, counted down in Update; bonusGain sets it together with auraSize
    /// according to the upgrade level.
    /// </summary>
    public float auraTime = -1;

	/// <summary>
	/// Seconds of slow-down left; float.MinValue means none. Once it runs out, Update drains
	/// slowDownValue at 1 per second.
	/// </summary>
	public float slowDownTime = float.MinValue;
	public float slowDownValue = 1;
	public float slowDownBase = 1.0f;

	/// <summary>
	/// Seconds of coin magnet left, counted down in Update.
	/// </summary>
	public float coinMagnetTime = float.MinValue;
	/// <summary>
	/// Blink toggles left for the magnet circle in the magnet's last second; bonusGain resets it to
	/// 8.
	/// </summary>
	public int coinMagnetBlick = 8;

	/// <summary>
	/// timeHit, lastVal and moveDeltaTime implement held-button repeat in processInput: the time of
	/// the last move, the direction read in the previous call (-1, 0 or 1), and the current repeat
	/// delay.
	/// </summary>
	float timeHit = 0;
	int lastVal = 0;
	float moveDeltaTime;
	
	public float afterPauseTime;
	/// <summary>
	/// Clock for the resume, revive and tutorial overlays. Negative values delay the start, because
	/// the countdown code returns while the value is below zero; float.MinValue freezes it.
	/// </summary>
	float afterPause;
	public tk2dTextMesh afterPauseCounter;
	/// <summary>
	/// Either the digit currently shown by the resume countdown or a mode marker: -1 tutorial death
	/// replay, -2 the ready screen at the end of the tutorial, -100 the revive READY text, 0
	/// nothing pending.
	/// </summary>
	int afterPausenumShowed;
	
	/// <summary>
	/// Size units that do not speed up the fall. They are subtracted from the player size in the
	/// step-time formula and clamped to at most size minus 1.
	/// </summary>
	public int sizeNoAccel;
	
	/// <summary>
	/// Background stripes. Each entry but the last covers a pair of columns; the last is a
	/// full-width layer in the even colour behind them.
	/// </summary>
	Transform[] bg;
    public ShopScript shop;
	public ObjectLabelInfo infoTxtMesh;
	public ObjectLabelInfo infoScoreMesh;
	/// <summary>
	/// The info, score, excellent and intro texts that scroll with the rows. transformLine moves
	/// entry 2 at half speed.
	/// </summary>
	Transform[] translateTexts;


	/// <summary>
	/// Offset added to the player row's yPos to get the player sprite's height; Start sets it to
	/// half a step.
	/// </summary>
	private float diffPlayerLineY = 0f;
	/// <summary>
	/// Swipe distance not yet turned into a column move, measured in scaled units after dividing by
	/// camScale.
	/// </summary>
	float lastdDiffX = 0f;
	bool sound;

	//DestroyerVariables
	float destryerTime = 0;
	int destroyerHideSteps;
	int destroyerPlay;

    public SelfDeactiver leftButton, rightButton;

    public TransformXMove introMonitor;

    public TransformXMove collectibleCollected;
    public tk2dTextMesh collectibleText;

    public tk2dTextMesh highScoreCaptin;
    public tk2dTextMesh highScoreBest;
    public Transform highScoreLeftArrow, highScoreRightArrow;

    public TransformXMove goButton;
    public float strikerTime;
    /// <summary>
    /// strikerSound times the warning beeps, strikerSoundPlayed counts them, and lastStriek is the
    /// playTime of the most recent shot.
    /// </summary>
    public float strikerSound = 0;
    public int strikerSoundPlayed;
    public float lastStriek = 0;
    /// <summary>
    /// Shots fired since the striker was picked up; its parity alternates between the left and
    /// right guns.
    /// </summary>
    int striked = 0;
    public ObjectLabelInfo excelentText;
    /// <summary>
    /// lastColorTime, moveAfterColor and lastColorCollum decide the excellent bonus. They hold the
    /// time of the last fresh colouring, whether the player has moved since then, and the column
    /// the player was in at that time.
    /// </summary>
    float lastColorTime = 0;
    bool moveAfterColor = false;
    int lastColorCollum = 0;
    public float timeToMoveForExcelent;
    public float lastMoveTime = 0;

    public int auraPlay = 0;

    /// <summary>
    /// Megagem coin sounds still to play, spaced by megagemTime; bonusGain queues two.
    /// </summary>
    public int megagemToPlay = 0;
    public float megagemTime = 0;

    /// <summary>
    /// Static pools shared by every instance. Objects are popped for an effect and pushed back when
    /// it ends. The loops that use them check Count, so an empty pool skips the effect.
    /// </summary>
    public static Stack<Transform> animPool = new Stack<Transform>();
    public static Stack<CrashScript> crashPool = new Stack<CrashScript>();
    public static Stack<SpeedTralAnim> speedTrailPool = new Stack<SpeedTralAnim>();

    public tk2dSlicedSprite[] slowDownBG;
    public SpriteScaler coinmagnetCircle;

    /// <summary>
    /// Set while a revive is being offered or played out; Update's revive branch then replaces the
    /// normal game loop.
    /// </summary>
    public bool reviveShow = false;
    public tk2dCameraAnchor reviveDialog;
    public tk2dTextMesh revivesLeftText;
    /// <summary>
    /// reviveCount counts revives offered in this run. reviveCost triples after each revive, so the
    /// offers cost 1, 3 and 9. The translucent hat allows a fourth at 27, which reviveGo charges as
    /// free.
    /// </summary>
    public int reviveCount = 0, reviveCost = 1;

    public tk2dTextMesh tokensInDialog, reviveCostTxt;
    public TransformYMove dieButton, reviveButton;
    public tk2dTextMesh reviveDialogtext;

    /// <summary>
    /// Timer for the revive sequence. float.MinValue means idle; the revive branch keeps adding
    /// frame time to it, and the sum stays far below -1.
    /// </summary>
    public float reviveStartTime = float.MinValue;

    /// <summary>
    /// Key states from the previous frame, so Menu and Escape act once per press instead of every
    /// frame they are held.
    /// </summary>
    bool lastMenu = false;
    bool lastEsc = false;

    /// <summary>
    /// Seconds since the revive dialog opened, used to fade its background; float.MinValue stops
    /// the fade.
    /// </summary>
    public float reviveFadeTime;
    public tk2dSprite reviveBG;

    public tk2dTextMesh reviveToBeatText;

    public GameObject pauseButton;
    /// <summary>
    /// Grid-step counter shared by runs and the tutorial. In a run it gains one per step, and
    /// generateObstacle subtracts each new shape's size while it is positive, so it works as a
    /// spacing budget. The tutorial compares it with lineForObstacle, and resets it or jumps it to
    /// time the next spawn.
    /// </summary>
    int steps;

    /// <summary>
    /// Counts frames spent in the dead state after startup. On the fourth such frame the pooled
    /// objects are deactivated and menu music may start; after that the counter stays at 4.
    /// </summary>
    public int updateCount = 0;

    /// <summary>
    /// Objects created in Start that stay active until that fourth dead-state frame; only those
    /// without a parent are deactivated then.
    /// </summary>
    public Queue<GameObject> toDeactivate = new Queue<GameObject>();

    //TUTORIAL

    public TransformXMove descBG;
    public tk2dTextMesh tutorialDecs;
    public Transform[] tutorialChackersUncheck;
    public Transform[] tutorialChackersCheck;
    /// <summary>
    /// part selects the tutorial stage (0 move, 1 paint, 2 crash, 3 megapixel, 4 coin), as
    /// dispatched in tutorialUpdate; subPart is the step within that stage.
    /// </summary>
    int part = 0, subPart = 0;
    /// <summary>
    /// Scratch value for the current tutorial step. Depending on the stage it holds a column, a
    /// saved score or a snapshot of a counter.
    /// </summary>
    public int tutorialHleper;
    public GameObject youHintArrow;
    public Transform tutorialCollumLeft;
    public Transform tutorialCollumRight;

    public GameObject skipButton;

    /// <summary>
    /// speedUpTime counts down while the game runs. While it is positive, Update multiplies the
    /// step time by speedUp, so 0.5 halves each step's duration.
    /// </summary>
    public float speedUpTime;
    public float speedUp = 0.5f;
    public tk2dTextMesh hipsterCountDown;
    /// <summary>
    /// Seconds of slow-down-adjusted play after which the hipster hat costs one size unit.
    /// </summary>
    public float hipsterMainTime = 15f;
    public burstlyManager burstly;

	private void Start()
    {
        Application.targetFrameRate = 60;

        // Pool sizes for the crash particles and colour animations created further down.
        int crashBaseCount = 250;
        int animBase = 80;

        GridData.crashCountAfterColor = 2;
        GridData.coinParticles = 9;
        GridData.megagemParticles = 12;
        GridData.animationProbability = 5;

        for (int ip = 0; ip < slowDownBG.Length; ip++)
        {
            // Overlay i is 20*i units smaller than the screen in each dimension, so overlay 2 is
            // 40 units narrower and shorter than the screen.
            slowDownBG[ip].GetComponent<tk2dSlicedSprite>().dimensions = cam.ScaledResolution - new Vector2(ip * 20, ip * 20);   
        }
        slowDownBG[0].gameObject.SetActive(false);

        stats.dialog.firstInit();
        // When the revive button's countdown runs out, reviveDie ends the run as if the player had
        // declined.
        reviveButton.GetComponent<DownCounter>().callBack = reviveDie;
    
		inLine = Mathf.FloorToInt(cam.ScaledResolution.x / stepSize);
        // camScale turns raw touch deltas into scaled units in processInput.
        if (cam.currentResolutionOverride != null)
            camScale = cam.currentResolutionOverride.scale;
        else
            camScale = 1;
		// The generator, colours and stats must be ready before rows and sprites are built.
		// switchColor gets -1 while stats.showTutorial is false.
		gridObjectGenerator.start();
        ColorManager.initColors();
        ColorManager.load("BOUGHTCOLORS");
        ColorManager.switchColor(stats.showTutorial ? -1 : 0);
		stats.init();
		accelerate = 1;
		CrashScript.init(cam.ScaledResolution.x, cam.ScaledResolution.y, cam.transform.position.y);

		boosing = false;
		boosterBar.resetNum = 0;

        // On screens taller than 1136 scaled units, one extra row is added per 10 units of extra
        // height, rounded up, and every landmark index moves down by the same count. A height of
        // 1280 gives 14.4, so 15 rows.
        if (cam.ScaledResolution.y > 1136)
        {
            int extraLines = Mathf.CeilToInt((cam.ScaledResolution.y - 1136) / 10);
            lines += extraLines;
            lineForObstacle += extraLines;
            lineHalfMegabombUp += extraLines;
            lineUp += extraLines;
        }
        
        steps = 0;

		// Rows are laid out from the transform's height plus lineUp steps, going down one step per
		// row. The decrement comes before each row is created, so row k sits at base +
		// stepSize*(lineUp - k - 1), and the player row sits one step below base.
		Vector3 linePos = transform.localPosition;
		linePos.z += 1;
		linePos.y += stepSize * lineUp;
		// Here posX counts rows and posY counts columns; the odd and lineOdd flags give each cell
		// its checkerboard parity.
		for (int posX = 0; posX < lines; posX++)
        {
			GridData[] objects = new GridData[inLine];
			linePos.x = -stepSize * (inLine - 1) / 2;
			linePos.y -= stepSize;
			for (int posY = 0; posY < inLine; posY++)
            {
				objects[posY] = new GridData();
				objects[posY].sprite = null;
				objects[posY].odd = ((posY % 2) == 0);
				objects[posY].lineOdd = ((posX % 2) == 0);
				objects[posY].Clear();
			}
			Line line =  new Line(inLine);
			line.yPos = linePos.y;
			line.objects = objects;
			list.AddLast(line);
			// Landmark rows are kept as list nodes, so later code can move them with Next instead
			// of searching for them.
			if (posX == lineForObstacle) lineOut = list.Last;
			if (posX == lineHalfMegabombUp) halfMegabombLine = list.Last;
			if (posX == lineUp) {
				player.playerLine = list.Last;
				diffPlayerLineY = stepSize * 0.5f;
				// playerBox has a slot for every column and up to maxUpSize rows. Only [0,0] is
				// filled below, with the player sprite.
				player.playerBox = new Transform[inLine, maxUpSize];
				for (int i = 0; i < inLine; i++)
                {
					for (int j = 0; j < maxUpSize; j++) player.playerBox[i, j] = null;
				}
            }  
        }

        gridObjectGenerator.countPixels(list.First);

		//Background generate
		bg = new Transform[inLine / 2 + 2];
		// bg gets one stripe per two columns plus the full-width layer, 34 entries for 64 columns.
		// posX will hold the world x of every column.
		GridData.posX = new float[inLine];
		// boarder is half the width left over after the whole columns, so the grid is centred.
		float boarder = (cam.ScaledResolution.x - inLine * stepSize) / 2;
		backGround.Translate(stepSize / 2 + boarder, 0, 0);
		bg[0] = backGround;
		bg[0].GetComponent<tk2dSprite>().color = ColorManager.oddColor;
		GridData.posX[0] = bg[0].position.x;
		for (int bgcounter = 1; bgcounter < bg.Length - 1; bgcounter++)
        {
			Transform tmpBG = (Transform)Instantiate(bg[bgcounter - 1]);
			tmpBG.parent = bg[bgcounter - 1].parent;
			tmpBG.localPosition = bg[bgcounter - 1].localPosition;
			tmpBG.Translate(stepSize * 2, 0, 0);
            // Stripe k sits on column 2k, and column 2k-1 is one step to its left. The guards skip
            // indexes past the last column; with 64 columns, stripe 32 fills only column 63.
            if (2 * bgcounter - 1 < GridData.posX.Length) GridData.posX[2 * bgcounter - 1] = tmpBG.position.x - stepSize;
            if (2 * bgcounter < GridData.posX.Length) GridData.posX[2 * bgcounter] = tmpBG.position.x;
			bg[bgcounter] = tmpBG;
		}
		int lastBG = bg.Length - 1;
		Transform tmpBG2 = (Transform)Instantiate(bg[lastBG - 1]);
		tmpBG2.parent = bg[lastBG - 1].parent;
		tmpBG2.localPosition = bg[lastBG - 1].localPosition;
		// The last sprite is moved to the horizontal screen centre and 0.1 back in z, then
		// stretched to the screen width plus one step, becoming the even-colour layer behind the
		// stripes.
		tmpBG2.Translate(-tmpBG2.transform.localPosition.x - tmpBG2.parent.localPosition.x + (cam.ScaledResolution.x) / 2, 0, 0.1f);
		Vector3 tmp4 = tmpBG2.GetComponent<tk2dSprite>().scale;
		tmp4.x = tmp4.x * (cam.ScaledResolution.x / stepSize + 1);
		tmpBG2.GetComponent<tk2dSprite>().scale = tmp4;
		tmpBG2.GetComponent<tk2dSprite>().color = ColorManager.evenColor;
		bg[lastBG] = tmpBG2;
		
		//Stats init
		stats.initBG(cam.ScaledResolution.x / 2);
		
		
		//Player Pools init
		for (int r = 0; r < 6 * 6 * 11 + 36; r++)
        {
			// Pre-created player cell sprites pushed onto player.pool; each one is also queued for
			// deactivation.
			Transform pielTMP = (Transform)Instantiate(PlayerPielPrefab);
            pielTMP.GetComponent<PlayerPixel>().init();
			toDeactivate.Enqueue(pielTMP.gameObject);
			player.pool.Push(pielTMP);
		}

        // Player parts are looked up by child name, so renaming them in the scene leaves these
        // references null.
        player.playerBox[0, 0] = transform.FindChild("Player");
        player.hat = player.playerBox[0, 0].FindChild("Hat");
        player.destroyerBG = player.playerBox[0, 0].FindChild("shield");
        player.destroyerBGBlick = player.destroyerBG.GetComponent<AplhaBlick>();
        player.size = 1;
        player.mainPos = inLine / 2;
		// Moves the player to the centre column and onto its row, half a step above the row's
		// yPos.
		player.playerBox[0, 0].Translate(GridData.posX[inLine / 2] - player.playerBox[0, 0].position.x, player.playerLine.Value.yPos + diffPlayerLineY, 0);
        player.collumHighLighter = transform.FindChild("Collum");
        // baseYpos is the player's resting height. The tutorial respawn and clearAll line up with
        // it.
        player.baseYpos = player.playerBox[0, 0].position.y;
        player.complete = true;

        player.auraBG = player.playerBox[0, 0].FindChild("auraBG").GetComponent<tk2dSprite>();
        player.auraBorder = new tk2dSprite[4];
        player.auraBorder[0] = player.auraBG.transform.FindChild("auraDown").GetComponent<tk2dSprite>();
        player.auraBorder[1] = player.auraBG.transform.FindChild("auraTop").GetComponent<tk2dSprite>();
        player.auraBorder[2] = player.auraBG.transform.FindChild("auraRight").GetComponent<tk2dSprite>();
        player.auraBorder[3] = player.auraBG.transform.FindChild("auraLeft").GetComponent<tk2dSprite>();

        player.timeMove = 0f;

        player.guns = new Transform[2];
        player.guns[0] = player.playerBox[0, 0].FindChild("pistolLeft");
        player.guns[1] = player.playerBox[0, 0].FindChild("pistolRight");


        for (int i = 0; i < 4; i++)
        {
            player.trail[i] = transform.FindChild("trail" + (i + 1));
            player.trail[i].Translate(0, player.playerLine.Value.yPos + diffPlayerLineY, 0);
        }

        introMonitor = transform.FindChild("Monitor").GetComponent<TransformXMove>();
        introMonitor.targetXpos =  cam.ScaledResolution.x / 2 - 5;
        introMonitor.offXpos = cam.ScaledResolution.x / 2;
        introMonitor.reset();
        
        // Cell sprites for GridData, pushed 50 units back in z before pooling.
        for (int i = 0; i < 1260; i++)
        {
            Transform tmp = (Transform)Instantiate(prefab);
            tmp.GetComponent<BoxScript>().init();
            tmp.Translate(0,0,50);
            toDeactivate.Enqueue(tmp.gameObject);
            GridData.pool.Push(tmp);
        }

        // Twenty vertical and twenty side projectiles. The side ones are rotated 90 degrees, which
        // swaps their local axes, so transformLine and the firing code translate them with x and y
        // exchanged.
        for (int i = 0; i < 20; i++)
        {
            Strike tmpStrike = new Strike();
            tmpStrike.projectile = (Transform)Instantiate(prefab);
            tmpStrike.projectile.GetComponent<tk2dSprite>().color = Color.white;
            tmpStrike.projectile.GetComponent<tk2dSprite>().scale = new Vector3(0.2f, 0.5f, 1);
            toDeactivate.Enqueue(tmpStrike.projectile.gameObject);
            tmpStrike.projectile.name = "Strike";
            tmpStrike.line = null;
            tmpStrike.collum = 0;
            strikePool.Push(tmpStrike);

            SideStrike tmpSdeStrike = new SideStrike();
            tmpSdeStrike.projectile = (Transform)Instantiate(prefab);
            tmpSdeStrike.projectile.GetComponent<tk2dSprite>().color = Color.white;
            tmpSdeStrike.projectile.GetComponent<tk2dSprite>().scale = new Vector3(0.2f, 0.5f, 1);
            tmpSdeStrike.projectile.Rotate(new Vector3(0, 0, 1), 90);
            toDeactivate.Enqueue(tmpSdeStrike.projectile.gameObject);
            tmpSdeStrike.projectile.name = "SideStrike";
            tmpSdeStrike.line = null;
            tmpSdeStrike.collumn = 0;
            sideStrikePool.Push(tmpSdeStrike);
        }

        for (int i = 0; i < animBase; i++)
        {
            Transform tmp = (Transform)Instantiate(ColorAnimPrefab);
            toDeactivate.Enqueue(tmp.gameObject);
            animPool.Push(tmp);
        }

        // Each crash effect gets its own animation transform, and both objects are queued for
        // deactivation.
        for (int i = 0; i < crashBaseCount; i++)
        {
            CrashScript tmp = (CrashScript)Instantiate(crashPrefab);
            Transform tmp2 = (Transform)Instantiate(crashAnimPrefab);
            tmp.setAnim(tmp2);
            toDeactivate.Enqueue(tmp2.gameObject);
            toDeactivate.Enqueue(tmp.gameObject);
            crashPool.Push(tmp);
        }

        for (int i = 0; i < 150; i++)
        {
            Transform coin = (Transform)Instantiate(coinPrefab);
            spriteMoveControl script = coin.GetComponent<spriteMoveControl>();
            script.init(coinIco);
            toDeactivate.Enqueue(coin.gameObject);
            GridData.coinPool.Push(script);
        }

        for (int i = 0; i < 40; i++)
        {
            SpeedTralAnim anim = (SpeedTralAnim)Instantiate(speedTraliPrefab);
            speedTrailPool.Push(anim);
        }

		lastVal = 0;
		moveDeltaTime = maxMoveDeltaTime;
		
		player.manager = this;
		initPlayer();
		
		gridObjectGenerator.LeftBoundary = 0;
		gridObjectGenerator.RightBoundary = inLine - 1;

		// The player starts 1100 units below its place, with the column highlight hidden until a
		// run starts.
		player.playerBox[0, 0].transform.Translate(0f, -1100f, 0f);
		player.hideCollumHighLighter();
		shop.init(inLine, stepSize);

		leftArrow.reset();
		rightArrow.reset();
		instantArrow.reset();
		menuManager.hatsShopMenu.GetComponent<HatCollection>().update(false);

		stats.updateShopCounter();

		if (!stats.acceptedMigration)
        {
			consentMenu.show();
		}

        if (stats.dialog.tryInitNewContent1_1) stats.dialog.initNewContent1_1();

        menuManager.getLastOffTime();

        // The order matters: transformLine moves entry 2, the excellent text, at half the scroll
        // speed.
        translateTexts = new Transform[4];
        translateTexts[0] = infoTxtMesh.transform;
        translateTexts[1] = infoScoreMesh.transform;
        translateTexts[2] = excelentText.transform;
        translateTexts[3] = introMonitor.transform;
	}

    /// <summary>
    /// Puts the player back to size 1 in the centre column, with full boundaries and a reset trail.
    /// Used by Start and clearAll.
    /// </summary>
    private void initPlayer()
    {
		player.changeSize(1);
		player.LeftBoundary = 0;
		player.RightBoundary = inLine - 1;
		player.changePos(inLine / 2);
		player.resetTrail();
	}

	/// <summary>
	/// Advances the colour timers of waiting cells while scrolling is stopped, since transformLine
	/// normally does this as it moves them. It walks every row above the player row, then 15 rows
	/// starting at the player row, so at least 15 nodes must follow from the player row onward.
	/// </summary>
	private void updateGridDataForColor()
    {
		LinkedListNode<Line> tmpLine = list.First;
		while (tmpLine != player.playerLine)
        {
			for(int j = 0 ; j < inLine; j++)
            {
				if (tmpLine.Value.objects[j].type == GridData.GridDataType.waitToColor)
					tmpLine.Value.objects[j].update();
			}
			tmpLine = tmpLine.Next;
		}

		
		tmpLine = player.playerLine;
		for (int i = 0; i < 15; i++)
        {
			for(int j = 0 ; j < inLine; j++)
            {
				if (tmpLine.Value.objects[j].type == GridData.GridDataType.waitToColor)
					tmpLine.Value.objects[j].update();
			}
			tmpLine = tmpLine.Next;
		}
    }

	/// <summary>
	/// Moves every occupied cell's sprite, hover and animation by the given offset, and adds y to
	/// each row's yPos so rows and sprites stay aligned. Rows whose id is int.MinValue are empty or
	/// recycled and skip the sprite work, but still have yPos moved. Waiting cells also get their
	/// colour update here.
	/// </summary>
	private void transformLine(float x, float y, float z)
    {
		LinkedListNode<Line> tmpLine = list.First;
		while (tmpLine != null) {
			
			Line line = tmpLine.Value;
			// Only the columns listed in used, up to usedIndex, hold sprites, so the loop visits
			// those instead of all inLine cells.
			if (line.id > int.MinValue) for (int index = 0; index < line.usedIndex; index++)
            {
				int i = line.used[index];
				GridData tmpData = line.objects[i];
				if (tmpData.type != 0)
                {
					if (tmpData.animationSprite != null) tmpData.animationSprite.Translate(x, y, z);
					if (tmpData.hover != null) tmpData.hover.Translate(x, y, z);
					if (tmpData.sprite != null) tmpData.sprite.Translate(x, y, z);
					
					if (tmpData.type == GridData.GridDataType.waitToColor)
						tmpData.update();
				}
			}
			
			line.yPos += y;
			tmpLine = tmpLine.Next;
		}

        translateTexts[0].Translate(x, y, z);
        translateTexts[1].Translate(x, y, z);
        translateTexts[2].Translate(x, y * 0.5f, z);
        translateTexts[3].Translate(x, y, z);

        // Side strikes are rotated 90 degrees, so a local move of (y, -x) becomes a world move of
        // (x, y), and they keep pace with the rows.
        LinkedListNode<SideStrike> sideLine = sideStrikes.First;
        while (sideLine != null)
        {
            sideLine.Value.projectile.Translate(y, -x, z);
            sideLine = sideLine.Next;
        }
    }

	/// <summary>
	/// Recycles the top row once its yPos exceeds lineUp*stepSize. Its cells are cleared, it is
	/// marked empty with int.MinValue, and it is appended one step below the current last row, so
	/// the row count stays constant. The pending obstacles and collectible flag of that first row
	/// are cleared even when it is not recycled. Callers call this once per grid step inside their
	/// while loops.
	/// </summary>
	private void removeFirstLine()
    {
		Line line = list.First.Value;
		if (line.yPos > lineUp * stepSize)
        {
			list.RemoveFirst();
			Line dummyLine = list.Last.Value;

			for (int i = 0; i < inLine; i++)
            {
				line.objects[i].Clear();
			}
			
			line.yPos = dummyLine.yPos - stepSize;
			line.id = int.MinValue;
			line.usedIndex = 0;
			list.AddLast(line);
		}

        line.obstacles.Clear();

        line.collectible = false;
    }
	
	/// <summary>
	/// Repaints the stripes, the full-width layer, the booster bar and the mission icons after the
	/// colour set changes. Each mission icon picks randomly between two coloured shades.
	/// </summary>
	public void switchBgColor()
    {
		for (int i = 0; i < bg.Length - 1; i++) bg[i].GetComponent<tk2dSprite>().color = ColorManager.oddColor;
		bg[bg.Length-1].GetComponent<tk2dSprite>().color = ColorManager.evenColor;
		boosterBar.resetColor();

        for (int i = 0; i < stats.missionManager.missionHolder.Length; i++)
        {
            stats.missionManager.missionHolder[i].ico.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
        }

        stats.switchBG();
	}

    /// <summary>
    /// Called on each player move and when a run ends. If 15 or more seconds of play time have
    /// passed since the previous call, it sets the trophy flag; then it records the current time.
    /// </summary>
    void checkNomoTrophy()
    {
        if (stats.playTime - lastMoveTime >= 15) stats.trophymanager.noMove10sec = true;
        lastMoveTime = stats.playTime;
    }

	/// <summary>
	/// Reads the first touch and moves the player by at most one column per direction per call.
	/// Nothing happens unless alive is set.
	/// </summary>
	private void processInput() 
    {
        if (alive)
        {
            // Swipe mode. Horizontal finger travel, divided by camScale, is accumulated, and each
            // full stepSize moves one column while the remainder is kept. With stepSize 10, deltas
            // of 6 and 7 add up to 13: one move right, with 3 carried over. Lifting the finger
            // drops the remainder.
            if (stats.controlSet)
            {
                if (Input.touches.Length > 0)
                {
                    lastdDiffX += Input.touches[0].deltaPosition.x / camScale;
                    if (lastdDiffX > stepSize)
                    {
                        player.move(1, 0);
                        checkNomoTrophy();
                        lastdDiffX -= stepSize;
                    }
                    if (lastdDiffX < -stepSize)
                    {
                        player.move(-1, 0);
                        checkNomoTrophy();
                        lastdDiffX += stepSize;
                    }
                }
                else
                {
                    lastdDiffX = 0;
                }
            }
            else
            {
                int input = 0;
                if (Input.touches.Length > 0)
                {
                    Touch tmp = Input.touches[0];
                    // Touches in the top-right corner, the upper 20 percent and right 15 percent,
                    // do not steer. Returning here also leaves lastVal unchanged.
                    if (tmp.position.y > cam.TargetResolution.y * 0.8f && tmp.position.x > cam.TargetResolution.x * 0.85f) return;
                    // Tap mode: a touch left or right of a 60 unit dead zone around the screen
                    // centre picks the direction.
                    if (tmp.position.x < cam.TargetResolution.x / 2 - 30)
                    {
                        input = -1;
                    }
                    if (tmp.position.x > cam.TargetResolution.x / 2 + 30)
                    {
                        input = 1;
                    }
                }

                // Any change of direction, release included, restores the long initial repeat
                // delay.
                if (input != lastVal) moveDeltaTime = maxMoveDeltaTime;

                if (input != 0)
                {
                    // The first frame of a press moves at once. While the press is held, another
                    // move comes each time moveDeltaTime passes, and each repeat divides the delay
                    // by three, down to minMoveDeltaTime. With 0.3 and 0.05, moves come at 0, 0.3,
                    // 0.4 and 0.45 seconds, then every 0.05.
                    if ((input != lastVal) || (Time.time - timeHit > moveDeltaTime))
                    {
                        player.move(input, 0);
                        checkNomoTrophy();
                        // Records that the player moved since the last fresh colouring, which the
                        // excellent bonus in startColoring requires.
                        moveAfterColor = true;
                        timeHit = Time.time;
                        if (input == lastVal)
                        {
                            moveDeltaTime /= 3.0f;
                            if (moveDeltaTime < minMoveDeltaTime) moveDeltaTime = minMoveDeltaTime;
                        }
                    }
                }
                lastVal = input;
            }
        }
    }

    /// <summary>
    /// Sprays up to 45 crash particles from the given point, each with a random start delay below
    /// 0.3 seconds; it stops early when the pool runs out.
    /// </summary>
    public void startMissionParticles(float sx, float sy)
    {
        for (int i = 0; i < 45 && crashPool.Count > 0; i++)
        {
            CrashScript cs = crashPool.Pop();
            cs.startCrash(sx, sy, -9.4f, true, Random.Range(0, 300) / 1000.0f, false, 1, -1);
        }
    }

    /// <summary>
    /// Result of the rating dialog. Button 1 opens the store page and sets the last prompt time to
    /// DateTime.MaxValue, which keeps the seven-day check in startHighScoreCounter from ever
    /// passing again.
    /// </summary>
    public void ratedialogCallback(int num, string str)
    {
        if (num == 1) //yes
        {
            Application.OpenURL("market://details?id=com.example.game");
            stats.lastRateDialogTime = DateTime.MaxValue;
        }
    }

    /// <summary>
    /// Offers the rating dialog after more than 14 deaths, at most once every seven days, then arms
    /// the high score counter so it calls startHighScoreExplosion.
    /// </summary>
    public void startHighScoreCounter(float f = 0f, bool b = true)
    {
        if (stats.deathCounter > 14)
        {
            if (stats.lastRateDialogTime < DateTime.UtcNow.AddDays(-7f))
            {
                // One of three text variants is chosen at random.
                stats.dialog.initRateDialog(Language.Get("RATE_APP_TITLE"), Language.Get("RATE_APP_TEXT_" + Random.Range(0, 3)), Language.Get("RATE_APP_DOWN"), Language.Get("RATE_APP_YES"), Language.Get("RATE_APP_NO"), ratedialogCallback);
                stats.lastRateDialogTime = DateTime.UtcNow;
            }
        }

        stats.highScoreInHighScoreMenu.cb = startHighScoreExplosion;
        stats.highScoreInHighScoreMenu.blocked = false; 
    }

    /// <summary>
    /// Blocks the counter, plays the sound, and bursts up to 200 particles within 50 units
    /// horizontally and 30 vertically of it, with start delays under 0.6 seconds.
    /// </summary>
    public void startHighScoreExplosion()
    {
        stats.highScoreInHighScoreMenu.GetComponent<AplhaBlick>().startBlick();
        stats.highScoreInHighScoreMenu.blocked = true;
        audioPlay.playHighScoreMenu();
        for (int i = 0; i < 200 && crashPool.Count > 0; i++)
        {
            CrashScript cs = crashPool.Pop();
            cs.startCrash(stats.highScoreInHighScoreMenu.transform.position.x + Random.Range(-50, 50), stats.highScoreInHighScoreMenu.transform.position.y + Random.Range(-30, 30), -4.0f, true, Random.Range(0, 600) / 1000.0f, true, 1, -1);
        }
    }

    /// <summary>
    /// Styles the trail sprites for a hat without touching instance state. Segment i gets a height
    /// offset of 10*i plus a hat-specific extra. Outside the afropixel hat, alpha drops by about
    /// 0.2 per segment (0.78, 0.59, 0.39 and 0.20 for four segments), except for the boss pixel,
    /// which keeps 1.
    /// </summary>
    public static void setTrail(Transform[] trail, int hatId, int trailSprite, float basePos)
    {
        for (int i = 0; i < trail.Length; i++)
        {
            float diffY = 10 * i;
            tk2dSprite spr = trail[i].GetComponent<tk2dSprite>();
            spr.spriteId = trailSprite;
            spr.scale = Vector3.one;
            if (hatId == (int)Hats.statuses.afropixel)
            {
                spr.color = ColorManager.afropixelColors[i];
                diffY += 5;
            }
            else
            {
                float alpha = 0.78431374f - i * 0.19607843f;
                if (hatId == (int)Hats.statuses.bossPixel) alpha = 1;
                Color col = Color.white;
                if (hatId == (int)Hats.statuses.madHatter)
                {
                    col = (ColorManager.MadHatterColor);
                    diffY += 5;
                }
                if (hatId == (int)Hats.statuses.goldenPixel) col = ColorManager.GoldenPixelTrail;
                col.a = alpha;
                spr.color = col;
            }
            if (hatId == (int)Hats.statuses.hipsterPixel) diffY += 2;
            // Shifts the segment by the gap between its current local height and basePos plus
            // diffY.
            trail[i].Translate(0, basePos - trail[i].localPosition.y + diffY, 0);
        }
    }

    /// <summary>
    /// Starts a run only when allowStart is set, resetting timers, bonuses, revive state, the
    /// booster bar and stats. If stats.showTutorial is set, a normal run starts at the given size
    /// with an intro shape beside the player and the equipped hat's tuning; otherwise tutorial
    /// stage 0 is set up. allowStart is cleared, so further calls do nothing until clearAll or the
    /// end of the tutorial sets it again.
    /// </summary>
    public void startPlay(int size = 1)
    {
		if (allowStart) {
            setTrail(player.trail, stats.hats.equiped, stats.hats.trailSprite[stats.hats.equiped], 10 - diffPlayerLineY);

			if (stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().friendCoinBox.gameObject.activeSelf) stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().hideFriendsCoinBox();
			if (burstly.tr.gameObject.activeSelf) burstly.onlyHide();

            player.whitePixelSize = 0;

			gridObjectGenerator.nexBombInSteps = -1;
            speedUpTime = 0;
            stats.promoBox.putBackBoxs(0, string.Empty);
            stats.missionManager.lastShowed = -1;
            player.changeAlpha(1.0f);
            auraStepPause = 0;
			strikerStartAnim = false;
			strikerTime = 0;
            reviveCount = 0;
            reviveStartTime = float.MinValue;
            reviveCost = 1;
            reviveShow = false;
            // Starting the counter at distToRevive keeps the striker warning loop in Update idle
            // until a striker is picked up.
            strikerSoundPlayed = distToRevive;
            lastMoveTime = 0;
            stats.trophymanager.resetSkilMoves();

            collectibleCollected.reset();
            // Remembers whether the current colour set's collectible was already complete when the
            // run began.
            stats.collectedOnStart = ColorManager.sets[ColorManager.aktual].collectibleCollected >= CollectibleItem.GEMLIMIT[ColorManager.aktual];

            auraTime = -1;
            slowDownTime = float.MinValue;
            slowDownValue = -1;
            slowDownBG[0].gameObject.SetActive(false);
            coinmagnetCircle.gameObject.SetActive(false);
            coinmagnetCircle.startAnim = false;
            coinMagnetTime = float.MinValue;

            // Puts the last colouring at the very edge of the excellent window, so the first
            // colouring of the run does not count as excellent.
            lastColorTime = Time.time - timeToMoveForExcelent;

			destroyerPause = false;
            // The repeat delays for tap control come from the sensitivity setting.
            minMoveDeltaTime = minMoveTimes[stats.sensitivitySet];
            maxMoveDeltaTime = maxMoveTimes[stats.sensitivitySet];
			steps = 0;
			gridObjectGenerator.init(stats.hats.equiped == (int)Hats.statuses.biggerPixel);
			pause = false;
            pauseSprite.gameObject.SetActive (false);
			player.isDestroyer = false;
			player.playerBox[0, 0].GetComponent<tk2dSprite>().color = Color.white;
            destryerTime = 0;
            player.destroyerBG.gameObject.SetActive(false);
			player.destroyerBGBlick.stopBlick();
			boosterBar.resetColor();
            player.destroyerBG.GetComponent<tk2dSprite>().color = ColorManager.coloredColor[1, 0];
			stats.clear();
			stats.missionManager.refreshMissions();
			top.setPosition(0, 0, true);
			boosterBar.addPixels(-1);
            boosterBar.megaPixeltext.resetblick();
			lastdDiffX = 0;
            // When game music should play and a different clip is loaded, the current clip is
            // allowed to finish first. Loop is turned off, and checkSoundAndStart swaps the clips
            // once it stops.
            if (stats.musicSet == 1)
            {
                if (stats.GetComponent<AudioSource>().clip != stats.audioPlay.getGameMusic())
                {
                    stats.GetComponent<AudioSource>().loop = false;
                    StartCoroutine(checkSoundAndStart());
                }
            }
            // baseFallTime is reset from fallTime at the start of each run, before the hat factors
            // below scale it.
            baseFallTime = fallTime;
            GridData.whitePixelSprite = 23;
            stats.lastShapeId = -1;
            stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().resetMeLastScore();
            menuManager.endMenuScene();
            player.startVerticalAnim(stepSize * speedMult / fallTime, false);
            if (stats.showTutorial)
            {
                stats.colPixelUpdater.enabled = true;
                skipButton.SetActive(false);
                youHintArrow.SetActive(false);
                // A start size of 6 becomes 16 before it is recorded and applied.
                if (size == 6) size = 16;
                stats.missionManager.startRun(size);
                if (size == 5) stats.trophymanager.size5starts++;
                // startSizesInLast10Falls is a 10-entry history shifted left, with the newest size
                // stored at index 9.
                for (int i = 0; i < 9; i++)
                {
                    stats.startSizesInLast10Falls[i] = stats.startSizesInLast10Falls[i + 1];
                }
                stats.startSizesInLast10Falls[9] = size;
                if (size > stats.maxStartSize) stats.maxStartSize = size;
                player.changeSize(size);
                sizeNoAccel = size - 1;
                introMonitor.reset();
                introMonitor.gameObject.SetActive(true);
                introMonitor.transform.Translate(0, -50 - introMonitor.transform.position.y, 0);
                introMonitor.GetComponent<tk2dSprite>().color = Color.white;
                introMonitor.transform.GetChild(0).GetComponent<tk2dSprite>().color = Color.white;
                introMonitor.start();

                // Intro shape: a random kind among the first two equipped lists, or the first
                // three when the third list is not empty, then a random entry in that list. The
                // first entry of kind 0 is skipped when it is the single pixel.
                int kind = UnityEngine.Random.Range(0, gridObjectGenerator.equipedObjects[2].Count > 0 ? 3 : 2);
                int index = UnityEngine.Random.Range((kind == 0 && (gridObjectGenerator.equipedObjects[0][0].name == "ONE PIXEL")) ? 1 : 0, gridObjectGenerator.equipedObjects[kind].Count);
                gridObjectGenerator.GridObject shape  = gridObjectGenerator.equipedObjects[kind][index];
                if (shape.name == "MIN/MAX")
                {
                    gridObjectGenerator.genMax(list.First, 0, 30);
                }
                else shape.genFce(list.First, 0, 30);
                // The shape is first generated at the top of the list with offset 30 only to
                // measure it. Each row's stack is popped once, and the row holding the largest
                // popped value (the later row on ties) is kept along with that value.
                int maxWidth = 0, counter = 0, line = 0;
                for (LinkedListNode<Line> tmpLine = list.First; tmpLine.Value.obstacles.Count > 0; tmpLine = tmpLine.Next)
                {
                    int width = tmpLine.Value.obstacles.Pop();
                    if (width >= maxWidth)
                    {
                        maxWidth = width;
                        line = counter;
                    }
                    counter++;
                }
                
                // Walks up from the player row by that row's index, so the measured row of the
                // real copy lands on the player row.
                LinkedListNode<Line> tmp = player.playerLine;
                for (int i = 0; i < line; i++)
                {
                    tmp = tmp.Previous;
                }
                player.firstObstacleLine = tmp;

                // The real copy is generated there, with its offset moved by player.minPos minus
                // maxWidth relative to the measuring pass. Its rows get sprites at once and are
                // parented to the intro monitor, shifted by the player row's distance from the
                // resting height.
                int length = shape.name == "MIN/MAX" ? gridObjectGenerator.genMax(tmp, 0, (player.minPos - maxWidth) + 30) : shape.genFce(tmp, 0, (player.minPos - maxWidth) + 30);
                gridObjectGenerator.indexes[0] = shape.type;

                float diff = player.playerLine.Value.yPos - player.baseYpos;
                for (int i = 0; i < length; i++)
                {
                    tmp.Value.setObstacles();
                    setParent(tmp.Value, player.mainPos, diff);
                    tmp = tmp.Next;
                }
                player.fadeTimer = 0;
                // The bar target grows by 25 for each megapixel earned this run, not counting
                // instant ones: 3 earned and 1 instant give 100 + 50 = 150.
                boosterBar.max = distToRevive + (stats.megaPixelsInRun - stats.instantMegaPixelInRun) * 25;
                if (!stats.controlSet)
                {
                    int defVal = 1;
                    if (stats.firstRun) defVal = 5;
                    leftButton.inTime = defVal;
                    leftButton.activate();
                    leftButton.enabled = true;
                    rightButton.inTime = defVal;
                    rightButton.activate();
                    rightButton.enabled = true;
                }
                pauseButton.SetActive(true);
                stats.colPixelUpdater.transform.Translate(0, 0, -stats.colPixelUpdater.transform.localPosition.z);
                stats.distanceText.transform.Translate(0, 0, -stats.distanceText.transform.localPosition.z);
                stats.coinsText.transform.Translate(0, -10 - stats.coinsText.transform.localPosition.y, -stats.coinsText.transform.localPosition.z);
                descBG.gameObject.SetActive(false);
			}
            else
            {
                // Tutorial setup: size 1, a booster target of 1500, a hidden pause button, the
                // counter relabelled, and part and subPart back at the first stage.
                skipButton.SetActive(true);
                skipButton.transform.localScale = Vector3.one;
                youHintArrow.SetActive(true);
				gridObjectGenerator.whitepixelSize = 1;
                player.firstObstacleLine = null;
                player.changeSize(1);
                sizeNoAccel = 0;
				boosterBar.max = 1500;
                stats.transform.parent.GetComponent<tk2dCameraAnchor>().offset = new Vector2(0, 20);
                pauseButton.SetActive(false);
                stats.colPixelUpdater.enabled = false;
                stats.colPixelUpdater.GetComponent<tk2dTextMesh>().text = Language.Get("TUTORIAL");
                stats.colPixelUpdater.GetComponent<tk2dTextMesh>().Commit();
                stats.colPixelUpdater.GetComponent<Scaler>().timeUp = 0.2f;
                stats.colPixelUpdater.GetComponent<Scaler>().timeDown = 0.6f;
                stats.coinsText.transform.Translate(0, 0, 50 - stats.coinsText.transform.localPosition.z);
                stats.distanceText.transform.Translate(0, 0, 50 - stats.distanceText.transform.localPosition.z);
                part = 0;
                subPart = 0;
                descBG.gameObject.SetActive(true);
                initTutorialDecsBG();
                for (int i = 0; i < tutorialChackersUncheck.Length; i++) tutorialChackersUncheck[i].GetComponent<tk2dSprite>().color = ColorManager.oddColor;

                // On screens 960 units high the camera is raised five steps for the tutorial;
                // startAfterTutorial lowers it by the same amount.
                if (cam.ScaledResolution.y == 960)
                {
                    cam.transform.Translate(0, 5 * stepSize, 0);
                }
                hipsterCountDown.gameObject.SetActive(false);
            }
			allowStart = false;
            // Hat tuning applies only to normal runs. The checks run in order, so a later hat
            // block can override an earlier default, as the duo pixel does with whitePixelMaxRange
            // and bonusRangeMax.
            if (stats.showTutorial)
            {
                // Step-time factors: bigger pixel 0.9, mutating 0.75, smaller 1.1, translucent
                // 1.17. With a fallTime of 0.1, a mutating pixel run steps every 0.075 seconds at
                // size 1 before other factors apply.
                if (stats.hats.equiped == (int)Hats.statuses.biggerPixel) baseFallTime *= 0.9f;
                if (stats.hats.equiped == (int)Hats.statuses.mutatingPixel) baseFallTime *= 0.75f;
                if (stats.hats.equiped == (int)Hats.statuses.smallerPixel)
                {
                    baseFallTime *= 1.1f;
                    gridObjectGenerator.bonusRangeMax = 10;
                }
                else gridObjectGenerator.bonusRangeMax = 8;

                if (stats.hats.equiped == (int)Hats.statuses.penShooter) sizeAccelerate = 1.4f;
                else sizeAccelerate = 1;

                // Spawn weights per shape kind. The smooth pixel hat, and the mad hatter in colour
                // set 5, use the lower set of weights.
                if (stats.hats.equiped == (int)Hats.statuses.smoothPixel)
                {
                    gridObjectGenerator.probability[(int)gridObjectGenerator.Kinds.normal] = 12;
                    gridObjectGenerator.probability[(int)gridObjectGenerator.Kinds.special] = 19;
                    gridObjectGenerator.probability[(int)gridObjectGenerator.Kinds.bonus] = 20;
                    gridObjectGenerator.bonusDistanceInSteps *= 2;
                }
                else
                {
                    gridObjectGenerator.probability[(int)gridObjectGenerator.Kinds.normal] = 30;
                    gridObjectGenerator.probability[(int)gridObjectGenerator.Kinds.special] = 40;
                    gridObjectGenerator.probability[(int)gridObjectGenerator.Kinds.bonus] = 41;
                }

                if (stats.hats.equiped == (int)Hats.statuses.dotPixel)
                {
                    gridObjectGenerator.whitePixelMaxRange = 6;
                    gridObjectGenerator.bonusRangeMax = 11;
                    boosterBar.downSpeed = 2.5f;
                }
                else
                {
                    boosterBar.downSpeed = 5;
                    if (stats.hats.equiped == (int)Hats.statuses.oldStyled)
                    {
                        gridObjectGenerator.whitePixelMaxRange = 1;
                        gridObjectGenerator.bonusRangeMax = 4;
                        // The old styled hat pushes the booster target to 9000; the duo pixel
                        // multiplies whatever target has been set by 1.5, rounded.
                        boosterBar.max = 9000;
                        gridObjectGenerator.bonusDistanceInSteps = Mathf.RoundToInt(gridObjectGenerator.bonusDistanceInSteps * 0.85f);
                        GridData.whitePixelSprite = 76;
                    }
                    else gridObjectGenerator.whitePixelMaxRange = 4;
                }
                if (stats.hats.equiped == (int)Hats.statuses.oldStyled) stats.transform.parent.GetComponent<tk2dCameraAnchor>().offset = new Vector2(0, 20);
                else stats.transform.parent.GetComponent<tk2dCameraAnchor>().offset = new Vector2(0, 0);

                if (stats.hats.equiped == (int)Hats.statuses.normalPixel)
                {
                    gridObjectGenerator.coinProbability[(int)gridObjectGenerator.CoinType.ontop] = 200;
                    gridObjectGenerator.whitepixelSize = 2;
                    sizeAccelerate = 0.8f;
                }
                else
                {
                    gridObjectGenerator.coinProbability[(int)gridObjectGenerator.CoinType.ontop] = 120;
                    gridObjectGenerator.whitepixelSize = 1;
                }

                if (stats.hats.equiped == (int)Hats.statuses.duoPixel)
                {
                    gridObjectGenerator.whitePixelMaxRange = 5;
                    gridObjectGenerator.bonusRangeMax = 6;
                    boosterBar.max = Mathf.RoundToInt(boosterBar.max * 1.5f);
                }

                PlayerClass.megapixelSize = 16;
                if (stats.hats.equiped == (int)Hats.statuses.afropixel)
                {
                    gridObjectGenerator.bonusRangeMax = 10;
                    gridObjectGenerator.whitePixelMaxRange = 3;
                    PlayerClass.megapixelSize = 12;
                    gridObjectGenerator.bonusDistanceInSteps = Mathf.RoundToInt(gridObjectGenerator.bonusDistanceInSteps * 0.5f);
                }

                hipsterCountDown.gameObject.SetActive(stats.hats.equiped == (int)Hats.statuses.hipsterPixel);
                hipsterCountDown.text = hipsterMainTime.ToString("#0");
                hipsterCountDown.Commit();
                if (stats.hats.equiped == (int)Hats.statuses.hipsterPixel)
                {
                    gridObjectGenerator.bonusRangeMax = 11;
                    gridObjectGenerator.whitePixelMaxRange = 6;
                }

                if (stats.hats.equiped == (int)Hats.statuses.goldenPixel) { GridData.goldenColor = true; GridData.whitePixelSprite = 180; }
                else GridData.goldenColor = false;

                if (stats.hats.equiped == (int)Hats.statuses.madHatter) 
                {
                    gridObjectGenerator.bonusDistanceInSteps = Mathf.RoundToInt(gridObjectGenerator.bonusDistanceInSteps * 0.85f);
                    if (ColorManager.aktual == 5)
                    {
                        gridObjectGenerator.probability[(int)gridObjectGenerator.Kinds.normal] = 12;
                        gridObjectGenerator.probability[(int)gridObjectGenerator.Kinds.special] = 19;
                        gridObjectGenerator.probability[(int)gridObjectGenerator.Kinds.bonus] = 20;
                    }
                }

                if (stats.hats.equiped == (int)Hats.statuses.translucentPixel)
                {
                    baseFallTime *= 1.17f;
                }
            }
            player.updateAuraAndGuns();
			stats.updateFall();

            // While tutorial missions are still being handed out, the generator counters start at
            // zero; after that they start at 3, 5 and 15.
            if (stats.missionManager.tutorialMissionGenerated <= MissionManager.missionOrderTutorial.Length)
            {
                gridObjectGenerator.coinsGenerated = 0;
                gridObjectGenerator.shapeGenerated = 0;
                gridObjectGenerator.whitePixelsGenerated = 0;
            }
            else
            {
                gridObjectGenerator.coinsGenerated = 3;
                gridObjectGenerator.shapeGenerated = 5;
                gridObjectGenerator.whitePixelsGenerated = 15;
            }
		}
	}

    /// <summary>
    /// Coroutine that waits in fixed-update steps while the current non-looping clip plays. Then,
    /// unless loop was set again in the meantime, it replaces the clip with the looping game music.
    /// </summary>
    IEnumerator checkSoundAndStart()
    {
        audioPlay.reloadMusic();
        while (stats.GetComponent<AudioSource>().isPlaying && !stats.GetComponent<AudioSource>().loop)
        {
            yield return new WaitForFixedUpdate();
        }
        if (!stats.GetComponent<AudioSource>().loop)
        {
            stats.GetComponent<AudioSource>().Stop();
            stats.GetComponent<AudioSource>().clip = stats.audioPlay.getGameMusic();
            stats.GetComponent<AudioSource>().loop = true;
            stats.GetComponent<AudioSource>().Play();
        }
    }

	/// <summary>
	/// Opens the pause menu. Setting afterPause to float.MinValue keeps the countdown in Update
	/// frozen until unpauseGame sets it to 0. The pause sprite and the player are pushed 4 and 8
	/// units in z.
	/// </summary>
	public void pauseGame()
    {
		if (alive) {
			pauseMenu = true;

            afterPauseCounter.gameObject.SetActive(false);

			stats.repaintEndMenu();
			menuManager.initMenu(MenuManager.menus.pause, 1, 1);
			pauseSprite.gameObject.SetActive (true);
			pauseSprite.Translate(0f, 0f, 4f);
			player.playerBox[0, 0].Translate(0f, 0f, 8f);
			top.cb = null;
			top.settarget(0f, 500, 250);

            afterPause = float.MinValue;
		}
	}

	/// <summary>
	/// Closes the menu and starts the 3-2-1 countdown; Update clears pauseMenu once afterPause
	/// reaches afterPauseTime. The player's z is set to -8.5 outright instead of undoing the +8.
	/// </summary>
	public void unpauseGame()
    {
		if (alive) {
            top.setPosition(0, 0, true);
            pauseSprite.Translate(0f, 0f, -4f);
			player.playerBox[0, 0].Translate(0f, 0f, -8.5f - player.playerBox[0, 0].position.z);
			menuManager.endPauseMenu();
            afterPause = 0;
            afterPausenumShowed = 3;
            afterPauseCounter.scale = new Vector3(3, 3, 1);
            afterPauseCounter.text = "3";
            afterPauseCounter.Commit();
            afterPauseCounter.gameObject.SetActive(true);
		}
	}

    /// <summary>
    /// Asks for confirmation first; choosing to die calls unpauseGameAndDieConfirmed.
    /// </summary>
    public void unpauseGameAndDie()
    {
        stats.dialog.initDialog(Language.Get("REALY_DIE"), Language.Get("DIE"), Language.Get("NO"), unpauseGameAndDieConfirmed, 0, string.Empty, null, 0, string.Empty, -1);
    }

	/// <summary>
	/// Ends the run from the pause menu like an ordinary death. It reports missions with fallSteps
	/// divided by linesToMeter, clears alive, and resets waited so Update's dead branch scrolls for
	/// dieDellay before opening the end menu.
	/// </summary>
	public void unpauseGameAndDieConfirmed(int num, string str)
    {
		if (alive) {
			stats.missionManager.sendAllmissions(4, stats.fallSteps / stats.linesToMeter);
			top.setPosition(0, 0, true);
			pauseSprite.Translate(0f, 0f, -4f);
			pauseSprite.gameObject.SetActive(false);
			player.playerBox[0, 0].Translate(0f, 0f, -8.5f - player.playerBox[0, 0].position.z);
			menuManager.endPauseMenu();
			pauseMenu = false;
            checkNomoTrophy();
			boosterBar.resetNum = 0;
			waited = 0;
			alive = false;
            steps = 0;
			top.cb = null;
			top.settarget(0f, 500, 250);
			player.hideCollumHighLighter();
			allowStart = false;
			for (int i = 0; i < diePixels && crashPool.Count > 0; i++)
            {
				CrashScript cs = crashPool.Pop();
				cs.startCrash(player.playerBox[0, 0].position.x, player.playerBox[0, 0].position.y, -4f, true, -1, true, 1, -1);
			}
            audioPlay.playDeath();
		}
	}

    /// <summary>
    /// Active vertical and side projectiles and their pools. updateStrikes moves them and returns
    /// finished ones to the pools.
    /// </summary>
    public LinkedList<Strike>  strikes = new LinkedList<Strike>();
    public LinkedList<SideStrike> sideStrikes = new LinkedList<SideStrike>();
	public Stack<Strike> strikePool = new Stack<Strike>();
    public Stack<SideStrike> sideStrikePool = new Stack<SideStrike>();

    /// <summary>
    /// Vertical strikes move down 800 units per second. Each one walks its row node forward while
    /// its y is below that row's yPos, stopping at the first uncoloured or waiting cell in its
    /// column, which startColoring destroys in crash mode. A strike is retired when it hits
    /// something or falls below -800.
    /// </summary>
    public void updateStrikes()
    {
        float distance = Time.deltaTime * 800;

        LinkedListNode<Strike> tmp = strikes.First;
        while (tmp != null)
        {
            Strike strike = tmp.Value;
            strike.projectile.Translate(0, -distance, 0);

            float strikerPos = strike.projectile.position.y;
            bool pixelHit = false;
            // Rows the strike has passed are skipped one by one, so at high speed several rows can
            // be passed in a single frame.
            while (strike.line != null && strikerPos < strike.line.Value.yPos)
            {
                GridData gData = strike.line.Value.objects[strike.collum];
                GridData.GridDataType type = gData.type;
                if (type == GridData.GridDataType.uncolored || type == GridData.GridDataType.waitToColor)
                {
                    startColoring(strike.line, strike.collum, true);
                    pixelHit = true;
                    stats.shootedShapes++;
                    break;
                }
                strike.line = strike.line.Next;
            }
            LinkedListNode<Strike> next = tmp.Next;
            if ((strikerPos < -800) || pixelHit)
            {
                strike.line = null;
                strike.projectile.gameObject.SetActive(false);
                strikePool.Push(strike);
                strikes.Remove(tmp);
            }
            tmp = next;
        }

        // A side strike is retired at once when its row lies more than 10 units below the current
        // player row or has no row after it.
        float barrier = player.playerLine.Value.yPos - 10;


        LinkedListNode<SideStrike> tmp2 = sideStrikes.First;
        while (tmp2 != null)
        {
            SideStrike sStrike = tmp2.Value;
            // Because of the 90 degree rotation, a local move of -distance*dir along y becomes a
            // world x move of distance*dir, so dir 1 travels toward larger x.
            sStrike.projectile.Translate(0, -distance * sStrike.dir, 0);

            float strikerPos = sStrike.projectile.position.x;
            bool pixelHit = sStrike.line.Value.yPos < barrier || sStrike.line.Next == null; 
            // Scans columns from the last one reached, in the direction of travel and within the
            // generator's boundaries, up to the projectile's x. collumn keeps the last column
            // reached, so the next frame resumes from there.
            for (int i = sStrike.collumn; !pixelHit && i >= gridObjectGenerator.LeftBoundary && i <= gridObjectGenerator.RightBoundary && GridData.posX[i] * sStrike.dir < strikerPos * sStrike.dir; i += sStrike.dir)
            {
                GridData gData = sStrike.line.Value.objects[i];
                GridData.GridDataType type = gData.type;
                if (type == GridData.GridDataType.uncolored || type == GridData.GridDataType.waitToColor)
                {
                    startColoring(sStrike.line, i, true);
                    pixelHit = true;
                    stats.shootedShapes++;
                }
                sStrike.collumn = i;
            }
            LinkedListNode<SideStrike> tmp3 = tmp2.Next;
            // Retired on a hit, or once it is more than 20 units past either screen edge.
            if (pixelHit || strikerPos < - 20 || strikerPos > cam.ScaledResolution.x + 20)
            {
                sStrike.line = null;
                sStrike.projectile.gameObject.SetActive(false);
                sideStrikePool.Push(sStrike);
                sideStrikes.Remove(tmp2);
            }
            tmp2 = tmp3;
        }
    }

    /// <summary>
    /// Declining or timing out the revive hides the dialog and ends the run like a normal death,
    /// and shows the hidden player sprite again.
    /// </summary>
    public void reviveDie()
    {
        reviveShow = false;
        reviveDialog.gameObject.SetActive(false);
        checkNomoTrophy();
        boosterBar.resetNum = 0;
        waited = 0;
        alive = false;
        
        steps = 0;
        reviveStartTime = float.MinValue;
        top.cb = null;
        top.settarget(0f, 500, 250);
        player.hideCollumHighLighter();
        allowStart = false;
        pauseButton.gameObject.SetActive(true);
        player.playerBox[0, 0].gameObject.SetActive(true);
        menuManager.menuHolder.hide();
    }

    /// <summary>
    /// Pays for a revive in megatokens. Costs above 10 are charged as 0, and the cost is restored
    /// afterwards so Update can triple it: a cost of 27 charges nothing and then becomes 81. With
    /// too few tokens the token shop opens instead and reviveShow stays set.
    /// </summary>
    public void reviveGo()
    {
        menuManager.menuHolder.hide();
        menuManager.menuHolder.mover.callBack = menuManager.menuHolder.putBackMissions;
        int tmp = reviveCost;
        
        if (reviveCost > 10) reviveCost = 0;
        if (stats.megaTokens >= reviveCost)
        {
            stats.megaTokens -= reviveCost;
            stats.megatokenUsed += reviveCost;
            pauseMenu = true;
            reviveStartTime = 0;
            stats.reviveCount++;
            audioPlay.playRevive();
            reviveCost = tmp;
        }
        else
        {
            reviveDialog.gameObject.SetActive(false);
            menuManager.initMegatokenShop();
            menuManager.pause.gameObject.SetActive(true);
            menuManager.pause.localPosition = new Vector3(0, 0, -1);
            top.cb = null;
            top.settarget(0f, 100, 250);
        }
    }

    /// <summary>
    /// Stage 0 teaches holding left, then right. subPart 0 shows the left button. subPart 1 waits
    /// for a left hold that ends after the repeat delay has reached its minimum, then jumps to
    /// subPart 3, which does the same for the right. subPart 5 moves on to the next stage.
    /// </summary>
    private void moveTutorialUpdate()
    {
        if (subPart == 0)
        {
            leftButton.enabled = false;
            leftButton.gameObject.SetActive(true);
            leftButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.7f);
            tutorialHleper = int.MinValue;
            subPart++;
            sendTutorialFlurry();
        }
        else if (subPart == 2)
        {
            int tmp = lastVal;
            processInput();
            if (tmp == -1 && lastVal == 0 && tutorialHleper == player.mainPos)
            {
                leftButton.gameObject.SetActive(false);
                rightButton.enabled = false;
                rightButton.gameObject.SetActive(true);
                rightButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.7f);
                subPart++;
                sendTutorialFlurry();
                tutorialChackersCheck[1].gameObject.SetActive(true);
                tutorialChackersCheck[1].GetComponent<Scaler>().startDir = 1;
                tutorialChackersCheck[1].GetComponent<Scaler>().startScale();
                audioPlay.playMissionSigned();
                tutorialDecs.GetComponent<TextUpdater>().change(Language.Get("TUTORIAL_0_3"), 0);
            }
            if (lastVal == -1 && tmp == 0) tutorialHleper = player.mainPos;
            else if (tmp != -1) tutorialHleper = int.MinValue;
        }
        else if (subPart == 1)
        {
            int tmp = lastVal;
            // Sampled before processInput, because releasing the button resets moveDeltaTime to
            // its maximum inside that call.
            bool check = moveDeltaTime == minMoveDeltaTime;
            processInput();
            if (tmp == -1 && lastVal == 0 && check)
            {
                leftButton.gameObject.SetActive(false);
                subPart++;
                sendTutorialFlurry();
                subPart++;
                rightButton.enabled = false;
                rightButton.gameObject.SetActive(true);
                rightButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.7f);
                tutorialChackersCheck[0].gameObject.SetActive(true);
                tutorialChackersCheck[0].GetComponent<Scaler>().startDir = 1;
                tutorialChackersCheck[0].GetComponent<Scaler>().startScale();
                audioPlay.playMissionSigned();
                tutorialDecs.GetComponent<TextUpdater>().change(Language.Get("TUTORIAL_0_3"), 0);
                tutorialHleper = int.MaxValue;
                youHintArrow.SetActive(false);
            }
                
        }
        else if ((subPart == 4))
        {
            int tmp = lastVal;
            processInput();
            if (tmp == 1 && lastVal == 0 && tutorialHleper == player.mainPos)
            {
                subPart++;
                sendTutorialFlurry();
                tutorialChackersCheck[3].gameObject.SetActive(true);
                tutorialChackersCheck[3].GetComponent<Scaler>().startDir = 1;
                tutorialChackersCheck[3].GetComponent<Scaler>().startScale();
                audioPlay.playMissionSigned();
                rightButton.gameObject.SetActive(false);
            }
            if (lastVal == 1 && tmp == 0) tutorialHleper = player.mainPos;
            else if (tmp != 1) tutorialHleper = int.MaxValue;
        }
        else if (subPart == 3)
        {
            int tmp = lastVal;
            bool check = moveDeltaTime == minMoveDeltaTime;
            processInput();
            if (tmp == 1 && lastVal == 0 && check)
            {
                subPart++;
                sendTutorialFlurry();
                subPart++;
                tutorialChackersCheck[1].gameObject.SetActive(true);
                tutorialChackersCheck[1].GetComponent<Scaler>().startDir = 1;
                tutorialChackersCheck[1].GetComponent<Scaler>().startScale();
                audioPlay.playMissionSigned();
                rightButton.gameObject.SetActive(false);
            }

        }
        else if (subPart >= 5)
        {
            part++;
            subPart = 0;
            steps = 0;
            changeDescBG();
        }
    }

    /// <summary>
    /// Restores the tutorial after a death replay. steps is set to lineForObstacle so the current
    /// stage spawns its next shape at once, and progress specific to the stage is rolled back.
    /// </summary>
    public void setTutorialAliveBack(int num, string str)
    {
        player.showCollumHighLighter();
        alive = true;
        if (part == 1)
        {
            // Paint stage: the score goes back to 0 before the first shape is painted, or to the
            // value saved in tutorialHleper after it.
            if (subPart == 1) stats.coloredPixels = 0;
            if (subPart >= 2) stats.coloredPixels = tutorialHleper;
            stats.colPixelUpdater.reset(stats.coloredPixels);
            steps = (int)lineForObstacle;
            stats.colPixelUpdater.updateStep = 0.075f;
        }
        else if (part == 2)
        {
            tutorialHleper = stats.painObjectByCrash;
            steps = (int)lineForObstacle;
        }
        else if (part == 3)
        {
            boosterBar.addPixels(-1);
            boosterBar.max = maxUpSize;
            // Megapixel stage: an even subPart, which is a shrink check, goes back to the odd fill
            // step before it, and every row from the player row down is emptied.
            if (subPart % 2 == 0) subPart--;
            for (LinkedListNode<Line> tmp = player.playerLine; tmp != null; tmp = tmp.Next)
            {
                for (int i = 0; i < inLine; i++)
                {
                    tmp.Value.objects[i].Clear();
                }
                tmp.Value.id = int.MinValue;
                tmp.Value.usedIndex = 0;
                tmp.Value.collectible = false;
                tmp.Value.obstacles.Clear();
            }
            steps = (int)lineForObstacle;
        }
        else if (part == 4)
        {
            steps = (int)lineForObstacle;
        }
    }

    /// <summary>
    /// Stage 2 spawns a white pixel near the player each time steps reaches lineForObstacle, until
    /// one is collected. A size below 1 calls dieInTutorial, which leaves alive true and replays
    /// the fall through deathRutine.
    /// </summary>
    private void chrashTutorialUpdate()
    {
        if (stats.dialog.gameObject.activeSelf) return;
        processInput();
        if (player.size < 1)
        {
            alive = false;
            player.changeSize(1);
            player.hideCollumHighLighter();
        }
        if (!alive)
        {
            if (!(stats.dialog.gameObject.activeSelf)) dieInTutorial();
            alive = true; 
            return;
        }
        // Each stage waits for steps to reach five after a reset before acting.
        if (steps < 5) return;
        if (subPart == 0)
        {
            subPart++;
            sendTutorialFlurry();
            // steps jumps to lines - 3 to bring the first spawn forward.
            steps = lines - 3;
            gridObjectGenerator.whitePixelsGenerated = 5;
            stats.whitePixelsInOneFall = 0;
        }
        else if (subPart == 1 || subPart == 3 || subPart == 5)
        {
            if (stats.whitePixelsInOneFall > 0)
            {
                tutorialChackersCheck[subPart - 1].gameObject.SetActive(true);
                tutorialChackersCheck[subPart - 1].GetComponent<Scaler>().startDir = 1;
                tutorialChackersCheck[subPart - 1].GetComponent<Scaler>().startScale();
                audioPlay.playMissionSigned();
                subPart++;
                sendTutorialFlurry();
                tutorialHleper = stats.painObjectByCrash;
                setHighliters(null, -1);
                // One success sets subPart to 7, which closes the stage on the next call.
                subPart = 7; 
            }
            else
            {
                if (steps >= lineForObstacle)
                {
                    // The column is picked within 10 of the player's span (Random.Range excludes
                    // the upper bound) and kept one column inside the generator's boundaries.
                    int wPos = Random.Range(player.minPos - 10, player.maxPos + 11);
                    
                    if (wPos <= gridObjectGenerator.LeftBoundary) wPos = gridObjectGenerator.LeftBoundary + 1;
                    if (wPos >= gridObjectGenerator.RightBoundary) wPos = gridObjectGenerator.RightBoundary - 1;

                    gridObjectGenerator.genWhitepixel(lineOut, wPos, 5, 10);
                    setHighliters(null, wPos);
                    // Resetting steps to lineUp - 3 delays the next spawn until more rows have
                    // passed.
                    steps = lineUp - 3;
                }
            }
        }
        else if (subPart == 2 || subPart == 4 || subPart == 6)
        {
            if (stats.painObjectByCrash > tutorialHleper)
            {
                tutorialChackersCheck[subPart - 1].gameObject.SetActive(true);
                tutorialChackersCheck[subPart - 1].GetComponent<Scaler>().startDir = 1;
                tutorialChackersCheck[subPart - 1].GetComponent<Scaler>().startScale();
                audioPlay.playMissionSigned();
                stats.whitePixelsInOneFall = 0;
                if (subPart != 2) tutorialDecs.GetComponent<TextUpdater>().change(Language.Get("TUTORIAL_2_1"), 0);
                setHighliters(null, -1);
                subPart++;
                sendTutorialFlurry();
                subPart = 7;
                
            }
            else
            {
                if (steps >= lineForObstacle)
                {
                    if (gridObjectGenerator.idCounter >= 999)
                        gridObjectGenerator.idCounter = -1;
                    gridObjectGenerator.indexes[++gridObjectGenerator.idCounter] = 5;
                    gridObjectGenerator.gridObjects[5].genFce(lineOut, gridObjectGenerator.idCounter, Random.Range(player.minPos - 10, player.maxPos + 11));
                    setHighliters(lineOut.Value, 3);
                    steps = lineUp - 3;
                }
            }
        }
        else if (subPart >= 7)
        {
            part++;
            subPart = 0;
            steps = 0;
            changeDescBG();
        }
    }

    /// <summary>
    /// Stage 3: shapes keep spawning so the bar fills. When boosing is set, the megapixel starts
    /// and the first checker appears; then subPart 2 waits until the player has shrunk to 3 or less
    /// or 12 seconds have passed. pauseTime is not reset in between, so those 12 seconds include
    /// the 2 second start pause.
    /// </summary>
    private void megapixelTutorialUpdate()
    {
        if (stats.dialog.gameObject.activeSelf) return;
        if (pause)
        {
            megapixelStartRutine();
            // Restores the small bar target that megapixelStartRutine replaced with the run
            // formula.
            if (!pause) boosterBar.max = maxUpSize;
        }
        else if (boosing)
        {
            megapixelStartEvent();

            tutorialChackersCheck[subPart - 1].gameObject.SetActive(true);
            tutorialChackersCheck[subPart - 1].GetComponent<Scaler>().startDir = 1;
            tutorialChackersCheck[subPart - 1].GetComponent<Scaler>().startScale();
            audioPlay.playMissionSigned();
            subPart++;
            sendTutorialFlurry();
            tutorialDecs.GetComponent<TextUpdater>().change(Language.Get("TUTORIAL_3_2"), 0);
        }
        else
        {
            processInput();
            if (player.size < 1)
            {
                alive = false;
                player.changeSize(1);
                player.hideCollumHighLighter();
            }
            if (!alive)
            {
                if (!(stats.dialog.gameObject.activeSelf)) dieInTutorial();
                alive = true;
                return;
            }
            if (steps < 5) return;
            if (subPart == 0)
            {
                subPart++;
                sendTutorialFlurry();
                steps = (int)lineForObstacle - 3;
				boosterBar.allowAdd = true;
				boosterBar.resetNum = 0;

                boosterBar.max = maxUpSize;
                // For this stage a bar target of maxUpSize (18) and a drain speed of 0.75 replace
                // the run values.
                boosterBar.downSpeed = 0.75f;
                tutorialHleper = 0;
                boosterBar.addPixels(-1);
                top.settarget(0, 0, 120);
            }
            else if (subPart >= 1 && subPart <= 6)
            {
                if (steps >= lineForObstacle)
                {
                    if (gridObjectGenerator.idCounter >= 999)
                        gridObjectGenerator.idCounter = -1;
                    gridObjectGenerator.indexes[++gridObjectGenerator.idCounter] = 5;
                    int size = gridObjectGenerator.gridObjects[5].genFce(lineOut, gridObjectGenerator.idCounter, Random.Range(player.minPos - 10, player.maxPos + 11)) + 20;
                    // steps drops by the shape's size plus 20, which spaces the shapes by that
                    // many rows.
                    steps -= size;
                }
            }

            if (subPart == 2 || subPart == 4 || subPart == 6)
            {
				pauseTime += Time.deltaTime;
                if (player.size <= 3 || pauseTime > 12)
                {
					boosterBar.lastBoost = boosterBar.boostTime + 0.5f;

                    tutorialChackersCheck[subPart - 1].gameObject.SetActive(true);
                    tutorialChackersCheck[subPart - 1].GetComponent<Scaler>().startDir = 1;
                    tutorialChackersCheck[subPart - 1].GetComponent<Scaler>().startScale();
                    audioPlay.playMissionSigned();
                    if (subPart != 6) tutorialDecs.GetComponent<TextUpdater>().change(Language.Get("TUTORIAL_3_1"), 0);
                    subPart++;
                    sendTutorialFlurry();
                    subPart = 7;
                }
                else
                {
                    boosterBar.lastBoost = 0;
                }
            }
            else if (subPart >= 7)
            {
                part++;
                subPart = 0;
                steps = 0;
                changeDescBG();
            }
        }
    }

    /// <summary>
    /// Stage 4 spawns one coin near the player each time steps reaches lineForObstacle + 3, and
    /// ticks a checker whenever coinsInRun grows; the third coin ends the stage.
    /// </summary>
    private void coinTutorialUpdate()
    {
        if (stats.dialog.gameObject.activeSelf) return;
        processInput();
        if (player.size < 1)
        {
            alive = false;
            player.changeSize(1);
            player.hideCollumHighLighter();
        }
        if (!alive)
        {
            if (!(stats.dialog.gameObject.activeSelf)) dieInTutorial();
            alive = true;
            return;
        }
        if (steps < 5) return;
        if (subPart == 0)
        {
            subPart++;
            sendTutorialFlurry();
            steps = (int)lineForObstacle - 5;
            stats.coinsText.transform.Translate(0, 15 - stats.coinsText.transform.localPosition.y, -stats.coinsText.transform.localPosition.z);
            // tutorialHleper holds the coin count the player has to exceed.
            tutorialHleper = stats.coinsInRun;
            boosterBar.max = 25;
        } 
        else if (subPart >= 1 && subPart <= 3)
        {
            if (stats.coinsInRun > tutorialHleper)
            {
                tutorialChackersCheck[subPart - 1].gameObject.SetActive(true);
                tutorialChackersCheck[subPart - 1].GetComponent<Scaler>().startDir = 1;
                tutorialChackersCheck[subPart - 1].GetComponent<Scaler>().startScale();
                audioPlay.playMissionSigned();
                subPart++;
                sendTutorialFlurry();
                tutorialHleper = stats.coinsInRun;
            } 
            else
            {
                if (steps >= lineForObstacle + 3)
                {
                    int wPos = Random.Range(player.minPos - 10, player.maxPos + 11);
                    if (wPos <= gridObjectGenerator.LeftBoundary) wPos = gridObjectGenerator.LeftBoundary + 1;
                    if (wPos >= gridObjectGenerator.RightBoundary) wPos = gridObjectGenerator.RightBoundary - 1;
                    gridObjectGenerator.genOneCoin(lineOut, wPos);
                    steps = lineUp - 3;
                }
            }
        }
        else if (subPart >= 4)
        {
            part++;
            subPart = 0;
            steps = 0;
            changeDescBG();
        }
    }

    /// <summary>
    /// Places the tutorial column markers. For a row with pending obstacles, max is the value on
    /// top of the stack and min the smallest value. numColls &lt;= 0 puts a marker one step outside
    /// each side; otherwise a single marker numColls wide sits at column min + (max - min)/2.
    /// Without such a row, numColls is a column index for one marker, and a value of zero or less
    /// hides both markers.
    /// </summary>
    private void setHighliters(Line l, int numColls = -1)
    {
        if (l != null && l.obstacles.Count > 0)
        {
            int max = l.obstacles.Peek(), min = max;
            foreach (int val in l.obstacles)
            {
                if (val < min) min = val;
            }
            if (numColls <= 0)
            {
                tutorialCollumLeft.localScale = Vector3.one;
                tutorialCollumRight.Translate(GridData.posX[max] + stepSize - tutorialCollumRight.localPosition.x, 0, 0);
                tutorialCollumLeft.Translate(GridData.posX[min] - stepSize - tutorialCollumLeft.localPosition.x, 0, 0);

                tutorialCollumLeft.GetComponent<ColorBlick>().restartBlick();
                tutorialCollumRight.GetComponent<ColorBlick>().restartBlick();
                tutorialCollumLeft.gameObject.SetActive(true);
                tutorialCollumRight.gameObject.SetActive(true);
            }
            else
            {
                tutorialCollumLeft.localScale = new Vector3(numColls, 1, 1);
                int diff = (max - min);
                tutorialCollumLeft.Translate(GridData.posX[min + diff / 2] - tutorialCollumLeft.localPosition.x, 0, 0);
                tutorialCollumLeft.gameObject.SetActive(true);
                tutorialCollumRight.gameObject.SetActive(false);
            }
        }
        else
        {
            if (numColls > 0)
            {
                tutorialCollumLeft.localScale = Vector3.one;
                tutorialCollumLeft.Translate(GridData.posX[numColls] - tutorialCollumLeft.localPosition.x, 0, 0);
                tutorialCollumLeft.gameObject.SetActive(true);
            }
            else tutorialCollumLeft.gameObject.SetActive(false);
            tutorialCollumRight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stage 1: a shape appears three columns beside the player and must be painted, the score
    /// counter is allowed to finish counting, and then a shape appears 15 columns away. Each spawn
    /// waits until the score has not changed since the last check.
    /// </summary>
    private void paintTutorialUpdate()
    {
        if (stats.dialog.gameObject.activeSelf) return;
        processInput();
        if (player.size < 1)
        {
            alive = false;
            player.changeSize(1);
            player.hideCollumHighLighter();
        }
        if (!alive)
        {
            if (!(stats.dialog.gameObject.activeSelf)) dieInTutorial();
            alive = true;
            return;
        }
        if (steps < 5) return;
        if (subPart == 0)
        {
            subPart++;
            sendTutorialFlurry();
            steps = lines;
            stats.coloredPixels = 0;
            stats.colPixelUpdater.GetComponent<tk2dTextMesh>().text = "0";
            stats.colPixelUpdater.GetComponent<tk2dTextMesh>().Commit();
        }
        else if (subPart == 1)
        {
            // While the counter is still counting up, the stage waits.
            if (!stats.colPixelUpdater.displayedVal() && stats.colPixelUpdater.enabled) return;
            if (stats.colPixelUpdater.displayedVal() && stats.colPixelUpdater.enabled)
            {
                stats.colPixelUpdater.updateStep = 0.075f;
                stats.colPixelUpdater.enabled = false;
                subPart++;
                sendTutorialFlurry();
                subPart++;
                tutorialDecs.GetComponent<TextUpdater>().change(Language.Get("TUTORIAL_1_3"), 0);
            }
            else
            {
                if (steps >= lineForObstacle && stats.coloredPixels == 0)
                {
                    if (gridObjectGenerator.idCounter >= 999)
                        gridObjectGenerator.idCounter = -1;
                    gridObjectGenerator.indexes[++gridObjectGenerator.idCounter] = 5;
                    // Shape 5 goes three columns to the right of the player when the player is in
                    // the left half, otherwise three columns to its left.
                    gridObjectGenerator.gridObjects[5].genFce(lineOut, gridObjectGenerator.idCounter, player.mainPos < inLine / 2 ? player.maxPos + 3 : player.minPos - 3);

                    setHighliters(lineOut.Value, -1);
                    steps = lineUp - 3;
                }
                if (stats.coloredPixels > 0 && steps > lineForObstacle)
                {
                    stats.colPixelUpdater.GetComponent<Scaler>().enabled = true;
                    stats.colPixelUpdater.GetComponent<Scaler>().startScale();
                    stats.colPixelUpdater.updateStep = 0.1f;
                    stats.colPixelUpdater.enabled = true;
                    tutorialChackersCheck[0].gameObject.SetActive(true);
                    tutorialChackersCheck[0].GetComponent<Scaler>().startDir = 1;
                    tutorialChackersCheck[0].GetComponent<Scaler>().startScale();
                    audioPlay.playMissionSigned();
                    tutorialHleper = stats.coloredPixels;
                }
            }
        }
        else if (subPart == 2)
        {
            
            if (steps >= lineForObstacle && stats.coloredPixels == tutorialHleper)
            {
                if (gridObjectGenerator.idCounter >= 999)
                    gridObjectGenerator.idCounter = -1;
                gridObjectGenerator.indexes[++gridObjectGenerator.idCounter] = 5;
                gridObjectGenerator.gridObjects[5].genFce(lineOut, gridObjectGenerator.idCounter, player.mainPos < inLine / 2 ? player.maxPos + 6 : player.minPos - 6);
                setHighliters(lineOut.Value, -1);
                steps = lineUp - 3;
            }
            if (stats.coloredPixels > tutorialHleper && steps > lineForObstacle)
            {
                stats.colPixelUpdater.GetComponent<Scaler>().timeUp = 0.15f;
                stats.colPixelUpdater.GetComponent<Scaler>().timeDown = 0.45f;
                stats.colPixelUpdater.GetComponent<Scaler>().startScale();
                stats.colPixelUpdater.enabled = true;
                subPart++;
                sendTutorialFlurry();
                tutorialChackersCheck[1].gameObject.SetActive(true);
                tutorialChackersCheck[1].GetComponent<Scaler>().startDir = 1;
                tutorialChackersCheck[1].GetComponent<Scaler>().startScale();
                audioPlay.playMissionSigned();
                tutorialDecs.GetComponent<TextUpdater>().change(Language.Get("TUTORIAL_1_3"), 0);
                tutorialHleper = stats.coloredPixels;
            }
        }
        else if (subPart == 3)
        {
            if (steps >= lineForObstacle && stats.coloredPixels == tutorialHleper)
            {
                if (gridObjectGenerator.idCounter >= 999)
                    gridObjectGenerator.idCounter = -1;
                gridObjectGenerator.indexes[++gridObjectGenerator.idCounter] = 12;
                gridObjectGenerator.gridObjects[12].genFce(lineOut, gridObjectGenerator.idCounter, player.mainPos < inLine / 2 ? player.maxPos + 15 : player.minPos - 15);
                // This shape is highlighted on the row after lineOut, and steps restarts 4 lower
                // than in the other stages.
                setHighliters(lineOut.Next.Value, -1);
                steps = lineUp - 7;
            }
            // Once this shape starts scoring, the counter's updateStep drops to 0.025; the
            // updateStep > 0.025 test makes sure this happens only once.
            if (stats.coloredPixels > tutorialHleper && steps > lineForObstacle - 6 && stats.colPixelUpdater.updateStep > 0.025f)
            {
                stats.colPixelUpdater.GetComponent<Scaler>().timeUp = 0.2875f;
                stats.colPixelUpdater.GetComponent<Scaler>().timeDown = 0.8625f;
                stats.colPixelUpdater.updateStep = 0.025f;
                stats.colPixelUpdater.GetComponent<Scaler>().startScale();
                stats.colPixelUpdater.enabled = true;
            }
            if (stats.coloredPixels > tutorialHleper && steps > lineForObstacle)
            {
                subPart++;
                sendTutorialFlurry();
                tutorialChackersCheck[1].gameObject.SetActive(true);
                tutorialChackersCheck[1].GetComponent<Scaler>().startDir = 1;
                tutorialChackersCheck[1].GetComponent<Scaler>().startScale();
                audioPlay.playMissionSigned();
                tutorialHleper = stats.coloredPixels;
                setHighliters(null, -1);
            }
        }
        else if (subPart >= 4)
        {
            part++;
            subPart = 0;
            steps = 0;
            changeDescBG();
        }
    }


    /// <summary>
    /// Slides the description panel out to the left. For stages below 4, the callback slides it
    /// back in with the next stage's text.
    /// </summary>
    private void changeDescBG()
    {
        descBG.baseXpos = 0;
        descBG.targetXpos = -715;
        descBG.offXpos = -714;
        descBG.callBack = null;
        descBG.reset();
        if (part < 4) descBG.callBack = initTutorialDecsBG;
        descBG.startDelay = 0.2f;
        descBG.start();
    }

    /// <summary>
    /// Slides the panel in and lays out one checker per step, spaced 46 units apart and centred:
    /// two checkers sit at -23 and 23, a single one at 0 (stage 2 uses one). The text comes from
    /// key TUTORIAL_&lt;part&gt;_1.
    /// </summary>
    private void initTutorialDecsBG()
    {
        descBG.baseXpos = 700;
        descBG.targetXpos = -25;
        descBG.offXpos = 0;
        descBG.callBack = null;
        descBG.reset();
        descBG.startDelay = 0;
        descBG.start();
        int usedHidebers = 2;
        if (part == 2) usedHidebers = 1;
        
        for (int i = 0; i < usedHidebers; i++)
        {
            tutorialChackersCheck[i].gameObject.SetActive(false);
            tutorialChackersUncheck[i].gameObject.SetActive(true);
            tutorialChackersUncheck[i].transform.localPosition = new Vector3(-46 * (usedHidebers - 1) / 2.0f + i * 46, -45, -0.1f);
        }
        for (int i = usedHidebers; i < tutorialChackersUncheck.Length; i++)
        {
            tutorialChackersUncheck[i].gameObject.SetActive(false);
        }
        tutorialDecs.text = Language.Get("TUTORIAL_" + part + "_1");
        tutorialDecs.setTextDirty();
        tutorialDecs.GetComponent<ColorBlick>().endBlickAndSetFirst();
        tutorialDecs.Commit();
    }

	/// <summary>
	/// Tutorial death: bursts particles, lifts the player 500 units and resets it to size 1 in the
	/// centre. It then sets afterPausenumShowed to -1 and afterPause to -0.35, so tutorialUpdate
	/// replays the fall through deathRutine.
	/// </summary>
	private void dieInTutorial()
    {
		for (int i = 0; i < diePixels && crashPool.Count > 0; i++)
        {
			CrashScript cs = crashPool.Pop();
			cs.startCrash(player.playerBox[0, 0].position.x, player.playerBox[0, 0].position.y, -4.0f, true, -1, true, 1, -1);
		}
        pause = false;
        boosing = false;
		afterPause = -0.35f;
		pauseMenu = true;

        afterPauseCounter.text = Language.Get("TUTORIAL_DIE");
        afterPausenumShowed = -1;
        
		player.hideCollumHighLighter();
		player.playerBox[0, 0].Translate(0f, 500, -8.5f - player.playerBox[0, 0].localPosition.z);
		player.changeSize(1);
		player.changePos(inLine / 2);
		player.resetTrail();
        audioPlay.playDeath();
    }

    /// <summary>
    /// Shows the death text from -0.25 to 1 second, at scale 1 until 0 and then shrinking to 0.
    /// From 0.65 seconds the player drops 800 units per second until it reaches baseYpos, at which
    /// point the tutorial resumes through setTutorialAliveBack.
    /// </summary>
    private void deathRutine()
    {
		afterPause += Time.deltaTime;
		if (afterPause >= -0.25f && afterPause <= 1)
        {	
			afterPauseCounter.gameObject.SetActive(true);
			float val = 1 - afterPause;
			if (afterPause < 0) val = 1;
			afterPauseCounter.scale = new Vector3(val, val, 1);
			afterPauseCounter.Commit();
		}
		else afterPauseCounter.gameObject.SetActive(false);
		
		
        if (afterPause >= 0.65f)
        {
            float moveDiff = player.playerBox[0, 0].localPosition.y - Time.deltaTime * 800;
            if (moveDiff < player.baseYpos)
            {
                moveDiff = player.baseYpos;
                pauseMenu = false;
                setTutorialAliveBack(10, string.Empty);
                afterPausenumShowed = 0;

            }
            player.playerBox[0, 0].Translate(0, moveDiff - player.playerBox[0, 0].localPosition.y, 0);
		}
    }

    public void skipTouched()
    {
        stats.dialog.initDialog(Language.Get("SKIP_TUTORIAL"), Language.Get("SKIP"), Language.Get("CONTINUE"), skipSucces, 0, string.Empty, skipFalse, 0, string.Empty, -101);
    }

    /// <summary>
    /// part 5 matches no stage, and the five added steps bring steps close to the finishing
    /// threshold in tutorialUpdate. Play resumes unless the ready screen is showing.
    /// </summary>
    void skipSucces(int num, string str)
    {
        steps += 5;
        part = 5;
        if (afterPausenumShowed != -2) pauseMenu = false;
    }

    /// <summary>
    /// Declining the skip restarts the 3-2-1 countdown if one was running.
    /// </summary>
    void skipFalse(int num, string str)
    {
        if (afterPausenumShowed >= 0)
        {
            pauseMenu = true;
            afterPausenumShowed = 3;
            afterPauseCounter.gameObject.SetActive(true);
            afterPauseCounter.text = afterPausenumShowed.ToString();
            afterPauseCounter.scale = new Vector3(3, 3, 1);
            afterPauseCounter.Commit();
            afterPause = 0;
        }
    }

    public void sendTutorialFlurry()
    {
    }

    /// <summary>
    /// Continuing from the tutorial pause runs the 3-2-1 countdown after stage 0, and resumes at
    /// once in stage 0.
    /// </summary>
    void yesTutorialDialog(int num, string s)
    {
        if (part > 0)
        {
            afterPause = 0;
            afterPausenumShowed = 3;
            afterPauseCounter.scale = new Vector3(3, 3, 1);
            afterPauseCounter.text = "3";
            afterPauseCounter.Commit();
            afterPauseCounter.gameObject.SetActive(true);
        }
        else
        {
            pauseMenu = false;
            pauseSprite.gameObject.SetActive(false);
            afterPauseCounter.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Quitting ends the tutorial and opens the main menu; waited = 90000 makes Update's dead
    /// branch skip the end-of-run menus.
    /// </summary>
    void noTutorialDialog(int num, string s)
    {
        pauseMenu = false;
        boosterBar.resetNum = 0;
        waited = 90000;
        alive = false;

        steps = 0;
        top.cb = null;
        top.settarget(0f, 500, 250);
        player.hideCollumHighLighter();
        allowStart = false;
        leftButton.gameObject.SetActive(false);
        rightButton.gameObject.SetActive(false);
        player.startVerticalAnim(stepSize * speedMult / (fallTime * 3), true);
        afterPauseCounter.gameObject.SetActive(false);
        setHighliters(null);
        menuManager.initMainmenu();
    }

    /// <summary>
    /// Tutorial frame. It handles the pause key, replays deaths or runs the countdown while
    /// pauseMenu is set, and calls the current stage. It then scrolls like a run, but with the step
    /// time stretched 1.5 times and without acceleration, slow-down or generated shapes.
    /// </summary>
    private void tutorialUpdate()
    {
        if (((Input.GetKey(KeyCode.Menu) && !lastMenu)) || (Input.GetKey(KeyCode.Escape) && !lastEsc))
        {
            // When a dialog is open, the key confirms it.
            if (stats.dialog.gameObject.activeSelf) stats.dialog.ok();
            else
            {
                pauseMenu = true;
                afterPauseCounter.gameObject.SetActive(false);
                afterPause = float.MinValue;
                stats.dialog.initDialog(Language.Get("PAUSE"), Language.Get("CONTINUE"), Language.Get("QUIT"), yesTutorialDialog, 0, string.Empty, noTutorialDialog, 0, string.Empty, -1);
            }
        }
        lastMenu = Input.GetKey(KeyCode.Menu);
        lastEsc = Input.GetKey(KeyCode.Escape);
        if (stats.dialog.gameObject.activeSelf) return;


        player.updateTrail();
        if (pauseMenu && !allowStart)
        {
            // Death replay: rows scroll at four steps per baseFallTime, and the landmarks move
            // directly, without player moves or new shapes.
            if (afterPausenumShowed == -1)
            {
                deathRutine();
                
                float deathDistance = 4 * stepSize * Time.deltaTime / baseFallTime;
                transformLine(0f, deathDistance, 0);
                while (player.playerLine.Value.yPos >= 0)
                {
                    removeFirstLine();
                    player.playerLine = player.playerLine.Next;
                    lineOut.Value.setObstacles();
					lineOut = lineOut.Next;
					halfMegabombLine = halfMegabombLine.Next;
                }
            }
            else
            {
                if (afterPause < 0) return;
                afterPause += Time.deltaTime;
                // Countdown: afterPausenumShowed drops by one every third of afterPauseTime, and
                // within each third the digit shrinks from scale 3 to 1. With afterPauseTime 1.5,
                // the digits change at 0.5 and 1.0 seconds and play resumes at 1.5.
                if ((4 - 3 * afterPause / afterPauseTime) <= afterPausenumShowed)
                {
                    afterPausenumShowed--;
                    afterPauseCounter.scale = new Vector3(3, 3, 1);
                    afterPauseCounter.text = afterPausenumShowed.ToString();
                    afterPauseCounter.Commit();
                }
                else
                {
                    float val1 = 3 - 2 * ((3 * afterPause / afterPauseTime) - (3 - afterPausenumShowed));
                    afterPauseCounter.scale = new Vector3(val1, val1, 1);
                    afterPauseCounter.Commit();
                }
                if (afterPause >= afterPauseTime)
                {
                    pauseMenu = false;
                    pauseSprite.gameObject.SetActive(false);
                    afterPauseCounter.gameObject.SetActive(false);
                }
            }
            return;
        }
        switch (part)
        {
            case 0: moveTutorialUpdate();
                break;
            case 1: paintTutorialUpdate();
                break;
            case 2: chrashTutorialUpdate();
                break;
            case 3: megapixelTutorialUpdate();
                break;
            case 4: coinTutorialUpdate();
                break;
        }

        if (pause) return;

        // Keeps the effective size at 1 or more, so the formula below never divides by zero.
        if (sizeNoAccel >= player.size) sizeNoAccel = player.size - 1;

        // With n = size - sizeNoAccel and B = baseFallTime, the step time is B/n + (1 -
        // 1/n)*B/(n*sizeAccelerate). For B = 0.1, n = 4 and a factor of 1, that is 0.025 + 0.01875
        // = 0.04375 seconds before the 1.5 factor, so larger sizes fall faster.
        float time = (1.0f / ((player.size) - sizeNoAccel)) * baseFallTime + (1 - (1.0f / ((player.size) - sizeNoAccel))) * baseFallTime / (((player.size) - sizeNoAccel) * sizeAccelerate);
        time *= 1.5f;
        if (time < minFallTime) time = minFallTime;

        // Speed trails appear only below 0.016 seconds per step, and the faster the fall, the
        // fewer trails must stay pooled. At 0.008 one spawns while more than 19.87 remain; near 0,
        // while more than 1.37 remain.
        if (time < 0.016f && speedTrailPool.Count > 38f - ((0.99f - time / 0.016f) * 37f))
        {
            SpeedTralAnim anim = speedTrailPool.Pop();
            anim.startLive(UnityEngine.Random.Range(10f, cam.ScaledResolution.x - 10f), UnityEngine.Random.Range(-550f, cam.ScaledResolution.y - 650f));
        }

        float distance = Mathf.Round(stepSize * (Time.deltaTime / time));
        transformLine(0, distance, 0);
        updateStrikes();

        int tutStep = 0;
        // One pass for each grid step the player row has crossed; lineOut's pending shape gets its
        // sprites just before lineOut moves on.
        while (player.playerLine.Value.yPos >= 0)
        {
            tutStep++;
            steps++;
            player.move(0, 1);
            removeFirstLine();
            lineOut.Value.setObstacles();
			lineOut = lineOut.Next;
			halfMegabombLine = halfMegabombLine.Next;
        }

        // Finishing block, run once. It turns the tutorial into the ready screen with the first
        // mission and the go button, and sets allowStart so startPlay can run.
        if (steps > 5 && !allowStart && part >= 4)
        {
            skipButton.SetActive(false);
            stats.colPixelUpdater.GetComponent<Scaler>().enabled = false;
            stats.colPixelUpdater.transform.localScale = Vector3.one;
            tutorialCollumLeft.gameObject.SetActive(false);
            tutorialCollumRight.gameObject.SetActive(false);
            allowStart = true;
            player.hideCollumHighLighter();
            player.playerBox[0, 0].Translate(0f, 0f, -8.5f - player.playerBox[0, 0].position.z);
            player.startVerticalAnim(stepSize * speedMult / (fallTime * 3), true);
            // -0.2 delays the fade-in that the allowStart branch runs under afterPausenumShowed
            // -2.
            afterPause = -0.2f;
            pauseMenu = true;
            afterPauseCounter.gameObject.SetActive(true);
            afterPauseCounter.text = Language.Get("YOU_ARE_READY");
            afterPauseCounter.scale = Vector3.one;
            afterPauseCounter.font = stats.dialog.font2;
            afterPauseCounter.color = new Color(1, 1, 1, 0);
            afterPauseCounter.Commit();
            afterPauseCounter.transform.Translate(0, 350, 0);
            afterPausenumShowed = -2;
            menuManager.waitText.text = (stats.missionManager.mission[1] == null) ? "FIRST_MISSION" : "YOUR_MISSION";
            menuManager.waitText.color = new Color(1, 1, 1, 0);
            menuManager.waitText.Commit();
            menuManager.waitText.gameObject.SetActive(true);
            pauseSprite.gameObject.SetActive(true);
            pauseSprite.GetComponent<tk2dSprite>().color = new Color(0, 0, 0, 0);
            Mission m = stats.missionManager.mission[0];
            missionDescription.text = m.getDescription();
            missionDescription.Commit();
            missionReward.text = m.getReward().ToString();
            missionReward.Commit();
            missionIco.spriteId = m.getSpriteId();
            missionIco.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
            missionBG.transform.localPosition = new Vector3(0, cam.ScaledResolution.y / 2 - 90, -9);
            missionBG.offXpos = -80;
            missionBG.speedIn = 1200;
            missionBG.speedOut = 200;
            missionBG.startDelay = 0.5f;
            missionBG.delayIn = 0.05f;
            missionBG.reset();
            missionBG.start();
            missionBG.allowDeactive = false;
            stats.missionManager.actualizeMissionTexts(-1, true);
            // Extra missions are stacked 80 units apart under the panel, and the panel and wait
            // text rise 40 units per extra mission; afterTutorialCallback lowers the wait text by
            // the same amount.
            for (int i = 1; i < stats.missionManager.mission.Length; i++)
            {
                if (stats.missionManager.mission[i] != null)
                {
                    stats.missionManager.missionHolder[i].bg.transform.parent = missionBG.transform;
                    stats.missionManager.missionHolder[i].bg.gameObject.SetActive(true);
                    stats.missionManager.missionHolder[i].bg.transform.localPosition = new Vector3(0, -80 * i, 0);
                    stats.missionManager.missionHolder[i].skipButton.gameObject.SetActive(false);
                    missionBG.transform.Translate(0, 40, 0);
                    menuManager.waitText.transform.Translate(0, 40, 0);
                }
            }
            goButton.gameObject.SetActive(true);
            goButton.allowDeactive = false;
            goButton.baseXpos = -900;
            goButton.targetXpos = 10;
            goButton.offXpos = 0;
            goButton.startDelay = 0.9f;
            goButton.reset();
            goButton.start();
            top.settarget(0f, 500, 250);
        }
        if (allowStart)
        {
            player.updateMove();

            // Ready-screen fade: alpha grows from 0 to 1 over afterPauseTime, and the dark overlay
            // stops at an alpha of 0.5686.
            if (pauseMenu && afterPausenumShowed == -2)
            {
                afterPause += Time.deltaTime;
                if (afterPause >= 0)
                {
                    float alpha = afterPause / afterPauseTime;
                    if (afterPause >= afterPauseTime)
                    {
                        alpha = 1;
                        pauseMenu = false;
                    }
                    pauseSprite.GetComponent<tk2dSprite>().color = new Color(0, 0, 0, alpha * 0.5686275f);
                    afterPauseCounter.color = new Color(1, 1, 1, alpha);
                    afterPauseCounter.Commit();
                    menuManager.waitText.color = new Color(1, 1, 1, alpha);
                    menuManager.waitText.Commit();
                }
            }
            else if (player.complete)
            {
                // Once the player's exit move is complete, the tutorial is marked done; with alive
                // false, Update's dead branch takes over on the next frame.
                afterPausenumShowed = 0;
                alive = false;
                stats.showTutorial = true;
                player.playerBox[0, 0].Translate(0f, 0f, 30f - player.playerBox[0, 0].position.z);
            }
        }
    }

    /// <summary>
    /// Runs once the mission panel has slid out after the tutorial. It restores the panel's normal
    /// slide settings, hands the missions back, and undoes the 40 unit rises of the wait text.
    /// </summary>
    public void afterTutorialCallback()
    {
        missionBG.baseXpos = -750;
        missionBG.targetXpos = -70;
        missionBG.offXpos = 750;
        missionBG.speedIn = 1500;
        missionBG.speedOut = 1500;
        missionBG.delayIn = 2;
        missionBG.callBack = null;
        missionBG.allowDeactive = true;
        missionBG.transform.localPosition = new Vector3(-750, 130, -9);
        missionBG.reset();

        menuManager.menuHolder.putBackMissions();

        for (int i = 1; i < stats.missionManager.mission.Length; i++)
        {
            if (stats.missionManager.mission[i] != null)
            {
                menuManager.waitText.transform.Translate(0, -40, 0);
            }
        }
    }

    /// <summary>
    /// Hides the ready screen, undoes the tutorial font, text offset and camera shift, and starts a
    /// run at size 3 while tutorial missions remain, otherwise at size 1.
    /// </summary>
    public void startAfterTutorial()
    {
        afterPauseCounter.color = Color.white;
        afterPauseCounter.font = stats.dialog.font3;
        afterPauseCounter.Commit();
        afterPauseCounter.transform.Translate(0, -350, 0);
        afterPauseCounter.gameObject.SetActive(false);
        pauseSprite.GetComponent<tk2dSprite>().color = new Color(0, 0, 0, 0.5686275f);
        pauseSprite.gameObject.SetActive(false);
        menuManager.waitText.text = "PURCHASE_PROCESSING";
        menuManager.waitText.Commit();
        menuManager.waitText.gameObject.SetActive(false);
        missionBG.offXpos = 1250;
        missionBG.baseXpos = missionBG.transform.localPosition.x;
        missionBG.targetXpos = 1200;
        missionBG.speedIn = 1500;
        missionBG.speedOut = 1500;
        missionBG.startDelay = 0;
        missionBG.delayIn = 0;
        missionBG.start();
        missionBG.callBack = afterTutorialCallback;
        goButton.allowDeactive = false;
        goButton.baseXpos = goButton.transform.localPosition.x;
        goButton.targetXpos = 1500;
        goButton.offXpos = 1490;
        goButton.startDelay = 0;
        goButton.start();
        goButton.allowDeactive = true;

        if (cam.ScaledResolution.y == 960)
        {
            cam.transform.Translate(0, -5 * stepSize, 0);
        }

        startPlay(stats.missionManager.tutorialMissionGenerated <= MissionManager.missionOrderTutorial.Length ? 3 : 1);
    }

    /// <summary>
    /// Megapixel pause timeline: after 1.5 seconds the size gain is applied once (boosing guards
    /// it), at 1.8 seconds the sound plays once, and at 2 seconds play resumes. The colour timers
    /// of waiting cells are advanced every frame, since nothing scrolls.
    /// </summary>
    private void megapixelStartRutine()
    {
        pauseTime += Time.deltaTime;
		if (pauseTime > 1.5f && boosing) {
            int oldsize = player.size;
			// The gain is megapixelSize, plus 4 when the bar had been reset and the megapixel
			// upgrade is 5 or higher: size 2 with a megapixelSize of 16 becomes 18 or 22.
			if (boosterBar.resetNum != 0 && gridObjectGenerator.allowedBonuses[1] >= 5)
				player.changeSize(player.size + PlayerClass.megapixelSize + 4);
			else 
				player.changeSize(player.size + PlayerClass.megapixelSize);

			if (boosterBar.resetNum != 0 && gridObjectGenerator.allowedBonuses[1] >= 7)
				sizeNoAccel += 3;
            // The hipster hat exempts a quarter of the gain from acceleration, so a gain of 16
            // adds 4 to sizeNoAccel.
            if (stats.hats.equiped == (int)Hats.statuses.hipsterPixel) sizeNoAccel += (player.size - oldsize) / 4;

			boosing = false;
			boosterBar.addPixels(-1);
			if (stats.hats.equiped == (int)Hats.statuses.oldStyled) boosterBar.max = 9000;
            else
            {
                boosterBar.max = distToRevive + (stats.megaPixelsInRun - stats.instantMegaPixelInRun) * 25;
                if (stats.hats.equiped == (int)Hats.statuses.duoPixel)
                {
                    boosterBar.max = Mathf.RoundToInt(boosterBar.max * 1.5f);
                }
            }
		}
        if (pauseTime >= 1.8 && sound)
        {
            audioPlay.playMegapixelPlay();
            sound = false;
        }

		if (pauseTime >= 2) {
			pause = false;
			player.showCollumHighLighter();
			// If the pause menu is open as well, the pause sprite stays and the player is moved 8
			// back in z instead.
			if (!pauseMenu) pauseSprite.gameObject.SetActive (false);
			else player.playerBox[0, 0].Translate(0, 0, 8);
			boosterBar.lastBoost = 0;
		}
		
		updateGridDataForColor();
    }

    /// <summary>
    /// Enters the megapixel pause. pause makes Update call megapixelStartRutine every frame,
    /// pauseTime restarts, and the player is moved 30 units toward negative z.
    /// </summary>
    private void megapixelStartEvent()
    {
		pause = true;
		sound = true;
        player.startBoosting();
		pauseTime = 0;
		pauseSprite.gameObject.SetActive (true);
		player.hideCollumHighLighter();
		player.playerBox[0, 0].Translate(0, 0, -30);
		leftArrow.start();
		rightArrow.start();
		stats.megaPixelStart();
		if (missionBG.gameObject.activeSelf)
        {
			// A mission panel that is still left of -80 is marked unseen before it is reset.
			if (missionBG.transform.localPosition.x < -80) stats.missionManager.unSee();
			missionBG.reset();
		}

        audioPlay.playMegapixel();
	}

    /// <summary>
    /// Searches the leaderboard from the entry just above the player's toward the top, for the
    /// nearest score above the current one, and shows how much is missing: 150 against 120 shows
    /// 30. Names are upper-cased with # and ^ doubled, and followed by a space when short (under 15
    /// characters in French, 25 otherwise) or by a line break. With fewer than two entries, or no
    /// higher score, the text is hidden.
    /// </summary>
    public void tryToshowReviveTobeatText()
    {
        FacebookLeaderboards fbl = stats.leaderbordsBG.GetComponent<FacebookLeaderboards>();
        if (fbl.data.Count > 1)
        {
            for (int i = fbl.meIndex - 1; i >= 0 && i < fbl.data.Count; i--)
            {
                if (fbl.data[i].score > stats.coloredPixels)
                {
                    reviveToBeatText.text = string.Format(Language.Get("REVIVE_BEAT"), fbl.data[i].score - stats.coloredPixels, fbl.data[i].name.ToUpper().Replace("#", "##").Replace("^", "^^"), fbl.data[i].name.Length < (Language.CurrentLanguage() == LanguageCode.FR ? 15 : 25) ? " " : "\n");
                    reviveToBeatText.setTextDirty();
                    reviveToBeatText.Commit();
                    reviveToBeatText.gameObject.SetActive(true);
                    reviveToBeatText.GetComponent<TransformXMove>().reset();
                    reviveToBeatText.GetComponent<TransformXMove>().start();
                    return;
                }
            }
        }
        reviveToBeatText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Per-frame dispatcher with four paths: the tutorial, the revive sequence, a live run
    /// (blocking animations, countdown, scrolling, bonuses, spawning, death and missions), and the
    /// dead state that scrolls out and opens the end menus. Early returns mean only one blocking
    /// animation runs per frame, and scrolling waits for it.
    /// </summary>
    private void Update()
    {
        if (alive && !stats.showTutorial)
        {
            tutorialUpdate();
            return;
        }
        // Revive flow: reviveStartTime counts up from 0 at death.
        if (reviveShow)
        {
            reviveStartTime += Time.deltaTime;
            // reviveGo sets pauseMenu. 0.25 seconds later the player comes back at megapixel size,
            // with a READY text whose scale shrinks as afterPause runs from 0.55 to
            // afterPauseTime.
            if (pauseMenu)
            {
                if (reviveStartTime > 0.25)
                {
                    reviveStartTime = float.MinValue;
                    player.changeSize(PlayerClass.megapixelSize);
                    if (stats.hats.equiped == (int)Hats.statuses.hipsterPixel) sizeNoAccel = PlayerClass.megapixelSize / 2;
                    reviveShow = false;
                    reviveDialog.gameObject.SetActive(false);
                    reviveCost *= 3;
                    pauseButton.gameObject.SetActive(true);
                    player.playerBox[0, 0].gameObject.SetActive(true);
                    afterPausenumShowed = -100;
                    pauseSprite.gameObject.SetActive(true);
                    afterPauseCounter.text = Language.Get("READY");
                    afterPause = 0.55f;
                    // With afterPauseTime 1.5, the scale goes from about 1.63 at 0.55 seconds to
                    // about 0.13 at 1.5.
                    float val1 = 2.5f - 1.5f * (afterPause / (afterPauseTime - 0.55f));
                    afterPauseCounter.scale = new Vector3(val1, val1, 1);
                    afterPauseCounter.Commit();
                    afterPauseCounter.gameObject.SetActive(true);
                }
            }
            else
            {
                // After 0.4 seconds the dialog opens. Setting reviveStartTime to float.MinValue
                // then sends later frames to the fade branch, because adding frame times keeps it
                // far below -1.
                if (reviveStartTime > 0.4)
                {
                    reviveDialog.offset.x = 0;
                    reviveDialog.gameObject.SetActive(true);
                    reviveBG.color = new Color(0, 0, 0, 0);
                    reviveStartTime = float.MinValue;
                    // Revives left is 3 (4 with the translucent hat) minus those already offered;
                    // the singular text is used when exactly one remains.
                    revivesLeftText.text = string.Format(Language.Get(reviveCount == ((stats.hats.equiped == (int)Hats.statuses.translucentPixel) ? 3 : 2) ? "REVIVE_LEFT" : "REVIVES_LEFT"), (((stats.hats.equiped == (int)Hats.statuses.translucentPixel) ? 4 : 3) - reviveCount));
                    revivesLeftText.Commit();
                    reviveCount++;
                    menuManager.menuHolder.reviveDisplay(false);
                    tryToshowReviveTobeatText();
                }
                else if (reviveStartTime <= -1)
                {
                    // The dialog background fades to an alpha of 0.568 over 1.2 seconds (0.284 at
                    // 0.6); then reviveFadeTime becomes float.MinValue, which stops the fade.
                    if (reviveFadeTime < 1.2f && reviveFadeTime >= 0)
                    {
                        Color tmpColor = reviveBG.color;
                        tmpColor.a = (reviveFadeTime / 1.2f) * 0.568f;
                        reviveBG.color = tmpColor;
                    }
                    else
                    {
                        if (reviveFadeTime > 0)
                        {
                            Color finalFade = reviveBG.color;
                            finalFade.a = 0.568f;
                            reviveBG.color = finalFade;
                        }
                        reviveFadeTime = float.MinValue;
                    }
                    reviveFadeTime += Time.deltaTime;

                    // Escape backs out of the token shop that reviveGo opened.
                    if (Input.GetKey(KeyCode.Escape) && !lastEsc && alive && reviveShow && menuManager.activeMenu == MenuManager.menus.megaToken) { menuManager.initPrevMenu(); }
                    lastEsc = Input.GetKey(KeyCode.Escape);
                }
            }
        }
        else
        {
            // Megagem pickup sound: bonusGain queues two plays, 0.15 seconds apart.
            if (megagemToPlay > 0)
            {
                megagemTime -= Time.deltaTime;
                if (megagemTime < 0)
                {
                    megagemTime = 0.15f;
                    megagemToPlay--;
                    stats.audioPlay.coinGained();
                }
            }
            if (alive)
            {
                if (!player.complete) player.updateMove();

                player.updateTrail();
                if (Input.GetKey(KeyCode.Menu) && !lastMenu || Input.GetKey(KeyCode.Escape) && !lastEsc)
                {
                    if (menuManager.activeMenu == MenuManager.menus.none) pauseGame();
                    else unpauseGame();
                }
                lastMenu = Input.GetKey(KeyCode.Menu);
                lastEsc = Input.GetKey(KeyCode.Escape);
                if (!pauseMenu)
                {
                    stats.playTime += Time.deltaTime;
					stats.playAllTime += Time.deltaTime;
                    speedUpTime -= Time.deltaTime;
                }

                // The blocking animations follow in priority order, and each returns before
                // scrolling.
                if (pause)
                {
                    megapixelStartRutine();
                    return;
                }
                // Destroyer start: the shield shrinks from scale 50 at 75 per second until it
                // matches the player size, which takes about 0.64 seconds for size 2.
                if (destroyerPause)
                {
                    Vector3 tmpScale = player.destroyerBG.localScale;
                    float xScale = tmpScale.x;
                    xScale -= 75 * Time.deltaTime;
                    if (xScale <= player.size)
                    {
                        xScale = player.size;
                        destroyerPause = false;
                    }
                    tmpScale.y = tmpScale.x = xScale;
                    player.destroyerBG.localScale = tmpScale;
                    return;
                }
                if (coinmagnetCircle.startAnim) return;
                // Aura start: phase 1 grows by 8 per second while spinning, up to 2.5, about 0.3
                // seconds from 0.1; phase 2 shrinks by 1.5 per second back to 1, one second.
                if (auraStepPause > 0)
                {
                    Vector3 tmp = player.auraBG.transform.localScale;
                    if (auraStepPause == 1)
                    {
                        tmp += new Vector3(Time.deltaTime * 8, Time.deltaTime * 8, 0);
                        player.auraBG.transform.Rotate(0, 0, -Time.deltaTime * 600);
                        if (tmp.x > 2.5f)
                        {
                            tmp = new Vector3(2.5f, 2.5f, 1f);
                            player.auraBG.transform.rotation = Quaternion.identity;
						    auraStepPause = 2;
                        }
                    }
                    else
                    {
                        tmp -= new Vector3(Time.deltaTime * 1.5f, Time.deltaTime * 1.5f, 0);
                        player.auraBG.transform.Rotate(0, 0, -Time.deltaTime * 640);
                        if (tmp.x <= 1)
                        {
                            tmp = Vector3.one;
						    auraStepPause = 0;
						    player.auraBG.transform.rotation = Quaternion.identity;
                        }
                    }
                    player.auraBG.transform.localScale = tmp;
					return;
				}
				// Striker start: the guns shrink from scale 17 by 16 per second down to 1, about
				// one second. Meanwhile they move back along gunDir per second and spin 720
				// degrees per second, roughly undoing the gunDir offset that bonusGain added.
				if (strikerStartAnim)
                {
					float val = Time.deltaTime * 16;
					Vector3 diff = new Vector3(val, val, 0);
					player.guns[0].localScale -= diff;
					if (player.guns[0].localScale.x <= 1)
                    {
						player.guns[0].localScale = Vector3.one;
						player.guns[1].localScale = Vector3.one;
						player.guns[0].rotation = Quaternion.identity;
						player.guns[1].rotation = Quaternion.identity;
						player.changeGunSize(player.size);
                        // Putting lastStriek just over delayBetweenStrike in the past lets the
                        // first shot fire on the next frame.
                        lastStriek = stats.playTime - delayBetweenStrike - 0.01f;
						strikerStartAnim = false;
					}
					else
                    {
						player.guns[1].localScale -= diff;
						player.guns[0].Translate(-gunDir[0] * Time.deltaTime, Space.World);
						player.guns[1].Translate(-gunDir[1] * Time.deltaTime, Space.World);

						player.guns[0].Rotate(0f, 0f, val * 45);
						player.guns[1].Rotate(0f, 0f, -val * 45);
					}
					return;
				}

                // Resume countdown. The marker -100, being below -10, only scales the READY text
                // instead of counting digits.
                if (pauseMenu)
                {
                    if (afterPause < 0) return;
                    afterPause += Time.deltaTime;
                    if (afterPausenumShowed < -10)
                    {
                        float val1 = 2.5f - 1.5f * (afterPause / (afterPauseTime - 0.55f));
                        afterPauseCounter.scale = new Vector3(val1, val1, 1);
                        afterPauseCounter.Commit();
                    }
                    else if ((4 - 3 * afterPause / afterPauseTime) <= afterPausenumShowed) 
                    {
                        afterPausenumShowed--;
                        afterPauseCounter.scale = new Vector3(3, 3, 1);
                        afterPauseCounter.text = afterPausenumShowed.ToString();
                        afterPauseCounter.Commit();
                    }
                    else 
                    {
                        float val1 = 3 - 2 * ((3 * afterPause / afterPauseTime) - (3 - afterPausenumShowed));
                        afterPauseCounter.scale = new Vector3(val1, val1, 1);
                        afterPauseCounter.Commit();
                    }
                    if (afterPause >= afterPauseTime)
                    {
                        pauseMenu = false;
                        pauseSprite.gameObject.SetActive(false);
                        afterPauseCounter.gameObject.SetActive(false);
                    }

                    return;
                }

                // The same step-time formula as in the tutorial, with whitePixelSize counted as
                // size, then divided by accelerate; baseFallTime 0.1 at size 1 gives 0.1 seconds.
                float time = (1.0f / ((player.size + player.whitePixelSize) - sizeNoAccel)) * baseFallTime + (1 - (1.0f / ((player.size + player.whitePixelSize) - sizeNoAccel))) * baseFallTime / (((player.size + player.whitePixelSize) - sizeNoAccel) * sizeAccelerate);
                time /= accelerate;

                // The default pixel hat slows the first 1250 steps: the time is multiplied by 1.5
                // at step 0, by 1.25 at step 500, and by about 1.125 at step 1249.
                if (stats.fallSteps < 1250 && stats.hats.equiped == (int)Hats.statuses.defaultPixel)
                {
                    float hatMod = 1.0f - stats.fallSteps * 0.001f;
                    time *= ((0.5f * hatMod) + 1);
                }

                if (speedUpTime > 0)
                {
                    time *= speedUp;
                }

                // After slowDownTime runs out, slowDownValue drains at 1 per second while the
                // overlays fade by 0.7 alpha per second, each deeper overlay 0.125 fainter. A
                // sound plays as each overlay becomes invisible.
                slowDownTime -= Time.deltaTime;
                if (slowDownTime < 0 && slowDownValue > 0)
                {
                    slowDownValue -= 1 * Time.deltaTime;
                    float clearVal = (slowDownBG[0].color.a - Time.deltaTime * 0.7f) / 0.7f;
                    if (clearVal < 0) clearVal = 0;
                    Color target = ColorManager.whiteFullTransparent;
                    for (int i = 0; i < slowDownBG.Length; i++)
                    {
                        target.a = clearVal * 0.7f - (i * 0.125f);
                        if (slowDownBG[i].color.a > 0 && target.a <= 0) audioPlay.playDestroyerFinishing();
                        slowDownBG[i].color = target;
                    }
                }

                // While slow-down is active, the step time is stretched by slowDownValue times the
                // fill level: 0.7 at full fill makes steps 1.7 times longer. stats.tmpTime, which
                // drives the hipster timer, then advances at 1/1.7 speed.
                if (slowDownValue > 0)
                {
                    float fillVal = 1;
                    // The fade-in runs only while the value is still untouched, at 0.7 alpha per
                    // second, so it takes about a second to reach full.
                    if (slowDownBG[0].color.a < 0.7f && slowDownValue == slowDownBase)
                    {
                        fillVal = (slowDownBG[0].color.a + Time.deltaTime * 0.7f) / 0.7f;
                        if (fillVal > 1) fillVal = 1;
                        Color target = ColorManager.whiteFullTransparent;
                        for (int i = 0; i < slowDownBG.Length; i++)
                        {
                            target.a = fillVal * (0.7f - (i * 0.125f));
                            slowDownBG[i].color = target;
                        }
                    }
                    float a = (slowDownValue * fillVal);
                    time = time + time * a;
                    stats.tmpTime += Time.deltaTime / (1 + a);
                }
                else
                {
                    slowDownBG[0].gameObject.SetActive(false);
                    stats.tmpTime += Time.deltaTime;
                }

                coinMagnetTime -= Time.deltaTime;
                if (coinMagnetTime <= 0)
                {
                    coinmagnetCircle.gameObject.SetActive(false);
                }
                else
                {
                    // Last second of the magnet: a toggle every 0.125 seconds, eight in all, black
                    // with a sound on even counts and white on odd counts.
                    if (coinMagnetTime < 0.125f * coinMagnetBlick)
                    {
                        if (coinMagnetBlick % 2 == 0)
                        {
                            audioPlay.playDestroyerFinishing();
                            coinmagnetCircle.baseColor = Color.black;
                        }
                        else coinmagnetCircle.baseColor = Color.white;
                        coinMagnetBlick--;
                    }

                    player.checkCoinMagnet();
                }

				if (time < minFallTime) time = minFallTime;

                // Speed trails, with the same pool threshold as in the tutorial.
                if (time < 0.016f && speedTrailPool.Count > 38f - ((0.99f - time / 0.016f) * 37f))
                {
                    SpeedTralAnim anim = speedTrailPool.Pop();
                    anim.startLive(UnityEngine.Random.Range(10f, cam.ScaledResolution.x - 10f), UnityEngine.Random.Range(-550f, cam.ScaledResolution.y - 650f));
                }

                // Destroyer: destryerTime is set to 1 on pickup and only counts down within 50
                // steps of the end, so the shield starts blinking when that window opens. Sounds
                // play at 0.75, 0.5 and 0.25. After the third sound, once past destroyerHideSteps,
                // the effect ends, and destroyerPlay 10 stops further sounds.
                if (player.isDestroyer)
                {
                    if (destroyerHideSteps - 50 < stats.fallSteps) destryerTime -= Time.deltaTime;
                    if (destryerTime < 1 && !player.destroyerBGBlick.started)
                    {
                        player.destroyerBGBlick.startBlick();
                        audioPlay.playDestroyerFinishing();
                    }
                    if (destroyerHideSteps < stats.fallSteps && destroyerPlay >= 3)
                    {
                        player.isDestroyer = false;
                        player.destroyerBGBlick.stopBlick();
                        player.destroyerBG.gameObject.SetActive(false);
						destroyerPlay = 10;
						if (gridObjectGenerator.allowedBonuses[2] >= 7) player.changeSize(player.size + 5);
                    }
					if (destryerTime < 0.75f - destroyerPlay * 0.25f)
                    {
                        audioPlay.playDestroyerFinishing();
                        destroyerPlay++;
                    }
                }

                // Input is ignored for the first five fall steps.
                if (stats.fallSteps > 5) processInput();
                // The distance is rounded to whole units: stepSize 10, a 0.0167 second frame and
                // 0.04375 seconds per step give 3.8, so 4 units.
                float distance = Mathf.Round(stepSize * (Time.deltaTime / time));

                transformLine(0f, distance, 0);
                updateStrikes();
                int curentStep = 0;
                auraTime -= Time.deltaTime;
                // For each grid step the player row crossed, the player moves one row down, the
                // top row is recycled, lineOut's pending shape gets sprites, the landmarks move
                // on, and a new shape may be generated.
                while (player.playerLine.Value.yPos >= 0)
                {
                    curentStep++;
					steps++;
                    player.move(0, 1);
                    removeFirstLine();
                    lineOut.Value.setObstacles();
					lineOut = lineOut.Next;
					halfMegabombLine = halfMegabombLine.Next;
					generateObstacle();
				}
                player.updateAuraAndGuns();

                // strikerTime is a distance budget reduced by scrolled units, not seconds. With
                // under 500 left, a warning sound plays every 0.25 seconds and the player's alpha
                // follows |(strikerSound + 0.125)*8|, going from 1 to 0 to 1 each cycle. The loop
                // keeps running after the budget is spent until four sounds have played.
                if (strikerTime > 0 || strikerSoundPlayed < 4)
                {
                    strikerTime -= distance;
                    if (strikerTime < 500)
                    {
                        strikerSound += Time.deltaTime;
                        if (strikerSound > 0)
                        {
                            audioPlay.playDestroyerFinishing();
                            strikerSound -= 0.25f;
                            strikerSoundPlayed++;
                        }
                        float alphaVal = Mathf.Abs((strikerSound + 0.125f) * 8);
                        player.changeAlpha(alphaVal);
                    }
                    if (stats.playTime - lastStriek > delayBetweenStrike)
                    {
                        audioPlay.playStrike();
                        // From upgrade 5, shots alternate between the edge columns, and lastStriek
                        // advances in 0.1 second steps, so the next shot can come within about 0.1
                        // seconds. Upgrade 9 adds side strikes along the player row.
                        if (gridObjectGenerator.allowedBonuses[3] >= 5)
                        {
                            while (lastStriek < stats.playTime - delayBetweenStrike) lastStriek += 0.1f;
                            striked++;
                            if (strikePool.Count > 0)
                            {
                                Strike tmp = strikePool.Pop();
                                tmp.line = player.playerLine;
                                tmp.projectile.gameObject.SetActive(true);
                                if (striked % 2 == 0)
                                {
                                    tmp.collum = player.minPos;
                                    tmp.projectile.position = player.playerBox[0, 0].position; 
                                    // Left shots start 2 + 10*(size/2) units left of the player
                                    // sprite and right shots 2 + 10*((size-1)/2) units right,
                                    // using integer division: size 4 gives 22 and 12.
                                    tmp.projectile.Translate(-2f - 10 * (player.size / 2), 0f, 0);
                                }
                                else
                                {
                                    tmp.collum = player.maxPos;
                                    tmp.projectile.position = player.playerBox[0, 0].position; 
                                    tmp.projectile.Translate(2f + 10 * ((player.size - 1) / 2), 0f, 0);
                                }
                                strikes.AddLast(tmp);
                            }
                            if (sideStrikePool.Count > 0 && gridObjectGenerator.allowedBonuses[3] >= 9)
                            {
                                SideStrike tmp = sideStrikePool.Pop();
                                tmp.line = player.playerLine;
                                tmp.projectile.gameObject.SetActive(true);
                                if (striked % 2 == 0)
                                {
                                    tmp.collumn = player.minPos;
                                    tmp.projectile.position = Vector3.zero; 
                                    // Because of the 90 degree rotation, this places the
                                    // projectile at world x = posX - 10 (posX + 10 on the right)
                                    // and at the row's height.
                                    tmp.projectile.Translate(tmp.line.Value.yPos, 10 - GridData.posX[player.minPos], 0);
                                    tmp.dir = 1;
                                }
                                else
                                {
                                    tmp.collumn = player.maxPos;
                                    tmp.projectile.position = Vector3.zero;
                                    tmp.projectile.Translate(tmp.line.Value.yPos, -10 - GridData.posX[player.maxPos], 0);
                                    tmp.dir = -1;
                                }
                                sideStrikes.AddLast(tmp);
                            }
                        }
                        else
						{
                            // Base striker: one shot from the centre column. lastStriek advances
                            // in whole delays, so intervals that were missed are skipped rather
                            // than fired.
                            if (strikePool.Count > 0)
                            {
                                striked++;
                                while (lastStriek < stats.playTime - delayBetweenStrike) lastStriek += delayBetweenStrike;
                                Strike tmp = strikePool.Pop();
                                tmp.line = player.playerLine;
                                tmp.collum = player.mainPos;
                                tmp.projectile.gameObject.SetActive(true);
                                tmp.projectile.position = player.playerBox[0, 0].position;
                                strikes.AddLast(tmp);
                            }
						}
                    }
                }
                
                // Each milestone from stats.addSteps raises accelerate by 0.05, or by 0.07 for the
                // pen shooter, and by 0.04 for old styled or for ninja past linesToMeter*1000
                // steps. Ten milestones at 0.05 make steps 1.5 times faster.
                if (stats.addSteps(curentStep, !boosterBar.allowAdd))
                {
                    if (stats.hats.equiped == (int)Hats.statuses.penShooter) accelerate += 0.07f;
                    else if (stats.hats.equiped == (int)Hats.statuses.oldStyled) accelerate += 0.04f;
                    else if (stats.hats.equiped == (int)Hats.statuses.ninjaPixel && stats.fallSteps > stats.linesToMeter * 1000) accelerate += 0.04f;
                    else accelerate += 0.05f;
                }

                // Hipster hat: each hipsterMainTime of slow-down-adjusted time costs one size
                // unit, and the surplus time carries over.
                if (stats.hats.equiped == (int)Hats.statuses.hipsterPixel)
                {
                    if (stats.tmpTime >= hipsterMainTime)
                    {
                        stats.tmpTime -= hipsterMainTime;
                        player.changeSize(player.size - 1);
                        audioPlay.playHipster();
                    }
                    hipsterCountDown.text = (hipsterMainTime - stats.tmpTime).ToString("#0");
                    hipsterCountDown.nonRecomputeCommit();
                }

                if (player.size <= sizeNoAccel) sizeNoAccel = player.size - 1;
                // Death. A revive is offered if none is already showing, the cost rule allows it
                // (under 10, or under 28 with the translucent hat), the run reached distToRevive
                // times linesToMeter steps, and ReviveMission.nextDifficult is positive. Otherwise
                // the run ends, and waited restarts the dead-state timer.
                if (player.size < 1)
                {
                    sizeNoAccel = 0;
                    stats.missionManager.sendAllmissions(4, stats.fallSteps / stats.linesToMeter);
                    if (!reviveShow 
                        && (reviveCost < 10 || (stats.hats.equiped == (int)Hats.statuses.translucentPixel && reviveCost < 28)) 
                        && stats.fallSteps >= distToRevive * stats.linesToMeter 
                        && ReviveMission.nextDifficult > 0)
                    {
                        reviveStartTime = 0;
                        reviveShow = true;
                        stats.infoTxt.clear();
                        tokensInDialog.text = stats.megaTokens.ToString();
                        tokensInDialog.Commit();
                        reviveCostTxt.text = reviveCost < 10 ? reviveCost.ToString() : Language.Get("FREE");
                        reviveCostTxt.Commit();
                        pauseButton.gameObject.SetActive(false);
                        dieButton.cb = dieButton.smallMoveBack;
                        dieButton.speed = 1200;
                        dieButton.startMove(0, -1000, -340, -0.2f, 0.6f, -1);
                        reviveButton.cb = reviveButton.smallMoveBack;
                        reviveButton.speed = 1200;
                        reviveButton.startMove(0, -820, -160, -0.2f, 0.4f, -1);
                        TransformYMove tmp1 = revivesLeftText.GetComponent<TransformYMove>();
                        tmp1.cb = tmp1.smallMoveBack;
                        tmp1.speed = 1200;
                        tmp1.startMove(0, -915, -255, -0.2f, 0.5f, -1);
                        reviveButton.GetComponent<DownCounter>().startCount();
                        reviveFadeTime = 0;
                        reviveDialogtext.gameObject.SetActive(true);
                        // One of 26 texts, chosen at random.
                        reviveDialogtext.text = Language.Get("DIE_OR_NO_" + UnityEngine.Random.Range(0, 26).ToString());
                        reviveDialogtext.Commit();
                        reviveDialogtext.GetComponent<TextShowScaler>().hideAfterComplete = true;
                        reviveDialogtext.GetComponent<TextShowScaler>().show();

                        for (int i = 0; i < diePixels && crashPool.Count > 0; i++)
                        {
                            CrashScript cs = crashPool.Pop();
                            cs.startCrash(player.playerBox[0, 0].position.x, player.playerBox[0, 0].position.y, -4f, true, -1, true, 1, -1);
                        }
                        audioPlay.playDeath();
                        player.playerBox[0, 0].gameObject.SetActive(false);
                    }
                    else
                    {
                        checkNomoTrophy();
                        boosterBar.resetNum = 0;
                        waited = 0;
                        alive = false;
                        steps = 0;
                        top.cb = null;
                        top.settarget(0f, 500, 250);
                        player.hideCollumHighLighter();
                        allowStart = false;
                        for (int i = 0; i < diePixels && crashPool.Count > 0; i++)
                        {
                            CrashScript cs = crashPool.Pop();
                            cs.startCrash(player.playerBox[0, 0].position.x, player.playerBox[0, 0].position.y, -4f, true, -1, true, 1, -1);
                        }
                        audioPlay.playDeath();
                    }
                }
                else if (boosing)
                {
					megapixelStartEvent();
                }
                else if (!showMission)
                {
                    Mission tmp;
                    // At most one completed-mission banner shows at a time; showMission clears
                    // once the banner deactivates.
                    if ((tmp = stats.missionManager.checkInGame()) != null)
                    {
                        showMission = true;
                        missionDescription.text = tmp.getDescription();
                        missionDescription.Commit();
                        missionReward.text = tmp.getReward().ToString();
                        missionReward.Commit();
                        missionIco.spriteId = tmp.getSpriteId();
                        missionIco.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
                        missionBG.start();
						if (stats.missionManager.playSound) audioPlay.playMissionComplete();
                    }
                }
                else if (!missionBG.gameObject.activeSelf) showMission = false;
            }
            else 
            {
                // Dead state: for dieDellay seconds the rows keep scrolling at fallTime, with the
                // distance rounded up so they never stall, and the landmarks move on directly.
                waited += Time.deltaTime;
                if (waited < dieDellay)
                {
                    slowDownBG[0].gameObject.SetActive(false);
                    transformLine(0f, Mathf.Ceil(stepSize * (Time.deltaTime / fallTime)), 0);
                    updateStrikes();

					while (player.playerLine.Value.yPos >= 0)
                    {
						player.playerLine = player.playerLine.Next;
						removeFirstLine();
					    lineOut = lineOut.Next;
						halfMegabombLine = halfMegabombLine.Next;
					}
                    return;
                }
                else
                {
                    // First frame after the delay: opens the high score menu when updateDeathStats
                    // reports a record, otherwise the end menu. waited then becomes 90000, so this
                    // runs only once.
                    if (waited < 90000)
                    {
                        if (stats.updateDeathStats())
                        {
                            menuManager.initMenu(MenuManager.menus.highScoreMenu, 1, 1);
                            Color finalColor;
                            // The all-time caption is used when the weekly best equals the
                            // all-time best or stats.anyConnectedToFB is false; otherwise the
                            // weekly caption is used. Label scales depend on the language.
                            if (stats.highWeekPixel == stats.highPixelScore || !stats.anyConnectedToFB)
                            {
                                if (ColorManager.aktual == 4) finalColor = ColorManager.coloredColor[0, 0];
                                else finalColor = ColorManager.coloredColor[1, 1];
                                highScoreCaptin.text = Language.Get("ALL_TIME");
                                highScoreCaptin.color = finalColor;
                                highScoreCaptin.Commit();
                                stats.twitterHighscoreAll = true;
                                highScoreBest.text = "BEST_SCORE";
                                if (Language.CurrentLanguage() == LanguageCode.DE || Language.CurrentLanguage() == LanguageCode.IT) highScoreBest.scale = new Vector3(0.8f, 0.8f, 1);
                                else if (Language.CurrentLanguage() == LanguageCode.PT) highScoreBest.scale = new Vector3(0.6f, 0.6f, 1);
                                else if (Language.CurrentLanguage() == LanguageCode.ES) highScoreBest.scale = new Vector3(1f, 1f, 1);
                                highScoreBest.Commit();
                            }
                            else
                            {
                                finalColor = ColorManager.fbColor;
                                highScoreCaptin.text = Language.Get("THIS_WEEK");
                                highScoreCaptin.color = finalColor;
                                highScoreCaptin.Commit();
                                stats.twitterHighscoreAll = false;
                                highScoreBest.text = "NEW_BEST";
                                if (Language.CurrentLanguage() == LanguageCode.DE || Language.CurrentLanguage() == LanguageCode.IT || Language.CurrentLanguage() == LanguageCode.ES) highScoreBest.scale = new Vector3(0.8f, 0.8f, 1);
                                else if (Language.CurrentLanguage() == LanguageCode.PT) highScoreBest.scale = new Vector3(1f, 1f, 1);
                                highScoreBest.Commit();
                            }
                            highScoreLeftArrow.GetComponent<tk2dSprite>().color = finalColor;
                            // The arrows sit 40 units beyond each end of the caption.
                            highScoreLeftArrow.localPosition = new Vector3(-Mathf.Floor(highScoreCaptin.myLineWidth / 2) - 40, -1, 0);
                            highScoreRightArrow.GetComponent<tk2dSprite>().color = finalColor;
                            highScoreRightArrow.localPosition = new Vector3(Mathf.Floor(highScoreCaptin.myLineWidth / 2) + 40, 1, 0);
                            finalColor.a = 0.35f;
                            highScoreLeftArrow.FindChild("leftArrow1").GetComponent<tk2dSprite>().color = finalColor;
                            highScoreRightArrow.FindChild("rightArrow1").GetComponent<tk2dSprite>().color = finalColor;
                            highScoreLeftArrow.FindChild("leftArrow2").GetComponent<tk2dSprite>().color = finalColor;
                            highScoreRightArrow.FindChild("rightArrow2").GetComponent<tk2dSprite>().color = finalColor;
                        }
                        else menuManager.initEndGameMenu();

                        menuManager.endLevelMenu.GetComponent<moveControl>().cb += burstly.showEndLEvel;
                    }
					waited = 90000;
                    // After the menus open, rows keep scrolling at fallTime/speedMult for as long
                    // as player.updateMove reports movement.
                    if (player.updateMove()) {
						player.updateTrail();

						float fTime = fallTime / speedMult;

						transformLine(0f, Mathf.Ceil(stepSize * (Time.deltaTime/ fTime)), 0);
						updateStrikes();

						while (player.playerLine.Value.yPos >= 0) {
							player.playerLine = player.playerLine.Next;
							removeFirstLine();
						    lineOut = lineOut.Next;
							halfMegabombLine = halfMegabombLine.Next;
						}
					}
                }
                // Startup frames: the objects queued in Start stay active until the fourth
                // dead-state frame, when unparented ones are turned off. Menu music then starts
                // after 2 seconds if nothing is playing.
                if (updateCount > 2)
                {
                    while (toDeactivate.Count > 0)
                    {
                        GameObject go = toDeactivate.Dequeue();
                        if (go.transform.parent == null) go.SetActive(false);
                    }

                    if (updateCount == 3 && stats.musicSet == 1)
                    {
                        if (!stats.GetComponent<AudioSource>().isPlaying)
                        {
                            stats.GetComponent<AudioSource>().clip = audioPlay.getMenuMusic();
                            stats.GetComponent<AudioSource>().loop = true;
                            stats.GetComponent<AudioSource>().PlayDelayed(2);
                        }
                    }

                    updateCount = 4;
                }
                else updateCount++;
			}
		}
	}

	/// <summary>
	/// Called once per grid step in a run. While steps is positive, a new shape is generated at
	/// lineOut and its returned size is subtracted from steps (plus 2 for the mutating hat), so
	/// steps counts the rows owed before the next shape.
	/// </summary>
	private void generateObstacle()
    {
		if (steps > 0)
        {
            steps -= gridObjectGenerator.genObject(lineOut, stats.fallSteps, player.minPos, player.maxPos, stats.hats.equiped, player.size) + (stats.hats.equiped == (int)Hats.statuses.mutatingPixel ? 2 : 0);
            // The default pixel hat adds spacing early on: 1 extra row below 2500 steps, 2 below
            // 750 and 3 below 250.
            if (stats.hats.equiped == (int)Hats.statuses.defaultPixel && stats.fallSteps < 2500)
            {
                steps--;
                if (stats.fallSteps < 750)
                {
                    steps--;
                    if (stats.fallSteps < 250) steps--;
                }
            }
        }
	}

	/// <summary>
	/// Empties every row, resets the player, and sets allowStart so startPlay can run.
	/// </summary>
	public void clearAll()
    {
		foreach (Line line in list)
        {
			for (int i = 0; i < inLine; i++)
            {
				line.objects[i].Clear();
			}
            line.obstacles.Clear();
            line.usedIndex = 0;
        	line.id = int.MinValue;         
        }

		allowStart = true;
		initPlayer();
		float target = player.baseYpos;
		float current = player.playerLine.Value.yPos;
		
		// Shifts all rows so the player row sits diffPlayerLineY below baseYpos.
		float tmp = target - diffPlayerLineY - current;

		
		// For an upward shift, removeFirstLine is tried once per step covered plus one: a shift of
		// 25 with stepSize 10 gives four calls.
		if (tmp > 0)
        {
			transformLine(0f, tmp, 0);
			for (int i = 0; i <  tmp / stepSize + 1; i++) removeFirstLine();
		}
        else transformLine(0f, tmp, 0);

		accelerate = 1;
		boosterBar.addPixels(-1);
		boosing = false;
        showMission = false;
        missionBG.reset();

	}

    /// <summary>
    /// Banner callback. It first unsubscribes itself; if the banner is still moving, it subscribes
    /// again to wait for the next completion, otherwise it starts the banner with its text. This
    /// keeps one pending subscription per message.
    /// </summary>
    public void collectibleCollectedReviveCallback()
    {
        collectibleCollected.callBack -= collectibleCollectedReviveCallback;
        if (collectibleCollected.moveIn || collectibleCollected.moveOut) collectibleCollected.callBack += collectibleCollectedReviveCallback;
        else
        {
            collectibleCollected.start();
            collectibleText.text = Language.Get("REVIVE_CHARGED");
            collectibleText.scale = Vector3.one;
            collectibleText.nonRecomputeCommit();
        }
    }

    /// <summary>
    /// The same waiting pattern for the weekly record banner; in French the text is drawn at 0.75
    /// scale.
    /// </summary>
    public void collectibleCollectedWeekCallback()
    {
        collectibleCollected.callBack -= collectibleCollectedWeekCallback;
        if (collectibleCollected.moveIn || collectibleCollected.moveOut) collectibleCollected.callBack += collectibleCollectedWeekCallback;
        else
        {
            collectibleCollected.start();
            collectibleText.text = Language.Get("THIS_WEEK_GAME");
            if (Language.CurrentLanguage() == LanguageCode.FR) collectibleText.scale = new Vector3(0.75f, 0.75f, 1f);
            collectibleText.nonRecomputeCommit();
        }
    }

    /// <summary>
    /// The same waiting pattern for the all-time record banner.
    /// </summary>
    public void collectibleCollectedBestCallback()
    {
        collectibleCollected.callBack -= collectibleCollectedBestCallback;
        if (collectibleCollected.moveIn || collectibleCollected.moveOut) collectibleCollected.callBack += collectibleCollectedBestCallback;
        else
        {
            collectibleCollected.start();
            collectibleText.text = Language.Get("ALL_TIME_GAME");
            collectibleText.scale = Vector3.one;
            collectibleText.nonRecomputeCommit();
        }
    }

    /// <summary>
    /// The same waiting pattern for the collectible piece banner, which colorLine queues when the
    /// banner is busy.
    /// </summary>
    public void collectibleCollectedPeaceCallback()
    {
        collectibleCollected.callBack -= collectibleCollectedPeaceCallback;
        if (collectibleCollected.moveIn || collectibleCollected.moveOut) collectibleCollected.callBack += collectibleCollectedPeaceCallback;
        else
        {
            collectibleCollected.start();
            collectibleText.text = string.Format(Language.Get("PIECE_OF"), Language.Get("COLLECTIBLE_" + ColorManager.aktual));
            collectibleText.scale = Vector3.one;
            collectibleText.nonRecomputeCommit();
        }
    }

    /// <summary>
    /// Handles one row of the object with base id id for startColoring and returns how many cells
    /// it handled, which lets the caller stop at the first row that adds nothing. A collectible row
    /// is consumed first, counting the piece unless in crash mode. Rows of another object return 0;
    /// rows whose shape has no sprites yet drop their pending entries and return their count.
    /// </summary>
    private int colorLine(LinkedListNode<Line> line, int startIndex, float startTime, bool start, int id, int maxW, bool crash)
    {
        if (line.Value.collectible)
        {
            if (!crash)
            {
                ColorManager.sets[ColorManager.aktual].collectibleCollected++;
                audioPlay.playCollectible();
                if (collectibleCollected.moveIn || collectibleCollected.moveOut) collectibleCollected.callBack += collectibleCollectedPeaceCallback;
                else
                {
                    collectibleCollected.start();
                    collectibleText.text = string.Format(Language.Get("PIECE_OF"), Language.Get("COLLECTIBLE_" + ColorManager.aktual));
                    collectibleText.scale = Vector3.one;
                    collectibleText.nonRecomputeCommit();
                }
                gridObjectGenerator.allowCollectible = false;
                gridObjectGenerator.getCollectibles++;
            }
            line.Value.collectible = false;
        } 

        if (line.Value.id != id) return 0;

        if (line.Value.obstacles.Count > 0)
        {
            int retVal =  line.Value.obstacles.Count;
            line.Value.obstacles.Clear();
            return retVal;
        }

        int counter = 0;
        // Each cell within maxW columns gets its own random delay of 1 to 2*maxW - 2 units of
        // ColorDelay (Random.Range excludes the upper bound): maxW 4 gives 0.045 to 0.27 seconds.
        float value = startTime + UnityEngine.Random.Range(1, maxW * 2 - 1) * ColorDelay;
        for (int i = 0; i < line.Value.usedIndex; i++)
        {
            int index = line.Value.used[i];
            if (Mathf.Abs(index - startIndex) < maxW)
            {
                if (index != startIndex || start)
                {
                    // Cells still carrying the base id are destroyed with a particle in crash
                    // mode, or otherwise queued to colour with id + 1000, which marks them as
                    // waiting.
                    if (id == line.Value.objects[index].id)
                    {
                        if (crash)
                        {
                            if (crashPool.Count >= 1)
                                crashPool.Pop().startCrash(GridData.posX[index], line.Value.yPos, -4f, false, -1, true, 1, -1);
                            line.Value.objects[index].Clear();
                        }
                        else
                        {
                            line.Value.objects[index].Set(GridData.GridDataType.waitToColor, id + 1000, true);
                            // If this row's cell at the start column is collectible, every cell
                            // queued in the row colours immediately.
                            line.Value.objects[index].ColorTime = line.Value.objects[startIndex].collectible ? 0 : value;
                        }

                        counter++;
                    }
                    else if (crash && line.Value.objects[index].id % 1000 == id)
                    {
                        // Crash mode also removes cells of this object that are already waiting,
                        // found by id modulo 1000.
                        if (crashPool.Count >= 1)
                            crashPool.Pop().startCrash(GridData.posX[index], line.Value.yPos, -4f, false, -1, true, 1, -1);

                        line.Value.objects[index].Clear();
                        counter++;
                    }
                }
            }
            value = startTime + UnityEngine.Random.Range(1, maxW * 2 - 1) * ColorDelay;
        }

        return counter;
    }

    /// <summary>
    /// Floating text above the player, anchored to the right when the event's column is right of
    /// the player.
    /// </summary>
    public void BiggerText(int index)
    {
        infoTxtMesh.initAndPlay(player.playerBox[0, 0].position.x, player.playerBox[0, 0].position.y + 10, Language.Get("BIGGER"), 0, index > player.mainPos ? TextAnchor.LowerRight : TextAnchor.LowerLeft);
    }

    public void CoinText(int index)
    {
        infoTxtMesh.initAndPlay(player.playerBox[0, 0].position.x, player.playerBox[0, 0].position.y + 10, Language.Get("COIN"), 0, index > player.mainPos ? TextAnchor.LowerRight : TextAnchor.LowerLeft);
    }

    /// <summary>
    /// Reparents the sprites of columns index down to 1 to the intro monitor, turning world x into
    /// monitor-local x through offXpos and lowering them by diff.
    /// </summary>
    public void setParent(Line line, int index, float diff)
    {
        for (int i = index; i > 0; i--)
        {
            if (line.objects[i].sprite != null)
            {
                float tmp = line.objects[i].sprite.position.x;
                line.objects[i].sprite.parent = introMonitor.transform;
                Vector3 lpos = line.objects[i].sprite.localPosition;
                lpos.x = tmp - introMonitor.offXpos;
                lpos.y -= diff;
                line.objects[i].sprite.localPosition = lpos;
            }
        }
    }

    /// <summary>
    /// Detaches the sprites of the same column range from their parent.
    /// </summary>
    public void unparent(Line line, int index)
    {
        for (int i = index; i > 0; i--)
        {
            if (line.objects[i].sprite != null)
            {
                line.objects[i].sprite.parent = null;
            }
        }
    }

    /// <summary>
    /// Colours or destroys the object touching cell startIndex of startLine, row by row. Fresh
    /// objects (id from 0 to 999) score through stats.colorObject and fill the booster bar; crashes
    /// into objects that are already waiting go to stats.crashColoredObject instead.
    /// </summary>
    public void startColoring(LinkedListNode<Line> startLine, int startIndex, bool crash = false)
    {
        float startTime = Time.time;
        
        int id = startLine.Value.objects[startIndex].id;
        // Waiting cells carry id + 1000, so the remainder gives back the base object id, and
        // equality with id means the object is still fresh.
        int mobdID = id % 1000;
        int maxW = startLine.Value.objects[startIndex].maxWidth;
        int maxH = startLine.Value.objects[startIndex].maxHeight;

        int scoreMultiplier = 1;
        
        if (!crash && mobdID == id)
        {
            // Excellent: a fresh colouring within timeToMoveForExcelent of the previous one, from
            // another column and with a move in between; the ninja hat doubles its score. A crash
            // instead pushes lastColorTime two windows back, so the next colouring cannot count.
            if (Time.time <= lastColorTime + timeToMoveForExcelent && lastColorCollum != player.mainPos && moveAfterColor)
            {
                int rnd = UnityEngine.Random.Range(0, 7);
                excelentText.initAndPlay2(player.playerBox[0, 0].position.x, startLine.Value.yPos - 10, Language.Get("EXCELENT_" + rnd), delayBetweenStrike, startIndex > player.mainPos ? TextAnchor.LowerRight : TextAnchor.LowerLeft);
                audioPlay.playPixeltastic();
                stats.trophymanager.makeSkillMove(stats.playTime);
                stats.skillmovesAll++;
                if (stats.hats.equiped == (int)Hats.statuses.ninjaPixel) scoreMultiplier = 2;
            }
            lastColorTime = Time.time;
            moveAfterColor = false;
            lastColorCollum = player.mainPos;
        }
        else if (crash) lastColorTime = Time.time - timeToMoveForExcelent * 2;
        
        // The start row comes first, then up to maxH rows above and up to maxH below; each walk
        // stops at the first row that yields nothing.
        int destroyed = colorLine(startLine, startIndex, startTime, true, mobdID, maxW, crash);
        LinkedListNode<Line> tmpLine = startLine.Previous;
        for(int i = 0; i < maxH && tmpLine != null; tmpLine = tmpLine.Previous, i++)
        {
            int tmp1 = colorLine(tmpLine, startIndex, startTime, true, mobdID, maxW, crash);
            destroyed += tmp1;
            if (tmp1 < 1) break;
        }

        tmpLine = startLine.Next;
        for (int i = 0; i < maxH; i++)
        {
            int tmp2 = colorLine(tmpLine, startIndex, startTime, true, mobdID, maxW, crash);
            destroyed += tmp2;
            if (tmp2 < 1) break;
            tmpLine = tmpLine.Next;
        }

        if (id < 1000 && id > -1)
        {
            int addVal = stats.colorObject(1, destroyed * scoreMultiplier, gridObjectGenerator.names[mobdID], gridObjectGenerator.indexes[mobdID], crash, true);
            infoTxtMesh.initAndPlay(player.playerBox[0, 0].position.x, startLine.Value.yPos + 40, Language.Get(gridObjectGenerator.names[mobdID]), 0, startIndex > player.mainPos ? TextAnchor.LowerRight : TextAnchor.LowerLeft);
            infoScoreMesh.initAndPlay(player.playerBox[0, 0].position.x, startLine.Value.yPos - 10, addVal.ToString(addScoreString), 0.15f, startIndex > player.mainPos ? TextAnchor.LowerRight : TextAnchor.LowerLeft);
            // Ninja hat and shape index 29: the booster gets no pixels from this shape, and is set
            // to half instead.
            if (gridObjectGenerator.indexes[mobdID] == 29 && stats.hats.equiped == (int)Hats.statuses.ninjaPixel && !crash)
            {
                scoreMultiplier = 0;
                boosterBar.setBoosterbarHalf();
                audioPlay.playNinja();
            }
            
            if (!crash)
            {
                audioPlay.playColorObject(boosterBar.getFract());
                if (boosterBar.addPixels(destroyed * scoreMultiplier))
                {
				    boosing = true;
                    boosterBar.resetNum = 0;
                    // A trophy is awarded when the bar fills at size 1 and the cell under the
                    // player in the next row reports isFree() below 0.
                    if (player.size == 1 && startLine.Next.Value.objects[player.mainPos].isFree() < 0) 
                        stats.trophymanager.getMegapixelBeforeDeath();
                }
			}
        }
        else if (crash && id >= 0)
        {
            stats.crashColoredObject(destroyed, gridObjectGenerator.indexes[mobdID]);
        }

        // Mad hatter: colouring a shape of index maxUpSize has a 1 in 10 chance to clear from the
        // top row to lineOut, without the bomb's extras.
        if (stats.hats.equiped == (int)Hats.statuses.madHatter && gridObjectGenerator.indexes[mobdID] == maxUpSize && UnityEngine.Random.Range(0, 10) == 0 && !crash)
        {
            stats.audioPlay.playMegapixelPlay();
            StartCoroutine(bombAnim(list.First, lineOut, false));
        }
    }

    /// <summary>
    /// Coroutine that clears rows from start up to finish with particles while a pooled white
    /// sprite covers the screen. It tallies the cleared cells per object and reports each total to
    /// stats when the object id changes. It yields a frame every 56 rows, stops if the player dies,
    /// and resets usedIndex of cleared rows that carry an object id.
    /// </summary>
    private IEnumerator bombAnim(LinkedListNode<Line> start, LinkedListNode<Line> finish, bool bomb = true)
    {
        tk2dSprite s = GridData.pool.Pop().GetComponent<tk2dSprite>();
        s.scale = new Vector3(120, 140, 1);
        Transform holder = s.transform;
        holder.position = new Vector3(cam.ScaledResolution.x / 2, (-cam.transform.position.y - cam.ScaledResolution.y) / 2, -9f);
        s.color = Color.white;
        s.spriteId = 27;
        s.gameObject.SetActive(true);

        int counter = 0, halfScreenCounter = 0, colored = 0, modID = -1;
        for (LinkedListNode<Line> line = start; line != finish && alive; line = line.Next)
        {
            for (int i = 0; i < inLine; i++)
            {
                if (line.Value.objects[i].type == GridData.GridDataType.uncolored || line.Value.objects[i].type == GridData.GridDataType.waitToColor)
                {
                    int mMod = line.Value.objects[i].id % 1000;
                    if (mMod != modID)
                    {
                        if (modID >= 0) stats.colorObject(1, colored, gridObjectGenerator.names[modID], gridObjectGenerator.indexes[modID], true, false);
                        colored = 0;
                        // Half bomb (bomb upgrade below 2): stops at the first new object after
                        // more than lines/2 - 10 rows, and returns the sprite to the pool.
                        if (bomb && halfScreenCounter > lines / 2 - 10 && gridObjectGenerator.allowedBonuses[0] < 2)
                        {
                            yield return new WaitForSeconds(0.05f);
                            s.gameObject.SetActive(false);
                            s.spriteId = 0;
                            s.scale = Vector3.one;
                            GridData.pool.Push(s.transform);
                            yield break;
                        }
                        modID = mMod;
                    }
                    if (crashPool.Count >= 1) crashPool.Pop().startCrash(GridData.posX[i], line.Value.yPos, -4f, false, -1, true, 1, -1);
                    line.Value.objects[i].Clear();
                    colored++;
                }
                if (line.Value.objects[i].type == GridData.GridDataType.colored)
                {
                    if (crashPool.Count >= 1) crashPool.Pop().startCrash(GridData.posX[i], line.Value.yPos, -4f, false, -1, true, 1, -1);
                    line.Value.objects[i].Clear();
                }

                // From bomb upgrade 5, coins and gems in the path are collected too.
                if (bomb && gridObjectGenerator.allowedBonuses[0] >= 5)
                {
                    if (line.Value.objects[i].type == GridData.GridDataType.coin)
                    {
                        stats.addCoin(1, true);
                        line.Value.objects[i].playCoinAnim(false, false, null);
                    }
                    if (line.Value.objects[i].type == GridData.GridDataType.gem) 
                        bonusGain(104, i, line);
                }
            }
            if (line.Value.id >= 0) line.Value.usedIndex = 0;
            halfScreenCounter++;
            if (++counter > 55)
            {
                counter = 0;
                yield return true;
            }
        }

        // The last object can reach past finish: following rows with the same id lose their
        // pending shape or their sprites, and then its total is reported.
        bool found = true;
        for (LinkedListNode<Line> line = finish; found && line != null; line = line.Next)
        {
            if (line.Value.id == modID)
            {
                if (line.Value.obstacles.Count > 0)
                {
                    colored += line.Value.obstacles.Count;
                    line.Value.obstacles.Clear();
                }
                else 
                {
                    for (int i = 0; i < line.Value.usedIndex; i++)
                    {
                        int index = line.Value.used[i];
                        if (crashPool.Count >= 1) crashPool.Pop().startCrash(GridData.posX[index], line.Value.yPos, -4f, false, -1, true, 1, -1);
                        line.Value.objects[index].Clear();
                        colored++;
                    }
                    line.Value.usedIndex = 0;
                }
            }
            else
            {
                found = false;
                if (modID >= 0) stats.colorObject(1, colored, gridObjectGenerator.names[modID], gridObjectGenerator.indexes[modID], true, false);
            }
        }
        // The sprite stays 0.05 seconds longer, then is reset and returned to GridData.pool.
        yield return new WaitForSeconds(0.05f);
        s.gameObject.SetActive(false);
        s.spriteId = 0;
        s.scale = Vector3.one;
        GridData.pool.Push(s.transform);
    }

    /// <summary>
    /// Removes the cells of one pickup type around pos. Columns pos - size + 1 to pos + size - 1
    /// are checked within the boundaries: on the main row, on one row above and below when size is
    /// above 1, and on two rows each way when size is above 2. Size 2 at column 10 covers columns 9
    /// to 11 over three rows.
    /// </summary>
    public void clearBonus(int pos, LinkedListNode<Line> mainLine, GridData.GridDataType type, int size)
    {
        for (int i = pos; i > pos - size && i >= gridObjectGenerator.LeftBoundary; i--)
        {
            if (size != 1 && mainLine.Next != null)
            {
                if (size > 2 && mainLine.Next.Next != null && mainLine.Next.Next.Value.objects[i].type == type)
                    mainLine.Next.Next.Value.objects[i].Clear();
                if (mainLine.Next.Value.objects[i].type == type)
                    mainLine.Next.Value.objects[i].Clear();
            }
            if (mainLine.Value.objects[i].type == type)
                mainLine.Value.objects[i].Clear();
            if (size != 1 && mainLine.Previous != null)
            {
                if (mainLine.Previous.Value.objects[i].type == type)
                    mainLine.Previous.Value.objects[i].Clear();
                if (size > 2 && mainLine.Previous.Previous != null && mainLine.Previous.Previous.Value.objects[i].type == type)
                    mainLine.Previous.Previous.Value.objects[i].Clear();
            }
        }
        for (int i = pos + 1; i < pos + size && i <= gridObjectGenerator.RightBoundary; i++)
        {
            if (mainLine.Next != null)
            {
                if (size > 2 && mainLine.Next.Next != null && mainLine.Next.Next.Value.objects[i].type == type)
                    mainLine.Next.Next.Value.objects[i].Clear();
                if (mainLine.Next.Value.objects[i].type == type)
                    mainLine.Next.Value.objects[i].Clear();
            }

            if (mainLine.Value.objects[i].type == type)
                mainLine.Value.objects[i].Clear();

            if (mainLine.Previous != null)
            {
                if (mainLine.Previous.Value.objects[i].type == type)
                    mainLine.Previous.Value.objects[i].Clear();
                if (size > 2 && mainLine.Previous.Previous != null && mainLine.Previous.Previous.Value.objects[i].type == type)
                    mainLine.Previous.Previous.Value.objects[i].Clear();
            }
        }
    }

    /// <summary>
    /// Applies pickup val, from 100 to 107. Its offset from 100 indexes lastBonusDist, getBonuses
    /// and allowedBonuses (the upgrade level): bomb, instant megapixel, destroyer, striker,
    /// megagem, aura, slow-down and coin magnet, in that order. Each case clears the pickup's cells
    /// with clearBonus and sets its timers by level.
    /// </summary>
    public void bonusGain(int val, int pos, LinkedListNode<Line> mainLine)
    {
        gridObjectGenerator.lastBonusDist[val - 100] += 250;
        stats.getBonuses[val - 100] = true;
        switch (val) 
        {
            case 100:
                stats.audioPlay.playMegapixelPlay();
                if (gridObjectGenerator.allowedBonuses[0] < 2) StartCoroutine(bombAnim(halfMegabombLine, lineOut));
                else StartCoroutine(bombAnim(list.First, lineOut));
                clearBonus(pos, mainLine, GridData.GridDataType.bomb, (gridObjectGenerator.allowedBonuses[0] >= 4 ? 3 : 2));
                if (gridObjectGenerator.allowedBonuses[0] >= 5)
                    stats.addCoin(5, true);
                break;
            case 101: 
                clearBonus(pos, mainLine, GridData.GridDataType.megaPixel, gridObjectGenerator.allowedBonuses[1] >= 3 ? 3 : 2);
				if (gridObjectGenerator.allowedBonuses[1] >= 4) boosterBar.resetNum = boosterBar.pixels + 1;
				boosterBar.allowAdd = true;
                // Filling the bar past its target sets boosing, so the megapixel starts on the
                // next Update.
                if (boosterBar.addPixels(boosterBar.max + 10)) boosing = true;
				instantArrow.start();

                stats.instantMegaPixelInRun++;

                if (gridObjectGenerator.lastBonusDist[2] + 400 < stats.fallSteps) gridObjectGenerator.lastBonusDist[2] = 400;
                if (gridObjectGenerator.lastBonusDist[3] + 400 < stats.fallSteps) gridObjectGenerator.lastBonusDist[3] = 400;
                break;
            case 102:
                clearBonus(pos, mainLine, GridData.GridDataType.destroyer, gridObjectGenerator.allowedBonuses[2] >= 4 ? 3 : 2);
                destryerTime = 1;
				// The destroyer lasts 40, 55 (level 3) or 75 (level 5) times linesToMeter more
				// steps: with linesToMeter 10 at step 1000, level 3 ends at step 1550.
				destroyerHideSteps = stats.fallSteps + 40 * stats.linesToMeter;
                if (gridObjectGenerator.allowedBonuses[2] >= 5)
                {
                    destroyerHideSteps = stats.fallSteps + 75 * stats.linesToMeter;
                }
                else if (gridObjectGenerator.allowedBonuses[2] >= 3)
                {
                    destroyerHideSteps = stats.fallSteps + 55 * stats.linesToMeter;
                }
                // Only a fresh destroyer plays the start animation; picking one up while active
                // moves the end further out and restarts the sound count.
                if (!player.isDestroyer)
                {
                    player.destroyerBG.gameObject.SetActive(true);
                    player.destroyerBG.localScale = new Vector3(50, 50, 1);
                    destroyerPause = true;
                    audioPlay.playDestroyerStart();
                }
				destroyerPlay = 0;
				player.destroyerBGBlick.stopBlick();
                player.isDestroyer = true;

                if (gridObjectGenerator.lastBonusDist[1] + 400 < stats.fallSteps) gridObjectGenerator.lastBonusDist[1] = 400;
                break;
            case 103:
                clearBonus(pos, mainLine, GridData.GridDataType.striker, gridObjectGenerator.allowedBonuses[3] >= 3 ? 3 : 2);
                strikerSound = 0;
                strikerSoundPlayed = 0;
                player.changeAlpha(1.0f);
                // Striker budget in scrolled units: 3000, 4500 from level 2, 5500 from level 8.
                if (gridObjectGenerator.allowedBonuses[3] >= 8) strikerTime = 5500;
				else if (gridObjectGenerator.allowedBonuses[3] >= 2) strikerTime = 4500;
                else strikerTime = 3000;
                lastStriek = stats.playTime - delayBetweenStrike + 0.01f;
				striked = 0;
				player.guns[0].rotation = Quaternion.identity;
				player.guns[1].rotation = Quaternion.identity;
				player.changeGunSize(player.size);
				// The guns are pushed out by gunDir and enlarged to 17; the striker start
				// animation in Update pulls them back.
				player.guns[0].Translate(gunDir[0]);
				player.guns[1].Translate(gunDir[1]);
				player.guns[0].localScale = new Vector3(17, 17, 1);
				player.guns[1].localScale = new Vector3(17, 17, 1);
				audioPlay.playStrikerGet();
				strikerStartAnim = true;

                if (gridObjectGenerator.lastBonusDist[1] + 400 < stats.fallSteps) gridObjectGenerator.lastBonusDist[1] = 400;
                break;
            case 104:
                // Below level 4, five cells animate: the gem's column in three rows and the column
                // to its left in two. Level 4 covers the full 3x3 block.
                mainLine.Value.objects[pos].playCoinAnim(true, (gridObjectGenerator.allowedBonuses[4] >= 3), null);
                mainLine.Previous.Value.objects[pos].playCoinAnim(true, (gridObjectGenerator.allowedBonuses[4] >= 3), null);
                mainLine.Next.Value.objects[pos].playCoinAnim(true, (gridObjectGenerator.allowedBonuses[4] >= 3), null);
                if (pos > gridObjectGenerator.LeftBoundary)
                {
                    mainLine.Value.objects[pos - 1].playCoinAnim(true, (gridObjectGenerator.allowedBonuses[4] >= 3), null);
                    mainLine.Previous.Value.objects[pos - 1].playCoinAnim(true, (gridObjectGenerator.allowedBonuses[4] >= 3), null);
                    if (gridObjectGenerator.allowedBonuses[4] >= 4) mainLine.Next.Value.objects[pos - 1].playCoinAnim(true, (gridObjectGenerator.allowedBonuses[4] >= 3), null);
                }
                if (pos < gridObjectGenerator.RightBoundary && gridObjectGenerator.allowedBonuses[4] >= 4) {
                    mainLine.Value.objects[pos + 1].playCoinAnim(true, (gridObjectGenerator.allowedBonuses[4] >= 3), null);
                    mainLine.Previous.Value.objects[pos + 1].playCoinAnim(true, (gridObjectGenerator.allowedBonuses[4] >= 3), null);
                    mainLine.Next.Value.objects[pos + 1].playCoinAnim(true, (gridObjectGenerator.allowedBonuses[4] >= 3), null);
                }
                if (gridObjectGenerator.allowedBonuses[4] >= 6) stats.addCoin(12, true);
                else if (gridObjectGenerator.allowedBonuses[4] >= 3) stats.addCoin(8, true);
                else stats.addCoin(4, true);
                stats.megagems++;
                stats.allMegagems++;
                clearBonus(pos, mainLine, GridData.GridDataType.gem, gridObjectGenerator.allowedBonuses[4] >= 4 ? 3 : 2);

                megagemTime = 0.15f;
                megagemToPlay = 2;
                break;
            case 105:
                // The aura lasts 7, 11 (level 5) or 15 (level 8) seconds, with size 2, 4 (level 2)
                // or 6 (level 6); auraStepPause 1 starts the grow animation.
                if (gridObjectGenerator.allowedBonuses[5] >= 8) auraTime = 15;
                else if (gridObjectGenerator.allowedBonuses[5] >= 5) auraTime = 11;
                else auraTime = 7;

                if (gridObjectGenerator.allowedBonuses[5] >= 6) auraSize = 6;
                else if (gridObjectGenerator.allowedBonuses[5] >= 2) auraSize = 4;
                else auraSize = 2;

                clearBonus(pos, mainLine, GridData.GridDataType.aura, gridObjectGenerator.allowedBonuses[5] >= 4 ? 3 : 2);
                player.auraBG.GetComponent<AplhaBlick>().stopBlick();
                player.changeAuraSize(player.size);
                audioPlay.playAuraGain();
                auraPlay = 0;
				player.auraBG.transform.localScale = new Vector3(0.1f, 0.1f, 1);
				auraStepPause = 1;
                break;

            case 106:
                clearBonus(pos, mainLine, GridData.GridDataType.slowDown, gridObjectGenerator.allowedBonuses[6] >= 2 ? 3 : 2);
                // Slow-down lasts 7.5, 11 (level 4) or 15 (level 7) seconds, with strength 0.7, or
                // 1.5 from level 5, which makes steps 1.7 or 2.5 times longer.
                slowDownTime = gridObjectGenerator.allowedBonuses[6] >= 4 ? gridObjectGenerator.allowedBonuses[6] >= 7 ? 15 : 11 : 7.5f;
                slowDownValue = slowDownBase = gridObjectGenerator.allowedBonuses[6] >= 5 ? 1.5f : 0.7f;
                slowDownBG[0].gameObject.SetActive(true);
                for (int i = 0; i < slowDownBG.Length; i++) slowDownBG[i].color = ColorManager.whiteFullTransparent;
                audioPlay.playSlowDown();
                break;
            case 107:
                clearBonus(pos, mainLine, GridData.GridDataType.coinMagnet, gridObjectGenerator.allowedBonuses[7] >= 3 ? 3 : 2);
                coinmagnetCircle.gameObject.SetActive(true);
                // The magnet lasts 10, 15 (level 4) or 20 (level 7) seconds, with eight blinks in
                // its last second.
                coinMagnetTime = gridObjectGenerator.allowedBonuses[7] >= 7 ? 20 : gridObjectGenerator.allowedBonuses[7] >= 4 ? 15 : 10;
                player.coinMagnetSize = 12;
                coinMagnetBlick = 8;
                coinmagnetCircle.startAnimToSize(player.size);
                audioPlay.playCoinmagnet();
                break;
            default:
                Debug.LogError("unknown bonus");
                break;
        }
    }

    /// <summary>
    /// One grid row. obstacles holds the column indices of a shape generated into the row but not
    /// yet given sprites, and setObstacles turns them into cells. id is the object in the row,
    /// int.MinValue when empty; w and h are copied into each cell as maxWidth and maxHeight for
    /// startColoring. used lists the columns that hold sprites, and usedIndex is their count.
    /// </summary>
    public class Line
    {
        public GridData[] objects;
        public float yPos;
        public Stack<int> obstacles;

        public int id;
        public int w;
        public int h;

        public int[] used;
        public int usedIndex;

        public bool collectible;
        
        public Line(int inLine)
        {
            obstacles = new Stack<int>();
            obstacles.Clear();
			used = new int[inLine]; usedIndex = 0;
            collectible = false;
            id = int.MinValue;
        }

        /// <summary>
        /// Pops every pending column. A cell without a sprite takes one from GridData.pool and is
        /// added to used; a column that already holds one keeps it and is not listed twice.
        /// </summary>
        public void setObstacles()
        {
            Vector3 cellPos = new Vector3(GridData.posX[0], yPos, 0);
            int stackSize = obstacles.Count / 2;
			while (obstacles.Count > 0)
            {
				int index = obstacles.Pop();
				if (objects[index].sprite == null)
                {
                    objects[index].sprite = GridData.pool.Pop();
                    objects[index].sprite.gameObject.SetActive(true);
					used[usedIndex] = index;
					usedIndex++;
				}
                objects[index].Set(GridData.GridDataType.uncolored, id, true);
                objects[index].maxWidth = w;
                objects[index].maxHeight = h;
                cellPos.x = GridData.posX[index];
                objects[index].sprite.position = cellPos;
                
                // When the row has a collectible, it is the cell popped when half the stack
                // remains, rounded down: with 5 entries, the third one popped.
                if (collectible && stackSize == obstacles.Count)
                {
                    objects[index].sprite.GetComponent<BoxScript>().startColorBlick(true);
                    objects[index].collectible = true;

                    // A collectible cell gets a second pooled sprite at the same spot as a
                    // blinking hover, with the cell sprite moved 0.2 toward negative z.
                    if (objects[index].hover == null)
                    {
                        objects[index].hover = GridData.pool.Pop();
                        objects[index].hover.gameObject.SetActive(true);
                        objects[index].hover.position = objects[index].sprite.position;
                        objects[index].sprite.Translate(0f, 0f, -0.2f);
                        objects[index].hoverBox = objects[index].hover.GetComponent<BoxScript>();
                        objects[index].hoverBox.sprite.spriteId = 27;
                        objects[index].hoverBox.sprite.scale = Vector3.one * 2;
                        objects[index].hoverBox.sprite.color = ColorManager.whitetransparent;
                        objects[index].hoverBox.startColorBlick(true);
                        objects[index].hoverBox.targetScale = 3.8f;
                    }
                }
			}	
		}

        public void Translate(float y)
        {
            yPos += y;
        }
    }

    /// <summary>
    /// A vertical projectile: the column it travels in and the row node it checks next.
    /// </summary>
    public class Strike
    {
        public Transform projectile;
        public int collum;
        public LinkedListNode<Line> line;
    }

    /// <summary>
    /// A horizontal projectile on a fixed row; collumn is the last column scanned, and dir is +1 or
    /// -1 for the direction of travel.
    /// </summary>
    public class SideStrike
    {
        public Transform projectile;
        public LinkedListNode<Line> line;
        public int collumn;
        public int dir;
    }
}
