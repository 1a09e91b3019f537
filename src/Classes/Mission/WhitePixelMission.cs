/*
 * Runs a mission to collect a number of white pixels within one run, read from
 * stats.whitePixelsInOneFall. start() sets the target from the table at the shared level
 * nextDifficult, extends it linearly past the table's end, and then advances that level. The
 * instance keeps only the target, which save()/load() store as a plain integer. getScore rates the
 * mission for selection and returns -1 to exclude it. getItemId, getTargetMenu and getHintText
 * point the player to hat 6 or hat 9, depending on what is worn and the colored-pixel total.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class WhitePixelMission : Mission
	{
		private int target;
		public static int [] numTarget = new int[10]{3, 6, 9, 12, 18, 24, 30, 38, 48, 60};
		public static int [] reward = new int[10]{10, 20, 30, 40, 50, 60, 80, 100, 120, 140};
		public static int nextDifficult = 0;
		public static int genericReward = 10;
		public static int genericTarget= 10;

		public override string getLevelFromLevels()
		{
			return nextDifficult.ToString() + " / " + reward.Length.ToString();
		}

		public override int 	getCategory ()
		{
			return nextDifficult;
		}

		public static int getScore(StatsManager stats, bool allowed, int minD)
		{
			// Excluded when the level is more than two above minD.
			if (nextDifficult > minD + 2) {
				return -1;
			}
			if( !canUse(stats.finishedMissions, stats.allColoretPixels) || !allowed)
			{
				return -1;
			}
			// compare is the target the next start() would set, worked out the same way.
			int compare = 0;
			if (nextDifficult >= numTarget.Length) {
				compare = numTarget[numTarget.Length-1] + (nextDifficult-numTarget.Length + 1) * genericTarget;
			} else {
				compare = numTarget[nextDifficult];
			}
			// Returns 0 as soon as any recent run exceeded that target, and 50 otherwise; with
			// compare 9, one recent run of 10 white pixels gives 0.
			for (int i=0; i< stats.whitePixelsInLast10Falls.Length; i++) {
				if(stats.whitePixelsInLast10Falls[i] > compare)
				{
					return 0;
				}
			}
			return 50;
		}

		public override int getItemId()
		{
			if (stats.hats.equiped != 9 && stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[9])
			{
				return 9;
			}
			return 6;
		}

		public override MenuManager.menus getTargetMenu()
		{
			// Hat shop when hat 6 isn't worn, or when it is worn and the pixel total has reached
			// the limit for hat 9; otherwise the main shop.
			if (stats.hats.equiped != 6 || (stats.hats.equiped != 9 && stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[9]))
			{
				return MenuManager.menus.hatsShop;
			}
			return MenuManager.menus.shopMain;
		}

		public override string getHintText ()
		{
			if (stats.hats.equiped != 9 && stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[9])
			{
				return string.Format((stats.hats.bought[9]) ? Language.Get("MISSION_WHITEPIXEL_EQUIP") : Language.Get("MISSION_WHITEPIXEL_BUY"),
				                              addColorSymbols(Language.Get(stats.hats.names[9])));
			}
			if (stats.hats.equiped != 6)
			{
				return string.Format((stats.hats.bought[6]) ? Language.Get("MISSION_WHITE_PIXELGNOME") : Language.Get("MISSION_WHITE_PIXELGNOME_BUY"),
				                              addColorSymbols(Language.Get(stats.hats.names[6])));
			}
			return string.Empty;
		}

		public static bool canUse(int missions, int pixels)
		{
			return true;
		}
		
		public static void saveData(string mainKeyWord)
		{
			// Offset by numTarget.Length (10), which loadData subtracts again; the missing-key
			// default of 0 stays 0.
			DataSaver.SetInt(mainKeyWord +"whitePixel", nextDifficult+numTarget.Length);
		}
		
		public static void loadData(string mainKeyWord)
		{
			nextDifficult = DataSaver.GetInt(mainKeyWord +"whitePixel", 0);
			if (nextDifficult >= numTarget.Length) {
				nextDifficult-=numTarget.Length;
			}
		}
		
		public override string getDescription()
		{
			// The shown progress is capped at target.
			return string.Format(Language.Get("MISSION_WHITEPIXELS_FALL"), target,(stats.whitePixelsInOneFall > target ? target : stats.whitePixelsInOneFall));
		}
		
		public override int getReward()
		{
			// Writes the shared level, raising 0 or below to 1 before indexing.
			if (nextDifficult <= 0) {
				nextDifficult = 1;
			}
			if (nextDifficult <= reward.Length) {
				return reward[nextDifficult-1];
			}
			// Example: level 12 gives (12 - 10) * 10 + 140 = 160.
			return (nextDifficult-reward.Length) * genericReward + reward[reward.Length-1];
		}
		
		public override void start()
		{
			if (nextDifficult >= numTarget.Length) {
				// Past the table, level 10 gives 60 + 1 * 10 = 70, and level 11 gives 80.
				target = numTarget[numTarget.Length-1] + (nextDifficult-numTarget.Length + 1) * genericTarget;
			} else {
				target = numTarget[nextDifficult];
			}
			nextDifficult++;
			spriteId = 98;
		}
		
		public override int getTarget()
		{
			return target;
		}
		
		public override int getValue()
		{
			return stats.whitePixelsInOneFall;
		}
		
		public override bool isComplete()
		{
			return stats.whitePixelsInOneFall >= target;
		}
		
		public override string save()
		{
			return target.ToString();
		}
		
		public override void load(string s)
		{
			if (s == null || s == string.Empty) {
				start ();
			} else {
				// int.Parse throws a FormatException unless the string is an integer as written by
				// save().
				target = int.Parse(s);
			}
			spriteId = 98;
		}
		
		public override void skipThis()
		{
			// Raises only a negative level to 0; otherwise the level stays as start() left it.
			if (nextDifficult < 0) {
				nextDifficult = 0; 
			}
		}
		public override int skipCost()
		{
			return getReward() / 2;
		}
	}
}
