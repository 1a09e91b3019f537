/*
 * Holds the game's active palette in static fields, along with a table of nine color sets that can
 * be bought, and swaps the active palette between those sets. initColors fills the set table once.
 * switchColor then copies one set's colors and booster sprite ID into the shared static fields,
 * such as coloredColor, that other scripts read directly. Ownership and seen flags, the equipped
 * set and per-set collectible counts are written through DataSaver by saveColors and read back by
 * load. reset returns them to a state where only the first three sets are owned. initColors has to
 * run before switchColor, because switchColor reads the set entries it fills.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
public class ColorManager
	{
		/// <summary>
		/// Index into sets of the palette currently applied. switchColor writes it and also reads
		/// it so a random switch avoids picking the same set again.
		/// </summary>
		public static int aktual = 0;
		// black
		public static Color transparent = new Color (0, 0, 0, 0);
		public static Color blackTransparent = new Color (0, 0, 0, 0.1f);
		// white

		public static Color whitetransparent = new Color (1, 1, 1, 0.5f);
		public static Color whiteFullTransparent = new Color (1, 1, 1, 0f);
		public static Color MadHatterColor = new Color (0.933333337f, 0.443137258f, 0.8784314f);


		// red
		public static Color oddColor = new Color (1, 0.27450982f, 0.27450982f);
		public static Color evenColor = new Color (0.972549f, 0.26666668f, 0.26666668f);

		/// <summary>
		/// Starts equal to set 0's boosterSpriteId and is replaced by switchColor.
		/// </summary>
		public static int boosterbarSpriteID = 42;

		// other colors
		public static Color coinTextColor = new Color (0.9372549f, 0.73333335f, 0.101960786f);
		public static Color okColor = new Color (1, 0, 0.43137255f);
		public static Color greenOkColor = new Color (0.09019608f, 0.8666667f, 0.011764706f);
		public static Color fbColor = new Color (0.011764706f, 0.40392157f, 0.8000000f);
		public static Color bragColor = new Color (0.78039217f, 0.15686275f, 0.8980392f);
		public static Color remindColor = new Color (0.20392157f, 0.74509805f, 0.4392157f);

		/// <summary>
		/// When nothing is equipped, switchColor(-1) picks a random owned set only while this is
		/// true; otherwise the current set stays. reset sets it back to true.
		/// </summary>
		public static bool allowSwitch = true;

		public static Color GoldenPixelTrail = new Color(1,	0.9490196f,	0.36862746f);
		public static Color[] coinColors = new Color[]{ Color.white, new Color (0.972549f, 0.78039217f, 0.08627451f), new Color (0.98039216f, 0.8509804f, 0.20784314f) };
		public static Color[] gemColors = new Color[]{ Color.white, new Color (0.18039216f, 0.93333334f, 0.9764706f), new Color (0.42745098f, 0.96862745f, 1) };
		public static Color[] afropixelColors = new Color[]{ new Color (1, 0.24313726f, 0), new Color (1, 0.63529414f, 0), new Color (0.90588236f, 1, 0), new Color (0.5529412f, 1, 0) };
		public static Color[] GoldColor = new Color[]{ new Color (1, 0.8666667f, 0), new Color (1, 0.8f, 0) };

		/// <summary>
		/// Color is a struct, so the last entry holds a copy of okColor's value at initialization
		/// and does not follow later changes to okColor.
		/// </summary>
		public static Color[] rankColor = new Color[]{new Color(1, 0.07450981f, 0), new Color(1, 0.5882353f, 0.20392157f), new Color(0.5921569f, 0.81960785f, 0.32941177f), new Color(0.20392157f, 0.8980392f, 1), okColor};

		// options
		public static Color enableColor = new Color (0, 0.6f, 0.8235294f);

		// colorset
		public static Color[,] coloredColor = new Color[,]{ { Color.cyan, Color.green, Color.yellow }, { Color.blue, Color.magenta, Color.green } };
		public static Color black = Color.black;

		/// <summary>
		/// A value of -1 means no set is equipped; any other value is the set index that
		/// switchColor(-1) always applies.
		/// </summary>
		public static int equiped = -1;

		/// <summary>
		/// Nine entries, and this length drives the loops in toBuy, reset, saveColors and load, as
		/// well as the number of shop buttons. The entries hold default values until initColors
		/// runs.
		/// </summary>
		public static colorSet[] sets = new colorSet[9];

		public struct colorSet{
			/// <summary>
			/// A 2x2 grid of accent colors, read as [0..1, 0..1] by Colorer, ColorizeEnemy and
			/// ConsentMenu once switchColor has copied it into the static coloredColor.
			/// </summary>
			public Color[,] coloredColor;
			public Color oddColor;
			public Color evenColor;
			public Color dark;
			public int boosterSpriteId;
			public string name;
			/// <summary>
			/// bought and isSee are persisted as one bit per set by saveColors and load.
			/// </summary>
			public bool bought;
			public int cost;
			/// <summary>
			/// A set becomes countable in toBuy once the caller's missions value reaches this
			/// number; cost is compared against coins in the same way.
			/// </summary>
			public int mission;
			public bool isSee;
			public int collectibleCollected;
			public int reward;
		};

		public static void initColors(){
			// name stays null until this method has filled the table, so later calls return early
			// and keep the bought flags and counts already loaded.
			if (sets [0].name != null)
				return;

			// colorSet0
			sets[0].oddColor = new Color (0.32941177f, 0.8117647f, 0.654902f);
			sets[0].evenColor = new Color (0.3019608f, 0.7921569f, 0.627451f);
			sets[0].dark = new Color (0.043137256f, 0.11764706f, 0.09411765f);

			// Each set uses a 2x2 grid, unlike the 2x3 static default.
			sets[0].coloredColor = new Color[2, 2];
			sets[0].coloredColor[0, 0] = new Color(0.0f,0.6627451f,0.80784315f);
			sets[0].coloredColor[0, 1] = new Color(0.05490196f,1.0f,0.9019608f);
			sets[0].coloredColor[1, 0] = new Color(0.015686275f,0.3372549f,0.6901961f);
			sets[0].coloredColor[1, 1] = new Color(0.7490196f,0.015686275f,0.14901961f);
			sets[0].boosterSpriteId = 42;
			sets[0].name = "AQUAWORLD";
			sets[0].cost = 0;
			sets[0].reward = 500;
			sets[0].mission = 0;

			// colorSet1
			sets[1].oddColor = new Color (1, 0.6f, 0.24705882f);
			sets[1].evenColor = new Color (1, 0.5764706f, 0.22745098f);
			sets[1].dark = new Color (0.14901961f, 0.101960786f, 0.043137256f);

			sets[1].coloredColor = new Color[2, 2];
			sets[1].coloredColor[0, 0] = new Color(0.6117647f,0.60784316f,0.47843137f);
			sets[1].coloredColor[0, 1] = new Color(1,0.83137256f,0.5764706f);
			sets[1].coloredColor[1, 0] = new Color(0.2509804f,0.34901962f,0.32156864f);
			sets[1].coloredColor[1, 1] = new Color(0.9607843f,0.30980393f,0.16078432f);
			sets[1].boosterSpriteId = 43;
			sets[1].name = "GOLDEN LANE";
			sets[1].cost = 0;
			sets[1].reward = 500;
			sets[1].mission = 0;

			// colorSet2
			sets[2].oddColor = new Color (0.6117647f, 0.84313726f, 0.32941177f);
			sets[2].evenColor = new Color (0.58431375f, 0.827451f, 0.3019608f);
			sets[2].dark = new Color (0.08627451f, 0.12156863f, 0.043137256f);

			sets[2].coloredColor = new Color[2, 2];
			sets[2].coloredColor[0, 0] = new Color(0.7058824f,0.85882354f,0.77254903f);
			sets[2].coloredColor[0, 1] = new Color(0.9607843f,1,0.5176471f);
			sets[2].coloredColor[1, 0] = new Color(0.1254902f,0.47058824f,0.28627452f);
			sets[2].coloredColor[1, 1] = new Color(0.05882353f,0.30588236f,0.38431373f);
			sets[2].boosterSpriteId = 44;
			sets[2].name = "FOREST";
			sets[2].cost = 0;
			sets[2].reward = 500;
			sets[2].mission = 0;

			// colorSet3
			sets[3].oddColor = new Color (0.53333336f, 0.7764706f, 0.74509805f);
			sets[3].evenColor = new Color (0.5019608f, 0.75686276f, 0.72156864f);
			sets[3].dark = new Color (0.11372549f, 0.16470589f, 0.15686275f);

			sets[3].coloredColor = new Color[2, 2];
			sets[3].coloredColor[0, 0] = new Color(0.27450982f,0.9529412f,0.69803923f);
			sets[3].coloredColor[0, 1] = new Color(0.9490196f,0.37254903f,0.60784316f);
			sets[3].coloredColor[1, 0] = new Color(0.043137256f,0.27058825f,0.60784316f);
			sets[3].coloredColor[1, 1] = new Color(0.67058825f,0,0.36078432f);
			sets[3].boosterSpriteId = 85;
			sets[3].name = "CITY";
			sets[3].cost = 250;
			sets[3].reward = 750;
			sets[3].mission = 0;

			// colorSet4
			sets[4].oddColor = new Color (0.9058824f, 0.3137255f, 0.5058824f);
			sets[4].evenColor = new Color (0.8980392f, 0.29411766f, 0.48235294f);
			sets[4].dark = new Color (0.1254902f, 0.043137256f, 0.07058824f);

			sets[4].coloredColor = new Color[2, 2];
			sets[4].coloredColor[0, 0] = new Color(0.6156863f,0.9647059f,0.39607844f);
			sets[4].coloredColor[0, 1] = new Color(0.94509804f,0.99607843f,0.69803923f);
			sets[4].coloredColor[1, 0] = new Color(0.20392157f,0.8627451f,0.8235294f);
			sets[4].coloredColor[1, 1] = new Color(0.105882354f,0.5803922f,0.3529412f);
			sets[4].boosterSpriteId = 87;
			sets[4].name = "PINK PLANET";
			sets[4].cost = 500;
			sets[4].reward = 1000;
			sets[4].mission = 0;

			// colorSet5
			sets[5].oddColor = new Color (0.81960785f, 0.30588236f, 0.972549f);
			sets[5].evenColor = new Color (0.8039216f, 0.28627452f, 0.972549f);
			sets[5].dark = new Color (0.16470589f, 0.050980393f, 0.19607843f);

			sets[5].coloredColor = new Color[2, 2];
			sets[5].coloredColor[0, 0] = new Color(0.37254903f,0.80784315f,0.99215686f);
			sets[5].coloredColor[0, 1] = new Color(0.94509804f,0.99607843f,0.69803923f);
			sets[5].coloredColor[1, 0] = new Color(0.3764706f,0.07450981f,0.627451f);
			sets[5].coloredColor[1, 1] = new Color(0.050980393f,0.33333334f,0.48235294f);
			sets[5].boosterSpriteId = 86;
			sets[5].name = "PURPLE RAIN";
			sets[5].cost = 750;
			sets[5].reward = 1250;
			sets[5].mission = 37;

			// colorSet6
			sets[6].oddColor = new Color (0.32156864f, 0.6901961f, 0.99215686f);
			sets[6].evenColor = new Color (0.3019608f, 0.6627451f, 0.99215686f);
			sets[6].dark = new Color (0.06666667f, 0.14509805f, 0.21176471f);

			sets[6].coloredColor = new Color[2, 2];
			sets[6].coloredColor[0, 0] = new Color(0.5764706f,1,0.30980393f);
			sets[6].coloredColor[0, 1] = new Color(1,0.9882353f,0.29411766f);
			sets[6].coloredColor[1, 0] = new Color(0.078431375f,0.59607846f,0);
			sets[6].coloredColor[1, 1] = new Color(1,0.43529412f,0);
			sets[6].boosterSpriteId = 110;
			sets[6].name = "MR. BLUE SKY";
			sets[6].cost = 1000;
			sets[6].reward = 1500;
			sets[6].mission = 85;

			// colorSet7
			int set_7 = 7;
			sets[set_7].oddColor = new Color (0.9843137f, 0.39607844f, 0.3882353f);
			sets[set_7].evenColor = new Color (0.9843137f, 0.36862746f, 0.35686275f);
			sets[set_7].dark = new Color (0.14509805f, 0.05882353f, 0.05490196f);
			sets[set_7].coloredColor = new Color[2, 2];
			sets[set_7].coloredColor[0, 0] = new Color(0.3764706f,1,0.5294118f);
			sets[set_7].coloredColor[0, 1] = new Color(1,0.9882353f,0);
			sets[set_7].coloredColor[1, 0] = new Color(0,0.41960785f,0.84313726f);
			sets[set_7].coloredColor[1, 1] = new Color(0.4392157f,0.015686275f,0.78431374f);
			sets[set_7].boosterSpriteId = 160;
			sets[set_7].name = "RED DOWN";
			sets[set_7].cost = 1500;
			sets[set_7].reward = 1750;
			sets[set_7].mission = 139;

			// colorSet8
			int set_8 = 8;
			sets[set_8].oddColor = new Color (0.6156863f, 0.45882353f, 0.9882353f);
			sets[set_8].evenColor = new Color (0.5882353f, 0.43137255f, 0.9882353f);
			sets[set_8].dark = new Color (0.12941177f, 0.09803922f, 0.20784314f);

			sets[set_8].coloredColor = new Color[2, 2];
			sets[set_8].coloredColor[0, 0] = new Color(0.5372549f,1,0.30980393f);
			sets[set_8].coloredColor[0, 1] = new Color(1,0.9882353f,0);
			sets[set_8].coloredColor[1, 0] = new Color(0.15686275f,0.7411765f,1);
			sets[set_8].coloredColor[1, 1] = new Color(1,0,0.5921569f);
			sets[set_8].boosterSpriteId = 136;
			sets[set_8].name = "VIOLET HILL";
			sets[set_8].cost = 2000;
			sets[set_8].reward = 3000;
			sets[set_8].mission = 0;

			// Resets the current index only; the static palette fields keep their old values until
			// switchColor is called.
			aktual = 0;
		}

		/// <summary>
		/// Picks the set to apply: a non-negative num is used as is; otherwise the equipped set
		/// wins. Failing that, and only while allowSwitch is set, a random owned set other than the
		/// current one is chosen. Finally the chosen set's values are copied into the static
		/// fields.
		/// </summary>
		public static void switchColor(int num = -1){

			if (num >= 0) {
				aktual = num;
			} else {
				
				if (equiped != -1) {
					aktual = equiped;
				} else
					if (allowSwitch) {
					// Collects the indices of owned sets at the front of the array, with index
					// counting them.
					int[] bought = new int[sets.Length];
					// If no set is owned, index stays 0 and this entry makes the fallback set 0.
					bought [0] = 0;
					int index = 0;
					for (int i = 0; i < sets.Length; i++) {
						if (sets [i].bought) {
							bought [index] = i;
							index++;
						}
					}

					if (index > 1) {
						// Integer Random.Range excludes its upper bound, so change falls in
						// 0..index-2 and is then shifted past the current set. Example: with sets
						// {0,1,2} owned and aktual 1, change 0 gives set 0, and change 1 becomes
						// 2, giving set 2, so set 1 is never picked again.
						int change = UnityEngine.Random.Range (0, index - 1);
						if (bought [change] >= aktual)
							change++;
						aktual = bought [change];
					} else {
						// Only one owned set, or none, so that set or set 0 is applied.
						aktual = bought [0];
					}
				}
			}
			// Other scripts read these statics directly, so they pick up the new palette the next
			// time they read them.
			coloredColor = sets [aktual].coloredColor;
			oddColor = sets [aktual].oddColor;
			evenColor = sets [aktual].evenColor;
			black = sets [aktual].dark;
			boosterbarSpriteID = sets [aktual].boosterSpriteId;
		}

		/// <summary>
		/// Counts sets that are not owned and not yet seen, whose cost is no more than coin and
		/// whose mission requirement is no more than missions. Set 8 is skipped unless
		/// unlockPixWall is true. Example with the initColors values: coin 600, missions 40 and
		/// only sets 0-2 owned counts sets 3 and 4, giving 2.
		/// </summary>
		public static int toBuy( int coin, int missions, bool unlockPixWall){
			int count = 0;
			for (int i = 0; i < sets.Length; i++) {
				if (sets [i].bought == false && sets [i].cost <= coin && sets [i].mission <= missions && !sets [i].isSee) {
					if (i == 8 && !unlockPixWall)
						continue;
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Clears ownership, seen flags and collectible counts, marks sets 0-2 owned, unequips and
		/// re-allows switching, then saves under the fixed key.
		/// </summary>
		public static void reset(){
			for (int i = 0; i < sets.Length; i++) {
				sets [i].bought = false;
				sets [i].isSee = false;
				sets [i].collectibleCollected = 0;

				if (i < 3)
					sets [i].bought = true;
			}
			equiped = -1;
			allowSwitch = true;

			// If the current set has just lost ownership, a random owned set is applied instead.
			if (sets [aktual].bought == false)
				switchColor (-1);

			saveColors ("BOUGHTCOLORS");
		}

		/// <summary>
		/// Packs bought and isSee into one bit per set, so sets 0, 1, 2 and 4 owned give 1+2+4+16 =
		/// 23. It then writes the equipped index and each set's collectible count under keys
		/// derived from key.
		/// </summary>
		public static void saveColors(string key){
			int b = 0;
			int s = 0;
			for (int i = 0; i < sets.Length; i++) {
				if (sets [i].bought)
					b |= 1 << (i % 32);
				if (sets [i].isSee)
					s |= 1 << (i % 32);
			}

			DataSaver.SetInt (key, b);
			DataSaver.SetInt (key + "see", s);

			DataSaver.SetInt (key + "equip", equiped);

			for (int i = 0; i < sets.Length; i++) {
				
				DataSaver.SetInt (key + "_collected_" + i, sets [i].collectibleCollected);
			}
		}

		public static void load(string key){
			// The default 1|2|4 = 7 marks sets 0-2 as owned when nothing is saved yet, which
			// matches reset.
			int b = DataSaver.GetInt (key, 1|2|4);
			int s = DataSaver.GetInt (key + "see", 0);

			// load does not call switchColor, so the caller must apply the palette afterwards for
			// the equipped set to take effect.
			equiped = DataSaver.GetInt (key + "equip", -1);
			for (int i = 0; i < sets.Length; i++) {
				
				// << binds tighter than &, so this tests bit i of the saved mask.
				sets [i].bought = (b & 1 << i) > 0;
				sets [i].isSee = (s & 1 << i) > 0;
			}
			for (int i = 0; i < sets.Length; i++) {

				sets [i].collectibleCollected = DataSaver.GetInt (key + "_collected_" + i, 0);
			}
		}
	}
}
