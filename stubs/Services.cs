// Stand-ins for the outside services: Unity Ads (UnityEngine.Advertisements), TGSDK (Together) and
// Game Center (UnityEngine.SocialPlatforms, Social). Ads answer on a later frame; Game Center signs in
// a local player and records and prints what is reported or shown.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        /// <summary>False: no ad is ready, as while the service cannot be reached.</summary>
        public static bool isSupported = true;
        /// <summary>What the next ad answers; a test may set another result.</summary>
        public static ShowResult nextResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady(string placementId) { return initialized && isSupported; }
        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = nextResult;
            Console.WriteLine("Unity Ads: showing " + placementId);
            Engine.nextFrame.Add(() => showOptions.resultCallback?.Invoke(result));
        }
    }
}

namespace Together
{
    public static class TGSDK
    {
        static bool preloaded;
        /// <summary>False: the preloaded ad is not loaded yet, so none can be shown.</summary>
        public static bool adLoadable = true;
        /// <summary>The next show fails instead of finishing; a test may set it.</summary>
        public static bool nextShowFails;
        public static Action<string> AdShowSuccessCallback;
        public static Action<string> AdShowFailedCallback;

        public static void Initialize(string appid) { }
        public static void PreloadAd() { preloaded = true; }
        public static bool CouldShowAd(string sceneid) { return preloaded && adLoadable; }
        public static void ShowAd(string sceneid)
        {
            bool fails = nextShowFails;
            Console.WriteLine("TGSDK: showing " + sceneid);
            UnityEngine.Engine.nextFrame.Add(() =>
            {
                if (fails) AdShowFailedCallback?.Invoke("failed");
                else AdShowSuccessCallback?.Invoke(sceneid);
            });
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
    public interface IAchievement { }
    public interface IAchievementDescription { }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get { return signedIn; } }
            public void Authenticate(Action<bool> callback)
            {
                signedIn = true;
                Record("signed in as the local player");
                callback(true);
            }
        }

        static bool signedIn;
        static LocalUser user = new LocalUser();
        /// <summary>What was sent or shown, in order.</summary>
        public static List<string> records = new List<string>();

        static void Record(string what) { records.Add(what); Console.WriteLine("Game Center: " + what); }

        public static ILocalUser localUser { get { return user; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Record("progress " + achievementID + " " + progress);
            callback(true);
        }
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Record("score " + board + " " + score);
            callback(true);
        }
        public static void ShowAchievementsUI() { Record("achievements shown"); }
        public static void ShowLeaderboardUI() { Record("leaderboard shown"); }
    }
}
