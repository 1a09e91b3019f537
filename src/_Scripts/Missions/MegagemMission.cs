/*
 * Counts megagems in stats.megagems against a target, and also rates itself as a candidate mission
 * through getScore, where -1 means it must not be offered. Targets come from numTarget while the
 * shared static nextDifficult is inside the table, and grow by genericTarget per level beyond it;
 * rewards grow by genericReward in the same way. Hints and the target menu push the player to buy
 * or upgrade bonus 4.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class MegagemMission : Mission
	{
		public MegagemMission()
		{
		}
		private int target;

		public static int[] numTarget = new int[]{1,2,3,4,5,6,7,8,9};
		public static int[] reward = new int[]{20,30,40,50,60,80,100,120,140};
		public static int nextDifficult = 0;
		public static int genericReward = 10;
		public static int genericTarget = 1;

		public override string getLevelFromLevels(){ return nextDifficult.ToString() + " / " + numTarget.Length.ToString(); }
		public override int getCategory(){return nextDifficult; }

		public static bool canUse(int missions, int pixels)
		{ return (missions >= BonusItem.missionLock[4,0] - MissionUnlockConstatn || gridObjectGenerator.allowedBonuses[4] > 0); }
		public static void saveData(string mainKeyWord){ DataSaver.SetInt(mainKeyWord + "megagemColector", nextDifficult + numTarget.Length); }
		public static void loadData(string mainKeyWord)
		{ 
			nextDifficult = DataSaver.GetInt(mainKeyWord + "megagemColector", 0); 
			if(nextDifficult >= numTarget.Length) nextDifficult -= numTarget.Length;
		}

		public static int getScore(StatsManager stats, bool allowed, int minD)
		{
			// Rejected when this mission is more than two levels ahead of minD.
			if(nextDifficult > minD + 2) return -1;
			if(!canUse(stats.finishedMissions,stats.allColoretPixels) || !allowed) return -1;
			// Also rejected while bonus 4 is still locked and unowned, or already at its top
			// level.
			if((gridObjectGenerator.allowedBonuses[4] == 0 && BonusItem.missionLock[4,0] > stats.finishedMissions) || gridObjectGenerator.allowedBonuses[4] >= BonusItem.maxBonusIndividualLevel[4]) return -1;

			// Example: no bonus owned keeps 110; a count of 30 at index 4 adds 25 (135); that same
			// 30 being under 50 takes 10 (125); 80 coins for a cost of 100 gives a ratio of 0.8,
			// adding 25 (150).
			int score = 110;
			for(int i = 0; i < gridObjectGenerator.allowedBonuses.Length; i++) 
				if(gridObjectGenerator.allowedBonuses[i] > 0)
			{
				// The 100 is taken once, however many bonuses are owned.
				score -= 100;
				break;
			}

			if(stats.fallsWithoutBuyAvalibleBonus[4] > 25) score += 25;
			for(int i = 0; i < stats.fallsWithoutBuyAvalibleBonus.Length;i++)
				if(stats.fallsWithoutBuyAvalibleBonus[i] < 50)
			{
				score -= 10;
				break;
			}

			// Cost of the next level of bonus 4. The comparison is strict, so coins equal to the
			// cost fall to the ratio branch at 1.0 and change nothing.
			int cost = BonusItem.costs[4,gridObjectGenerator.allowedBonuses[4]];
			if(cost < stats.coins) score -= 50;
			else{
				float cProc = (float)stats.coins / (float)cost;
				if(cProc >= 0.7f && cProc < 0.9f) score += 25;
			}
			return score;
		}

		public override int getItemId(){ return 4; }
		public override MenuManager.menus getTargetMenu(){ return gridObjectGenerator.allowedBonuses[4] < BonusItem.maxBonusIndividualLevel[4]? MenuManager.menus.bonuses : MenuManager.menus.none; }
		public override string getHintText()
		{
			return gridObjectGenerator.allowedBonuses[4] < 1? string.Format(Language.Get("MISSION_BONUS_BUY"), addColorSymbols(Language.Get(BonusItem.bonusNames[4]))) : 
				(gridObjectGenerator.allowedBonuses[4] < BonusItem.maxBonusIndividualLevel[4])? Language.Get("MISSION_MEGAGEM_HINT_MORE") : string.Empty;
		}
		public override string getDescription()
		{ 
			// The count shown is capped at target, and the unit word is plural for targets above
			// 1.
			return string.Format(Language.Get("MISSION_MEGAGEM_FALL"), target, (stats.megagems > target)? target : stats.megagems, 
				                     (target > 1)? Language.Get("GEMS") : Language.Get("GEM"));		
		}
		public override int getReward()
		{
			// Before any level is started, the first reward is used. Past the table the reward
			// grows: nextDifficult 11 gives (11 - 9) * 10 + 140 = 160.
			if(nextDifficult == 0)
				return reward[0];
			if(nextDifficult <= reward.Length)
				return reward[nextDifficult - 1];
			return (nextDifficult - reward.Length) * genericReward + reward[reward.Length - 1];
		}
		public override void start()
		{
			// Past the table: nextDifficult 9 gives 9 + (9 - 9 + 1) * 1 = 10 gems.
			if(nextDifficult >= numTarget.Length)
				target = numTarget[numTarget.Length - 1] + (nextDifficult - numTarget.Length + 1) * genericTarget;
			else
				target = numTarget[nextDifficult];
		
			nextDifficult++;
			spriteId = 94;
		}

		public override int getTarget(){ return target; }

		public override int getValue(){ return stats.megagems; }
		public override bool  isComplete(){ return stats.megagems >= target; }

		public override string save(){ return target.ToString(); }
		public override void load(string s)
		{ 
			// An empty save string starts a fresh level, which also advances nextDifficult.
			if(s == null || s == string.Empty)
				start();				
			else 
				target = int.Parse(s);
			spriteId = 94;
		}
		public override void skipThis(){ if(nextDifficult < 0) nextDifficult = 0; }
		public override int skipCost(){ return getReward() / 2; }
	}
}
