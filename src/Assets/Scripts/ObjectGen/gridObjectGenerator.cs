/*
 * Fills a vertically scrolling grid of GridManager.Line rows with content: pixel-art obstacle
 * shapes, player-drawn shapes, coin patterns, gems, bonus pickups, white pixels and collectible
 * flags. It also holds the shop catalogue state behind the shapes. start() builds the catalogue
 * once and restores saved purchase, equip, discount and custom-shape data through DataSaver, then
 * init() rebuilds the per-category spawn pools and per-run counters. During play, genObject is
 * called with the current row node. It either places a pickup or asks getSomeObject to pick and
 * draw a shape, and it returns how many rows the placement uses. Every drawing routine writes
 * column indexes into consecutive linked-list rows and shares the static
 * LeftBoundary/RightBoundary window, the idCounter and the names/indexes tables keyed by that id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace AssemblyCSharp
{
/// <summary>
/// Every member is static except the two nested types, so the generator is one global state shared
/// by all callers. start() must have run before init or genObject, because both dereference the
/// arrays it allocates.
/// </summary>
public class gridObjectGenerator{
	/// <summary>
	/// Signature shared by the catalogue shape routines. Each one draws downward from baseLine,
	/// tags the rows it touches with id, writes a label to names[id], clamps start so the shape
	/// fits the boundary window, and returns the number of rows drawn. getSomeObject adds one to
	/// that count as a spacing row.
	/// </summary>
	public delegate int generateObject(LinkedListNode<GridManager.Line> baseLine, int id, int start);
	public enum Kinds { normal, special, bonus }
	public enum CoinType { ontop }

	/// <summary>
	/// Display names keyed by the catalogue save names registered in start(), in the same order.
	/// Most map to themselves and a few are renamed, e.g. "SHROOM" shows as "MUSHROOM". The key is
	/// GridObject.name, not the names[] label, which can differ: arrow writes "LEFT ARROW" or
	/// "RIGHT ARROW".
	/// </summary>
	public static Dictionary<string, string> flurryNames = new Dictionary<string, string>() {
		{"ONE PIXEL", "ONE PIXEL"},
		{"HUT", "HUT"},
		{"SMALL-T", "SMALL-T"},
		{"ARROW", "ARROW"},
		{"SMALL CIRCLE", "SMALL CIRCLE"},
		{"BOX", "BOX"},
		{"HEART", "HEART"},
		{"TRIANGLE", "TRIANGLE"},
		{"CIRCLE", "CIRCLE"},
		{"ROBOFRIEND", "ROBOFRIEND"},
		{"MIN/MAX", "MIN/MAX"},
		{"BONE", "BONE"},
		{"SMILE", "SMILE"},
		{"ZED", "ZED"},
		{"TARGET", "TARGET"},
		{"SKULL", "SKULL"},
		{"SHROOM", "MUSHROOM"},
		{"TANK", "TANK"},
		{"KYRBY", "POPOPO"},
		{"HEADPHONES", "HEADPHONES"},
		{"MONSTER", "MONSTER"},
		{"MONSTER2", "MONSTER2"},
		{"MONSTER3", "MONSTER3"},
		{"PLUS", "PLUS"},
		{"UFO", "UFO"},
		{"GAMEPAD", "GAMEPAD"},
		{"TROPHY", "TROPHY"},
		{"BATFACE", "HEROFACE"},
		{"BATCLAW", "CHIROPTERA"},
		{"SWORD", "SWORD"},
		{"HOUSE", "HOUSE"},
		{"STAR", "STAR"},
		{"STAR2", "STAR 2"},
		{"DUMBBELL", "DUMBBELL"},
		{"DUMBBELL2", "DUMBBELL 2"},
		{"CAR", "CAR"},
		{"TRUCK", "TRUCK"},
		{"KITTY", "FAT CAT"},
		{"SMALL S", "SMALL S"},
		{"SMALL Z", "SMALL Z"},
		{"SMALL STAR", "SMALL STAR"},
		{"SMALL X", "SMALL X"},
		{"COIN SHAPE", "OVAL"},
		{"NUMBER 5", "NUMBER 5"},
		{"EXTRA T", "EXTRA T"},
		{"BABYALIEN", "BABYALIEN"},
		{"HEART 2", "HEART 2"},
		{"DOLL", "DOLL"},
		{"CHAIN", "CHAIN"},
		{"PLANE", "PLANE"},
		{"NOTE", "NOTE"},
		{"GOBLET", "GOBLET"},
		{"SPARK", "SPARK"},
		{"FILM", "FILM"},
		{"PADLOCK", "PADLOCK"},
		{"BADGE", "BADGE"},
		{"HOURGLASS", "HOURGLASS"},
		{"PRINTER", "PRINTER"},
		{"ANCHOR", "ANCHOR"},
		{"MONITOR", "MONITOR"},
		{"SPARTAN", "SPARTAN"},
		{"TREE", "TREE"},
		{"TREE2", "TREE2"},
		{"KEY", "KEY"},
		{"NINJAHEAD", "NINJAHEAD"},
		{"ANDY", "ANDY"},
		{"SUBMARINE", "SUBMARINE"}
        };
    
	/// <summary>
	/// One shop catalogue entry: the generator delegate plus purchase, equip, unlock, discount and
	/// statistics state. CompareTo orders entries by cost, which is how each sortedObjects list
	/// ends up cheapest first.
	/// </summary>
	public class GridObject: IComparable {
		/// <summary>
		/// The numeric value is used directly as the index into the three-element pool arrays
		/// (allowedObjects, equipedObjects, sortedObjects, allowedOwn), so the values must stay 0,
		/// 1 and 2.
		/// </summary>
		public enum Category: int {
			auto = 0,
			small = 1,
			big = 2
		};
		/// <summary>
		/// A non-negative value is a mission count the player must reach. A negative value n
		/// instead points at PixelWallMenu.limitToPassLevel[-1-n], which the painted-pixel total
		/// must reach; e.g. -8 reads entry 7.
		/// </summary>
		public int missionToUnlock;
		/// <summary>
		/// toBuy skips entries with this set. The constructor starts it false.
		/// </summary>
		public bool isSee;
		/// <summary>
		/// Also the suffix of every DataSaver key for the entry, the lookup key of getObjectByName,
		/// and the value init compares against "ONE PIXEL".
		/// </summary>
		public string name; //save name
		public generateObject genFce;
		/// <summary>
		/// When true, start() treats the entry as bought no matter what was saved.
		/// </summary>
		public bool allowFromStart;
		public bool bought;
		public int cost;
		/// <summary>
		/// Counters restored from DataSaver in start(). Nothing in this class changes them after
		/// loading.
		/// </summary>
		public int colored;
		public int crashed;
		/// <summary>
		/// For catalogue entries this is fixed by the constructor argument in start(), not measured
		/// from the drawing as it is for custom shapes.
		/// </summary>
		public Category category;
		/// <summary>
		/// Set in start() to the entry's position in gridObjects. getSomeObject stores it in
		/// indexes[], and genObject uses it to look the entry up again, so it must match the list
		/// position.
		/// </summary>
		public int type;
		/// <summary>
		/// Reset to 0 for every entry by init().
		/// </summary>
		public int otherData;
		public bool equiped;
		/// <summary>
		/// DateTime.MinValue means no running discount. start() keeps a parsed expiry only while it
		/// lies in the future.
		/// </summary>
		public DateTime discountedTo;
		/// <summary>
		/// Number of obstacle cells the generator draws, filled by countPixels; it stays 1 until
		/// then.
		/// </summary>
		public int pixels;

		/// <summary>
		/// The parameter defaults describe a free starter entry. c is the cost, b the bought flag,
		/// a both allowFromStart and the initial equip flag, cat the category, and missions the
		/// unlock requirement. start() later overwrites bought and equiped from saved data.
		/// </summary>
		public GridObject(String n, generateObject genF, int c = 0, bool b = true, bool a = true, Category cat = Category.auto, int missions = 0) {
			name = n;
			genFce = genF;
			allowFromStart = a;
			bought = b;
			cost = c;
			colored = 0;
			crashed = 0;
			category = cat;
			type = 0;
			missionToUnlock = missions;
			otherData = 0;
			equiped = a;
			isSee = false;
			discountedTo = DateTime.MinValue;
			pixels = 1;
		}

		/// <summary>
		/// Ascending by cost. A null or non-GridObject argument returns 1, so such values sort
		/// before this entry.
		/// </summary>
		public int CompareTo(object obj) {
			if (obj == null) return 1;

			GridObject otherObject = obj as GridObject;
			if (otherObject != null)
				return this.cost.CompareTo(otherObject.cost);
			else
				return 1;
		}

		/// <summary>
		/// Measures the shape by actually drawing it with id 1 at column 0, which the generator
		/// clamps to the left edge of the window, and then undoing the drawing. The result depends
		/// on the boundary window at call time.
		/// </summary>
		public void countPixels(LinkedListNode<GridManager.Line> baseline) {
			int shapesNum = genFce.Invoke(baseline, 1, 0);
			pixels = 0;
			LinkedListNode<GridManager.Line> line;
			// Walks only the consecutive rows tagged with id 1; the first row with another id ends
			// the count, so a row below the shape that already carried id 1 would be counted and
			// wiped too. Each visited row is emptied and given id int.MinValue, so the scratch
			// drawing leaves no obstacles behind.
			for(line = baseline;line != null && line.Value.id == 1;line = line.Next) {
				pixels += line.Value.obstacles.Count;
				line.Value.obstacles.Clear();
				line.Value.id = int.MinValue;
				// Clears the label the generator wrote to names[1] during the dry run.
				gridObjectGenerator.names[1] = string.Empty;
			}
		}
	}

	/// <summary>
	/// Offset added to a custom shape's index when it is stored in indexes[]. Values from 100 up
	/// mean the myShapes entry at value-100, and lower values mean a catalogue type; genObject
	/// relies on that split. The same constant also serves as the 100 of init's percentage roll and
	/// as CHAIN_COST.
	/// </summary>
	public const int OwnShapeConst = 100;
	/// <summary>
	/// A player-drawn 13 by 13 shape stored as a bit mask. Cell (x, y) is bit val = x + 13*y, found
	/// in byte val/8 at bit val%8, so the 169 cells fit in 22 bytes. Bit 7 of byte 21 (bit 175)
	/// lies past the grid and holds the enabled flag. For example, cell x=4, y=2 is bit 30, which
	/// is byte 3, bit 6.
	/// </summary>
	public class OwnShape: IComparable {
		public byte[] rawData;
		/// <summary>
		/// Bounding box in mask coordinates, filled by computeBounds: left is the first used column
		/// and line the first used row.
		/// </summary>
		public int width;
		public int height;
		public int left;
		public int line;
		public int pixels;
		/// <summary>
		/// Only enabled shapes are put into allowedOwn by init(), so only they can spawn.
		/// </summary>
		public bool enabled;
		/// <summary>
		/// Derived from the pixel count in computeBounds, unlike catalogue entries, whose category
		/// is given.
		/// </summary>
		public GridObject.Category category;
		/// <summary>
		/// Index of this shape in myShapes, set by init(). drawOwnShape is called with it, so it
		/// must match the list position.
		/// </summary>
		public int type;

		/// <summary>
		/// Copies at most 22 bytes; shorter input leaves the rest zero. The shape starts enabled
		/// whatever bit 7 of byte 21 holds.
		/// </summary>
		public OwnShape(byte[] data) {
			rawData = new byte[22];
			for(int i=0;i<data.Length && i<rawData.Length;i++) rawData[i] = data[i];
			enabled = true;
			computeBounds();
		}

		/// <summary>
		/// Parses the format written by save(): up to 22 decimal bytes separated by '*'. Missing or
		/// unparsable fields become 0, so "1*x*255" gives bytes 1, 0, 255 followed by zeros. The
		/// enabled flag is then read back from bit 7 of byte 21.
		/// </summary>
		public OwnShape(string savedString) {
			rawData = new byte[22];
			string[] r = savedString.Split(new char[]{'*'});
			for(int i=0;i<rawData.Length;i++) {
				if(i < r.Length) {
					if(!byte.TryParse(r[i], out rawData[i])) rawData[i] = 0;
				}
				else
					rawData[i] = 0;
			}
			enabled = (rawData[21] & 128) > 0;
			computeBounds();
		}

		/// <summary>
		/// Scans the mask once to find the bounding box, count pixels and pick the category. The
		/// values 14 and EasyShapeGenerated (15) act as not-found markers, because real rows and
		/// columns only run from 0 to 12.
		/// </summary>
		private void computeBounds() {
			left = 14;
			width = 0;
			line = 14;
			height = 0;
			pixels = 0;
			int maxLeft = 0, posL, posR, x, y, val;
			for(y=0;y<13;y++) {
				// posL starts above any real column, so a row without pixels keeps it at 15 and is
				// skipped below.
				posL = EasyShapeGenerated;
				posR = 0;
				for(x=0;x<13;x++) {
					val = x + y * 13;
					// The last grid cell, x=12 and y=12, is bit 168, which is bit 0 of byte 21, so
					// the grid never reaches the flag bit 7.
					if((rawData[val / 8] & (1 << val % 8)) > 0) {
						if(x < posL) posL = x;
						posR = x;
						pixels ++;
					}
				}
				// Only rows containing pixels count. height is the number of such rows, and left
				// and maxLeft widen to the extreme used columns.
				if(posL < EasyShapeGenerated) {
					// line still holds its marker 14 until the first non-empty row, which then
					// fixes it.
					if(line > 13) line = y;
					height ++;
					if(posL < left) left = posL;
					if(posR > maxLeft) maxLeft = posR;
				}
			}
			// For an empty mask, left stays 14 and maxLeft 0, giving width -13, which isValid
			// rejects. For pixels only in columns 3 to 7, width is 7 - 3 + 1 = 5.
			width = maxLeft - left + 1;
			// Below 15 pixels the shape is auto, from 15 to 30 small, and from 31 big; a filled 5
			// by 5 block of 25 pixels is small.
			if(pixels < EasyShapeGenerated)
				category = GridObject.Category.auto;
			else if(pixels < 31)
				category = GridObject.Category.small;
			else
				category = GridObject.Category.big;
		}

		/// <summary>
		/// False for an all-empty mask, since then left and line stay 14 and pixels is 0. start()
		/// drops saved shapes that fail this.
		/// </summary>
		public bool isValid() {
			return rawData != null && left < 14 && line < 14 && width > 0 && height > 0 && pixels > 0;
		}

		/// <summary>
		/// Writes the enabled flag into bit 7 of byte 21 first, so the string constructor can
		/// restore it. It then stores the 22 bytes as decimal numbers joined by '*' under key.
		/// </summary>
		public void save(string key) {
			if(enabled)
				rawData[21] |= 128;
			else
				rawData[21] &= 127;
			StringBuilder sb = new StringBuilder();
			for(int i=0;i<rawData.Length;i++) {
				if(i > 0) sb.Append("*");
				sb.Append(rawData[i].ToString());
			}
			DataSaver.SetString(key, sb.ToString());
		}

		/// <summary>
		/// Orders custom shapes by pixel count, with null or foreign objects sorting first.
		/// </summary>
		public int CompareTo(object obj) {
			if (obj == null) return 1;

			OwnShape otherObject = obj as OwnShape;
			if (otherObject != null)
				return this.pixels.CompareTo(otherObject.pixels);
			else
				return 1;
		}
	}

	/// <summary>
	/// -1 means no bomb is scheduled. A positive value is the fallSteps at or after which genObject
	/// forces a bomb into the next bonus slot.
	/// </summary>
	public static int nexBombInSteps = -1;
	/// <summary>
	/// Number of first coin placements that genObject pulls near the player. It is also the row
	/// count of the repeated coin runs in genCoin.
	/// </summary>
	public const int EasyCoinsGenerated = 3;
	/// <summary>
	/// Number of first white pixels that genWhitepixel moves near the player.
	/// </summary>
	public const int EasyWhitePixelsGenerated = 5;
	/// <summary>
	/// Number of first shapes that getSomeObject may place beside the player instead of at random.
	/// The same value is reused as the not-found marker in computeBounds, as the hat id tested in
	/// genCoin and getSomeObject, and as the base gem interval in genCoin.
	/// </summary>
	public const int EasyShapeGenerated = 15;
	public static int lastCenter = -1;
	/// <summary>
	/// Inclusive column window for placement. Shape routines clamp their anchor so their columns
	/// stay inside it, and getSomeObject narrows one side for a single call and restores it
	/// afterwards.
	/// </summary>
	public static int RightBoundary = 0;
	public static int LeftBoundary = 0;
	/// <summary>
	/// fallSteps when the last bonus was placed. init() sets it to -1000 so it does not hold back
	/// the first bonus.
	/// </summary>
	public static int lastBonusSteps = 0;
	/// <summary>
	/// Minimum fallSteps between bonuses. init() reloads it from BonusItem.MinBonusDiff for the
	/// current number of allowed bonuses.
	/// </summary>
	public static int bonusDistanceInSteps = 1500;
	/// <summary>
	/// Last id handed out; the next shape uses ++idCounter. names and indexes have 1000 slots, so
	/// getSomeObject wraps 999 back to -1 and the following id is 0.
	/// </summary>
	public static int idCounter = -1;
	/// <summary>
	/// Cumulative thresholds over a roll in [0, 41): 0 to 29 picks category auto, 30 to 39 small,
	/// and 40 big, i.e. 30, 10 and 1 chances in 41. The array length also serves as the number of
	/// categories in init().
	/// </summary>
	public static int[] probability = {30,40,41};
	/// <summary>
	/// Cumulative thresholds for the coin patterns of genCoin, one per pattern in order. The roll
	/// normally runs over [0, 200) (entry 8), so only the first nine patterns occur; with hatId 13
	/// it runs over [0, 300) and all sixteen can occur. A roll of 125 lies in [120, 132) and picks
	/// the vertical run.
	/// </summary>
	public static int[] coinProbability = {120,132,144,156,166,176,185,194,200,220,240,260,270,280,290,300};

	/// <summary>
	/// Number of rows flagged as collectible since init() reset it.
	/// </summary>
	public static int generatedCollectibles = 0;
	public static int getCollectibles = 0;

	/// <summary>
	/// Per-id tables. names holds the label written by the shape routine. indexes holds the
	/// identity: a catalogue type, a custom shape index plus OwnShapeConst, or -1 for evilShape.
	/// </summary>
	public static string[] names = new string[1000];
	public static int[] indexes = new int[1000];
	/// <summary>
	/// Per-category pools rebuilt by init(). allowedObjects holds bought entries, equipedObjects
	/// the equipped entries that can spawn, and sortedObjects every entry ordered by cost for shop
	/// offers. gridObjects is the master list in registration order.
	/// </summary>
	public static List<GridObject>[] allowedObjects = new List<GridObject>[3];
	public static List<GridObject>[] equipedObjects = new List<GridObject>[3];
	public static List<GridObject>[] sortedObjects = new List<GridObject>[3];
	public static List<GridObject> gridObjects = new List<GridObject>();

	/// <summary>
	/// Valid custom shapes loaded in start(). allowedOwn holds the enabled ones per category, which
	/// spawn alongside equipedObjects.
	/// </summary>
	public static List<OwnShape> myShapes = new List<OwnShape>();
	public static List<OwnShape>[] allowedOwn = new List<OwnShape>[3];



	/// <summary>
	/// Bonus level indexed by bonus id, with 0 meaning not owned. A level L reads row L-1 of
	/// BonusItem.spawnFrequency. start() allocates this and the arrays below with one slot per
	/// entry of BonusItem.bonusNames.
	/// </summary>
	public static int[] allowedBonuses = null;
	public static int[] isSeeBonuses = null;
	/// <summary>
	/// Compact list of owned bonus ids, leaving out id 4, whose level genCoin uses for gems.
	/// allowedBonussesCount is how many of its entries are valid.
	/// </summary>
	public static int[] allowedBonusesId = null;
	/// <summary>
	/// fallSteps at which each bonus id last spawned. init() seeds a random value from -760 to
	/// -701, so early spawns do not wait a full interval from step 0.
	/// </summary>
	public static int[] lastBonusDist = null;
	/// <summary>
	/// Scratch list of bonus ids that may spawn in the current genObject call. It can hold the same
	/// id more than once.
	/// </summary>
	private static List<int> bonusReadyToGen = new List<int>(BonusItem.bonusNames.Length);
	public static int allowedBonussesCount = 0;
	/// <summary>
	/// genObject takes the pickup path when a roll in [0, 8) is 0, i.e. on 1 call in 8.
	/// </summary>
	public static int bonusRangeMax = 8;
	/// <summary>
	/// When no bonus is placed, a roll in [0, 4) below 2 gives a white pixel and anything else a
	/// coin.
	/// </summary>
	public static int whitePixelMaxRange = 4;
	/// <summary>
	/// Number of genCoin calls since the last gem.
	/// </summary>
	public static int lastGemGenerated = 0;
	/// <summary>
	/// fallSteps before which no collectible may be flagged. Each flag pushes it forward by
	/// CollectibleMenu.stepForFirsGen.
	/// </summary>
	private static int collectibleAfterSteps = 0;
	public static bool allowCollectible = false;
	/// <summary>
	/// Collectibles still to place this run, rolled in init(). allowCollectible mirrors
	/// collectibleCount &gt; 0.
	/// </summary>
	private static int collectibleCount = 0;
	/// <summary>
	/// Values above 1 make genWhitepixel draw a 2 by 2 white pixel and report this many rows used.
	/// </summary>
	public static int whitepixelSize = 0;
	/// <summary>
	/// Counters for the easy start. Each one stops affecting placement once it reaches its Easy...
	/// limit.
	/// </summary>
	public static int coinsGenerated = 0;
	public static int whitePixelsGenerated = 0;
	public static int shapeGenerated = 0;

	/// <summary>
	/// Runs GridObject.countPixels for every catalogue entry on the same scratch rows. Each run
	/// cleans its rows, so the rows can be reused one entry after another.
	/// </summary>
	public static void countPixels(LinkedListNode<GridManager.Line> baseline) {
		foreach(GridObject go in gridObjects) {
			go.countPixels(baseline);
		}
	}

	/// <summary>
	/// One-time setup. It allocates the pools, registers the catalogue, restores saved state, loads
	/// custom shapes, sorts the shop lists and builds the first spawn pools.
	/// </summary>
	public static void start()
	{
		// A non-null allowedBonuses marks setup as done, so later calls return at once and the
		// catalogue is never registered twice.
		if(allowedBonuses != null) return;
		allowedBonuses = new int[BonusItem.bonusNames.Length];
		allowedBonusesId = new int[BonusItem.bonusNames.Length];
		lastBonusDist = new int[BonusItem.bonusNames.Length];
		isSeeBonuses = new int[BonusItem.bonusNames.Length];
		// One list per category; allowedObjects has 3 slots.
		for(int i = 0;i<allowedObjects.Length;i++) {
			allowedObjects[i] = new List<GridObject>();
			sortedObjects[i] = new List<GridObject>();
			equipedObjects[i] = new List<GridObject>();
			allowedOwn[i] = new List<OwnShape>();
		}


		// Registration order fixes each entry's type, its list index. Saved data is keyed by name,
		// so reordering does not break saves. Entries using the default arguments are bought and
		// equipped from the start; the others pass false for both bought and allowFromStart.
		gridObjects.Add(new GridObject("ONE PIXEL", onePixel, PIXEL_COST));
		gridObjects.Add(new GridObject("HUT", hut, HUT_COST));
		gridObjects.Add(new GridObject("SMALL-T", smallT, SMALL_T_COST));
		gridObjects.Add(new GridObject("ARROW", arrow, ARROW_COST));
		gridObjects.Add(new GridObject("SMALL CIRCLE", smallCircle, SMALL_CIRCLE_COST, false, false));
		gridObjects.Add(new GridObject("BOX", box, BOX_COST, false, false));
		gridObjects.Add(new GridObject("HEART", heart, HEART_COST, false, false, GridObject.Category.big, 119));
		gridObjects.Add(new GridObject("TRIANGLE", triangle, TRIANGLE_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("CIRCLE", circle, CIRCLE_COST, false, false, GridObject.Category.small));
		// A negative unlock value refers to a pixel-wall level: -8 requires
		// PixelWallMenu.limitToPassLevel[7] painted pixels.
		gridObjects.Add(new GridObject("ROBOFRIEND", robofriend, ROBOFRIEND_COST, false, false, GridObject.Category.big, -8)); 
		gridObjects.Add(new GridObject("MIN/MAX", minMax, MIN_MAX_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("BONE", bone, BONE_COST, false, false, GridObject.Category.small, 13));
		gridObjects.Add(new GridObject("SMILE", smile, SMILE_COST, false, false, GridObject.Category.big, 48));
		gridObjects.Add(new GridObject("ZED", zed, ZED_COST, false, false, GridObject.Category.big, 72));
		gridObjects.Add(new GridObject("TARGET", target, TARGET_COST, false, false, GridObject.Category.small, 13));
		gridObjects.Add(new GridObject("SKULL", skull, SKULL_COST, false, false, GridObject.Category.big, 72));
		gridObjects.Add(new GridObject("SHROOM", shroom, SHROOM_COST, false, false, GridObject.Category.big, 180));
		gridObjects.Add(new GridObject("TANK", tank, TANK_COST, false, false, GridObject.Category.big, 180));
		gridObjects.Add(new GridObject("KYRBY", kyrby, KYRBY_COST, false, false, GridObject.Category.big, 215));
		gridObjects.Add(new GridObject("HEADPHONES", headphones, HEADPHONES_COST, false, false, GridObject.Category.small, 13));
		gridObjects.Add(new GridObject("MONSTER", monster, MONSTER_COST, false, false, GridObject.Category.big, 72));
		gridObjects.Add(new GridObject("MONSTER2", monster2, MONSTER2_COST, false, false, GridObject.Category.big, -5));
		gridObjects.Add(new GridObject("MONSTER3", monster3, MONSTER3_COST, false, false, GridObject.Category.big, 72));
		gridObjects.Add(new GridObject("PLUS", pluss, PLUSS_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("UFO", ufo, UFO_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("GAMEPAD", gamePad, GAMEPAD_COST, false, false, GridObject.Category.big, 72));
		gridObjects.Add(new GridObject("TROPHY", trophy, TROPHY_COST, false, false, GridObject.Category.big, 119));
		gridObjects.Add(new GridObject("BATFACE", batFace, BATFACE_COST, false, false, GridObject.Category.big, 48));
		gridObjects.Add(new GridObject("BATCLAW", batClaw, BATCLAW_COST, false, false, GridObject.Category.big, -7));
		// Passes true for both flags, so SWORD is owned and equipped from the first launch, like
		// the default entries.
		gridObjects.Add(new GridObject("SWORD", sword, SWORD_COST, true, true, GridObject.Category.small));
		gridObjects.Add(new GridObject("HOUSE", house, HOUSE_COST, false, false, GridObject.Category.big, 28));
		gridObjects.Add(new GridObject("STAR", star, STAR_COST, true, true, GridObject.Category.small));
		gridObjects.Add(new GridObject("STAR2", star2, STAR2_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("DUMBBELL", dumbbell, DUMBBELL_COST, false, false, GridObject.Category.auto));
		gridObjects.Add(new GridObject("DUMBBELL2", dumbbell2, DUMBBELL2_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("CAR", car, CAR_COST, false, false, GridObject.Category.small, -4));
		gridObjects.Add(new GridObject("TRUCK", truck, TRUCK_COST, false, false, GridObject.Category.small, 13));
		gridObjects.Add(new GridObject("KITTY", kitty, KITTY_COST, false, false, GridObject.Category.big, 250));
		gridObjects.Add(new GridObject("SMALL S", smallS, SMALL_S_COST, false, false, GridObject.Category.auto));
		gridObjects.Add(new GridObject("SMALL Z", smallZ, SMALL_Z_COST, false, false, GridObject.Category.auto));
		gridObjects.Add(new GridObject("SMALL STAR", smallStar, SMALL_STAR_COST, false, false, GridObject.Category.auto));
		gridObjects.Add(new GridObject("SMALL X", smallX, SMALL_X_COST, false, false, GridObject.Category.auto));
		gridObjects.Add(new GridObject("COIN SHAPE", coinShape, COIN_SHAPE_COST, false, false, GridObject.Category.auto));
		gridObjects.Add(new GridObject("NUMBER 5", number5, NUMBER_5_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("EXTRA T", extraT, EXTRA_T_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("BABYALIEN", babyAlien, BABYALIEN_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("HEART 2", heart2, HEART_2_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("DOLL", doll, DOLL_COST, false, false, GridObject.Category.small, -3));
		gridObjects.Add(new GridObject("CHAIN", chain, CHAIN_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("PLANE", plane, PLANE_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("NOTE", note, NOTE_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("GOBLET", goblet, GOBLET_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("SPARK", spark, SPARK_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("FILM", film, FILM_COST, false, false, GridObject.Category.auto));
		gridObjects.Add(new GridObject("PADLOCK", padlock, PADLOCK_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("BADGE", badge, BADGE_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("HOURGLASS", hourGlass, HOURGLASS_COST, false, false, GridObject.Category.small, -2));
		gridObjects.Add(new GridObject("PRINTER", printer, PRINTER_COST, false, false, GridObject.Category.auto));
		gridObjects.Add(new GridObject("ANCHOR", anchor, ANCHOR_COST, false, false, GridObject.Category.auto));
		gridObjects.Add(new GridObject("MONITOR", monitor, MONITOR_COST, false, false, GridObject.Category.big, 48));
		gridObjects.Add(new GridObject("SPARTAN", spartan, SPARTAN_COST, false, false, GridObject.Category.big, -6));
		gridObjects.Add(new GridObject("TREE", tree, TREE_COST, false, false, GridObject.Category.big, 28));
		gridObjects.Add(new GridObject("TREE2", tree2, TREE2_COST, false, false, GridObject.Category.small));
		gridObjects.Add(new GridObject("KEY", key, KEY_COST, false, false, GridObject.Category.auto, -1));
		gridObjects.Add(new GridObject("NINJAHEAD", ninjahead, NINJAHEAD_COST, false, false, GridObject.Category.big, -9));
		gridObjects.Add(new GridObject("ANDY", andy, ANDY_COST, false, false, GridObject.Category.big, -11));
		gridObjects.Add(new GridObject("SUBMARINE", submarine, SUBMARINE_COST, false, false, GridObject.Category.big, -10));


		for(int x=0;x<gridObjects.Count;x++) {
			// An entry counts as bought if a purchase flag was saved or it is allowFromStart. The
			// equip flag defaults to 1 when nothing is saved, so a newly bought entry spawns
			// unless the player turned it off, and an unbought entry is never equipped.
			gridObjects[x].bought = DataSaver.GetInt("gridObjectBought" + gridObjects[x].name, 0) > 0 || gridObjects[x].allowFromStart;
			gridObjects[x].equiped = DataSaver.GetInt("gridObjectEquip" + gridObjects[x].name, 1) > 0 && gridObjects[x].bought;
			gridObjects[x].colored = DataSaver.GetInt("gridObjectColored" + gridObjects[x].name, 0);
			gridObjects[x].crashed = DataSaver.GetInt("gridObjectCrashed" + gridObjects[x].name, 0);
			gridObjects[x].type = x;

			// The discount expiry is parsed with the it-IT culture, so whatever writes
			// gridObjectDiscountTo must use that culture's date format.
			CultureInfo ci = new CultureInfo("it-IT");

			String discount = DataSaver.GetString("gridObjectDiscountTo" + gridObjects[x].name, string.Empty);
			// Empty, unparsable or already expired values (earlier than DateTime.UtcNow) all end
			// as DateTime.MinValue, meaning no discount.
			if(discount != string.Empty) {
				if(!DateTime.TryParse(discount,ci, DateTimeStyles.None, out gridObjects[x].discountedTo)) {
					gridObjects[x].discountedTo = DateTime.MinValue;
				} else {
					if(gridObjects[x].discountedTo < DateTime.UtcNow) {
						gridObjects[x].discountedTo = DateTime.MinValue;
					}
				}
			} else {
				gridObjects[x].discountedTo = DateTime.MinValue;
			}

			sortedObjects[(int)gridObjects[x].category].Add(gridObjects[x]);
		}
		// Custom shapes are stored as a count under "ownObjectsData" plus one string per index.
		// Invalid entries are dropped, so a shape's position in myShapes can be lower than its
		// saved index.
		int ownObjects = DataSaver.GetInt("ownObjectsData",0);
		for(int z=0;z<ownObjects;z++) {
			OwnShape o = new OwnShape(DataSaver.GetString("ownObjectsData"+z.ToString(),string.Empty));
			if(o.isValid())
				myShapes.Add(o);
		}

		// Sorts each category by cost through GridObject.CompareTo. List.Sort is not stable, so
		// entries of equal cost may end up in either order.
		for(int i=0;i<sortedObjects.Length;i++)
			sortedObjects[i].Sort();

		// Fills the spawn pools right away, so genObject can run straight after start().
		init(false);
	}

	/// <summary>
	/// Per-run reset of the spawn pools and counters. onePixelDisabled keeps ONE PIXEL out of the
	/// equipped pool only; it stays bought and in allowedObjects.
	/// </summary>
	public static void init(bool onePixelDisabled) {
		for(int j=0;j<probability.Length;j++) {
			allowedObjects[j].Clear();
			equipedObjects[j].Clear();
			allowedOwn[j].Clear();
		}

		for(int i=0;i<gridObjects.Count;i++) {
			if(gridObjects[i].bought)
				allowedObjects[(int)gridObjects[i].category].Add(gridObjects[i]);
			if(gridObjects[i].equiped) {
				// The test compares by name, so it depends on the registered save name staying
				// exactly "ONE PIXEL".
				if(!onePixelDisabled || gridObjects[i].name != "ONE PIXEL")
					equipedObjects[(int)gridObjects[i].category].Add(gridObjects[i]);
			}
			gridObjects[i].otherData = 0;
		}

		// Gives every custom shape its current myShapes index as type, which getSomeObject later
		// passes to drawOwnShape.
		for(int i=0;i<myShapes.Count;i++) {
			if(myShapes[i].enabled)
				allowedOwn[(int)myShapes[i].category].Add(myShapes[i]);
			myShapes[i].type = i;
		}
		
		// Rebuilds the compact list of spawnable bonus ids. For example, levels {1, 0, 2, 0, 3, 0,
		// 0, 0} yield ids 0 and 2; id 4 is skipped even at level 3.
		allowedBonussesCount = 0;
		for(int x=0;x<allowedBonuses.Length;x++) {
			if(allowedBonuses[x] > 0 && x != 4) {
				allowedBonusesId[allowedBonussesCount] = x;
				allowedBonussesCount++;
			}
			// Every bonus id, owned or not, gets a fresh random last-spawn time for the new run.
			lastBonusDist[x] = UnityEngine.Random.Range(-760, -700);
		}
		// getSomeObject pre-increments, so the first shape of the run gets id 2.
		idCounter = 1;
		lastBonusSteps = -1000;
		// BonusItem.MinBonusDiff needs an entry for every possible count, from 0 up to the number
		// of bonuses.
		bonusDistanceInSteps = BonusItem.MinBonusDiff[allowedBonussesCount];
		lastGemGenerated = 0;

		collectibleCount = 0;
		generatedCollectibles = 0;
		getCollectibles = 0;

		// Rolls CollectibleMenu.genCoun times for the current colour set. Each roll adds a
		// collectible with a genProbability percent chance, but only while that set's
		// collectibleCollected is below its GEMLIMIT. For example, 3 rolls at 40 give 0 to 3
		// collectibles.
		for(int i=0;i<CollectibleMenu.genCoun[ColorManager.aktual];i++)
		{
			if(UnityEngine.Random.Range(0,OwnShapeConst) < CollectibleMenu.genProbability[ColorManager.aktual] && ColorManager.sets[ColorManager.aktual].collectibleCollected < CollectibleItem.GEMLIMIT[ColorManager.aktual]) collectibleCount++;
		}
		allowCollectible = (collectibleCount > 0);
		// The first collectible cannot be flagged before this many fallSteps.
		collectibleAfterSteps = CollectibleMenu.stepForFirsGen[ColorManager.aktual];
	}


	/// <summary>
	/// Counts the catalogue entries the player could buy now: not owned, not marked isSee, cost at
	/// most coins, and unlock met. A negative unlock value always passes the mission test and is
	/// then checked against painted pixels; e.g. -3 needs limitToPassLevel[2] &lt;= paintedPixels.
	/// </summary>
	public static int toBuy(int coins, int missions, int paintedPixels) {
		int sum = 0;
		for(int i=0;i<gridObjects.Count;i++) {
			if(!gridObjects[i].bought && gridObjects[i].cost <= coins && !gridObjects[i].isSee && gridObjects[i].missionToUnlock <= missions) {
				if(gridObjects[i].missionToUnlock >= 0 || paintedPixels >= PixelWallMenu.limitToPassLevel[-1-gridObjects[i].missionToUnlock])
					sum++;
			}
		}
		return sum;
	}

	/// <summary>
	/// Pushes every column from start to stop inclusive onto the row's obstacle stack and tags the
	/// row with the shape id, the whole shape's width w and its height h. With start &gt; stop
	/// nothing is pushed and the row keeps its previous id.
	/// </summary>
	public static void fillLine(LinkedListNode<GridManager.Line> baseLine, int start, int stop, int id, int w, int h) {
		for(int i=start;i<=stop;i++) {
			baseLine.Value.obstacles.Push(i);
			baseLine.Value.id = id;
			baseLine.Value.h = h;
			baseLine.Value.w = w;
		}
	}

	/// <summary>
	/// Draws custom shape shapeIndex centred on column index. The anchor moves left by half the
	/// width and is then clamped: width 7 at index 20 with boundaries 10 and 40 starts at 17 and
	/// covers 17 to 23. The right clamp keeps the last column at RightBoundary - 1 at most.
	/// </summary>
	public static int drawOwnShape(LinkedListNode<GridManager.Line> baseLine, int index, int shapeIndex, int id) {
		OwnShape os = myShapes[shapeIndex];
		index -= os.width / 2;
		if(index < LeftBoundary) index = LeftBoundary;
		if(index + os.width > RightBoundary) index = RightBoundary - os.width;
		int val;
		// Copies mask rows line to line+height-1 and columns left to left+width-1, shifting each
		// set cell to column x - left + index. It uses one list node per row, so height nodes must
		// exist from baseLine down.
		for(int y=0;y<os.height;y++) {
			baseLine.Value.id = id;
			baseLine.Value.h = os.height;
			baseLine.Value.w = os.width;
			for(int x=os.left;x<os.width + os.left;x++) {
				val = (y + os.line) * 13 + x;
				if((os.rawData[val / 8] & (1 << val % 8)) > 0)
					baseLine.Value.obstacles.Push(x-os.left + index);
			}
			baseLine = baseLine.Next;
		}
		names[id] = "CREATED_SHAPE";
		// Returns the rows drawn; getSomeObject adds the spacing row.
		return os.height;
	}

	/// <summary>
	/// Places a single coin at index on this row, starts its animation at frame 0, records the cell
	/// in the row's used list and tags the row -900. It returns 2, the rows it reserves.
	/// </summary>
	public static int genOneCoin(LinkedListNode<GridManager.Line> baseLine, int index) {
		baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
		baseLine.Value.objects[index].sprite.position = new Vector3(
			GridData.posX[index], baseLine.Value.yPos, 0);
		baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(0);
		baseLine.Value.used[baseLine.Value.usedIndex++] = index;
		baseLine.Value.id = -900; //ID Cislo je Dulezity!!
		return 2;
	}

	/// <summary>
	/// Places a gem or one of the coin patterns starting at baseLine and returns the rows the
	/// placement reserves. Every call advances the gem counter, whether or not a gem results.
	/// </summary>
	public static int genCoin(LinkedListNode<GridManager.Line> baseLine, int index, int hatId) {
		lastGemGenerated++;
		// Gems need bonus 4 owned and are off with hatId 10. The interval starts at 15, drops by 3
		// at level 2 and again at level 5, then halves with hatId 15. Level 5 with hat 15 gives
		// (15-3-3)/2 = 4, so a gem appears once the counter exceeds 4, on every fifth call.
		if(allowedBonuses[4] > 0 && hatId != 10) {
			int composition = EasyShapeGenerated;
			if(allowedBonuses[4] >= 2) composition -= 3;
			if(allowedBonuses[4] >= 5) composition -= 3;
			if(hatId == EasyShapeGenerated) composition /= 2;
			if(lastGemGenerated > composition) {
				lastGemGenerated = 0;

				// Below level 4 the gem covers 2 by 2 cells on this row and the next, moved one
				// column left when possible. Its sprite is centred between the four cells at scale
				// 1.6, and it reserves 3 rows.
				if(allowedBonuses[4] < 4) {
					if(index > LeftBoundary) index--;
					baseLine.Value.objects[index+1].Set(GridData.GridDataType.gem,-501,false);
					baseLine.Next.Value.objects[index].Set(GridData.GridDataType.gem,-501,false);
					baseLine.Next.Value.objects[index+1].Set(GridData.GridDataType.gem,-501,false);

					baseLine.Value.objects[index].Set(GridData.GridDataType.gem,-501,true);
					baseLine.Value.objects[index].sprite.position = new Vector3((GridData.posX[index] + GridData.posX[index+1]) / 2, (baseLine.Value.yPos + baseLine.Next.Value.yPos) / 2, 0);
					baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().scale = new Vector3(1.6f, 1.6f, 1);
					baseLine.Value.used[baseLine.Value.usedIndex++] = index;
					baseLine.Value.id = -501;baseLine.Next.Value.id = -501;
					return 3;
				} else {
					if(index == LeftBoundary) index++;
					if(index == RightBoundary) index--;
					baseLine.Value.objects[index-1].Set(GridData.GridDataType.gem,-501,false);
					baseLine.Value.objects[index].Set(GridData.GridDataType.gem,-501,false);
					baseLine.Value.objects[index+1].Set(GridData.GridDataType.gem,-501,false);
					baseLine.Next.Value.objects[index-1].Set(GridData.GridDataType.gem,-501,false);
					baseLine.Next.Value.objects[index+1].Set(GridData.GridDataType.gem,-501,false);
					baseLine.Next.Next.Value.objects[index-1].Set(GridData.GridDataType.gem,-501,false);
					baseLine.Next.Next.Value.objects[index].Set(GridData.GridDataType.gem,-501,false);
					baseLine.Next.Next.Value.objects[index+1].Set(GridData.GridDataType.gem,-501,false);

					baseLine.Next.Value.objects[index].Set(GridData.GridDataType.gem,-501,true);
					baseLine.Next.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
					baseLine.Next.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().scale = new Vector3(2.2f, 2.2f, 1);
					baseLine.Next.Value.used[baseLine.Next.Value.usedIndex++] = index;
					baseLine.Value.id = -501;baseLine.Next.Value.id = -501;baseLine.Next.Next.Value.id = -501;
					return 4;
				}
			}
		}

		// The roll's upper bound is coinProbability[8] (200) normally and the last entry (300)
		// with hatId 13. The tests below pick the first pattern whose threshold exceeds the roll.
		int rnd = UnityEngine.Random.Range(0, coinProbability[hatId == 13 ? coinProbability.Length - 1 : 8]);
		// Rolls below 120 give a single coin, 60 percent of rolls under the normal bound.
		if(rnd < coinProbability[0]) {
			return genOneCoin(baseLine, index);
		}
		// Vertical run: three coins in one column on rows 0, 3 and 6, with start frames 4, 3 and 2
		// so they animate out of step. It reserves 9 rows.
		if(rnd < coinProbability[1]) {
			for(int i=0;i<EasyCoinsGenerated;i++) {
				baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
				baseLine.Value.id = -900; //ID Cislo je Dulezity!!
				baseLine.Value.objects[index].sprite.position = new Vector3(
					GridData.posX[index], baseLine.Value.yPos, 0);
				baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(4-i);
				baseLine.Value.used[baseLine.Value.usedIndex++] = index;

				baseLine = baseLine.Next;
				baseLine = baseLine.Next;
				baseLine = baseLine.Next;
			}
			return 9; // index 4 + tolik co je nahore
		}
		// Diagonal run: like the vertical run, but the column moves one step right after each
		// coin, after first stepping one left when possible.
		if(rnd < coinProbability[2]) {
			if(index > LeftBoundary) index--;
			for(int i=0;i<EasyCoinsGenerated;i++) {
				baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
				baseLine.Value.id = -900; //ID Cislo je Dulezity!!
				baseLine.Value.objects[index].sprite.position = new Vector3(
					GridData.posX[index], baseLine.Value.yPos, 0);
				baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(4-i);
				baseLine.Value.used[baseLine.Value.usedIndex++] = index;

				baseLine = baseLine.Next;
				baseLine = baseLine.Next;
				baseLine = baseLine.Next;
				index++;
			}
			return 9; // index 4 + tolik co je nahore
		}
		// Three coins on one row at index-2, index and index+2. The anchor moves 2 columns inward
		// if either end would leave the window. It reserves 2 rows.
		if(rnd < coinProbability[3]) {
			if(index - 2  < LeftBoundary) index+=2;
			if(index + 2 > RightBoundary) index-=2;

			baseLine.Value.objects[index-2].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index-2].sprite.position = new Vector3(GridData.posX[index-2], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index-2].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(2);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index-2;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(1);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.objects[index+2].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index+2].sprite.position = new Vector3(GridData.posX[index+2], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index+2].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(0);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index+2;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			return 2;// TOLIK kolik je na te primce
		}
		// Five coins over rows 0, 3 and 6: a pair at index-2 and index+2, a single at index, then
		// the pair again. It reserves 9 rows.
		if(rnd < coinProbability[4]) {
			if(index-2 < LeftBoundary) index+=2;
			if(index + 2 > RightBoundary) index-=2;

			baseLine.Value.objects[index-2].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index-2].sprite.position = new Vector3(GridData.posX[index-2], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index-2].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(0);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index-2;
			baseLine.Value.objects[index+2].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index+2].sprite.position = new Vector3(GridData.posX[index+2], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index+2].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(2);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index+2;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(1);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			baseLine.Value.objects[index-2].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index-2].sprite.position = new Vector3(GridData.posX[index-2], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index-2].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(2);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index-2;
			baseLine.Value.objects[index+2].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index+2].sprite.position = new Vector3(GridData.posX[index+2], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index+2].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(4);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index+2;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			return 9; // TOLIK kolik je na te primce
		}
		// Diamond of five coins on rows 0, 2 and 4: one at index, three at index-2, index and
		// index+2, then one at index. It reserves 6 rows.
		if(rnd < coinProbability[5]) {
			if(index-2 < LeftBoundary) index+=2;
			if(index + 2 > RightBoundary) index-=2;

			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(0);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			baseLine.Value.objects[index-2].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index-2].sprite.position = new Vector3(GridData.posX[index-2], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index-2].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(0);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index-2;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(1);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.objects[index+2].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index+2].sprite.position = new Vector3(GridData.posX[index+2], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index+2].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(2);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index+2;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(2);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!

			return 6; // TOLIK kolik je na te primce
		}
		// Zigzag of four coins on rows 0, 2, 4 and 6 at columns index-1, index+1, index+1 and
		// index-1, after keeping index one column off each boundary. It reserves 8 rows.
		if(rnd < coinProbability[6]) {
			if(index - 1 < LeftBoundary) index++;
			if(index + 1 > RightBoundary) index--;
			index--;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(3);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			index+=2;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(2);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(1);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			index-=2;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(0);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			return 8; // TOLIK kolik je na te primce
		}
		// Mirror of the previous zigzag: columns index+1, index-1, index-1 and index+1.
		if(rnd < coinProbability[7]) {
			if(index - 1 < LeftBoundary) index++;
			if(index + 1 > RightBoundary) index--;
			index++;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(3);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			index-=2;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(2);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(1);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			index+=2;
			baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(0);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			return 8; // TOLIK kolik je na te primce
		}
		// Ring of eight coins on rows 0, 2, 4 and 6 at columns index±1, index±3, index±3 and
		// index±1, with the anchor pulled 3 columns away from either edge. It reserves 8 rows.
		// Under the normal bound of 200 this is the last pattern that can occur.
		if(rnd < coinProbability[8]) {
			if(index - 3 < LeftBoundary) index+=3;
			if(index + 3 > RightBoundary) index-=3;

			baseLine.Value.objects[index-1].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index-1].sprite.position = new Vector3(GridData.posX[index-1], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index-1].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(3);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index-1;
			baseLine.Value.objects[index+1].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index+1].sprite.position = new Vector3(GridData.posX[index+1], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index+1].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(2);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index+1;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			baseLine.Value.objects[index-3].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index-3].sprite.position = new Vector3(GridData.posX[index-3], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index-3].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(4);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index-3;
			baseLine.Value.objects[index+3].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index+3].sprite.position = new Vector3(GridData.posX[index+3], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index+3].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(1);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index+3;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			baseLine.Value.objects[index-3].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index-3].sprite.position = new Vector3(GridData.posX[index-3], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index-3].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(5);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index-3;
			baseLine.Value.objects[index+3].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index+3].sprite.position = new Vector3(GridData.posX[index+3], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index+3].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(0);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index+3;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			baseLine.Value.objects[index-1].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index-1].sprite.position = new Vector3(GridData.posX[index-1], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index-1].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(4);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index-1;
			baseLine.Value.objects[index+1].Set(GridData.GridDataType.coin,-900,true);
			baseLine.Value.objects[index+1].sprite.position = new Vector3(GridData.posX[index+1], baseLine.Value.yPos, 0);
			baseLine.Value.objects[index+1].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(1);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index+1;
			baseLine.Value.id = -900; //ID Cislo je Dulezity!!
			return 8; // TOLIK kolik je na te primce
		}
		// Grid of nine coins: three rows two apart, each with coins at index-2, index and index+2.
		// It reserves 6 rows.
		if(rnd < coinProbability[9]) {
			if(index-2 < LeftBoundary) index+=2;
			if(index + 2 > RightBoundary) index-=2;

			for(int i=0;i<EasyCoinsGenerated;i++) {
				for(int j=-2; j <= 2; j+=2) {
					baseLine.Value.objects[index + j].Set(GridData.GridDataType.coin,-900,true);
					baseLine.Value.objects[index + j].sprite.position = new Vector3(
						GridData.posX[index + j], baseLine.Value.yPos, 0);
					// Start frames come from (4 - i + j/2) % 7: row 0 gives 3, 4 and 5, and row 2
					// gives 1, 2 and 3.
					baseLine.Value.objects[index + j].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame((4-i + j / 2) % (2*EasyCoinsGenerated + 1));
					baseLine.Value.used[baseLine.Value.usedIndex++] = index + j;
				}
				baseLine.Value.id = -900; //ID Cislo je Dulezity!! Maximalne EasyCoinsGenerated!!
				baseLine = baseLine.Next;
				baseLine = baseLine.Next;
			}
			return 6; // TOLIK kolik je na te primce
		}
		// From here on, patterns need hatId 13, the only case whose roll can reach 200. This one
		// uses six rows two apart, each with two coins, within 6 columns of index on either side;
		// the anchor is kept 6 columns from each edge. It reserves 12 rows.
		if(rnd < coinProbability[10]) {
			if(index - 6 < LeftBoundary) index+=6;
			if(index + 6 > RightBoundary) index-=6;

			// setCoin does not tag the row, so each row's id is set right after its coins.
			setCoin(baseLine, index-2, 0);
			setCoin(baseLine, index+6, 3);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-1, 0);
			setCoin(baseLine, index+4, 2);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index, 0);
			setCoin(baseLine, index+2, 1);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-2, 6);
			setCoin(baseLine, index, 0);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index+1, 0);
			setCoin(baseLine, index-4, 5);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index+2, 0);
			setCoin(baseLine, index-6, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			return 12; // TOLIK kolik je na te primce
		}
		// Eleven single coins on rows 0 to 3, 5 to 10 and 12. They step right by 2 out to index+6
		// and then back left to index-6. It reserves 14 rows.
		if(rnd < coinProbability[11]) {
			if(index - 6 < LeftBoundary) index+=6;
			if(index + 6 > RightBoundary) index-=6;

			setCoin(baseLine, index, 0);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			setCoin(baseLine, index+2, 1);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			setCoin(baseLine, index+4, 2);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			setCoin(baseLine, index+6, 3);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index+6, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			setCoin(baseLine, index+4, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			setCoin(baseLine, index+2, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			setCoin(baseLine, index, 0);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			setCoin(baseLine, index-2, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			setCoin(baseLine, index-4, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;
			setCoin(baseLine, index-6, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			return 14; // TOLIK kolik je na te primce
		}
		// Five rows two apart with coins at offsets -2 and 0 (row 0), -3 (row 2), -3, 0 and +2
		// (row 4), -3 and +2 (row 6), and -2 and 0 (row 8) from index, after keeping index 3
		// columns from each edge. It reserves 10 rows.
		if(rnd < coinProbability[12]) {
			int composition = 3;
			if(index - composition < LeftBoundary) index += composition;
			if(index + composition > RightBoundary) index-=composition;

			setCoin(baseLine, index-composition+1, 3);
			setCoin(baseLine, index-composition+3, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 3);
			setCoin(baseLine, index-composition+3, 4);
			setCoin(baseLine, index-composition+5, 5);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 2);
			setCoin(baseLine, index-composition+5, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition+1, 2);
			setCoin(baseLine, index-composition+3, 3);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			return 10; // TOLIK kolik je na te primce
		}
		// Ring of ten coins over five rows two apart: a pair at index-1 and index+1, then a pair
		// at index-2 and index+2 three times, then index-1 and index+1 again. It reserves 10 rows.
		if(rnd < coinProbability[13]) {
			int composition = 2;
			if(index - composition < LeftBoundary) index += composition;
			if(index + composition > RightBoundary) index-=composition;

			setCoin(baseLine, index-composition+1, 1);
			setCoin(baseLine, index-composition+3, 2);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 0);
			setCoin(baseLine, index-composition+4, 2);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 6);
			setCoin(baseLine, index-composition+4, 1);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 5);
			setCoin(baseLine, index-composition+4, 0);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition+1, 5);
			setCoin(baseLine, index-composition+3, 6);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			return 10; // TOLIK kolik je na te primce
		}
		// Column of coins at index-2 on rows 0, 2, 4 and 6, then a row of three at index-2, index
		// and index+2 on row 8. It reserves 10 rows.
		if(rnd < coinProbability[14]) {
			int composition = 2;
			if(index - composition < LeftBoundary) index += composition;
			if(index + composition > RightBoundary) index-=composition;

			setCoin(baseLine, index-composition, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 3);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 2);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 1);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 0);
			setCoin(baseLine, index-composition+2, 1);
			setCoin(baseLine, index-composition+4, 2);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			return 10; // TOLIK kolik je na te primce
		}
		// Five rows two apart with coins at offsets -2 and 0, then -2 and +2 three times, then -2
		// and 0 again. It reserves 10 rows.
		if(rnd < coinProbability[15]) {
			int composition = 2;
			if(index - composition < LeftBoundary) index += composition;
			if(index + composition > RightBoundary) index-=composition;

			setCoin(baseLine, index-composition, 0);
			setCoin(baseLine, index-composition+2, 1);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 6);
			setCoin(baseLine, index-composition+4, 1);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 5);
			setCoin(baseLine, index-composition+4, 0);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 4);
			setCoin(baseLine, index-composition+4, 6);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			baseLine = baseLine.Next;
			baseLine = baseLine.Next;

			setCoin(baseLine, index-composition, 3);
			setCoin(baseLine, index-composition+2, 4);
			baseLine.Value.id = -900; //ID Cislo je Dulezity! Ve for vice neni mozne
			return 10;
		}
		return 1;
	}

	/// <summary>
	/// Shared coin placement. It sets the cell as a coin with id -900, positions its sprite at the
	/// column and row coordinates, starts the animation at startFrame, and records the cell in the
	/// row's used list. It leaves the row id to the caller.
	/// </summary>
	public static void setCoin(LinkedListNode<GridManager.Line> baseLine, int index, int startFrame) {
		baseLine.Value.objects[index].Set(GridData.GridDataType.coin,-900,true);
		baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
		baseLine.Value.objects[index].sprite.GetComponent<tk2dAnimatedSprite>().PlayFromFrame(startFrame);
		baseLine.Value.used[baseLine.Value.usedIndex++] = index;
	}

	/// <summary>
	/// Places a white pixel (bonus type, id -100) and returns the rows used. The first
	/// EasyWhitePixelsGenerated calls ignore index and pick a column from playerLeft-3 to
	/// playerRight+2, kept strictly inside the boundaries. For example, playerLeft 0 with
	/// LeftBoundary 0 can only land on column 1 or more.
	/// </summary>
	public static int genWhitepixel(LinkedListNode<GridManager.Line> baseLine, int index, int playerLeft, int playerRight) {
		if(whitePixelsGenerated < EasyWhitePixelsGenerated) {
			whitePixelsGenerated++;
			index = UnityEngine.Random.Range(playerLeft - 3, playerRight + 3);
			if(index <= LeftBoundary) index = LeftBoundary + 1;
			if(index >= RightBoundary) index = RightBoundary - 1;
		}
		// A cell without a sprite takes one from GridData.pool, activates it and records the cell
		// in used; a cell that already has a sprite reuses it.
		if(baseLine.Value.objects[index].sprite == null) {
			baseLine.Value.objects[index].sprite = GridData.pool.Pop();
			baseLine.Value.objects[index].sprite.gameObject.SetActive(true);
			baseLine.Value.used[baseLine.Value.usedIndex++] = index;
		}
		baseLine.Value.objects[index].Set(GridData.GridDataType.bonus,-100,true);
		baseLine.Value.id = -100;
		baseLine.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
		// For sizes above 1, the sprite is shifted by -5, -5 and doubled in scale, and the cell to
		// its left plus both matching cells on the next row join the pixel. index-1 stays inside
		// the window because both callers supply an index above LeftBoundary.
		if(whitepixelSize > 1) {
			baseLine.Value.objects[index].sprite.Translate(-5f, -5f, 0f);
			baseLine.Value.objects[index].sprite.GetComponent<tk2dSprite>().scale = new Vector3(2, 2, 1);
			baseLine.Value.objects[index-1].Set(GridData.GridDataType.bonus,-100,true);
			baseLine.Next.Value.objects[index].Set(GridData.GridDataType.bonus,-100,true);
			baseLine.Next.Value.objects[index-1].Set(GridData.GridDataType.bonus,-100,true);
			baseLine.Next.Value.id = -100;
			return whitepixelSize;
		}
		return 1;
	}

	/// <summary>
	/// Decides what appears at baseLine for one spawn step and returns the rows it occupies. On 1
	/// call in bonusRangeMax it tries a bonus, then a white pixel, then a coin. Otherwise it draws
	/// a shape through getSomeObject and may flag one of the shape's rows as a collectible.
	/// </summary>
	public static int genObject(LinkedListNode<GridManager.Line> baseLine, int fallSteps, int playerLeft, int playerRight, int hatId, int PlayerSize) {
		int rand = UnityEngine.Random.Range(0, bonusRangeMax);
		if(rand == 0) {
			// UnityEngine.Random.Range with ints excludes the upper bound, so the column runs from
			// LeftBoundary+1 to RightBoundary-2.
			int index = UnityEngine.Random.Range(LeftBoundary + 1, RightBoundary - 1);
			// A bonus needs bonusDistanceInSteps since the last one. With hatId 12 the player size
			// must also be at least 3.
			bool canBonus = fallSteps - lastBonusSteps > bonusDistanceInSteps && (hatId != 12 || PlayerSize >= 3);
			// The chance grows with time past the minimum distance: 1 in 20 right after it,
			// improving by one step per 20 fallSteps, with a floor of 1 in 3. For example, 100
			// steps past gives 1 in 15, and 400 steps past gives 1 in 3.
			int bonusChance = 20 - (fallSteps - lastBonusSteps - bonusDistanceInSteps) / 20;
			if(bonusChance < 3) bonusChance = 3;

			// A due scheduled bomb enters this block even when the normal roll fails or the
			// minimum distance has not been reached.
			if((canBonus && allowedBonussesCount > 0 && UnityEngine.Random.Range(0, bonusChance) < 1) || (nexBombInSteps > 0 && nexBombInSteps <= fallSteps)) {
				bonusReadyToGen.Clear();
				// Any pending bomb, due or not, takes the slot as the only candidate.
				if(nexBombInSteps > 0) {
					bonusReadyToGen.Add(0);
				} else if(hatId == 10) {
					if(allowedBonuses[5] > 0 && fallSteps > lastBonusDist[5] + BonusItem.spawnFrequency[5, allowedBonuses[5] - 1] * 0.5f) {
						lastBonusSteps = fallSteps;
						bonusReadyToGen.Add(5);
						if(UnityEngine.Random.Range(0, 5) > 0) {
							bonusReadyToGen.Add(5);
							bonusReadyToGen.Add(5);
						}
					}
				} else {
					// Each owned bonus becomes a candidate once fallSteps passes its last spawn
					// plus its level's interval. Hats 9 and 14 scale that whole sum by 0.85: a
					// last spawn of 1000 with interval 600 gives 1600, or 1360 with those hats.
					for(int i=0;i<allowedBonussesCount;i++) {
						float distance = lastBonusDist[allowedBonusesId[i]] + BonusItem.spawnFrequency[allowedBonusesId[i], allowedBonuses[allowedBonusesId[i]] - 1];
						if(hatId == 9 || hatId == 14) distance *= 0.85f;
						if(fallSteps > distance) {
							bonusReadyToGen.Add(allowedBonusesId[i]);
							lastBonusSteps = fallSteps;
						}
					}
				}

				if(bonusReadyToGen.Count > 0) {
					// size tracks the rows the current item covers. It starts at 2 and becomes 3
					// for a 2 by 2 item or 4 for a 3 by 3 item. prevSize keeps the first item's
					// value once a second item starts.
					int size = 2;
					int prevSize = 3;
					int prevBonus = -1;
					// One item is placed, or two when more than two candidates exist. With two
					// candidates it is one or two at random; with one candidate it is always one.
					int bonusCount = 1;
					if(bonusReadyToGen.Count > 2) bonusCount++;
					else bonusCount += UnityEngine.Random.Range(0, bonusReadyToGen.Count);

					for(int k=0;k<bonusCount;k++) {
						int bonusIndex = UnityEngine.Random.Range(0, bonusReadyToGen.Count);
						// The second item goes half the window width to the right, wrapping past
						// RightBoundary. In window 0 to 30, index 25 becomes 40 and then 10.
						if(k == 1) {
							index += (RightBoundary - LeftBoundary) / 2;
							if(index > RightBoundary) index -= RightBoundary - LeftBoundary;
							// The second pick avoids the list slot used first, though a repeated
							// id in another slot can still give the same bonus twice.
							if(bonusIndex == prevBonus) bonusIndex = (bonusIndex + 1) % bonusReadyToGen.Count;
							prevSize = size;
							size = 2;
						} else {
							prevBonus = bonusIndex;
						}

						// Each bonus id maps to a grid type and to a level below which it is drawn
						// as a 2 by 2 item instead of 3 by 3.
						GridData.GridDataType type = GridData.GridDataType.bomb;
						bool placed = true;
						bool small = false;
						switch(bonusReadyToGen[bonusIndex]) {
						case 0:
							type = GridData.GridDataType.bomb;
							small = allowedBonuses[0] < 4;
							break;
						case 1:
							type = GridData.GridDataType.megaPixel;
							small = allowedBonuses[1] < 3;
							break;
						case 2:
							type = GridData.GridDataType.destroyer;
							small = allowedBonuses[2] < 4;
							break;
						case 3:
							type = GridData.GridDataType.striker;
							small = allowedBonuses[3] < 3;
							break;
						case 5:
							type = GridData.GridDataType.aura;
							small = allowedBonuses[5] < 4;
							break;
						case 6:
							type = GridData.GridDataType.slowDown;
							small = allowedBonuses[6] < 2;
							break;
						case 7:
							type = GridData.GridDataType.coinMagnet;
							small = allowedBonuses[7] < 3;
							break;
						// Ids without a case, such as 4, leave placed false and skip the placement
						// block below.
						default:
							placed = false;
							break;
						}

						if(placed) {
							// A 2 by 2 item moves one column left when possible and puts its
							// sprite between the four cells on this row and the next. A 3 by 3
							// item is moved off either boundary column, with its sprite on the
							// middle cell of the next row.
							if(small) {
								if(index > LeftBoundary) index--;
								baseLine.Value.objects[index].Set(type, -501, true);
								baseLine.Value.objects[index].sprite.position = new Vector3((GridData.posX[index] + GridData.posX[index+1]) / 2, (baseLine.Value.yPos + baseLine.Next.Value.yPos) / 2, 0);
								size++;
							} else {
								if(index == LeftBoundary) index++;
								if(index == RightBoundary) index--;
								baseLine.Next.Value.objects[index].Set(type, -501, true);
								baseLine.Next.Value.objects[index].sprite.position = new Vector3(GridData.posX[index], baseLine.Value.yPos, 0);
								size += 2;
							}
							// A bomb at level 7 or more schedules one follow-up bomb 75 fallSteps
							// later. Placing that follow-up finds the schedule set and clears it,
							// so bombs come at most in pairs.
							if(bonusReadyToGen[bonusIndex] == 0) {
								if(allowedBonuses[0] >= 7 && nexBombInSteps < 0)
									nexBombInSteps = fallSteps + 75;
								else
									nexBombInSteps = -1;
							}
						}

						// The spawn time is recorded for the chosen id even when nothing was
						// placed.
						lastBonusDist[bonusReadyToGen[bonusIndex]] = fallSteps;
						// Tags the covered rows with -501, including a third row for a 3 by 3
						// item.
						baseLine.Value.id = -501;
						baseLine.Next.Value.id = -501;
						if(size == 4) baseLine.Next.Next.Value.id = -501;
						// Marks the footprint columns: p runs from 0 to 1 for size 3 (index and
						// index+1) and from -1 to 1 for size 4.
						for(int p = 3 - size; p < 2; p++) {
							baseLine.Value.objects[index + p].Set(type, -501, false);
							baseLine.Next.Value.objects[index + p].Set(type, -501, false);
							if(size == 4) baseLine.Next.Next.Value.objects[index + p].Set(type, -501, false);
						}

						// Ids 3, 4 and 5 get the larger scale (2 or 3); the others get 1.6 or 2.2.
						// The sprite cell is recorded in the used list of the row that holds it.
						float scale;
						if(size == 3) {
							scale = (bonusReadyToGen[bonusIndex] < 3 || bonusReadyToGen[bonusIndex] > 5) ? 1.6f : 2f;
							baseLine.Value.objects[index].sprite.GetComponent<tk2dSprite>().scale = new Vector3(scale, scale, 1);
							baseLine.Value.used[baseLine.Value.usedIndex++] = index;
						} else {
							scale = (bonusReadyToGen[bonusIndex] < 3 || bonusReadyToGen[bonusIndex] > 5) ? 2.2f : 3f;
							baseLine.Next.Value.objects[index].sprite.GetComponent<tk2dSprite>().scale = new Vector3(scale, scale, 1);
							baseLine.Next.Value.used[baseLine.Next.Value.usedIndex++] = index;
						}
					}
					// Returns the larger footprint of the two items. With one item prevSize is
					// still 3, so a lone 2 by 2 item reports 3 and a lone 3 by 3 item reports 4.
					return prevSize > size ? prevSize : size;
				}
			}

			// Reached when no bonus was placed; half of these calls give a white pixel.
			if(UnityEngine.Random.Range(0, whitePixelMaxRange) < 2)
				return genWhitepixel(baseLine, index, playerLeft, playerRight);

			// The first EasyCoinsGenerated coin placements start at a column from playerLeft-3 to
			// playerRight+2, kept strictly inside the boundaries.
			if(coinsGenerated < EasyCoinsGenerated) {
				coinsGenerated++;
				index = UnityEngine.Random.Range(playerLeft - 3, playerRight + 3);
				if(index <= LeftBoundary) index = LeftBoundary + 1;
				if(index >= RightBoundary) index = RightBoundary - 1;
			}
			return genCoin(baseLine, index, hatId);
		}

		// The shape just drawn carries id idCounter, so indexes[idCounter] identifies it below.
		int shift = getSomeObject(baseLine, playerLeft, playerRight, hatId);
		// Collectibles only go on catalogue shapes with an index from 1 to 99, so custom shapes,
		// index 0 and evilShape's -1 are excluded. The shape must be big, or small while
		// ColorManager.aktual is below 5.
		if(allowCollectible && indexes[idCounter] > 0 && indexes[idCounter] < OwnShapeConst) {
			if(gridObjects[indexes[idCounter]].category == GridObject.Category.big ||
			   (ColorManager.aktual < 5 && gridObjects[indexes[idCounter]].category == GridObject.Category.small)) {
				// One chance in 8, for a shape of at least one row, once collectibleAfterSteps has
				// passed. The flag goes on the middle row: a 7-row shape returns 8, the loop moves
				// (8-1)/2 = 3 rows, and row 3 of rows 0 to 6 is flagged.
				if(UnityEngine.Random.Range(0, 8) == 0 && shift > 1 && fallSteps > collectibleAfterSteps) {
					for(int t=0;t<(shift - 1) / 2;t++)
						baseLine = baseLine.Next;
					baseLine.Value.collectible = true;
					collectibleCount--;
					allowCollectible = collectibleCount > 0;
					collectibleAfterSteps = fallSteps + CollectibleMenu.stepForFirsGen[ColorManager.aktual];
					generatedCollectibles++;
				}
			}
		}
		return shift;
	}

    /// <summary>
    /// Shop prices in coins. They become GridObject.cost, which orders sortedObjects and drives
    /// toBuy and getObjectFromCategory.
    /// </summary>
    private const int PIXEL_COST = 5;
    private const int HUT_COST = 70;
    private const int SMALL_T_COST = 20;
    private const int ARROW_COST = 65;
    private const int SMALL_CIRCLE_COST = 40;
    private const int BOX_COST = 40;
    private const int HEART_COST = 1150;
    private const int TRIANGLE_COST = 425;
    private const int CIRCLE_COST = 550;
    private const int ROBOFRIEND_COST = 1200;
    private const int MIN_MAX_COST = 80;
    private const int BONE_COST = 800;
    private const int SMILE_COST = 950;
    private const int ZED_COST = 1100;
    private const int TARGET_COST = 725;
    private const int SKULL_COST = 1000;
    private const int SHROOM_COST = 1400;
    private const int TANK_COST = 1600;
    private const int KYRBY_COST = 1800;
    private const int HEADPHONES_COST = 700;
    private const int MONSTER_COST = 1100;
    private const int MONSTER2_COST = 875;
    private const int MONSTER3_COST = 1050;
    private const int PLUSS_COST = 375;
    private const int UFO_COST = 600;
    private const int GAMEPAD_COST = 1075;
    private const int TROPHY_COST = 1200;
    private const int BATFACE_COST = 950;
    private const int BATCLAW_COST = 1125;
    private const int SWORD_COST = 650;
    private const int HOUSE_COST = 850;
    private const int STAR_COST = 390;
    private const int STAR2_COST = 575;
    private const int DUMBBELL_COST = 60;
    private const int DUMBBELL2_COST = 450;
    private const int CAR_COST = 525;
    private const int TRUCK_COST = 750;
    private const int KITTY_COST = 2500;
    private const int SMALL_S_COST = 20;
    private const int SMALL_Z_COST = 20;
    private const int SMALL_STAR_COST = 20;
    private const int SMALL_X_COST = 25;
    private const int COIN_SHAPE_COST = 30;
    private const int NUMBER_5_COST = 475;
    private const int EXTRA_T_COST = 250;
    private const int BABYALIEN_COST = 300;
    private const int HEART_2_COST = 325;
    private const int DOLL_COST = 225;
    /// <summary>
    /// Tied to OwnShapeConst, so changing that constant also changes this price.
    /// </summary>
    private const int CHAIN_COST = OwnShapeConst;
    private const int PLANE_COST = 90;
    private const int NOTE_COST = 150;
    private const int GOBLET_COST = 200;
    private const int SPARK_COST = 175;
    private const int FILM_COST = 60;
    private const int PADLOCK_COST = 350;
    private const int BADGE_COST = 400;
    private const int HOURGLASS_COST = 125;
    private const int PRINTER_COST = 70;
    private const int ANCHOR_COST = 60;
    private const int MONITOR_COST = 975;
    private const int SPARTAN_COST = 900;
    private const int TREE_COST = 825;
    private const int TREE2_COST = 500;
    private const int KEY_COST = 60;
    private const int NINJAHEAD_COST = 1500;
    private const int ANDY_COST = 6000;
    private const int SUBMARINE_COST = 4500;

    /// <summary>
    /// Chooses a category, then an equipped catalogue shape or an enabled custom shape, gives it
    /// the next id, draws it, and returns the rows drawn plus one spacing row. During the easy
    /// start it narrows the boundary window so the shape lands beside the player rather than on top
    /// of it.
    /// </summary>
    public static int getSomeObject(LinkedListNode<GridManager.Line> baseLine, int leftPlayer, int rightPlayer, int hatId)
	{
		// Wraps so the pre-increment below never goes past slot 999 of names and indexes.
		if(idCounter >= 999) idCounter = -1;

		int rand = UnityEngine.Random.Range(0, probability[2]);
		if(rand < probability[0]) rand = 0;
		else { 
			if(rand < probability[1]) rand = 1; else rand = 2;
			// A small or big roll falls back to auto when that category has nothing to spawn.
			if(equipedObjects[rand].Count + allowedOwn[rand].Count < 1) rand = 0;
		}
		
		// Catalogue and custom shapes share one roll. With 4 equipped entries and 2 custom shapes,
		// a roll of 5 selects custom shape 1.
		int shapeRand = UnityEngine.Random.Range(0, equipedObjects[rand].Count + allowedOwn[rand].Count);
		bool isOwnObject = shapeRand >= equipedObjects[rand].Count;
		if(isOwnObject) shapeRand -= equipedObjects[rand].Count;

		// With hatId 15 and the easy start over, a small-category roll has 1 chance in 5 to draw
		// evilShape instead, at a random column, recorded with index -1.
		if(rand == 1 && hatId == EasyShapeGenerated && shapeGenerated >= EasyShapeGenerated && UnityEngine.Random.Range(0,5) == 0) {
			indexes[++idCounter] = -1;
			return evilShape(baseLine, idCounter, UnityEngine.Random.Range(LeftBoundary, RightBoundary + 1)) + 1;
		}

		// Custom shapes are offset by OwnShapeConst so genObject can tell them from catalogue
		// types.
		if(isOwnObject) indexes[++idCounter] = allowedOwn[rand][shapeRand].type + OwnShapeConst;
		else
			indexes[++idCounter] = equipedObjects[rand][shapeRand].type;

		// The shape goes beside the player, on the side away from the player's centre. If that
		// centre is in the left half, LeftBoundary moves just right of the player and the anchor
		// prev-1 is clamped against it, pushing the shape flush to that edge; player 10 to 12 in
		// window 0 to 29 sets LeftBoundary 13, and HUT is clamped to anchor 15, covering 13 to 18.
		// Otherwise RightBoundary moves just left of the player. The boundary is restored before
		// returning.
		if(shapeGenerated == 0) { //For the first shape that appears after start
			shapeGenerated++;
			if((rightPlayer-leftPlayer) / 2 + leftPlayer <= (RightBoundary + 1) / 2) {
				int prev = LeftBoundary;
				LeftBoundary = rightPlayer + 1;
				int shift = (isOwnObject ? drawOwnShape(baseLine, prev-1, allowedOwn[rand][shapeRand].type, idCounter)
										 : equipedObjects[rand][shapeRand].genFce(baseLine, idCounter, prev-1)) + 1;
				LeftBoundary = prev;
				return shift;
			} else {
				int prevr = RightBoundary;
				RightBoundary = leftPlayer - 1;
				int shift = (isOwnObject ? drawOwnShape(baseLine, prevr+1, allowedOwn[rand][shapeRand].type, idCounter)
										 : equipedObjects[rand][shapeRand].genFce(baseLine, idCounter, prevr+1)) + 1;
				RightBoundary = prevr;
				return shift;
			}
		} else {
			// Applies until EasyShapeGenerated shapes have been counted.
			if(shapeGenerated < EasyShapeGenerated) {
				shapeGenerated ++;
				// After the increment, counts 2, 3, 6, 7, 10, 11, 14 and 15 are placed beside the
				// player, while 4, 5, 8, 9, 12 and 13 fall through to random placement.
				if(shapeGenerated < 4 || (shapeGenerated > 5 && shapeGenerated < 8) ||
					(shapeGenerated > 9 && shapeGenerated < 12) || shapeGenerated > 13) {
					// canLeft is true when more than 14 columns lie right of the player; its
					// branch raises LeftBoundary so the shape lands right of the player. canRight
					// is the same test for the left side. With both true a coin flip decides, and
					// with neither the else branch runs.
					bool canRight = (leftPlayer > LeftBoundary + 14);
					bool canLeft = (rightPlayer < RightBoundary - 14);
					if(canRight && canLeft) canLeft = (UnityEngine.Random.Range(0, 2) == 0);
	
					if(canLeft) {
						int prev = LeftBoundary;
						// The gap to the player is 1 to 3 + shapeGenerated % 4 columns, e.g. 1 to
						// 5 for count 6. The window is kept at least 15 columns wide, enough for
						// submarine's 14-column span, the widest catalogue shape.
						LeftBoundary = rightPlayer + UnityEngine.Random.Range(1,4 + shapeGenerated % 4);
						if(LeftBoundary > RightBoundary - 14) LeftBoundary = RightBoundary - 14;
						int shift = (isOwnObject ? drawOwnShape(baseLine, prev-1, allowedOwn[rand][shapeRand].type, idCounter)
												 : equipedObjects[rand][shapeRand].genFce(baseLine, idCounter, prev-1)) + 1;
						LeftBoundary = prev;
						return shift;
					} else { // BoundaryShift
						int prevr = RightBoundary;
						// Mirror case: RightBoundary drops to a random gap left of the player,
						// stays at least 14 above LeftBoundary, and the anchor prevr+1 is clamped
						// flush against it.
						RightBoundary = leftPlayer - UnityEngine.Random.Range(1,4 + shapeGenerated % 4);
						if(RightBoundary < LeftBoundary + 14) RightBoundary = LeftBoundary + 14;
						int shift = (isOwnObject ? drawOwnShape(baseLine, prevr+1, allowedOwn[rand][shapeRand].type, idCounter)
												 : equipedObjects[rand][shapeRand].genFce(baseLine, idCounter, prevr+1)) + 1;
						RightBoundary = prevr;
						return shift;
					}
				}
			}
		}
		// Normal placement: a random anchor anywhere in the window, which the shape routine then
		// clamps.
		int startIndex = UnityEngine.Random.Range(LeftBoundary, RightBoundary + 1);

		return (isOwnObject ? drawOwnShape(baseLine, startIndex, allowedOwn[rand][shapeRand].type, idCounter)
							: equipedObjects[rand][shapeRand].genFce(baseLine, idCounter, startIndex))
			+ 1;
	}

	/// <summary>
	/// Linear search by save name; returns null when no entry matches.
	/// </summary>
	public static GridObject getObjectByName(string str) {
		for(int i=0;i<gridObjects.Count;i++) {
			if(gridObjects[i].name == str)
				return gridObjects[i];
		}
		return null;
	}

	/// <summary>
	/// Picks a catalogue entry of one category for a shop offer. With coins below 0 it returns a
	/// random bought entry if there is one, otherwise a random unlocked one. With coins of 0 or
	/// more it looks for an unbought, unlocked entry priced so the coins cover 60 to 85 percent of
	/// it, and falls back to the random choice otherwise.
	/// </summary>
	public static GridObject getObjectFromCategory(int category, int coins, int missionComplete, int coloredPixels) {
		if(allowedObjects[category].Count > 0 && coins < 0)
			return allowedObjects[category][UnityEngine.Random.Range(0, allowedObjects[category].Count)];

		if(coins < 0) {
			int round = 0;
			// For big, the three most expensive entries by the costs below (ANDY, SUBMARINE and
			// KITTY) are left out of this roll and of the wrap-around, so they are never offered
			// here.
			int index = UnityEngine.Random.Range(0, sortedObjects[category].Count - (category == 2?3:0));  
			while((sortedObjects[category][index].missionToUnlock >= 0 && sortedObjects[category][index].missionToUnlock > missionComplete) ||
			   (sortedObjects[category][index].missionToUnlock < 0 && PixelWallMenu.limitToPassLevel[-1-sortedObjects[category][index].missionToUnlock] > coloredPixels)) {
				// A locked pick walks down to cheaper entries. The first underflow wraps to the
				// top of the range, and a second one gives up at index 0, which is returned even
				// if it is locked.
				index--;
				if(index < 0) {
					index = (category == 2)?(sortedObjects[category].Count - 4):(sortedObjects[category].Count - 1);
					round++;
					if(round == 2) {
						index = 0;
						break;
					}
				}
			}
			return sortedObjects[category][index];
		}

		// Walks the category in ascending cost order, so the cheapest qualifying entry wins.
		for(int i=0;i<sortedObjects[category].Count;i++) {
			if(!sortedObjects[category][i].bought &&
			   ((sortedObjects[category][i].missionToUnlock >= 0 && sortedObjects[category][i].missionToUnlock <= missionComplete) ||
			   (sortedObjects[category][i].missionToUnlock < 0 && PixelWallMenu.limitToPassLevel[-1-sortedObjects[category][i].missionToUnlock] <= coloredPixels))) {
				// With 800 coins an entry qualifies if its cost is above about 941 and below about
				// 1333, e.g. SMILE or BATFACE at 950.
				float ratio = ((float)coins / (float)sortedObjects[category][i].cost);
				if(ratio > 0.6f && ratio < 0.85f)
					return sortedObjects[category][i];
			}
		}

		// Coins of 0 give a ratio of 0, so they always reach this fallback.
		return getObjectFromCategory(category, -1, missionComplete, coloredPixels);
	}
	
	/// <summary>
	/// Returns a random bought entry, using the same category weights as getSomeObject and falling
	/// back to auto. After init() the auto pool always has entries, because ONE PIXEL, HUT, SMALL-T
	/// and ARROW are bought from the start.
	/// </summary>
	public static GridObject getAllowedObject()
	{
		int rand = UnityEngine.Random.Range(0, probability[2]);
		if(rand < probability[0]) rand = 0;
		else { 
			if(rand < probability[1]) rand = 1; else rand = 2;
			if(allowedObjects[rand].Count < 1) rand = 0;
		}
		int shapeRand = UnityEngine.Random.Range(0, allowedObjects[rand].Count);

		return allowedObjects[rand][shapeRand];
	}
	
	/// <summary>
	/// The heart is two mirrored halves: the left half ends at column start and the right half
	/// begins at start+1, covering start-4 to start+5 over 7 rows. With LeftBoundary 0, an anchor
	/// of 2 becomes 4 and the heart covers 0 to 9. If the window is narrower than 10 columns, the
	/// right clamp runs last and wins.
	/// </summary>
	public static int heart(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		names[id] = "HEART";
		leftHeart(baseLine, id, start, true);
		rightHeart(baseLine, id, start+1, true);
		return 7;
	}
	
	/// <summary>
	/// Draws the left half row by row, narrowing toward column end at the bottom. both selects the
	/// recorded width: 10 for a whole heart, 5 for a half.
	/// </summary>
	private static void leftHeart(LinkedListNode<GridManager.Line> baseLine, int id, int end, bool both) {
		fillLine(baseLine, end-3, end-1, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, end-4, end, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, end-4, end, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, end-3, end, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, end-2, end, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, end-1, end, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, end, end, id, both?10:5, 7);
	}
	
	/// <summary>
	/// Mirror of leftHeart, growing rightward from column start.
	/// </summary>
	private static void rightHeart(LinkedListNode<GridManager.Line> baseLine, int id, int start, bool both) {
		fillLine(baseLine, start+1, start+3, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+4, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+4, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+3, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+2, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, both?10:5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, both?10:5, 7);
	}
	
	/// <summary>
	/// Single cell, clamped straight into the window.
	/// </summary>
	public static int onePixel(LinkedListNode<GridManager.Line> baseLine, int id, int start)
	{
		if(start < LeftBoundary) start = LeftBoundary;
		if(start > RightBoundary) start = RightBoundary;
		names[id] = "ONE PIXEL";
		fillLine(baseLine, start, start, id, 1, 1);
		return 1;
	}

	/// <summary>
	/// One cell on top of a row of three, 2 rows in all.
	/// </summary>
	public static int smallT(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 1 < LeftBoundary) start = LeftBoundary+1;
		if(start + 1 > RightBoundary) start = RightBoundary-1;
		names[id] = "SMALL-T";
		fillLine(baseLine, start, start, id, 3, 2);
		fillLine(baseLine.Next, start-1, start+1, id, 3, 2);
		return 2;
	}
	
	/// <summary>
	/// Right triangle: every row starts at start-2, and its right end shrinks from start+3 to
	/// start-2, giving rows of 6, 5, 4, 3, 2 and 1 cells, 21 in all.
	/// </summary>
	public static int triangle(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		names[id] = "TRIANGLE";
		for(int i=start+3;i >= start-2;i--) {
			fillLine(baseLine, start-2, i, id, 6, 6);
			baseLine = baseLine.Next;
		}
		return 6;
	}

	/// <summary>
	/// Roof of widening rows of 2, 4 and 6 cells above two legs, 4 rows in all. Unlike most
	/// routines, it writes names[id] after drawing.
	/// </summary>
	public static int hut(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start, start+1, id, 6, 4);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 6, 4);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 6, 4);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 6, 4);
		fillLine(baseLine, start+2, start+2, id, 6, 4);
		names[id] = "HUT";
		return 4;
	}
	
	/// <summary>
	/// A 7-cell bar with a single cell and a 2-cell step above and below it. A coin flip puts those
	/// on the left or right side, and the side chosen decides the label written to names[id].
	/// </summary>
	public static int arrow(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		int index = 0;
		if(UnityEngine.Random.Range(0,2) == 0) index = 2;
		fillLine(baseLine, start-1+index, start-1+index, id, 7, 5);
		baseLine = baseLine.Next;
		if(index == 0) fillLine(baseLine, start-2, start-1, id, 7, 5);
		else fillLine(baseLine, start+1, start+2, id, 7, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 5);
		baseLine = baseLine.Next;
		if(index == 0) fillLine(baseLine, start-2, start-1, id, 7, 5);
		else fillLine(baseLine, start+1, start+2, id, 7, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1+index, start-1+index, id, 7, 5);
		if(index == 0) names[id] = "LEFT ARROW";
		else names[id] = "RIGHT ARROW";
		return 5;
	}
	
	/// <summary>
	/// Nine rows within start-4 to start+3, whose right edge recedes toward the middle rows and
	/// grows back.
	/// </summary>
	public static int pMan(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-2, start+2, id, 8, 9);
		baseLine = baseLine.Next; 
		fillLine(baseLine, start-3, start+3, id, 8, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+2, id, 8, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start, id, 8, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-1, id, 8, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start, id, 8, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+2, id, 8, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 8, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 8, 9);
		baseLine = baseLine.Next;
		names[id] = "P-MAN";
		return 9;
	}

	/// <summary>
	/// Hollow 7 by 7 ring: 5-cell top and bottom rows, 2-cell shoulders, and single side cells on
	/// the three middle rows.
	/// </summary>
	public static int circle(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-2, start+2, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 7, 7);
		fillLine(baseLine, start+2, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		for(int i=0;i<3;i++) {
			fillLine(baseLine, start-3, start-3, id, 7, 7);
			fillLine(baseLine, start+3, start+3, id, 7, 7);
			baseLine = baseLine.Next;
		}
		fillLine(baseLine, start-3, start-2, id, 7, 7);
		fillLine(baseLine, start+2, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 7);
		names[id] = "CIRCLE";
		return 7;
	}
	
	/// <summary>
	/// A 7 by 7 ring like circle, with a centre column and a middle row broken around the centre
	/// cell.
	/// </summary>
	public static int target(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-2, start+2, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 7, 7);
		fillLine(baseLine, start, start, id, 7, 7);
		fillLine(baseLine, start+3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 7, 7);
		fillLine(baseLine, start, start, id, 7, 7);
		fillLine(baseLine, start+3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-1, id, 7, 7);
		fillLine(baseLine, start + 1, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 7, 7);
		fillLine(baseLine, start, start, id, 7, 7);
		fillLine(baseLine, start+3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 7, 7);
		fillLine(baseLine, start, start, id, 7, 7);
		fillLine(baseLine, start+3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 7);
		names[id] = "TARGET";
		return 7;
	}
	
	/// <summary>
	/// A two-cell stroke that moves right for four rows and back left for three, so its point is on
	/// the right; 5 columns by 7 rows.
	/// </summary>
	public static int genMin(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		for(int i=-2;i<1;i++) {
			fillLine(baseLine, start+i, start+1+i, id, 5,7);
			baseLine = baseLine.Next;
		}
		for(int i=1;i>=-2;i--) {
			fillLine(baseLine, start+i, start+1+i, id, 5,7);
			baseLine = baseLine.Next;
		}
		names[id] = "LOWER_THAN";
		return 7;
	}
	
	/// <summary>
	/// The opposite stroke: it starts at the right, moves left for four rows and back right for
	/// three, so its point is on the left.
	/// </summary>
	public static int genMax (LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		for(int i=1;i >=-2;i--) {
			fillLine(baseLine, start+i, start+1+i, id, 5,7);
			baseLine = baseLine.Next;
		}
		for(int i = - 1; i < 2;i++) {
			fillLine(baseLine, start+i, start+1+i, id, 5,7);
			baseLine = baseLine.Next;
		}
		names[id] = "GREATER_THAN";
		return 7;
	}
	
	/// <summary>
	/// Picks either variant with equal odds. names[id] receives the variant's own label, not
	/// "MIN/MAX".
	/// </summary>
	public static int minMax(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(UnityEngine.Random.Range(0, 2) == 0)
			return genMax(baseLine, id, start);
		return genMin(baseLine, id, start);
	}
	
	/// <summary>
	/// Hollow 3 by 3 square.
	/// </summary>
	public static int box(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 1 < LeftBoundary) start = LeftBoundary + 1;
		if(start + 1 > RightBoundary) start = RightBoundary - 1;
		fillLine(baseLine, start-1, start+1, id, 3, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 3, 3);
		fillLine(baseLine, start+1, start+1, id, 3, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 3, 3);
		names[id] = "BOX";
		return 3;
	}
	
	/// <summary>
	/// 4 by 4 ring without corners.
	/// </summary>
	public static int smallCircle(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 1 < LeftBoundary) start = LeftBoundary + 1;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start, start+1, id, 4, 4);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 4, 4);
		fillLine(baseLine, start+2, start+2, id, 4, 4);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 4, 4);
		fillLine(baseLine, start+2, start+2, id, 4, 4);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 4, 4);
		names[id] = "SMALL CIRCLE";
		return 4;
	}
	
	/// <summary>
	/// Bar with two-pronged ends, 12 columns (start-5 to start+6) by 5 rows.
	/// </summary>
	public static int bone(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 5 < LeftBoundary) start = LeftBoundary + 5;
		if(start + 6 > RightBoundary) start = RightBoundary - 6;
		fillLine(baseLine, start-4, start-3, id, 12, 5);
		fillLine(baseLine, start+4, start+5, id, 12, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-5, id, 12, 5);
		fillLine(baseLine, start-3, start+4, id, 12, 5);
		fillLine(baseLine, start+6, start+6, id, 12, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 12, 5);
		fillLine(baseLine, start+5, start+5, id, 12, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-5, id, 12, 5);
		fillLine(baseLine, start-3, start+4, id, 12, 5);
		fillLine(baseLine, start+6, start+6, id, 12, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-3, id, 12, 5);
		fillLine(baseLine, start+4, start+5, id, 12, 5);
		names[id] = "BONE";
		return 5;
	}
	
	/// <summary>
	/// 7 by 7 face with gaps in the third and fifth rows and notched corners in the sixth.
	/// </summary>
	public static int smile(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-2, start+2, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 7);
		fillLine(baseLine, start-3, start-3, id, 7, 7);
		fillLine(baseLine, start+3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 7);
		fillLine(baseLine, start-3, start-3, id, 7, 7);
		fillLine(baseLine, start+3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 7, 7);
		fillLine(baseLine, start+2, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 7);
		names[id] = "SMILE";
		return 7;
	}
	
	/// <summary>
	/// 7 by 7 shape with three solid middle rows and a bottom row of four separate cells.
	/// </summary>
	public static int ghost(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-2, start+2, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 7);
		fillLine(baseLine, start-3, start-3, id, 7, 7);
		fillLine(baseLine, start+3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 7, 7);
		fillLine(baseLine, start-1, start-1, id, 7, 7);
		fillLine(baseLine, start+1, start+1, id, 7, 7);
		fillLine(baseLine, start+3, start+3, id, 7, 7);
		names[id] = "GHOST";
		return 7;
	}
	
	/// <summary>
	/// 9 by 9 shape: a widening top, three full rows, a broken row, then narrowing rows.
	/// </summary>
	public static int shroom(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 4 > RightBoundary) start = RightBoundary - 4;
		fillLine(baseLine, start-2, start+2, id, 9, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 9, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 9, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 9, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 9, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 9, 9);
		fillLine(baseLine, start-1, start+1, id, 9, 9);
		fillLine(baseLine, start+3, start+3, id, 9, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 9, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 9, 9);
		baseLine = baseLine.Next;
		names[id] = "SHROOM";
		return 9;
	}

	/// <summary>
	/// 7 columns by 8 rows, with single centre cells in the third and fourth rows and three
	/// separate cells in the last.
	/// </summary>
	public static int skull(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-2, start+2, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 7, 8);
		fillLine(baseLine, start-3, start-3, id, 7, 8);
		fillLine(baseLine, start+3, start+3, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 7, 8);
		fillLine(baseLine, start, start, id, 7, 8);
		fillLine(baseLine, start+3, start+3, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 7, 8);
		fillLine(baseLine, start, start, id, 7, 8);
		fillLine(baseLine, start+2, start+2, id, 7, 8);
		names[id] = "SKULL";
		return 8;
	}

	/// <summary>
	/// 11 by 7 shape whose second row is a 9-cell bar shifted two columns left or right at random.
	/// Both choices stay within start-5 to start+5.
	/// </summary>
	public static int tank(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 5 < LeftBoundary) start = LeftBoundary + 5;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start-2, start+2, id, 11, 7);
		baseLine = baseLine.Next;
		int rand = UnityEngine.Random.Range(0, 2);
		fillLine(baseLine, start-3-2*rand, start+5-2*rand, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start+5, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-4, id, 11, 7);
		fillLine(baseLine, start-2, start-2, id, 11, 7);
		fillLine(baseLine, start, start, id, 11, 7);
		fillLine(baseLine, start+2, start+2, id, 11, 7);
		fillLine(baseLine, start+4, start+5, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 11, 7);
		baseLine = baseLine.Next;
		names[id] = "TANK";
		return 7;
	}

	/// <summary>
	/// 11 by 8 shape with gaps in its third, fourth and sixth rows and two separate pieces in the
	/// last row.
	/// </summary>
	public static int kyrby(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 5 < LeftBoundary) start = LeftBoundary + 5;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start-2, start+2, id, 11, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 11, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-1, id, 11, 8);
		fillLine(baseLine, start+1, start+1, id, 11, 8);
		fillLine(baseLine, start+3, start+4, id, 11, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-1, id, 11, 8);
		fillLine(baseLine, start+1, start+1, id, 11, 8);
		fillLine(baseLine, start+3, start+5, id, 11, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start+5, id, 11, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start, id, 11, 8);
		fillLine(baseLine, start+2, start+5, id, 11, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 11, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 11, 8);
		fillLine(baseLine, start+2, start+3, id, 11, 8);
		baseLine = baseLine.Next;
		names[id] = "KYRBY";
		return 8;
	}

	/// <summary>
	/// 10 by 8 shape spanning start-4 to start+5.
	/// </summary>
	public static int invader1(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start-2, start-2, id, 10, 8);
		fillLine(baseLine, start+3, start+3, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 10, 8);
		fillLine(baseLine, start+2, start+2, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 10, 8);
		fillLine(baseLine, start, start+1, id, 10, 8);
		fillLine(baseLine, start+3, start+4, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+5, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 10, 8);
		fillLine(baseLine, start-2, start+3, id, 10, 8);
		fillLine(baseLine, start+5, start+5, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 10, 8);
		fillLine(baseLine, start-2, start-2, id, 10, 8);
		fillLine(baseLine, start+3, start+3, id, 10, 8);
		fillLine(baseLine, start+5, start+5, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 10, 8);
		fillLine(baseLine, start+2, start+2, id, 10, 8);
		baseLine = baseLine.Next;
		names[id] = "INVADER1";
		return 8;
	}

	/// <summary>
	/// 10 by 9 shape spanning start-4 to start+5.
	/// </summary>
	public static int invader2(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start, start+1, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 10, 9);
		fillLine(baseLine, start, start+1, id, 10, 9);
		fillLine(baseLine, start+3, start+4, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+5, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+5, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 10, 9);
		fillLine(baseLine, start+2, start+2, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 10, 9);
		fillLine(baseLine, start, start+1, id, 10, 9);
		fillLine(baseLine, start+3, start+3, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 10, 9);
		fillLine(baseLine, start-1, start-1, id, 10, 9);
		fillLine(baseLine, start+2, start+2, id, 10, 9);
		fillLine(baseLine, start+4, start+4, id, 10, 9);
		baseLine = baseLine.Next;
		names[id] = "INVADER2";
		return 9;
	}

	/// <summary>
	/// 12 by 8 shape spanning start-5 to start+6.
	/// </summary>
	public static int invader3(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 5 < LeftBoundary) start = LeftBoundary + 5;
		if(start + 6 > RightBoundary) start = RightBoundary - 6;
		fillLine(baseLine, start-1, start+2, id, 12, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+4, id, 12, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+5, id, 12, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-3, id, 12, 8);
		fillLine(baseLine, start, start+1, id, 12, 8);
		fillLine(baseLine, start+4, start+5, id, 12, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+5, id, 12, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-1, id, 12, 8);
		fillLine(baseLine, start+2, start+3, id, 12, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 12, 8);
		fillLine(baseLine, start, start+1, id, 12, 8);
		fillLine(baseLine, start+3, start+4, id, 12, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-4, id, 12, 8);
		fillLine(baseLine, start+5, start+6, id, 12, 8);
		baseLine = baseLine.Next;
		names[id] = "INVADER3";
		return 8;
	}
	
	/// <summary>
	/// 5 columns by 6 rows.
	/// </summary>
	public static int skullBoy(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-2, start+2, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 5, 6);
		fillLine(baseLine, start, start, id, 5, 6);
		fillLine(baseLine, start+2, start+2, id, 6, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 5, 6);
		fillLine(baseLine, start, start, id, 5, 6);
		fillLine(baseLine, start+2, start+2, id, 6, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 5, 6);
		fillLine(baseLine, start+1, start+1, id, 5, 6);
		baseLine = baseLine.Next;
		names[id] = "SKULLBOY";
		return 6;
	}
	
	/// <summary>
	/// Plus sign with two-cell-thick arms, 6 by 6.
	/// </summary>
	public static int pluss(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start, start+1, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 6, 6);
		baseLine = baseLine.Next;
		names[id] = "PLUS";
		return 6;
	}
	
	/// <summary>
	/// 8 by 5 shape spanning start-3 to start+4.
	/// </summary>
	public static int ufo(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 4 > RightBoundary) start = RightBoundary - 4;
		fillLine(baseLine, start-1, start+2, id, 8, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 8, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 8, 5);
		fillLine(baseLine, start+3, start+3, id, 8, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+4, id, 8, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-1, id, 8, 5);
		fillLine(baseLine, start+2, start+3, id, 8, 5);
		baseLine = baseLine.Next;
		names[id] = "UFO";
		return 5;
	}
	
	/// <summary>
	/// 10 by 6 shape spanning start-4 to start+5.
	/// </summary>
	public static int gamePad(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start-3, start+4, id, 10, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-3, id, 10, 6);
		fillLine(baseLine, start-1, start+2, id, 10, 6);
		fillLine(baseLine, start+4, start+5, id, 10, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 10, 6);
		fillLine(baseLine, start, start+5, id, 10, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-3, id, 10, 6);
		fillLine(baseLine, start-1, start+2, id, 10, 6);
		fillLine(baseLine, start+4, start+5, id, 10, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-1, id, 10, 6);
		fillLine(baseLine, start+2, start+5, id, 10, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-3, id, 10, 6);
		fillLine(baseLine, start+4, start+5, id, 10, 6);
		baseLine = baseLine.Next;
		names[id] = "GAMEPAD";
		return 6;
	}
	
	/// <summary>
	/// 10 by 9 cup with side handles on the third row and a two-cell stem.
	/// </summary>
	public static int trophy(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start-2, start+3, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+4, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 10, 9);
		fillLine(baseLine, start-2, start+3, id, 10, 9);
		fillLine(baseLine, start+5, start+5, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+4, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 10, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 10, 9);
		baseLine = baseLine.Next;
		names[id] = "TROPHY";
		return 9;
	}
	
	/// <summary>
	/// 6 by 9 shape spanning start-2 to start+3.
	/// </summary>
	public static int batFace(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-2, start-2, id, 6, 9);
		fillLine(baseLine, start+3, start+3, id, 6, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-1, id, 6, 9);
		fillLine(baseLine, start+2, start+3, id, 6, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 6, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 6, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 6, 9);
		fillLine(baseLine, start, start+1, id, 6, 9);
		fillLine(baseLine, start+3, start+3, id, 6, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 6, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 6, 9);
		fillLine(baseLine, start+3, start+3, id, 6, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-1, id, 6, 9);
		fillLine(baseLine, start+2, start+3, id, 6, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 6, 9);
		names[id] = "BATFACE";
		return 9;
	}
	
	/// <summary>
	/// 13 by 6 shape covering the full clamp range, start-6 to start+6.
	/// </summary>
	public static int batClaw(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 6 < LeftBoundary) start = LeftBoundary + 6;
		if(start + 6 > RightBoundary) start = RightBoundary - 6;
		fillLine(baseLine, start-1, start-1, id, 13, 6);
		fillLine(baseLine, start+1, start+1, id, 13, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-5, id, 13, 6);
		fillLine(baseLine, start-1, start+1, id, 13, 6);
		fillLine(baseLine, start+5, start+5, id, 13, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start+6, id, 13, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start+6, id, 13, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-5, id, 13, 6);
		fillLine(baseLine, start-3, start+3, id, 13, 6);
		fillLine(baseLine, start+5, start+5, id, 13, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 13, 6);
		baseLine = baseLine.Next;
		names[id] = "BATCLAW";
		return 6;
	}
	
	/// <summary>
	/// Five rows within start-5 to start+6, labelled SWORD whichever branch draws them.
	/// </summary>
	public static int sword(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 5 < LeftBoundary) start = LeftBoundary + 5;
		if(start + 6 > RightBoundary) start = RightBoundary - 6;
		if(UnityEngine.Random.Range(0, 2) > 1) {
			fillLine(baseLine, start-2, start-2, id, 12, 5);
			baseLine = baseLine.Next;
			fillLine(baseLine, start-3, start+5, id, 12, 5);
			baseLine = baseLine.Next;
			fillLine(baseLine, start-5, start-2, id, 12, 5);
			fillLine(baseLine, start+6, start+6, id, 12, 5);
			baseLine = baseLine.Next;
			fillLine(baseLine, start-3, start+5, id, 12, 5);
			baseLine = baseLine.Next;
			fillLine(baseLine, start-2, start-2, id, 12, 5);
		} else {
			fillLine(baseLine, start+3, start+3, id, 12, 5);
			baseLine = baseLine.Next;
			fillLine(baseLine, start-4, start+4, id, 12, 5);
			baseLine = baseLine.Next;
			fillLine(baseLine, start-5, start-5, id, 12, 5);
			fillLine(baseLine, start+3, start+6, id, 12, 5);
			baseLine = baseLine.Next;
			fillLine(baseLine, start-4, start+4, id, 12, 5);
			baseLine = baseLine.Next;
			fillLine(baseLine, start+3, start+3, id, 12, 5);
		}
		names[id] = "SWORD";
		return 5;
	}
	
	/// <summary>
	/// 7 by 8 shape rising to a single cell at the top.
	/// </summary>
	public static int house(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start, start, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 7, 8);
		fillLine(baseLine, start, start, id, 7, 8);
		fillLine(baseLine, start+2, start+2, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 8);
		names[id] = "HOUSE";
		return 8;
	}
	
	/// <summary>
	/// 7 by 6 star ending in two separate cells.
	/// </summary>
	public static int star(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start, start, id, 7, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 7, 6);
		fillLine(baseLine, start+1, start+1, id, 7, 6);
		names[id] = "STAR";
		return 6;
	}
	
	/// <summary>
	/// 7 by 7 star with its middle row split at the centre column.
	/// </summary>
	public static int star2(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start, start, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-1, id, 7, 7);
		fillLine(baseLine, start+1, start+3, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 7, 7);
		names[id] = "STAR2";
		return 7;
	}
	
	/// <summary>
	/// 8 by 3 shape: a full middle bar with single cells above and below each end.
	/// </summary>
	public static int dumbbell(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 4 > RightBoundary) start = RightBoundary - 4;
		fillLine(baseLine, start-2, start-2, id, 8, 3);
		fillLine(baseLine, start+3, start+3, id, 8, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+4, id, 8, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 8, 3);
		fillLine(baseLine, start+3, start+3, id, 8, 3);
		names[id] = "DUMBBELL";
		return 3;
	}
	
	/// <summary>
	/// 10 by 5 version of dumbbell with thicker ends.
	/// </summary>
	public static int dumbbell2(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start-2, start-2, id, 10, 5);
		fillLine(baseLine, start+3, start+3, id, 10, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 10, 5);
		fillLine(baseLine, start+3, start+4, id, 10, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+5, id, 10, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 10, 5);
		fillLine(baseLine, start+3, start+4, id, 10, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 10, 5);
		fillLine(baseLine, start+3, start+3, id, 10, 5);
		names[id] = "DUMBBELL2";
		return 5;
	}
	
	/// <summary>
	/// 9 by 5 shape whose 4-cell top row sits at a random offset of 0 or 1 column.
	/// </summary>
	public static int car(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 4 > RightBoundary) start = RightBoundary - 4;
		int rand = UnityEngine.Random.Range(0, 2);
		fillLine(baseLine, start-2+rand, start+1+rand, id, 9, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 9, 5);
		fillLine(baseLine, start+2, start+3, id, 9, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 9, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 9, 5);
		fillLine(baseLine, start-1, start+1, id, 9, 5);
		fillLine(baseLine, start+3, start+3, id, 9, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 9, 5);
		fillLine(baseLine, start+2, start+2, id, 9, 5);
		names[id] = "CAR";
		return 5;
	}
	
	/// <summary>
	/// 13 by 9 shape spanning start-6 to start+6.
	/// </summary>
	public static int kitty(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 6 < LeftBoundary) start = LeftBoundary + 6;
		if(start + 6 > RightBoundary) start = RightBoundary - 6;
		fillLine(baseLine, start-4, start-3, id, 13, 9);
		fillLine(baseLine, start+3, start+4, id, 13, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-2, id, 13, 9);
		fillLine(baseLine, start+2, start+5, id, 13, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start+5, id, 13, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-3, id, 13, 9);
		fillLine(baseLine, start-1, start+1, id, 13, 9);
		fillLine(baseLine, start+3, start+4, id, 13, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start-3, id, 13, 9);
		fillLine(baseLine, start-1, start+1, id, 13, 9);
		fillLine(baseLine, start+3, start+6, id, 13, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 13, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-1, id, 13, 9);
		fillLine(baseLine, start+1, start+5, id, 13, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start-6, id, 13, 9);
		fillLine(baseLine, start-4, start+4, id, 13, 9);
		fillLine(baseLine, start+6, start+6, id, 13, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 13, 9);
		baseLine = baseLine.Next;
		names[id] = "KITTY";
		return 9;
	}
	
	/// <summary>
	/// 9 by 6 shape whose top two rows go on the right or the left at random.
	/// </summary>
	public static int truck(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 4 > RightBoundary) start = RightBoundary - 4;
		if(UnityEngine.Random.Range(0, 2) < 1) {
			fillLine(baseLine, start+1, start+2, id, 9, 6);
			baseLine = baseLine.Next;
			fillLine(baseLine, start+1, start+1, id, 9, 6);
			fillLine(baseLine, start+3, start+3, id, 9, 6);
		} else {
			fillLine(baseLine, start-2, start-1, id, 9, 6);
			baseLine = baseLine.Next;
			fillLine(baseLine, start-1, start-1, id, 9, 6);
			fillLine(baseLine, start-3, start-3, id, 9, 6);
		}
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 9, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 9, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 9, 6);
		fillLine(baseLine, start-1, start-1, id, 9, 6);
		fillLine(baseLine, start+1, start+1, id, 9, 6);
		fillLine(baseLine, start+3, start+3, id, 9, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 9, 6);
		fillLine(baseLine, start+2, start+2, id, 9, 6);
		names[id] = "TRUCK";
		return 6;
	}
	
	/// <summary>
	/// Two 2-cell rows, the second shifted one column right.
	/// </summary>
	public static int smallZ(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 1 < LeftBoundary) start = LeftBoundary + 1;
		if(start + 1 > RightBoundary) start = RightBoundary - 1;
		fillLine(baseLine, start-1, start, id, 3, 2);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 3, 2);
		names[id] = "SMALL Z";
		return 2;
	}
	
	/// <summary>
	/// Mirror of smallZ: the second row is shifted one column left.
	/// </summary>
	public static int smallS(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 1 < LeftBoundary) start = LeftBoundary + 1;
		if(start + 1 > RightBoundary) start = RightBoundary - 1;
		fillLine(baseLine, start, start+1, id, 3, 2);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start, id, 3, 2);
		names[id] = "SMALL S";
		return 2;
	}
	
	/// <summary>
	/// Four cells around an empty centre over 3 rows.
	/// </summary>
	public static int smallStar(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 1 < LeftBoundary) start = LeftBoundary + 1;
		if(start + 1 > RightBoundary) start = RightBoundary - 1;
		fillLine(baseLine, start, start, id, 3, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 3, 2);
		fillLine(baseLine, start+1, start+1, id, 3, 2);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 3, 2);
		names[id] = "SMALL STAR";
		return 3;
	}
	
	/// <summary>
	/// Six cells forming an oval over 4 rows.
	/// </summary>
	public static int coinShape(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 1 < LeftBoundary) start = LeftBoundary + 1;
		if(start + 1 > RightBoundary) start = RightBoundary - 1;
		fillLine(baseLine, start, start, id, 3, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 3, 2);
		fillLine(baseLine, start+1, start+1, id, 3, 2);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 3, 2);
		fillLine(baseLine, start+1, start+1, id, 3, 2);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 3, 3);
		names[id] = "COIN SHAPE";
		return 4;
	}
	
	/// <summary>
	/// Five cells in an X over 3 rows.
	/// </summary>
	public static int smallX(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 1 < LeftBoundary) start = LeftBoundary + 1;
		if(start + 1 > RightBoundary) start = RightBoundary - 1;
		fillLine(baseLine, start-1, start-1, id, 3, 2);
		fillLine(baseLine, start+1, start+1, id, 3, 2);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 3, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 3, 2);
		fillLine(baseLine, start+1, start+1, id, 3, 2);
		names[id] = "SMALL X";
		return 3;
	}
	
	/// <summary>
	/// 7 by 5 heart narrowing to a single cell.
	/// </summary>
	public static int heart2(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-2, start-1, id, 7, 5);
		fillLine(baseLine, start+1, start+2, id, 7, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 7, 5);
		names[id] = "HEART 2";
		return 5;
	}
	
	/// <summary>
	/// 5 by 4 shape spanning start-2 to start+2.
	/// </summary>
	public static int printer(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-1, start, id, 5, 4);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 5, 4);
		fillLine(baseLine, start+1, start+1, id, 5, 4);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 4);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 4);
		names[id] = "PRINTER";
		return 4;
	}
	
	/// <summary>
	/// 5 by 5 shape: a hollow loop above three full rows.
	/// </summary>
	public static int padlock(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-1, start+1, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 5, 5);
		fillLine(baseLine, start+1, start+1, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		names[id] = "PADLOCK";
		return 5;
	}
	
	/// <summary>
	/// 5 by 3 shape with two separate cells between full rows.
	/// </summary>
	public static int film(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-2, start+2, id, 5, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 5, 3);
		fillLine(baseLine, start+1, start+1, id, 5, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 3);
		names[id] = "FILM";
		return 3;
	}
	
	/// <summary>
	/// Two 3 by 3 links joined in the middle row, 7 by 3.
	/// </summary>
	public static int chain(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-3, start-1, id, 7, 3);
		fillLine(baseLine, start+1, start+3, id, 7, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 7, 3);
		fillLine(baseLine, start, start, id, 7, 3);
		fillLine(baseLine, start+3, start+3, id, 7, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-1, id, 7, 3);
		fillLine(baseLine, start+1, start+3, id, 7, 3);
		names[id] = "CHAIN";
		return 3;
	}
	
	/// <summary>
	/// 5 by 6 shape built around a centre column.
	/// </summary>
	public static int anchor(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start, start, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 5, 6);
		fillLine(baseLine, start, start, id, 5, 6);
		fillLine(baseLine, start+2, start+2, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 5, 6);
		names[id] = "ANCHOR";
		return 6;
	}
	
	/// <summary>
	/// 6 by 7 shape spanning start-2 to start+3.
	/// </summary>
	public static int note(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start+1, start+1, id, 6, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start+1, start+2, id, 6, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start+1, start+1, id, 6, 7);
		fillLine(baseLine, start+3, start+3, id, 6, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start+1, start+1, id, 6, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 6, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+1, id, 6, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start, id, 6, 7);
		names[id] = "NOTE";
		return 7;
	}
	
	/// <summary>
	/// 5 by 5 hourglass through a single centre cell.
	/// </summary>
	public static int hourGlass(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 5, 5);
		fillLine(baseLine, start+1, start+1, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 5, 5);
		fillLine(baseLine, start+1, start+1, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		names[id] = "HOURGLASS";
		return 5;
	}
	
	/// <summary>
	/// 5 by 5 shape with three top points and a narrowed base.
	/// </summary>
	public static int badge(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-2, start-2, id, 5, 5);
		fillLine(baseLine, start, start, id, 5, 5);
		fillLine(baseLine, start+2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 5);
		names[id] = "BADGE";
		return 5;
	}
	
	/// <summary>
	/// 5 by 5 spark of alternating points and bars.
	/// </summary>
	public static int spark(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-2, start-2, id, 5, 5);
		fillLine(baseLine, start, start, id, 5, 5);
		fillLine(baseLine, start+2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-1, id, 5, 5);
		fillLine(baseLine, start+1, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 5, 5);
		fillLine(baseLine, start, start, id, 5, 5);
		fillLine(baseLine, start+2, start+2, id, 5, 5);
		names[id] = "SPARK";
		return 5;
	}
	
	/// <summary>
	/// 5 by 5 cup with a single-cell stem.
	/// </summary>
	public static int goblet(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 5);
		names[id] = "GOBLET";
		return 5;
	}
	
	/// <summary>
	/// 5 by 6 shape with a full 5-cell wing row.
	/// </summary>
	public static int plane(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start, start, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 6);
		names[id] = "PLANE";
		return 6;
	}
	
	/// <summary>
	/// 5 by 6 shape spanning start-2 to start+2.
	/// </summary>
	public static int doll(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-1, start+1, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 5, 6);
		fillLine(baseLine, start+1, start+1, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 5, 6);
		fillLine(baseLine, start+1, start+1, id, 5, 6);
		names[id] = "DOLL";
		return 6;
	}
	
	/// <summary>
	/// 5 by 5 shape with two eye gaps in its second row.
	/// </summary>
	public static int babyAlien(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 5, 5);
		fillLine(baseLine, start, start, id, 5, 5);
		fillLine(baseLine, start+2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 5);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-1, id, 5, 5);
		fillLine(baseLine, start+1, start+2, id, 5, 5);
		names[id] = "BABYALIEN";
		return 5;
	}
	
	/// <summary>
	/// 6 by 6 shape spanning start-2 to start+3.
	/// </summary>
	public static int extraT(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-1, start-1, id, 6, 6);
		fillLine(baseLine, start+2, start+2, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 6, 6);
		fillLine(baseLine, start, start+1, id, 6, 6);
		fillLine(baseLine, start+3, start+3, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 6, 6);
		names[id] = "EXTRA T";
		return 6;
	}
	
	/// <summary>
	/// 6 by 6 shape spanning start-2 to start+3.
	/// </summary>
	public static int number5(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-2, start+3, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 6, 6);
		fillLine(baseLine, start, start+1, id, 6, 6);
		fillLine(baseLine, start+3, start+3, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 6, 6);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 6, 6);
		names[id] = "NUMBER 5";
		return 6;
	}
	
	/// <summary>
	/// 10 by 7 band with thick ends on both sides.
	/// </summary>
	public static int headphones(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start-1, start+2, id, 10, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 10, 7);
		fillLine(baseLine, start+3, start+3, id, 10, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 10, 7);
		fillLine(baseLine, start+4, start+4, id, 10, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 10, 7);
		fillLine(baseLine, start+3, start+4, id, 10, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-2, id, 10, 7);
		fillLine(baseLine, start+3, start+5, id, 10, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-2, id, 10, 7);
		fillLine(baseLine, start+3, start+5, id, 10, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 10, 7);
		fillLine(baseLine, start+3, start+4, id, 10, 7);
		names[id] = "HEADPHONES";
		return 7;
	}
	
	/// <summary>
	/// 9 by 8 hollow frame over a single-cell neck and a 5-cell base.
	/// </summary>
	public static int monitor(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 4 > RightBoundary) start = RightBoundary - 4;
		fillLine(baseLine, start-4, start+4, id, 9, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 9, 8);
		fillLine(baseLine, start+4, start+4, id, 9, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 9, 8);
		fillLine(baseLine, start+4, start+4, id, 9, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 9, 8);
		fillLine(baseLine, start+4, start+4, id, 9, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 9, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 9, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 9, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 9, 8);
		names[id] = "MONITOR";
		return 8;
	}
	
	/// <summary>
	/// 13 by 7 shape spanning start-6 to start+6.
	/// </summary>
	public static int monster(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 6 < LeftBoundary) start = LeftBoundary + 6;
		if(start + 6 > RightBoundary) start = RightBoundary - 6;
		fillLine(baseLine, start-2, start+2, id, 13, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 13, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start-6, id, 13, 7);
		fillLine(baseLine, start-4, start-3, id, 13, 7);
		fillLine(baseLine, start+3, start+4, id, 13, 7);
		fillLine(baseLine, start+6, start+6, id, 13, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-3, id, 13, 7);
		fillLine(baseLine, start, start, id, 13, 7);
		fillLine(baseLine, start+3, start+5, id, 13, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start+5, id, 13, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start-6, id, 13, 7);
		fillLine(baseLine, start-3, start-3, id, 13, 7);
		fillLine(baseLine, start-1, start-1, id, 13, 7);
		fillLine(baseLine, start+1, start+1, id, 13, 7);
		fillLine(baseLine, start+3, start+3, id, 13, 7);
		fillLine(baseLine, start+6, start+6, id, 13, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 13, 7);
		fillLine(baseLine, start+1, start+1, id, 13, 7);
		names[id] = "MONSTER";
		return 7;
	}
	
	/// <summary>
	/// 11 by 7 shape spanning start-5 to start+5.
	/// </summary>
	public static int monster2(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 5 < LeftBoundary) start = LeftBoundary + 5;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start-1, start+1, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 11, 7);
		fillLine(baseLine, start-2, start+2, id, 11, 7);
		fillLine(baseLine, start+4, start+4, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 11, 7);
		fillLine(baseLine, start+2, start+3, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start-2, id, 11, 7);
		fillLine(baseLine, start, start, id, 11, 7);
		fillLine(baseLine, start+2, start+5, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 11, 7);
		fillLine(baseLine, start, start, id, 11, 7);
		fillLine(baseLine, start+2, start+2, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 11, 7);
		fillLine(baseLine, start+3, start+3, id, 11, 7);
		names[id] = "MONSTER2";
		return 7;
	}
	
	/// <summary>
	/// 11 by 7 shape spanning start-4 to start+5.
	/// </summary>
	public static int monster3(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start-3, start-3, id, 11, 7);
		fillLine(baseLine, start-1, start+2, id, 11, 7);
		fillLine(baseLine, start+4, start+4, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 11, 7);
		fillLine(baseLine, start+3, start+4, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-2, id, 11, 7);
		fillLine(baseLine, start, start+1, id, 11, 7);
		fillLine(baseLine, start+3, start+5, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 11, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 11, 7);
		fillLine(baseLine, start-1, start+2, id, 11, 7);
		fillLine(baseLine, start+4, start+4, id, 11, 7);
		names[id] = "MONSTER3";
		return 7;
	}
	
	/// <summary>
	/// 10 by 8 shape with eye cells in its fifth row.
	/// </summary>
	public static int ninjahead(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 4 < LeftBoundary) start = LeftBoundary + 4;
		if(start + 5 > RightBoundary) start = RightBoundary - 5;
		fillLine(baseLine, start-2, start+3, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+4, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+5, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-3, id, 10, 8);
		fillLine(baseLine, start+4, start+5, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-3, id, 10, 8);
		fillLine(baseLine, start-1, start-1, id, 10, 8);
		fillLine(baseLine, start+2, start+2, id, 10, 8);
		fillLine(baseLine, start+4, start+5, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+4, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+4, id, 10, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 10, 8);
		names[id] = "NINJAHEAD";
		return 8;
	}
	
	/// <summary>
	/// 13 by 12, the tallest catalogue shape, so the caller needs 12 rows below baseLine.
	/// </summary>
	public static int andy(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 6 < LeftBoundary) start = LeftBoundary + 6;
		if(start + 6 > RightBoundary) start = RightBoundary - 6;
		fillLine(baseLine, start-2, start+2, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-3, id, 13, 12);
		fillLine(baseLine, start-1, start+1, id, 13, 12);
		fillLine(baseLine, start+3, start+4, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start+5, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start-6, id, 13, 12);
		fillLine(baseLine, start-4, start+4, id, 13, 12);
		fillLine(baseLine, start+6, start+6, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start-6, id, 13, 12);
		fillLine(baseLine, start-4, start-4, id, 13, 12);
		fillLine(baseLine, start-2, start-2, id, 13, 12);
		fillLine(baseLine, start, start, id, 13, 12);
		fillLine(baseLine, start+2, start+2, id, 13, 12);
		fillLine(baseLine, start+4, start+4, id, 13, 12);
		fillLine(baseLine, start+6, start+6, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 13, 12);
		fillLine(baseLine, start-3, start-3, id, 13, 12);
		fillLine(baseLine, start-1, start-1, id, 13, 12);
		fillLine(baseLine, start+1, start+1, id, 13, 12);
		fillLine(baseLine, start+3, start+3, id, 13, 12);
		fillLine(baseLine, start+4, start+4, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+4, id, 13, 12);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start-4, id, 13, 12);
		fillLine(baseLine, start+4, start+4, id, 13, 12);
		names[id] = "ANDY";
		return 12;
	}
	
	/// <summary>
	/// 8 by 8 shape: two thick bars joined by a diagonal.
	/// </summary>
	public static int zed(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 4 > RightBoundary) start = RightBoundary - 4;
		fillLine(baseLine, start-2, start+3, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+4, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start+1, start+2, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+4, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 8, 8);
		names[id] = "ZED";
		return 8;
	}
	
	/// <summary>
	/// 8 by 10 shape spanning start-3 to start+4.
	/// </summary>
	public static int robofriend(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 4 > RightBoundary) start = RightBoundary - 4;
		fillLine(baseLine, start-2, start+3, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 8, 10);
		fillLine(baseLine, start, start+1, id, 8, 10);
		fillLine(baseLine, start+3, start+4, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 8, 10);
		fillLine(baseLine, start-1, start+2, id, 8, 10);
		fillLine(baseLine, start+4, start+4, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 8, 10);
		fillLine(baseLine, start-1, start+2, id, 8, 10);
		fillLine(baseLine, start+4, start+4, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 8, 10);
		fillLine(baseLine, start+2, start+2, id, 8, 10);
		names[id] = "ROBOFRIEND";
		return 10;
	}
	
	/// <summary>
	/// 7 by 3 shape: a ring on the left and a shaft with teeth to the right.
	/// </summary>
	public static int key(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start-3, start-2, id, 7, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 7, 3);
		fillLine(baseLine, start-1, start+3, id, 7, 3);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 7, 3);
		fillLine(baseLine, start+2, start+3, id, 7, 3);
		names[id] = "KEY";
		return 3;
	}
	
	/// <summary>
	/// 5 by 7 tree with a two-row trunk.
	/// </summary>
	public static int tree2(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 2 < LeftBoundary) start = LeftBoundary + 2;
		if(start + 2 > RightBoundary) start = RightBoundary - 2;
		fillLine(baseLine, start-1, start+1, id, 5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 5, 7);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 5, 7);
		names[id] = "TREE2";
		return 7;
	}
	
	/// <summary>
	/// 7 by 9 tree of two stacked tiers with a two-row trunk.
	/// </summary>
	public static int tree(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 3 > RightBoundary) start = RightBoundary - 3;
		fillLine(baseLine, start, start, id, 7, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+1, id, 7, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+2, id, 7, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start+3, id, 7, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 7, 9);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start, id, 7, 9);
		names[id] = "TREE";
		return 9;
	}
	
	/// <summary>
	/// 8 by 8 ring with a diagonal inside. It is drawn only by getSomeObject's hatId 15 branch,
	/// which records index -1 for it, so it never becomes a collectible.
	/// </summary>
	public static int evilShape(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 4 > RightBoundary) start = RightBoundary - 4;
		fillLine(baseLine, start-1, start+2, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 8, 8);
		fillLine(baseLine, start+3, start+3, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 8, 8);
		fillLine(baseLine, start+2, start+2, id, 8, 8);
		fillLine(baseLine, start+4, start+4, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 8, 8);
		fillLine(baseLine, start+1, start+1, id, 8, 8);
		fillLine(baseLine, start+4, start+4, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 8, 8);
		fillLine(baseLine, start, start, id, 8, 8);
		fillLine(baseLine, start+4, start+4, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 8, 8);
		fillLine(baseLine, start-1, start-1, id, 8, 8);
		fillLine(baseLine, start+4, start+4, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 8, 8);
		fillLine(baseLine, start+3, start+3, id, 8, 8);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 8, 8);
		names[id] = "FORBIDDEN SHAPE";
		return 8;
	}
	
	/// <summary>
	/// 8 by 10 shape spanning start-3 to start+4.
	/// </summary>
	public static int spartan(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 3 < LeftBoundary) start = LeftBoundary + 3;
		if(start + 4 > RightBoundary) start = RightBoundary - 4;
		fillLine(baseLine, start, start+1, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start, start+1, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start+3, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 8, 10);
		fillLine(baseLine, start+4, start+4, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-3, id, 8, 10);
		fillLine(baseLine, start-1, start-1, id, 8, 10);
		fillLine(baseLine, start+2, start+2, id, 8, 10);
		fillLine(baseLine, start+4, start+4, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 8, 10);
		fillLine(baseLine, start+3, start+4, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-3, start-2, id, 8, 10);
		fillLine(baseLine, start+3, start+4, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-2, id, 8, 10);
		fillLine(baseLine, start, start+1, id, 8, 10);
		fillLine(baseLine, start+3, start+3, id, 8, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start+2, id, 8, 10);
		names[id] = "SPARTAN";
		return 10;
	}
	
	/// <summary>
	/// 10 rows spanning start-6 to start+7, 14 columns, the widest span of any catalogue shape.
	/// </summary>
	public static int submarine(LinkedListNode<GridManager.Line> baseLine, int id, int start) {
		if(start - 6 < LeftBoundary) start = LeftBoundary + 6;
		if(start + 7 > RightBoundary) start = RightBoundary - 7;
		fillLine(baseLine, start-2, start-1, id, 13, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-1, start-1, id, 13, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-2, start-1, id, 13, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+2, id, 13, 10);
		fillLine(baseLine, start+6, start+7, id, 13, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start+3, id, 13, 10);
		fillLine(baseLine, start+5, start+6, id, 13, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start-5, id, 13, 10);
		fillLine(baseLine, start-2, start+6, id, 13, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start+6, id, 13, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-6, start+6, id, 13, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-5, start+3, id, 13, 10);
		fillLine(baseLine, start+5, start+6, id, 13, 10);
		baseLine = baseLine.Next;
		fillLine(baseLine, start-4, start+2, id, 13, 10);
		fillLine(baseLine, start+6, start+7, id, 13, 10);
		names[id] = "SUBMARINE";
		return 10;
	}
}
}
