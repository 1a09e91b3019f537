/*
 * Sets a mission to end a run at a distance inside a band from formDist to toDist chosen by tier.
 * start, or load with an empty string, records the shared static nextDifficult counter as myIndex
 * and advances it, and every distance lookup then uses myIndex modulo the table length.
 * checkSpecialEvent sets the complete flag, and restart, startRun and load clear it, so the flag
 * must be earned within the current run.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class DieBetweenMission : Mission
	{
		/// <summary>
		/// Tier this instance was started at; it is saved and restored, so the band survives
		/// reloads.
		/// </summary>
		private int myIndex;
		
		private bool complete;
		
		/// <summary>
		/// Parallel tables: tier i covers formDist[i] to toDist[i], e.g. tier 2 covers 350 to 450.
		/// </summary>
		public static int[] formDist = {50, 100, 350, 650, 850, 1200, 1500, 1900};
		public static int[] toDist = {100, 200, 450, 800, 1000, 1300, 1600, 2000};
		public static int[] reward = {10, 20, 30, 40, 50, 60, 80, 100};
		
		public static int nextDifficult = 0;

		public DieBetweenMission()
		{
		}

		public override string getLevelFromLevels()
		{
			return nextDifficult.ToString() + " / " + toDist.Length.ToString();
		}

		public override int getCategory()
		{
			return DieBetweenMission.nextDifficult;
		}

		public static bool canUse(int missions, int pixels)
		{
			// Offered only until all eight tiers have been started; the parameters are not read.
			return DieBetweenMission.nextDifficult < reward.Length;
		}
		
		public static void saveData(string mainKeyWord)
		{
			DataSaver.SetInt(mainKeyWord + "dieBetween", DieBetweenMission.nextDifficult + formDist.Length);
		}
		
		public static void loadData(string mainKeyWord)
		{
			DieBetweenMission.nextDifficult = DataSaver.GetInt(mainKeyWord + "dieBetween", 0);
			if(DieBetweenMission.nextDifficult >= formDist.Length)
			{
				DieBetweenMission.nextDifficult -= formDist.Length;
			}
		}
		
		public override string getHintText()
		{
			return Language.Get("MISSION_DIE_BETWEEN_HINT");
		}
		
		public override string getDescription()
		{
			return string.Format(Language.Get("MISSION_DIE_BETWEEN"), DieBetweenMission.formDist[myIndex % DieBetweenMission.formDist.Length],
			                     DieBetweenMission.toDist[myIndex % DieBetweenMission.formDist.Length]);
		}
		
		public override int getReward()
		{
			// Uses the shared counter rather than myIndex, so it reflects the most recently
			// started tier; counter 1 gives 10.
			return DieBetweenMission.reward[(DieBetweenMission.nextDifficult-1) % DieBetweenMission.reward.Length];
		}
		
		public override void restart()
		{
			complete = false;
		}
		
		public override void checkSpecialEvent(int data1, int data2)
		{
			// Only event code 4 counts, and data2 must fall inside the band inclusively, e.g. both
			// 350 and 450 complete tier 2.
			if(data1 == 4 && data2 <= DieBetweenMission.toDist[myIndex % DieBetweenMission.toDist.Length] && 
			   data2 >= DieBetweenMission.formDist[myIndex % DieBetweenMission.formDist.Length])
			{
				this.complete = true;
			}
		}
		
		public override void startRun(int size)
		{
			complete = false;
		}
		
		public override void start()
		{
			this.myIndex = DieBetweenMission.nextDifficult;
			DieBetweenMission.nextDifficult++;
			spriteId = 92;
			complete = false;
		}
		
		public override int getTarget()
		{
			return DieBetweenMission.toDist[myIndex % DieBetweenMission.toDist.Length];
		}
		
		public override int getValue()
		{
			// Progress is all or nothing: the full distance once complete, otherwise 0.
			return this.complete ? DieBetweenMission.toDist[myIndex % DieBetweenMission.toDist.Length] : 0;
		}
		
		public override bool isComplete()
		{
			return this.complete;
		}
		
		public override string save()
		{
			// Only the tier index is stored, not the complete flag, so a loaded mission starts
			// incomplete.
			return this.myIndex.ToString();
		}
		
		public override void load(string s)
		{
			spriteId = 92;
			complete = false;
			if(s == null || s == string.Empty)
			{
				this.myIndex = DieBetweenMission.nextDifficult;
				DieBetweenMission.nextDifficult++;
			}
			else
			{
				myIndex = int.Parse(s);
			}
		}
		
		public override int skipCost()
		{
			return this.getReward()/2;
		}
		
		public override void skipThis()
		{
			// Only a negative counter is changed, to 0.
			if(DieBetweenMission.nextDifficult < 0)
			{
				DieBetweenMission.nextDifficult = 0;
			}
		}
	}
}
