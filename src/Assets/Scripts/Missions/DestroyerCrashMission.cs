/*
 * Sets a mission to reach a target value of stats.destroyerCrashed, tied to bonus 2 in
 * gridObjectGenerator.allowedBonuses. start takes the target from numTarget through the shared
 * static nextDifficult counter and advances the counter; past the table it extrapolates by
 * genericTarget. getScore weighs which bonuses are owned, falls without buying and the player's
 * coins against the cost of bonus 2, and returns -1 to exclude the mission. The hint and target
 * menu send the player to the bonuses menu until bonus 2 reaches its maximum level.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class DestroyerCrashMission : Mission
	{
		private int target;
		
		public static int[] numTarget = {75, 100, 150, 200, 250, 325, 450, 600};
		public static int[] reward = {20, 30, 40, 50, 60, 80, 100, 120};
		
		public static int nextDifficult = 0;

		public static int genericReward = 10, genericTarget = 15;

		public DestroyerCrashMission()
		{
		}

		public override string getLevelFromLevels()
		{
			return nextDifficult.ToString() + " / " + numTarget.Length.ToString();
		}

		public override int getCategory()
		{
			return DestroyerCrashMission.nextDifficult;
		}

		public static int getScore(StatsManager stats, bool allowed, int minD)
		{
			if(DestroyerCrashMission.nextDifficult > minD + 2)
			{
				return -1;
			}

			if(!DestroyerCrashMission.canUse(stats.finishedMissions, stats.allColoretPixels) || !allowed)
			{
				return -1;
			}

			// Excluded when bonus 2 has level 0 and its first mission lock is still above
			// finishedMissions, or when bonus 2 is already at its maximum level.
			if((gridObjectGenerator.allowedBonuses[2] == 0 && BonusItem.missionLock[2,0] > stats.finishedMissions) ||
			   (gridObjectGenerator.allowedBonuses[2] >= BonusItem.maxBonusIndividualLevel[2]))
			   return -1;

			// Base score 110, lowered by 100 at most once if any bonus has a level above 0.
			int res = 110;
			for(int i = 0; i < gridObjectGenerator.allowedBonuses.Length; i++)
			{
				if(gridObjectGenerator.allowedBonuses[i] > 0)
				{
					res -= 100;
					break;
				}
			}

			// More than 25 falls without buying bonus 2 adds 25. Any counter in the array below 50
			// subtracts 10, at most once.
			if(stats.fallsWithoutBuyAvalibleBonus[2] > 25)
			{
				res += 25;
			}

			for(int i = 0;i < stats.fallsWithoutBuyAvalibleBonus.Length; i++)
			{
				if(stats.fallsWithoutBuyAvalibleBonus[i] < 50)
				{
					res -= 10;
					break;
				}
			}

			// The cost is looked up at the current level of bonus 2. More coins than that
			// subtracts 50, and coins from 45% up to but not including 75% of it add 25. For
			// example, with no bonuses, every fall counter at 60 and 60 coins against a cost of
			// 100, the score is 110 + 25 + 25 = 160.
			int cost = BonusItem.costs[2,gridObjectGenerator.allowedBonuses[2]];
			if(cost < stats.coins)
			{
				res -= 50;
			}
			else
			{
				float per = (float)stats.coins/(float)cost;
				if(per >= 0.45f && per < 0.75f)
				{
					res += 25;
				}
			}

			return res;
		}

		public static bool canUse(int missions, int pixels)
		{
			// Usable once finishedMissions is within MissionUnlockConstatn of the first lock of
			// bonus 2, or as soon as bonus 2 has a level.
			return missions >= BonusItem.missionLock[2,0] - MissionUnlockConstatn || gridObjectGenerator.allowedBonuses[2] > 0;
		}
		
		public static void saveData(string mainKeyWord)
		{
			// Offset by numTarget.Length when stored; the offset is removed on load.
			DataSaver.SetInt(mainKeyWord + "destroyerCrashMissionPixels", DestroyerCrashMission.nextDifficult + numTarget.Length);
		}
		
		public static void loadData(string mainKeyWord)
		{
			DestroyerCrashMission.nextDifficult = DataSaver.GetInt(mainKeyWord + "destroyerCrashMissionPixels", 0);
			if(DestroyerCrashMission.nextDifficult >= numTarget.Length)
			{
				DestroyerCrashMission.nextDifficult -= numTarget.Length;
			}
		}

		public override int getItemId()
		{
			return 2;
		}
		
		public override MenuManager.menus getTargetMenu()
		{
			if(gridObjectGenerator.allowedBonuses[2] < BonusItem.maxBonusIndividualLevel[2])
				return MenuManager.menus.bonuses;
			
			return MenuManager.menus.none;
		}
		
		public override string getHintText()
		{
			if(gridObjectGenerator.allowedBonuses[2] < 1)
				return string.Format(Language.Get("MISSION_BONUS_BUY"), Mission.addColorSymbols(Language.Get(BonusItem.bonusNames[2])));
			
			if(gridObjectGenerator.allowedBonuses[2] < BonusItem.maxBonusIndividualLevel[2])
				return Language.Get("MISSION_DESTROYER_HINT");
			
			return string.Empty;
		}
		
		public override string getDescription()
		{
			// Progress is clamped to the target for display.
			int value = stats.destroyerCrashed > this.target ? this.target : stats.destroyerCrashed;
			return string.Format(Language.Get("MISSION_DESTROYER"), this.target, value);
		}
		
		public override int getReward()
		{
			// A counter n up to the table length gives reward[n - 1], the reward of the tier just
			// started. Beyond it, e.g. counter 10 gives (10 - 8) * 10 + 120 = 140.
			if(DestroyerCrashMission.nextDifficult <= DestroyerCrashMission.reward.Length)
				return DestroyerCrashMission.reward[DestroyerCrashMission.nextDifficult-1];
			else
			{
				return (DestroyerCrashMission.nextDifficult - DestroyerCrashMission.reward.Length) * DestroyerCrashMission.genericReward + DestroyerCrashMission.reward[DestroyerCrashMission.reward.Length - 1];
			}
		}
		
		public override int getTarget()
		{
			return this.target;
		}
		
		public override int getValue()
		{
			return stats.destroyerCrashed;
		}
		
		public override bool isComplete()
		{
			return stats.destroyerCrashed >= target;
		}
		
		public override void start()
		{
			// Compares with reward.Length, which equals numTarget.Length (8) here. Past that, e.g.
			// counter 8 gives 600 + (8 - 7) * 15 = 615.
			if(DestroyerCrashMission.nextDifficult < DestroyerCrashMission.reward.Length)
			{
				this.target = DestroyerCrashMission.numTarget[DestroyerCrashMission.nextDifficult];
			}
			else
			{
				this.target = DestroyerCrashMission.numTarget[DestroyerCrashMission.numTarget.Length-1] + (DestroyerCrashMission.nextDifficult - (DestroyerCrashMission.numTarget.Length - 1)) * DestroyerCrashMission.genericTarget;
			}
			
			DestroyerCrashMission.nextDifficult++;

            spriteId = 91;
		}
		
		public override string save() 
		{
			return this.target.ToString();
		}
		
		public override void load(string s)
		{
			if(s == null || s == string.Empty)
			{
				// Empty input starts a new tier and advances the counter.
				this.start();
			}
			else
			{
				this.target = int.Parse(s);
			}

            spriteId = 91;
		}

		public override int skipCost()
		{
			// Half the reward, rounded down.
			return this.getReward()/2;
		}
		
		public override void skipThis()
		{
			// Only a negative counter is changed, to 0.
			if(DestroyerCrashMission.nextDifficult < 0)
			{
				DestroyerCrashMission.nextDifficult = 0;
			}
		}
	}
}
