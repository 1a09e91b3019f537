/*
 * Runs a mission to crash one particular shape a number of times within a single run. startRun
 * resets the baseline numStart to the object's current crashed count, so progress (obj.crashed -
 * numStart) covers only the current run. start picks the target and a GridObject of the size
 * category that minSize lists for the shared nextDifficult, then advances the counter. save and
 * load keep the baseline, the target and the object's name.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class PaintShapeXbyCrashInSingleFall : Mission
    {
        public static int[] numTarget = { 3, 6, 10, 12, 15, 10, 20, 20, 15 };
        /// <summary>
        /// Size category per level, parallel with numTarget and reward; start indexes it with
        /// numTarget.Length because both hold nine entries.
        /// </summary>
        public static int[] minSize = { 0, 0, 1, 0, 1, 2, 0, 1, 2 };
        public static int[] reward = { 10, 20, 30, 40, 50, 60, 80, 100, 120 };
        public static int nextDifficult;
        private int target;
        private int numStart;
        private gridObjectGenerator.GridObject obj;

        public PaintShapeXbyCrashInSingleFall()
            : base()
        {
        }

        public override string getLevelFromLevels()
        {
            return nextDifficult + " / " + reward.Length;
        }

        public override int getCategory()
        {
            return nextDifficult;
        }

        public override void startRun(int size)
        {
            // Each run begins counting from zero.
            numStart = obj.crashed;
        }

        public static bool canUse(int missions, int pixels)
        {
            return nextDifficult < reward.Length;
        }

        public static void saveData(string mainKeyWord)
        {
            DataSaver.SetInt(mainKeyWord + "crashShapeInRun", nextDifficult + numTarget.Length);
        }

        public static void loadData(string mainKeyWord)
        {
            nextDifficult = DataSaver.GetInt(mainKeyWord + "crashShapeInRun", 0);
            if (nextDifficult >= numTarget.Length)
            {
                nextDifficult -= numTarget.Length;
            }
        }

        public override int getItemId()
        {
            return obj.type;
        }

        public override MenuManager.menus getTargetMenu()
        {
            return (obj.bought && obj.equiped) ? MenuManager.menus.none : MenuManager.menus.shapeShop;
        }

        public override string getHintText()
        {
            // Enable, play or buy text as in the paint missions, paired with the CRASH verb.
            return string.Format(obj.allowFromStart ? Language.Get("MISSION_PAINT_SHAPE_HINT_ENABLE") : obj.bought ? Language.Get("MISSION_PAINT_SHAPE_HINT") : Language.Get("MISSION_PAINT_SHAPE_HINT_BUY"), addColorSymbols(Language.Get(obj.name)), Language.Get("CRASH"));
        }

        public override string getDescription()
        {
            var num = obj.crashed - numStart;
            return string.Format(Language.Get("MISSION_CRASH_SHAPE_NAME_FALL"), target, Language.Get(obj.name), (num > target) ? target : num);
        }

        public override int getReward()
        {
            // A zero counter is set to reward.Length so the index lands on the last reward; this
            // writes to the shared counter.
            if (nextDifficult == 0)
            {
                nextDifficult = reward.Length;
            }
            return reward[(nextDifficult - 1) % reward.Length];
        }

        public override void start()
        {
            target = numTarget[nextDifficult % numTarget.Length];
            // stats.coins is passed only once more than 10 missions came from bought shapes,
            // otherwise -1.
            obj = gridObjectGenerator.getObjectFromCategory(minSize[nextDifficult % numTarget.Length], (stats.missionGeneratedFromBougtShape > 10) ? stats.coins : -1, stats.finishedMissions, stats.allColoretPixels);
            numStart = obj.crashed;
            nextDifficult++;
            spriteId = 91;
        }

        public override int getTarget()
        {
            return target;
        }

        public override int getValue()
        {
            return obj.crashed - numStart;
        }

        public override bool isComplete()
        {
            return obj.crashed - numStart >= target;
        }

        public override string save()
        {
            return numStart + "|" + target + "|" + obj.name;
        }

        public override void load(string s)
        {
            if (s == null || s == string.Empty)
            {
                start();
            }
            else
            {
                var array = s.Split(new[] { '|' });
                if (array.Length > 0)
                {
                    if (array[0] != string.Empty)
                    {
                        numStart = int.Parse(array[0]);
                        if (array.Length > 1)
                        {
                            // An empty target field takes the table value for the current level
                            // without advancing the counter.
                            if (array[1] != string.Empty)
                            {
                                target = int.Parse(array[1]);
                            }
                            else
                            {
                                target = numTarget[nextDifficult % numTarget.Length];
                            }
                            if (array.Length > 2)
                            {
                                obj = gridObjectGenerator.getObjectByName(array[2]);
                                // An unknown name falls back to getAllowedObject and a fresh
                                // baseline from that object, keeping the parsed target.
                                if (obj == null)
                                {
                                    obj = gridObjectGenerator.getAllowedObject();
                                    numStart = obj.crashed;
                                }
                            }
                        }
                    }
                    else
                    {
                        start();
                    }
                }
            }
            spriteId = 91;
        }

        public override void skipThis()
        {
            // Only lifts a negative counter to 0.
            if (nextDifficult < 0)
            {
                nextDifficult = 0;
            }
        }

        public override int skipCost()
        {
            return getReward() / 2;
        }
    }
}
