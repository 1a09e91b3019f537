/*
 * Runs a mission that is complete when the player starts a run wearing one set hat. Static state
 * holds the progression: nextDifficult indexes numTarget (which hat) and reward (coins), is
 * advanced by start and is kept between sessions by loadData and saveData. getScore gives the
 * mission picker a weight, or -1 to exclude it. Per instance, target is the hat id, and started is
 * set in startRun.
 */
using System;

namespace AssemblyCSharp
{
	public class BuyHatMission : Mission
	{
		/// <summary>
		/// Hat id asked for at each difficulty step, in order.
		/// </summary>
		public static int[] numTarget;

		public static int[] reward;

		public static int nextDifficult;

		private int target;

		private bool started;

		static BuyHatMission()
		{
			BuyHatMission.numTarget = new int[] { 8, 1, 6, 5, 3, 2 };
			BuyHatMission.reward = new int[] { 10, 20, 30, 40, 80, 100 };
			BuyHatMission.nextDifficult = 0;
		}

		public BuyHatMission()
		{
		}

		public static bool canUse(int missions, int pixels)
		{
			return BuyHatMission.nextDifficult < BuyHatMission.reward.Length;
		}

		public override string getDescription()
		{
			if (Language.CurrentLanguage() != LanguageCode.FR) {
				return string.Format(Language.Get("MISSION_HAT"), Language.Get(this.stats.hats.names[this.target]));
			}
			// In French the first space of the hat name plus a trailing space becomes a line
			// break: "A B" gives "A\nB ", and a one-word name "X" gives "X\n".
			return string.Format(Language.Get("MISSION_HAT"), this.ReplaceFirst(string.Concat(Language.Get(this.stats.hats.names[this.target]), " "), " ", "\n"));
		}

		public override MenuManager.menus getTargetMenu()
		{
			return this.stats.hats.equiped == this.target ? MenuManager.menus.none : MenuManager.menus.hatsShop;
		}

		public override int getTarget()
		{
			return 1;
		}

		public override int getValue()
		{
			return (!this.started ? 0 : 1);
		}

		public override void restart()
		{
			this.started = false;
		}

		public override int getReward()
		{
			// When no mission has started yet, the last reward is used; otherwise it is the reward
			// of the step that start just used, which is nextDifficult - 1.
			if (BuyHatMission.nextDifficult == 0) {
				BuyHatMission.nextDifficult = BuyHatMission.reward.Length;
			}
			return BuyHatMission.reward[(BuyHatMission.nextDifficult - 1) % BuyHatMission.reward.Length];
		}

		public override string getLevelFromLevels()
		{
			return string.Concat(BuyHatMission.nextDifficult.ToString(), " / ", BuyHatMission.numTarget.Length.ToString());
		}

		public static int getScore(StatsManager stats, bool allowed, int minD)
		{
			// Returns -1 when this mission has run more than two steps ahead of minD, when no
			// steps are left, when it is not allowed, or when the next hat still needs more
			// finished missions.
			if (BuyHatMission.nextDifficult > minD + 2) {
				return -1;
			}
			if (!BuyHatMission.canUse(stats.finishedMissions, stats.allColoretPixels) || !allowed) {
				return -1;
			}
			if (stats.hats.missionsToUnlock[BuyHatMission.numTarget[BuyHatMission.nextDifficult]] > stats.finishedMissions) {
				return -1;
			}
			int num = BuyHatMission.numTarget[BuyHatMission.nextDifficult];
			int num1 = 0;
			if (stats.deathsFromLastBoughtHat > 50) {
				num1 = num1 + 10;
			}
			bool flag = false;
			// Checks whether any hat from index 1 up is bought; if none is, +100 makes this
			// mission much more likely.
			for (int i = 1; i < stats.hats.bought.Length && !flag; i++) {
				flag = stats.hats.bought[i];
			}
			if (!flag) {
				num1 = num1 + 100;
			}
			// Coins as a share of the target hat's cost. Example: 60 coins for a 100-coin hat
			// gives 0.6 and +25; 100 or more coins gives -50.
			float single = (float)stats.coins / (float)stats.hats.costs[num];
			if (single < 0.75f && single > 0.45f) {
				num1 = num1 + 25;
			} else if (single >= 1f) {
				num1 = num1 - 50;
			}
			return num1;
		}

		public override int getCategory()
		{
			return BuyHatMission.nextDifficult;
		}

		public override int getItemId()
		{
			return this.target;
		}

		public override bool isComplete()
		{
			return this.started;
		}

		public override void load(string s)
		{
			if (s == null || s == string.Empty) {
				this.start();
			} else {
				this.target = int.Parse(s);
			}
			this.spriteId = 141;
		}

		public static void loadData(string mainKeyWord)
		{
			// Stored values of at least numTarget.Length have that length taken off; lower values,
			// including the default 0, are used as they are.
			BuyHatMission.nextDifficult = DataSaver.GetInt(string.Concat(mainKeyWord, "hatBuy"), 0);
			if (BuyHatMission.nextDifficult >= BuyHatMission.numTarget.Length) {
				BuyHatMission.nextDifficult = BuyHatMission.nextDifficult - BuyHatMission.numTarget.Length;
			}
		}

		private string ReplaceFirst(string text, string search, string replace)
		{
			int num = text.IndexOf(search);
			if (num < 0) {
				return text;
			}
			return string.Concat(text.Substring(0, num), replace, text.Substring(num + search.Length));
		}

		public override string save()
		{
			return this.target.ToString();
		}

		public static void saveData(string mainKeyWord)
		{
			// Stores the step plus numTarget.Length. Example: step 3 with 6 entries is saved as 9
			// and loaded back as 3.
			DataSaver.SetInt(string.Concat(mainKeyWord, "hatBuy"), BuyHatMission.nextDifficult + BuyHatMission.numTarget.Length);
		}

		public override void skipThis()
		{
			if (BuyHatMission.nextDifficult < 0) {
				BuyHatMission.nextDifficult = 0;
			}
		}

		public override int skipCost()
		{
			return this.getReward() / 2;
		}

		public override void start()
		{
			// The modulo keeps the index inside numTarget even if nextDifficult has reached the
			// array length.
			this.target = BuyHatMission.numTarget[BuyHatMission.nextDifficult % BuyHatMission.numTarget.Length];
			this.started = false;
			BuyHatMission.nextDifficult++;
			this.spriteId = 141;
		}

		public override void startRun(int size)
		{
			// Completion is decided only when a run starts, from the hat equipped at that moment.
			this.started = this.stats.hats.equiped == this.target;
		}
	}
}
