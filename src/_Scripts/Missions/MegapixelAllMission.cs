/*
 * Counts megapixels gained since the level began, measured as growth of stats.megapixelAtAll past
 * a snapshot taken in start, restart or load. Targets and rewards come from tables indexed by the
 * shared static nextDifficult and grow linearly once it passes them. getItemId picks one thing to
 * recommend: bonus 1, hat 2, hat 5, or a pair of shapes packed into one int. getTargetMenu and
 * getHintText both decode that choice, so the three must agree on the ids. getScore rates the
 * mission as a candidate and returns -1 when it must not be offered.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class MegapixelAllMission : Mission
	{
		public MegapixelAllMission()
		{

		}
		private int target;
		/// <summary>
		/// Snapshot of stats.megapixelAtAll; because progress is the growth past it, retaking it in
		/// restart clears progress.
		/// </summary>
		private int startNum;
		
		public static int[] numTarget = new int[]{3,6,12,25,50,75};
		public static int[] reward = new int[]{10,20,30,40,60,80};
		public static int nextDifficult = 0;
		public static int genericReward = 5;
		public static int genericTarget = 25;

		public override string getLevelFromLevels(){ return nextDifficult.ToString() + " / " + numTarget.Length.ToString(); }
		public override int getCategory(){return nextDifficult; }

		public static int getScore(StatsManager stats, bool allowed, int minD)
		{
			if(nextDifficult > minD + 2) return -1;
			if(!canUse(stats.finishedMissions,stats.allColoretPixels) || !allowed) return -1;

			// Starts at 0: +50 for fewer than 2 megapixels in total, and +25 for more than 10
			// falls without one.
			int score = 0;
			if(stats.megapixelAtAll < 2) score += 50;
			if(stats.fallsWithoutMegapixels > 10) score += 25;

			return score;
		}

		public static bool canUse(int missions, int pixels){ return true; }
		public static void saveData(string mainKeyWord){ DataSaver.SetInt(mainKeyWord + "AllmegaPixel", nextDifficult + numTarget.Length); }
		public static void loadData(string mainKeyWord)
		{ 
			nextDifficult = DataSaver.GetInt(mainKeyWord + "AllmegaPixel", 0); 
			if(nextDifficult >= numTarget.Length) nextDifficult -= numTarget.Length;
		}
		/// <summary>
		/// Returned ids are either 1, 2 or 5, or a shape pair packed as first + second * 1000.
		/// </summary>
		public override int getItemId()
		{
			if(gridObjectGenerator.allowedBonuses[1] == 0)
				return 1;
			
			int type = 0;
			bool anyNoBought = false;
			
			for(int i = 0; i < gridObjectGenerator.sortedObjects[2].Count;i++)
			{
				// The flag turns true once any entry is bought, so the branch after the loop is
				// taken only when no entry of sortedObjects[2] is bought.
				anyNoBought = gridObjectGenerator.sortedObjects[2][i].bought || anyNoBought;
				// An unbought shape counts when missionToUnlock is 0 or more. A negative value is
				// instead checked against a pixel limit: -2 reads limitToPassLevel[1].
				if(!gridObjectGenerator.sortedObjects[2][i].bought && (gridObjectGenerator.sortedObjects[2][i].missionToUnlock >= 0 ||
				   (gridObjectGenerator.sortedObjects[2][i].missionToUnlock < 0 && stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[-gridObjectGenerator.sortedObjects[2][i].missionToUnlock - 1])))
				{
					// The first counted shape fills the low part, the second goes to the
					// thousands, and later ones are ignored because type is then at least 1000.
					if(type == 0)
						type = gridObjectGenerator.sortedObjects[2][i].type;						
					else if(type < 1000)
						type += gridObjectGenerator.sortedObjects[2][i].type * 1000;
				}
			}
			// With nothing bought, the first two entries are paired, so the list needs at least
			// two.
			if(!anyNoBought)
				return gridObjectGenerator.sortedObjects[2][0].type + gridObjectGenerator.sortedObjects[2][1].type * 1000;
			// Priority order: hat 5, hat 2, the next bonus 1 level, then any counted shapes.
			if(!stats.hats.bought[5])
				return 5;
			if(!stats.hats.bought[2])
				return 2;
			if(gridObjectGenerator.allowedBonuses[1] < BonusItem.maxBonusIndividualLevel[1])
				return 1;
			if(type != 0)
			{
				// A single counted shape is paired with the first entry of the list.
				if(type < 1000)
					type += gridObjectGenerator.sortedObjects[2][0].type * 1000;
				return type;
			}
			// With everything else settled, the hat not currently worn is suggested.
			if(stats.hats.equiped == 5)
				return 2;
			return 5;
		}
		public override MenuManager.menus getTargetMenu()
		{
			int itemId = getItemId();
			if(itemId == 1) return MenuManager.menus.bonuses;
			if(itemId == 2 || itemId == 5) return MenuManager.menus.hatsShop;
			return MenuManager.menus.shapeShop;
		}
		public override string getHintText()
		{ 			
			int itemId = getItemId();
			if(itemId == 1)
				return (gridObjectGenerator.allowedBonuses[1] == 0)? (Language.Get("MISSION_MEGAPIXEL_BONUS_HINT_BUY")) : 
					(Language.Get("MISSION_MEGAPIXEL_BONUS_HINT_UPGRADE"));
			if(itemId == 2)
				return string.Format(Language.Get((stats.hats.bought[2])? "MISSION_MEGAPIXEL_CHARLIE" : "MISSION_MEGAPIXEL_CHARLIE_BUY"), addColorSymbols(Language.Get(stats.hats.names[2])));
			if(itemId == 5)
				return (stats.hats.bought[5])? (string.Format(Language.Get("MISSION_MEGAPIXEL_HAT"), addColorSymbols(Language.Get(stats.hats.names[5])))) : 
					(string.Format(Language.Get("MISSION_MEGAPIXEL_HAT_BUY"), addColorSymbols(Language.Get(stats.hats.names[5]))));
			int type, subType;
			// Unpacks the pair: 7003 gives type 3 and subType 7.
			type = itemId % 1000;
			subType = (itemId - type) / 1000;			
			return string.Format(Language.Get("MISSION_MEGAPIXEL_SHAPES_HINT"), 
			                     addColorSymbols(Language.Get(gridObjectGenerator.gridObjects[type].name)), 
			                     addColorSymbols(Language.Get(gridObjectGenerator.gridObjects[subType].name)));
		}
		public override string getDescription()
		{ 
			int curValue = stats.megapixelAtAll - startNum;
			// The progress shown is capped at target.
			return string.Format(Language.Get("MISSION_MEGAPIXEL_ALL"), target, (curValue > target)? target : curValue);		
		}
		public override int getReward()
		{
			// nextDifficult 7 gives (7 - 6) * 5 + 80 = 85.
			if(nextDifficult <= reward.Length)
				return reward[nextDifficult - 1];
			return (nextDifficult - reward.Length) * genericReward + reward[reward.Length - 1];
		}
		public override void start()
		{
			// Past the table: nextDifficult 6 gives 75 + (6 - 6 + 1) * 25 = 100.
			if(nextDifficult >= numTarget.Length)
				target = numTarget[numTarget.Length - 1] + (nextDifficult - numTarget.Length + 1) * genericTarget;
			else
				target = numTarget[nextDifficult];
			startNum = stats.megapixelAtAll;
			nextDifficult++;
			spriteId = 93;
		}
		public override void restart(){ startNum = stats.megapixelAtAll; }
		public override int getTarget(){ return target; }

		public override int getValue(){ return stats.megapixelAtAll - startNum; }
		public override bool  isComplete(){ return stats.megapixelAtAll - startNum >= target; }

		/// <summary>
		/// Saved as startNum, a bar, then target.
		/// </summary>
		public override string save(){ return startNum.ToString() + "|" + target.ToString(); }
		public override void load(string s)
		{ 
			// Raising 0 to 1 keeps the index nextDifficult - 1 in getReward at 0 or above.
			if(nextDifficult == 0) nextDifficult = 1;
			if(s == null || s == string.Empty)
				start();				
			else
			{
				// An empty first part retakes the snapshot. An empty second part calls start,
				// which also retakes the snapshot and advances nextDifficult. If there is no bar,
				// target is not set from the string.
				string[] strings = s.Split(new [] {'|'});
				if(strings.Length > 0)
				{
					if(strings[0] != string.Empty) startNum = int.Parse(strings[0]);
					else restart();
					if(strings.Length > 1)
					{
						if(strings[1] != string.Empty)
							target = int.Parse(strings[1]);
						else start();
					}
				}
			}
			spriteId = 93;
		}
		public override int skipCost(){ return getReward() / 2; }		
		public override void skipThis(){ if(nextDifficult < 0) nextDifficult = 0; }
	}
}
