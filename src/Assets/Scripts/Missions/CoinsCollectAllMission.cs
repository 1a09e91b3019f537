/*
 * Tracks a mission to collect a number of coins across runs, measured as how far
 * stats.coinsInAllRuns has grown since a recorded baseline. start, or load with an empty string,
 * takes the target from numTarget using the shared static nextDifficult counter and then advances
 * the counter, so the next mission of this kind gets the next tier. restart, start and load set
 * the baseline numStart, and getValue, getDescription and isComplete all subtract it.
 * saveData/loadData persist the shared counter, while save/load persist one instance as
 * "numStart|target". getItemId decides what both getTargetMenu and getHintText point the player
 * to.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class CoinsCollectAllMission : Mission
	{
		private int target;
		/// <summary>
		/// Value of stats.coinsInAllRuns when counting began; progress is the current total minus
		/// this.
		/// </summary>
		private int numStart;
		
		/// <summary>
		/// Coin goals per tier, indexed by nextDifficult modulo the length, so after the eighth
		/// tier the goals repeat from 5.
		/// </summary>
		public static int[] numTarget = {5, 25, 50, 100, 200, 400, 650, 1000};
		public static int[] reward = {10, 20, 30, 40, 50, 60, 80, 100};
		
		/// <summary>
		/// Shared by every instance. start reads it and then increments it, so it counts the
		/// missions of this kind started so far.
		/// </summary>
		public static int nextDifficult = 0;

		public CoinsCollectAllMission()
		{
		}

		public override string getLevelFromLevels()
		{
			return nextDifficult.ToString() + " / " + numTarget.Length.ToString();
		}

		public override void restart()
		{
			// Moves the baseline to the current total, so coins gathered before this call no
			// longer count.
			this.numStart = this.stats.coinsInAllRuns;
		}

		public override int getCategory()
		{
			return CoinsCollectAllMission.nextDifficult;
		}
		
		public static bool canUse(int missions, int pixels)
		{
			// The parameters are not read; the mission is offered only while fewer than
			// reward.Length (8) tiers have been started.
			return CoinsCollectAllMission.nextDifficult < reward.Length;
		}
		
		public static void saveData(string mainKeyWord)
		{
			// Stored offset by numTarget.Length, and loadData subtracts the offset again. For
			// example, counter 3 is stored as 11 and read back as 3, while a missing key's default
			// of 0 stays 0.
			DataSaver.SetInt(mainKeyWord + "coinColectorAll", CoinsCollectAllMission.nextDifficult + numTarget.Length);
		}
		
		public static void loadData(string mainKeyWord)
		{
			CoinsCollectAllMission.nextDifficult = DataSaver.GetInt(mainKeyWord + "coinColectorAll", 0);
			if(CoinsCollectAllMission.nextDifficult >= CoinsCollectAllMission.numTarget.Length)
			{
				CoinsCollectAllMission.nextDifficult -= CoinsCollectAllMission.numTarget.Length;
			}
		}

		public override int getItemId()
		{
			// Ids 2 and 7 index hats in stats.hats and id 4 the bonus at allowedBonuses[4]. When
			// that bonus has level 0, the result is 4.
			if(gridObjectGenerator.allowedBonuses[4] > 0)
			{
				// With the bonus at its maximum level, suggest the hat that is not equipped or not
				// bought. When neither hat is bought, prefer 2 unless hat 7 is already unlocked by
				// finishedMissions.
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
					// Below the maximum level, with only hat 2 bought: 7 if unlocked, else 4 if
					// the mission lock of the bonus level is reached, else whichever lock is lower
					// (7 on a tie).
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
						// Hat 2 not bought: the same order with hat 2 in place of hat 7, and a tie
						// gives 2.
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
			// The counter is 1 right after the first tier starts, so the first mission opens no
			// menu and shows the easy hint instead.
			if(CoinsCollectAllMission.nextDifficult == 1)
			{
				return MenuManager.menus.none;
			}
			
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
			if(CoinsCollectAllMission.nextDifficult == 1)
			{
				return Language.Get("EASY_MISSION_HINT_2");
			}
			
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
			int value = stats.coinsInAllRuns - numStart;
			// Progress is clamped to the target, so the text never shows more than the goal.
			return string.Format(Language.Get("MISSION_COINS_ALL"), target, value > target ? target : value);
		}
		
		public override int getReward()
		{
			// A zero counter is set to reward.Length, which changes the shared state, so the index
			// lands on the last reward (100). Otherwise the result is the reward of the tier just
			// started, e.g. counter 1 gives 10.
			if(CoinsCollectAllMission.nextDifficult == 0)
				CoinsCollectAllMission.nextDifficult = CoinsCollectAllMission.reward.Length;
			return CoinsCollectAllMission.reward[(CoinsCollectAllMission.nextDifficult - 1) % reward.Length];
		}
		
		public override void start()
		{
			// Reads the tier before incrementing, so the first start uses numTarget[0] = 5 and
			// leaves nextDifficult at 1.
			this.target = CoinsCollectAllMission.numTarget[CoinsCollectAllMission.nextDifficult % CoinsCollectAllMission.numTarget.Length] * 1;
			numStart = stats.coinsInAllRuns;
			CoinsCollectAllMission.nextDifficult++;

            spriteId = 94;
		}
		
		public override int getTarget()
		{
			return this.target;
		}
		
		public override int getValue()
		{
			return stats.coinsInAllRuns - numStart;
		}
		
		public override bool isComplete()
		{
			return stats.coinsInAllRuns - numStart >= target;
		}
		
		public override string save()
		{
			// Serialized as "numStart|target", e.g. "120|25".
			return this.numStart.ToString() + "|" + this.target.ToString();
		}
		
		public override void load(string s)
		{
			if(s == null || s == string.Empty)
			{
				// An empty string starts a fresh tier the same way start does, apart from the
				// sprite set below.
				this.target = CoinsCollectAllMission.numTarget[CoinsCollectAllMission.nextDifficult % CoinsCollectAllMission.numTarget.Length];
				numStart = stats.coinsInAllRuns;
				CoinsCollectAllMission.nextDifficult++;
			}
			else
			{
				string[] values = s.Split('|');
				if(values.Length > 0)
				{
					if(values[0] != string.Empty)
					{
						// int.Parse throws FormatException on a non-numeric field. With only one
						// field present, target keeps its current value.
						this.numStart = int.Parse(values[0]);
					}
					else
					{
						numStart = stats.coinsInAllRuns;
					}
					
					if(values.Length > 1)
					{
						if(values[1] != string.Empty)
						{
							target = int.Parse(values[1]);
						}
						else
						{
							target = CoinsCollectAllMission.numTarget[CoinsCollectAllMission.nextDifficult % CoinsCollectAllMission.numTarget.Length] * 1;
						}
					}
				}
			}

            spriteId = 94;
		}
		
		public override void skipThis()
		{
			// Raises the counter to at least 1; a larger counter is left unchanged.
			if(CoinsCollectAllMission.nextDifficult < 1)
			{
				CoinsCollectAllMission.nextDifficult = 1;
			}
		}
		
		public override int skipCost()
		{
			// Half the reward with integer division, e.g. 25 for 50. getReward may first change a
			// zero counter.
			return this.getReward()/2;
		}
	}
}
