/*
 * Runs a mission to color a target number of pixels, read from stats.coloredPixels. Targets come
 * from an 11-entry table, then grow by genericTarget per step, and start advances the shared
 * static nextDifficult. The first mission, when nextDifficult is 1 after start, gets its own easy
 * hint and no shop menu; skipThis keeps the step at 1 or more.
 */
using UnityEngine;
using AssemblyCSharp;


public class PaintedPixelsMission : Mission {

	/// <summary>
	/// Parallel with reward; past the table, step 11 gives 6000 + 1 * 1000 = 7000.
	/// </summary>
	static public int[] numTarget = {100, 250, 500, 1000, 1500, 2000, 2500, 3000, 4000, 5000, 6000};
	static public int[] reward = {10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 120};
	static public int nextDifficult = 0;
	static public int genericReward = 10;
	static public int genericTarget = 1000;



	int target;
	
	public override string getLevelFromLevels() {
		return nextDifficult.ToString() + " / " + reward.Length.ToString();
	}

	public override int getCategory() {
		return nextDifficult;
	}


	static public bool canUse(int missions, int pixels) {
        return nextDifficult < reward.Length;
	}
    static public void saveData(string mainKeyWord) {
        // Saved with an offset of 11; loadData subtracts it only from values of 11 or more.
        DataSaver.SetInt(mainKeyWord + "paintPixels", nextDifficult + numTarget.Length);
    }
    static public void loadData(string mainKeyWord) {
        nextDifficult = DataSaver.GetInt(mainKeyWord + "paintPixels", 0);
		if (nextDifficult >= numTarget.Length) {
			nextDifficult -= numTarget.Length;
		}
    }
	public override int getItemId() {
		return 5;
	}
	public override MenuManager.menus getTargetMenu() {
		// After the first start the step is 1, so that mission points to no menu.
		if (nextDifficult == 1) {
			return MenuManager.menus.none;
		} else {
			return gridObjectGenerator.allowedBonuses[5] < BonusItem.maxBonusIndividualLevel[5] ? MenuManager.menus.bonuses : MenuManager.menus.none;
		}
	}
	public override string getHintText() {
		// Easy hint for that first mission; later ones show the buy or upgrade hint until the
		// bonus is maxed.
		if (nextDifficult == 1)
			return Language.Get("EASY_MISSION_HINT_1");
		return (gridObjectGenerator.allowedBonuses[5] < BonusItem.maxBonusIndividualLevel[5]) ? ((gridObjectGenerator.allowedBonuses[5] == 0) ? Language.Get("MISSION_PAINT_HINT_BUY") : Language.Get("MISSION_PAINT_HINT_UPGRADE")) : string.Empty;
	}
	public override string getDescription() {
		// Only the target is formatted; progress is not included.
		return string.Format(Language.Get("MISSION_PAINT_PIXEL_FALL"), target);
	}
	public override int getReward() {
		// Expects a step of at least 1; past 11, e.g. step 13 gives 2 * 10 + 120 = 140.
		if (nextDifficult <= reward.Length)
			return reward[nextDifficult-1];
		return (nextDifficult - reward.Length) * genericReward + reward[reward.Length - 1];
	}
	public override int getTarget() {
		return target;
	}
	public override int getValue() {
		return stats.coloredPixels;
	}
	public override bool isComplete() {
		return stats.coloredPixels >= target;
	}
	public override void start() {
		if (nextDifficult < reward.Length) {
			target = numTarget[nextDifficult];
		} else {
			target = numTarget[numTarget.Length-1] + ((nextDifficult - numTarget.Length + 1) * genericTarget);
		}
		nextDifficult ++;
		spriteId = 90;
	}
	public override string save() {
		// Progress comes from stats, so only the target is kept.
		return target.ToString();
	}
	public override void load(string s) {
		if (s == null || s == string.Empty)
			start();
		else
			target = int.Parse(s);
		
		spriteId = 90;
	}
	public override int skipCost() {
		return getReward() / 2;
	}
	public override void skipThis() {
		// Raises a step below 1 to 1, so the first-mission hint case can still apply.
		if (nextDifficult < 1) nextDifficult = 1;
	}
}
