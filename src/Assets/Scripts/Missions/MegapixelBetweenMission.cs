/*
 * Defines a mission that completes when an event of kind 1 carries a value inside a meter range
 * taken from three parallel eight-entry tables. The static nextDifficult counter chooses the range
 * and the reward. start takes the entry for the current count and then advances the counter, so
 * getReward reads one entry back. saveData and loadData persist the counter, while save and load
 * keep only the chosen index.
 */
namespace AssemblyCSharp
{
    public class MegapixelBetweenMission:Mission
    {
        /// <summary>
        /// Entries at the same index form one step, an inclusive range paired with its reward;
        /// index 4, for example, is 50 to 100 meters for a reward of 50.
        /// </summary>
        public static int[] fromMeters = new int[] { 150, 350, 650, 850, 50, 1200, 1500, 1900};
        public static int[] toMeters = new int[] { 300, 450, 800, 1000, 100, 1300, 1600, 2000};
        public static int[] reward = new int[] {10, 20, 30, 40,50,60,80,100};

        bool finished;
        int target;
        public static int nextDifficult = 0;

        public override string getLevelFromLevels()
        {
            return nextDifficult.ToString() + " / " + reward.Length.ToString();
        }

        public override void checkSpecialEvent(int data1, int data2)
        {
            if (data1 == 1) {// после каждой фотографии проверяются все мегапиксельные миссии
                if (data2 >= fromMeters[target] && data2 <= toMeters[target])
                {
                    finished = true;
                }
            }
        }

        public override void restart()
        {
            finished = false;
        }

        public override void startRun(int size)
        {
            finished = false;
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
            // The value is stored with 8 added so that loadData can strip it: a counter of 3 is
            // written as 11 and read back as 3. A stored value under 8, including the default 0,
            // is kept as is.
            DataSaver.SetInt(mainKeyWord + "megapixelBetween", nextDifficult + reward.Length);
        }

        public static void loadData(string mainKeyWord)
        {
            nextDifficult = DataSaver.GetInt(mainKeyWord + "megapixelBetween", 0);
            if (nextDifficult >= reward.Length)
            {
                nextDifficult -= reward.Length;
            }
        }


        public override string getDescription()
        {
            return string.Format(Language.Get("MISSION_MEGAPIXEL_BETWEEN"),
                           fromMeters[target],toMeters[target]);
        }

        public override int getReward()
        {
            // A counter of 0 jumps to 8. This prices the mission at the last reward, 100, and
            // makes canUse return false, so no further steps are offered.
            if (nextDifficult == 0)
            {
                nextDifficult = reward.Length;//old player must do all missions
            }
            return reward[(nextDifficult - 1) % reward.Length];
        }

        public override void start()
        {
            // The range is picked before the increment, so the first mission uses index 0 and
            // leaves the counter at 1.
            target = nextDifficult % reward.Length;
            finished = false;
            nextDifficult++;
            spriteId = 93;
        }

        public override int getTarget()
        {
            return toMeters[target];
        }

        public override int getValue()
        {
            return finished ? toMeters[target]:0;
        }

        public override bool isComplete()
        {
            return finished;
        }

        public override string save()
        {
            return target.ToString();
        }

        public override void load(string s)
        {
            // An empty save starts a fresh step and advances the counter; otherwise the stored
            // index is restored and nextDifficult is left unchanged.
            if (s == null || s == "") 
            {
                start();
            }
            else {
                target = int.Parse(s);
                finished = false;
            }            
            
            spriteId = 93;
        }

        public override void skipThis()
        {

            // Skipping only clamps a negative counter, so the step that start already consumed
            // stays consumed.
            if (nextDifficult < 0)
            {
                nextDifficult = 0;
            }
        }


        public override int skipCost()
        {
            return getReward()/2;
        }
    }
}
