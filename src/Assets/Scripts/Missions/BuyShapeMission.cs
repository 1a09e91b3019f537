/*
 * Runs a mission that asks the player to buy and equip one grid shape. Static state holds the
 * progression: nextDifficult picks a shape category from numTarget and a coin reward, and
 * preferedStartID carries a shape that getScore found the player can nearly afford over to start.
 * canUse and getScore let the mission picker judge whether a fitting unbought, unlocked shape
 * exists and how strongly to weight the mission. start then picks the target from
 * gridObjectGenerator.sortedObjects and moves nextDifficult on, and loadData/saveData keep
 * nextDifficult between sessions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class BuyShapeMission : Mission
	{
		public static int[] numTarget;

		public static int[] reward;

		public static int nextDifficult;

		public static int preferedStartID;

		public gridObjectGenerator.GridObject target;

		static BuyShapeMission()
		{
			// Shape category for each difficulty step; it is compared with GridObject.Category and
			// used as an index into sortedObjects.
			BuyShapeMission.numTarget = new int[] { 0, 2, 1, 1, 2, 2, 2 };
			BuyShapeMission.reward = new int[] { 10, 20, 40, 80, 100, 120, 140 };
			BuyShapeMission.nextDifficult = 0;
			BuyShapeMission.preferedStartID = -1;
		}

		public BuyShapeMission()
		{
		}

		public static bool canUse(int missions, int paintedPixels)
		{
			// numTarget and reward have the same length, so the modulo keeps the index inside
			// numTarget.
			int num = BuyShapeMission.numTarget[BuyShapeMission.nextDifficult % BuyShapeMission.reward.Length];
			for (int i = 0; i < gridObjectGenerator.gridObjects.Count; i++) {
				// A shape qualifies when it is not bought, its category is at least the step's
				// category, it is not one of the four named shapes, and it is unlocked. The unlock
				// check uses finished missions (any count once past step 4) or, for negative
				// missionToUnlock, painted pixels against limitToPassLevel[-m - 1].
				if (!gridObjectGenerator.gridObjects[i].bought && gridObjectGenerator.gridObjects[i].category >= (gridObjectGenerator.GridObject.Category)num && !(gridObjectGenerator.gridObjects[i].name == "KITTY") && !(gridObjectGenerator.gridObjects[i].name == "KYRBY") && !(gridObjectGenerator.gridObjects[i].name == "ANDY") && !(gridObjectGenerator.gridObjects[i].name == "SUBMARINE") && (gridObjectGenerator.gridObjects[i].missionToUnlock >= 0 && (gridObjectGenerator.gridObjects[i].missionToUnlock <= missions || BuyShapeMission.nextDifficult > 4) || gridObjectGenerator.gridObjects[i].missionToUnlock <= 0 && PixelWallMenu.limitToPassLevel[-gridObjectGenerator.gridObjects[i].missionToUnlock - 1] <= paintedPixels)) {
					return true;
				}
			}
			// Only step 1 may be skipped: with no candidate it moves to step 2 and checks once
			// more, and step 2 does not recurse again.
			if (BuyShapeMission.nextDifficult != 1) {
				return false;
			}
			BuyShapeMission.nextDifficult++;
			return BuyShapeMission.canUse(missions, paintedPixels);
		}

		public override string getDescription()
		{
			return string.Format(Language.Get("MISSION_BUY_SHAPE"), Language.Get(this.target.name));
		}

		public override MenuManager.menus getTargetMenu()
		{
			return !this.target.bought || !this.target.equiped ? MenuManager.menus.shapeShop : MenuManager.menus.none;
		}

		public override int getTarget()
		{
			return 1;
		}

		public override int getValue()
		{
			if (this.target.bought && this.target.equiped) {
			return 1;
			}
			return 0;
		}

		public override int getReward()
		{
			if (BuyShapeMission.nextDifficult == 0) {
				BuyShapeMission.nextDifficult = BuyShapeMission.reward.Length;
			}
			return BuyShapeMission.reward[(BuyShapeMission.nextDifficult - 1) % BuyShapeMission.reward.Length];
		}

		public override string getLevelFromLevels()
		{
			return string.Concat(BuyShapeMission.nextDifficult.ToString(), " / ", BuyShapeMission.numTarget.Length.ToString());
		}

		public static int getScore(StatsManager stats, bool allowed, int minD)
		{
			if (BuyShapeMission.nextDifficult > minD + 2) {
				return -1;
			}
			// Cleared first so a preference left by an earlier call cannot reach start.
			BuyShapeMission.preferedStartID = -1;
			if (!BuyShapeMission.canUse(stats.finishedMissions, stats.allColoretPixels) || !allowed) {
				return -1;
			}
			int num = 0;
			if (stats.deathsFromBoughtShape > 10) {
				num = num + 10;
			}
			List<int> nums = new List<int>();
			int num1 = BuyShapeMission.numTarget[BuyShapeMission.nextDifficult % BuyShapeMission.reward.Length];
			bool flag = false;
			// For category 2 the last four entries of the sorted list are left out of the search.
			int count = gridObjectGenerator.sortedObjects[num1].Count;
			if (num1 == 2) {
				count = count - 4;
			}
			for (int i = 0; i < count; i++) {
				if (gridObjectGenerator.sortedObjects[num1][i].bought && !gridObjectGenerator.sortedObjects[num1][i].allowFromStart) {
					// A shape bought that was not free from the start means the player has shopped
					// before; when there is none, +100 is added below.
					flag = true;
				}
				// Unlike canUse and start, this check does not accept missions-gated shapes early
				// past step 4.
				if (!gridObjectGenerator.sortedObjects[num1][i].bought && (gridObjectGenerator.sortedObjects[num1][i].missionToUnlock >= 0 && gridObjectGenerator.sortedObjects[num1][i].missionToUnlock <= stats.finishedMissions || gridObjectGenerator.sortedObjects[num1][i].missionToUnlock < 0 && PixelWallMenu.limitToPassLevel[-gridObjectGenerator.sortedObjects[num1][i].missionToUnlock - 1] <= stats.allColoretPixels)) {
					nums.Add(i);
				}
			}
			// Walks back from the last candidate until it finds one the player can afford; count1
			// ends on that index, or -1.
			int count1 = nums.Count - 1;
			while (count1 >= 0 && gridObjectGenerator.sortedObjects[num1][nums[count1]].cost > stats.coins) {
				count1--;
			}
			// Also true when there are no candidates, since both sides are then -1.
			if (count1 == nums.Count - 1) {
				num = num - 50;
			} else if (stats.coins != 0) {
				// Among the candidates after count1, the last one costing between about 1.33 and
				// 2.2 times the player's coins becomes the preferred target.
				for (int j = count1 + 1; j < nums.Count; j++) {
					float single = (float)stats.coins / (float)gridObjectGenerator.sortedObjects[num1][nums[j]].cost;
					if (single > 0.45f && single < 0.75f) {
						BuyShapeMission.preferedStartID = nums[j];
					}
				}
			}
			if (BuyShapeMission.preferedStartID != -1) {
				num = num + 25;
			}
			if (!flag) {
				num = num + 100;
			}
			return num;
		}

		public override int getCategory()
		{
			return BuyShapeMission.nextDifficult;
		}

		public override bool isComplete()
		{
			if (this.target.bought && this.target.equiped) {
			return true;
			}
			return false;
		}

		public override void load(string s)
		{
			if (s == null || s == string.Empty) {
				this.start();
			} else {
				// Reads the saved value back as an index into gridObjects.
				this.target = gridObjectGenerator.gridObjects[int.Parse(s)];
			}
			this.spriteId = 142;
		}

		public static void loadData(string mainKeyWord)
		{
			BuyShapeMission.preferedStartID = -1;
			BuyShapeMission.nextDifficult = DataSaver.GetInt(string.Concat(mainKeyWord, "shapeBuy"), 0);
			if (BuyShapeMission.nextDifficult >= BuyShapeMission.numTarget.Length) {
				BuyShapeMission.nextDifficult = BuyShapeMission.nextDifficult - BuyShapeMission.numTarget.Length;
			}
		}

		public override string save()
		{
			// Saves the shape's type number, which load uses as the gridObjects index.
			return this.target.type.ToString();
		}

		public static void saveData(string mainKeyWord)
		{
			DataSaver.SetInt(string.Concat(mainKeyWord, "shapeBuy"), BuyShapeMission.nextDifficult + BuyShapeMission.numTarget.Length);
		}

		public override void skipThis()
		{
			if (BuyShapeMission.nextDifficult < 0) {
				BuyShapeMission.nextDifficult = 0;
			}
		}

		public override int skipCost()
		{
			return this.getReward() / 2;
		}

		public override void start()
		{
			int num = BuyShapeMission.numTarget[BuyShapeMission.nextDifficult % BuyShapeMission.reward.Length];
			// The preferred index is used only when it lies within the current category's list.
			if (BuyShapeMission.preferedStartID < 0 || BuyShapeMission.preferedStartID >= gridObjectGenerator.sortedObjects[num].Count) {
				List<int> nums = new List<int>();
				// Searches upward from the step's category, up to category 2, until a category has
				// at least one candidate.
				while (nums.Count < 1 && num <= 2) {
					int count = gridObjectGenerator.sortedObjects[num].Count;
					if (num == 2) {
						count = count - 4;
					}
					for (int i = 0; i < count; i++) {
						if (!gridObjectGenerator.sortedObjects[num][i].bought && (gridObjectGenerator.sortedObjects[num][i].missionToUnlock >= 0 && (gridObjectGenerator.sortedObjects[num][i].missionToUnlock <= this.stats.finishedMissions || BuyShapeMission.nextDifficult > 4) || gridObjectGenerator.sortedObjects[num][i].missionToUnlock < 0 && PixelWallMenu.limitToPassLevel[-gridObjectGenerator.sortedObjects[num][i].missionToUnlock - 1] <= this.stats.allColoretPixels)) {
							nums.Add(i);
						}
					}
					num++;
				}
				// Undoes the loop's last increment so num points at the category that was searched
				// last.
				num--;
				if (nums.Count >= 1) {
					this.target = gridObjectGenerator.sortedObjects[num][nums[UnityEngine.Random.Range(0, nums.Count)]];
				} else {
					// With no candidate at all, the second-to-last shape of that category becomes
					// the target, and an error is logged.
					this.target = gridObjectGenerator.sortedObjects[num][gridObjectGenerator.sortedObjects[num].Count - 2];
					UnityEngine.Debug.LogError("MISSION BUY SHAPE: ERROR NO SHAPE TO BUY, SET KITTY");
				}
			} else {
				this.target = gridObjectGenerator.sortedObjects[num][BuyShapeMission.preferedStartID];
			}
			BuyShapeMission.nextDifficult++;
			this.spriteId = 142;
			// The preference applies to one start only.
			BuyShapeMission.preferedStartID = -1;
		}
	}
}
