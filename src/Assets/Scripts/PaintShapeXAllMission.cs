/*
 * Runs a mission to paint one particular shape a number of times in total. start chooses a
 * GridObject from gridObjectGenerator by the size category listed for the level and records its
 * colored count as numStart. Progress is read live as obj.colored minus that baseline. The level
 * comes from the static nextDifficult shared by all instances, which start advances after using
 * it. save writes the baseline, the target and the object's name, and load looks the object up
 * again by that name.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class PaintShapeXAllMission : Mission
    {
        public static int[] numTarget = { 15, 50, 75, 125, 150, 250 };
        /// <summary>
        /// Size category per level, parallel to numTarget and reward.
        /// </summary>
        public static int[] category = { 0, 0, 1, 1, 2, 2 };
        public static int[] reward = { 10, 20, 40, 60, 80, 100 };
        public static int nextDifficult;
        private int target;
        private int numStart;
        private gridObjectGenerator.GridObject obj;
        public PaintShapeXAllMission()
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

        public static bool canUse(int missions, int pixels)
        {
            return nextDifficult < reward.Length;
        }

        public override void restart()
        {
            // Rebases progress to zero for the same object and target.
            numStart = obj.colored;
        }

        public static void saveData(string mainKeyWord)
        {
            DataSaver.SetInt(mainKeyWord + "paintShapeAll", nextDifficult + numTarget.Length);
        }

        public static void loadData(string mainKeyWord)
        {
            nextDifficult = DataSaver.GetInt(mainKeyWord + "paintShapeAll", 0);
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
            // No menu when the object is bought and equipped, otherwise the shape shop.
            return (obj.bought && obj.equiped) ? MenuManager.menus.none : MenuManager.menus.shapeShop;
        }

        public override string getHintText()
        {
            return string.Format(obj.allowFromStart ? Language.Get("MISSION_PAINT_SHAPE_HINT_ENABLE") : obj.bought ? Language.Get("MISSION_PAINT_SHAPE_HINT") : Language.Get("MISSION_PAINT_SHAPE_HINT_BUY"), addColorSymbols(Language.Get(obj.name)), Language.Get("PAINT"));
        }

        public override string getDescription()
        {
            // Progress since the baseline, clamped to the target for display.
            var num = obj.colored - numStart;
            return string.Format(Language.Get("MISSION_PAINT_SHAPE_NAME_ALL"), target, Language.Get(obj.name), (num > target) ? target : num);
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
            // otherwise -1. The baseline is taken from the chosen object before the counter
            // advances.
            obj = gridObjectGenerator.getObjectFromCategory(category[nextDifficult % category.Length], (stats.missionGeneratedFromBougtShape > 10) ? stats.coins : -1, stats.finishedMissions, stats.allColoretPixels);
            numStart = obj.colored;
            nextDifficult++;
            spriteId = 90;
        }

        public override int getTarget()
        {
            return target;
        }

        public override int getValue()
        {
            return obj.colored - numStart;
        }

        public override bool isComplete()
        {
            return obj.colored - numStart >= target;
        }

        public override string save()
        {
            return numStart + "|" + target + "|" + obj.name;
        }

        public override void load(string s)
        {
            // Empty data builds a new mission through start.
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
                        // With a single field, only numStart is set; target and obj keep their
                        // current values.
                        if (array.Length > 1)
                        {
                            if (array[1] != string.Empty)
                            {
                                target = int.Parse(array[1]);
                            }
                            else
                            {
                                start();
                                return;
                            }
                            if (array.Length > 2)
                            {
                                obj = gridObjectGenerator.getObjectByName(array[2]);
                                // An unknown name falls back to start, which replaces the
                                // baseline, target and object and advances the counter.
                                if (obj == null)
                                {
                                    start();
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
            spriteId = 90;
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
