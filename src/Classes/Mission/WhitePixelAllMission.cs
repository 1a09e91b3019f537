/*
 * Runs a mission to gain a number of white pixels in total, measured as the rise of
 * stats.whitePixelsGain since the mission began. start() takes the target from the table at the
 * shared level nextDifficult, stores the current gain as the baseline numStart and advances the
 * level. getValue, isComplete and getDescription all subtract that baseline. Past the end of the
 * table, targets grow by genericTarget and rewards by genericReward for each extra level. The
 * level is persisted by saveData/loadData, and the baseline and target by save()/load().
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class WhitePixelAllMission : Mission
	{
		private int target;
		private int numStart;
		public static int [] numTarget = new int[7]{3, 10, 25, 50, 100, 150, 250};
		public static int [] reward = new int[7]{10, 20, 30, 40, 50, 60, 70};
		public static int nextDifficult = 0;
		public static int genericReward = 5;
		public static int genericTarget= 50;
		
		public override string getLevelFromLevels()
		{
			return nextDifficult.ToString() + " / " + reward.Length.ToString();
		}
		
		public override int 	getCategory ()
		{
			return nextDifficult;
		}
		
		public override void restart()
		{
			// Only the baseline resets; the target is kept.
			numStart = stats.whitePixelsGain;
		}
		
		public static bool canUse(int missions, int pixels)
		{
			return true;
		}
		
		public static void saveData(string mainKeyWord)
		{
			// Stored with an offset of numTarget.Length (7), which loadData subtracts again.
			DataSaver.SetInt(mainKeyWord +"whiteAllPixel", nextDifficult+numTarget.Length);
		}
		
		public static void loadData(string mainKeyWord)
		{
			nextDifficult = DataSaver.GetInt(mainKeyWord +"whiteAllPixel", 0);
			if (nextDifficult >= numTarget.Length) {
				nextDifficult-=numTarget.Length;
			}
		}

		public override int getItemId()
		{
			// Hat 9 once the colored-pixel total reaches the wall limit at index 9 and that hat
			// isn't worn; otherwise hat 6.
			if (stats.hats.equiped != 9 && stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[9])
			{
				return 9;
			}
			return 6;
		}

		public override MenuManager.menus getTargetMenu()
		{
			// At level 1 no menu is suggested, and getHintText returns the easy hint.
			if (nextDifficult == 1)
			{
				return MenuManager.menus.none;
			}
			// Sends the player to the hat shop when hat 6 isn't worn, or when it is worn but the
			// pixel total has reached the limit for hat 9; otherwise to the main shop.
			if (stats.hats.equiped != 6 || (stats.hats.equiped != 9 && stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[9]))
			{
				return MenuManager.menus.hatsShop;
			}
			return MenuManager.menus.shopMain;
		}

		public override string getHintText ()
		{
			if (nextDifficult == 1)
			{
				return Language.Get("EASY_MISSION_HINT_3");
			}
			if (stats.hats.equiped != 9 && stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[9])
			{
				// The template changes depending on whether the hat is already bought.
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
		
		public override string getDescription()
		{
			int value = stats.whitePixelsGain - numStart;
			return string.Format(Language.Get("MISSION_WHITEPIXELS_ALL"), target, (value > target ? target : value));
		}
		
		public override int getReward()
		{
			// Writes the shared level, raising 0 or below to 1 so the index nextDifficult - 1
			// stays valid.
			if (nextDifficult <= 0) {
				nextDifficult = 1;
			}
			if (nextDifficult <= reward.Length) {
				return reward[nextDifficult-1];
			}
			// Example: level 9 gives (9 - 7) * 5 + 70 = 80.
			return (nextDifficult-reward.Length) * genericReward + reward[reward.Length-1];
		}
		
		public override void start()
		{
			if (nextDifficult >= numTarget.Length) {
				// Past the table, level 7 gives 250 + (7 - 7 + 1) * 50 = 300, and level 8 gives
				// 350.
				target = numTarget[numTarget.Length-1] + (nextDifficult-numTarget.Length + 1) * genericTarget;
			} else {
				target = numTarget[nextDifficult];
			}
			// Gains made before this point don't count toward the mission.
			numStart = stats.whitePixelsGain;
			nextDifficult++;
			spriteId = 98;
		}
		
		public override int getTarget()
		{
			return target;
		}
		
		public override int getValue()
		{
			return stats.whitePixelsGain - numStart;
		}
		
		public override bool isComplete()
		{
			return stats.whitePixelsGain - numStart >= target;
		}
		
		public override string save()
		{
			// Baseline first, then target, the order load() reads them in.
			return numStart.ToString() + "|" + target.ToString();
		}
		
		public override void load(string s)
		{
			if (s == null || s == string.Empty) {
				start ();
			} else {
				string [] sp = s.Split ('|');
				if( sp.Length > 0){
					// An empty baseline falls back to the current gain, so progress counts from
					// load time. An empty target calls start(), which also resets the baseline and
					// advances the level.
					if( sp[0] != string.Empty){
						numStart = int.Parse(sp[0]);
					} else {
						numStart = stats.whitePixelsGain;
					}
					if(sp.Length > 1){
						if( sp[1] != string.Empty){
							target = int.Parse (sp[1]);
						} else {
							start ();
						}
					}
				}
			}
			spriteId = 98;
		}
		
		public override void skipThis()
		{
			// Keeps the level at 1 or more so getReward can index reward[nextDifficult - 1].
			if (nextDifficult < 1) {
				nextDifficult = 1; 
			}
		}
		public override int skipCost()
		{
			return getReward() / 2;
		}
	}
}
