/*
 * Runs a mission to color a target number of objects, reading progress straight from
 * stats.coloredObjects with no baseline of its own. start takes the target from the table while
 * steps remain, otherwise extends the last value by genericTarget per step, and advances the
 * shared static nextDifficult. getScore rates how suitable the next mission of this kind is from
 * the player's fall statistics. Only the target is saved per mission.
 */
using UnityEngine;
using AssemblyCSharp;


public class PaintedObjectMission : Mission {

    static public int[] numTarget = new int[] { 10, 25, 50, 75, 125, 175, 250, 325, 400 };
	static public int[] reward = new int[] {10, 20, 30, 40, 50, 60, 80, 100, 120};
	static public int nextDifficult = 0;
	static public int genericReward = 10;
	static public int genericTarget = 100;
	int target;
	
	public override string getLevelFromLevels() {
		return nextDifficult.ToString() + " / " + reward.Length.ToString();
	}

	public override int getCategory() {
		return nextDifficult;
	}

	/// <summary>
	/// Returns -1 when the step is more than two past minD, when canUse fails or when not allowed;
	/// otherwise 75 if the best single-fall object count is below the target, plus 50 more unless
	/// one of the last ten falls exceeded it. For example, at step 0 (target 10) with a best of 8
	/// and no recent fall above 10, the score is 125.
	/// </summary>
	static public int getScore(StatsManager stats, bool allowed, int minD) {
		if (nextDifficult > minD + 2)
			return -1;
		if (!canUse(stats.finishedMissions, stats.allColoretPixels) || !allowed ) return -1;

		int target = 0;
		if (nextDifficult < reward.Length) {
			target = numTarget[nextDifficult % numTarget.Length];
		} else {
			// Past the table each step adds genericTarget: step 9 gives 400 + 1 * 100 = 500.
			target = numTarget[numTarget.Length-1] + (nextDifficult - numTarget.Length + 1) * genericTarget;
		}
		int score = 0;
		if (stats.bestColoredObjectsInOneFall < target)
			score = 75;

		// Any recent fall above the target returns early, so the extra 50 is never added.
		for (int i=0; i<stats.shapesPaintedInLast10Falls.Length; i++) {
			if (stats.shapesPaintedInLast10Falls[i] > target)
				return score;
		}
		return score + 50;
	}
	
	static public bool canUse(int missions, int pixels) {
		return nextDifficult < reward.Length;
	}
    static public void saveData(string mainKeyWord) {
        // Stores the step plus 9; loadData removes the 9 only from values of at least 9.
        DataSaver.SetInt(mainKeyWord + "paintObjects", nextDifficult + numTarget.Length);
    }
    static public void loadData(string mainKeyWord) {
        nextDifficult = DataSaver.GetInt(mainKeyWord + "paintObjects", 0);
		if (nextDifficult >= numTarget.Length) {
			nextDifficult -= numTarget.Length;
		}
    }
	public override int getItemId() {
		return 5;
	}
	public override MenuManager.menus getTargetMenu() {
		return gridObjectGenerator.allowedBonuses[5] < BonusItem.maxBonusIndividualLevel[5] ? MenuManager.menus.bonuses : MenuManager.menus.none;
	}
	public override string getHintText() {
		// The buy hint shows while the bonus level is 0, the upgrade hint while it is below its
		// maximum, and no hint once maxed.
		return (gridObjectGenerator.allowedBonuses[5] < BonusItem.maxBonusIndividualLevel[5]) ? ((gridObjectGenerator.allowedBonuses[5] == 0) ? Language.Get("MISSION_PAINT_HINT_BUY") : Language.Get("MISSION_PAINT_HINT_UPGRADE")) : string.Empty;
	}
	public override string getDescription() {
		return string.Format(Language.Get("MISSION_PAINT_SHAPE_FALL"), target, stats.coloredObjects > target ? target : stats.coloredObjects);
	}
	/// <summary>
	/// Expects nextDifficult of at least 1, as start leaves it; up to 9 the table is used, beyond
	/// it each step adds 10, e.g. 11 gives 2 * 10 + 120 = 140.
	/// </summary>
	public override int getReward() {
		if (nextDifficult <= reward.Length)
			return reward[nextDifficult-1];
		return (nextDifficult - reward.Length) * genericReward + reward[reward.Length - 1];
	}
	public override int getTarget() {
		return target;
	}
	public override int getValue() {
		return stats.coloredObjects;
	}
	public override bool isComplete() {
		return stats.coloredObjects >= target;
	}
	/// <summary>
	/// Same target formula as in getScore, so the score rates the mission start would create.
	/// </summary>
	public override void start() {
        if (nextDifficult < reward.Length) {
            target = numTarget[nextDifficult];
        } else {
            target = numTarget[numTarget.Length - 1] + (nextDifficult - numTarget.Length + 1) * genericTarget;
        }
        nextDifficult++;
        spriteId = 90;
	}
	/// <summary>
	/// Only the target is stored; progress comes from stats.
	/// </summary>
	public override string save() {
		return target.ToString();
	}
	public override void load(string s) {
		if (s == null || s == string.Empty)
			start();
		else
            target = int.Parse(s);

		// Set on both branches, since a non-empty string skips start.
		spriteId = 90;
	}
	public override int skipCost() {
		return getReward() / 2;
	}
	public override void skipThis() {
		if (nextDifficult < 0) nextDifficult = 0;
	}
}
