/*
 * Sets a mission to collect a target number of coins within a single run, compared with
 * stats.coinsInRun without a baseline. The shared static nextDifficult counter picks each new
 * mission's target and is advanced by start. Past the end of numTarget the target keeps growing by
 * genericTarget per tier, and past the end of reward the reward grows by genericReward. getScore
 * rates how suitable the mission is before it is offered and returns -1 to exclude it.
 * saveData/loadData persist the counter, save/load persist one instance's target, and getItemId
 * selects the hat or bonus that getTargetMenu and getHintText point to.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class CoinsCollectMission : Mission
	{
		private int target;

		/// <summary>
		/// Targets for the first nine tiers; later tiers are extrapolated from the last entry.
		/// </summary>
		public static int[] numTarget = {3, 6, 12, 20, 30, 45, 60, 80, 100};
		public static int[] reward = {10, 20, 30, 40, 50, 60, 80, 100, 120};
		
		public static int nextDifficult = 0;

		/// <summary>
		/// Per-tier increments used once the counter passes the tables: genericReward for the
		/// reward and genericTarget for the target.
		/// </summary>
		public static int genericReward = 10, genericTarget = 20;

		public CoinsCollectMission()
		{
		}

		public override string getLevelFromLevels()
		{
			return nextDifficult.ToString() + " / " + numTarget.Length.ToString();
		}

		public override int getCategory()
		{
			return CoinsCollectMission.nextDifficult;
		}

		public static int getScore(StatsManager stats, bool allowed, int minD)
		{
			// Excluded when this kind is more than two tiers ahead of minD, or when the caller
			// disallows it.
			if(CoinsCollectMission.nextDifficult > minD + 2)
			{
				return -1;
			}

			if(!CoinsCollectMission.canUse(stats.finishedMissions, stats.allColoretPixels) || !allowed)
			{
				return -1;
			}

			int target = 0;
			// Target of the tier that would start next, computed as in start. For example, counter
			// 10 gives 100 + (10 - 8) * 20 = 140.
			if(CoinsCollectMission.nextDifficult >= CoinsCollectMission.numTarget.Length)
			{
				target = CoinsCollectMission.numTarget[CoinsCollectMission.numTarget.Length-1] + (CoinsCollectMission.nextDifficult - (CoinsCollectMission.numTarget.Length - 1)) * CoinsCollectMission.genericTarget;
			}
			else
			{
				target = CoinsCollectMission.numTarget[CoinsCollectMission.nextDifficult];
			}
			
			target *= 1;
			
			// If any recent entry in coinGainedInLast10Falls already beats the target, the score
			// is 0; otherwise it is 50.
			for(int i = 0; i < stats.coinGainedInLast10Falls.Length; i++)
			{
				if(stats.coinGainedInLast10Falls[i] > target)
				{
					return 0;
				}
			}
			
			return 50;
		}

		public static bool canUse(int missions, int pixels)
		{
			// The parameters are ignored; this mission is always usable and is limited only by
			// getScore.
			return true;
		}
		
		public static void saveData(string mainKeyWord)
		{
			// Stored offset by numTarget.Length and reduced on load. For example, counter 12 is
			// stored as 21 and read back as 12; a missing key reads as 0.
			DataSaver.SetInt(mainKeyWord + "coinColector", CoinsCollectMission.nextDifficult + numTarget.Length);
		}
		
		public static void loadData(string mainKeyWord)
		{
			CoinsCollectMission.nextDifficult = DataSaver.GetInt(mainKeyWord + "coinColector", 0);
			if(CoinsCollectMission.nextDifficult >= CoinsCollectMission.numTarget.Length)
			{
				CoinsCollectMission.nextDifficult -= CoinsCollectMission.numTarget.Length;
			}
		}

		public override int getItemId()
		{
			// Same selection as the all-runs coin mission. It gives 4 when bonus 4 has level 0 and
			// hat 2 or 7 when bonus 4 is at its maximum level. Otherwise it depends on which hats
			// are bought and which unlock threshold is lower.
			if(gridObjectGenerator.allowedBonuses[4] > 0)
			{
				if(gridObjectGenerator.allowedBonuses[4] >= BonusItem.maxBonusIndividualLevel[4])
				{
					if(stats.hats.equiped == 7)
					{
						return 2;
					}
					else if(stats.hats.equiped == 2)
					{
						return 7;
					}
					else if(stats.hats.bought[7])
					{
						return 2;
					}
					else if(stats.hats.bought[2])
					{
						return 7;
					}
					else if(stats.finishedMissions >= stats.hats.missionsToUnlock[7])
						return 7;
					
					return 2;
				}
				else
				{
					if(stats.hats.bought[7] && stats.hats.bought[2])
					{
						return 4;
					}
					else if(stats.hats.bought[2])
					{
						if(stats.finishedMissions >= stats.hats.missionsToUnlock[7])
							return 7;
						
						if(stats.finishedMissions >= BonusItem.missionLock[4,gridObjectGenerator.allowedBonuses[4]])
							return 4;
						
						return stats.hats.missionsToUnlock[7] > BonusItem.missionLock[4,gridObjectGenerator.allowedBonuses[4]] ? 4 : 7;
					}
					else
					{
						if(stats.finishedMissions >= stats.hats.missionsToUnlock[2])
							return 2;
						
						if(stats.finishedMissions >= BonusItem.missionLock[4,gridObjectGenerator.allowedBonuses[4]])
							return 4;
						
						return stats.hats.missionsToUnlock[2] > BonusItem.missionLock[4,gridObjectGenerator.allowedBonuses[4]] ? 4 : 2;
					}
				}
			}
			
			return 4;
		}
		
		public override MenuManager.menus getTargetMenu()
		{
			int itemId = this.getItemId();
			if(itemId == 4)
			{
				return MenuManager.menus.bonuses;
			}
			else if(itemId == 7 || itemId == 2)
			{
				return MenuManager.menus.hatsShop;
			}
			
			return MenuManager.menus.none;
		}
		
		public override string getHintText()
		{
			int itemId = this.getItemId();
			if(itemId == 4)
			{
				if(gridObjectGenerator.allowedBonuses[4] > 0)
				{
					return Language.Get("MISSION_MEGAGEM_HINT");
				}
				else
				{
					return Language.Get("MISSION_MEGAGEM_HINT_BUY");
				}
			}
			else if(itemId == 2)
			{
				return string.Format(Language.Get(stats.hats.bought[2] ? "MISSION_COIN_CHARLIE" : "MISSION_COIN_CHARLIE_BUY"),
				                     Mission.addColorSymbols(Language.Get(stats.hats.names[2])));
			}
			else if(itemId == 7)
			{
				return string.Format(Language.Get(stats.hats.bought[7] ? "MISSION_COIN_HAT_HINT" : "MISSION_COIN_HAT_HINT_BUY"),
				                     Mission.addColorSymbols(Language.Get(stats.hats.names[7])));
			}
			
			return string.Empty;
		}
		
		public override string getDescription()
		{
			// Coins from the current run, clamped to the target for display.
			return string.Format(Language.Get("MISSION_COINS_FALL"), this.target, stats.coinsInRun > this.target ? this.target : stats.coinsInRun);
		}
		
		public override int getReward()
		{
			// Counter 0 means no mission has started yet, so the first reward is shown. A counter
			// n up to the table length gives reward[n - 1], the reward of the tier just started.
			if(CoinsCollectMission.nextDifficult == 0)
			{
				return CoinsCollectMission.reward[0];
			}
			else if(CoinsCollectMission.nextDifficult <= CoinsCollectMission.reward.Length)
				return CoinsCollectMission.reward[CoinsCollectMission.nextDifficult-1];
			else
			{
				// Beyond the table, e.g. counter 11 gives (11 - 9) * 10 + 120 = 140.
				return (CoinsCollectMission.nextDifficult - CoinsCollectMission.reward.Length) * CoinsCollectMission.genericReward + CoinsCollectMission.reward[CoinsCollectMission.reward.Length - 1];
			}
		}
		
		public override void start()
		{
			// Counter 9 gives 100 + (9 - 8) * 20 = 120. The counter then advances to 10, so
			// getReward returns (10 - 9) * 10 + 120 = 130.
			if(CoinsCollectMission.nextDifficult >= CoinsCollectMission.numTarget.Length)
			{
				this.target = CoinsCollectMission.numTarget[CoinsCollectMission.numTarget.Length-1] + (CoinsCollectMission.nextDifficult - (CoinsCollectMission.numTarget.Length - 1)) * CoinsCollectMission.genericTarget;
			}
			else
			{
				this.target = CoinsCollectMission.numTarget[CoinsCollectMission.nextDifficult];
			}

			this.target *= 1;
			CoinsCollectMission.nextDifficult++;

            spriteId = 94;
		}
		
		public override int getTarget()
		{
			return this.target;
		}
		
		public override int getValue()
		{
			return this.stats.coinsInRun;
		}
		
		public override bool isComplete()
		{
			return this.stats.coinsInRun >= this.target;
		}
		
		public override string save()
		{
			// Only the target is stored; progress lives in stats.coinsInRun.
			return this.target.ToString();
		}
		
		public override void load(string s)
		{
			if(s == null || s == string.Empty)
			{
				// An empty string starts a new tier, which advances the shared counter.
				this.start();
			}
			else
			{
				this.target = int.Parse(s);
			}

            spriteId = 94;
		}
		
		public override void skipThis()
		{
			// Only a negative counter is changed, to 0; any other counter is left as it is.
			if(CoinsCollectMission.nextDifficult < 0)
			{
				CoinsCollectMission.nextDifficult = 0;
			}
		}
		
		public override int skipCost()
		{
			// Half the reward rounded down, e.g. 65 for 130.
			return this.getReward()/2;
		}
	}
}
