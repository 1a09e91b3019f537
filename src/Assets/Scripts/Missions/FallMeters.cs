/*
 * Sets a mission to fall a target number of meters in one run, with meters computed as
 * stats.fallSteps divided by stats.linesToMeter using integer division. The shared static
 * nextDifficult counter picks each new target and is advanced by start. Beyond numTarget the
 * target grows by genericTarget per tier, and beyond reward the reward grows by genericReward.
 * getScore rates the mission for selection and returns -1 to exclude it. getItemId and getHintText
 * point to hat 8, or to hat 6 when hat 8 is already equipped.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class FallMeters : Mission
	{
		private int target;

		public static int[] numTarget = {100, 250, 500, 750, 1000, 1250, 1500, 2000};
		public static int[] reward = {10, 20, 30, 40, 50, 60, 80, 100};
		
		public static int nextDifficult = 0;

		public static int genericReward = 20, genericTarget = 500;

		public FallMeters()
		{
		}

		public override string getLevelFromLevels()
		{
			return nextDifficult.ToString() + " / " + numTarget.Length.ToString();
		}

		public override int getCategory()
		{
			return FallMeters.nextDifficult;
		}

		public static int getScore(StatsManager stats, bool allowed, int minD)
		{
			// Excluded when this kind is more than two tiers ahead of minD, or when the caller
			// disallows it.
			if(FallMeters.nextDifficult > minD + 2)
			{
				return -1;
			}

			if(!FallMeters.canUse(stats.finishedMissions, stats.allColoretPixels) || !allowed)
			{
				return -1;
			}

			int target = 0;
			// Target of the next tier, using the same formula as start.
			if(FallMeters.nextDifficult >= FallMeters.numTarget.Length)
			{
				target = FallMeters.numTarget[FallMeters.numTarget.Length-1] + (FallMeters.nextDifficult - (FallMeters.numTarget.Length - 1)) * FallMeters.genericTarget;
			}
			else
			{
				target = FallMeters.numTarget[FallMeters.nextDifficult];
			}

			// Recent falls are converted to meters the same way as in getValue. If any of them
			// exceeds the target the score is 0; otherwise it is 50.
			for(int i = 0; i < stats.fallStepsInLast10Falls.Length; i++)
			{
				if(stats.fallStepsInLast10Falls[i]/stats.linesToMeter > target)
				{
					return 0;
				}
			}

			return 50;
		}

		public static bool canUse(int missions, int pixels)
		{
			return true;
		}
		
		public static void saveData(string mainKeyWord)
		{
			// Stored offset by numTarget.Length and reduced on load, e.g. 10 is stored as 18 and
			// read back as 10.
			DataSaver.SetInt(mainKeyWord + "fallMeters", FallMeters.nextDifficult + numTarget.Length);
		}
		
		public static void loadData(string mainKeyWord)
		{
			FallMeters.nextDifficult = DataSaver.GetInt(mainKeyWord + "fallMeters", 0);
			if(FallMeters.nextDifficult >= FallMeters.numTarget.Length)
			{
				FallMeters.nextDifficult -= FallMeters.numTarget.Length;
			}
		}

		public override int getItemId()
		{
			if(stats.hats.equiped == 8)
				return 6;
			
			return 8;
		}
		
		public override MenuManager.menus getTargetMenu()
		{
			return MenuManager.menus.hatsShop;
		}
		
		public override string getHintText()
		{
			if(stats.hats.equiped == 8)
				return string.Format(Language.Get("MISSION_FALL_HINT2"), Mission.addColorSymbols(Language.Get(stats.hats.names[6])));
			
			return string.Format(Language.Get("MISSION_FALL_HINT"), Mission.addColorSymbols(Language.Get(stats.hats.names[8])));
		}
		
		public override void start()
		{
			// Past the table, e.g. counter 8 gives 2000 + (8 - 7) * 500 = 2500.
			if(FallMeters.nextDifficult < FallMeters.reward.Length)
			{
				this.target = FallMeters.numTarget[FallMeters.nextDifficult];
			}
			else
			{
				this.target = FallMeters.numTarget[FallMeters.numTarget.Length-1] + (FallMeters.nextDifficult - (FallMeters.numTarget.Length - 1)) * FallMeters.genericTarget;
			}

			FallMeters.nextDifficult++;
			
			spriteId = 95;
		}
		
		public override string getDescription()
		{
			// Shows only the target, without progress.
			return string.Format(Language.Get("MISSION_FALLMETERS_FALL"), this.target);
		}
		
		public override int getReward()
		{
			// A counter n up to 8 gives reward[n - 1]. Beyond that, e.g. counter 9 gives (9 - 8) *
			// 20 + 100 = 120.
			if(FallMeters.nextDifficult <= FallMeters.reward.Length)
				return FallMeters.reward[FallMeters.nextDifficult - 1];
			return (FallMeters.nextDifficult - (FallMeters.reward.Length)) * FallMeters.genericReward + FallMeters.reward[FallMeters.reward.Length - 1];
		}
		
		public override int getTarget()
		{
			return this.target;
		}
		
		public override int getValue()
		{
			// Integer division truncates, so partial meters are not counted.
			return this.stats.fallSteps/this.stats.linesToMeter;
		}
		
		public override bool isComplete()
		{
			return this.stats.fallSteps/this.stats.linesToMeter >= this.target;
		}
		
		public override string save()
		{
			return this.target.ToString();
		}
		
		public override void load(string s)
		{
			if(s == null || s == string.Empty)
			{
				// Empty input starts a new tier, which advances the counter.
				this.start();
			}
			else
			{
				this.target = int.Parse(s);
			}
			
			spriteId = 95;
		}
		
		public override int skipCost()
		{
			return this.getReward()/2;
		}
		
		public override void skipThis()
		{
			// Only a negative counter is changed, to 0.
			if(FallMeters.nextDifficult < 0)
			{
				FallMeters.nextDifficult = 0;
			}
		}
	}
}
