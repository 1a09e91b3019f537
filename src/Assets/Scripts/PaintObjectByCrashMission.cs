/*
 * Runs an open-ended crash mission: the lifetime stats.painObjectByCrash is compared with a
 * target, with no baseline. Levels within the seven-entry tables use numTarget and reward
 * directly. Later levels extend them linearly with genericTarget and genericReward, so canUse
 * never closes the mission. getItemId decides which of bonus slots 0 and 2 to point at, and
 * getTargetMenu and getHintText both build on that choice. The static nextDifficult is shared by
 * every instance, advanced by start and persisted by saveData and loadData.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class PaintObjectByCrashMission : Mission
    {
        public static int[] numTarget = { 10, 20, 40, 70, 100, 150, 200 };
        public static int[] reward = { 10, 20, 30, 40, 50, 60, 80 };
        public static int nextDifficult;
        /// <summary>
        /// Per-level increments applied once nextDifficult passes the end of the tables.
        /// </summary>
        public static int genericReward = 10;
        public static int genericTarget = 75;
        private int target;
        public PaintObjectByCrashMission()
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
            return true;
        }

        public static void saveData(string mainKeyWord)
        {
            // Stored with a numTarget.Length offset that loadData removes once, so level 10 is
            // written as 17 and read back as 10.
            DataSaver.SetInt(mainKeyWord + "crashedObject", nextDifficult + numTarget.Length);
        }

        public static void loadData(string mainKeyWord)
        {
            nextDifficult = DataSaver.GetInt(mainKeyWord + "crashedObject", 0);
            if (nextDifficult >= numTarget.Length)
            {
                nextDifficult -= numTarget.Length;
            }
        }

        /// <summary>
        /// Returns -1 when both slots are maxed, otherwise 0 or 2 for the slot to advertise.
        /// </summary>
        public override int getItemId()
        {
            if (gridObjectGenerator.allowedBonuses[0] >= BonusItem.maxBonusIndividualLevel[0] && gridObjectGenerator.allowedBonuses[2] >= BonusItem.maxBonusIndividualLevel[2])
            {
                return -1;
            }
            // Both slots can still be upgraded and both next levels are unlocked by finished
            // missions, so the choice compares the coins left after each purchase.
            if (gridObjectGenerator.allowedBonuses[0] < BonusItem.maxBonusIndividualLevel[0] && BonusItem.missionLock[0, gridObjectGenerator.allowedBonuses[0]] <= stats.finishedMissions && gridObjectGenerator.allowedBonuses[2] < BonusItem.maxBonusIndividualLevel[2] && BonusItem.missionLock[2, gridObjectGenerator.allowedBonuses[2]] <= stats.finishedMissions)
            {
                var num = stats.coins - BonusItem.costs[0, gridObjectGenerator.allowedBonuses[0]];
                var num2 = stats.coins - BonusItem.costs[2, gridObjectGenerator.allowedBonuses[2]];
                // With 100 coins and costs of 30 and 50, 70 and 50 remain, so 2 is returned. If
                // slot 0 is unaffordable, the result is 0, unless slot 2 is unaffordable too and
                // slot 0 leaves at least as much, which gives 2. Any other case, with slot 0
                // leaving zero or more, returns 2.
                if (num > 0 && num2 > 0)
                {
                    return (num > num2) ? 2 : 0;
                }
                if (num < 0)
                {
                    return (num2 < 0) ? ((num >= num2) ? 2 : 0) : 0;
                }
                return 2;
            }
            else
            {
                if (gridObjectGenerator.allowedBonuses[0] >= BonusItem.maxBonusIndividualLevel[0] && gridObjectGenerator.allowedBonuses[2] >= BonusItem.maxBonusIndividualLevel[2])
                {
                    return -2;
                }
                // At least one slot is locked here. If both can still be upgraded, 2 is picked
                // when slot 0's unlock count is not lower than slot 2's. Only slot 0 upgradable
                // gives 0, and only slot 2 upgradable gives 2.
                if (gridObjectGenerator.allowedBonuses[0] < BonusItem.maxBonusIndividualLevel[0])
                {
                    if (gridObjectGenerator.allowedBonuses[2] < BonusItem.maxBonusIndividualLevel[2])
                    {
                        return (BonusItem.missionLock[0, gridObjectGenerator.allowedBonuses[0]] >= BonusItem.missionLock[2, gridObjectGenerator.allowedBonuses[2]]) ? 2 : 0;
                    }
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
        }

        public override MenuManager.menus getTargetMenu()
        {
            return (getItemId() < 0) ? MenuManager.menus.none : MenuManager.menus.bonuses;
        }

        public override string getHintText()
        {
            // Slot 2 gets the CRASH buy or upgrade text by its level, slot 0 gets the BOMB pair,
            // and a negative id gives no hint.
            return (getItemId() >= 0) ? ((getItemId() == 2) ? ((gridObjectGenerator.allowedBonuses[2] == 0) ? Language.Get("MISSION_CRASH_HINT_BUY") : Language.Get("MISSION_CRASH_HINT_UPGRADE")) : ((gridObjectGenerator.allowedBonuses[0] == 0) ? Language.Get("MISSION_CRASH_HINT_BOMB_BUY") : Language.Get("MISSION_CRASH_HINT_BOMB_UPGRADE"))) : string.Empty;
        }

        public override string getDescription()
        {
            return string.Format(Language.Get("MISSION_CRASH_SHAPE_FALL"), target, (stats.painObjectByCrash > target) ? target : stats.painObjectByCrash);
        }

        public override int getReward()
        {
            // nextDifficult 8 is past the seven rewards, giving (8 - 7) * 10 + 80 = 90.
            if (nextDifficult <= reward.Length)
            {
                return reward[nextDifficult - 1];
            }
            return (nextDifficult - reward.Length) * genericReward + reward[reward.Length - 1];
        }

        public override int getTarget()
        {
            return target;
        }

        public override int getValue()
        {
            return stats.painObjectByCrash;
        }

        public override bool isComplete()
        {
            return stats.painObjectByCrash >= target;
        }

        public override void start()
        {
            if (nextDifficult < reward.Length)
            {
                target = numTarget[nextDifficult];
            }
            else
            {
                // Starting at nextDifficult 7 gives 200 + (7 - 7 + 1) * 75 = 275, and getReward
                // then gives 90.
                target = numTarget[numTarget.Length - 1] + (nextDifficult - numTarget.Length + 1) * genericTarget;
            }
            nextDifficult++;
            spriteId = 91;
        }

        public override string save()
        {
            return target.ToString();
        }

        public override void load(string s)
        {
            if (s == null || s == string.Empty)
            {
                start();
            }
            else
            {
                target = int.Parse(s);
            }
            // Keeps getReward's index nextDifficult - 1 at 0 or above when a saved target is
            // loaded before any start.
            if (nextDifficult == 0)
            {
                nextDifficult = 1;
            }
            spriteId = 91;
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
