/*
 * Runs a mission to shoot a number of shapes, with progress from stats.shootedShapes and only the
 * target saved per mission. canUse and getScore gate it on bonus item 3: it is offered once enough
 * missions are finished or the item is owned, and scored out once the item is maxed. getScore
 * combines ownership, fall statistics and coins against the item's next price into a number.
 * Targets come from the table and then grow by genericTarget per step.
 */
using UnityEngine;
using AssemblyCSharp;


public class ShootMissions : Mission {
	/// <summary>
	/// Offset used by saveData/loadData; it is 6 while the tables hold 8 entries, so stored step 7
	/// becomes 13 and loads back as 7, and raw values below 6 load as is.
	/// </summary>
	const int lenNum = 6;
	static public int[] numTarget = {10, 15,  20, 30, 40, 55, 70, 90};
	static public int[] reward = {20, 30, 40, 50, 60, 80, 100, 120};
	static public int nextDifficult = 0;
	static public int genericReward = 10;
	static public int genericTarget = 15;
	int target;
	
	public override string getLevelFromLevels() {
		return nextDifficult.ToString() + " / " + reward.Length.ToString();
	}

	public override int getCategory() {
		return nextDifficult;
	}

	static public bool canUse(int missions, int pixels) {
		// MissionUnlockConstatn lowers the finished-mission count needed before the item unlocks.
		return missions >= BonusItem.missionLock[3, 0] - MissionUnlockConstatn || (gridObjectGenerator.allowedBonuses[3] > 0);
	}
    static public void saveData(string mainKeyWord) {
        DataSaver.SetInt(mainKeyWord + "strikedObject", nextDifficult + lenNum);
    }
    static public void loadData(string mainKeyWord) {
        nextDifficult = DataSaver.GetInt(mainKeyWord + "strikedObject", 0);
		if (nextDifficult >= lenNum) {
			nextDifficult -= lenNum;
		}
    }

	/// <summary>
	/// Returns -1 for a step more than two past minD, failed canUse or not allowed, item 3 neither
	/// owned nor unlocked, or item 3 already maxed.
	/// </summary>
	static public int getScore(StatsManager stats, bool allowed, int minD) {
		if (nextDifficult > minD + 2)
			return -1;
		if (!canUse(stats.finishedMissions, stats.allColoretPixels) || !allowed ) return -1;
		if ( (gridObjectGenerator.allowedBonuses[3] == 0 && BonusItem.missionLock[3, 0] > stats.finishedMissions) ||
		    gridObjectGenerator.allowedBonuses[3] >= BonusItem.maxBonusIndividualLevel[3] )
			return -1;

		// Starts at 110 and loses 100 once if any bonus item is owned.
		int score = 110;
		for (int i=0; i<gridObjectGenerator.allowedBonuses.Length; i++) {
			if (gridObjectGenerator.allowedBonuses[i] > 0) {
				score -= 100;
				break;
			}
		}
		// Gains 25 when more than 25 falls passed without buying item 3, then loses 10 once if any
		// bonus has fewer than 50 such falls.
		if (stats.fallsWithoutBuyAvalibleBonus[3] > 25)
			score += 25;
		for (int i=0; i<stats.fallsWithoutBuyAvalibleBonus.Length; i++) {
			if (stats.fallsWithoutBuyAvalibleBonus[i] < 50) {
				score -= 10;
				break;
			}
		}
		// Coins above the price cost 50; coins short of it at 45 to 75 percent of the price add
		// 25. With nothing owned, index 3 at 30, others at 50 or more, 100 coins and price 200:
		// 110 + 25 - 10 + 25 = 150.
		int price = BonusItem.costs[3, (gridObjectGenerator.allowedBonuses[3])];
		if (price < stats.coins) {
			score -= 50;
		} else {
			float m = ((float)stats.coins / (float)price);
			if (m >= 0.45f && m < 0.75f) {
				score += 25;
			}
		}
		return score;
	}

	public override int getItemId() {
		return 3;
	}

	public override MenuManager.menus getTargetMenu() {
		// Either branch leads to the bonus menu while item 3 is below its maximum.
		if (gridObjectGenerator.allowedBonuses[3] < 1) return MenuManager.menus.bonuses;
		else if (gridObjectGenerator.allowedBonuses[3] < BonusItem.maxBonusIndividualLevel[3]) {
			return MenuManager.menus.bonuses;
		}
		return MenuManager.menus.none;
	}
	
	public override string getHintText() {
		// Level 0 asks to buy the item by name; later levels below the maximum show the upgrade
		// hint.
		if (gridObjectGenerator.allowedBonuses[3] < 1)
			return string.Format(Language.Get("MISSION_BONUS_BUY"), addColorSymbols(Language.Get(BonusItem.bonusNames[3])));
		else if (gridObjectGenerator.allowedBonuses[3] < BonusItem.maxBonusIndividualLevel[3])
			return Language.Get("MISSION_STRIKER_HINT");
		return string.Empty;
    }
    public override string getDescription() {
		return string.Format(Language.Get("MISSION_STRIKER"), target, stats.shootedShapes > target ? target : stats.shootedShapes);
    }
	public override int getReward() {
		// Needs a step of at least 1; past 8 each step adds 10, e.g. 10 gives 2 * 10 + 120 = 140.
		if (nextDifficult <= reward.Length)
			return reward[nextDifficult-1];
		return (nextDifficult - reward.Length) * genericReward + reward[reward.Length - 1];
	}
	public override int getTarget() {
		return target;
	}
	public override int getValue() {
		return stats.shootedShapes;
	}
	public override bool isComplete() {
		return stats.shootedShapes >= target;
	}
	public override void start() {
		// Past the table, step 8 gives 90 + 1 * 15 = 105.
		if (nextDifficult < reward.Length) {
			target = numTarget[nextDifficult];
		} else {
			target = numTarget[numTarget.Length-1] + (nextDifficult - numTarget.Length + 1) * genericTarget;
		}
		nextDifficult ++;
		spriteId = 91;
	}
	public override string save() {
		return target.ToString();
	}
	public override void load(string s) {
		if (s == null || s == string.Empty)
			start();
		else
			target = int.Parse(s);
		// A loaded mission leaves the step at 1 or more, so getReward has a valid index.
		if (nextDifficult == 0) nextDifficult = 1;
		spriteId = 91;
	}
	public override int skipCost() {
		return getReward() / 2;
	}
	public override void skipThis() {
		// Only a negative step is clamped to 0.
		if (nextDifficult < 0) nextDifficult = 0;
	}
}
