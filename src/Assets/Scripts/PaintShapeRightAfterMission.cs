/*
 * Runs a pair mission: paint shape2Id directly after shape1Id a number of times. checkSpecialEvent
 * watches type-3 events and remembers the previous shape in lastShapeId. A completed pair clears
 * it, so one painted shape cannot end two pairs. target is an index into the parallel numTarget,
 * sizeTarget1, sizeTarget2 and reward tables; start chooses it from the shared nextDifficult,
 * which then advances. When both size categories match, start looks for a second shape that
 * differs from the first and is unlocked. save and load keep both shape ids and the index, and the
 * pair count restarts at zero.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class PaintShapeRightAfterMission : Mission
    {
        public static int[] numTarget = { 1, 1, 2, 2, 2, 3, 3 };
        public static int[] sizeTarget1 = { 0, 0, 1, 1, 1, 2, 2 };
        public static int[] sizeTarget2 = { 0, 1, 0, 1, 2, 1, 2 };
        public static int[] reward = { 10, 20, 30, 40, 60, 80, 100 };
        public static int nextDifficult;
        private int target;
        public int shape1Id;
        public int shape2Id;
        /// <summary>
        /// Shape type from the previous event, or -1 when there is nothing to pair with.
        /// </summary>
        private int lastShapeId;
        private int complete;
        public PaintShapeRightAfterMission()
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
                // With shapes A then B, the events A, B, B count one pair, because the first B
                // resets lastShapeId. A, A, B also counts one, since only the last event matters.
                if (shape1Id == lastShapeId && data2 == shape2Id)
                {
                    complete++;
                    lastShapeId = -1;
                    return;
                }
                lastShapeId = data2;
            }
        }

        public override void startRun(int size)
        {
            complete = 0;
            lastShapeId = -1;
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
            lastShapeId = -1;
        }

        public static void saveData(string mainKeyWord)
        {
            DataSaver.SetInt(mainKeyWord + "paintShapeRightAfter", nextDifficult + numTarget.Length);
        }

        public static void loadData(string mainKeyWord)
        {
            nextDifficult = DataSaver.GetInt(mainKeyWord + "paintShapeRightAfter", 0);
            if (nextDifficult >= numTarget.Length)
            {
                nextDifficult -= numTarget.Length;
            }
        }

        public override int getItemId()
        {
            // Points at shape1 until it is bought. After that it points at shape1 again if shape2
            // is equipped, otherwise at shape2.
            if (gridObjectGenerator.gridObjects[shape1Id].bought)
            {
                if (gridObjectGenerator.gridObjects[shape1Id].bought && gridObjectGenerator.gridObjects[shape2Id].equiped)
                {
                    return shape1Id;
                }
                return shape2Id;
            }
            else
            {
                return shape1Id;
            }
        }

        public override MenuManager.menus getTargetMenu()
        {
            // No menu only when both shapes are bought and equipped.
            return (gridObjectGenerator.gridObjects[shape1Id].bought && gridObjectGenerator.gridObjects[shape2Id].bought && gridObjectGenerator.gridObjects[shape1Id].equiped && gridObjectGenerator.gridObjects[shape2Id].equiped) ? MenuManager.menus.none : MenuManager.menus.shapeShop;
        }

        public override string getHintText()
        {
            return string.Format((gridObjectGenerator.gridObjects[shape1Id].bought && gridObjectGenerator.gridObjects[shape2Id].bought) ? Language.Get("MISSION_PAINT_SHAPE2_HINT") : Language.Get("MISSION_PAINT_SHAPE2_HINT_BUY"), addColorSymbols(Language.Get(gridObjectGenerator.gridObjects[shape1Id].name)), addColorSymbols(Language.Get(gridObjectGenerator.gridObjects[shape2Id].name)));
        }

        public override string getDescription()
        {
            var num = complete;
            // Progress is clamped to the target. The format receives shape2's name before
            // shape1's.
            if (complete > numTarget[target])
            {
                num = numTarget[target];
            }
            return string.Format(Language.Get("MISSION_PAINT_SHAPE_AFTER_SHAPE"), Language.Get(gridObjectGenerator.gridObjects[shape2Id].name), Language.Get(gridObjectGenerator.gridObjects[shape1Id].name), numTarget[target], num);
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
            target = nextDifficult % numTarget.Length;
            complete = 0;
            // With different size categories, each shape is drawn independently from its own
            // category.
            if (sizeTarget1[target] != sizeTarget2[target])
            {
                shape1Id = gridObjectGenerator.getObjectFromCategory(sizeTarget1[target], -1, stats.finishedMissions, stats.allColoretPixels).type;
                shape2Id = gridObjectGenerator.getObjectFromCategory(sizeTarget2[target], -1, stats.finishedMissions, stats.allColoretPixels).type;
            }
            else
            {
                shape1Id = gridObjectGenerator.getObjectFromCategory(sizeTarget1[target], -1, stats.finishedMissions, stats.allColoretPixels).type;
                // With more than one allowed object in the category, a random one is taken. If it
                // equals shape1, the next one is used, wrapping around, so with 3 objects a clash
                // at index 2 moves to 0.
                if (gridObjectGenerator.allowedObjects[sizeTarget1[target]].Count > 1)
                {
                    var num = UnityEngine.Random.Range(0, gridObjectGenerator.allowedObjects[sizeTarget2[target]].Count);
                    if (gridObjectGenerator.allowedObjects[sizeTarget2[target]][num].type == shape1Id)
                    {
                        num = (num + 1) % gridObjectGenerator.allowedObjects[sizeTarget2[target]].Count;
                    }
                    shape2Id = gridObjectGenerator.allowedObjects[sizeTarget2[target]][num].type;
                }
                else
                {
                    // Otherwise the code walks sortedObjects backwards from a random index,
                    // skipping entries that are still locked or equal to shape1.
                    var num2 = sizeTarget2[target];
                    var num3 = UnityEngine.Random.Range(0, gridObjectGenerator.sortedObjects[num2].Count);
                    var round = 0;
                    // An entry is locked when missionToUnlock is nonnegative and above
                    // finishedMissions, or negative with its PixelWallMenu.limitToPassLevel entry
                    // above allColoretPixels. That entry's index is -missionToUnlock - 1, so -2
                    // reads index 1. round caps the walk at Count steps, after which the current
                    // index is used as it is.
                    while ((((gridObjectGenerator.sortedObjects[num2][num3].missionToUnlock >= 0 && gridObjectGenerator.sortedObjects[num2][num3].missionToUnlock > stats.finishedMissions) || (gridObjectGenerator.sortedObjects[num2][num3].missionToUnlock < 0 && PixelWallMenu.limitToPassLevel[-gridObjectGenerator.sortedObjects[num2][num3].missionToUnlock - 1] > stats.allColoretPixels)) || gridObjectGenerator.sortedObjects[num2][num3].type == shape1Id) && round++ < gridObjectGenerator.sortedObjects[num2].Count)
                    {
                        num3--;
                        if (num3 < 0)
                        {
                            // Wraps to the end of the list, or to Count - 4 for category 2.
                            num3 = ((num2 == 2) ? (gridObjectGenerator.sortedObjects[num2].Count - 4) : (gridObjectGenerator.sortedObjects[num2].Count - 1));
                        }
                    }
                    shape2Id = gridObjectGenerator.sortedObjects[num2][num3].type;
                }
            }
            // A new mission starts with no predecessor to pair with.
            lastShapeId = -1;
            nextDifficult++;
            spriteId = 90;
        }

        public override int getTarget()
        {
            return numTarget[target];
        }

        public override int getValue()
        {
            return complete;
        }

        public override bool isComplete()
        {
            return complete >= numTarget[target];
        }

        public override string save()
        {
            return shape1Id + "|" + shape2Id + "|" + target;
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
                // Fewer than three fields leaves every field unchanged. An empty field calls start
                // and returns; start sets spriteId itself.
                if (array.Length > 2)
                {
                    if (array[0] != string.Empty)
                    {
                        shape1Id = int.Parse(array[0]);
                    }
                    else
                    {
                        start();
                        return;
                    }

                    if(array[1] != string.Empty)
                    {
                        shape2Id = int.Parse(array[1]);
                    } 
                    else 
                    {
                        start();
                        return;
                    } 

                    if(array[2] != string.Empty)
                    {
                        target = int.Parse(array[2]);
                    } 
                    else 
                    {
                        start();
                        return;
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
            // Half the reward, rounded down; getReward may first replace a zero counter.
            return getReward() / 2;
        }
    }
}
