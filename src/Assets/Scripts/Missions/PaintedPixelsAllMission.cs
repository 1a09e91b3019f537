/*
 * Runs a mission to color a total number of pixels across play, measured as stats.allColoretPixels
 * minus a starting total taken when the mission begins or restarts. canUse always allows it, and
 * past the table the target grows by genericTarget per step. save/load keep the starting total and
 * target, and the shared step is stored separately by saveData/loadData.
 */
using UnityEngine;
using AssemblyCSharp;


public class PaintedPixelsAllMission : Mission {

	/// <summary>
	/// Indexed directly by step; beyond the table start extends the last value, e.g. step 6 gives
	/// 35000 + 1 * 5000 = 40000.
	/// </summary>
	static public int[] numToPaint = {500, 2000, 6000, 10000, 20000, 35000};
	static public int[] reward = {10, 20, 30, 40, 50, 60};
	static public int nextDifficult = 0;
	
	static public int genericReward = 5;
	static public int genericTarget = 5000;


	public override string getLevelFromLevels() {
		return nextDifficult.ToString() + " / " + reward.Length.ToString();
	}

	public override int getCategory() {
		return nextDifficult;
	}
	
	int startPixels;
	int targetNumPixels;

	/// <summary>
	/// Takes the current all-time total as the new start, so progress returns to zero.
	/// </summary>
	public override void restart() {
		startPixels = stats.allColoretPixels;
	}

	static public bool canUse(int missions, int pixels) {
		return true;
	}
    static public void saveData(string mainKeyWord) {
        // Offset by 6 on save and removed on load only for stored values of 6 or more.
        DataSaver.SetInt(mainKeyWord + "paintAllPixels", nextDifficult + numToPaint.Length);
    }
    static public void loadData(string mainKeyWord) {
        nextDifficult = DataSaver.GetInt(mainKeyWord + "paintAllPixels", 0);
		if (nextDifficult >= numToPaint.Length) {
			nextDifficult -= numToPaint.Length;
		}
    }
	public override int getItemId() {
		return 5;
	}
	public override MenuManager.menus getTargetMenu() {
		return gridObjectGenerator.allowedBonuses[5] < BonusItem.maxBonusIndividualLevel[5] ? MenuManager.menus.bonuses : MenuManager.menus.none;
	}
	public override string getHintText() {
		return (gridObjectGenerator.allowedBonuses[5] < BonusItem.maxBonusIndividualLevel[5]) ? ((gridObjectGenerator.allowedBonuses[5] == 0) ? Language.Get("MISSION_PAINT_HINT_BUY") : Language.Get("MISSION_PAINT_HINT_UPGRADE")) : string.Empty;
	}
	public override string getDescription() {
		int v = (stats.allColoretPixels - startPixels);
		if (v > targetNumPixels) v = targetNumPixels;
		// The third slot adds a line break before large targets: above 9999 in French, above
		// 9999999 otherwise.
		return string.Format(Language.Get("MISSION_PAINT_PIXEL_ALL"), targetNumPixels, v, targetNumPixels > (Language.CurrentLanguage() == LanguageCode.FR ? 9999 : 9999999) ? "\n" : " ");
	}
	public override int getReward() {
		// Expects the step to be at least 1 after start; from step 7 each extra step adds 5, e.g.
		// 8 gives 2 * 5 + 60 = 70.
		if (nextDifficult <= reward.Length)
			return reward[nextDifficult-1];
		return (nextDifficult - reward.Length) * genericReward + reward[reward.Length - 1];
	}
	public override void start() {
		if (nextDifficult < reward.Length) {
			targetNumPixels = numToPaint[nextDifficult];
		} else {
			targetNumPixels = numToPaint[numToPaint.Length-1] + ((nextDifficult - numToPaint.Length + 1) * genericTarget);
		}
		nextDifficult ++;
		// Taken after the target, from the running total, so only pixels colored from now on
		// count.
		startPixels = stats.allColoretPixels;
		spriteId = 90;
	}
	public override int getTarget() {
		return targetNumPixels;
	}
	public override int getValue() {
		return (stats.allColoretPixels - startPixels);
	}
	public override bool isComplete() {
		// Equivalent to getValue reaching the target.
		return (startPixels + targetNumPixels) <= stats.allColoretPixels;
	}
	public override string save() {
		// Saved as "startPixels|target".
		return startPixels.ToString() + "|" + targetNumPixels.ToString();
	}
	public override void load(string s) {
		spriteId = 90;
		if (s != null && s != string.Empty) {
			string[] sa = s.Split('|');
			if (sa.Length > 0) {
				// An empty start field falls back to the current total.
				if (sa[0] != string.Empty)
					startPixels = int.Parse(sa[0]);
				else startPixels = stats.allColoretPixels;
				if (sa.Length > 1) {
					// An empty target field calls start, which replaces the start total just read
					// and advances the step; with only one field present the target stays as it
					// was.
					if (sa[1] != string.Empty)
						targetNumPixels = int.Parse(sa[1]);
					else start();
				}
			}
        } else start();
	}
	public override int skipCost() {
		return getReward() / 2;
	}
	public override void skipThis() {
		if (nextDifficult < 0) nextDifficult = 0;
	}
}
