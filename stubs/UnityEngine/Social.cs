// Stands in for part of the Unity engine: Social, the Google Play games sign-in and screens. There
// is no device and no Google account: sign-in fails, a screen asked for is recorded and printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        static readonly LocalUser user = new LocalUser();

        // Host: what was asked for, in order ("sign-in", "achievements", "leaderboard").
        public static readonly List<string> Shown = new List<string>();

        public static LocalUser localUser
        {
            get { return user; }
        }

        public static void ShowAchievementsUI()
        {
            Show("achievements");
        }

        public static void ShowLeaderboardUI()
        {
            Show("leaderboard");
        }

        internal static void Show(string what)
        {
            Shown.Add(what);
            Console.WriteLine("Social: " + what + " asked for");
        }
    }

    public sealed class LocalUser
    {
        // No Google account on this device: the callback hears that sign-in failed.
        public void Authenticate(Action<bool> callback)
        {
            Social.Show("sign-in");
            callback(false);
        }
    }
}
