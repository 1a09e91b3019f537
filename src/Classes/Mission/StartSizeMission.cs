/*
 * Runs a mission that counts runs begun at one set start size until a per-level count is reached.
 * Static tables and the shared counter nextDifficult hold the level progress: start() reads the
 * counter to pick target and size and then advances it, and saveData/loadData persist it. The
 * instance fields hold the running mission, which save()/load() turn into a pipe-separated string.
 * startRun has to receive the size of every new run for progress to count. getScore rates whether
 * to offer the mission and returns -1 to rule it out.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class StartSizeMission : Mission
	{
		private int target;
		private int aktual;
		private int mySize;
		/// <summary>
		/// The three tables are read at the same index: level 0 asks for 2 runs at size 2 for 10,
		/// and level 7 asks for 10 runs at size 5 for 120.
		/// </summary>
		public static int [] numTarget = new int[8]{2, 4, 3, 6, 4, 8, 5, 10};
		public static int [] sizes = new int[8]{2, 2, 3, 3, 4, 4, 5, 5};
		public static int [] reward = new int[8]{10, 20, 30, 40, 60, 80, 100, 120};

		public static int nextDifficult = 0;

		public override string getLevelFromLevels()
		{
			return nextDifficult.ToString() + " / " + reward.Length.ToString();
		}

		public override int 	getCategory ()
		{
			return nextDifficult;
		}

		public override void restart()
		{
			aktual = 0;
		}

		public static int getScore(StatsManager stats, bool allowed, int minD)
		{
			// Rules the mission out when its level is more than two above minD; with minD 1,
			// nextDifficult may be at most 3.
			if (nextDifficult > minD + 2) {
				return -1;
			}
			if( !canUse(stats.finishedMissions, stats.allColoretPixels) || !allowed)
			{
				return -1;
			}
			if (stats.menuManager.sizeSelectMenu.FindChild("SizeSelector" + sizes[nextDifficult].ToString ()).GetComponent<selectSizeButton>().mission > stats.finishedMissions) {
				return -1;
			}
			int score = 0;
			// Example: best start size 3, largest recent start size 1 and level size 4 give 50 +
			// 50 = 100.
			if (stats.maxStartSize < 2) {
				score += 100;
			} else if (stats.maxStartSize < sizes[nextDifficult]) {
				score +=50;
			}
			int max = 0;
			for (int i=0; i< stats.startSizesInLast10Falls.Length; i++) {
				if(stats.startSizesInLast10Falls[i] > max)
				{
					max = stats.startSizesInLast10Falls[i];
				}
			}
			if(max < 2)
			{
				score += 50;
			}else if (max < sizes[nextDifficult]) {
				score +=25;
			}
			return score;
		}

		public static bool canUse(int missions, int pixels)
		{
			return nextDifficult < reward.Length;
		}

		public static void saveData(string mainKeyWord)
		{
			// Stored with an offset of numTarget.Length (8), which loadData removes, so level 3 is
			// saved as 11 and read back as 3, and the missing-key default of 0 stays 0.
			DataSaver.SetInt(mainKeyWord +"startSizeMission", nextDifficult+numTarget.Length);
		}

		public static void loadData(string mainKeyWord)
		{
			nextDifficult = DataSaver.GetInt(mainKeyWord +"startSizeMission", 0);
			if (nextDifficult >= numTarget.Length) {
				nextDifficult-=numTarget.Length;
			}
		}

		public override string getHintText()
		{
			return Language.Get("MISSION_START_SIZE_HINT");
		}
		
		public override string getDescription()
		{
			return string.Format(Language.Get("MISSION_START_SIZE"), target, mySize,(aktual > target ? target : aktual));
		}

		public override int getReward()
		{
			// start() has already advanced nextDifficult, so the running level is nextDifficult -
			// 1; with nextDifficult 1 this gives reward[0] = 10.
			return reward[(nextDifficult-1)%reward.Length];
		}

		public override void start()
		{
			target = numTarget[nextDifficult % numTarget.Length];
			aktual = 0;
			mySize = sizes[nextDifficult % numTarget.Length];
			nextDifficult++;
			spriteId = 93;
		}

		public override int getTarget()
		{
			return target;
		}
		
		public override int getValue()
		{
			return aktual;
		}

		public override bool isComplete()
		{
			return aktual >= target;
		}
		
		public override void startRun(int size)
		{
			// Only runs begun at exactly this mission's size count.
			if (size == mySize) {
				aktual ++;
			}
		}
		
		public override string save()
		{
			return target.ToString() + "|" + aktual.ToString() + "|" + mySize.ToString();
		}
		
		public override void load(string s)
		{
			if (s == null || s == string.Empty) {
				start ();
			} else {
				string [] sp = s.Split ('|');
				if(sp.Length < 2)
				{
					start();
				}else
				{
					target = int.Parse(sp[0]);
					aktual = int.Parse(sp[1]);
					mySize = int.Parse(sp[2]);
					// Values below the smallest table entry of 2 are replaced by a fresh start(),
					// which also advances nextDifficult.
					if(target < 2 || mySize < 2)
					{
						start();
					}
				}
			}
			spriteId = 93;
		}

		public override int skipCost()
		{
			// Half the reward, rounded down by integer division.
			return getReward() / 2;
		}
		public override void skipThis()
		{
			if (nextDifficult < 0) {
				nextDifficult = 0; 
			}
		}
	}
}
