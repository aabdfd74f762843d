// Stand-in for Firebase Analytics (Firebase.Analytics): each event is written to standard output; nothing is sent.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Console.WriteLine("[Firebase] " + name);

        public static void LogEvent(string name, string parameterName, double parameterValue) =>
            Console.WriteLine("[Firebase] " + name + " " + parameterName + "=" + parameterValue.ToString(System.Globalization.CultureInfo.InvariantCulture));

        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            Console.WriteLine("[Firebase] " + name + " " + parameterName + "=" + parameterValue);
    }
}
