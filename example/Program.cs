// The start: plays Unity's part as host. It builds each scene the game loads (Scenes.*.cs), loads the
// first one and runs the frame loop, reading the player's input lines (Session.cs) from standard input
// or from the file named as the first argument.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spaceshooter");
        Directory.CreateDirectory(dir);
        Session.Start(Path.Combine(dir, "prefs.txt"));
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null && Session.Do(line))
        {
        }
        UnityEngine.PlayerPrefs.Save();
    }
}
