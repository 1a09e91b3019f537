/*
 * Base type for missions. Subclasses supply completion, reward, persistence and skipping. They may
 * also override the item, hint, menu and event hooks, whose defaults here return -1, an empty
 * string or none, or do nothing. The stats manager is injected through setStatsManager and kept
 * for subclasses to use.
 */
using System;

namespace AssemblyCSharp
{
    public abstract class Mission
    {
        protected StatsManager stats;
        public static int MissionUnlockConstatn = 3;
        public static int completedSpriteId = 29;
        /// <summary>
        /// Starts equal to completedSpriteId; MegapixelBetweenMission replaces it with 93 in start
        /// and load.
        /// </summary>
        protected int spriteId = 29;

        protected Mission(){}

        public abstract bool isComplete();
        public abstract string getDescription();
        public abstract int getReward();
        public abstract void start();        
        public abstract string save();
        public abstract void load(string s);
        public virtual int getItemId()
        { 
            return -1;
        }
        public abstract int skipCost();
        public abstract void skipThis();
        public abstract int getCategory();
        public abstract string getLevelFromLevels();
        public abstract int getTarget();
        public abstract int getValue();
        public virtual string getHintText()
        {
            return String.Empty;
        }
        public virtual MenuManager.menus getTargetMenu()
        {
            return MenuManager.menus.none;
        }
        
        public int getSpriteId()
        {
            return spriteId;
        }

        public void setStatsManager(StatsManager statsManager)
        {
            stats = statsManager;
        }

        public static string addColorSymbols(string str)
        {
            // Puts a # before every character, so the result is exactly twice the input length;
            // "ab" becomes "#a#b".
            System.Text.StringBuilder s = new System.Text.StringBuilder(str.Length * 2);
            for (int i = 0; i < str.Length; ++i)
            {
                s.Append("#");
                s.Append(str[i]);
            }
            return s.ToString();
        }
        public virtual void startRun(int size)
        {
        }
        public virtual void restart()
        {
        }
        public virtual void checkSpecialEvent(int data1, int data2)
        {
        }
    }
}
