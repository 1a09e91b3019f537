/*
 * Runs a mission that is won when stats.differentShapes reaches a target from numTarget. It reads
 * that lifetime stat directly with no baseline, and an instance stores only its target. The static
 * nextDifficult, shared by all instances, picks the level and advances in start or in an empty
 * load, and getReward looks one step back. getScore weighs how suitable the mission is to offer.
 * The hint counts bought and equipped shapes in gridObjectGenerator.gridObjects to choose between
 * buy and play advice.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class PaintDifferentShapes : Mission
    {
        public static int[] numTarget = new int[] { 3, 5, 7, 10, 15, 20, 25, 30, 35, 45 };
        public static int[] reward = new int[] { 10, 20, 30, 40, 60, 80, 100, 120, 140, 160 };
        public static int nextDifficult;
        private int target;
        public PaintDifferentShapes()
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

        /// <summary>
        /// Returns -1 to rule the mission out, otherwise a weight built on a base of 100. canUse is
        /// checked before numTarget[nextDifficult] is read, which keeps that index inside the
        /// table, since both tables hold ten entries.
        /// </summary>
        public static int getScore(StatsManager stats, bool allowed, int minD)
        {
            if (nextDifficult > minD + 2)
            {
                return -1;
            }
            if (!canUse(stats.finishedMissions, stats.allColoretPixels) || !allowed)
            {
                return -1;
            }
            // The base drops to 0 as soon as any bought shape is not one allowed from the start.
            var num = 100;
            var num2 = 0;
            for (var i = 0; i < gridObjectGenerator.gridObjects.Count; i++)
            {
                if (gridObjectGenerator.gridObjects[i].bought)
                {
                    num2++;
                    if (!gridObjectGenerator.gridObjects[i].allowFromStart)
                    {
                        num = 0;
                    }
                }
            }
            if (stats.deathsFromBoughtShape > 10)
            {
                num += 5;
            }
            // A bonus applies when the bought count lies in the half-open range [target / 2,
            // target). At nextDifficult 2 the target is 7, so 3 to 6 bought shapes add 25.
            if (num2 >= numTarget[nextDifficult] / 2 && num2 < numTarget[nextDifficult])
            {
                num += 25;
            }
            return num;
        }

        public static bool canUse(int missions, int pixels)
        {
            return nextDifficult < reward.Length;
        }

        public static void saveData(string mainKeyWord)
        {
            DataSaver.SetInt(mainKeyWord + "paintDifferentShapes", nextDifficult + numTarget.Length);
        }

        public static void loadData(string mainKeyWord)
        {
            nextDifficult = DataSaver.GetInt(mainKeyWord + "paintDifferentShapes", 0);
            if (nextDifficult >= numTarget.Length)
            {
                nextDifficult -= numTarget.Length;
            }
        }

        public override string getHintText()
        {
            var num = 0;
            var num2 = 0;
            // num counts bought shapes and num2 equipped ones; the two flags are checked
            // independently.
            for (var i = 0; i < gridObjectGenerator.gridObjects.Count; i++)
            {
                if (gridObjectGenerator.gridObjects[i].bought)
                {
                    num++;
                }
                if (gridObjectGenerator.gridObjects[i].equiped)
                {
                    num2++;
                }
            }
            // Enough shapes equipped means no hint. Otherwise the buy text is shown if fewer
            // shapes are bought than the target, else the play hint.
            if (num2 >= target)
            {
                return string.Empty;
            }
            return string.Format((num < target) ? Language.Get("PAINT_X_DIFFERENT_SHAPE_BUY") : Language.Get("PAINT_X_DIFFERENT_SHAPE_HINT"), addColorSymbols(target.ToString()));
        }

        public override string getDescription()
        {
            // Clamped so the display never exceeds the target.
            var num = (stats.differentShapes < target) ? stats.differentShapes : target;
            return string.Format(Language.Get("MISSION_PAINT_SHAPE_DIFERENT"), target, num);
        }

        public override int getReward()
        {
            // start has already advanced the counter, so index nextDifficult - 1 is the level in
            // play.
            return reward[(nextDifficult - 1) % reward.Length];
        }

        public override int getTarget()
        {
            return target;
        }

        public override int getValue()
        {
            return stats.differentShapes;
        }

        public override bool isComplete()
        {
            return stats.differentShapes >= target;
        }

        public override void start()
        {
            // The modulo wraps the table index, and the counter advances only after the target is
            // read.
            target = numTarget[nextDifficult % numTarget.Length];
            nextDifficult++;
            spriteId = 90;
        }

        public override string save()
        {
            return target.ToString();
        }

        public override void load(string s)
        {
            // With no saved data, the mission chooses a target and advances the counter the way
            // start does.
            if (s == null || s == string.Empty)
            {
                target = numTarget[nextDifficult % numTarget.Length];
                nextDifficult++;
            }
            else
            {
                // int.Parse throws on a non-numeric string.
                target = int.Parse(s);
            }
            spriteId = 90;
        }

        public override int skipCost()
        {
            return getReward() / 2;
        }

        public override void skipThis()
        {
            // Only lifts a negative counter to 0.
            if (nextDifficult < 0)
            {
                nextDifficult = 0;
            }
        }
    }
}
