/*
 * Completes when a fall covers a target number of meters without collecting a coin. The distance
 * is the larger of stats.maxStepsWihtoutCollectCoinInRun and the steps since
 * stats.lastStepsWhenCollectCoin, divided by stats.linesToMeter. target is a meter value from
 * numTarget, picked at the shared static nextDifficult, which start or an empty load then
 * advances. The static counter is persisted by saveData and loadData, and save and load carry only
 * target. Hints and item ids steer the player to hats 6 and 8 in the hats shop.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class FallMetersWithoutCoinsMission : Mission
	{
		public FallMetersWithoutCoinsMission()
		{
		}
		private int target;

		public static int[] numTarget = new int[]{100,250,500, 750, 1000, 1250, 1500, 2000};
		public static int[] reward = new int[]{10,20,30, 40, 60, 80, 100, 120};
		public static int nextDifficult = 0;

		public override string getLevelFromLevels(){ return nextDifficult.ToString() + " / " + numTarget.Length.ToString(); }
		public override int getCategory(){return nextDifficult; }
		public static bool canUse(int missions, int pixels){ return nextDifficult < reward.Length; }
		/// <summary>
		/// The table length is added on save and subtracted once on load; a missing key reads 0 and
		/// stays 0.
		/// </summary>
		public static void saveData(string mainKeyWord){ DataSaver.SetInt(mainKeyWord + "fallMetersNoCoins", nextDifficult + numTarget.Length); }
		public static void loadData(string mainKeyWord)
		{ 
			nextDifficult = DataSaver.GetInt(mainKeyWord + "fallMetersNoCoins", 0); 
			if(nextDifficult >= numTarget.Length) nextDifficult -= numTarget.Length;
		}
		public override int getItemId(){ 
			// Suggests hat 6 until it is bought, then hat 8 until that is bought. Once both are
			// owned, it names hat 8 while hat 6 is worn and hat 6 otherwise.
			if(stats.hats.bought[6])
				return stats.hats.bought[8]? ((stats.hats.equiped == 6)? 8 : 6) : 8;
			return 6;
		}
		public override MenuManager.menus getTargetMenu(){ return MenuManager.menus.hatsShop; }
		public override string getHintText()
		{ 
			// The text follows the same choice as getItemId, using the buy wording for whichever
			// hat is not yet owned.
			if(stats.hats.bought[6])
				return (stats.hats.bought[8])? ((stats.hats.equiped == 6)? string.Format(Language.Get("MISSION_NOCOIN_SPIKE"), addColorSymbols(Language.Get(stats.hats.names[8]))) :
					string.Format(Language.Get("MISSION_NOCOIN_PIXELGNOME"), addColorSymbols(Language.Get(stats.hats.names[6])))) : 
					string.Format(Language.Get("MISSION_NOCOIN_SPIKE_BUY"), addColorSymbols(Language.Get(stats.hats.names[8])));
			return string.Format(Language.Get("MISSION_NOCOIN_PIXELGNOME_BUY"), addColorSymbols(Language.Get(stats.hats.names[6])));
		}
		public override void start()
		{
			target = numTarget[nextDifficult % numTarget.Length];
						
			nextDifficult++;
			spriteId = 97;
		}
		public override string getDescription()
		{ 
			// The distance shown uses the longer of the recorded best stretch and the current one,
			// capped at target for display.
			int stepCounter = Mathf.Max(stats.maxStepsWihtoutCollectCoinInRun, stats.fallSteps - stats.lastStepsWhenCollectCoin);
			return string.Format(Language.Get("MISSION_FALLMETERS_NOCOIN"), target, (stepCounter/stats.linesToMeter > target)? target : Mathf.Floor(stepCounter/stats.linesToMeter));		
		}
		/// <summary>
		/// The counter was already advanced by start, so nextDifficult - 1 indexes the level being
		/// played.
		/// </summary>
		public override int getReward(){ return reward[(nextDifficult - 1) % reward.Length]; }

		public override int getTarget(){ return target; }

		public override int getValue()
		{
			int value1 = stats.maxStepsWihtoutCollectCoinInRun / stats.linesToMeter;
			int value2 = (stats.fallSteps - stats.lastStepsWhenCollectCoin) / stats.linesToMeter;			
			return Mathf.Max(value1,value2);
		}
		/// <summary>
		/// Either stretch reaching target is enough.
		/// </summary>
		public override bool  isComplete(){ return stats.maxStepsWihtoutCollectCoinInRun / stats.linesToMeter >= target || (
			(stats.fallSteps - stats.lastStepsWhenCollectCoin) / stats.linesToMeter >= target); }

		public override string save(){ return target.ToString(); }
		public override void load(string s)
		{ 
			if(s == null || s == string.Empty)
			{
				// An empty save string picks a new target and advances the counter, as start does.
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
