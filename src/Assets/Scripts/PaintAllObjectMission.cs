/*
 * Runs a paint-count mission. Progress is how far stats.coloredObjectAll has risen above a
 * baseline, taken when the mission starts, restarts or loads with no saved baseline. The static
 * nextDifficult, shared by every instance, picks the entry in the parallel numTarget and reward
 * tables. start reads it and then advances it, so getReward and the level text refer to the level
 * just started. saveData and loadData persist that counter, while save and load persist one
 * instance's baseline and target as a pipe-separated string. Hints and the menu target steer the
 * player toward bonus slot 5 until it reaches its maximum level.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class PaintAllObjectMission : Mission
    {
        private int target;
        private int startValue;
        public static int[] numTarget = new int[] { 25, 100, 250, 800, 1500, 3000 };
        public static int[] reward = new int[] { 10, 20, 30, 40, 60, 80 };
        /// <summary>
        /// Counts the levels started so far, so it runs one ahead of the level in play.
        /// </summary>
        public static int nextDifficult;
        public PaintAllObjectMission()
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

        public static void saveData(string mainKeyWord)
        {
            // The stored value is offset by numTarget.Length, and loadData subtracts it once.
            // Level 3 is written as 9 and read back as 3, while a missing key's default 0 stays 0.
            DataSaver.SetInt(mainKeyWord + "paintAllObjects", nextDifficult + numTarget.Length);
        }

        public static void loadData(string mainKeyWord)
        {
            nextDifficult = DataSaver.GetInt(mainKeyWord + "paintAllObjects", 0);
            if (nextDifficult >= numTarget.Length)
            {
                nextDifficult -= numTarget.Length;
            }
        }

        public override int getItemId()
        {
            return 5;
        }

        public override MenuManager.menus getTargetMenu()
        {
            // The first level gets no menu target. Later levels point to the bonuses menu only
            // while slot 5 is below its maximum level.
            if (nextDifficult == 1)
                return MenuManager.menus.none;
            return gridObjectGenerator.allowedBonuses[5] < BonusItem.maxBonusIndividualLevel[5] ? MenuManager.menus.bonuses : MenuManager.menus.none;
        }

        public override string getHintText()
        {
            if (nextDifficult == 1)
                return Language.Get("EASY_MISSION_HINT_6");
            // Buy text while slot 5 is still at level 0, upgrade text for any level in between,
            // and nothing once it is maxed.
            if (gridObjectGenerator.allowedBonuses[5] < BonusItem.maxBonusIndividualLevel[5])
                return gridObjectGenerator.allowedBonuses[5] == 0 ? Language.Get("MISSION_PAINT_HINT_BUY") : Language.Get("MISSION_PAINT_HINT_UPGRADE");
            return string.Empty;
        }

        public override string getDescription()
        {
            var num = stats.coloredObjectAll - startValue;
            // Above this threshold the target is followed by a line break instead of a space.
            // German lowers it to 99, so a target of 100 breaks there while other languages break
            // only from 1500. Progress is clamped to the target for display.
            var num2 = 999;
            if (Language.CurrentLanguage() == LanguageCode.DE)
            {
                num2 = 99;
            }
            return string.Format(Language.Get("MISSION_PAINT_SHAPE_ALL"), target, (num > target) ? target : num, (target > num2) ? "\n" : " ");
        }

        public override int getReward()
        {
            // start has already advanced nextDifficult, hence the minus one. Starting at 0 picks
            // target 25, and the reward is then reward[0] = 10.
            return reward[(nextDifficult - 1) % reward.Length];
        }

        public override int getTarget()
        {
            return target;
        }

        public override int getValue()
        {
            return stats.coloredObjectAll - startValue;
        }

        public override bool isComplete()
        {
            return stats.coloredObjectAll - startValue >= target;
        }

        public override void restart()
        {
            // Rebases progress to zero without changing the target or the level.
            startValue = stats.coloredObjectAll;
        }

        public override void start()
        {
            // The modulo keeps the index inside the table. The baseline is taken before the
            // counter moves.
            target = numTarget[nextDifficult % numTarget.Length];
            startValue = stats.coloredObjectAll;
            nextDifficult++;
            spriteId = 90;
        }

        public override string save()
        {
            return startValue + "|" + target;
        }

        public override void load(string s)
        {
            if (s == null || s == string.Empty)
            {
                // With no saved data, a fresh mission is built the way start builds one: target,
                // baseline, then advance.
                target = numTarget[nextDifficult % numTarget.Length];
                restart();
                nextDifficult++;
            }
            else
            {
                var array = s.Split(new[] { '|' });
                if (array.Length > 0)
                {
                    if (array[0] != string.Empty)
                    {
                        startValue = int.Parse(array[0]);
                    }
                    else
                    {
                        restart();
                    }
                    // With only one field, the target keeps its current value. An empty second
                    // field takes the table value for the current level without advancing the
                    // counter.
                    if (array.Length > 1)
                    {
                        if (array[1] != string.Empty)
                        {
                            target = int.Parse(array[1]);
                        }
                        else
                        {
                            target = numTarget[nextDifficult % numTarget.Length];
                        }
                    }
                }
            }
            spriteId = 90;
        }

        public override int skipCost()
        {
            // Integer half of the reward, so a reward of 30 costs 15.
            return getReward() / 2;
        }

        public override void skipThis()
        {
            // Only raises the shared counter to at least 1, which keeps getReward's index at 0 or
            // above.
            if (nextDifficult < 1)
            {
                nextDifficult = 1;
            }
        }
    }
}
