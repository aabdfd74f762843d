// The player's input lines and the looks at the result, as the README lists them.
using System;
using System.Globalization;
using System.Linq;
using UnityAndroid.UtilLib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text lines: each command becomes pointer, key or button input on Host,
/// followed by frames so the game reacts before the next line is read.
/// </summary>
public static class Session
{
    /// <summary>Resets the world, registers the scenes and loads the first one (the loading scene, which
    /// goes on to Home). prefsFile null keeps PlayerPrefs in memory.</summary>
    public static void Start(string prefsFile)
    {
        Host.Reset();
        Host.PrefsFile = prefsFile;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Frame();
    }

    /// <summary>Does one input line; false when the game has quit or the line says quit.</summary>
    public static bool Do(string line)
    {
        int comment = line.IndexOf('#');
        // Anything after '#' is dropped, and the rest is split into at most a command and one
        // argument; for example, "tap Open3 # level" gives ["tap", "Open3"].
        string[] w = (comment >= 0 ? line.Substring(0, comment) : line).Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank or comment-only line does nothing and reading continues.
        if (w.Length == 0)
        {
            return true;
        }
        string arg = w.Length > 1 ? w[1].Trim() : "";
        GameObject go;
        switch (w[0])
        {
            case "wait":
                // The number is parsed in the invariant culture, so "0.5" works under any locale;
                // a non-number throws.
                Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "tap":
                if ((go = Find(arg, true)) == null)
                {
                    break;
                }
                Collider2D c = go.GetComponent<Collider2D>();
                // The tap aims at the collider's bounds centre when there is a collider, otherwise
                // at the transform, and is converted to screen space through the tagged main
                // camera.
                Vector3 p = Camera.main.WorldToScreenPoint(c != null ? c.bounds.center : go.transform.position);
                Press(p);
                Release(p);
                break;
            case "drag":
                // A drag starts at the screen centre and moves by dx dy world units; for example,
                // "drag 0 3" ends at the screen point of the world position 3 units above the
                // centre. A missing number throws.
                string[] d = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Vector3 from = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                Vector3 to = Camera.main.WorldToScreenPoint(Camera.main.ScreenToWorldPoint(from)
                    + new Vector3(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture), 0));
                Press(from);
                // There are twenty steps of one frame each; at i = 20 the fraction is 1, so the
                // pointer reaches 'to' before the release.
                for (int i = 1; i <= 20; i++)
                {
                    Host.Pointer(Vector3.Lerp(from, to, i / 20f), true);
                    Host.Frame();
                }
                Release(to);
                break;
            case "click":
                // Only the first active object with this name that has a Button is used.
                Button b = Host.Objects.Where(o => o.name == arg && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Button>()).FirstOrDefault(x => x != null);
                if (b == null)
                {
                    Console.WriteLine("no active button " + arg);
                    break;
                }
                if (!b.interactable)
                {
                    Console.WriteLine("button " + arg + " is not interactable");
                    break;
                }
                // Invoking onClick directly skips pointer hit-testing, so an overlapping object
                // cannot block it.
                b.onClick.Invoke();
                Host.Frame();
                break;
            case "key":
                KeyCode k;
                // Key names are matched ignoring case, so "escape" gives KeyCode.Escape; the key
                // is held down for one frame and released in the next.
                if (!Enum.TryParse(arg, true, out k))
                {
                    Console.WriteLine("unknown key " + arg);
                    break;
                }
                Host.Key(k, true);
                Host.Frame();
                Host.Key(k, false);
                Host.Frame();
                break;
            case "show":
                // show also accepts inactive objects, although Find prefers an active one.
                if ((go = Find(arg, false)) == null)
                {
                    break;
                }
                Text t = go.GetComponent<Text>();
                Image img = go.GetComponent<Image>();
                Slider bar = go.GetComponent<Slider>();
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1}{2}{3}{4} at {5}", go.name,
                    go.activeInHierarchy ? "active" : "inactive", t != null ? " text \"" + t.text + "\"" : "",
                    img != null && img.sprite != null ? " sprite " + img.sprite.name : "", bar != null ? " value " + bar.value : "", go.transform.position));
                break;
            case "prefs":
                Console.WriteLine(PlayerPrefs.Dump());
                break;
            case "scene":
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                break;
            case "quit":
                // quit stops at once, without checking QuitRequested.
                return false;
            default:
                if (!Answer(w[0]))
                {
                    Console.WriteLine("unknown line: " + line);
                }
                break;
        }
        // After every other command, this returns false once the game has asked to quit.
        return !Host.QuitRequested;
    }

    /// <summary>The answer to an open Android buy dialog: "buy" or "cancel".</summary>
    static bool Answer(string word)
    {
        // buy and cancel count as known words even when no dialog is open, so they never print
        // "unknown line".
        if (word != "buy" && word != "cancel")
        {
            return false;
        }
        if (ToastAndroid.PendingDialog == null)
        {
            Console.WriteLine("no open dialog");
            return true;
        }
        ToastAndroid.AnswerDialog(word == "buy");
        Host.Frame();
        return true;
    }

    static GameObject Find(string name, bool active)
    {
        // Sorting puts active matches first, so with active false an inactive object is returned
        // only when no active one has that name.
        GameObject go = Host.Objects.Where(o => o.name == name && (!active || o.activeInHierarchy))
            .OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        if (go == null)
        {
            Console.WriteLine("no " + (active ? "active " : "") + "object " + name);
        }
        return go;
    }

    /// <summary>
    /// Press and Release each run a frame, so the game sees the pointer going down and coming up in
    /// separate frames.
    /// </summary>
    static void Press(Vector3 p)
    {
        Host.Pointer(p, true);
        Host.Frame();
    }

    static void Release(Vector3 p)
    {
        Host.Pointer(p, false);
        Host.Frame();
    }
}
