/*
 * Tracks the longest stretch of a fall spent at or above a required size, and completes once that
 * stretch reaches the level's meter target. Steps are turned into meters by integer division by
 * stats.linesToMeter. start picks a level index from the shared static nextDifficult and advances
 * it. startRun and checkSpecialEvent open and close the stretch, where a stepsStart of -1 means no
 * stretch is open. getDescription, getValue and isComplete each fold an open stretch into
 * maxComplete first, so they can be called mid-fall.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class FallMetersSizeMission : Mission
	{
		public FallMetersSizeMission()
		{
		}
		/// <summary>
		/// Index into numTarget and numSize, not a meter value; save and load carry only this
		/// index.
		/// </summary>
		private int target;
		private int stepsStart;
		private int maxComplete;

		/// <summary>
		/// The three tables are read at the same index: entry 2 asks for size 3 held for 200 meters
		/// and pays 30.
		/// </summary>
		public static int[] numTarget = new int[]{100,200,200,300,500,500,300,500,300,500};
		public static int[] numSize = new int[]{2,2,3,3,2,3,4,4,5,5};
		public static int[] reward = new int[]{10,20,30,40,50,60,80,100,120,140};
		public static int nextDifficult = 0;

		public override string getLevelFromLevels(){ return nextDifficult.ToString() + " / " + numTarget.Length.ToString(); }

		public override void checkSpecialEvent(int data1, int data2)
		{
			// Only event code 2 is handled, and data2 is compared with the required size. When the
			// size drops below it, the open stretch (fallSteps minus stepsStart) replaces
			// maxComplete if it is longer, and the stretch is then closed.
			if(data1 == 2)
			{				
				if(data2 >= numSize[target])
				{
					// A stretch that is already open keeps its original start, so repeated events
					// at a large enough size do not shorten it.
					if(stepsStart < 0)
						stepsStart = stats.fallSteps;
				}
				else
				{
					if(stepsStart >= 0 && maxComplete < stats.fallSteps - stepsStart)
						maxComplete = stats.fallSteps - stepsStart;
					stepsStart = -1;
				}					
			}
		}

		public override int getCategory(){return nextDifficult; }

		public override string getHintText()
		{ return Language.Get("MISSION_FALL_SIZE_HINT"); }

		public override void restart()
		{			
			maxComplete = 0;
			stepsStart = -1;			
		}
		public override void startRun(int size)
		{
			// A run that starts large enough opens the stretch at step 0 of the run.
			if(size >= numSize[target])
				stepsStart = 0;
			else
				stepsStart = -1;
			maxComplete = 0;
		}

		public static bool canUse(int missions, int pixels){ return nextDifficult < reward.Length; }
		/// <summary>
		/// The length is added on save, so any saved value is at least the length; loadData
		/// subtracts it once, and a missing key reads 0 and stays 0.
		/// </summary>
		public static void saveData(string mainKeyWord){ DataSaver.SetInt(mainKeyWord + "fallSizedMeters", nextDifficult + numTarget.Length); }
		public static void loadData(string mainKeyWord)
		{ 
			nextDifficult = DataSaver.GetInt(mainKeyWord + "fallSizedMeters", 0); 
			if(nextDifficult >= numTarget.Length) nextDifficult -= numTarget.Length;
		}
		public override void start()
		{
			target = nextDifficult % numTarget.Length;			
			maxComplete = 0;
			stepsStart = -1;
			nextDifficult++;	
			spriteId = 95;
		}
		public override string getDescription()
		{			
			if(stepsStart >= 0 && stats.fallSteps - stepsStart > maxComplete)
				maxComplete = stats.fallSteps - stepsStart;

			int value = 0;
			if(stepsStart >= 0) value = ((stats.fallSteps - stepsStart) / stats.linesToMeter < numTarget[target])?
				(Mathf.FloorToInt((stats.fallSteps - stepsStart) / stats.linesToMeter)):numTarget[target];
			else
				value = (maxComplete / stats.linesToMeter < numTarget[target])? 
					(Mathf.FloorToInt(maxComplete / stats.linesToMeter)):numTarget[target];
			return string.Format(Language.Get("MISSION_FALLMETERS_SIZE"),numTarget[target],numSize[target],value);
		}
		/// <summary>
		/// start has already advanced nextDifficult, so nextDifficult - 1 is the index of the level
		/// being played.
		/// </summary>
		public override int getReward(){ return reward[(nextDifficult - 1) % reward.Length]; }

		public override int getTarget(){ return numTarget[target]; }

		public override int getValue()
		{ 
			if(stepsStart >= 0 && maxComplete < stats.fallSteps - stepsStart)
				maxComplete = stats.fallSteps - stepsStart;
			
			return maxComplete/stats.linesToMeter; 
		}
		public override bool  isComplete()
		{ 
			if(stepsStart >= 0 && maxComplete < stats.fallSteps - stepsStart)
				maxComplete = stats.fallSteps - stepsStart;
			
			return maxComplete/stats.linesToMeter >= numTarget[target]; 
		}

		public override string save(){ return target.ToString(); }
		public override void load(string s)
		{ 
			if(s == null || s == string.Empty)
				start();
			else 
				target = int.Parse(s);
			spriteId = 95;
		}
		public override int skipCost(){ return getReward() / 2; }		
		public override void skipThis(){ if(nextDifficult < 0) nextDifficult = 0; }
	}
}
