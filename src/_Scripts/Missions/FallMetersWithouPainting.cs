/*
 * Completes when a fall covers a target number of meters free of colored pixels. That distance is
 * the larger of stats.maxStepsWithoutColoredpixelsInFall and the steps since
 * stats.lastStepsWithColoredPixels, each divided by stats.linesToMeter. target holds the meter
 * value itself, read from numTarget at the shared static nextDifficult, which start and an empty
 * load then advance. getItemId, getTargetMenu and getHintText all point the player to hat 4.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class FallMetersWithouPainting : Mission
	{
		public FallMetersWithouPainting()
		{
		}
		private int target;

		public static int[] numTarget = new int[]{100,200,350, 500, 650, 800, 1000};
		public static int[] reward = new int[]{10,20,30, 40, 60, 80, 100};
		public static int nextDifficult = 0;

		public override string getLevelFromLevels(){ return nextDifficult.ToString() + " / " + numTarget.Length.ToString(); }
		public override int getCategory(){return nextDifficult; }
		public static bool canUse(int missions, int pixels){ return nextDifficult < reward.Length; }
		/// <summary>
		/// Stored with the table length added so loadData can subtract it once; a missing key reads
		/// 0 and stays 0.
		/// </summary>
		public static void saveData(string mainKeyWord){ DataSaver.SetInt(mainKeyWord + "fallMetersNoPaint", nextDifficult + numTarget.Length); }
		public static void loadData(string mainKeyWord)
		{ 
			nextDifficult = DataSaver.GetInt(mainKeyWord + "fallMetersNoPaint", 0); 
			if(nextDifficult >= numTarget.Length) nextDifficult -= numTarget.Length;
		}
		public override int getItemId(){ return 4; }
		/// <summary>
		/// No menu is suggested once hat 4 is already equipped.
		/// </summary>
		public override MenuManager.menus getTargetMenu(){ return stats.hats.equiped == 4? MenuManager.menus.none : MenuManager.menus.hatsShop; }
		public override string getHintText()
		{ 
			// If hat 4 is bought but not worn, the hint asks to wear it; if bought and worn, the
			// hint is empty; if not bought, it asks the player to buy it.
			if(stats.hats.bought[4])
				return (stats.hats.equiped != 4)? (string.Format(Language.Get("MISSION_NOPAINT_LIKEASIR"), addColorSymbols(Language.Get(stats.hats.names[4])))) : string.Empty; 
			return string.Format(Language.Get("MISSION_NOPAINT_LIKEASIR_BUY"), addColorSymbols(Language.Get(stats.hats.names[4])));
		}
		public override void start()
		{
			target = numTarget[nextDifficult % numTarget.Length];
			
			nextDifficult++;
			spriteId = 97;
		}
		public override string getDescription()
		{ 
			int stepCounter = Mathf.Max(stats.maxStepsWithoutColoredpixelsInFall, stats.fallSteps - stats.lastStepsWithColoredPixels);
			// The shown distance is capped at target, so the text never reads above the goal.
			return string.Format(Language.Get("MISSION_FALLMETESR_NOPAINT"), target, (stepCounter/stats.linesToMeter > target)? target : Mathf.Floor(stepCounter/stats.linesToMeter));		
		}
		public override int getReward(){ return reward[(nextDifficult - 1) % reward.Length]; }

		public override int getTarget(){ return target; }

		public override int getValue(){
			int value1 = stats.maxStepsWithoutColoredpixelsInFall / stats.linesToMeter;
			int value2 = (stats.fallSteps - stats.lastStepsWithColoredPixels) / stats.linesToMeter;			
			return Mathf.Max(value1,value2);		
		}
		/// <summary>
		/// Either the recorded best stretch or the one still running can complete the mission.
		/// </summary>
		public override bool  isComplete(){ return stats.maxStepsWithoutColoredpixelsInFall / stats.linesToMeter >= target || (
			(stats.fallSteps - stats.lastStepsWithColoredPixels) / stats.linesToMeter >= target); }

		public override string save(){ return target.ToString(); }
		public override void load(string s)
		{ 
			// Raising 0 to 1 keeps the index nextDifficult - 1 used in getReward at 0 or above.
			if(nextDifficult == 0) nextDifficult = 1;
			if(s == null || s == string.Empty)
			{
				// Same choice as start: the target is taken at the current counter, and the
				// counter is then advanced.
				target = numTarget[nextDifficult % numTarget.Length];
				nextDifficult ++;
			}
			else
				target = int.Parse(s);
			spriteId = 97;
		}
		public override int skipCost(){ return getReward() / 2; }		
		public override void skipThis(){ if(nextDifficult < 0) nextDifficult = 0; }
	}
}
