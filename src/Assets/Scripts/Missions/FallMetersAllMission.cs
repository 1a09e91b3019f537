/*
 * Sets a mission to fall a total number of meters across runs, measured as how far
 * stats.fallStepsAll has grown since the baseline numStart, divided by stats.linesToMeter. start,
 * or load with an empty string, takes the target from numTarget using the shared static
 * nextDifficult counter modulo the table length. It then records the baseline and advances the
 * counter, and restart records the baseline again. save/load keep one instance as
 * "numStart|target", and saveData/loadData persist the counter offset by numTarget.Length.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class FallMetersAllMission : Mission
	{
		private int target;
		private int numStart;
		
		/// <summary>
		/// Meter goals per tier, repeating from 200 after the sixth tier.
		/// </summary>
		public static int[] numTarget = {200, 500, 5000, 10000, 15000, 20000};
		public static int[] reward = {10, 20, 40, 60, 80, 100};
		
		public static int nextDifficult = 0;

		public FallMetersAllMission()
		{
		}

		public override string getLevelFromLevels()
		{
			return nextDifficult.ToString() + " / " + numTarget.Length.ToString();
		}

		public override int getCategory()
		{
			return FallMetersAllMission.nextDifficult;
		}

		public override void restart()
		{
			this.numStart = this.stats.fallStepsAll;
		}

		public static bool canUse(int missions, int pixels)
		{
			// Offered only while fewer than six tiers have been started; the parameters are
			// ignored.
			return FallMetersAllMission.nextDifficult < reward.Length;
		}
		
		public static void saveData(string mainKeyWord)
		{
			DataSaver.SetInt(mainKeyWord + "fallAllMeters", FallMetersAllMission.nextDifficult + numTarget.Length);
		}
		
		public static void loadData(string mainKeyWord)
		{
			FallMetersAllMission.nextDifficult = DataSaver.GetInt(mainKeyWord + "fallAllMeters", 0);
			if(FallMetersAllMission.nextDifficult >= FallMetersAllMission.numTarget.Length)
			{
				FallMetersAllMission.nextDifficult -= FallMetersAllMission.numTarget.Length;
			}
		}

		public override void start()
		{
			this.target = FallMetersAllMission.numTarget[FallMetersAllMission.nextDifficult % FallMetersAllMission.numTarget.Length];
			numStart = stats.fallStepsAll;
			FallMetersAllMission.nextDifficult++;
			
			spriteId = 95;
		}
		
		public override string getHintText()
		{
			// Counter 1 means the first tier has just started, so it gets the easy hint; later
			// tiers get no hint.
			if(nextDifficult == 1)
			{
				return Language.Get("EASY_MISSION_HINT_4");
			}
			
			return string.Empty;
		}
		
		public override string getDescription()
		{
			int value = Mathf.FloorToInt((stats.fallStepsAll - numStart)/stats.linesToMeter);
			// Progress is clamped to the target for display.
			return string.Format(Language.Get("MISSION_FALLMETERS_ALL"), target, value > target ? target : value);
		}
		
		public override int getReward()
		{
			// Reward of the tier just started, e.g. counter 3 gives reward[2] = 40.
			return FallMetersAllMission.reward[(FallMetersAllMission.nextDifficult - 1) % FallMetersAllMission.reward.Length];
		}
		
		public override int getTarget()
		{
			return this.target;
		}
		
		public override int getValue()
		{
			return (stats.fallStepsAll - numStart)/stats.linesToMeter;
		}
		
		public override bool isComplete()
		{
			// For example, a target of 500 completes once fallStepsAll has grown by 500 *
			// linesToMeter steps since the baseline.
			return (stats.fallStepsAll - numStart)/stats.linesToMeter >= target;
		}
		
		public override string save()
		{
			return this.numStart.ToString() + "|" + this.target.ToString();
		}
		
		public override void load(string s) 
		{
			if(s == null || s == string.Empty)
			{
				// Same as start, apart from the sprite set below.
				this.target = FallMetersAllMission.numTarget[FallMetersAllMission.nextDifficult % FallMetersAllMission.numTarget.Length];
				numStart = stats.fallStepsAll;
				FallMetersAllMission.nextDifficult++;
			}
			else
			{
				string[] values = s.Split('|');
				if(values.Length > 0)
				{
					if(values[0] != string.Empty)
					{
						this.numStart = int.Parse(values[0]);
					}
					else
					{
						numStart = stats.fallStepsAll;
					}
					
					// With a single field, the target keeps its current value. An empty second
					// field takes the next tier's target without advancing the counter.
					if(values.Length > 1)
					{
						if(values[1] != string.Empty)
						{
							target = int.Parse(values[1]);
						}
						else
						{
							target = FallMetersAllMission.numTarget[FallMetersAllMission.nextDifficult % FallMetersAllMission.numTarget.Length];
						}
					}
				}
			}
			
			spriteId = 95;
		}
		
		public override int skipCost()
		{
			return this.getReward()/2;
		}
		
		public override void skipThis()
		{
			// Raises the counter to at least 1.
			if(FallMetersAllMission.nextDifficult < 1)
			{
				FallMetersAllMission.nextDifficult = 1;
			}
		}
	}
}
