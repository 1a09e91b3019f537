/*
 * Counts megapixels in the current run (stats.megaPixelsInRun) against a target, with no starting
 * snapshot. Targets and rewards come from tables indexed by the shared static nextDifficult, which
 * start advances, and grow by genericTarget and genericReward per level past the tables. getItemId
 * chooses one recommendation: bonus 1, hat 2, hat 5, or two shapes packed into one int.
 * getTargetMenu and getHintText decode that choice, except on the first level, where they give no
 * menu and an easy hint. getScore rates the mission as a candidate, with -1 meaning it must not be
 * offered.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class MegaPixelMission : Mission
	{
		public MegaPixelMission()
		{
		}
		private int target;
		
		public static int[] numTarget = new int[]{1,2,3,4,5,6,7,8,9,10,11};
		public static int[] reward = new int[]{10,20,30,40,50,60,80,100,120,140,160};
		public static int nextDifficult = 0;
		public static int genericReward = 10;
		public static int genericTarget = 1;

		public override string getLevelFromLevels(){ return nextDifficult.ToString() + " / " + numTarget.Length.ToString(); }
		public override int getCategory(){return nextDifficult; }

		public static int getScore(StatsManager stats, bool allowed, int minD)
		{
			if(nextDifficult > minD + 2) return -1;
			if(!canUse(stats.finishedMissions,stats.allColoretPixels) || !allowed) return -1;

			// Example: with bonus 1 unowned and nothing else, the score is 50; a megapixel total
			// under 2 adds 50 more.
			int score = 0;
			if(stats.megapixelAtAll < 2) score += 50;
			if(stats.fallsWithoutMegapixels > 10) score += 25;

			if(gridObjectGenerator.allowedBonuses[1] == 0) score += 50;
			// The coin ratio is checked only while bonus 1 can still be upgraded and its next
			// level's unlock count is strictly below finishedMissions.
			if(gridObjectGenerator.allowedBonuses[1] < BonusItem.maxBonusIndividualLevel[1] &&
				BonusItem.missionLock[1,gridObjectGenerator.allowedBonuses[1]] < stats.finishedMissions)
			{
				// Coins over the next level's cost: 120 for a cost of 200 gives 0.6, adding 25. A
				// ratio of 1 or more takes 50 off.
				float cProc = (float)stats.coins / (float)BonusItem.costs[1,gridObjectGenerator.allowedBonuses[1]];
				if(cProc > 0.45f && cProc < 0.75f) score += 25;
				else if(cProc >= 1) score -= 50;
			}

			// +25 after more than 25 falls without buying bonus 1.
			if(stats.fallsWithoutBuyAvalibleBonus[1] > 25) score += 25;

			return score;
		}

		public static bool canUse(int missions, int pixels){ return true; }
		public static void saveData(string mainKeyWord){ DataSaver.SetInt(mainKeyWord + "megaPixel", nextDifficult + numTarget.Length); }
		public static void loadData(string mainKeyWord)
		{ 
			nextDifficult = DataSaver.GetInt(mainKeyWord + "megaPixel", 0); 
			if(nextDifficult >= numTarget.Length) nextDifficult -= numTarget.Length;
		}
		/// <summary>
		/// Packed ids are first + second * 1000. Priority: bonus 1 if unowned; the first two shapes
		/// if none of sortedObjects[2] is bought; then hat 5, hat 2, the next bonus 1 level,
		/// counted shapes, and finally the hat not being worn.
		/// </summary>
		public override int getItemId()
		{
			if(gridObjectGenerator.allowedBonuses[1] == 0)
				return 1;

			int type = 0;
			bool anyNoBought = false;

			for(int i = 0; i < gridObjectGenerator.sortedObjects[2].Count;i++)
			{
				// Becomes true as soon as any entry is bought.
				anyNoBought = gridObjectGenerator.sortedObjects[2][i].bought || anyNoBought;
				// A negative missionToUnlock is checked against a pixel limit: -1 reads
				// limitToPassLevel[0].
				if(!gridObjectGenerator.sortedObjects[2][i].bought && (gridObjectGenerator.sortedObjects[2][i].missionToUnlock >= 0 ||
				   (gridObjectGenerator.sortedObjects[2][i].missionToUnlock < 0 && stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[-gridObjectGenerator.sortedObjects[2][i].missionToUnlock - 1])))
				{
					// The first counted shape fills the low part, the second goes to the
					// thousands, and any more are ignored.
					if(type == 0)
						type = gridObjectGenerator.sortedObjects[2][i].type;
					else if(type < 1000)
						type += gridObjectGenerator.sortedObjects[2][i].type * 1000;
				}
			}
			if(!anyNoBought)
				return gridObjectGenerator.sortedObjects[2][0].type + gridObjectGenerator.sortedObjects[2][1].type * 1000;
			if(!stats.hats.bought[5])
				return 5;
			if(!stats.hats.bought[2])
				return 2;
			if(gridObjectGenerator.allowedBonuses[1] < BonusItem.maxBonusIndividualLevel[1])
				return 1;
			if(type != 0)
			{
				// A lone counted shape is paired with the first entry of the list.
				if(type < 1000)
					type += gridObjectGenerator.sortedObjects[2][0].type * 1000;
				return type;
			}
			if(stats.hats.equiped == 5)
				return 2;
			return 5;
		}
		public override MenuManager.menus getTargetMenu()
		{
			// start has already advanced the counter, so 1 means the first level is being played.
			if(nextDifficult == 1) return MenuManager.menus.none;

			int itemId = getItemId();
			if(itemId == 1) return MenuManager.menus.bonuses;
			if(itemId == 2 || itemId == 5) return MenuManager.menus.hatsShop;
			return MenuManager.menus.shapeShop;
		}
		public override string getHintText()
		{ 
			if(nextDifficult == 1)
				return Language.Get("EASY_MISSION_HINT_5");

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
			// Unpacks the pair: 4002 gives type 2 and subType 4.
			type = itemId % 1000;
			subType = (itemId - type) / 1000;			
			return string.Format(Language.Get("MISSION_MEGAPIXEL_SHAPES_HINT"), 
			                     addColorSymbols(Language.Get(gridObjectGenerator.gridObjects[type].name)), 
			                     addColorSymbols(Language.Get(gridObjectGenerator.gridObjects[subType].name)));
		}
		public override string getDescription()
		{ 
			// The count shown is capped at target, and the unit word is plural for targets above
			// 1.
			return string.Format(Language.Get("MISSION_MEGAPIXEL_FALL"), target, (stats.megaPixelsInRun > target)? target : stats.megaPixelsInRun, 
				                     (target > 1)? Language.Get("TIMES") : Language.Get("TIME"));		
		}
		public override int getReward()
		{
			// nextDifficult 12 gives (12 - 11) * 10 + 160 = 170.
			if(nextDifficult <= reward.Length)
				return reward[nextDifficult - 1];
			return (nextDifficult - reward.Length) * genericReward + reward[reward.Length - 1];
		}
		public override void start()
		{
			// Past the table: nextDifficult 11 gives 11 + (11 - 11 + 1) * 1 = 12.
			if(nextDifficult >= numTarget.Length)
				target = numTarget[numTarget.Length - 1] + (nextDifficult - numTarget.Length + 1) * genericTarget;
			else
				target = numTarget[nextDifficult];
		
			nextDifficult++;
			spriteId = 93;
		}
		public override int getTarget(){ return target; }

		public override int getValue(){ return stats.megaPixelsInRun; }
		public override bool  isComplete(){ return stats.megaPixelsInRun >= target; }

		public override string save(){ return target.ToString(); }
		public override void load(string s)
		{ 
			// An empty save string starts a fresh level, which advances nextDifficult.
			if(s == null || s == string.Empty)
				start();				
			else
				target = int.Parse(s);
			spriteId = 93;
		}
		public override int skipCost(){ return getReward() / 2; }
		public override void skipThis(){ if(nextDifficult < 0) nextDifficult = 0; }
	}
}
