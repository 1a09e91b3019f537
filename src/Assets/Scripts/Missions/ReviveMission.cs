/*
 * Runs a one-level mission that completes once the player revives, comparing stats.reviveCount
 * with a copy taken at start, restart and each run start. Only one level exists, so canUse is true
 * only while nextDifficult is 0, and skipThis sets the step to 5, which stops it being offered
 * again. The step is saved without an offset, and the per-mission value saved is the revive count
 * baseline.
 */
using UnityEngine;
using AssemblyCSharp;


public class ReviveMission : Mission {

	static public int[] numTarget = new int[] {1};
	static public int[] reward = new int[] {10};
	
	static public int nextDifficult = 0;
	
	int reviveUsed;

	public override string getLevelFromLevels() {
		return nextDifficult.ToString() + " / " + numTarget.Length.ToString();
	}

	static public bool canUse(int missions, int pixels) {
		return nextDifficult < reward.Length;
	}
    static public void saveData(string mainKeyWord) {
        // Written and read as the raw step, unlike the offset used by the other missions.
        DataSaver.SetInt(mainKeyWord + "reviveMissionGlobalData", nextDifficult);
    }
    static public void loadData(string mainKeyWord) {
		nextDifficult = DataSaver.GetInt(mainKeyWord + "reviveMissionGlobalData", 0);
    }

	public override int getCategory() {
		return nextDifficult;
	}
    public override string getHintText() {
		return Language.Get("REVIVE_MISSION_HINT");
    }
    /// <summary>
    /// Always the single reward of 10, whatever the step.
    /// </summary>
    public override int getReward() {
        return reward[0];
    }
    public override void start() {
		// Baseline before the step advances, so revives from before this mission do not count.
		reviveUsed = stats.reviveCount;
		nextDifficult ++;
		spriteId = 92;
	}
	public override void restart() {
		// Also rebased at restart and at every run start, so a revive counts only within the
		// current run.
		reviveUsed = stats.reviveCount;
	}
	public override void startRun(int size) {
		reviveUsed = stats.reviveCount;
    }
	public override int skipCost() {
		return getReward() / 2;
	}
	public override void skipThis() {
		// Any value of 1 or more makes canUse false; 5 also differs from the 1 left by start.
		nextDifficult = 5;
	}
	public override string save() {
		return reviveUsed.ToString();
	}
	public override void load(string s) {
        // TryParse leaves the baseline at 0 when the text is null or not a number.
        int.TryParse(s, out reviveUsed);
		spriteId = 92;
	}
	public override string getDescription() {
		return Language.Get("REVIVE_MISSION_DESC");
	}
	public override int getTarget() {
		return 1;
	}
	public override int getValue() {
		return stats.reviveCount - reviveUsed;
	}
	public override bool isComplete() {
		// True after one revive beyond the baseline, matching the target of 1.
		return (reviveUsed < stats.reviveCount);
	}
}
