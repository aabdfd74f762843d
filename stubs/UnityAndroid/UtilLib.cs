// Stand-in for the Android utility plugin (UnityAndroid.UtilLib): each call writes what it would show; a confirmation dialog waits for the host to answer it as the player.
using System;
using System.Reflection;
using UnityEngine;

namespace UnityAndroid.UtilLib
{
    public static class AppRate
    {
        public static void openAppstore(string packageName) => Console.WriteLine("[Android] open store page " + packageName);
        public static void rateApp() => Console.WriteLine("[Android] rate the app");
        public static void shareApp() => Console.WriteLine("[Android] share the app");
        public static void showAppRate() => Console.WriteLine("[Android] rate-the-app dialog");
    }

    public static class ToastAndroid
    {
        static ToastAndroid() { Host.Resetting += () => PendingDialog = null; }

        // The strings live in the Android plugin, which is not here: a key comes back as itself.
        public static string getStringValue(string key) => key;

        public static void showToastByStringKey(string key, bool longTime) => Toast(key);
        public static void showNotEnoughGold() => Toast("not enough gold");
        public static void showSoundState(int on) => Toast("sound " + (on == 1 ? "on" : "off"));
        public static void showBackgroundMusicState(int on) => Toast("music " + (on == 1 ? "on" : "off"));
        public static void MissingLeaderboard() => Toast("leaderboard missing");
        public static void getDevelopmentInfo() => Toast("in development");

        static void Toast(string text) => Console.WriteLine("[Android] toast: " + text);

        // The callback of the confirmation dialog that is open, null when none is.
        public static AndroidJavaProxy PendingDialog { get; private set; }

        public static void showConfirmationDialog(AndroidJavaProxy callback)
        {
            Console.WriteLine("[Android] confirmation dialog");
            PendingDialog = callback;
        }

        // FOR THE HOST: the player answers the open dialog; "buy" calls the callback's onBuyClicked,
        // cancel just closes the dialog.
        public static void AnswerDialog(bool buy)
        {
            AndroidJavaProxy callback = PendingDialog;
            PendingDialog = null;
            if (callback == null) return;
            Console.WriteLine("[Android] dialog answered: " + (buy ? "buy" : "cancel"));
            if (buy) callback.GetType().GetMethod("onBuyClicked")?.Invoke(callback, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
