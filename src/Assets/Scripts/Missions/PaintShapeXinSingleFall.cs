/*
 * Runs a mission to paint one shape a set number of times within a single run, counting that
 * shape's colored counter from a baseline. start chooses the target and draws a shape category at
 * random from a per-step size range, records obj.colored, and advances the shared static
 * nextDifficult. startRun resets the baseline at the beginning of each run, so painting from
 * earlier runs never counts. The step persists through saveData/loadData; save/load keep the
 * baseline, target and shape name.
 */
using UnityEngine;
using AssemblyCSharp;


public class PaintShapeXinSingleFall : Mission {

	/// <summary>
	/// Four parallel tables indexed by step modulo 9: step 5 gives target 15 with a category from 2
	/// to 2, step 2 gives target 15 with a category of 0 or 1.
	/// </summary>
	static public int[] numTarget = new int[] {5, 10, 15, 20, 25, 15, 20, 35, 25};
	static public int[] minSize = new int[]   {0,  0,  0,  0,  0,  2,  2,  1,  2};
	static public int[] maxSize = new int[]   {0,  0,  1,  1,  1,  2,  2,  1,  2};
	static public int[] reward = new int[]    {10, 20, 30, 40, 50, 60, 80, 100, 120};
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
	/// The size argument is not used; only the shape's current colored count becomes the new
	/// baseline.
	/// </summary>
	public override void startRun(int size) {
		numStart = obj.colored;
	}

	static public bool canUse(int missions, int pixels) {
		return nextDifficult < reward.Length;
	}
    static public void saveData(string mainKeyWord) {
        // Stored with an offset of 9; loadData subtracts it only for values of 9 or more, so
        // smaller raw values load unchanged as the step.
        DataSaver.SetInt(mainKeyWord + "paintShapeInRun", nextDifficult + numTarget.Length);
    }
    static public void loadData(string mainKeyWord) {
        nextDifficult = DataSaver.GetInt(mainKeyWord + "paintShapeInRun", 0);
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
        return string.Format(obj.allowFromStart ? Language.Get("MISSION_PAINT_SHAPE_HINT_ENABLE") : obj.bought ? Language.Get("MISSION_PAINT_SHAPE_HINT") : Language.Get("MISSION_PAINT_SHAPE_HINT_BUY"), addColorSymbols(Language.Get(obj.name)), Language.Get("PAINT"));
    }
    public override string getDescription() {
		int d = (obj.colored - numStart);
		// Progress is capped at the target when shown, e.g. 30 painted against 25 shows 25.
		return string.Format(Language.Get("MISSION_PAINT_SHAPE_NAME_FALL"), target, Language.Get(obj.name), d > target ? target : d);
    }
    public override int getReward() {
		// The increment in start means this mission's reward is at nextDifficult - 1; a step of 0
		// is turned into 9, giving reward[8] = 120 and keeping 9 as the shared step.
		if (nextDifficult == 0) nextDifficult = reward.Length;
        return reward[(nextDifficult - 1) % reward.Length];
    }
    public override void start() {
		// Random.Range with int arguments excludes its upper bound, hence the +1 that makes
		// maxSize inclusive; step 7 draws exactly category 1.
		target = numTarget[nextDifficult % numTarget.Length];
		
		// choice of available object for type
		obj = gridObjectGenerator.getObjectFromCategory(Random.Range( minSize[nextDifficult % numTarget.Length], maxSize[nextDifficult % numTarget.Length]+1), stats.missionGeneratedFromBougtShape > 10 ? stats.coins : -1, stats.finishedMissions, stats.allColoretPixels);
		// Baseline for progress until the next startRun or load.
		numStart = obj.colored;

		// Advanced after reading the tables so getReward and the next start see the following
		// step.
		nextDifficult++;
		spriteId = 90;
	}
	public override int getTarget() {
		return target;
	}
	public override int getValue() {
		return obj.colored - numStart;
	}
	public override bool isComplete() {
		return obj.colored - numStart >= target;
	}

	public override string save() {
		// Written as "numStart|target|shapeName", matching the split in load.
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
						// An empty target field falls back to the table for the current step
						// without advancing it.
						if (sa[1] != string.Empty)
							target = int.Parse(sa[1]);
						else target = numTarget[nextDifficult % numTarget.Length];

						if (sa.Length > 2) {
							obj = gridObjectGenerator.getObjectByName(sa[2]);
							// A shape name that cannot be found is replaced by an allowed object
							// whose current colored count becomes the baseline.
							if (obj == null) {
								obj = gridObjectGenerator.getAllowedObject();
								numStart = obj.colored;
							}
						}
					}
				} else start();
			}
		}

		spriteId = 90;
	}
	/// <summary>
	/// Only a negative step is clamped to 0.
	/// </summary>
	public override void skipThis() {
		if (nextDifficult < 0) nextDifficult = 0;
	}
	public override int skipCost() {
		return getReward() / 2;
	}
}
