/*
 * Runs a mission to crash a set number of times with one shape, counting the shape's own crash
 * counter from a recorded baseline. start picks the target and a shape from a category for the
 * current difficulty step, stores obj.crashed as numStart, then advances the static nextDifficult
 * that every instance shares. restart and load reset or restore the baseline, so progress is
 * always obj.crashed minus numStart. The step is saved on its own through saveData/loadData, while
 * save/load carry the baseline, target and shape name of one mission.
 */
using UnityEngine;
using AssemblyCSharp;


public class PaintShapeXbyCrashMission : Mission {

	/// <summary>
	/// Parallel tables indexed by nextDifficult modulo numTarget.Length: step 3 gives target 80 and
	/// category 1, and once start has raised nextDifficult to 4, getReward returns reward[3] = 40.
	/// </summary>
	static public int[] numTarget = new int[] {15, 40, 40, 80, 100, 150};
	static public int[] reward = new int[] {10, 20, 30, 40, 60, 80};
	static public int[] categoryNum = new int[] {0, 0, 1, 1, 2, 2};
	
	static public int nextDifficult = 0;
	
	int target;
	int numStart;
	gridObjectGenerator.GridObject obj;

	public override string getLevelFromLevels() {
		return nextDifficult.ToString() + " / " + reward.Length.ToString();
	}

	public override int getCategory() {
		return nextDifficult;
	}

	/// <summary>
	/// Sets the baseline to the current crash count, so progress counts from zero again.
	/// </summary>
	public override void restart() {
		numStart = obj.crashed;
	}

	static public bool canUse(int missions, int pixels) {
		return nextDifficult < reward.Length;
	}
    /// <summary>
    /// Stores the step plus 6; loadData removes the offset only when the stored value is at least
    /// 6, so a stored 8 loads as step 2 and any raw value below 6, including the default 0, is used
    /// as the step directly.
    /// </summary>
    static public void saveData(string mainKeyWord) {
        DataSaver.SetInt(mainKeyWord + "crashShapeAll", nextDifficult + numTarget.Length);
    }
    static public void loadData(string mainKeyWord) {
        nextDifficult = DataSaver.GetInt(mainKeyWord + "crashShapeAll", 0);
		if (nextDifficult >= numTarget.Length) {
			nextDifficult -= numTarget.Length;
		}
    }
	public override int getItemId() {
		return obj.type;
	}

	public override MenuManager.menus getTargetMenu() {
		return (obj.bought && obj.equiped) ? MenuManager.menus.none : MenuManager.menus.shapeShop;
	}
	
	public override string getHintText() {
		// The hint is chosen in this order: shape allowed from the start, shape bought, otherwise
		// the buy hint; the colored shape name and the crash word fill the format slots.
		return string.Format(obj.allowFromStart ? Language.Get("MISSION_PAINT_SHAPE_HINT_ENABLE") : obj.bought ? Language.Get("MISSION_PAINT_SHAPE_HINT") : Language.Get("MISSION_PAINT_SHAPE_HINT_BUY"),  addColorSymbols(Language.Get(obj.name)), Language.Get("CRASH"));
    }
    public override string getDescription() {
        // The shown progress is capped at the target, e.g. 17 crashes against a target of 15 shows
        // 15.
        int d = (obj.crashed - numStart);
		return string.Format(Language.Get("MISSION_CRASH_SHAPE_NAME_ALL"), target, Language.Get(obj.name), d > target ? target : d);
    }
	/// <summary>
	/// start has already incremented nextDifficult, so this mission's reward sits at index
	/// nextDifficult - 1; a step of 0 is first raised to 6, which indexes reward[5] = 80 and leaves
	/// the shared step at 6.
	/// </summary>
	public override int getReward() {
		if (nextDifficult == 0) nextDifficult = reward.Length;
		return reward[(nextDifficult - 1) % reward.Length];
	}
    public override void start() {
		// The modulo keeps the index in range once the step passes the table, e.g. step 7 uses
		// index 1 and target 40.
		target = numTarget[nextDifficult % numTarget.Length];

		// Coins are passed only when stats.missionGeneratedFromBougtShape is above 10, otherwise
		// -1.
		obj = gridObjectGenerator.getObjectFromCategory(categoryNum[nextDifficult % numTarget.Length], stats.missionGeneratedFromBougtShape > 10 ? stats.coins : -1, stats.finishedMissions, stats.allColoretPixels);
		numStart = obj.crashed;

		// Incremented after the tables are read, which getReward relies on with its nextDifficult
		// - 1 index.
		nextDifficult++;
		spriteId = 91;
	}
	public override int getTarget() {
		return target;
	}
	public override int getValue() {
        return obj.crashed - numStart;
	}
	public override bool isComplete() {
        return obj.crashed - numStart >= target;
	}

	/// <summary>
	/// Saved as "numStart|target|shapeName", the field order load reads back.
	/// </summary>
	public override string save() {
		return numStart.ToString() + "|" + target.ToString() + "|"  + obj.name;
	}
	public override void load(string s) {
		if (s == null || s == string.Empty) {
			start();
        } else {
			string[] sa = s.Split('|');
			if (sa.Length > 0) {
				if (sa[0] != string.Empty) {
                    numStart = int.Parse(sa[0]);

					if (sa.Length > 1) {
						// An empty target field takes the current step's table value without
						// advancing the step.
						if (sa[1] != string.Empty)
	                        target = int.Parse(sa[1]);
						else target = numTarget[nextDifficult % numTarget.Length];

						if (sa.Length > 2) {
							obj = gridObjectGenerator.getObjectByName(sa[2]);
							// If the saved name no longer resolves, another allowed object is used
							// and the baseline is rebased on its counter, because the saved
							// baseline belonged to the old shape.
							if (obj == null) {
								obj = gridObjectGenerator.getAllowedObject();
								numStart = obj.crashed;
							}
						}
					}
				} else start();
			}
        }

		spriteId = 91;
	}
	/// <summary>
	/// Only lifts a negative step to 0; otherwise the step is left as it is.
	/// </summary>
	public override void skipThis() {
		if (nextDifficult < 0) nextDifficult = 0;
	}
	public override int skipCost() {
		return getReward() / 2;
	}
}
