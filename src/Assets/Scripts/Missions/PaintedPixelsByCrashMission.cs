/*
 * Runs a mission to color a number of pixels by crashing, reading progress from
 * stats.paintPixelsByCrash with only the target kept per mission. Targets come from the table and
 * then grow by genericTarget per step. getItemId picks which of two bonus items, at indices 0 and
 * 2, the hint and menu should point to, and getTargetMenu and getHintText both branch on its
 * result.
 */
using UnityEngine;
using AssemblyCSharp;


public class PaintedPixelsByCrashMission : Mission {

	/// <summary>
	/// Indexed by step; past the table, step 6 gives 1500 + 1 * 500 = 2000.
	/// </summary>
	static public int[] numTarget = {50, 150, 350, 700, 1000, 1500};
	static public int[] reward = {10, 20, 30, 40, 50, 60};
	static public int nextDifficult = 0;
	
	static public int genericReward = 10;
	static public int genericTarget = 500;
	int target;
	
	public override string getLevelFromLevels() {
        return nextDifficult.ToString() + " / " + reward.Length.ToString();
	}

	public override int getCategory() {
		return nextDifficult;
	}


	static public bool canUse(int missions, int pixels) {
		return true;
	}
	static public void saveData(string mainKeyWord) {
        // Stored plus 6; loadData subtracts 6 only when the stored value is at least 6.
        DataSaver.SetInt(mainKeyWord + "crashPixels", nextDifficult + numTarget.Length);
    }
    static public void loadData(string mainKeyWord) {
        nextDifficult = DataSaver.GetInt(mainKeyWord + "crashPixels", 0);
		if (nextDifficult >= numTarget.Length) {
			nextDifficult -= numTarget.Length;
		}
    }
	/// <summary>
	/// Returns -1 when both items are at their maximum level, otherwise 0 or 2.
	/// </summary>
	public override int getItemId() {
		if (gridObjectGenerator.allowedBonuses[0] >= BonusItem.maxBonusIndividualLevel[0] &&
		    gridObjectGenerator.allowedBonuses[2] >= BonusItem.maxBonusIndividualLevel[2] )
			return -1;
		// When both can still be upgraded and both are unlocked by finished missions, the choice
		// depends on coins left after each item's next cost.
		if (gridObjectGenerator.allowedBonuses[0] < BonusItem.maxBonusIndividualLevel[0] &&
		    BonusItem.missionLock[0, gridObjectGenerator.allowedBonuses[0]] <= stats.finishedMissions &&
		    gridObjectGenerator.allowedBonuses[2] < BonusItem.maxBonusIndividualLevel[2] &&
		    BonusItem.missionLock[2, gridObjectGenerator.allowedBonuses[2]] <= stats.finishedMissions) {
			int m = stats.coins - BonusItem.costs[0, (gridObjectGenerator.allowedBonuses[0])];
			int g = (stats.coins - BonusItem.costs[2, (gridObjectGenerator.allowedBonuses[2])]);
			
			// With both leftovers positive, 2 is chosen when m is larger: 100 coins, cost0 30 and
			// cost2 60 give m 70, g 40 and so 2.
			if (m > 0 && g > 0) {
				if (m > g)
					return 2;
				return 0;
			} else {
				// With m negative, both negative picks 0 when m is lower and 2 otherwise, and g
				// zero or more picks 0; with m zero or more (so g is not positive), 2 is chosen.
				if (m < 0) {
					if (g < 0) {
						if (m < g) return 0;
						return 2;
					} else {
						return 0;
					}
				} else return 2;
			}
		} else {
			// Here at least one item is locked or maxed.
			if (gridObjectGenerator.allowedBonuses[0] >= BonusItem.maxBonusIndividualLevel[0] &&
			    gridObjectGenerator.allowedBonuses[2] >= BonusItem.maxBonusIndividualLevel[2] ) {
				return -2;
			} else if (gridObjectGenerator.allowedBonuses[0] < BonusItem.maxBonusIndividualLevel[0]) {
				// Both still upgradable: the item with the lower unlock mission count at its
				// current level wins, ties going to 2; only item 0 upgradable gives 0, otherwise
				// 2.
				if (gridObjectGenerator.allowedBonuses[2] < BonusItem.maxBonusIndividualLevel[2] ) {
					if (BonusItem.missionLock[0, gridObjectGenerator.allowedBonuses[0]] < BonusItem.missionLock[2, (gridObjectGenerator.allowedBonuses[2])]) {
						return 0;
					} else {
						return 2;
					}
				} else {
					return 0;
				}
			} else {
				return 2;
			}
		}
	}
	public override MenuManager.menus getTargetMenu() {
		return (getItemId() >= 0) ? MenuManager.menus.bonuses : MenuManager.menus.none;
	}
	public override string getHintText() {
		// getItemId is called again for each test; 2 maps to the crash hints and 0 to the bomb
		// hints, each choosing buy at level 0 and upgrade otherwise.
		return (getItemId() >= 0) ? ((getItemId() == 2) ? ((gridObjectGenerator.allowedBonuses[2] == 0) ? Language.Get("MISSION_CRASH_HINT_BUY") : Language.Get("MISSION_CRASH_HINT_UPGRADE")) : ((gridObjectGenerator.allowedBonuses[0] == 0) ? Language.Get("MISSION_CRASH_HINT_BOMB_BUY") : Language.Get("MISSION_CRASH_HINT_BOMB_UPGRADE"))) : string.Empty;
	}
	public override string getDescription() {
		// The shown value is capped at the target.
		int v = stats.paintPixelsByCrash > target ? target : stats.paintPixelsByCrash;
		return string.Format(Language.Get("MISSION_CRASH_PIXEL_FALL"), target, v);
	}
	public override int getReward() {
		// Needs a step of at least 1; past 6 each step adds 10, e.g. 8 gives 2 * 10 + 60 = 80.
		if (nextDifficult <= reward.Length)
			return reward[nextDifficult-1];
		return (nextDifficult - reward.Length) * genericReward + reward[reward.Length - 1];
	}
	public override int getTarget() {
		return target;
	}
	public override int getValue() {
		return stats.paintPixelsByCrash;
	}
	public override bool isComplete() {
		return stats.paintPixelsByCrash >= target;
	}
	public override void start() {
		if (nextDifficult < reward.Length) {
			target = numTarget[nextDifficult];
		} else {
			target = numTarget[numTarget.Length-1] + ((nextDifficult - numTarget.Length + 1) * genericTarget);
		}
		nextDifficult ++;
		spriteId = 91;
	}
	public override string save() {
		// Only the target is saved; progress lives in stats.
		return target.ToString();
	}
	public override void load(string s) {
		if (s == null || s == string.Empty)
			start();
		else
			target = int.Parse(s);
		
		spriteId = 91;
	}
	public override int skipCost() {
		return getReward() / 2;
	}
	public override void skipThis() {
		if (nextDifficult < 0) nextDifficult = 0;
	}
}
