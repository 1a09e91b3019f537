/*
 * Runs a streak mission: paint one chosen shape a number of times in a row during a run.
 * checkSpecialEvent takes type-3 events carrying a shape type. It extends the current streak on a
 * match and banks the best streak when a different shape breaks it. Here target is an index into
 * the parallel numTarget, sizeTarget and reward tables, not a count. start picks that index from
 * the shared nextDifficult, asks gridObjectGenerator for a shape of that size category, then
 * advances the counter. save and load keep only the shape and the index, so streaks restart at
 * zero after loading.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class PaintShapeInRowMission : Mission
    {
        public static int[] numTarget = { 3, 5, 5, 8, 8, 10, 10, 5, 8 };
        public static int[] sizeTarget = { 0, 0, 1, 0, 1, 0, 1, 2, 2 };
        public static int[] reward = { 10, 20, 30, 40, 50, 60, 80, 100, 120 };
        public static int nextDifficult;
        private int target;
        private int shapeId;
        /// <summary>
        /// The running streak; maxComplete holds the best streak already broken.
        /// </summary>
        private int complete;
        private int maxComplete;
        public PaintShapeInRowMission()
            : base()
        {
        }

        public override string getLevelFromLevels()
        {
            return nextDifficult + " / " + reward.Length;
        }

        public override void checkSpecialEvent(int data1, int data2)
        {
            if (data1 == 3)
            {
                // A match only grows the running streak, which is folded into maxComplete when
                // another shape breaks it, so readers check both fields.
                if (data2 == shapeId)
                {
                    complete++;
                    return;
                }
                if (complete > maxComplete)
                {
                    maxComplete = complete;
                }
                complete = 0;
            }
        }

        public override void startRun(int size)
        {
            // Streaks do not carry across runs.
            complete = 0;
            maxComplete = 0;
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
            complete = 0;
            maxComplete = 0;
        }

        public static void saveData(string mainKeyWord)
        {
            DataSaver.SetInt(mainKeyWord + "paintShapeInRow", nextDifficult + numTarget.Length);
        }

        public static void loadData(string mainKeyWord)
        {
            nextDifficult = DataSaver.GetInt(mainKeyWord + "paintShapeInRow", 0);
            if (nextDifficult >= numTarget.Length)
            {
                nextDifficult -= numTarget.Length;
            }
        }

        public override int getItemId()
        {
            return shapeId;
        }

        public override MenuManager.menus getTargetMenu()
        {
            // No menu when the shape is bought and equipped, otherwise the shape shop.
            return (gridObjectGenerator.gridObjects[shapeId].bought && gridObjectGenerator.gridObjects[shapeId].equiped) ? MenuManager.menus.none : MenuManager.menus.shapeShop;
        }

        public override string getHintText()
        {
            // Enable text for shapes allowed from the start, play text for bought ones, and buy
            // text otherwise.
            return string.Format(gridObjectGenerator.gridObjects[shapeId].allowFromStart ? Language.Get("MISSION_PAINT_SHAPE_HINT_ENABLE") : gridObjectGenerator.gridObjects[shapeId].bought ? Language.Get("MISSION_PAINT_SHAPE_HINT") : Language.Get("MISSION_PAINT_SHAPE_HINT_BUY"), addColorSymbols(Language.Get(gridObjectGenerator.gridObjects[shapeId].name)), Language.Get("PAINT"));
        }

        public override string getDescription()
        {
            var num = complete;
            // Shows the running streak, or the target once the banked best has reached it.
            if (maxComplete >= numTarget[target])
            {
                num = numTarget[target];
            }
            return string.Format(Language.Get("MISSION_PAINT_SHAPE_IN_ROW"), Language.Get(gridObjectGenerator.gridObjects[shapeId].name), numTarget[target], num);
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
            // nextDifficult 4 gives index 4: five in a row of size category 1, and a reward of 50
            // after the counter moves to 5.
            target = nextDifficult % numTarget.Length;
            complete = 0;
            maxComplete = 0;
            if (reward[target] != 300)
            {
                // stats.coins is passed only once more than 10 missions came from bought shapes,
                // otherwise -1.
                shapeId = gridObjectGenerator.getObjectFromCategory(sizeTarget[target], (stats.missionGeneratedFromBougtShape > 10) ? stats.coins : -1, stats.finishedMissions, stats.allColoretPixels).type;
            }
            else
            {
                shapeId = gridObjectGenerator.sortedObjects[2][gridObjectGenerator.sortedObjects[2].Count - 2].type;
            }
            nextDifficult++;
            spriteId = 90;
        }

        public override int getTarget()
        {
            return numTarget[target];
        }

        public override int getValue()
        {
            // Reports whichever streak is longer, because the running one is not banked until it
            // breaks.
            return (complete > maxComplete) ? complete : maxComplete;
        }

        public override bool isComplete()
        {
            return complete >= numTarget[target] || maxComplete >= numTarget[target];
        }

        public override string save()
        {
            return shapeId + "|" + target;
        }

        public override void load(string s)
        {
            // Any missing or empty field falls back to start, which picks a new shape and advances
            // the counter.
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
                        shapeId = int.Parse(array[0]);
                        if (array.Length > 1)
                        {
                            if (array[1] != string.Empty)
                            {
                                target = int.Parse(array[1]);
                                complete = 0;
                                maxComplete = 0;
                            }
                            else
                            {
                                start();
                            }
                        }
                        else
                        {
                            start();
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
            if (nextDifficult < 0)
            {
                nextDifficult = 0;
            }
        }

        public override int skipCost()
        {
            // Same zero handling as getReward, then halved with integer division.
            if (nextDifficult == 0)
            {
                nextDifficult = reward.Length;
            }
            return reward[(nextDifficult - 1) % reward.Length] / 2;
        }
    }
}
