/*
 * Sets a mission to die a target number of times, counted as how far stats.deathCounter has grown
 * since the baseline startDies. start takes the target from numDies through the shared static
 * nextDifficult counter, advances the counter and records the baseline; restart records the
 * baseline again. save/load keep one instance as "startDies|targetNumDies", and saveData/loadData
 * persist the counter offset by reward.Length.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class DieMission : Mission
	{
		private int startDies;
		
		private int targetNumDies;
		
		/// <summary>
		/// Death targets by tier, wrapping back to 3 after the sixth tier.
		/// </summary>
		public static int[] numDies = { 3, 6, 10, 15, 20, 25 };
		public static int[] reward = { 10, 20, 30, 40, 60, 80 };
		
		public static int nextDifficult = 0;

		public DieMission()
		{
		}

		public override string getLevelFromLevels()
		{
			return nextDifficult.ToString() + " / " + numDies.Length.ToString();
		}

		public override void restart()
		{
			startDies = stats.deathCounter;
		}

		public override int getCategory()
		{
			return DieMission.nextDifficult;
		}

		public static bool canUse(int missions, int pixels)
		{
			// Offered only while fewer than six tiers have been started; the parameters are
			// ignored.
			return DieMission.nextDifficult < DieMission.reward.Length;
		}
		
		public static void saveData(string mainKeyWord)
		{
			DataSaver.SetInt(mainKeyWord + "die", DieMission.nextDifficult + reward.Length);
		}
		
		public static void loadData(string mainKeyWord)
		{
			DieMission.nextDifficult = DataSaver.GetInt(mainKeyWord + "die", 0);
			if(DieMission.nextDifficult >= DieMission.reward.Length)
			{
				DieMission.nextDifficult -= DieMission.reward.Length;
			}
		}
		
		public override string getHintText()
		{
			return Language.Get("MISSION_DIE_HINT");
		}
		
		public override string getDescription()
		{
			return string.Format(Language.Get("MISSION_DIE_TIMES"), targetNumDies, stats.deathCounter - startDies);
		}
		
		public override int getReward()
		{
			if(DieMission.nextDifficult == 0)
				return DieMission.reward[0];
			// Counter 0 shows the first reward. Otherwise it gives the reward of the tier just
			// started, e.g. counter 4 gives reward[3] = 40.
			return DieMission.reward[(DieMission.nextDifficult-1) % numDies.Length];
		}
		
		public override void start()
		{
			this.targetNumDies = DieMission.numDies[DieMission.nextDifficult % DieMission.numDies.Length];
			DieMission.nextDifficult++;
			startDies = stats.deathCounter;
			spriteId = 92;
		}
		
		public override int getTarget()
		{
			return this.targetNumDies;
		}
		
		public override int getValue()
		{
			return stats.deathCounter - startDies;
		}
		
		public override bool isComplete()
		{
			// For example, a baseline of 40 and a target of 10 completes once deathCounter reaches
			// 50.
			return this.startDies + this.targetNumDies <= this.stats.deathCounter;
		}
		
		public override string save()
		{
			return this.startDies.ToString() + "|" + this.targetNumDies.ToString();
		}
		
		public override void load(string s)
		{
			spriteId = 92;
			// Empty input falls through to start, which advances the counter.
			if(s != null && s != string.Empty)
			{
				string[] values = s.Split('|');
				if(values.Length > 0)
				{
					if(values[0] != string.Empty)
					{
						this.startDies = int.Parse(values[0]);
					}
					else
					{
						startDies = stats.deathCounter;
					}
					
					if(values.Length > 1)
					{
						if(values[1] != string.Empty)
						{
							targetNumDies = int.Parse(values[1]);
						}
						else
						{
							// An empty second field sets the target to 5; a missing second field
							// leaves the target unchanged.
							targetNumDies = 5;
						}
					}
				}
			}
			else
			{
				this.start();
			}
		}
		
		public override int skipCost()
		{
			return this.getReward()/2;
		}
		
		public override void skipThis()
		{
			if(DieMission.nextDifficult < 0)
			{
				DieMission.nextDifficult = 0;
			}
		}
	}
}
